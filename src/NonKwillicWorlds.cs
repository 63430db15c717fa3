/*
 * Returns false for a world with no "Kwillic" attribute and true when it has one, the reverse of
 * KwillicWorlds. populateFilters adds it only outside StarWeb games.
 */
using System;

namespace GarroVex
{
	public class NonKwillicWorlds : Filter
	{
		private bool starweb = (GameStore.Current.GameType == GameStore.GameTypes.StarWeb);

		public NonKwillicWorlds()
		{
		}

        public override String ToString()
        {
            if (starweb)
                return "Robotized Worlds";
            else
                return "Non-Kwillic Worlds";
        }

		public override bool isOwnerFilter()
		{
			return false;
		}

		public override bool applyFilter(World world)
		{
			// Only the attribute's presence is tested; its value is never read.
			Attribute attribute = (Attribute)world.Attributes["Kwillic"];
			if (attribute == null)
			{
				return false; //Not Kwillic. Hide!
			}
			return true;
		}
	}
}
