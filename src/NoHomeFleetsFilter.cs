/*
 * The complement of the home-fleet test: matches worlds that lack every home-defender attribute
 * for the current game type. A match returns false.
 */
using System;

namespace GarroVex
{
	public class NoHomeFleetsFilter: Filter
	{
		private bool starweb = GameStore.Current.GameType == GameStore.GameTypes.StarWeb;

		public override string ToString()
		{
			return starweb ? "No Home Fleets" : "Worlds with no Defense";
		}

		public override bool applyFilter(World world)
		{
			Attribute att_i_ships = (Attribute)world.Attributes[starweb ? "I-Ships" : "Defense"];
			// Outside StarWeb this stays null, so Defense alone decides the result.
			Attribute att_p_ships = starweb ? (Attribute)world.Attributes["P-Ships"] : null;

			// In StarWeb a world matches only when both I-Ships and P-Ships are missing.
			if ((att_i_ships == null) && (att_p_ships == null))
				return false;

			return true;
		}
	}
}
