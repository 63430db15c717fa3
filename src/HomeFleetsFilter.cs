/*
 * Matches worlds that have home defenders. In StarWeb these are I-Ships or P-Ships, and in other
 * games a Defense attribute. A match returns false.
 */
using System;

namespace GarroVex
{
	public class HomeFleetsFilter: Filter
	{
		private bool starweb = GameStore.Current.GameType == GameStore.GameTypes.StarWeb;

		public override string ToString()
		{
			return starweb ? "Home Fleets" : "Worlds with Defense";
		}

		public override bool applyFilter(World world)
		{
			Attribute attribute = (Attribute)world.Attributes[starweb ? "I-Ships" : "Defense"];
			if (attribute != null)
				return false;

			// P-Ships are checked only in StarWeb, and either ship kind alone is enough to match.
			if (starweb)
			{
				attribute = (Attribute)world.Attributes["P-Ships"];
				if (attribute != null)
					return false;
			}

			return true;
		}
	}
}
