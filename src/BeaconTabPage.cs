/*
 * Shows one read-only, multiline text box that fills the whole tab page. The box is created in
 * InitializeComponent, so the constructor must call that before it adds and docks the box.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GarroVex
{
	public class BeaconTabPage : System.Windows.Forms.TabPage
	{
		public  System.Windows.Forms.TextBox Message;
		private System.ComponentModel.Container components = null;


		public BeaconTabPage()
		{
			InitializeComponent();
			this.Controls.Add(this.Message);
			Message.Dock= DockStyle.Fill;
		}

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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Message = new System.Windows.Forms.TextBox();
			Message.Location = new System.Drawing.Point(17,17);
			Message.Multiline = true ;
			Message.Name = "Message";
			Message.ReadOnly = true ;
			Message.TabIndex = 0;
			Message.Text = "textBox1";
		}
		#endregion
	}
}
