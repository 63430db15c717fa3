/*
 * Matches worlds and fleets that carry a PBB attribute. applyFilter returns false for a match and
 * true otherwise, whatever the game type.
 */
using System;

namespace GarroVex
{
	public class FleetsWithPBBFilter: Filter
	{
		public override string ToString()
		{
			return "Fleets with PBB";
		}

		public override bool applyFilter(World world)
		{
			// The scan stops at the first fleet with PBB. A world with no fleets returns true.
			for (int i = 0; i < world.Fleets.Count; i++)
			{
				Fleet fleet = (Fleet)world.Fleets.GetByIndex(i);
				Attribute attribute = (Attribute)fleet.Attributes["PBB"];
				if (attribute != null)
					return false;
			}
			return true;
		}

		public override bool applyFilter(Fleet fleet)
		{
			Attribute attribute = (Attribute)fleet.Attributes["PBB"];
			if (attribute != null)
				return false;
			return true;
		}
	}
}
