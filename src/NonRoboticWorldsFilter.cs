/*
 * Matches worlds that have no ConvertOwner, returning false for those and true for any world that
 * has one.
 */
namespace GarroVex
{
	public class NonRoboticWorldsFilter: Filter
	{
		public override string ToString()
		{
			return "Non Robotic Worlds";
		}

		public override bool applyFilter(World world)
		{
			return world.ConvertOwner == null;
		}
	}
}
