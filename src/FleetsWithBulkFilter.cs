/*
 * Matches worlds and fleets that carry a Bulk attribute. applyFilter returns false for a match and
 * true otherwise.
 */
namespace GarroVex
{
	public class FleetsWithBulkFilter: Filter
	{
		private bool starweb = GameStore.Current.GameType == GameStore.GameTypes.StarWeb;

		public override string ToString()
		{
			return "Ships with Bulk";
		}

		public override bool applyFilter(World world)
		{
			// The first fleet found with Bulk ends the scan. A world with no fleets returns true.
			for (int i = 0; i < world.Fleets.Count; i++)
			{
				Fleet fleet = (Fleet)world.Fleets.GetByIndex(i);
				if (fleet.Attributes["Bulk"] != null)
					return false;
			}
			return true;
		}

		public override bool applyFilter(Fleet fleet)
		{
			if (fleet.Attributes["Bulk"] != null)
				return false;
			return true;
		}
	}
}
