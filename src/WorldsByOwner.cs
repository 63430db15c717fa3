using System;

namespace GarroVex
{
	public class WorldsByOwner : Filter
	{
		public WorldsByOwner()
		{
		}

		public override String ToString()
		{
			return "Worlds";
		}

		public override bool isOwnerFilter()
		{
			return true;
		}

		/// <summary>
		/// If the world belongs to any of the selected owners, return false.
		/// </summary>
		public override bool applyFilter(World world)
		{
            // With no owner selected the loop does not run, so every world returns true.
            for(int i = 0; i < GarroVex.Form.ownerListBox.SelectedItems.Count; i++)
			{
				Player player = (Player) GarroVex.Form.ownerListBox.SelectedItems[i];
				// A world returns false when its owner is the same Player object as one of the
				// selected players.
				if (world.owner() == player) return false;
			}
			return true;
		}
	}
}
