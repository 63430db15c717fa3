using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GarroVex
{
	/// <summary>
	/// Chooses the account, the game and the turn to process from what the Setup Wizard stored.
	/// OK points Profile.Current at that game and sets the main window's GameName; Cancel changes
	/// nothing.
	/// </summary>
	public class OpenGameDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label accountLabel;
		private System.Windows.Forms.Label gameLabel;
		private System.Windows.Forms.Label turnLabel;
		private System.Windows.Forms.ComboBox accountComboBox;
		private System.Windows.Forms.ComboBox gameComboBox;
		private System.Windows.Forms.NumericUpDown turnNumericUpDown;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private GarroVex _form;
		/// <summary>
		/// Reads the games and turns of the selected account without moving Profile.Current.
		/// </summary>
		private Profile _profile = new Profile();

		public OpenGameDialog(GarroVex form)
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
			this.accountLabel = new System.Windows.Forms.Label();
			this.gameLabel = new System.Windows.Forms.Label();
			this.turnLabel = new System.Windows.Forms.Label();
			this.accountComboBox = new System.Windows.Forms.ComboBox();
			this.gameComboBox = new System.Windows.Forms.ComboBox();
			this.turnNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.turnNumericUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// accountLabel
			// 
			this.accountLabel.Location = new System.Drawing.Point(8, 16);
			this.accountLabel.Name = "accountLabel";
			this.accountLabel.Size = new System.Drawing.Size(64, 16);
			this.accountLabel.TabIndex = 0;
			this.accountLabel.Text = "Account:";
			// 
			// gameLabel
			// 
			this.gameLabel.Location = new System.Drawing.Point(8, 48);
			this.gameLabel.Name = "gameLabel";
			this.gameLabel.Size = new System.Drawing.Size(64, 16);
			this.gameLabel.TabIndex = 2;
			this.gameLabel.Text = "Game:";
			// 
			// turnLabel
			// 
			this.turnLabel.Location = new System.Drawing.Point(8, 80);
			this.turnLabel.Name = "turnLabel";
			this.turnLabel.Size = new System.Drawing.Size(64, 16);
			this.turnLabel.TabIndex = 4;
			this.turnLabel.Text = "Turn:";
			// 
			// accountComboBox
			// 
			this.accountComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.accountComboBox.Location = new System.Drawing.Point(80, 16);
			this.accountComboBox.Name = "accountComboBox";
			this.accountComboBox.Size = new System.Drawing.Size(176, 21);
			this.accountComboBox.TabIndex = 1;
			this.accountComboBox.SelectedIndexChanged += new System.EventHandler(this.accountComboBox_SelectedIndexChanged);
			// 
			// gameComboBox
			// 
			this.gameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.gameComboBox.Location = new System.Drawing.Point(80, 48);
			this.gameComboBox.Name = "gameComboBox";
			this.gameComboBox.Size = new System.Drawing.Size(176, 21);
			this.gameComboBox.TabIndex = 3;
			this.gameComboBox.SelectedIndexChanged += new System.EventHandler(this.gameComboBox_SelectedIndexChanged);
			// 
			// turnNumericUpDown
			// 
			this.turnNumericUpDown.Location = new System.Drawing.Point(80, 80);
			this.turnNumericUpDown.Maximum = new decimal(new int[] {
																	   999,
																	   0,
																	   0,
																	   0});
			this.turnNumericUpDown.Minimum = new decimal(new int[] {
																	   1,
																	   0,
																	   0,
																	   0});
			this.turnNumericUpDown.Name = "turnNumericUpDown";
			this.turnNumericUpDown.Size = new System.Drawing.Size(64, 20);
			this.turnNumericUpDown.TabIndex = 5;
			this.turnNumericUpDown.Value = new decimal(new int[] {
																	 1,
																	 0,
																	 0,
																	 0});
			// 
			// okButton
			// 
			this.okButton.Enabled = false;
			this.okButton.Location = new System.Drawing.Point(96, 120);
			this.okButton.Name = "okButton";
			this.okButton.TabIndex = 6;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(184, 120);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.TabIndex = 7;
			this.cancelButton.Text = "Cancel";
			// 
			// OpenGameDialog
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(266, 155);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.cancelButton,
																		  this.okButton,
																		  this.turnNumericUpDown,
																		  this.gameComboBox,
																		  this.accountComboBox,
																		  this.turnLabel,
																		  this.gameLabel,
																		  this.accountLabel});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OpenGameDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Open Game";
			this.Load += new System.EventHandler(this.OpenGameDialog_Load);
			((System.ComponentModel.ISupportInitialize)(this.turnNumericUpDown)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void OpenGameDialog_Load(object sender, System.EventArgs e)
		{
			SortedList accountList = Profile.Current.AccountList;
			for (int i = 0; i < accountList.Count; i++)
			{
				accountComboBox.Items.Add(accountList.GetByIndex(i).ToString());
			}
			// LastUserid counts from the end of the sorted list, as the Setup Wizard stores it.
			int lastAccount = accountList.Count - 1 - Profile.Current.LastUserid;
			if (lastAccount >= 0 && lastAccount < accountList.Count) accountComboBox.SelectedIndex = lastAccount;
		}

		/// <summary>
		/// Lists the games of the selected account and selects its last game, counted from the end
		/// of the sorted list like LastUserid.
		/// </summary>
		private void accountComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			_profile.AccountRegistryKey = Profile.Current.RootRegistryKey.CreateSubKey(accountComboBox.Text);
			SortedList gameNamesList = _profile.GameNamesList;
			gameComboBox.Items.Clear();
			for (int i = 0; i < gameNamesList.Count; i++)
			{
				gameComboBox.Items.Add(gameNamesList.GetByIndex(i).ToString());
			}
			int lastGame = gameNamesList.Count - 1 - _profile.LastGame;
			if (lastGame >= 0 && lastGame < gameNamesList.Count) gameComboBox.SelectedIndex = lastGame;
			okButton.Enabled = gameComboBox.SelectedIndex != -1;
		}

		/// <summary>
		/// Shows the turn stored for the selected game, the one its last run processed.
		/// </summary>
		private void gameComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Clearing the list for another account also raises this, with nothing selected.
			if (gameComboBox.SelectedIndex == -1) return;
			okButton.Enabled = true;
			_profile.GameRegistryKey = Profile.Current.RootRegistryKey.CreateSubKey(accountComboBox.Text + gameComboBox.Text.ToUpper().Replace(@"/", @"//"));
			turnNumericUpDown.Value = _profile.CurrentTurn;
		}

		private void okButton_Click(object sender, System.EventArgs e)
		{
			// The key names are built as the Setup Wizard creates them: the account number, then
			// the account number followed by the game name with "/" doubled.
			Profile.Current.AccountRegistryKey = Profile.Current.RootRegistryKey.CreateSubKey(accountComboBox.Text);
			Profile.Current.GameRegistryKey = Profile.Current.RootRegistryKey.CreateSubKey(accountComboBox.Text + gameComboBox.Text.ToUpper().Replace(@"/", @"//"));
			Profile.Current.CurrentTurn = (int)turnNumericUpDown.Value;
			Profile.Current.LastUserid = accountComboBox.Items.Count - 1 - accountComboBox.SelectedIndex;
			Profile.Current.LastGame = gameComboBox.Items.Count - 1 - gameComboBox.SelectedIndex;
			_form.GameName = gameComboBox.Text;
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
