/*
 * Defines the fixed-size About dialog for the analyzer. The designer code lays out a logo strip
 * above read-only Date and Version boxes and an OK button. The OK button is both the accept and
 * the cancel button, and its DialogResult is Cancel, so Enter and Escape both close the dialog.
 * The logo image is set only when the form loads.
 */
using System;
using System.Drawing;
using System.Resources;
using System.ComponentModel;
using System.Windows.Forms;

namespace GarroVex
{
	/// <summary>
	/// Summary description for About.
	/// </summary>
	public class About : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox logoPictureBox;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Label dateLabel;
		private System.Windows.Forms.Label versionLabel;
		/// <summary>
		/// Public so the code that opens the dialog can fill the date; until then the box shows the
		/// designer's "textBox1" text.
		/// </summary>
		public System.Windows.Forms.TextBox DateTextBox;
		/// <summary>
		/// Public for the same reason as DateTextBox; it shows "textBox2" until the caller sets it.
		/// </summary>
		public System.Windows.Forms.TextBox VersionTextBox;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public About()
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
			this.logoPictureBox = new System.Windows.Forms.PictureBox();
			this.okButton = new System.Windows.Forms.Button();
			this.dateLabel = new System.Windows.Forms.Label();
			this.versionLabel = new System.Windows.Forms.Label();
			this.DateTextBox = new System.Windows.Forms.TextBox();
			this.VersionTextBox = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// logoPictureBox
			// 
			this.logoPictureBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.logoPictureBox.Name = "logoPictureBox";
			this.logoPictureBox.Size = new System.Drawing.Size(402, 216);
			this.logoPictureBox.TabIndex = 0;
			this.logoPictureBox.TabStop = false;
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.okButton.Location = new System.Drawing.Point(164, 280);
			this.okButton.Name = "okButton";
			this.okButton.TabIndex = 1;
			this.okButton.Text = "OK";
			// 
			// dateLabel
			// 
			this.dateLabel.Location = new System.Drawing.Point(8, 216);
			this.dateLabel.Name = "dateLabel";
			this.dateLabel.TabIndex = 2;
			this.dateLabel.Text = "Date:";
			// 
			// versionLabel
			// 
			this.versionLabel.Location = new System.Drawing.Point(8, 240);
			this.versionLabel.Name = "versionLabel";
			this.versionLabel.TabIndex = 3;
			this.versionLabel.Text = "Version:";
			// 
			// DateTextBox
			// 
			this.DateTextBox.Location = new System.Drawing.Point(112, 216);
			this.DateTextBox.Name = "DateTextBox";
			this.DateTextBox.ReadOnly = true;
			this.DateTextBox.Size = new System.Drawing.Size(160, 20);
			this.DateTextBox.TabIndex = 4;
			this.DateTextBox.Text = "textBox1";
			// 
			// VersionTextBox
			// 
			this.VersionTextBox.Location = new System.Drawing.Point(112, 240);
			this.VersionTextBox.Name = "VersionTextBox";
			this.VersionTextBox.ReadOnly = true;
			this.VersionTextBox.Size = new System.Drawing.Size(160, 20);
			this.VersionTextBox.TabIndex = 5;
			this.VersionTextBox.Text = "textBox2";
			// 
			// About
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.okButton;
			this.ClientSize = new System.Drawing.Size(402, 311);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.VersionTextBox,
																		  this.DateTextBox,
																		  this.versionLabel,
																		  this.dateLabel,
																		  this.okButton,
																		  this.logoPictureBox});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "About";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "About StarCon Analyzer";
			this.Load += new System.EventHandler(this.About_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void About_Load(object sender, System.EventArgs e)
		{
			// The `as` cast gives null if the resource entry is missing or is not an Image, and
			// the picture box is then left empty rather than throwing.
			logoPictureBox.Image= GarroVex.Form.BitmapResources["GarroVex.Images.logo2_16.bmp"] as Image;
		}
	}
}
