// Stand-in for Furty.Windows.Forms.CollapsibleSplitter, a splitter control from outside the
// program: a Splitter that hides and shows its ControlToHide when it is double-clicked.
namespace Furty.Windows.Forms
{
	using System;
	using System.Windows.Forms;

	/// <summary>
	/// A splitter that collapses and restores the control it sits beside.
	/// </summary>
	public class CollapsibleSplitter : Splitter
	{
		/// <summary>
		/// The control that a double-click collapses or restores.
		/// </summary>
		public Control ControlToHide;

		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick(e);
			if (ControlToHide != null)
			{
				ControlToHide.Visible = !ControlToHide.Visible;
			}
		}
	}
}
