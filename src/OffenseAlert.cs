/*
 * Flags activity in foreign or neutral space from the primary player's side. Here "friendly" means
 * the same team when the profile's ByTeam is on, or an ally when ByAllies is on. A world returns
 * false when an enabled profile option matches its case: a friendly world captured from a
 * non-friendly player, enemy and friendly fleets together at a neutral world, a friendly fleet at
 * a foreign world, or a captured fleet, now friendly, whose previous owner's team differs from the
 * primary player's. Anything else returns true.
 */
using System;

namespace GarroVex
{
	/// <summary>
	/// Finds all the activity in enemy space. 
	/// </summary>
	public class OffenseAlert : Filter
	{
		public OffenseAlert()
		{
		}

		public override String ToString()
		{
            return "Offense Alert";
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


			// With the current-information option on, a world whose data is not current returns
			// true before any other test.
			if (Profile.Current.PFShowCurrentInformation && !world.isCurrent())
				return true;	//exclude information that is not current

			// With both ByTeam and ByAllies off, no world counts as friendly and every world falls
			// to the else branch.
			if ((byTeam && world.owner() != null && world.owner().TeamName == primaryPlayer.TeamName) ||
				(byAllies && primaryPlayer.isAlliedWith(world.owner())))
			{
				//World is ours or friendly to ours
				if (Profile.Current.OFShowCapturedWorlds && world.Attributes.ContainsKey("Captured from"))
				{
					Attribute attribute = (Attribute)world.Attributes["Captured from"];
					Player previousOwner = GameStore.Current.Players.find(attribute.Value);
					// A "Captured from" value that matches no player gives a null previous owner
					// and is ignored.
					if (previousOwner != null &&
						!((byTeam && previousOwner.owner().TeamName == primaryPlayer.TeamName) ||
						(byAllies && primaryPlayer.isAlliedWith(previousOwner))))
						return false;
				}
			}
			else
			{
				//World is not ours nor friendly to ours
				if (world.isNeutral())
				{
					bool hasOurFleet = false;
					bool hasEnemyFleet = false;

					if (Profile.Current.OFShowEnemyFleetsAtNeutralWorlds)
					{
						foreach (Fleet fleet in world.Fleets.Values)
						{
							// Owners named "?" are skipped. A neutral world returns false only
							// once both an enemy and a friendly fleet have been seen, in either
							// order.
							if (fleet.owner().Name != "?")
							{
								hasEnemyFleet = hasEnemyFleet || ((fleet.owner() != primaryPlayer) && !((byTeam && fleet.owner().TeamName == primaryPlayer.owner().TeamName) || (byAllies && primaryPlayer.isAlliedWith(fleet.owner()))));
								hasOurFleet = hasOurFleet || ((byTeam && fleet.owner().TeamName == primaryPlayer.TeamName) || (byAllies && ((fleet.owner() == primaryPlayer) || primaryPlayer.isAlliedWith(fleet.owner()))));
								if (hasEnemyFleet && hasOurFleet)
									return false;
							}
						}
					}
				}
				else
				{
					//Foreign, not neutral
					foreach (Fleet fleet in world.Fleets.Values)
					{
						if (Profile.Current.OFShowInvasionFleets &&
							fleet.owner().Name != "?")
						{
							if ((byTeam && fleet.owner().TeamName == primaryPlayer.TeamName) ||
								(byAllies && primaryPlayer.isAlliedWith(fleet.owner())))
								//Our fleet at a foreign world
								return false;
						}
						if (Profile.Current.OFShowCapturedFleets && fleet.Attributes.ContainsKey("Captured from"))
						{
							//Captured fleet currenty belonging to enemy
							if ((byTeam && fleet.owner().TeamName == primaryPlayer.TeamName) ||
								(byAllies && primaryPlayer.isAlliedWith(fleet.owner())))
							{
								Attribute attribute = (Attribute)fleet.Attributes["Captured from"];
								Player previousOwner = GameStore.Current.Players.find(attribute.Value);
								if (previousOwner != null &&
									previousOwner.owner().TeamName != primaryPlayer.owner().TeamName)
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
