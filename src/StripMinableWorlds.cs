using System;

namespace GarroVex
{
	public class StripMinableWorlds : Filter
	{
		private bool starweb = (GameStore.Current.GameType == GameStore.GameTypes.StarWeb);

		public StripMinableWorlds()
		{
		}

        public override String ToString()
        {
            if (starweb)
                return "Plunderable Worlds";
            else
                return "Stripmineable Worlds";
        }

		public override bool isOwnerFilter()
		{
			return false;
		}

		public override bool applyFilter(World world)
		{
			// A missing "SM" attribute and a SubValue of "0" both return true (hidden). Any other
			// SubValue returns false.
			Attribute attribute = (Attribute)world.Attributes["SM"];
			if (attribute != null)
			{
				if (attribute.SubValue == "0")
					return true; //Not stripminable. Hide!
			}
			else
			{
				//Not stripminable. Hide!
				return true;
			}

			return false;
		}
	}
}
