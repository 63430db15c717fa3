/*
 * Looks for an "Industry" attribute in StarWeb games and "Technology" otherwise; a missing
 * attribute sets the world's IsFiltered to true.
 */
using System;

namespace GarroVex
{
	public class WorldIndustryFilter : Filter
	{
		private bool starweb = (GameStore.Current.GameType == GameStore.GameTypes.StarWeb);

		public WorldIndustryFilter()
		{
		}

		public override String ToString()
		{
			if (starweb)
				return "Industry";
			else
				return "Technology";
		}

		/// <summary>
		/// No technology - we don't know what's there . Filter out.
		/// </summary>
		public override bool applyFilter(World world)
		{
			Attribute attr = (Attribute)world.Attributes[starweb?"Industry":"Technology"];
			// A world that has the attribute returns its IsFiltered value unchanged, so a flag set
			// earlier stays set.
			if(attr == null) world.IsFiltered = true;
			return world.IsFiltered;
		}
	}
}
