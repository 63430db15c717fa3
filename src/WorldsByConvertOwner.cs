/*
 * Owner filter on converts. It returns false when the world's convert owner is one of the players
 * selected in the owner list box. Otherwise it returns true, including when nothing is selected or
 * the world has no convert owner.
 */
using System;

namespace GarroVex
{
	public class WorldsByConvertOwner : Filter
	{
		private bool starweb = (GameStore.Current.GameType == GameStore.GameTypes.StarWeb);

		public WorldsByConvertOwner()
		{
		}

        public override String ToString()
        {
            if (starweb)
                return "Converts";
            else
                return "Menterons";
        }

		public override bool isOwnerFilter()
		{
			return true;
		}

		public override bool applyFilter(World world)
		{
            for(int i = 0; i < GarroVex.Form.ownerListBox.SelectedItems.Count; i++)
			{
				Player player = (Player) GarroVex.Form.ownerListBox.SelectedItems[i];

				if (world.ConvertOwner != null && world.ConvertOwner == player) return false;
			}
			return true;
		}
	}
}
