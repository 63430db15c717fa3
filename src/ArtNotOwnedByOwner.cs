using System;

namespace GarroVex
{
	public class ArtNotOwnedByOwner : Filter
	{
		private bool starweb = (GameStore.Current.GameType == GameStore.GameTypes.StarWeb);

		public ArtNotOwnedByOwner()
		{
		}

        public override String ToString()
        {
            return "Art not owned by";
        }

		public override bool isOwnerFilter()
		{
			return true;
		}

		/// <summary>
		/// Only the first artifact in the world's list is looked at. The world returns false when
		/// that artifact's owner is none of the selected players. With nothing selected that is
		/// always the case.
		/// </summary>
		public override bool applyFilter(World world)
		{
			//Return true if there is no artifacts at a given world (fleets not considered here)
			for (int i = 0; i < world.Artifacts.Count; i++)
			{
				Artifact artifact = (Artifact) world.Artifacts.GetByIndex(i);
				bool result = true;
				for (int j = 0; j < GarroVex.Form.ownerListBox.SelectedItems.Count; j++)
				{
					Player player = (Player) GarroVex.Form.ownerListBox.SelectedItems[j];
					result &= (artifact.owner() != player);
				}
				return !result;	//Return as soon as there is a mismatch
			}

			return true;	//No artifacts found
		}

		/// <summary>
		/// Returns false as soon as one selected player differs from the owner. So with two players
		/// selected the answer is always false, and with none selected it is true.
		/// </summary>
		public override bool applyFilter(Artifact artifact)
		{
            for(int i = 0; i < GarroVex.Form.ownerListBox.SelectedItems.Count; i++)
			{
				Player player = (Player) GarroVex.Form.ownerListBox.SelectedItems[i];
				if (artifact.owner() != player)
					return false;
			}
			return true;
		}
	}
}
