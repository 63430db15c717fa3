/*
 * Matches worlds that have no WorldGraphics entries: it returns false when the count is zero and
 * true otherwise.
 */
namespace GarroVex
{
	public class WorldsNotMappedFilter: Filter
	{
		public override string ToString()
		{
			return "Worlds not Mapped";
		}

		public override bool applyFilter(World world)
		{
			return world.WorldGraphics.Count != 0;
		}
	}
}
