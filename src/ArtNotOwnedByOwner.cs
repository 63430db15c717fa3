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
		/// The world returns false when any artifact there is owned by none of the selected
		/// players. With nothing selected that is the case for every artifact.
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
				if (result) return false;	//Return as soon as there is a mismatch
			}

			return true;	//No artifacts not owned by the selected players
		}

		/// <summary>
		/// Returns true when a selected player owns the artifact, so with none selected it is false.
		/// </summary>
		public override bool applyFilter(Artifact artifact)
		{
            for(int i = 0; i < GarroVex.Form.ownerListBox.SelectedItems.Count; i++)
			{
				Player player = (Player) GarroVex.Form.ownerListBox.SelectedItems[i];
				if (artifact.owner() == player)
					return true;
			}
			return false;
		}
	}
}
