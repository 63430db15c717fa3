/*
 * Matches worlds that hold artifacts, either on the world itself or on any of its fleets. A match
 * returns false.
 */
namespace GarroVex
{
	public class WorldsOrFleetsWithArtFilter: Filter
	{
		private bool starweb = GameStore.Current.GameType == GameStore.GameTypes.StarWeb;

		public override string ToString()
		{
			return starweb ? "Worlds or Fleets with Art" : "Worlds or Ships with Art";
		}

		public override bool applyFilter(World world)
		{
			// The world's own artifacts are checked first, so a fleet scan is needed only when the
			// world has none. A world with no artifacts and no fleets returns true.
			if (world.Artifacts.Count > 0)
				return false;

			for (int i = 0; i < world.Fleets.Count; i++)
			{
				Fleet fleet = (Fleet)world.Fleets.GetByIndex(i);

				if (fleet.Artifacts.Count > 0)
					return false;

			}
			return true;
		}
	}
}
