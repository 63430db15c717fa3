using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace GarroVex
{
	public class SelectionChangingEventArgs: EventArgs
	{
		public TabPage TargetTabPage;
		/// <summary>
		/// Defaults to true, so the switch goes ahead unless a handler vetoes it.
		/// </summary>
		public bool AllowSelection=true;
		public SelectionChangingEventArgs()
		{

		}
	}

	/// <summary>
	/// Summary description for MyTabControl.
	/// </summary>
	public class MyTabControl : System.Windows.Forms.TabControl
	{
		public delegate void SelectionChangingEventHandler(object sender, SelectionChangingEventArgs e);

		#region Notifications
		/// <summary>
		/// Win32 constant for WM_NOTIFY message.
		/// </summary>
		private const int WM_NOTIFY = 0x4E;

		/// <summary>
		/// Win32 constant for TCN_SELCHANGING notification code.
		/// </summary>
		private const int TCN_SELCHANGING = -552;

		/// <summary>
		/// Field order and layout must match the native notification header, because lParam is read
		/// directly into it.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct NMHDR
		{
			IntPtr hwndFrom;
			public IntPtr idFrom;
			public int code;
		}
		#endregion

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public MyTabControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		public event SelectionChangingEventHandler SelectionChangingEvent;

		protected override void WndProc(ref Message msg)
		{
			switch (msg.Msg)
			{
				// The parent reflects WM_NOTIFY back to the control offset by 0x2000, so the tab
				// control sees its own notifications here.
				case 0x2000 + WM_NOTIFY:
				{
					NMHDR nf;
					nf=(NMHDR)msg.GetLParam(typeof(NMHDR));
				
					switch (nf.code)
					{
						case TCN_SELCHANGING:
						{
							// TargetTabPage is left unset, so handlers receive null.
							SelectionChangingEventArgs args=new SelectionChangingEventArgs();

							this.OnSelectionChanging(args);

							// For TCN_SELCHANGING, a zero result lets the tab change and a nonzero
							// result cancels it.
							if(args.AllowSelection)
							{
								msg.Result=(IntPtr)0;
								// This effectively allows the change to occur
							}
							else
							{
								msg.Result=(IntPtr)1;
							}
							// Returning here skips base.WndProc, so the default handling cannot
							// overwrite Result.
							return; 
						}
					}
					break;
				}
			}
			// All other messages and notification codes get the default handling.
			base.WndProc(ref msg);
		}

		protected virtual void OnSelectionChanging(SelectionChangingEventArgs e)
		{
			if(SelectionChangingEvent!=null)
			{
				SelectionChangingEvent(this,e);
			}
		}


		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
		}
		#endregion

	}
}
