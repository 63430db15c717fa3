using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GarroVex
{
	/// <summary>
	/// Modal dialog that runGameTurn shows while the new GameStore reads the turn sheets. Showing
	/// it starts GameStore.processTurnSheets; the store reports the sheet being read, its
	/// progress and every warning or error here, and calls setDone when it has finished.
	/// </summary>
	public class ProcessTurnSheetProgressDialog : System.Windows.Forms.Form
	{
		public System.Windows.Forms.PictureBox gameTypePictureBox;
		public System.Windows.Forms.ProgressBar ProgressBar;
		public System.Windows.Forms.Label StatusLabel;
		public System.Windows.Forms.ListBox detailsListBox;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button okButton;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private GarroVex _form;
		private bool _cancelRequested = false;

		public ProcessTurnSheetProgressDialog(GarroVex form)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			_form = form;
		}

		/// <summary>
		/// Set by the Cancel button; the store stops before the next sheet.
		/// </summary>
		public bool CancelRequested
		{
			get { return _cancelRequested; }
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
			this.gameTypePictureBox = new System.Windows.Forms.PictureBox();
			this.ProgressBar = new System.Windows.Forms.ProgressBar();
			this.StatusLabel = new System.Windows.Forms.Label();
			this.detailsListBox = new System.Windows.Forms.ListBox();
			this.cancelButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// gameTypePictureBox
			// 
			this.gameTypePictureBox.Location = new System.Drawing.Point(8, 8);
			this.gameTypePictureBox.Name = "gameTypePictureBox";
			this.gameTypePictureBox.Size = new System.Drawing.Size(120, 90);
			this.gameTypePictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.gameTypePictureBox.TabIndex = 0;
			this.gameTypePictureBox.TabStop = false;
			// 
			// StatusLabel
			// 
			this.StatusLabel.Location = new System.Drawing.Point(136, 8);
			this.StatusLabel.Name = "StatusLabel";
			this.StatusLabel.Size = new System.Drawing.Size(344, 40);
			this.StatusLabel.TabIndex = 1;
			this.StatusLabel.Text = "Processing turn sheets...";
			this.StatusLabel.TextChanged += new System.EventHandler(this.StatusLabel_TextChanged);
			// 
			// ProgressBar
			// 
			this.ProgressBar.Location = new System.Drawing.Point(136, 56);
			this.ProgressBar.Name = "ProgressBar";
			this.ProgressBar.Size = new System.Drawing.Size(344, 24);
			this.ProgressBar.TabIndex = 2;
			// 
			// detailsListBox
			// 
			this.detailsListBox.HorizontalScrollbar = true;
			this.detailsListBox.Location = new System.Drawing.Point(8, 104);
			this.detailsListBox.Name = "detailsListBox";
			this.detailsListBox.Size = new System.Drawing.Size(472, 134);
			this.detailsListBox.TabIndex = 3;
			// 
			// cancelButton
			// 
			this.cancelButton.Location = new System.Drawing.Point(406, 248);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.TabIndex = 4;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Enabled = false;
			this.okButton.Location = new System.Drawing.Point(322, 248);
			this.okButton.Name = "okButton";
			this.okButton.TabIndex = 5;
			this.okButton.Text = "OK";
			// 
			// ProcessTurnSheetProgressDialog
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(488, 280);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.okButton,
																		  this.cancelButton,
																		  this.detailsListBox,
																		  this.ProgressBar,
																		  this.StatusLabel,
																		  this.gameTypePictureBox});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ProcessTurnSheetProgressDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Processing Turn Sheets";
			this.Shown += new System.EventHandler(this.ProcessTurnSheetProgressDialog_Shown);
			this.ResumeLayout(false);

		}
		#endregion

		private void ProcessTurnSheetProgressDialog_Shown(object sender, System.EventArgs e)
		{
			// runGameTurn has made the store before showing the dialog; nothing else starts it.
			_form.GameStore.processTurnSheets();
		}

		/// <summary>
		/// The store names each sheet as it starts it; the window is repainted and a Cancel click
		/// is taken in between sheets.
		/// </summary>
		private void StatusLabel_TextChanged(object sender, System.EventArgs e)
		{
			if (this.Visible)
			{
				Application.DoEvents();
			}
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			_cancelRequested = true;
			this.cancelButton.Enabled = false;
		}

		/// <summary>
		/// Called by the store when it has finished, canceled or failed: the lines stay to be read
		/// and OK closes the dialog.
		/// </summary>
		public void setDone()
		{
			if (!_cancelRequested && _form.GameStore != null && GameStore.GameStoreValid)
			{
				this.StatusLabel.Text = "Done";
			}
			this.ProgressBar.Value = this.ProgressBar.Maximum;
			this.cancelButton.Enabled = false;
			this.okButton.Enabled = true;
			this.okButton.Focus();
		}
	}
}
