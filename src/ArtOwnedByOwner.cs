using System;

namespace GarroVex
{
	public class ArtOwnedByOwner : Filter
	{
		private bool starweb = (GameStore.Current.GameType == GameStore.GameTypes.StarWeb);

		public ArtOwnedByOwner()
		{
		}

        public override String ToString()
        {
            return "Art owned by";
        }

		public override bool isOwnerFilter()
		{
			return true;
		}

		/// <summary>
		/// Returns false when any artifact at the world belongs to any selected player. Artifacts
		/// carried by fleets are not checked.
		/// </summary>
		public override bool applyFilter(World world)
		{
			//Return false if there is any artifact at a given world belonging to any of the selected owners
			//(fleets not considered here)
			for (int i = 0; i < world.Artifacts.Count; i++)
			{
				Artifact artifact = (Artifact) world.Artifacts.GetByIndex(i);
                for(int j = 0; j < GarroVex.Form.ownerListBox.SelectedItems.Count; j++)
				{
					Player player = (Player) GarroVex.Form.ownerListBox.SelectedItems[j];
					if (artifact.owner() == player)
						return false;
				}
			}

			return true;	//No artifacts found
		}

		/// <summary>
		/// Returns true when nothing is selected or when no selected player owns the artifact.
		/// </summary>
		public override bool applyFilter(Artifact artifact)
		{
            for(int i = 0; i < GarroVex.Form.ownerListBox.SelectedItems.Count; i++)
			{
				Player player = (Player) GarroVex.Form.ownerListBox.SelectedItems[i];
				if (artifact.owner() == player)
					return false;
			}
			return true;
		}
	}
}
