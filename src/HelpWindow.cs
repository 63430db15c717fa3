namespace GarroVex
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using AxSHDocVw;

	/// <summary>
	/// Window that shows a help page in an embedded web browser.
	/// </summary>
	public class HelpWindow : System.Windows.Forms.Form
	{
		private AxSHDocVw.AxWebBrowser webBrowser;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public HelpWindow()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(HelpWindow));
			this.webBrowser = new AxSHDocVw.AxWebBrowser();
			((System.ComponentModel.ISupportInitialize)(this.webBrowser)).BeginInit();
			this.SuspendLayout();
			// 
			// webBrowser
			// 
			this.webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
			this.webBrowser.Enabled = true;
			this.webBrowser.Location = new System.Drawing.Point(0, 0);
			this.webBrowser.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axWebBrowser1.OcxState")));
			this.webBrowser.Size = new System.Drawing.Size(596, 484);
			this.webBrowser.TabIndex = 0;
			// 
			// HelpWindow
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(596, 484);
			this.Controls.Add(this.webBrowser);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Name = "HelpWindow";
			this.Text = "HelpWindow";
			this.Closed += new System.EventHandler(this.HelpWindow_Closed);
			((System.ComponentModel.ISupportInitialize)(this.webBrowser)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		public static void showURL(string url)
		{
			// Navigate takes its optional arguments by reference, so one null object is passed for
			// all four.
			Object empty = null;

			try
			{
				HelpWindow helpWindow = new HelpWindow();
				helpWindow.webBrowser.Navigate(url, 
					ref empty, 
					ref empty, 
					ref empty, 
					ref empty);
				helpWindow.Show();   // show window after web browser has been created

			}
			catch (Exception) 
			{
				// Any failure while creating the browser control or navigating ends here; the
				// message is the only report and the window is not shown.
				MessageBox.Show("The system could not launch Internet Explorer.", "An error has occurred",
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

		}

		private void HelpWindow_Closed(object sender, System.EventArgs e)
		{
			// showURL shows the window modelessly and keeps no reference to it, so it releases its
			// resources here when closed.
			Dispose();
		}
	}
}
