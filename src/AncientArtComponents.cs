/*
 * Classifies artifacts by name. A world returns false as soon as one of its artifacts has
 * "Engine", "Pod" or "Array" in its name. A single artifact returns false on the same test, and
 * anything else returns true.
 */
using System;

namespace GarroVex
{
	public class AncientArtComponents : Filter
	{
		private bool starweb = (GameStore.Current.GameType == GameStore.GameTypes.StarWeb);

		public AncientArtComponents()
		{
		}

        public override String ToString()
        {
            return "Ancient Art Components";
        }

		public override bool isOwnerFilter()
		{
			return false;
		}

		public override bool applyFilter(World world)
		{
			for (int i = 0; i < world.Artifacts.Count; i++)
			{
				Artifact artifact = (Artifact) world.Artifacts.GetByIndex(i);
				// The test matches substrings, so a name such as "Warp Engine Mk2" also matches,
				// and it is case-sensitive.
				if (artifact.Name.IndexOf("Engine") != -1 || 
					artifact.Name.IndexOf("Pod") != -1 || 
					artifact.Name.IndexOf("Array") != -1)
				{
					return false; //Filtered
				}
			}

			//No components found
			return true; //Not filtered
		}

		public override bool applyFilter(Artifact artifact)
		{
			if (artifact.Name.IndexOf("Engine") != -1 || 
				artifact.Name.IndexOf("Pod") != -1 || 
				artifact.Name.IndexOf("Array") != -1)
			{
				return false; //Filtered
			}
			return true; //Not filtered
		}
	}
}
