/*
 * Matches worlds and fleets that carry either a Bulk or a Dunamium attribute. applyFilter returns
 * false for a match and true otherwise.
 */
namespace GarroVex
{
	public class FleetsWithBulkOrDunamiumFilter: Filter
	{
		private bool starweb = GameStore.Current.GameType == GameStore.GameTypes.StarWeb;

		public override string ToString()
		{
			return "Ships with Bulk or Dunamium";
		}

		public override bool applyFilter(World world)
		{
			for (int i = 0; i < world.Fleets.Count; i++)
			{
				Fleet fleet = (Fleet)world.Fleets.GetByIndex(i);
				// One fleet with either attribute is enough for the world to match. A fleet with
				// both matches the same way as one with only one of them.
				if (fleet.Attributes["Bulk"] != null || fleet.Attributes["Dunamium"] != null)
					return false;
			}
			return true;
		}

		public override bool applyFilter(Fleet fleet)
		{
			// Same test as the world scan, applied to a single fleet.
			if (fleet.Attributes["Bulk"] != null || fleet.Attributes["Dunamium"] != null)
				return false;
			return true;
		}
	}
}
