/*
 * Returns true for a world whose TurnCompleted is nonzero and false when it is zero.
 */
using System;

namespace GarroVex
{
	public class BorderWorldsFilter : Filter
	{
		public BorderWorldsFilter()
		{
		}

		public override String ToString()
        {
            return "Border Worlds";
		}

		/// <summary>
		/// Not border
		/// </summary>
		public override bool applyFilter(World world)
		{
            return(world.TurnCompleted != 0);
		}
	}
}
