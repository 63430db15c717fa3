/*
 * Matches worlds and fleets that carry a BOMB attribute. As in the other filters here, applyFilter
 * returns false for a match and true otherwise.
 */
namespace GarroVex
{
	public class FleetsWithBombFilter: Filter
	{
		private bool starweb = GameStore.Current.GameType == GameStore.GameTypes.StarWeb;

		public override string ToString()
		{
			return "Ships with a Bomb";
		}

		public override bool applyFilter(World world)
		{
			// A world matches as soon as any one of its fleets has BOMB. A world with no fleets
			// falls through and returns true.
			for (int i = 0; i < world.Fleets.Count; i++)
			{
				Fleet fleet = (Fleet)world.Fleets.GetByIndex(i);
				if (fleet.Attributes["BOMB"] != null)
					return false;
			}
			return true;
		}

		public override bool applyFilter(Fleet fleet)
		{
			if (fleet.Attributes["BOMB"] != null)
				return false;
			return true;
		}
	}
}
