/*
 * Matches worlds by ring number against a limit and a direction that are read from the main form's
 * controls on every call. A match returns false.
 */
using System.Windows.Forms;

namespace GarroVex
{
	public class RingFilter: Filter
	{
		public override bool isRingFilter()
		{
			return true;
		}
				
		public override string ToString()
		{
			return "Ring";
		}

		public override bool applyFilter(World world)
		{
			// The "less than" branch also includes the limit itself. With a limit of 3, ring 2 or
			// ring 3 gives false (a match), and ring 5 gives true.
			if (GarroVex.Form.lessThanRingRadioButton.Checked)
				return world.Ring > GarroVex.Form.ringLimitNumericUpDown.Value;
			else
				return world.Ring <= GarroVex.Form.ringLimitNumericUpDown.Value;
		}
	}
}
