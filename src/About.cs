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
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		public System.Windows.Forms.TextBox DateTextBox;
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
				// components is only created when the designer adds components, so it can still be
				// null here.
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
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.button1 = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.DateTextBox = new System.Windows.Forms.TextBox();
			this.VersionTextBox = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(402, 216);
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// button1
			// 
			this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button1.Location = new System.Drawing.Point(164, 280);
			this.button1.Name = "button1";
			this.button1.TabIndex = 1;
			this.button1.Text = "OK";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 216);
			this.label1.Name = "label1";
			this.label1.TabIndex = 2;
			this.label1.Text = "Date:";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 240);
			this.label2.Name = "label2";
			this.label2.TabIndex = 3;
			this.label2.Text = "Version:";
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
			this.AcceptButton = this.button1;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.button1;
			this.ClientSize = new System.Drawing.Size(402, 311);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.VersionTextBox,
																		  this.DateTextBox,
																		  this.label2,
																		  this.label1,
																		  this.button1,
																		  this.pictureBox1});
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
			// The logo is looked up by resource name. The `as` cast gives null when the entry is
			// not an Image, and the picture box then stays empty.
			pictureBox1.Image= GarroVex.Form.BitmapResources["GarroVex.Images.logo2_16.bmp"] as Image;
		}
	}
}
