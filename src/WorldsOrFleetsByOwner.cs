/*
 * Owner filter that matches a world if a selected player owns it or any fleet there. It matches a
 * fleet if a selected player owns the fleet or the world it sits at. A match returns false, and no
 * selection returns true.
 */
using System;

namespace GarroVex
{
	public class WorldsOrFleetsByOwner : Filter
	{
		public WorldsOrFleetsByOwner()
		{
		}

		public override String ToString()
		{
			if (GameStore.Current.GameType == GameStore.GameTypes.StarWeb)
				return "Worlds or Fleets";
			else
				return "Worlds or Ships";
		}

		public override bool isOwnerFilter()
		{
			return true;
		}

		public override bool applyFilter(World world)
		{
            for(int i = 0; i < GarroVex.Form.ownerListBox.SelectedItems.Count; i++)
			{
				Player player = (Player) GarroVex.Form.ownerListBox.SelectedItems[i];
				if(world.owner() == player) return false;
				for (int j = 0; j < world.Fleets.Count; j++)
				{
					Fleet fleet = (Fleet)world.Fleets.GetByIndex(j);
					if (fleet.owner() == player) 
						return false;
				}
			}
			return true;
		}

		public override bool applyFilter(Fleet fleet)
		{
            for(int i = 0; i < GarroVex.Form.ownerListBox.SelectedItems.Count; i++)
			{
				Player player = (Player) GarroVex.Form.ownerListBox.SelectedItems[i];
				// Because the world is checked first, a fleet at a selected player's world matches
				// whoever owns the fleet.
				if(fleet.World.owner() == player) return false;
				if (fleet.owner() == player) 
					return false;
			}
			return true;
		}
	}
}
