/*
 * Tree view that adds HScroll, which scrolls sideways by sending a horizontal-scroll message
 * straight to the default window procedure rather than through the control's own message handling.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace GarroVex
{
	public class MyTreeView : System.Windows.Forms.TreeView
	{
		private System.ComponentModel.Container components = null;
		public MyTreeView()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null ) components.Dispose();
			base.Dispose( disposing );
		}

		public void HScroll(IntPtr direction)
		{
			// sideways-scroll control through the default window procedure
			Message m = new Message();

			// Reading Handle creates the window handle if it does not exist yet.
			m.HWnd = this.Handle;

			m.Msg = 0x0114;		// = WM_HSCROLL;
			m.WParam = direction;		// = SB_LINELEFT or SB_LINERIGHT;
			DefWndProc(ref m);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

	}
}
