using System;

namespace GarroVex
{
	public class WorldsWithoutConverts : Filter
	{
		private bool starweb = (GameStore.Current.GameType == GameStore.GameTypes.StarWeb);

		public WorldsWithoutConverts()
		{
		}

        public override String ToString()
        {
            if (starweb)
                return "Worlds without Converts";
            else
                return "Worlds without Menterons";
        }

		public override bool isOwnerFilter()
		{
			return false;
		}

		/// <summary>
		/// Returns false for a world without a convert owner, and true when it has one.
		/// </summary>
		public override bool applyFilter(World world)
		{
			if (world.ConvertOwner == null) 
				return false;
			return true;
		}
	}
}
