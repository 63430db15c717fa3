/*
 * Flags activity in the primary player's own space, using the same team or ally test as
 * OffenseAlert for "friendly". A world returns false when an enabled profile option matches its
 * case: enemy and friendly fleets together at a neutral world, a captured non-friendly world, an
 * intercept on a friendly world, a non-friendly fleet at a friendly world, or a captured
 * non-friendly fleet whose previous owner shares the primary player's team. Otherwise it returns
 * true.
 */
using System;

namespace GarroVex
{
	/// <summary>
	/// Finds all the activity within your perimeter. 
	/// </summary>
	public class PerimeterAlert : Filter
	{
		public PerimeterAlert()
		{
		}


        public override String ToString()
        {
            return "Perimeter Alert";
        }

		public override bool isOwnerFilter()
		{
			return false;
		}


		public override bool applyFilter(World world)
		{

			bool byTeam = Profile.Current.ByTeam;
			bool byAllies = Profile.Current.ByAllies;
			Player primaryPlayer = GameStore.Current.PrimaryPlayer;

			// This is the same early exit as in OffenseAlert: stale world data returns true when
			// the current-information option is on.
			if (Profile.Current.PFShowCurrentInformation && !world.isCurrent())
				return true;	//exclude information that is not current


			if(world.isNeutral())
			{
				//Neutral world
                bool hasOurFleet = false;
                bool hasEnemyFleet = false;
				if(Profile.Current.PFShowEnemyFleetsAtNeutralWorlds)
				{
					foreach (Fleet fleet in world.Fleets.Values)
					{
						// Fleets with no owner are skipped. Once fleets of both kinds have been
						// seen, in either order, the method returns false at once.
						if (fleet.owner() != null)
						{
							// If ByTeam and ByAllies are both off, hasOurFleet can never be set,
							// so a neutral world never returns false.
							hasEnemyFleet = hasEnemyFleet || ((fleet.owner() != primaryPlayer) && !((byTeam && fleet.owner().TeamName == primaryPlayer.TeamName) || (byAllies && primaryPlayer.isAlliedWith(fleet.owner()))));
							hasOurFleet = hasOurFleet || ((byTeam && fleet.owner().TeamName == primaryPlayer.TeamName) || (byAllies && ((fleet.owner() == primaryPlayer) || primaryPlayer.isAlliedWith(fleet.owner()))));
							if (hasEnemyFleet && hasOurFleet)
								return false;
						}
					}
				}
			}
			else
			{

				//Not neutral world
				if (!((byTeam && world.owner().TeamName == primaryPlayer.TeamName) ||
					(byAllies && primaryPlayer.isAlliedWith(world.owner()))))
				{
					//Not allied world
					if (Profile.Current.PFShowCapturedWorlds &&
						world.Attributes.ContainsKey("Captured from"))
					{
						Attribute attribute = (Attribute)world.Attributes["Captured from"];
						Player previousOwner = GameStore.Current.Players.find(attribute.Value);
						if (previousOwner != null && byTeam &&
							(previousOwner.TeamName == primaryPlayer.TeamName) || 
							(byAllies && primaryPlayer.isAlliedWith(previousOwner)))
							return false;
					}
				}
				else
				{
					//Allied world
					if (Profile.Current.PFShowAmbushes &&
						world.Attributes["Intercepts"] != null)
						return false;
					// Each fleet is checked in turn and the first match returns; a fleet with a
					// "Captured from" attribute can match either test.
					foreach (Fleet fleet in world.Fleets.Values)
					{
						// Owners named "?" are ignored for the invading-fleet test but not for the
						// captured-fleet test below.
						if (Profile.Current.PFShowInvadingFleets &&
							fleet.owner().Name != "?")
						{
							if (!((byTeam && fleet.owner().TeamName == primaryPlayer.TeamName) ||
								(byAllies && primaryPlayer.isAlliedWith(fleet.owner()))))
								//Foreign fleet at our world
								return false;
						}
						if (Profile.Current.PFShowCapturedFleets && fleet.Attributes.ContainsKey("Captured from"))
						{
							//Captured fleet currenty belonging to us
							if (!((byTeam && fleet.owner().TeamName == primaryPlayer.TeamName) ||
								(byAllies && primaryPlayer.isAlliedWith(fleet.owner()))))
							{
								Attribute attribute = (Attribute)fleet.Attributes["Captured from"];
								Player previousOwner = GameStore.Current.Players.find(attribute.Value);
								// Unlike in OffenseAlert, a match here needs the previous owner's
								// team to equal the primary player's team.
								if (previousOwner != null &&
									previousOwner.owner().TeamName == primaryPlayer.TeamName)
									//Ours originally, foreign now
									return false;
							}
						}
					}
				}
			}
			return true;
		}

	}
}
