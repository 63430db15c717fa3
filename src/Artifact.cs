/*
 * Describes an artifact that sits on a world or aboard a fleet: its owner is the fleet's owner
 * when it has one and the world's otherwise, and its last update turn always comes from the world.
 */
using System;
namespace GarroVex
{
	public class Artifact : ModelItem
	{
		public World World ;
		public Fleet Fleet = null ;
		public string Name = "" ;

		public Artifact ()
		{
		}
	
		public override Player owner()
		{
			if(Fleet == null)
			{
				return World.owner();
			}
			else
			{
				return Fleet.owner() ;
			}
		}

		public override int lastUpdateTurn()
		{
			return World.lastUpdateTurn();
		}

		public string format()
		{
			bool foundOnStarWeb = (GameStore.Current.GameType==GameStore.GameTypes.StarWeb);
			// StarWeb games label artifacts V and fleets F, other games use A and S. The last-seen
			// note is added only when the world's data is older than the current turn.
			string result = (foundOnStarWeb ? "V" : "A") + System.Convert.ToString(this.Id) + ":" + Name ;
			result += " owned by " + owner();
			if (this.Fleet!=null)
			{
				result += " on " + (foundOnStarWeb ? "F" : "S") + this.Fleet.Id.ToString();
			}
			result += " at W" + this.World.Id.ToString();
			if (lastUpdateTurn() != GameStore.Current.CurrentTurn) result += " - Last seen on turn " + lastUpdateTurn().ToString();
			return result ;
		}
	}
}
