/*
 * Lets the user pick a map zoom percentage in a box that steps by 10 between 20 and 200, starting
 * from the zoom stored in the profile. OK divides the percentage by 100 and passes the result to
 * the owning form's map view, then closes the dialog with an OK result. Cancel closes it through
 * the form's CancelButton and leaves the map as it was.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GarroVex
{
	/// <summary>
	/// Views > Zoom Map...: sets the map's zoom as a percentage, from 20 to 200 %, the range of
	/// the zoom menu and buttons.
	/// </summary>
	public class ZoomDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label zoomLabel;
		private System.Windows.Forms.NumericUpDown zoomNumericUpDown;
		private System.Windows.Forms.Button OKbutton;
		private System.Windows.Forms.Button cancelButton;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Owning main form, kept so that OK can reach its MapView.
		/// </summary>
		private GarroVex _form;

		public ZoomDialog(GarroVex form)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			_form = form;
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
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.zoomLabel = new System.Windows.Forms.Label();
			this.zoomNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.OKbutton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.zoomNumericUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// zoomLabel
			// 
			this.zoomLabel.Location = new System.Drawing.Point(8, 12);
			this.zoomLabel.Name = "zoomLabel";
			this.zoomLabel.Size = new System.Drawing.Size(64, 16);
			this.zoomLabel.TabIndex = 0;
			this.zoomLabel.Text = "Zoom (%):";
			// 
			// zoomNumericUpDown
			// 
			this.zoomNumericUpDown.Increment = new System.Decimal(new int[] {
																				10,
																				0,
																				0,
																				0});
			this.zoomNumericUpDown.Location = new System.Drawing.Point(80, 8);
			this.zoomNumericUpDown.Maximum = new System.Decimal(new int[] {
																			  200,
																			  0,
																			  0,
																			  0});
			this.zoomNumericUpDown.Minimum = new System.Decimal(new int[] {
																			  20,
																			  0,
																			  0,
																			  0});
			this.zoomNumericUpDown.Name = "zoomNumericUpDown";
			this.zoomNumericUpDown.Size = new System.Drawing.Size(72, 20);
			this.zoomNumericUpDown.TabIndex = 1;
			this.zoomNumericUpDown.Value = new System.Decimal(new int[] {
																			100,
																			0,
																			0,
																			0});
			// 
			// OKbutton
			// 
			this.OKbutton.Location = new System.Drawing.Point(8, 40);
			this.OKbutton.Name = "OKbutton";
			this.OKbutton.TabIndex = 2;
			this.OKbutton.Text = "OK";
			this.OKbutton.Click += new System.EventHandler(this.OKbutton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(88, 40);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.TabIndex = 3;
			this.cancelButton.Text = "Cancel";
			// 
			// ZoomDialog
			// 
			this.AcceptButton = this.OKbutton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(170, 72);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.OKbutton);
			this.Controls.Add(this.zoomNumericUpDown);
			this.Controls.Add(this.zoomLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ZoomDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Zoom Map";
			this.Load += new System.EventHandler(this.ZoomDialog_Load);
			((System.ComponentModel.ISupportInitialize)(this.zoomNumericUpDown)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void ZoomDialog_Load(object sender, System.EventArgs e)
		{
			// NumericUpDown throws when it is given a value outside 20 to 200, so the stored zoom
			// has to lie in that range already.
			zoomNumericUpDown.Value = Profile.Current.MapZoomFactor;
		}

		/// <summary>
		/// MapView.zoom takes a factor and stores the percentage in Profile.MapZoomFactor, so 150
		/// becomes 1.5.
		/// </summary>
		private void OKbutton_Click(object sender, System.EventArgs e)
		{
			_form.MapView.zoom((double)zoomNumericUpDown.Value / 100);
			// DialogResult is set before Close so that the caller of ShowDialog can tell OK from
			// Cancel.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
