/*
 * Runs a seven-page tabbed wizard that collects an account number, game name, player names and
 * turnsheet folder and saves them as a new game in the profile's account and game keys. Every tab
 * change goes through wizardTabControl_SelectedIndexChanged. That handler rechecks the pages
 * before the current one and jumps back to the first page that fails. Validators leave their error
 * text in _message, and the next tab change or Done shows it and clears it. Page fields copy one
 * way into the Summary fields, and Done validates and saves only the Summary values.
 * processTurnSheet, getLine and the Phase state machine parse a quoted text turnsheet line by
 * line.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.IO;

namespace GarroVex
{
	public class SetupWizard : System.Windows.Forms.Form
	{
		/// <summary>
		/// Pages are indexed 0 Welcome, 1 Getting Started, 2 Account, 3 Game Name, 4 Player Name, 5
		/// Game Path and 6 Summary; the constructor, validate and the Back and Next buttons all use
		/// these numbers.
		/// </summary>
		private MyTabControl wizardTabControl;
		private Button backButton;
		private Button nextButton;
		private Button doneButton;
		private Button cancelButton;
		private Button helpButton;
		private TabPage gettingStartedTabPage;
		private TabPage AccountTabPage;
		private TabPage gameNameTabPage;
		private TabPage playerNameTabPage;
		private TabPage gamePathTabPage;
		private TabPage summaryTabPage;
		private Label label1;
		private Label label2;
		private Label label3;
		private Label label4;
		private Label label5;
		private Label accountNumberLabel;
		private Label label7;
		private Label gameNameLabel;
		private Label label9;
		private Label playerNameLabel;
		private Label label11;
		private Label gamePathLabel;
		private Label summaryAccountNumberLabel;
		private Label summaryGameNameLabel;
		private Label summaryPlayerNameLabel;
		private Label summaryGamePathLabel;
		private CheckBox showSummaryPageFirstCheckBox;
		private Label label17;
		private TabPage welcomeTabPage;
		private Label label18;
		private Label label19;
		private Label label20;
		private Button browseTurnsheetButton;
		private TextBox turnSheetTextBox;
		private RadioButton turnsheetRadioButton;
		private RadioButton sampleStarConRadioButton;
		private RadioButton manualRadioButton;
		private RadioButton sampleStarwebRadioButton;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private System.Windows.Forms.ComboBox accountComboBox;
		private System.Windows.Forms.TextBox gameNameTextBox;
		private System.Windows.Forms.TextBox playerNameTextBox;
		private System.Windows.Forms.TextBox gamePathTextBox;
		private System.Windows.Forms.Button browseGamePathButton;
		private System.Windows.Forms.Button summaryBrowseGamePathButton;
		/// <summary>
		/// The summary controls receive copies of the page fields through the TextChanged and
		/// SelectedIndexChanged handlers, but edits made here never flow back, and only these
		/// values are validated and saved by Done.
		/// </summary>
		private System.Windows.Forms.ComboBox summaryAccountNumberComboBox;
		private System.Windows.Forms.TextBox summaryGamePathTextBox;
		private System.Windows.Forms.TextBox summaryPlayerNameTextBox;
		private System.Windows.Forms.TextBox summaryGameNameTextBox;

		/// <summary>
		/// With welcome true, the Welcome page (index 0) chosen by the designer stays; otherwise
		/// the wizard opens on Summary (6) when the profile asks for it, else on Getting Started
		/// (1).
		/// </summary>
		public SetupWizard (bool welcome)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Form.CancelButton gives cancelButton DialogResult.Cancel, which under Mono closes the
			// form before cancelButton_Click asks; the handler alone decides whether Cancel closes.
			cancelButton.DialogResult = DialogResult.None;
			wizardTabControl.SelectionChangingEvent += new MyTabControl.SelectionChangingEventHandler(wizardTabControl_SelectionChanging);
			if (!welcome) wizardTabControl.SelectedIndex = Profile.Current.ShowSummaryPageFirst ? 6 : 1;
			// An empty selection makes loadAccountList pick the account remembered in LastUserid.
			loadAccountList("");
			// _profile is a separate Profile instance, which Done later fills and copies keys
			// from.
			showEditGameCheckBox.Checked = _profile.ShowEditGameProfile;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on explicit disposal, not from a finalizer.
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
			this.wizardTabControl = new MyTabControl();
			this.welcomeTabPage = new System.Windows.Forms.TabPage();
			this.label20 = new System.Windows.Forms.Label();
			this.label19 = new System.Windows.Forms.Label();
			this.label18 = new System.Windows.Forms.Label();
			this.gettingStartedTabPage = new System.Windows.Forms.TabPage();
			this.sampleStarConRadioButton = new System.Windows.Forms.RadioButton();
			this.manualRadioButton = new System.Windows.Forms.RadioButton();
			this.label4 = new System.Windows.Forms.Label();
			this.sampleStarwebRadioButton = new System.Windows.Forms.RadioButton();
			this.label3 = new System.Windows.Forms.Label();
			this.browseTurnsheetButton = new System.Windows.Forms.Button();
			this.turnSheetTextBox = new System.Windows.Forms.TextBox();
			this.turnsheetRadioButton = new System.Windows.Forms.RadioButton();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.AccountTabPage = new System.Windows.Forms.TabPage();
			this.accountComboBox = new System.Windows.Forms.ComboBox();
			this.accountNumberLabel = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.gameNameTabPage = new System.Windows.Forms.TabPage();
			this.gameNameTextBox = new System.Windows.Forms.TextBox();
			this.gameNameLabel = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.playerNameTabPage = new System.Windows.Forms.TabPage();
			this.playerNameTextBox = new System.Windows.Forms.TextBox();
			this.playerNameLabel = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.gamePathTabPage = new System.Windows.Forms.TabPage();
			this.browseGamePathButton = new System.Windows.Forms.Button();
			this.gamePathTextBox = new System.Windows.Forms.TextBox();
			this.gamePathLabel = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.summaryTabPage = new System.Windows.Forms.TabPage();
			this.label17 = new System.Windows.Forms.Label();
			this.showEditGameCheckBox = new System.Windows.Forms.CheckBox();
			this.showSummaryPageFirstCheckBox = new System.Windows.Forms.CheckBox();
			this.summaryBrowseGamePathButton = new System.Windows.Forms.Button();
			this.summaryAccountNumberComboBox = new System.Windows.Forms.ComboBox();
			this.summaryGamePathTextBox = new System.Windows.Forms.TextBox();
			this.summaryPlayerNameTextBox = new System.Windows.Forms.TextBox();
			this.summaryGameNameTextBox = new System.Windows.Forms.TextBox();
			this.summaryGamePathLabel = new System.Windows.Forms.Label();
			this.summaryPlayerNameLabel = new System.Windows.Forms.Label();
			this.summaryGameNameLabel = new System.Windows.Forms.Label();
			this.summaryAccountNumberLabel = new System.Windows.Forms.Label();
			this.backButton = new System.Windows.Forms.Button();
			this.nextButton = new System.Windows.Forms.Button();
			this.doneButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.helpButton = new System.Windows.Forms.Button();
			this.wizardTabControl.SuspendLayout();
			this.welcomeTabPage.SuspendLayout();
			this.gettingStartedTabPage.SuspendLayout();
			this.AccountTabPage.SuspendLayout();
			this.gameNameTabPage.SuspendLayout();
			this.playerNameTabPage.SuspendLayout();
			this.gamePathTabPage.SuspendLayout();
			this.summaryTabPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// wizardTabControl
			// 
			this.wizardTabControl.Controls.AddRange(new System.Windows.Forms.Control[] {
																					   this.welcomeTabPage,
																					   this.gettingStartedTabPage,
																					   this.AccountTabPage,
																					   this.gameNameTabPage,
																					   this.playerNameTabPage,
																					   this.gamePathTabPage,
																					   this.summaryTabPage});
			this.wizardTabControl.Location = new System.Drawing.Point(8, 8);
			this.wizardTabControl.Name = "wizardTabControl";
			this.wizardTabControl.SelectedIndex = 0;
			this.wizardTabControl.Size = new System.Drawing.Size(488, 400);
			this.wizardTabControl.TabIndex = 0;
			this.wizardTabControl.SelectedIndexChanged += new System.EventHandler(this.wizardTabControl_SelectedIndexChanged);
			// 
			// welcomeTabPage
			// 
			this.welcomeTabPage.Controls.AddRange(new System.Windows.Forms.Control[] {
																						 this.label20,
																						 this.label19,
																						 this.label18});
			this.welcomeTabPage.Location = new System.Drawing.Point(4, 22);
			this.welcomeTabPage.Name = "welcomeTabPage";
			this.welcomeTabPage.Size = new System.Drawing.Size(480, 374);
			this.welcomeTabPage.TabIndex = 6;
			this.welcomeTabPage.Text = "Welcome";
			this.welcomeTabPage.Click += new System.EventHandler(this.welcomeTabPage_Click);
			// 
			// label20
			// 
			this.label20.Location = new System.Drawing.Point(8, 96);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(456, 32);
			this.label20.TabIndex = 2;
			this.label20.Text = "When complete, you will have setup the Game Profile information for your game and" +
				" associated this information with your game account.";
			// 
			// label19
			// 
			this.label19.Location = new System.Drawing.Point(8, 48);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(464, 48);
			this.label19.TabIndex = 1;
			this.label19.Text = "This wizard will guide you through steps required in order to provide the StarGam" +
				"e Analyzer with enough information to process a new game.";
			// 
			// label18
			// 
			this.label18.Location = new System.Drawing.Point(8, 8);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(464, 32);
			this.label18.TabIndex = 0;
			this.label18.Text = "Welcome to the StarCon Analyzer Setup Wizard.";
			// 
			// gettingStartedTabPage
			// 
			this.gettingStartedTabPage.Controls.AddRange(new System.Windows.Forms.Control[] {
																								 this.sampleStarConRadioButton,
																								 this.manualRadioButton,
																								 this.label4,
																								 this.sampleStarwebRadioButton,
																								 this.label3,
																								 this.browseTurnsheetButton,
																								 this.turnSheetTextBox,
																								 this.turnsheetRadioButton,
																								 this.label2,
																								 this.label1});
			this.gettingStartedTabPage.Location = new System.Drawing.Point(4, 22);
			this.gettingStartedTabPage.Name = "gettingStartedTabPage";
			this.gettingStartedTabPage.Size = new System.Drawing.Size(480, 374);
			this.gettingStartedTabPage.TabIndex = 0;
			this.gettingStartedTabPage.Text = "Getting Started";
			// 
			// sampleStarConRadioButton
			// 
			this.sampleStarConRadioButton.Location = new System.Drawing.Point(8, 184);
			this.sampleStarConRadioButton.Name = "sampleStarConRadioButton";
			this.sampleStarConRadioButton.Size = new System.Drawing.Size(144, 24);
			this.sampleStarConRadioButton.TabIndex = 9;
			this.sampleStarConRadioButton.Text = "Sample StarCon game";
			// 
			// manualRadioButton
			// 
			this.manualRadioButton.Location = new System.Drawing.Point(8, 240);
			this.manualRadioButton.Name = "manualRadioButton";
			this.manualRadioButton.Size = new System.Drawing.Size(192, 24);
			this.manualRadioButton.TabIndex = 8;
			this.manualRadioButton.Text = "Manual (I know what I\'m doing)";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 216);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(464, 24);
			this.label4.TabIndex = 7;
			this.label4.Text = "You may also enter the required game information manually by selecting \"Manual\".";
			// 
			// sampleStarwebRadioButton
			// 
			this.sampleStarwebRadioButton.Enabled = false;
			this.sampleStarwebRadioButton.Location = new System.Drawing.Point(8, 160);
			this.sampleStarwebRadioButton.Name = "sampleStarwebRadioButton";
			this.sampleStarwebRadioButton.Size = new System.Drawing.Size(144, 24);
			this.sampleStarwebRadioButton.TabIndex = 6;
			this.sampleStarwebRadioButton.Text = "Sample StarWeb game";
			this.sampleStarwebRadioButton.Visible = false;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 112);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(464, 40);
			this.label3.TabIndex = 5;
			this.label3.Text = @"If you do not have your turnsheet for your game, you may load a sample game by selecting a sample game.  This will allow you to explore the Analyzer until you start playing a real game.";
			// 
			// browseTurnsheetButton
			// 
			this.browseTurnsheetButton.Location = new System.Drawing.Point(400, 72);
			this.browseTurnsheetButton.Name = "browseTurnsheetButton";
			this.browseTurnsheetButton.TabIndex = 4;
			this.browseTurnsheetButton.Text = "Browse...";
			this.browseTurnsheetButton.Click += new System.EventHandler(this.browseTurnsheetButton_Click);
			// 
			// turnSheetTextBox
			// 
			this.turnSheetTextBox.Location = new System.Drawing.Point(136, 72);
			this.turnSheetTextBox.Name = "turnSheetTextBox";
			this.turnSheetTextBox.Size = new System.Drawing.Size(256, 20);
			this.turnSheetTextBox.TabIndex = 3;
			this.turnSheetTextBox.Text = "";
			// 
			// turnsheetRadioButton
			// 
			this.turnsheetRadioButton.Checked = true;
			this.turnsheetRadioButton.Location = new System.Drawing.Point(8, 72);
			this.turnsheetRadioButton.Name = "turnsheetRadioButton";
			this.turnsheetRadioButton.Size = new System.Drawing.Size(128, 24);
			this.turnsheetRadioButton.TabIndex = 2;
			this.turnsheetRadioButton.TabStop = true;
			this.turnsheetRadioButton.Text = "Turnsheet Filename:";
			this.turnsheetRadioButton.CheckedChanged += new System.EventHandler(this.modeRadioButton_CheckedChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(464, 32);
			this.label2.TabIndex = 1;
			this.label2.Text = "If you have your turnsheet for your game, select \"Turnsheet\" and then enter the name of the file in which you saved your turnsheet.";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(464, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = @"This wizard will help you enter the information required for the Analyzer to process a game.";
			// 
			// AccountTabPage
			// 
			this.AccountTabPage.Controls.AddRange(new System.Windows.Forms.Control[] {
																						  this.accountComboBox,
																						  this.accountNumberLabel,
																						  this.label5});
			this.AccountTabPage.Location = new System.Drawing.Point(4, 22);
			this.AccountTabPage.Name = "AccountTabPage";
			this.AccountTabPage.Size = new System.Drawing.Size(480, 374);
			this.AccountTabPage.TabIndex = 1;
			this.AccountTabPage.Text = "Account";
			// 
			// accountComboBox
			// 
			this.accountComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
			this.accountComboBox.Location = new System.Drawing.Point(80, 72);
			this.accountComboBox.Name = "accountComboBox";
			this.accountComboBox.Size = new System.Drawing.Size(200, 120);
			this.accountComboBox.Sorted = true;
			this.accountComboBox.TabIndex = 2;
			this.accountComboBox.TextChanged += new System.EventHandler(this.accountComboBox_TextChanged);
			this.accountComboBox.SelectedIndexChanged += new System.EventHandler(this.accountComboBox_SelectedIndexChanged);
			// 
			// accountNumberLabel
			// 
			this.accountNumberLabel.Location = new System.Drawing.Point(8, 72);
			this.accountNumberLabel.Name = "accountNumberLabel";
			this.accountNumberLabel.Size = new System.Drawing.Size(72, 23);
			this.accountNumberLabel.TabIndex = 1;
			this.accountNumberLabel.Text = "Account #:";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 16);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(464, 48);
			this.label5.TabIndex = 0;
			this.label5.Text = "The Account # field specifies the account under which the game is to be played.  " +
				"The account may be either a Strategy Guild or FBI account.  You may select an ex" +
				"isting account from the list or you may enter a new account number to be created" +
				".";
			// 
			// gameNameTabPage
			// 
			this.gameNameTabPage.Controls.AddRange(new System.Windows.Forms.Control[] {
																						  this.gameNameTextBox,
																						  this.gameNameLabel,
																						  this.label7});
			this.gameNameTabPage.Location = new System.Drawing.Point(4, 22);
			this.gameNameTabPage.Name = "gameNameTabPage";
			this.gameNameTabPage.Size = new System.Drawing.Size(480, 374);
			this.gameNameTabPage.TabIndex = 2;
			this.gameNameTabPage.Text = "Game Name";
			// 
			// gameNameTextBox
			// 
			this.gameNameTextBox.Location = new System.Drawing.Point(80, 57);
			this.gameNameTextBox.Name = "gameNameTextBox";
			this.gameNameTextBox.Size = new System.Drawing.Size(264, 20);
			this.gameNameTextBox.TabIndex = 2;
			this.gameNameTextBox.Text = "";
			this.gameNameTextBox.TextChanged += new System.EventHandler(this.gameNameTextBox_TextChanged);
			// 
			// gameNameLabel
			// 
			this.gameNameLabel.Location = new System.Drawing.Point(8, 59);
			this.gameNameLabel.Name = "gameNameLabel";
			this.gameNameLabel.Size = new System.Drawing.Size(72, 16);
			this.gameNameLabel.TabIndex = 1;
			this.gameNameLabel.Text = "Game Name:";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 16);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(464, 32);
			this.label7.TabIndex = 0;
			this.label7.Text = "The Game Name field specifies the name of the game as it appears on your turnshee" +
				"t (Eg. SW-X1234)";
			// 
			// playerNameTabPage
			// 
			this.playerNameTabPage.Controls.AddRange(new System.Windows.Forms.Control[] {
																							this.playerNameTextBox,
																							this.playerNameLabel,
																							this.label9});
			this.playerNameTabPage.Location = new System.Drawing.Point(4, 22);
			this.playerNameTabPage.Name = "playerNameTabPage";
			this.playerNameTabPage.Size = new System.Drawing.Size(480, 374);
			this.playerNameTabPage.TabIndex = 3;
			this.playerNameTabPage.Text = "Player Name";
			this.playerNameTabPage.Click += new System.EventHandler(this.playerNameTabPage_Click);
			// 
			// playerNameTextBox
			// 
			this.playerNameTextBox.Location = new System.Drawing.Point(88, 46);
			this.playerNameTextBox.Name = "playerNameTextBox";
			this.playerNameTextBox.Size = new System.Drawing.Size(216, 20);
			this.playerNameTextBox.TabIndex = 2;
			this.playerNameTextBox.Text = "";
			this.playerNameTextBox.TextChanged += new System.EventHandler(this.playerNameTextBox_TextChanged);
			// 
			// playerNameLabel
			// 
			this.playerNameLabel.Location = new System.Drawing.Point(8, 48);
			this.playerNameLabel.Name = "playerNameLabel";
			this.playerNameLabel.Size = new System.Drawing.Size(80, 16);
			this.playerNameLabel.TabIndex = 1;
			this.playerNameLabel.Text = "Player Name:";
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(8, 16);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(464, 24);
			this.label9.TabIndex = 0;
			this.label9.Text = "The Player Name field specifies your player name for the game.";
			// 
			// gamePathTabPage
			// 
			this.gamePathTabPage.Controls.AddRange(new System.Windows.Forms.Control[] {
																						   this.browseGamePathButton,
																						   this.gamePathTextBox,
																						   this.gamePathLabel,
																						   this.label11});
			this.gamePathTabPage.Location = new System.Drawing.Point(4, 22);
			this.gamePathTabPage.Name = "gamePathTabPage";
			this.gamePathTabPage.Size = new System.Drawing.Size(480, 374);
			this.gamePathTabPage.TabIndex = 4;
			this.gamePathTabPage.Text = "Game Path";
			// 
			// browseGamePathButton
			// 
			this.browseGamePathButton.Location = new System.Drawing.Point(392, 56);
			this.browseGamePathButton.Name = "browseGamePathButton";
			this.browseGamePathButton.TabIndex = 3;
			this.browseGamePathButton.Text = "Browse...";
			this.browseGamePathButton.Click += new System.EventHandler(this.browseGamePathButton_Click);
			// 
			// gamePathTextBox
			// 
			this.gamePathTextBox.Location = new System.Drawing.Point(80, 57);
			this.gamePathTextBox.Name = "gamePathTextBox";
			this.gamePathTextBox.Size = new System.Drawing.Size(304, 20);
			this.gamePathTextBox.TabIndex = 2;
			this.gamePathTextBox.Text = "";
			this.gamePathTextBox.TextChanged += new System.EventHandler(this.gamePathTextBox_TextChanged);
			// 
			// gamePathLabel
			// 
			this.gamePathLabel.Location = new System.Drawing.Point(8, 56);
			this.gamePathLabel.Name = "gamePathLabel";
			this.gamePathLabel.Size = new System.Drawing.Size(72, 23);
			this.gamePathLabel.TabIndex = 1;
			this.gamePathLabel.Text = "Game Path:";
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(8, 16);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(464, 40);
			this.label11.TabIndex = 0;
			this.label11.Text = "The Game Path field specifies the folder in which you put all of your game turn f" +
				"iles.  You must put all of your game turn files for this game into the folder yo" +
				"u specify here.";
			// 
			// summaryTabPage
			// 
			this.summaryTabPage.Controls.AddRange(new System.Windows.Forms.Control[] {
																						 this.label17,
																						 this.showEditGameCheckBox,
																						 this.showSummaryPageFirstCheckBox,
																						 this.summaryBrowseGamePathButton,
																						 this.summaryAccountNumberComboBox,
																						 this.summaryGamePathTextBox,
																						 this.summaryPlayerNameTextBox,
																						 this.summaryGameNameTextBox,
																						 this.summaryGamePathLabel,
																						 this.summaryPlayerNameLabel,
																						 this.summaryGameNameLabel,
																						 this.summaryAccountNumberLabel});
			this.summaryTabPage.Location = new System.Drawing.Point(4, 22);
			this.summaryTabPage.Name = "summaryTabPage";
			this.summaryTabPage.Size = new System.Drawing.Size(480, 374);
			this.summaryTabPage.TabIndex = 5;
			this.summaryTabPage.Text = "Summary";
			// 
			// label17
			// 
			this.label17.Location = new System.Drawing.Point(8, 8);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(464, 24);
			this.label17.TabIndex = 11;
			this.label17.Text = "Use this page to review and/or modify your choices.";
			// 
			// showEditGameCheckBox
			// 
			this.showEditGameCheckBox.Location = new System.Drawing.Point(8, 344);
			this.showEditGameCheckBox.Name = "showEditGameCheckBox";
			this.showEditGameCheckBox.Size = new System.Drawing.Size(400, 24);
			this.showEditGameCheckBox.TabIndex = 10;
			this.showEditGameCheckBox.Text = "Show Edit Game Profile dialog when done";
			// 
			// showSummaryPageFirstCheckBox
			// 
			this.showSummaryPageFirstCheckBox.Enabled = false;
			this.showSummaryPageFirstCheckBox.Location = new System.Drawing.Point(8, 320);
			this.showSummaryPageFirstCheckBox.Name = "showSummaryPageFirstCheckBox";
			this.showSummaryPageFirstCheckBox.Size = new System.Drawing.Size(272, 24);
			this.showSummaryPageFirstCheckBox.TabIndex = 9;
			this.showSummaryPageFirstCheckBox.Text = "Next time show Summary Page first";
			this.showSummaryPageFirstCheckBox.CheckedChanged += new System.EventHandler(this.showSummaryPageFirstCheckBox_CheckedChanged);
			// 
			// summaryBrowseGamePathButton
			// 
			this.summaryBrowseGamePathButton.Location = new System.Drawing.Point(344, 120);
			this.summaryBrowseGamePathButton.Name = "summaryBrowseGamePathButton";
			this.summaryBrowseGamePathButton.TabIndex = 8;
			this.summaryBrowseGamePathButton.Text = "Browse...";
			this.summaryBrowseGamePathButton.Click += new System.EventHandler(this.summaryBrowseGamePathButton_Click);
			// 
			// summaryAccountNumberComboBox
			// 
			this.summaryAccountNumberComboBox.Location = new System.Drawing.Point(112, 40);
			this.summaryAccountNumberComboBox.Name = "summaryAccountNumberComboBox";
			this.summaryAccountNumberComboBox.Size = new System.Drawing.Size(224, 21);
			this.summaryAccountNumberComboBox.Sorted = true;
			this.summaryAccountNumberComboBox.TabIndex = 7;
			// 
			// summaryGamePathTextBox
			// 
			this.summaryGamePathTextBox.Location = new System.Drawing.Point(112, 120);
			this.summaryGamePathTextBox.Name = "summaryGamePathTextBox";
			this.summaryGamePathTextBox.Size = new System.Drawing.Size(224, 20);
			this.summaryGamePathTextBox.TabIndex = 6;
			this.summaryGamePathTextBox.Text = "";
			// 
			// summaryPlayerNameTextBox
			// 
			this.summaryPlayerNameTextBox.Location = new System.Drawing.Point(112, 96);
			this.summaryPlayerNameTextBox.Name = "summaryPlayerNameTextBox";
			this.summaryPlayerNameTextBox.Size = new System.Drawing.Size(224, 20);
			this.summaryPlayerNameTextBox.TabIndex = 5;
			this.summaryPlayerNameTextBox.Text = "";
			// 
			// summaryGameNameTextBox
			// 
			this.summaryGameNameTextBox.Location = new System.Drawing.Point(112, 72);
			this.summaryGameNameTextBox.Name = "summaryGameNameTextBox";
			this.summaryGameNameTextBox.Size = new System.Drawing.Size(224, 20);
			this.summaryGameNameTextBox.TabIndex = 4;
			this.summaryGameNameTextBox.Text = "";
			// 
			// summaryGamePathLabel
			// 
			this.summaryGamePathLabel.Location = new System.Drawing.Point(8, 120);
			this.summaryGamePathLabel.Name = "summaryGamePathLabel";
			this.summaryGamePathLabel.TabIndex = 3;
			this.summaryGamePathLabel.Text = "Game Path:";
			// 
			// summaryPlayerNameLabel
			// 
			this.summaryPlayerNameLabel.Location = new System.Drawing.Point(8, 96);
			this.summaryPlayerNameLabel.Name = "summaryPlayerNameLabel";
			this.summaryPlayerNameLabel.TabIndex = 2;
			this.summaryPlayerNameLabel.Text = "Your Player Name:";
			// 
			// summaryGameNameLabel
			// 
			this.summaryGameNameLabel.Location = new System.Drawing.Point(8, 72);
			this.summaryGameNameLabel.Name = "summaryGameNameLabel";
			this.summaryGameNameLabel.TabIndex = 1;
			this.summaryGameNameLabel.Text = "Game Name:";
			// 
			// summaryAccountNumberLabel
			// 
			this.summaryAccountNumberLabel.Location = new System.Drawing.Point(8, 40);
			this.summaryAccountNumberLabel.Name = "summaryAccountNumberLabel";
			this.summaryAccountNumberLabel.TabIndex = 0;
			this.summaryAccountNumberLabel.Text = "Account #:";
			// 
			// backButton
			// 
			this.backButton.Location = new System.Drawing.Point(72, 424);
			this.backButton.Name = "backButton";
			this.backButton.TabIndex = 1;
			this.backButton.Text = "< Back";
			this.backButton.Click += new System.EventHandler(this.backButton_Click);
			// 
			// nextButton
			// 
			this.nextButton.Location = new System.Drawing.Point(158, 424);
			this.nextButton.Name = "nextButton";
			this.nextButton.TabIndex = 2;
			this.nextButton.Text = "Next >";
			this.nextButton.Click += new System.EventHandler(this.nextButton_Click);
			// 
			// doneButton
			// 
			this.doneButton.Location = new System.Drawing.Point(244, 424);
			this.doneButton.Name = "doneButton";
			this.doneButton.TabIndex = 3;
			this.doneButton.Text = "Done";
			this.doneButton.Click += new System.EventHandler(this.doneButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(330, 424);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.TabIndex = 4;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// helpButton
			// 
			this.helpButton.Location = new System.Drawing.Point(416, 424);
			this.helpButton.Name = "helpButton";
			this.helpButton.TabIndex = 5;
			this.helpButton.Text = "Help";
			this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
			// 
			// SetupWizard
			// 
			this.AcceptButton = this.doneButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(506, 455);
			this.Controls.Add(this.helpButton);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.doneButton);
			this.Controls.Add(this.nextButton);
			this.Controls.Add(this.backButton);
			this.Controls.Add(this.wizardTabControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SetupWizard";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Setup Wizard";
			this.wizardTabControl.ResumeLayout(false);
			this.welcomeTabPage.ResumeLayout(false);
			this.gettingStartedTabPage.ResumeLayout(false);
			this.AccountTabPage.ResumeLayout(false);
			this.gameNameTabPage.ResumeLayout(false);
			this.playerNameTabPage.ResumeLayout(false);
			this.gamePathTabPage.ResumeLayout(false);
			this.summaryTabPage.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Fills both account combos with the values of the profile's account list. Both combos are
		/// Sorted, so the index Add returns is the sorted position, and both hold the same items at
		/// every step, which keeps the mirrored summary selection in range. LastUserid counts from
		/// the end: with three accounts and LastUserid 0, index 3 - 1 - 0 = 2 is selected.
		/// </summary>
		private void loadAccountList(string selectedAccount)
		{
			SortedList accountList = Profile.Current.AccountList;
			accountComboBox.Items.Clear();
			summaryAccountNumberComboBox.Items.Clear();

			for (int i = 0; i < accountList.Count; i++)
			{
				int j = accountComboBox.Items.Add(accountList.GetByIndex(i).ToString());
				summaryAccountNumberComboBox.Items.Add(accountList.GetByIndex(i).ToString());
				// A named account is selected wherever sorting put it; a name not in the list
				// leaves the selection as it was.
				if (selectedAccount == accountList.GetByIndex(i).ToString()) accountComboBox.SelectedIndex = j;
			}
			if (accountList.Count > 0 && selectedAccount == "")
			{
				accountComboBox.SelectedIndex = accountList.Count - 1 - Profile.Current.LastUserid;
			}
		}

		private void playerNameTabPage_Click(object sender, System.EventArgs e)
		{
		
		}

		private void showSummaryPageFirstCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
		
		}

		private void doFinish()
		{
		
		}

		/// <summary>
		/// Rejects a blank name and accepts one that exactly matches a list item, case included;
		/// any other name prompts to create the account. On Yes and then OK in AccountDialog, the
		/// number is appended to UseridList and both lists reload with it selected. UseridList is
		/// then rewritten from accountComboBox's sorted items, joined by single blanks. Declining
		/// or cancelling leaves an error in _message and returns false. The check runs on every tab
		/// change past the Account page, so an unknown number can prompt again.
		/// </summary>
		private bool validateAccountNumber(ComboBox comboBox)
		{
			if (comboBox.Text.Trim() == "")
			{
				_message = "You must specify an account number.";
				return false;
			}
			for (int i = 0; i < comboBox.Items.Count; i++)
			{
				if (comboBox.Items[i] as string == comboBox.Text) return true;
			}
			DialogResult dr = MessageBox.Show("The specified account number does not exist.  Create a new account?", "Setup Wizard", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if (dr == DialogResult.Yes)
			{
				AccountDialog accountDialog = new AccountDialog();
				accountDialog.AccountNumber = comboBox.Text;
				accountDialog.RealName = _realName;
				dr = accountDialog.ShowDialog(this);
				if (dr == DialogResult.OK)
				{
					string useridList = Profile.Current.UseridList;
					useridList += " " + comboBox.Text;
					Profile.Current.UseridList = useridList;
					loadAccountList(accountDialog.AccountNumber);
					useridList = "";
					for (int i = 0; i < accountComboBox.Items.Count; i++)
					{
						useridList += (accountComboBox.Items[i] as string) + " ";
					}
					useridList = useridList.Trim();
					Profile.Current.UseridList = useridList;
					// LastUserid is stored counted from the end, the inverse of loadAccountList:
					// with four items and index 1 selected it is 2, which maps back to 4 - 1 - 2 =
					// 1.
					Profile.Current.LastUserid = accountComboBox.Items.Count - 1 - accountComboBox.SelectedIndex;
					accountDialog.Dispose();
					return true;
				}
				else
				{
					this._message = "The account number must exist.";
					accountDialog.Dispose();
				}
			}
			else
			{
				_message = "The account number must exist.";
				return false;
			}
			return false;
		}

		private bool validateFinish()
		{
			return true;
		}

		/// <summary>
		/// Points _profile at the account in the summary combo, which mirrors the Account page.
		/// Rejects a name already in that account's blank-separated game list, compared trimmed and
		/// upper-cased, so " x1 " clashes with a stored X1. The key is set even when the name is
		/// rejected, and the duplicate test runs before the blank test.
		/// </summary>
		private bool validateGameName(string gameName)
		{
			_profile.AccountRegistryKey = Profile.Current.RootRegistryKey.CreateSubKey(summaryAccountNumberComboBox.Text);
			string gameNames = _profile.GameNames;
			for (Match m = GarroVex.Form.BlankDelimitedWordRegex.Match(gameNames); m.Success; m = m.NextMatch())
			{
				if (m.Groups[1].Value == gameName.Trim().ToUpper())
				{
					_message = "The game " + gameName + " already exists for account " + summaryAccountNumberComboBox.Text + ". You must remove the game before you can setup the game again.";
					return false;
				}
			}
			if (gameName.Trim() == "")
			{
				_message = "You must specify a game name.";
				return false;
			}
			return true;
		}

		/// <summary>
		/// Only a blank path is rejected; the folder's existence is not checked. A null path throws
		/// inside the try and is reported with the exception text.
		/// </summary>
		private bool validateGamePath(string gamePath)
		{
			try
			{
				if (gamePath.Trim() == "")
				{
					_message = "You must specify a valid game folder.";
					return false;
				}
			}
			catch (Exception e)
			{
				_message = "You must specify a valid game folder. " + e.Message;
				return false;
			}
			return true;
		}

		private bool validatePlayerName(string playerName)
		{
			if (playerName.Trim() == "")
			{
				_message = "You must specify a player name.";
				return false;
			}
			return true;
		}

		/// <summary>
		/// For a turnsheet, the file must exist and have an .xml extension in any letter case. A
		/// sheet that is read fills the game folder, the account when it is blank, the game name
		/// and the space-joined primary player names, and these copy on into the summary. A file
		/// that fails the extension test has still set the game folder. Any exception becomes the
		/// message. The sample options always fail and Manual always passes.
		/// </summary>
		private bool validateGettingStartedPage()
		{
			if (turnsheetRadioButton.Checked)
			{
				try
				{
					FileInfo fileInfo = new FileInfo(turnSheetTextBox.Text);
					if (!fileInfo.Exists)
					{
						_message = "You must specify a valid turnsheet file";
						return false;
					}
					// A sheet already read fills nothing again, so the user's edits on the later
					// pages stay; another sheet is read afresh.
					if (turnSheetTextBox.Text == _readTurnSheet) return true;
					gamePathTextBox.Text = fileInfo.DirectoryName;
					if (fileInfo.Extension.ToUpper() == ".XML")
					{
						// The game name and players are read afterwards from GarroVex.Form and
						// GameStore.Current, not from the parser object.
						GameStore gameStore = new GameStore(GarroVex.Form, 0, "", null);
						StarConParser starConParser = new StarConParser(gameStore, fileInfo.OpenRead());
						// A blank account defaults to "StarCon" and a typed one is kept; the real
						// name later handed to AccountDialog is cleared because this path sets
						// none.
						if (accountComboBox.Text == "") accountComboBox.Text = "StarCon";
						_realName = "";
						gameNameTextBox.Text = GarroVex.Form.GameName;
						playerNameTextBox.Text = "";
						for (int i = 0; i < GameStore.Current.TurnSheetPrimaryPlayers.Count; i++)
						{
							playerNameTextBox.Text += ((Player) GameStore.Current.TurnSheetPrimaryPlayers[i]).Name + " ";
						}
						playerNameTextBox.Text = playerNameTextBox.Text.Trim();
						_readTurnSheet = turnSheetTextBox.Text;
						return true;
					}
					else
					{
						_message = "Sorry, text turnsheets are not longer supported in the setup wizard.  Please use your XML turnsheet.";
						return false;
					}
				}
				catch (Exception e)
				{
					_message = e.Message;
					return false;
				}
			}
			else if (sampleStarConRadioButton.Checked)
			{
				_message = "Sorry, StarCon sample is not yet implemented.";
				return false;
			}
			else if (sampleStarwebRadioButton.Checked)
			{
				_message = "Sorry, StarWeb sample is not yet implemented.";
				return false;
			}
			return true;
		}

		private bool validateAccountPage()
		{
			return validateAccountNumber(accountComboBox);
		}

		private bool validateGameNamePage()
		{
			return validateGameName(gameNameTextBox.Text);
		}

		private bool validatePlayerNamePage()
		{
			return validatePlayerName(playerNameTextBox.Text);
		}

		private bool validateGamePathPage()
		{
			return validateGamePath(gamePathTextBox.Text);
		}

		/// <summary>
		/// Returns the lowest page index before the current one whose check fails, or -1. Checks
		/// run in page order and stop at the first failure, so _message holds only that page's
		/// error. Example: on page 4, with a valid turnsheet and an account the user declines to
		/// create, page 1 passes, page 2 fails and 2 is returned; page 3 is not checked.
		/// </summary>
		private int validate()
		{
			if (wizardTabControl.SelectedIndex > 1 && !validateGettingStartedPage()) return 1;
			if (wizardTabControl.SelectedIndex > 2 && !validateAccountPage()) return 2;
			if (wizardTabControl.SelectedIndex > 3 && !validateGameNamePage()) return 3;
			if (wizardTabControl.SelectedIndex > 4 && !validatePlayerNamePage()) return 4;
			if (wizardTabControl.SelectedIndex > 5 && !validateGamePathPage()) return 5;

			return -1;
		}

		/// <summary>
		/// Checks the four summary fields in order and stops at the first failure; the Getting
		/// Started page is not rechecked here.
		/// </summary>
		private bool validateSummaryPage()
		{
			if (!validateAccountNumber(summaryAccountNumberComboBox)) return false;
			if (!validateGameName(summaryGameNameTextBox.Text)) return false;
			if (!validatePlayerName(summaryPlayerNameTextBox.Text)) return false;
			if (!validateGamePath(summaryGamePathTextBox.Text)) return false;
			return true;
		}

		/// <summary>
		/// Back and Next only move the page index; the checking runs in
		/// wizardTabControl_SelectedIndexChanged, which may move it again.
		/// </summary>
		private void backButton_Click(object sender, System.EventArgs e)
		{
			wizardTabControl.SelectedIndex--;
		}

		private void nextButton_Click(object sender, System.EventArgs e)
		{
			wizardTabControl.SelectedIndex++;
		}

		/// <summary>
		/// Only fills the filename box; the file is read when the user leaves Getting Started and
		/// validateGettingStartedPage runs.
		/// </summary>
		private void browseTurnsheetButton_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.Filter = "StarCon Turnsheet files (*.xml)|*.xml|All files (*.*)|*.*";
			openFileDialog.FilterIndex = 1;
			openFileDialog.CheckFileExists = true;

			DialogResult result = openFileDialog.ShowDialog();

			if (result == DialogResult.OK)
			{
				turnSheetTextBox.Text = openFileDialog.FileName;
			}
		}

		/// <summary>
		/// Wired only to turnsheetRadioButton; the radio buttons share a container, so checking
		/// another one unchecks it and raises this event too, and the filename controls follow its
		/// state.
		/// </summary>
		private void modeRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			turnSheetTextBox.Enabled = turnsheetRadioButton.Checked;
			browseTurnsheetButton.Enabled = turnsheetRadioButton.Checked;
		}

		/// <summary>
		/// An empty result from GetFolder leaves the box unchanged; a new path also copies into the
		/// summary path through gamePathTextBox_TextChanged.
		/// </summary>
		private void browseGamePathButton_Click(object sender, System.EventArgs e)
		{
			OpenFolderDialog openFolderDialog = new OpenFolderDialog();
			string path = openFolderDialog.GetFolder();
			if (path != "") gamePathTextBox.Text = path;
		}

		/// <summary>
		/// Both combos hold the same sorted items from loadAccountList, so equal indexes name the
		/// same account.
		/// </summary>
		private void accountComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			summaryAccountNumberComboBox.SelectedIndex = accountComboBox.SelectedIndex;
		}

		/// <summary>
		/// Covers typed account numbers, which change Text without changing the selection.
		/// </summary>
		private void accountComboBox_TextChanged(object sender, System.EventArgs e)
		{
			summaryAccountNumberComboBox.Text = accountComboBox.Text;
		}

		private void gameNameTextBox_TextChanged(object sender, System.EventArgs e)
		{
			summaryGameNameTextBox.Text = gameNameTextBox.Text;

		}

		private void playerNameTextBox_TextChanged(object sender, System.EventArgs e)
		{
			summaryPlayerNameTextBox.Text = playerNameTextBox.Text;

		}

		private void gamePathTextBox_TextChanged(object sender, System.EventArgs e)
		{
			summaryGamePathTextBox.Text = gamePathTextBox.Text;
		}

		/// <summary>
		/// Sets only the summary path; the Game Path page keeps its old value.
		/// </summary>
		private void summaryBrowseGamePathButton_Click(object sender, System.EventArgs e)
		{
			OpenFolderDialog openFolderDialog = new OpenFolderDialog();
			string path = openFolderDialog.GetFolder();
			if (path != "") summaryGamePathTextBox.Text = path;
		}

		/// <summary>
		/// On failure the message is shown at once and cleared, so the next tab change does not
		/// show it again. On success the values go into _profile's account and game keys, those
		/// keys are copied into Profile.Current, and the dialog closes with OK.
		/// </summary>
		private void doneButton_Click(object sender, System.EventArgs e)
		{
			if (!validateSummaryPage())
			{
				MessageBox.Show(_message, "Setup Wizard", MessageBoxButtons.OK, MessageBoxIcon.Error);
				_message = "";
			}
			else
			{
				_profile.AccountRegistryKey = Profile.Current.RootRegistryKey.CreateSubKey(summaryAccountNumberComboBox.Text);
				SortedList gameNamesList = _profile.GameNamesList;
				string s = summaryGameNameTextBox.Text;
				s = s.Trim().ToUpper();
				gameNamesList.Add(s, s);
				_profile.GameNamesList = gameNamesList;
				// LastGame is counted from the end of the sorted list: with A, B, C and the new
				// game B it is 3 - 1 - 1 = 1.
				_profile.LastGame = gameNamesList.Count - 1 - gameNamesList.IndexOfKey(s);
				// Game key example: account "123" with game "sw/x1" gives "123SW//X1", the name
				// Settings and Open Game build from the name list entry.
				_profile.GameRegistryKey = Profile.Current.RootRegistryKey.CreateSubKey(summaryAccountNumberComboBox.Text + s.Replace(@"/", @"//"));
				// Commas become blanks, so "RED, BLUE" is stored as "RED  BLUE". Every name goes
				// to PlayerList too, so the turnsheets of each player are processed.
				string playerNames = summaryPlayerNameTextBox.Text.ToUpper().Trim().Replace(",", " ");
				_profile.PlayerNames = playerNames;
				_profile.PlayerList = playerNames;
				string s2 = summaryGamePathTextBox.Text;
				// Ensures one trailing backslash: C:\Games becomes C:\Games\, while C:\Games\ is
				// kept as it is.
				s2 += s2.EndsWith(@"\") ? "" : @"\";
				_profile.TurnSheetPath = s2;
				MessageBox.Show("The game \"" + summaryGameNameTextBox.Text + "\" has been created successfully. You may change the settings for the game at any time by using \"Edit Game\" button on the Processing Window.", "Setup Wizard", MessageBoxButtons.OK, MessageBoxIcon.Information);
				_profile.ShowEditGameProfile = showEditGameCheckBox.Checked;
				// The same end-counted index that loadAccountList reads back when it restores the
				// selection.
				_profile.LastUserid = summaryAccountNumberComboBox.Items.Count - 1 - summaryAccountNumberComboBox.Items.IndexOf(summaryAccountNumberComboBox.Text);
				// Code that uses Profile.Current after the dialog returns reads the new game's
				// keys.
				Profile.Current.AccountRegistryKey = _profile.AccountRegistryKey;
				Profile.Current.GameRegistryKey = _profile.GameRegistryKey;
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		/// <summary>
		/// Reached both by the button and by Escape through Form.CancelButton; answering No leaves
		/// the wizard open on the same page.
		/// </summary>
		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			DialogResult dr = MessageBox.Show("If you cancel, the game will not be setup.  Are you sure you want to cancel?", "Setup Wizard", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if (dr == DialogResult.Yes)
			{
				DialogResult = DialogResult.Cancel;
				Close();
			}
		}

		private void wizardTabControl_SelectionChanging(object sender, SelectionChangingEventArgs e)
		{
			// Every tab change is allowed. All checking happens in
			// wizardTabControl_SelectedIndexChanged.
			e.AllowSelection = true;
		}

		/// <summary>
		/// Pages before the current one are rechecked on every change. When one fails, setting
		/// SelectedIndex re-enters this handler on the failing page, and that nested call shows and
		/// clears the message the check left. On the Summary page, failures of validateSummaryPage
		/// are not shown here; their message waits in _message until the next tab change.
		/// </summary>
		private void wizardTabControl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (_message != "")
			{
				MessageBox.Show(_message, "Setup Wizard", MessageBoxButtons.OK, MessageBoxIcon.Error);
				_message = "";
			}
			// Enter triggers Done on Summary and Next on every other page; until the first tab
			// change, AcceptButton stays the designer's doneButton.
			if (wizardTabControl.SelectedTab == summaryTabPage)
			{
				validateSummaryPage();
				this.AcceptButton = doneButton;
			}
			else
			{
				this.AcceptButton = nextButton;
				// This is the lowest page index before the current one that fails, or -1.
				// Validating the Getting Started page reads the turnsheet and fills the account,
				// game, player and path fields when the sheet has not been read before.
				int errorIndex = validate();
				// Only moves backward; the redirect re-enters this handler, which then checks only
				// the pages before the failing one.
				if (errorIndex != -1 && errorIndex < wizardTabControl.SelectedIndex)
					wizardTabControl.SelectedIndex = errorIndex;
			}
		}

		private void helpButton_Click(object sender, System.EventArgs e)
		{
			MessageBox.Show("Sorry, help is not implemented yet.", "Setup Wizard", MessageBoxButtons.OK, MessageBoxIcon.Information);		
		}

		/// <summary>
		/// Parses a quoted text turnsheet: scans to the game header, taking a real name and an
		/// account number on the way, then reads the game name from the header and the player name
		/// from the first header line. Each failure shows its own message box and returns false
		/// instead of using _message; the stream is closed only on success.
		/// </summary>
		private bool processTurnSheet(StreamReader file)
		{
			Regex regex;
			// Example: "(Some Name) rest" gives the real name Some Name, and "Subject: turn #12345
			// x" gives the account 12345, which stops at the first blank.
			Regex realNameRegex = new Regex(@"^\((?<realname>[^\)]*).*");
			Regex accountNumberRegex = new Regex(@"^Sub(ject)?\:[^\#]*\#(?<accountnumber>\S*).*");

			_phase = Phase.Start;
			_inStream = file;
			while (_phase != Phase.Start) _inBuffer = getLine();
			if (_phase == Phase.QuoteStyle) processQuoteStyleDirective();

			// EOF is tested before the line is matched, so the null that getLine returns at end of
			// file never reaches the regexes.
			while (_phase != Phase.EOF && _phase != Phase.Game)
			{
				Match regexMatch = realNameRegex.Match(_inBuffer);
				if (regexMatch.Success) _realName = regexMatch.Groups["realname"].Value;
				regexMatch = accountNumberRegex.Match(_inBuffer);
				if (regexMatch.Success) accountComboBox.Text = regexMatch.Groups["accountnumber"].Value;
				_inBuffer = getLine();
			}
			if (_phase != Phase.Game)
			{
				MessageBox.Show("No Game header recognized in turnsheet", "Bad Turnsheet", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			if (_gameType == GameStore.GameTypes.StarCon)
			{
				// Example: "STARCON X1, turn 5" gives the game name X1, read up to the first
				// comma.
				regex = new Regex(@"^STARCON (?<gamename>[^,]*)");
				if (accountComboBox.Text == "") accountComboBox.Text = "StarCon";
			}
			else if (_gameType == GameStore.GameTypes.StarWeb)
			{
				regex = new Regex(@"^Game (?<gamename>[^,]*)");
			}
			else
			{
				MessageBox.Show("Game Type not recognized", "Bad Turnsheet", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			Match match = regex.Match(_inBuffer);
			if (match.Success)
			{
				gameNameTextBox.Text = match.Groups["gamename"].Value;
			}
			else
			{
				MessageBox.Show("Invalid Game header", "Bad Turnsheet", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			while (_phase != Phase.EOF && _phase != Phase.Header)
			{
				_inBuffer = getLine();
			}
			if (_phase != Phase.Header)
			{
				MessageBox.Show("No header information found", "Bad Turnsheet", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			GarroVex.Form.initRegularExpressionParsers(_gameType);

			match = GarroVex.Form.PlayerInfo.Match(_inBuffer);
			if (match.Success)
			{
				playerNameTextBox.Text = match.Groups["playerName"].Value;
			}
			else
			{
				MessageBox.Show("Bad player header format", "Bad Turnsheet", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			_inStream.Close();
			return true;
		}

		/// <summary>
		/// Reads one line, removes every &lt;BR&gt;, strips a quote prefix and advances _phase from
		/// how the stripped line starts; at end of file it sets EOF and returns null. The prefix is
		/// the stored quote style when set, else one or two '&gt;' characters, so "&gt;&gt;Game X1"
		/// becomes "Game X1". A line with nothing after the prefix returns "" and leaves _phase
		/// unchanged.
		/// </summary>
		private string getLine()
		{
			string s = _inStream.ReadLine();

			if (s == null)
			{
				_phase = Phase.EOF;
				return null;
			}

			s = s.Replace("<BR>", "");

			int offset = 0;

			if (_quoteStyle.Length > 0 && s.Length >= _quoteStyle.Length && s.Substring(0, _quoteStyle.Length) == _quoteStyle)
				offset += _quoteStyle.Length;
			else if (s.Length >= 1 && s.Substring(0, 1) == ">")
			{
				offset++;
				if ((s.Length >= 2) && (s.Substring(1, 1) == ">"))
					offset++;
			}

			if (s.Length >= offset + 1)
			{
				s = s.Substring(offset);
				// Branches are tried in order and the first match wins. autoDetectQuoteStyle is
				// tried in the StarWeb test first, so a header it detects is always taken as
				// StarWeb; the StarCon test calls it again with the same line, and it returns
				// false again.
				if (_phase == Phase.Start && s.ToUpper().StartsWith(@"QUOTESTYLE=""")) _phase = Phase.QuoteStyle;
				else if ((_phase == Phase.Start || _phase == Phase.QuoteStyle) && (s.ToUpper().StartsWith("GAME ") || autoDetectQuoteStyle(s)))
				{
					_phase = Phase.Game; _gameType = GameStore.GameTypes.StarWeb;
				}
				else if ((_phase == Phase.Start || _phase == Phase.QuoteStyle) && (s.ToUpper().StartsWith("STARCON ") || autoDetectQuoteStyle(s)))
				{
					_phase = Phase.Game; _gameType = GameStore.GameTypes.StarCon;
				}
				else if (_gameType == GameStore.GameTypes.StarWeb)
				{
					if (_phase >= Phase.Start && _phase < Phase.Header && s.StartsWith("The game is over!")) _phase = Phase.GameOver;
					else if (_phase == Phase.Game && s.StartsWith("[")) _phase = Phase.Header;
					else if ((_phase == Phase.Header || _phase == Phase.Game) && s.StartsWith("   ------------")) _phase = Phase.Body;
					else if (_phase == Phase.Body && s.StartsWith("Players you can see this turn:")) _phase = Phase.Players;
					else if (_phase >= Phase.Body && s.StartsWith("Their scores")) _phase = Phase.Scores;
					else if (_phase >= Phase.Body && s.StartsWith("Signs on ships of player")) _phase = Phase.Signs;
					else if (_phase >= Phase.Body && (s.StartsWith("Orders=") || s.StartsWith("===================="))) _phase = Phase.Orders;
					else if (_phase >= Phase.Body && s.StartsWith("Due ")) _phase = Phase.DueDate;
				}
				else if (_gameType == GameStore.GameTypes.StarCon)
				{
					// StarCon rules: a line of '=' opens the body from Header or Game, and because
					// that test comes before the Body test, only the next such line, met in Body,
					// moves on to AfterBody.
					if (_phase >= Phase.Start && _phase < Phase.Header && s.StartsWith("The game is over!")) _phase = Phase.GameOver;
					else if (_phase == Phase.Game && s.StartsWith("<")) _phase = Phase.Header;
					else if ((_phase == Phase.Header || _phase == Phase.Game) && s.StartsWith("======================================")) _phase = Phase.Body;
					else if (_phase == Phase.Body && s.StartsWith("======================================")) _phase = Phase.AfterBody;
					else if (_phase == Phase.Body && s.StartsWith("Players you can see this turn (sorted alphabetically):")) _phase = Phase.Players;
					else if (_phase >= Phase.Body && s.StartsWith("Their scores (sorted highest to lowest):")) _phase = Phase.Scores;
					else if (_phase >= Phase.Body && s.StartsWith("ORDERS:")) _phase = Phase.Orders;
				}
				return s;
			}
			else return "";
		}

		/// <summary>
		/// Resets the quote style and reads the next line. When QUOTESTYLE=" starts at position 1
		/// of that line, the first group of the QuoteStyle regex, taken from the upper-cased line,
		/// becomes the prefix, and one more line is read.
		/// </summary>
		private void processQuoteStyleDirective()
		{
			_quoteStyle = "";
			_inBuffer = getLine();
			if (_inBuffer != null && _inBuffer.ToUpper().IndexOf(@"QUOTESTYLE=""") == 1)
			{
				Match match = GarroVex.Form.QuoteStyle.Match(_inBuffer.ToUpper());
				if (match.Success) _quoteStyle = match.Groups[1].Value;
				_inBuffer = getLine();
			}
		}

		/// <summary>
		/// With no quote style set, GAME in any letter case at position 1, after one leading
		/// character, sets the style to "&gt; " and reports a header; otherwise it returns false
		/// and changes nothing.
		/// </summary>
		private bool autoDetectQuoteStyle(string s)
		{
			if (_quoteStyle == "")
			{
				int index = s.ToUpper().IndexOf(@"GAME ");
				if (index == 1)
				{
					_quoteStyle = @"> ";
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Turnsheet sections in the order they appear; getLine compares phases with &gt;= and
		/// &lt;, so reordering the members changes which transitions are allowed.
		/// </summary>
		private enum Phase
		{
			Start,
			QuoteStyle,
			Game,
			GameOver,
			Header,
			Body,
			AfterBody,
			Players,
			Scores,
			Signs,
			Messages,
			Orders,
			DueDate,
			EOF
		}

		/// <summary>
		/// _phase, _inStream, _inBuffer, _quoteStyle and _gameType are the parser state shared by
		/// processTurnSheet, getLine and the quote style helpers.
		/// </summary>
		private Phase _phase;
		private StreamReader _inStream;
		private string _inBuffer = "";
		private string _quoteStyle = "";
		/// <summary>
		/// Distinct from Profile.Current: validateGameName and Done point its keys at the chosen
		/// account and game, and Done copies them into Profile.Current at the end.
		/// </summary>
		private Profile _profile = new Profile();
		/// <summary>
		/// Pending error text, where "" means none; validators set it, and
		/// wizardTabControl_SelectedIndexChanged or Done shows it and resets it.
		/// </summary>
		private string _message = "";
		/// <summary>
		/// Filled from a text turnsheet's "(" line, cleared when an XML sheet is read, and passed
		/// to AccountDialog as the real name.
		/// </summary>
		private string _realName = "";
		/// <summary>
		/// The turnsheet whose game, player and folder last filled the pages; "" before any.
		/// </summary>
		private string _readTurnSheet = "";
		/// <summary>
		/// Set by getLine when the game header is found; it selects both the header regex and the
		/// phase rules that getLine applies.
		/// </summary>
		private GameStore.GameTypes _gameType = GameStore.GameTypes.Unknown;
		private System.Windows.Forms.CheckBox showEditGameCheckBox;

		private void welcomeTabPage_Click(object sender, System.EventArgs e)
		{
		
		}
	}
}
