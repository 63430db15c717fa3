/*
 * Matches worlds whose information is current: applyFilter returns false for such worlds and true
 * for stale ones.
 */
namespace GarroVex
{
	public class CurrentInformationFilter: Filter
	{
		public override string ToString()
		{
			return "Current Information";
		}

		public override bool applyFilter(World world)
		{
			return !world.isCurrent();
		}
	}
}
