/*
 * Returns true only for a world that has a convert owner, the reverse of ConvertsFilter. The label
 * switches between "No Converts" and "No Menterons" by game type.
 */
using System;

namespace GarroVex
{
	public class NoConvertsFilter : Filter
	{
		private bool starweb = (GameStore.Current.GameType == GameStore.GameTypes.StarWeb);

		public NoConvertsFilter()
		{
		}

        public override String ToString()
        {
            if (starweb)
                return "No Converts";
            else
                return "No Menterons";
        }

		/// <summary>
		/// Converts - hide.
		/// </summary>
		public override bool applyFilter(World world)
		{
			return (world.ConvertOwner != null);
		}
	}
}
