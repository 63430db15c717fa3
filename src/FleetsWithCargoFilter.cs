/*
 * Matches worlds and fleets by a single attribute that depends on the game type: Cargo in StarWeb
 * and Dunamium in other games. applyFilter returns false for a match.
 */
using System;

namespace GarroVex
{
	public class FleetsWithCargoFilter: Filter
	{
		/// <summary>
		/// Set once, when the filter is constructed. It picks both the label and the attribute key,
		/// so a game-type change after construction is not seen.
		/// </summary>
		private bool starweb = GameStore.Current.GameType == GameStore.GameTypes.StarWeb;

		public override string ToString()
		{
			return starweb ? "Fleets with Cargo" : "Ships with Dunamium";
		}

		public override bool applyFilter(World world)
		{
			// A world matches if any of its fleets has the chosen attribute. A world with no
			// fleets returns true.
			for (int i = 0; i < world.Fleets.Count; i++)
			{
				Fleet fleet = (Fleet)world.Fleets.GetByIndex(i);
				Attribute attribute = (Attribute)fleet.Attributes[starweb ? "Cargo" : "Dunamium"];
				if (attribute != null)
					return false;
			}
			return true;
		}

		public override bool applyFilter(Fleet fleet)
		{
			Attribute attribute = (Attribute)fleet.Attributes[starweb ? "Cargo" : "Dunamium"];
			if (attribute != null)
				return false;
			return true;
		}
	}
}
