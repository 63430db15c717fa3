/*
 * Returns true for a world with no convert owner. The label reads "Converts" in StarWeb games and
 * "Menterons" otherwise, fixed by the game type read when the filter is built.
 */
using System;

namespace GarroVex
{
	public class ConvertsFilter : Filter
	{
		private bool starweb = (GameStore.Current.GameType == GameStore.GameTypes.StarWeb);

		public ConvertsFilter()
		{
		}

        public override String ToString()
        {
            if (starweb)
                return "Converts";
            else
                return "Menterons";
        }

		/// <summary>
		/// No converts.
		/// </summary>
		public override bool applyFilter(World world)
		{
			return (world.ConvertOwner == null);
		}
	}
}
