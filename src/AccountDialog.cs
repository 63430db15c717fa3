/*
 * Collects the details of a new account in a modal form, and only OK writes anything. The OK
 * handler builds a Profile of its own, opens the current root registry key's subkey named by the
 * trimmed account number, and assigns the real name, user id and security code to that Profile.
 * The account number box is read-only, so the caller sets AccountNumber before showing the dialog.
 * Cancel closes through the form's CancelButton with DialogResult.Cancel, and the click handler
 * does not run.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GarroVex
{
	/// <summary>
	/// Creates a new account for the setup wizard: the user confirms the account number and enters
	/// the real name, user id and security code, which OK stores under that account's registry key.
	/// </summary>
	public class AccountDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label accountNumberLabel;
		private System.Windows.Forms.Label realNameLabel;
		private System.Windows.Forms.Label userIdLabel;
		private System.Windows.Forms.Label securityCodeLabel;
		private System.Windows.Forms.TextBox accountNumberTextBox;
		private System.Windows.Forms.TextBox realNameTextBox;
		private System.Windows.Forms.TextBox userIdTextBox;
		private System.Windows.Forms.TextBox securityCodeTextBox;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public string AccountNumber
		{
			// Trimmed so that surrounding spaces never become part of the registry subkey name; "
			// 1234 " opens the key "1234". The setter stores the text unchanged.
			get { return accountNumberTextBox.Text.Trim(); }
			set { accountNumberTextBox.Text = value; }
		}

		public string RealName
		{
			get { return realNameTextBox.Text; }
			set { realNameTextBox.Text = value; }
		}

		public AccountDialog()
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
			this.accountNumberLabel = new System.Windows.Forms.Label();
			this.realNameLabel = new System.Windows.Forms.Label();
			this.userIdLabel = new System.Windows.Forms.Label();
			this.securityCodeLabel = new System.Windows.Forms.Label();
			this.accountNumberTextBox = new System.Windows.Forms.TextBox();
			this.realNameTextBox = new System.Windows.Forms.TextBox();
			this.userIdTextBox = new System.Windows.Forms.TextBox();
			this.securityCodeTextBox = new System.Windows.Forms.TextBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// accountNumberLabel
			// 
			this.accountNumberLabel.Location = new System.Drawing.Point(16, 16);
			this.accountNumberLabel.Name = "accountNumberLabel";
			this.accountNumberLabel.Size = new System.Drawing.Size(136, 16);
			this.accountNumberLabel.TabIndex = 0;
			this.accountNumberLabel.Text = "Account #";
			// 
			// accountNumberTextBox
			// 
			this.accountNumberTextBox.Location = new System.Drawing.Point(152, 16);
			this.accountNumberTextBox.Name = "accountNumberTextBox";
			this.accountNumberTextBox.ReadOnly = true;
			this.accountNumberTextBox.Size = new System.Drawing.Size(240, 20);
			this.accountNumberTextBox.TabIndex = 1;
			this.accountNumberTextBox.Text = "";
			// 
			// realNameLabel
			// 
			this.realNameLabel.Location = new System.Drawing.Point(16, 40);
			this.realNameLabel.Name = "realNameLabel";
			this.realNameLabel.Size = new System.Drawing.Size(136, 16);
			this.realNameLabel.TabIndex = 2;
			this.realNameLabel.Text = "Real Name";
			// 
			// realNameTextBox
			// 
			this.realNameTextBox.Location = new System.Drawing.Point(152, 40);
			this.realNameTextBox.Name = "realNameTextBox";
			this.realNameTextBox.Size = new System.Drawing.Size(240, 20);
			this.realNameTextBox.TabIndex = 3;
			this.realNameTextBox.Text = "";
			// 
			// userIdLabel
			// 
			this.userIdLabel.Location = new System.Drawing.Point(16, 64);
			this.userIdLabel.Name = "userIdLabel";
			this.userIdLabel.Size = new System.Drawing.Size(136, 16);
			this.userIdLabel.TabIndex = 4;
			this.userIdLabel.Text = "User Id or email address:";
			// 
			// userIdTextBox
			// 
			this.userIdTextBox.Location = new System.Drawing.Point(152, 64);
			this.userIdTextBox.Name = "userIdTextBox";
			this.userIdTextBox.Size = new System.Drawing.Size(240, 20);
			this.userIdTextBox.TabIndex = 5;
			this.userIdTextBox.Text = "";
			// 
			// securityCodeLabel
			// 
			this.securityCodeLabel.Location = new System.Drawing.Point(16, 88);
			this.securityCodeLabel.Name = "securityCodeLabel";
			this.securityCodeLabel.Size = new System.Drawing.Size(136, 16);
			this.securityCodeLabel.TabIndex = 6;
			this.securityCodeLabel.Text = "Security Code";
			// 
			// securityCodeTextBox
			// 
			this.securityCodeTextBox.Location = new System.Drawing.Point(152, 88);
			this.securityCodeTextBox.Name = "securityCodeTextBox";
			this.securityCodeTextBox.PasswordChar = '*';
			this.securityCodeTextBox.Size = new System.Drawing.Size(240, 20);
			this.securityCodeTextBox.TabIndex = 7;
			this.securityCodeTextBox.Text = "";
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(128, 128);
			this.okButton.Name = "okButton";
			this.okButton.TabIndex = 8;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(216, 128);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.TabIndex = 9;
			this.cancelButton.Text = "Cancel";
			// 
			// AccountDialog
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(410, 163);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.cancelButton,
																		  this.okButton,
																		  this.securityCodeTextBox,
																		  this.securityCodeLabel,
																		  this.userIdTextBox,
																		  this.userIdLabel,
																		  this.realNameTextBox,
																		  this.realNameLabel,
																		  this.accountNumberTextBox,
																		  this.accountNumberLabel});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AccountDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "New Account";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Stores the details through a Profile of its own, as the wizard does, so the program's
		/// current account and game stay as they are.
		/// </summary>
		private void okButton_Click(object sender, System.EventArgs e)
		{
			Profile profile = new Profile();
			// CreateSubKey also opens a key that already exists, so an account number typed twice
			// reuses one key.
			profile.AccountRegistryKey = Profile.Current.RootRegistryKey.CreateSubKey(AccountNumber);
			profile.RealName = RealName;
			profile.UserId = userIdTextBox.Text;
			profile.SecurityCode = securityCodeTextBox.Text;
			// OK has no DialogResult of its own, so the form closes only here; if any step above
			// throws, the dialog stays open.
			this.DialogResult = DialogResult.OK;
		}
	}
}
