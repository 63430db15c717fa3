/*
 * Owner filter on fleets. A world returns false when any fleet there belongs to one of the players
 * selected in the form's owner list box. A single fleet returns false when its own owner is
 * selected. With no player selected, both return true.
 */
using System;

namespace GarroVex
{
	public class FleetsByOwner : Filter
	{
		public FleetsByOwner()
		{
		}

		public override String ToString()
		{
			if (GameStore.Current.GameType == GameStore.GameTypes.StarWeb)
				return "Fleets";
			else
				return "Ships";
		}

		public override bool isOwnerFilter()
		{
			return true;
		}

		/// <summary>
		/// If the world contains any fleet belonging to the selected owners, return as FILTERED.
		/// </summary>
		public override bool applyFilter(World world)
		{
            for(int i = 0; i < GarroVex.Form.ownerListBox.SelectedItems.Count; i++)
			{
				Player player = (Player) GarroVex.Form.ownerListBox.SelectedItems[i];
				// Because the fleet loop is inside the player loop, a world with no fleets returns
				// true whatever is selected.
				for (int j = 0; j < world.Fleets.Count; j++)
				{
					Fleet fleet = (Fleet)world.Fleets.GetByIndex(j);
					if (fleet.owner() == player) 
						return false;
				}
			}
			return true;
		}

		public override bool applyFilter(Fleet fleet)
		{
            for(int i = 0; i < GarroVex.Form.ownerListBox.SelectedItems.Count; i++)
			{
				Player player = (Player) GarroVex.Form.ownerListBox.SelectedItems[i];
				if (fleet.owner() == player) 
					return false;
			}
			return true;
		}
	}
}
