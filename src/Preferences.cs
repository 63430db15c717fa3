/*
 * Settings dialog in which a category tree on the left picks which panel fills the page area on
 * the right. Selecting a tree node sets the model's current account or game and loads its values
 * into the controls. Each control's change handler then writes straight back into that same
 * current account or game in _preferencesModel, so the node must be selected before its controls
 * are edited. Apply, and OK which calls Apply first, save the model through persistModelData and
 * then call GarroVex.Form.applyFilters. Cancel calls neither, but edits already written into the
 * model stay in memory. The Setup Wizard and the tree's Delete menu add and remove accounts and
 * games in the model and the tree together.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;


namespace GarroVex
{
	public class Preferences : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel buttonPanel;
		private System.Windows.Forms.Panel categoryPanel;
		private System.Windows.Forms.Label categoryLabel;
		private System.Windows.Forms.TreeView categoryTreeView;
		private System.Windows.Forms.Panel topMarginPanel;
		private System.Windows.Forms.Panel leftMarginPanel;
		private System.Windows.Forms.Panel rightMarginPanel;
		private System.Windows.Forms.Panel titlePanel;
		private System.Windows.Forms.Panel appearancePanel;
		private System.Windows.Forms.Panel pagesPanel;
		private System.Windows.Forms.GroupBox globalSettingsGroupBox;
		private System.Windows.Forms.CheckBox showSplashScreenCheckBox;
		private System.Windows.Forms.Panel analysisWindowPanel;
		private System.Windows.Forms.Label analysisWindow;
		private System.Windows.Forms.Button okayButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button applyButton;
		private System.Windows.Forms.Label shortTitle;
		private System.Windows.Forms.Label longTitle;
		private System.Windows.Forms.Panel mapPanel;
		private System.Windows.Forms.Panel gamePanel;
		private System.Windows.Forms.Panel perimeterFilterPanel;
		private System.Windows.Forms.Panel offenceFilterPanel;
		private System.Windows.Forms.Panel teamsPanel;
		private System.Windows.Forms.Panel editorPanel;
		private System.Windows.Forms.Panel emailPanel;
		private System.Windows.Forms.Panel accountInformationPanel;
		private System.Windows.Forms.Label playerNameLabel;
		private System.Windows.Forms.Label gamePathLabel;
		private System.Windows.Forms.Button browseGamePathButton;
		private System.Windows.Forms.TextBox gamePathTextBox;
		private System.Windows.Forms.TextBox playerNameTextBox;
		private ManagedList playerList;
		private System.Windows.Forms.TabControl gameTabControl;
		private System.Windows.Forms.TabPage gameTabPage;
		private System.Windows.Forms.TabPage teamsTabPage;
		private System.Windows.Forms.TabPage perimeterFilterTabPage;
		/// <summary>
		/// Team names list. The constructor links it to teamMembersList and hands it the model.
		/// </summary>
		private ControlledManagedList teamNameList;
		private ManagedList teamMembersList;
		/// <summary>
		/// Shared model behind every control. Its CurrentAccount, CurrentGame and CurrentTeam
		/// decide where each change handler writes.
		/// </summary>
		private PreferencesModel _preferencesModel;
		private System.Windows.Forms.Panel accountPanel;
		private System.Windows.Forms.Label realNameLabel;
		private System.Windows.Forms.Label securityCodeLabel;
		public System.Windows.Forms.TextBox realNameTextBox;
		public System.Windows.Forms.TextBox securityCodeTextBox;
		private Profile _profile = new Profile();
		/// <summary>
		/// Root node "Accounts and Games". Account nodes hang under it, and game nodes hang under
		/// each account.
		/// </summary>
		private PageNode _accountsAndGames;
		private System.Windows.Forms.ContextMenu preferencesContextMenu;
		private System.Windows.Forms.MenuItem deleteMenuItem;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Button setupWizardButton;
		/// <summary>
		/// Node under the mouse when the context menu last opened. deleteMenuItem_Click acts on
		/// this node, not on the selected one.
		/// </summary>
		private PageNode _contextNode;
		private System.Windows.Forms.CheckBox generateOrderTemplateCheckBox;
		private System.Windows.Forms.GroupBox orderSortGroupBox;
		private System.Windows.Forms.RadioButton executionOrderRadioButton;
		private System.Windows.Forms.RadioButton worldOrderRadioButton;
		private System.Windows.Forms.GroupBox generationOptionsGroupBox;
		private System.Windows.Forms.CheckBox annotateOrdersCheckBox;
		private System.Windows.Forms.CheckBox showAllFleetsCheckBox;
		private System.Windows.Forms.CheckBox IncludeFullWorldInfoCheckBox;
		private System.Windows.Forms.TabPage editorTabPage;
		private System.Windows.Forms.GroupBox gameOrderOptionsGroupBox;
		private System.Windows.Forms.CheckBox includeArtOrdersCheckBox;
		private System.Windows.Forms.CheckBox includePlunderOrdersCheckbox;
		private System.Windows.Forms.GroupBox displayGroupBox;
		private System.Windows.Forms.RadioButton classicRadioButton;
		private System.Windows.Forms.RadioButton verboseRadioButton;
		private System.Windows.Forms.Label userIdLabel;
		public System.Windows.Forms.TextBox userIdTextBox;
		private System.Windows.Forms.Label unloadThresholdLabel;
		private System.Windows.Forms.NumericUpDown generateUnloadThreshold;
		private System.Windows.Forms.GroupBox scopeGroupBox;
		private System.Windows.Forms.GroupBox perimeterCriteriaGroupBox;
		private System.Windows.Forms.GroupBox offenseCriteriaGroupBox;
		private System.Windows.Forms.CheckBox ofShowCurrentInformationCheckBox;
		private System.Windows.Forms.CheckBox ofShowEnemyFleetsAtNeutralWorldsCheckBox;
		private System.Windows.Forms.CheckBox ofShowInvasionFleetsCheckBox;
		private System.Windows.Forms.CheckBox ofShowCapturedFleetsCheckBox;
		private System.Windows.Forms.CheckBox ofShowCapturedWorldsCheckBox;
		private System.Windows.Forms.CheckBox pfShowCurrentInformationCheckBox;
		private System.Windows.Forms.CheckBox pfShowEnemyFleetsAtNeutralWorldsCheckBox;
		private System.Windows.Forms.CheckBox pfShowInvadingFleetsCheckBox;
		private System.Windows.Forms.CheckBox pfShowCapturedFleetsCheckBox;
		private System.Windows.Forms.CheckBox pfShowCapturedWorldsCheckBox;
		private System.Windows.Forms.CheckBox pfShowAmbushesCheckBox;
		private System.Windows.Forms.RadioButton byAlliesRadioButton;
		private System.Windows.Forms.RadioButton byTeamRadioButton;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Preferences()
		{
			// The model is built before the tree, since populateTree reads its accounts and games.
			_preferencesModel= new PreferencesModel();
			InitializeComponent();

			// The managed lists are created by InitializeComponent, so they can only be set up
			// after it has run.
			playerList.initializeManagedList(this, "Players for which you wish to process turnsheets");
			teamNameList.initializeManagedList(this, "Team Name");
			teamMembersList.initializeManagedList(this, "Team Members");
			// Links the team list to the members list, and gives it the model to work with.
			teamNameList.ControlledList = teamMembersList;
			teamNameList.PreferencesModel = _preferencesModel;

			// The three lists report Add, Edit and Remove through these handlers, which keep the
			// list boxes and the model in step.
			playerList.ManagedListEvent += new ManagedList.ManagedListEventHandler(playerListEventHandler);
			teamNameList.ManagedListEvent += new ManagedList.ManagedListEventHandler(teamListEventHandler);
			teamMembersList.ManagedListEvent += new ManagedList.ManagedListEventHandler(teamMembersListEventHandler);

			populateTree();
			// The tree is Sorted, so Nodes[0] is "Accounts and Games", which sorts before
			// "Appearance" and "Editor". Selecting it runs categoryTreeView_AfterSelect, which
			// shows that page and fills the global controls.
			categoryTreeView.SelectedNode = categoryTreeView.Nodes[0];
		}

		/// <summary>
		/// Mirrors player list edits into the current game's PlayerList, keyed by the name itself.
		/// _preferencesModel.CurrentGame must be set, which happens when a game node is selected.
		/// </summary>
		private void playerListEventHandler(object sender, ManagedListEventArgs e)
		{
			switch (e.Function)
			{
				case ManagedListEventArgs.Functions.Add:
					string playerName = (string) e.Item;
					playerList.ListBox.Items.Add(playerName);
					playerList.TextBox.Text="";
					_preferencesModel.CurrentGame.PlayerList.Add(playerName, playerName);
					break;

				case ManagedListEventArgs.Functions.Edit:
					// The new name comes from the text box, trimmed and upper-cased, not from
					// e.Item. For example, typing " beta " over "ALPHA" stores "BETA". The renamed
					// entry goes to the end of the list box.
					string newPlayerName=playerList.TextBox.Text.Trim().ToUpper();
					playerList.ListBox.Items.Remove(e.Item);
					playerList.ListBox.Items.Add(newPlayerName);
					// The old entry is removed under e.Item's string before the new one is added,
					// so a rename never leaves both names in the model.
					_preferencesModel.CurrentGame.PlayerList.Remove(e.Item.ToString());
					_preferencesModel.CurrentGame.PlayerList.Add(newPlayerName, newPlayerName);

					playerList.TextBox.Text="";
					break;

				case ManagedListEventArgs.Functions.Remove:
					playerList.ListBox.Items.Remove(e.Item);
					_preferencesModel.CurrentGame.PlayerList.Remove(e.Item.ToString());
					playerList.TextBox.Text="";
					break;

				default:
					break;

			}
		}



		/// <summary>
		/// Keeps team list edits in step with the current game's TeamList. The list box holds
		/// PreferencesModel.Team objects, not strings, so the same Team instance, and whatever it
		/// holds, survives a rename.
		/// </summary>
		private void teamListEventHandler(object sender, ManagedListEventArgs e)
		{
			switch (e.Function)
			{
				case ManagedListEventArgs.Functions.Add:
					string teamName = (string) e.Item;
					// A new team is tied to the model and to the current game at the moment it is
					// added.
					PreferencesModel.Team newTeam = new PreferencesModel.Team(_preferencesModel, _preferencesModel.CurrentGame, teamName);
					_preferencesModel.CurrentGame.TeamList.Add(teamName, newTeam);
					teamNameList.ListBox.Items.Add(newTeam);
					teamNameList.TextBox.Text="";
					break;

				case ManagedListEventArgs.Functions.Edit:
					string newTeamName = teamNameList.TextBox.Text.Trim().ToUpper();
					PreferencesModel.Team t = (PreferencesModel.Team) e.Item;
					teamNameList.ListBox.Items.Remove(t);
					// The model entry is removed under t.ToString() while TeamId still has its old
					// value. Renaming first would remove under the wrong key.
					_preferencesModel.CurrentGame.TeamList.Remove(t.ToString());
					
					t.TeamId = newTeamName;
					// The same Team is removed and re-added to the list box, so it is listed again
					// after its TeamId has changed.
					teamNameList.ListBox.Items.Add(t);
					
					_preferencesModel.CurrentGame.TeamList.Add(newTeamName, t);
					teamNameList.TextBox.Text="";
					break;

				case ManagedListEventArgs.Functions.Remove:
					teamNameList.ListBox.Items.Remove(e.Item);
					_preferencesModel.CurrentGame.TeamList.Remove(e.Item.ToString());
					teamNameList.TextBox.Text="";
					break;

				default:
					break;

			}
		}



		/// <summary>
		/// Same pattern as the player list, but entries go to _preferencesModel.CurrentTeam, the
		/// team chosen in teamNameList, not to the current game. The members list starts disabled
		/// in InitializeComponent.
		/// </summary>
		private void teamMembersListEventHandler(object sender, ManagedListEventArgs e)
		{
			switch (e.Function)
			{
				case ManagedListEventArgs.Functions.Add:
					string playerName = (string) e.Item;
					teamMembersList.ListBox.Items.Add(playerName);
					teamMembersList.TextBox.Text="";
					_preferencesModel.CurrentTeam.TeamMembers.Add(playerName, playerName);
					break;

				case ManagedListEventArgs.Functions.Edit:
					// Upper-cased and trimmed like player names, so team members and players use
					// the same form of name.
					string newPlayerName=teamMembersList.TextBox.Text.Trim().ToUpper();
					teamMembersList.ListBox.Items.Remove(e.Item);
					teamMembersList.ListBox.Items.Add(newPlayerName);

					_preferencesModel.CurrentTeam.TeamMembers.Remove(e.Item.ToString());
					_preferencesModel.CurrentTeam.TeamMembers.Add(newPlayerName, newPlayerName);
					teamMembersList.TextBox.Text="";
					break;

				case ManagedListEventArgs.Functions.Remove:
					teamMembersList.ListBox.Items.Remove(e.Item);
					_preferencesModel.CurrentTeam.TeamMembers.Remove(e.Item.ToString());
					teamMembersList.TextBox.Text="";
					break;

				default:
					break;

			}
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Preferences));
			this.buttonPanel = new System.Windows.Forms.Panel();
			this.applyButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.okayButton = new System.Windows.Forms.Button();
			this.categoryPanel = new System.Windows.Forms.Panel();
			this.categoryTreeView = new System.Windows.Forms.TreeView();
			this.preferencesContextMenu = new System.Windows.Forms.ContextMenu();
			this.deleteMenuItem = new System.Windows.Forms.MenuItem();
			this.categoryLabel = new System.Windows.Forms.Label();
			this.topMarginPanel = new System.Windows.Forms.Panel();
			this.leftMarginPanel = new System.Windows.Forms.Panel();
			this.rightMarginPanel = new System.Windows.Forms.Panel();
			this.titlePanel = new System.Windows.Forms.Panel();
			this.longTitle = new System.Windows.Forms.Label();
			this.shortTitle = new System.Windows.Forms.Label();
			this.pagesPanel = new System.Windows.Forms.Panel();
			this.gamePanel = new System.Windows.Forms.Panel();
			this.gameTabControl = new System.Windows.Forms.TabControl();
			this.gameTabPage = new System.Windows.Forms.TabPage();
			this.playerNameLabel = new System.Windows.Forms.Label();
			this.playerNameTextBox = new System.Windows.Forms.TextBox();
			this.playerList = new ManagedList();
			this.browseGamePathButton = new System.Windows.Forms.Button();
			this.gamePathTextBox = new System.Windows.Forms.TextBox();
			this.gamePathLabel = new System.Windows.Forms.Label();
			this.editorTabPage = new System.Windows.Forms.TabPage();
			this.gameOrderOptionsGroupBox = new System.Windows.Forms.GroupBox();
			this.generateUnloadThreshold = new System.Windows.Forms.NumericUpDown();
			this.unloadThresholdLabel = new System.Windows.Forms.Label();
			this.includePlunderOrdersCheckbox = new System.Windows.Forms.CheckBox();
			this.includeArtOrdersCheckBox = new System.Windows.Forms.CheckBox();
			this.teamsTabPage = new System.Windows.Forms.TabPage();
			this.teamNameList = new ControlledManagedList();
			this.teamMembersList = new ManagedList();
			this.perimeterFilterTabPage = new System.Windows.Forms.TabPage();
			this.offenseCriteriaGroupBox = new System.Windows.Forms.GroupBox();
			this.ofShowCurrentInformationCheckBox = new System.Windows.Forms.CheckBox();
			this.ofShowEnemyFleetsAtNeutralWorldsCheckBox = new System.Windows.Forms.CheckBox();
			this.ofShowInvasionFleetsCheckBox = new System.Windows.Forms.CheckBox();
			this.ofShowCapturedFleetsCheckBox = new System.Windows.Forms.CheckBox();
			this.ofShowCapturedWorldsCheckBox = new System.Windows.Forms.CheckBox();
			this.perimeterCriteriaGroupBox = new System.Windows.Forms.GroupBox();
			this.pfShowCurrentInformationCheckBox = new System.Windows.Forms.CheckBox();
			this.pfShowEnemyFleetsAtNeutralWorldsCheckBox = new System.Windows.Forms.CheckBox();
			this.pfShowInvadingFleetsCheckBox = new System.Windows.Forms.CheckBox();
			this.pfShowCapturedFleetsCheckBox = new System.Windows.Forms.CheckBox();
			this.pfShowCapturedWorldsCheckBox = new System.Windows.Forms.CheckBox();
			this.pfShowAmbushesCheckBox = new System.Windows.Forms.CheckBox();
			this.scopeGroupBox = new System.Windows.Forms.GroupBox();
			this.byAlliesRadioButton = new System.Windows.Forms.RadioButton();
			this.byTeamRadioButton = new System.Windows.Forms.RadioButton();
			this.editorPanel = new System.Windows.Forms.Panel();
			this.generationOptionsGroupBox = new System.Windows.Forms.GroupBox();
			this.IncludeFullWorldInfoCheckBox = new System.Windows.Forms.CheckBox();
			this.showAllFleetsCheckBox = new System.Windows.Forms.CheckBox();
			this.annotateOrdersCheckBox = new System.Windows.Forms.CheckBox();
			this.orderSortGroupBox = new System.Windows.Forms.GroupBox();
			this.worldOrderRadioButton = new System.Windows.Forms.RadioButton();
			this.executionOrderRadioButton = new System.Windows.Forms.RadioButton();
			this.generateOrderTemplateCheckBox = new System.Windows.Forms.CheckBox();
			this.appearancePanel = new System.Windows.Forms.Panel();
			this.globalSettingsGroupBox = new System.Windows.Forms.GroupBox();
			this.displayGroupBox = new System.Windows.Forms.GroupBox();
			this.verboseRadioButton = new System.Windows.Forms.RadioButton();
			this.classicRadioButton = new System.Windows.Forms.RadioButton();
			this.showSplashScreenCheckBox = new System.Windows.Forms.CheckBox();
			this.analysisWindowPanel = new System.Windows.Forms.Panel();
			this.analysisWindow = new System.Windows.Forms.Label();
			this.accountPanel = new System.Windows.Forms.Panel();
			this.userIdTextBox = new System.Windows.Forms.TextBox();
			this.userIdLabel = new System.Windows.Forms.Label();
			this.realNameTextBox = new System.Windows.Forms.TextBox();
			this.securityCodeLabel = new System.Windows.Forms.Label();
			this.realNameLabel = new System.Windows.Forms.Label();
			this.securityCodeTextBox = new System.Windows.Forms.TextBox();
			this.accountInformationPanel = new System.Windows.Forms.Panel();
			this.label11 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.setupWizardButton = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.emailPanel = new System.Windows.Forms.Panel();
			this.offenceFilterPanel = new System.Windows.Forms.Panel();
			this.perimeterFilterPanel = new System.Windows.Forms.Panel();
			this.mapPanel = new System.Windows.Forms.Panel();
			this.teamsPanel = new System.Windows.Forms.Panel();
			this.buttonPanel.SuspendLayout();
			this.categoryPanel.SuspendLayout();
			this.titlePanel.SuspendLayout();
			this.pagesPanel.SuspendLayout();
			this.gamePanel.SuspendLayout();
			this.gameTabControl.SuspendLayout();
			this.gameTabPage.SuspendLayout();
			this.editorTabPage.SuspendLayout();
			this.gameOrderOptionsGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.generateUnloadThreshold)).BeginInit();
			this.teamsTabPage.SuspendLayout();
			this.perimeterFilterTabPage.SuspendLayout();
			this.offenseCriteriaGroupBox.SuspendLayout();
			this.perimeterCriteriaGroupBox.SuspendLayout();
			this.scopeGroupBox.SuspendLayout();
			this.editorPanel.SuspendLayout();
			this.generationOptionsGroupBox.SuspendLayout();
			this.orderSortGroupBox.SuspendLayout();
			this.appearancePanel.SuspendLayout();
			this.globalSettingsGroupBox.SuspendLayout();
			this.displayGroupBox.SuspendLayout();
			this.analysisWindowPanel.SuspendLayout();
			this.accountPanel.SuspendLayout();
			this.accountInformationPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonPanel
			// 
			this.buttonPanel.Controls.Add(this.applyButton);
			this.buttonPanel.Controls.Add(this.cancelButton);
			this.buttonPanel.Controls.Add(this.okayButton);
			this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.buttonPanel.Location = new System.Drawing.Point(0, 383);
			this.buttonPanel.Name = "buttonPanel";
			this.buttonPanel.Size = new System.Drawing.Size(624, 40);
			this.buttonPanel.TabIndex = 0;
			this.buttonPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.buttonPanel_Paint);
			// 
			// applyButton
			// 
			this.applyButton.Location = new System.Drawing.Point(536, 8);
			this.applyButton.Name = "applyButton";
			this.applyButton.TabIndex = 2;
			this.applyButton.Text = "Apply";
			this.applyButton.Click += new System.EventHandler(this.applyButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(448, 8);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.TabIndex = 1;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// okayButton
			// 
			this.okayButton.Location = new System.Drawing.Point(360, 8);
			this.okayButton.Name = "okayButton";
			this.okayButton.TabIndex = 0;
			this.okayButton.Text = "OK";
			this.okayButton.Click += new System.EventHandler(this.okayButton_Click);
			// 
			// categoryPanel
			// 
			this.categoryPanel.Controls.Add(this.categoryTreeView);
			this.categoryPanel.Controls.Add(this.categoryLabel);
			this.categoryPanel.Dock = System.Windows.Forms.DockStyle.Left;
			this.categoryPanel.Location = new System.Drawing.Point(0, 0);
			this.categoryPanel.Name = "categoryPanel";
			this.categoryPanel.Size = new System.Drawing.Size(152, 383);
			this.categoryPanel.TabIndex = 1;
			this.categoryPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.categoryPanel_Paint);
			// 
			// categoryTreeView
			// 
			this.categoryTreeView.ContextMenu = this.preferencesContextMenu;
			this.categoryTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.categoryTreeView.HideSelection = false;
			this.categoryTreeView.ImageIndex = -1;
			this.categoryTreeView.Location = new System.Drawing.Point(0, 24);
			this.categoryTreeView.Name = "categoryTreeView";
			this.categoryTreeView.SelectedImageIndex = -1;
			this.categoryTreeView.Size = new System.Drawing.Size(152, 359);
			this.categoryTreeView.Sorted = true;
			this.categoryTreeView.TabIndex = 3;
			this.categoryTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.categoryTreeView_AfterSelect);
			// 
			// preferencesContextMenu
			// 
			this.preferencesContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																									this.deleteMenuItem});
			this.preferencesContextMenu.Popup += new System.EventHandler(this.preferencesContextMenu_Popup);
			// 
			// deleteMenuItem
			// 
			this.deleteMenuItem.Index = 0;
			this.deleteMenuItem.Text = "Delete";
			this.deleteMenuItem.Click += new System.EventHandler(this.deleteMenuItem_Click);
			// 
			// categoryLabel
			// 
			this.categoryLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.categoryLabel.Location = new System.Drawing.Point(0, 0);
			this.categoryLabel.Name = "categoryLabel";
			this.categoryLabel.Size = new System.Drawing.Size(152, 24);
			this.categoryLabel.TabIndex = 2;
			this.categoryLabel.Text = "Category:";
			this.categoryLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.categoryLabel.Click += new System.EventHandler(this.categoryLabel_Click);
			// 
			// topMarginPanel
			// 
			this.topMarginPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.topMarginPanel.Location = new System.Drawing.Point(152, 0);
			this.topMarginPanel.Name = "topMarginPanel";
			this.topMarginPanel.Size = new System.Drawing.Size(472, 24);
			this.topMarginPanel.TabIndex = 2;
			this.topMarginPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.topMarginPanel_Paint);
			// 
			// leftMarginPanel
			// 
			this.leftMarginPanel.Dock = System.Windows.Forms.DockStyle.Left;
			this.leftMarginPanel.Location = new System.Drawing.Point(152, 24);
			this.leftMarginPanel.Name = "leftMarginPanel";
			this.leftMarginPanel.Size = new System.Drawing.Size(16, 359);
			this.leftMarginPanel.TabIndex = 3;
			this.leftMarginPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.leftMarginPanel_Paint);
			// 
			// rightMarginPanel
			// 
			this.rightMarginPanel.Dock = System.Windows.Forms.DockStyle.Right;
			this.rightMarginPanel.Location = new System.Drawing.Point(608, 24);
			this.rightMarginPanel.Name = "rightMarginPanel";
			this.rightMarginPanel.Size = new System.Drawing.Size(16, 359);
			this.rightMarginPanel.TabIndex = 4;
			this.rightMarginPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.rightMarginPanel_Paint);
			// 
			// titlePanel
			// 
			this.titlePanel.BackColor = System.Drawing.SystemColors.ControlDark;
			this.titlePanel.Controls.Add(this.longTitle);
			this.titlePanel.Controls.Add(this.shortTitle);
			this.titlePanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.titlePanel.Location = new System.Drawing.Point(168, 24);
			this.titlePanel.Name = "titlePanel";
			this.titlePanel.Size = new System.Drawing.Size(440, 32);
			this.titlePanel.TabIndex = 5;
			this.titlePanel.Paint += new System.Windows.Forms.PaintEventHandler(this.titlePanel_Paint);
			// 
			// longTitle
			// 
			this.longTitle.Dock = System.Windows.Forms.DockStyle.Right;
			this.longTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.longTitle.Location = new System.Drawing.Point(192, 0);
			this.longTitle.Name = "longTitle";
			this.longTitle.Size = new System.Drawing.Size(248, 32);
			this.longTitle.TabIndex = 1;
			this.longTitle.Text = "Long Title";
			this.longTitle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.longTitle.Click += new System.EventHandler(this.longTitle_Click);
			// 
			// shortTitle
			// 
			this.shortTitle.Dock = System.Windows.Forms.DockStyle.Left;
			this.shortTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.shortTitle.Location = new System.Drawing.Point(0, 0);
			this.shortTitle.Name = "shortTitle";
			this.shortTitle.Size = new System.Drawing.Size(176, 32);
			this.shortTitle.TabIndex = 0;
			this.shortTitle.Text = "Short Title";
			this.shortTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.shortTitle.Click += new System.EventHandler(this.shortTitle_Click);
			// 
			// pagesPanel
			// 
			this.pagesPanel.Controls.Add(this.gamePanel);
			this.pagesPanel.Controls.Add(this.editorPanel);
			this.pagesPanel.Controls.Add(this.appearancePanel);
			this.pagesPanel.Controls.Add(this.analysisWindowPanel);
			this.pagesPanel.Controls.Add(this.accountPanel);
			this.pagesPanel.Controls.Add(this.accountInformationPanel);
			this.pagesPanel.Controls.Add(this.emailPanel);
			this.pagesPanel.Controls.Add(this.offenceFilterPanel);
			this.pagesPanel.Controls.Add(this.perimeterFilterPanel);
			this.pagesPanel.Controls.Add(this.mapPanel);
			this.pagesPanel.Controls.Add(this.teamsPanel);
			this.pagesPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pagesPanel.Location = new System.Drawing.Point(168, 56);
			this.pagesPanel.Name = "pagesPanel";
			this.pagesPanel.Size = new System.Drawing.Size(440, 327);
			this.pagesPanel.TabIndex = 6;
			this.pagesPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.pagesPanel_Paint);
			// 
			// gamePanel
			// 
			this.gamePanel.Controls.Add(this.gameTabControl);
			this.gamePanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gamePanel.Location = new System.Drawing.Point(0, 0);
			this.gamePanel.Name = "gamePanel";
			this.gamePanel.Size = new System.Drawing.Size(440, 327);
			this.gamePanel.TabIndex = 3;
			this.gamePanel.Paint += new System.Windows.Forms.PaintEventHandler(this.gamePanel_Paint);
			// 
			// gameTabControl
			// 
			this.gameTabControl.Alignment = System.Windows.Forms.TabAlignment.Bottom;
			this.gameTabControl.Controls.Add(this.gameTabPage);
			this.gameTabControl.Controls.Add(this.editorTabPage);
			this.gameTabControl.Controls.Add(this.teamsTabPage);
			this.gameTabControl.Controls.Add(this.perimeterFilterTabPage);
			this.gameTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gameTabControl.Location = new System.Drawing.Point(0, 0);
			this.gameTabControl.Name = "gameTabControl";
			this.gameTabControl.SelectedIndex = 0;
			this.gameTabControl.Size = new System.Drawing.Size(440, 327);
			this.gameTabControl.TabIndex = 13;
			this.gameTabControl.SelectedIndexChanged += new System.EventHandler(this.gameTabControl_SelectedIndexChanged);
			// 
			// gameTabPage
			// 
			this.gameTabPage.Controls.Add(this.playerNameLabel);
			this.gameTabPage.Controls.Add(this.playerNameTextBox);
			this.gameTabPage.Controls.Add(this.playerList);
			this.gameTabPage.Controls.Add(this.browseGamePathButton);
			this.gameTabPage.Controls.Add(this.gamePathTextBox);
			this.gameTabPage.Controls.Add(this.gamePathLabel);
			this.gameTabPage.Location = new System.Drawing.Point(4, 4);
			this.gameTabPage.Name = "gameTabPage";
			this.gameTabPage.Size = new System.Drawing.Size(432, 301);
			this.gameTabPage.TabIndex = 0;
			this.gameTabPage.Text = "Processing Options";
			this.gameTabPage.Click += new System.EventHandler(this.gameTabPage_Click);
			// 
			// playerNameLabel
			// 
			this.playerNameLabel.Location = new System.Drawing.Point(8, 10);
			this.playerNameLabel.Name = "playerNameLabel";
			this.playerNameLabel.Size = new System.Drawing.Size(100, 16);
			this.playerNameLabel.TabIndex = 1;
			this.playerNameLabel.Text = "Your Player Name:";
			this.playerNameLabel.Click += new System.EventHandler(this.playerNameLabel_Click);
			// 
			// playerNameTextBox
			// 
			this.playerNameTextBox.Location = new System.Drawing.Point(112, 8);
			this.playerNameTextBox.Name = "playerNameTextBox";
			this.playerNameTextBox.Size = new System.Drawing.Size(216, 20);
			this.playerNameTextBox.TabIndex = 4;
			this.playerNameTextBox.Text = "textBox2";
			this.playerNameTextBox.TextChanged += new System.EventHandler(this.playerNameTextBox_TextChanged);
			// 
			// playerList
			// 
			this.playerList.Location = new System.Drawing.Point(8, 56);
			this.playerList.Name = "playerList";
			this.playerList.Size = new System.Drawing.Size(400, 224);
			this.playerList.TabIndex = 12;
			this.playerList.Load += new System.EventHandler(this.playerList_Load);
			// 
			// browseGamePathButton
			// 
			this.browseGamePathButton.Location = new System.Drawing.Point(333, 32);
			this.browseGamePathButton.Name = "browseGamePathButton";
			this.browseGamePathButton.TabIndex = 6;
			this.browseGamePathButton.Text = "Browse...";
			this.browseGamePathButton.Click += new System.EventHandler(this.browseGamePathButton_Click);
			// 
			// gamePathTextBox
			// 
			this.gamePathTextBox.Location = new System.Drawing.Point(112, 33);
			this.gamePathTextBox.Name = "gamePathTextBox";
			this.gamePathTextBox.Size = new System.Drawing.Size(216, 20);
			this.gamePathTextBox.TabIndex = 5;
			this.gamePathTextBox.Text = "textBox3";
			this.gamePathTextBox.TextChanged += new System.EventHandler(this.gamePathTextBox_TextChanged);
			// 
			// gamePathLabel
			// 
			this.gamePathLabel.Location = new System.Drawing.Point(8, 35);
			this.gamePathLabel.Name = "gamePathLabel";
			this.gamePathLabel.Size = new System.Drawing.Size(100, 16);
			this.gamePathLabel.TabIndex = 2;
			this.gamePathLabel.Text = "Game Path:";
			this.gamePathLabel.Click += new System.EventHandler(this.gamePathLabel_Click);
			// 
			// editorTabPage
			// 
			this.editorTabPage.Controls.Add(this.gameOrderOptionsGroupBox);
			this.editorTabPage.Location = new System.Drawing.Point(4, 4);
			this.editorTabPage.Name = "editorTabPage";
			this.editorTabPage.Size = new System.Drawing.Size(432, 301);
			this.editorTabPage.TabIndex = 4;
			this.editorTabPage.Text = "Editor";
			this.editorTabPage.Click += new System.EventHandler(this.editorTabPage_Click);
			// 
			// gameOrderOptionsGroupBox
			// 
			this.gameOrderOptionsGroupBox.Controls.Add(this.generateUnloadThreshold);
			this.gameOrderOptionsGroupBox.Controls.Add(this.unloadThresholdLabel);
			this.gameOrderOptionsGroupBox.Controls.Add(this.includePlunderOrdersCheckbox);
			this.gameOrderOptionsGroupBox.Controls.Add(this.includeArtOrdersCheckBox);
			this.gameOrderOptionsGroupBox.Location = new System.Drawing.Point(8, 8);
			this.gameOrderOptionsGroupBox.Name = "gameOrderOptionsGroupBox";
			this.gameOrderOptionsGroupBox.Size = new System.Drawing.Size(416, 104);
			this.gameOrderOptionsGroupBox.TabIndex = 0;
			this.gameOrderOptionsGroupBox.TabStop = false;
			this.gameOrderOptionsGroupBox.Text = "Game specific order generation options";
			this.gameOrderOptionsGroupBox.Enter += new System.EventHandler(this.gameOrderOptionsGroupBox_Enter);
			// 
			// generateUnloadThreshold
			// 
			this.generateUnloadThreshold.Location = new System.Drawing.Point(256, 72);
			this.generateUnloadThreshold.Minimum = new System.Decimal(new int[] {
																					1,
																					0,
																					0,
																					0});
			this.generateUnloadThreshold.Name = "generateUnloadThreshold";
			this.generateUnloadThreshold.Size = new System.Drawing.Size(80, 20);
			this.generateUnloadThreshold.TabIndex = 3;
			this.generateUnloadThreshold.Value = new System.Decimal(new int[] {
																				   1,
																				   0,
																				   0,
																				   0});
			this.generateUnloadThreshold.ValueChanged += new System.EventHandler(this.generateUnloadThreshold_ValueChanged);
			// 
			// unloadThresholdLabel
			// 
			this.unloadThresholdLabel.Location = new System.Drawing.Point(8, 72);
			this.unloadThresholdLabel.Name = "unloadThresholdLabel";
			this.unloadThresholdLabel.Size = new System.Drawing.Size(248, 23);
			this.unloadThresholdLabel.TabIndex = 2;
			this.unloadThresholdLabel.Text = "Generate Unload Order Technology Threshold:";
			this.unloadThresholdLabel.Click += new System.EventHandler(this.unloadThresholdLabel_Click);
			// 
			// includePlunderOrdersCheckbox
			// 
			this.includePlunderOrdersCheckbox.Location = new System.Drawing.Point(8, 40);
			this.includePlunderOrdersCheckbox.Name = "includePlunderOrdersCheckbox";
			this.includePlunderOrdersCheckbox.Size = new System.Drawing.Size(392, 24);
			this.includePlunderOrdersCheckbox.TabIndex = 1;
			this.includePlunderOrdersCheckbox.Text = "Include plunder or strip-mine orders";
			this.includePlunderOrdersCheckbox.CheckedChanged += new System.EventHandler(this.includePlunderOrdersCheckbox_CheckedChanged);
			// 
			// includeArtOrdersCheckBox
			// 
			this.includeArtOrdersCheckBox.Location = new System.Drawing.Point(8, 16);
			this.includeArtOrdersCheckBox.Name = "includeArtOrdersCheckBox";
			this.includeArtOrdersCheckBox.Size = new System.Drawing.Size(392, 24);
			this.includeArtOrdersCheckBox.TabIndex = 0;
			this.includeArtOrdersCheckBox.Text = "Include art orders";
			this.includeArtOrdersCheckBox.CheckedChanged += new System.EventHandler(this.includeArtOrdersCheckBox_CheckedChanged);
			// 
			// teamsTabPage
			// 
			this.teamsTabPage.Controls.Add(this.teamNameList);
			this.teamsTabPage.Controls.Add(this.teamMembersList);
			this.teamsTabPage.Location = new System.Drawing.Point(4, 4);
			this.teamsTabPage.Name = "teamsTabPage";
			this.teamsTabPage.Size = new System.Drawing.Size(432, 301);
			this.teamsTabPage.TabIndex = 1;
			this.teamsTabPage.Text = "Teams";
			this.teamsTabPage.Click += new System.EventHandler(this.teamsTabPage_Click);
			// 
			// teamNameList
			// 
			this.teamNameList.Location = new System.Drawing.Point(8, 0);
			this.teamNameList.Name = "teamNameList";
			this.teamNameList.Size = new System.Drawing.Size(400, 128);
			this.teamNameList.TabIndex = 4;
			this.teamNameList.Load += new System.EventHandler(this.teamNameList_Load);
			// 
			// teamMembersList
			// 
			this.teamMembersList.Enabled = false;
			this.teamMembersList.Location = new System.Drawing.Point(8, 128);
			this.teamMembersList.Name = "teamMembersList";
			this.teamMembersList.Size = new System.Drawing.Size(400, 152);
			this.teamMembersList.TabIndex = 3;
			this.teamMembersList.Load += new System.EventHandler(this.teamMembersList_Load);
			// 
			// perimeterFilterTabPage
			// 
			this.perimeterFilterTabPage.Controls.Add(this.offenseCriteriaGroupBox);
			this.perimeterFilterTabPage.Controls.Add(this.perimeterCriteriaGroupBox);
			this.perimeterFilterTabPage.Controls.Add(this.scopeGroupBox);
			this.perimeterFilterTabPage.Location = new System.Drawing.Point(4, 4);
			this.perimeterFilterTabPage.Name = "perimeterFilterTabPage";
			this.perimeterFilterTabPage.Size = new System.Drawing.Size(432, 301);
			this.perimeterFilterTabPage.TabIndex = 2;
			this.perimeterFilterTabPage.Text = "Perimeter/Offense Filter";
			this.perimeterFilterTabPage.Click += new System.EventHandler(this.perimeterFilterTabPage_Click);
			// 
			// offenseCriteriaGroupBox
			// 
			this.offenseCriteriaGroupBox.Controls.Add(this.ofShowCurrentInformationCheckBox);
			this.offenseCriteriaGroupBox.Controls.Add(this.ofShowEnemyFleetsAtNeutralWorldsCheckBox);
			this.offenseCriteriaGroupBox.Controls.Add(this.ofShowInvasionFleetsCheckBox);
			this.offenseCriteriaGroupBox.Controls.Add(this.ofShowCapturedFleetsCheckBox);
			this.offenseCriteriaGroupBox.Controls.Add(this.ofShowCapturedWorldsCheckBox);
			this.offenseCriteriaGroupBox.Location = new System.Drawing.Point(224, 64);
			this.offenseCriteriaGroupBox.Name = "offenseCriteriaGroupBox";
			this.offenseCriteriaGroupBox.Size = new System.Drawing.Size(200, 224);
			this.offenseCriteriaGroupBox.TabIndex = 5;
			this.offenseCriteriaGroupBox.TabStop = false;
			this.offenseCriteriaGroupBox.Text = "Offense Filter Criteria - Show:";
			// 
			// ofShowCurrentInformationCheckBox
			// 
			this.ofShowCurrentInformationCheckBox.Location = new System.Drawing.Point(8, 120);
			this.ofShowCurrentInformationCheckBox.Name = "ofShowCurrentInformationCheckBox";
			this.ofShowCurrentInformationCheckBox.Size = new System.Drawing.Size(136, 24);
			this.ofShowCurrentInformationCheckBox.TabIndex = 5;
			this.ofShowCurrentInformationCheckBox.Text = "Cu&rrent information";
			this.ofShowCurrentInformationCheckBox.CheckedChanged += new System.EventHandler(this.ofShowCurrentInformationCheckBox_CheckedChanged);
			// 
			// ofShowEnemyFleetsAtNeutralWorldsCheckBox
			// 
			this.ofShowEnemyFleetsAtNeutralWorldsCheckBox.Location = new System.Drawing.Point(8, 96);
			this.ofShowEnemyFleetsAtNeutralWorldsCheckBox.Name = "ofShowEnemyFleetsAtNeutralWorldsCheckBox";
			this.ofShowEnemyFleetsAtNeutralWorldsCheckBox.Size = new System.Drawing.Size(184, 24);
			this.ofShowEnemyFleetsAtNeutralWorldsCheckBox.TabIndex = 4;
			this.ofShowEnemyFleetsAtNeutralWorldsCheckBox.Text = "&Enemy fleets at neutral worlds";
			this.ofShowEnemyFleetsAtNeutralWorldsCheckBox.CheckedChanged += new System.EventHandler(this.ofShowEnemyFleetsAtNeutralWorldsCheckBox_CheckedChanged);
			// 
			// ofShowInvasionFleetsCheckBox
			// 
			this.ofShowInvasionFleetsCheckBox.Location = new System.Drawing.Point(8, 72);
			this.ofShowInvasionFleetsCheckBox.Name = "ofShowInvasionFleetsCheckBox";
			this.ofShowInvasionFleetsCheckBox.Size = new System.Drawing.Size(128, 24);
			this.ofShowInvasionFleetsCheckBox.TabIndex = 3;
			this.ofShowInvasionFleetsCheckBox.Text = "&Invasion fleets";
			this.ofShowInvasionFleetsCheckBox.CheckedChanged += new System.EventHandler(this.ofShowInvasionFleetsCheckBox_CheckedChanged);
			// 
			// ofShowCapturedFleetsCheckBox
			// 
			this.ofShowCapturedFleetsCheckBox.Location = new System.Drawing.Point(8, 48);
			this.ofShowCapturedFleetsCheckBox.Name = "ofShowCapturedFleetsCheckBox";
			this.ofShowCapturedFleetsCheckBox.Size = new System.Drawing.Size(128, 24);
			this.ofShowCapturedFleetsCheckBox.TabIndex = 2;
			this.ofShowCapturedFleetsCheckBox.Text = "Captured &fleets";
			this.ofShowCapturedFleetsCheckBox.CheckedChanged += new System.EventHandler(this.ofShowCapturedFleetsCheckBox_CheckedChanged);
			// 
			// ofShowCapturedWorldsCheckBox
			// 
			this.ofShowCapturedWorldsCheckBox.Location = new System.Drawing.Point(8, 24);
			this.ofShowCapturedWorldsCheckBox.Name = "ofShowCapturedWorldsCheckBox";
			this.ofShowCapturedWorldsCheckBox.Size = new System.Drawing.Size(120, 24);
			this.ofShowCapturedWorldsCheckBox.TabIndex = 1;
			this.ofShowCapturedWorldsCheckBox.Text = "Captured &worlds";
			this.ofShowCapturedWorldsCheckBox.CheckedChanged += new System.EventHandler(this.ofShowCapturedWorldsCheckBox_CheckedChanged);
			// 
			// perimeterCriteriaGroupBox
			// 
			this.perimeterCriteriaGroupBox.Controls.Add(this.pfShowCurrentInformationCheckBox);
			this.perimeterCriteriaGroupBox.Controls.Add(this.pfShowEnemyFleetsAtNeutralWorldsCheckBox);
			this.perimeterCriteriaGroupBox.Controls.Add(this.pfShowInvadingFleetsCheckBox);
			this.perimeterCriteriaGroupBox.Controls.Add(this.pfShowCapturedFleetsCheckBox);
			this.perimeterCriteriaGroupBox.Controls.Add(this.pfShowCapturedWorldsCheckBox);
			this.perimeterCriteriaGroupBox.Controls.Add(this.pfShowAmbushesCheckBox);
			this.perimeterCriteriaGroupBox.Location = new System.Drawing.Point(8, 64);
			this.perimeterCriteriaGroupBox.Name = "perimeterCriteriaGroupBox";
			this.perimeterCriteriaGroupBox.Size = new System.Drawing.Size(200, 224);
			this.perimeterCriteriaGroupBox.TabIndex = 1;
			this.perimeterCriteriaGroupBox.TabStop = false;
			this.perimeterCriteriaGroupBox.Text = "Perimeter Filter Criteria - Show:";
			this.perimeterCriteriaGroupBox.Enter += new System.EventHandler(this.perimeterCriteriaGroupBox_Enter);
			// 
			// pfShowCurrentInformationCheckBox
			// 
			this.pfShowCurrentInformationCheckBox.Location = new System.Drawing.Point(8, 144);
			this.pfShowCurrentInformationCheckBox.Name = "pfShowCurrentInformationCheckBox";
			this.pfShowCurrentInformationCheckBox.Size = new System.Drawing.Size(136, 24);
			this.pfShowCurrentInformationCheckBox.TabIndex = 5;
			this.pfShowCurrentInformationCheckBox.Text = "Cu&rrent information";
			this.pfShowCurrentInformationCheckBox.CheckedChanged += new System.EventHandler(this.pfShowCurrentInformationCheckBox_CheckedChanged);
			// 
			// pfShowEnemyFleetsAtNeutralWorldsCheckBox
			// 
			this.pfShowEnemyFleetsAtNeutralWorldsCheckBox.Location = new System.Drawing.Point(8, 120);
			this.pfShowEnemyFleetsAtNeutralWorldsCheckBox.Name = "pfShowEnemyFleetsAtNeutralWorldsCheckBox";
			this.pfShowEnemyFleetsAtNeutralWorldsCheckBox.Size = new System.Drawing.Size(184, 24);
			this.pfShowEnemyFleetsAtNeutralWorldsCheckBox.TabIndex = 4;
			this.pfShowEnemyFleetsAtNeutralWorldsCheckBox.Text = "&Enemy fleets at neutral worlds";
			this.pfShowEnemyFleetsAtNeutralWorldsCheckBox.CheckedChanged += new System.EventHandler(this.pfShowEnemyFleetsAtNeutralWorldsCheckBox_CheckedChanged);
			// 
			// pfShowInvadingFleetsCheckBox
			// 
			this.pfShowInvadingFleetsCheckBox.Location = new System.Drawing.Point(8, 96);
			this.pfShowInvadingFleetsCheckBox.Name = "pfShowInvadingFleetsCheckBox";
			this.pfShowInvadingFleetsCheckBox.Size = new System.Drawing.Size(128, 24);
			this.pfShowInvadingFleetsCheckBox.TabIndex = 3;
			this.pfShowInvadingFleetsCheckBox.Text = "&Invading fleets";
			this.pfShowInvadingFleetsCheckBox.CheckedChanged += new System.EventHandler(this.pfShowInvadingFleetsCheckBox_CheckedChanged);
			// 
			// pfShowCapturedFleetsCheckBox
			// 
			this.pfShowCapturedFleetsCheckBox.Location = new System.Drawing.Point(8, 72);
			this.pfShowCapturedFleetsCheckBox.Name = "pfShowCapturedFleetsCheckBox";
			this.pfShowCapturedFleetsCheckBox.Size = new System.Drawing.Size(128, 24);
			this.pfShowCapturedFleetsCheckBox.TabIndex = 2;
			this.pfShowCapturedFleetsCheckBox.Text = "Captured &fleets";
			this.pfShowCapturedFleetsCheckBox.CheckedChanged += new System.EventHandler(this.pfShowCapturedFleetsCheckBox_CheckedChanged);
			// 
			// pfShowCapturedWorldsCheckBox
			// 
			this.pfShowCapturedWorldsCheckBox.Location = new System.Drawing.Point(8, 48);
			this.pfShowCapturedWorldsCheckBox.Name = "pfShowCapturedWorldsCheckBox";
			this.pfShowCapturedWorldsCheckBox.Size = new System.Drawing.Size(120, 24);
			this.pfShowCapturedWorldsCheckBox.TabIndex = 1;
			this.pfShowCapturedWorldsCheckBox.Text = "Captured &worlds";
			this.pfShowCapturedWorldsCheckBox.CheckedChanged += new System.EventHandler(this.pfShowCapturedWorldsCheckBox_CheckedChanged);
			// 
			// pfShowAmbushesCheckBox
			// 
			this.pfShowAmbushesCheckBox.Location = new System.Drawing.Point(8, 24);
			this.pfShowAmbushesCheckBox.Name = "pfShowAmbushesCheckBox";
			this.pfShowAmbushesCheckBox.TabIndex = 0;
			this.pfShowAmbushesCheckBox.Text = "&Ambushes";
			this.pfShowAmbushesCheckBox.CheckedChanged += new System.EventHandler(this.pfShowAmbushesCheckBox_CheckedChanged);
			// 
			// scopeGroupBox
			// 
			this.scopeGroupBox.Controls.Add(this.byAlliesRadioButton);
			this.scopeGroupBox.Controls.Add(this.byTeamRadioButton);
			this.scopeGroupBox.Location = new System.Drawing.Point(8, 8);
			this.scopeGroupBox.Name = "scopeGroupBox";
			this.scopeGroupBox.Size = new System.Drawing.Size(416, 48);
			this.scopeGroupBox.TabIndex = 0;
			this.scopeGroupBox.TabStop = false;
			this.scopeGroupBox.Text = "Scope";
			this.scopeGroupBox.Enter += new System.EventHandler(this.scopeGroupBox_Enter);
			// 
			// byAlliesRadioButton
			// 
			this.byAlliesRadioButton.Location = new System.Drawing.Point(80, 16);
			this.byAlliesRadioButton.Name = "byAlliesRadioButton";
			this.byAlliesRadioButton.Size = new System.Drawing.Size(72, 24);
			this.byAlliesRadioButton.TabIndex = 1;
			this.byAlliesRadioButton.Text = "By a&llies";
			this.byAlliesRadioButton.CheckedChanged += new System.EventHandler(this.byAlliesRadioButton_CheckedChanged);
			// 
			// byTeamRadioButton
			// 
			this.byTeamRadioButton.Location = new System.Drawing.Point(8, 16);
			this.byTeamRadioButton.Name = "byTeamRadioButton";
			this.byTeamRadioButton.Size = new System.Drawing.Size(72, 24);
			this.byTeamRadioButton.TabIndex = 0;
			this.byTeamRadioButton.Text = "By &team";
			this.byTeamRadioButton.CheckedChanged += new System.EventHandler(this.byTeamRadioButton_CheckedChanged);
			// 
			// editorPanel
			// 
			this.editorPanel.Controls.Add(this.generationOptionsGroupBox);
			this.editorPanel.Controls.Add(this.orderSortGroupBox);
			this.editorPanel.Controls.Add(this.generateOrderTemplateCheckBox);
			this.editorPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.editorPanel.Location = new System.Drawing.Point(0, 0);
			this.editorPanel.Name = "editorPanel";
			this.editorPanel.Size = new System.Drawing.Size(440, 327);
			this.editorPanel.TabIndex = 7;
			this.editorPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.editorPanel_Paint);
			// 
			// generationOptionsGroupBox
			// 
			this.generationOptionsGroupBox.Controls.Add(this.IncludeFullWorldInfoCheckBox);
			this.generationOptionsGroupBox.Controls.Add(this.showAllFleetsCheckBox);
			this.generationOptionsGroupBox.Controls.Add(this.annotateOrdersCheckBox);
			this.generationOptionsGroupBox.Location = new System.Drawing.Point(8, 112);
			this.generationOptionsGroupBox.Name = "generationOptionsGroupBox";
			this.generationOptionsGroupBox.Size = new System.Drawing.Size(416, 104);
			this.generationOptionsGroupBox.TabIndex = 2;
			this.generationOptionsGroupBox.TabStop = false;
			this.generationOptionsGroupBox.Text = "Generation options";
			this.generationOptionsGroupBox.Enter += new System.EventHandler(this.generationOptionsGroupBox_Enter);
			// 
			// IncludeFullWorldInfoCheckBox
			// 
			this.IncludeFullWorldInfoCheckBox.Location = new System.Drawing.Point(8, 72);
			this.IncludeFullWorldInfoCheckBox.Name = "IncludeFullWorldInfoCheckBox";
			this.IncludeFullWorldInfoCheckBox.Size = new System.Drawing.Size(320, 24);
			this.IncludeFullWorldInfoCheckBox.TabIndex = 2;
			this.IncludeFullWorldInfoCheckBox.Text = "Include full information in world header comments";
			this.IncludeFullWorldInfoCheckBox.CheckedChanged += new System.EventHandler(this.IncludeFullWorldInfoCheckBox_CheckedChanged);
			// 
			// showAllFleetsCheckBox
			// 
			this.showAllFleetsCheckBox.Location = new System.Drawing.Point(8, 48);
			this.showAllFleetsCheckBox.Name = "showAllFleetsCheckBox";
			this.showAllFleetsCheckBox.Size = new System.Drawing.Size(280, 24);
			this.showAllFleetsCheckBox.TabIndex = 1;
			this.showAllFleetsCheckBox.Text = "Show all fleets at world";
			this.showAllFleetsCheckBox.CheckedChanged += new System.EventHandler(this.showAllFleetsCheckBox_CheckedChanged);
			// 
			// annotateOrdersCheckBox
			// 
			this.annotateOrdersCheckBox.Location = new System.Drawing.Point(8, 24);
			this.annotateOrdersCheckBox.Name = "annotateOrdersCheckBox";
			this.annotateOrdersCheckBox.Size = new System.Drawing.Size(264, 24);
			this.annotateOrdersCheckBox.TabIndex = 0;
			this.annotateOrdersCheckBox.Text = "Annotate orders with comment descriptions";
			this.annotateOrdersCheckBox.CheckedChanged += new System.EventHandler(this.annotateOrdersCheckBox_CheckedChanged);
			// 
			// orderSortGroupBox
			// 
			this.orderSortGroupBox.Controls.Add(this.worldOrderRadioButton);
			this.orderSortGroupBox.Controls.Add(this.executionOrderRadioButton);
			this.orderSortGroupBox.Location = new System.Drawing.Point(8, 48);
			this.orderSortGroupBox.Name = "orderSortGroupBox";
			this.orderSortGroupBox.Size = new System.Drawing.Size(416, 48);
			this.orderSortGroupBox.TabIndex = 1;
			this.orderSortGroupBox.TabStop = false;
			this.orderSortGroupBox.Text = "Sort generated orders by...";
			this.orderSortGroupBox.Enter += new System.EventHandler(this.orderSortGroupBox_Enter);
			// 
			// worldOrderRadioButton
			// 
			this.worldOrderRadioButton.Location = new System.Drawing.Point(120, 16);
			this.worldOrderRadioButton.Name = "worldOrderRadioButton";
			this.worldOrderRadioButton.TabIndex = 1;
			this.worldOrderRadioButton.Text = "World order";
			this.worldOrderRadioButton.CheckedChanged += new System.EventHandler(this.worldOrderRadioButton_CheckedChanged);
			// 
			// executionOrderRadioButton
			// 
			this.executionOrderRadioButton.Location = new System.Drawing.Point(16, 16);
			this.executionOrderRadioButton.Name = "executionOrderRadioButton";
			this.executionOrderRadioButton.TabIndex = 0;
			this.executionOrderRadioButton.Text = "Execution order";
			this.executionOrderRadioButton.CheckedChanged += new System.EventHandler(this.executionOrderRadioButton_CheckedChanged);
			// 
			// generateOrderTemplateCheckBox
			// 
			this.generateOrderTemplateCheckBox.Location = new System.Drawing.Point(8, 16);
			this.generateOrderTemplateCheckBox.Name = "generateOrderTemplateCheckBox";
			this.generateOrderTemplateCheckBox.Size = new System.Drawing.Size(416, 24);
			this.generateOrderTemplateCheckBox.TabIndex = 0;
			this.generateOrderTemplateCheckBox.Text = "Automatically generate an order template when opening a new file";
			this.generateOrderTemplateCheckBox.CheckedChanged += new System.EventHandler(this.generateOrderTemplateCheckBox_CheckedChanged);
			// 
			// appearancePanel
			// 
			this.appearancePanel.Controls.Add(this.globalSettingsGroupBox);
			this.appearancePanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.appearancePanel.Location = new System.Drawing.Point(0, 0);
			this.appearancePanel.Name = "appearancePanel";
			this.appearancePanel.Size = new System.Drawing.Size(440, 327);
			this.appearancePanel.TabIndex = 0;
			this.appearancePanel.Paint += new System.Windows.Forms.PaintEventHandler(this.appearancePanel_Paint);
			// 
			// globalSettingsGroupBox
			// 
			this.globalSettingsGroupBox.Controls.Add(this.displayGroupBox);
			this.globalSettingsGroupBox.Controls.Add(this.showSplashScreenCheckBox);
			this.globalSettingsGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.globalSettingsGroupBox.Location = new System.Drawing.Point(0, 0);
			this.globalSettingsGroupBox.Name = "globalSettingsGroupBox";
			this.globalSettingsGroupBox.Size = new System.Drawing.Size(440, 208);
			this.globalSettingsGroupBox.TabIndex = 0;
			this.globalSettingsGroupBox.TabStop = false;
			this.globalSettingsGroupBox.Text = "Global Settings";
			this.globalSettingsGroupBox.Enter += new System.EventHandler(this.globalSettingsGroupBox_Enter);
			// 
			// displayGroupBox
			// 
			this.displayGroupBox.Controls.Add(this.verboseRadioButton);
			this.displayGroupBox.Controls.Add(this.classicRadioButton);
			this.displayGroupBox.Location = new System.Drawing.Point(8, 56);
			this.displayGroupBox.Name = "displayGroupBox";
			this.displayGroupBox.Size = new System.Drawing.Size(200, 72);
			this.displayGroupBox.TabIndex = 1;
			this.displayGroupBox.TabStop = false;
			this.displayGroupBox.Text = "Display";
			this.displayGroupBox.Enter += new System.EventHandler(this.displayGroupBox_Enter);
			// 
			// verboseRadioButton
			// 
			this.verboseRadioButton.Location = new System.Drawing.Point(8, 40);
			this.verboseRadioButton.Name = "verboseRadioButton";
			this.verboseRadioButton.TabIndex = 1;
			this.verboseRadioButton.Text = "Verbose";
			this.verboseRadioButton.CheckedChanged += new System.EventHandler(this.verboseRadioButton_CheckedChanged);
			// 
			// classicRadioButton
			// 
			this.classicRadioButton.Location = new System.Drawing.Point(8, 16);
			this.classicRadioButton.Name = "classicRadioButton";
			this.classicRadioButton.TabIndex = 0;
			this.classicRadioButton.Text = "Classic";
			this.classicRadioButton.CheckedChanged += new System.EventHandler(this.classicRadioButton_CheckedChanged);
			// 
			// showSplashScreenCheckBox
			// 
			this.showSplashScreenCheckBox.Location = new System.Drawing.Point(8, 24);
			this.showSplashScreenCheckBox.Name = "showSplashScreenCheckBox";
			this.showSplashScreenCheckBox.Size = new System.Drawing.Size(272, 24);
			this.showSplashScreenCheckBox.TabIndex = 0;
			this.showSplashScreenCheckBox.Text = "Show splash screen at startup";
			this.showSplashScreenCheckBox.CheckedChanged += new System.EventHandler(this.showSplashScreenCheckBox_CheckedChanged);
			// 
			// analysisWindowPanel
			// 
			this.analysisWindowPanel.Controls.Add(this.analysisWindow);
			this.analysisWindowPanel.Location = new System.Drawing.Point(80, 24);
			this.analysisWindowPanel.Name = "analysisWindowPanel";
			this.analysisWindowPanel.TabIndex = 1;
			this.analysisWindowPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.analysisWindowPanel_Paint);
			// 
			// analysisWindow
			// 
			this.analysisWindow.Location = new System.Drawing.Point(24, 16);
			this.analysisWindow.Name = "analysisWindow";
			this.analysisWindow.TabIndex = 0;
			this.analysisWindow.Text = "Analysis window";
			this.analysisWindow.Click += new System.EventHandler(this.analysisWindow_Click);
			// 
			// accountPanel
			// 
			this.accountPanel.Controls.Add(this.userIdTextBox);
			this.accountPanel.Controls.Add(this.userIdLabel);
			this.accountPanel.Controls.Add(this.realNameTextBox);
			this.accountPanel.Controls.Add(this.securityCodeLabel);
			this.accountPanel.Controls.Add(this.realNameLabel);
			this.accountPanel.Controls.Add(this.securityCodeTextBox);
			this.accountPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.accountPanel.Location = new System.Drawing.Point(0, 0);
			this.accountPanel.Name = "accountPanel";
			this.accountPanel.Size = new System.Drawing.Size(440, 327);
			this.accountPanel.TabIndex = 10;
			this.accountPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.accountPanel_Paint);
			// 
			// userIdTextBox
			// 
			this.userIdTextBox.Location = new System.Drawing.Point(152, 40);
			this.userIdTextBox.Name = "userIdTextBox";
			this.userIdTextBox.Size = new System.Drawing.Size(240, 20);
			this.userIdTextBox.TabIndex = 5;
			this.userIdTextBox.Text = "";
			this.userIdTextBox.TextChanged += new System.EventHandler(this.userIdTextBox_TextChanged);
			// 
			// userIdLabel
			// 
			this.userIdLabel.Location = new System.Drawing.Point(16, 40);
			this.userIdLabel.Name = "userIdLabel";
			this.userIdLabel.Size = new System.Drawing.Size(136, 23);
			this.userIdLabel.TabIndex = 4;
			this.userIdLabel.Text = "User Id or email address:";
			this.userIdLabel.Click += new System.EventHandler(this.userIdLabel_Click);
			// 
			// realNameTextBox
			// 
			this.realNameTextBox.Location = new System.Drawing.Point(152, 16);
			this.realNameTextBox.Name = "realNameTextBox";
			this.realNameTextBox.Size = new System.Drawing.Size(240, 20);
			this.realNameTextBox.TabIndex = 2;
			this.realNameTextBox.Text = "";
			this.realNameTextBox.TextChanged += new System.EventHandler(this.realNameTextBox_TextChanged);
			// 
			// securityCodeLabel
			// 
			this.securityCodeLabel.Location = new System.Drawing.Point(16, 64);
			this.securityCodeLabel.Name = "securityCodeLabel";
			this.securityCodeLabel.Size = new System.Drawing.Size(80, 16);
			this.securityCodeLabel.TabIndex = 1;
			this.securityCodeLabel.Text = "Security Code";
			this.securityCodeLabel.Click += new System.EventHandler(this.securityCodeLabel_Click);
			// 
			// realNameLabel
			// 
			this.realNameLabel.Location = new System.Drawing.Point(16, 16);
			this.realNameLabel.Name = "realNameLabel";
			this.realNameLabel.Size = new System.Drawing.Size(80, 16);
			this.realNameLabel.TabIndex = 0;
			this.realNameLabel.Text = "Real Name";
			this.realNameLabel.Click += new System.EventHandler(this.realNameLabel_Click);
			// 
			// securityCodeTextBox
			// 
			this.securityCodeTextBox.Location = new System.Drawing.Point(152, 64);
			this.securityCodeTextBox.Name = "securityCodeTextBox";
			this.securityCodeTextBox.PasswordChar = '*';
			this.securityCodeTextBox.Size = new System.Drawing.Size(240, 20);
			this.securityCodeTextBox.TabIndex = 3;
			this.securityCodeTextBox.Text = "";
			this.securityCodeTextBox.TextChanged += new System.EventHandler(this.securityCodeTextBox_TextChanged);
			// 
			// accountInformationPanel
			// 
			this.accountInformationPanel.Controls.Add(this.label11);
			this.accountInformationPanel.Controls.Add(this.label10);
			this.accountInformationPanel.Controls.Add(this.label5);
			this.accountInformationPanel.Controls.Add(this.setupWizardButton);
			this.accountInformationPanel.Controls.Add(this.label2);
			this.accountInformationPanel.Location = new System.Drawing.Point(320, 8);
			this.accountInformationPanel.Name = "accountInformationPanel";
			this.accountInformationPanel.TabIndex = 9;
			this.accountInformationPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.accountInformationPanel_Paint);
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(16, 64);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(408, 32);
			this.label11.TabIndex = 4;
			this.label11.Text = "To view or change account or game settings, select the desired account or game na" +
				"me in the Category tree.";
			this.label11.Click += new System.EventHandler(this.label11_Click);
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(32, 144);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(392, 56);
			this.label10.TabIndex = 3;
			this.label10.Text = "Note: Deleting an account or game does not delete the game folder or turnsheets, i" +
				"t just removes the account or game information from the StarCon Analyzer.";
			this.label10.Click += new System.EventHandler(this.label10_Click);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(16, 112);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(408, 32);
			this.label5.TabIndex = 2;
			this.label5.Text = "To delete an account or game, right click on the account or game name in the Cate" +
				"gory tree and select the Delete action.";
			this.label5.Click += new System.EventHandler(this.label5_Click);
			// 
			// setupWizardButton
			// 
			this.setupWizardButton.Image = ((System.Drawing.Image)(resources.GetObject("setupWizardButton.Image")));
			this.setupWizardButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.setupWizardButton.Location = new System.Drawing.Point(320, 16);
			this.setupWizardButton.Name = "setupWizardButton";
			this.setupWizardButton.Size = new System.Drawing.Size(104, 23);
			this.setupWizardButton.TabIndex = 1;
			this.setupWizardButton.Text = "Setup Wizard";
			this.setupWizardButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.setupWizardButton.Click += new System.EventHandler(this.setupWizardButton_Click);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(288, 32);
			this.label2.TabIndex = 0;
			this.label2.Text = "You use the Setup Wizard to create new accounts and games";
			this.label2.Click += new System.EventHandler(this.label2_Click);
			// 
			// emailPanel
			// 
			this.emailPanel.Location = new System.Drawing.Point(88, 8);
			this.emailPanel.Name = "emailPanel";
			this.emailPanel.TabIndex = 8;
			this.emailPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.emailPanel_Paint);
			// 
			// offenceFilterPanel
			// 
			this.offenceFilterPanel.Location = new System.Drawing.Point(304, 24);
			this.offenceFilterPanel.Name = "offenceFilterPanel";
			this.offenceFilterPanel.TabIndex = 5;
			this.offenceFilterPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.offenceFilterPanel_Paint);
			// 
			// perimeterFilterPanel
			// 
			this.perimeterFilterPanel.Location = new System.Drawing.Point(368, 208);
			this.perimeterFilterPanel.Name = "perimeterFilterPanel";
			this.perimeterFilterPanel.TabIndex = 4;
			this.perimeterFilterPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.perimeterFilterPanel_Paint);
			// 
			// mapPanel
			// 
			this.mapPanel.Location = new System.Drawing.Point(128, 216);
			this.mapPanel.Name = "mapPanel";
			this.mapPanel.TabIndex = 2;
			this.mapPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.mapPanel_Paint);
			// 
			// teamsPanel
			// 
			this.teamsPanel.Location = new System.Drawing.Point(0, 0);
			this.teamsPanel.Name = "teamsPanel";
			this.teamsPanel.Size = new System.Drawing.Size(40, 40);
			this.teamsPanel.TabIndex = 6;
			this.teamsPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.teamsPanel_Paint);
			// 
			// Preferences
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(624, 423);
			this.Controls.Add(this.pagesPanel);
			this.Controls.Add(this.titlePanel);
			this.Controls.Add(this.rightMarginPanel);
			this.Controls.Add(this.leftMarginPanel);
			this.Controls.Add(this.topMarginPanel);
			this.Controls.Add(this.categoryPanel);
			this.Controls.Add(this.buttonPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Preferences";
			this.Text = "Settings";
			this.buttonPanel.ResumeLayout(false);
			this.categoryPanel.ResumeLayout(false);
			this.titlePanel.ResumeLayout(false);
			this.pagesPanel.ResumeLayout(false);
			this.gamePanel.ResumeLayout(false);
			this.gameTabControl.ResumeLayout(false);
			this.gameTabPage.ResumeLayout(false);
			this.editorTabPage.ResumeLayout(false);
			this.gameOrderOptionsGroupBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.generateUnloadThreshold)).EndInit();
			this.teamsTabPage.ResumeLayout(false);
			this.perimeterFilterTabPage.ResumeLayout(false);
			this.offenseCriteriaGroupBox.ResumeLayout(false);
			this.perimeterCriteriaGroupBox.ResumeLayout(false);
			this.scopeGroupBox.ResumeLayout(false);
			this.editorPanel.ResumeLayout(false);
			this.generationOptionsGroupBox.ResumeLayout(false);
			this.orderSortGroupBox.ResumeLayout(false);
			this.appearancePanel.ResumeLayout(false);
			this.globalSettingsGroupBox.ResumeLayout(false);
			this.displayGroupBox.ResumeLayout(false);
			this.analysisWindowPanel.ResumeLayout(false);
			this.accountPanel.ResumeLayout(false);
			this.accountInformationPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// OK does exactly what Apply does and then closes, so any change to saving belongs in
		/// applyButton_Click.
		/// </summary>
		private void okayButton_Click(object sender, System.EventArgs e)
		{

			applyButton_Click(sender, e);
			Close();
		}

		/// <summary>
		/// Builds three root pages, then one AccountNode per model account, each with a GameNode
		/// per game. Node text is account.ToString() or game.ToString().
		/// categoryTreeView_AfterSelect looks accounts and games up again by node text, so those
		/// strings must equal the keys in Accounts and Games.
		/// </summary>
		private void populateTree()
		{
			PageNode node;

			#region Appearance

			node = new PageNode("Appearance", appearancePanel, "Appearance", "Change General Appearance");
			categoryTreeView.Nodes.Add(node);
				node.Nodes.Add(new PageNode("Analysis Window", analysisWindowPanel, "Analysis Window", "Change Analysis Window Settings"));
				node.Nodes.Add(new PageNode("Map", mapPanel, "Map", "Change Map Fonts and Styles"));
			#endregion

			#region Accounts and Games
			_accountsAndGames = new PageNode("Accounts and Games", accountInformationPanel, "Accounts and Games","Manage Accounts and Games");
			categoryTreeView.Nodes.Add(_accountsAndGames);
			#endregion

			#region Editor
			categoryTreeView.Nodes.Add (new PageNode("Editor", editorPanel, "Editor","Change Editor Settings"));
			#endregion

			// This runs before any account nodes exist. Afterwards only the current account is
			// expanded, at the end of the loop below.
			categoryTreeView.ExpandAll();

			#region Account Information and games
			// Empties the subtree so that it holds only what the model lists.
			_accountsAndGames.Nodes.Clear();
			for (int i=0; i < _preferencesModel.Accounts.Count; i++) 
			{
				// Accounts are read by index, so they are added in the collection's own order. The
				// tree also sorts them by text.
				PreferencesModel.Account account = (PreferencesModel.Account) _preferencesModel.Accounts.GetByIndex(i);

				AccountNode anode = new AccountNode(account.ToString(), accountPanel, "Account", "Change Account Settings");
				anode.Account = account;
				_accountsAndGames.Nodes.Add(anode);

				for (int j=0; j<account.Games.Count; j++) 
				{
					PreferencesModel.Game game = (PreferencesModel.Game) account.Games.GetByIndex(j);
					GameNode gnode = new GameNode(game.ToString(), gamePanel, "Game", "Change Game Settings");
					gnode.Game = game;
					anode.Nodes.Add(gnode);
				}
				// Reference comparison: only the model's current account is expanded to show its
				// games.
				if (_preferencesModel.CurrentAccount == account)
				{
					anode.ExpandAll();
				}
			}
			#endregion
		}

		/// <summary>
		/// Tree node that carries the panel it shows, the two title strings for the title bar, and
		/// a PageType. AfterSelect, the context menu and Delete test PageType rather than the
		/// node's class. Every node added to the tree is a PageNode, which the casts in AfterSelect
		/// and Popup rely on.
		/// </summary>
		private class PageNode : TreeNode
		{
			public Panel Page;
			public string ShortTitle="";
			public string LongTitle="";
			public PageTypes PageType = PageTypes.Other;

			public PageNode(string text, Panel page, string shortTitle, string longTitle) : base(text)
			{
				Page=page;
				ShortTitle = shortTitle;
				LongTitle = longTitle;
			}
			public enum PageTypes {Account, Game, Other};
		}

		/// <summary>
		/// Account node. The constructor marks it as PageTypes.Account, and Account holds the model
		/// object that Delete moves to DeletedAccounts.
		/// </summary>
		private class AccountNode : PageNode
		{
			public PreferencesModel.Account Account;

			public AccountNode(string text, Panel page, string shortTitle, string longTitle) : base(text, page, shortTitle, longTitle)
			{
				this.PageType = PageTypes.Account;
			}

		}

		/// <summary>
		/// Game node, always placed under an AccountNode. AfterSelect and Delete cast its Parent to
		/// AccountNode.
		/// </summary>
		private class GameNode : PageNode
		{
			public PreferencesModel.Game Game;
			public GameNode(string text, Panel page, string shortTitle, string longTitle) : base(text, page, shortTitle, longTitle)
			{
				this.PageType = PageTypes.Game;
			}

		}

		/// <summary>
		/// All pages sit stacked inside pagesPanel. Docking the chosen one to Fill and bringing it
		/// to the front shows it, and the title bar is updated from the node. Account and game
		/// nodes also make their object current in the model and load its values into the controls.
		/// </summary>
		private void categoryTreeView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			PageNode p =(PageNode) e.Node;
			if (p.Page != null)
			{
				p.Page.Dock = DockStyle.Fill;
				p.Page.BringToFront();
				shortTitle.Text = p.ShortTitle;
				longTitle.Text = p.LongTitle;

					#region Global controls

				// Global options are reloaded on every selection. Setting Checked runs the
				// matching CheckedChanged handler, which writes the same value back into the
				// model.
				generateOrderTemplateCheckBox.Checked = _preferencesModel.AutoGenerateOrderTemplate;

				// If GenerationOrder is neither value, both radio buttons end up unchecked and the
				// model is not changed.
				executionOrderRadioButton.Checked = (_preferencesModel.GenerationOrder == Profile.GenerationOrders.ExecutionOrder);
				worldOrderRadioButton.Checked = (_preferencesModel.GenerationOrder == Profile.GenerationOrders.WorldOrder);

				annotateOrdersCheckBox.Checked = _preferencesModel.AnnotateOrders;
				showAllFleetsCheckBox.Checked = _preferencesModel.ShowAllFleets;
				IncludeFullWorldInfoCheckBox.Checked = _preferencesModel.LongWorldHeaders;

				classicRadioButton.Checked = _preferencesModel.Classic;
				verboseRadioButton.Checked = !classicRadioButton.Checked;

					#endregion

				if (p.PageType == PageNode.PageTypes.Account) 
				{
					AccountNode anode = (AccountNode) p;
					// CurrentAccount is set before the text boxes are filled. Each assignment runs
					// a TextChanged handler that writes into CurrentAccount, so doing it the other
					// way round would copy these values into the previously shown account.
					_preferencesModel.CurrentAccount = (PreferencesModel.Account) _preferencesModel.Accounts[p.Text];
					realNameTextBox.Text = _preferencesModel.CurrentAccount.RealName;
					userIdTextBox.Text = _preferencesModel.CurrentAccount.UserId;
					securityCodeTextBox.Text = _preferencesModel.CurrentAccount.SecurityCode;
				} 
				else if (p.PageType == PageNode.PageTypes.Game)
				{
					GameNode gnode = (GameNode) p;
					// A game node's parent is always an AccountNode, so the account is found from
					// the parent's text and the game inside that account from the node's own text.
					AccountNode anode = (AccountNode) p.Parent;

					_preferencesModel.CurrentAccount = (PreferencesModel.Account) _preferencesModel.Accounts[anode.Text];
					// Must come before the control assignments below. Every one of them runs a
					// change handler that writes into CurrentGame.
					_preferencesModel.CurrentGame = (PreferencesModel.Game) _preferencesModel.CurrentAccount.Games[gnode.Text];

					playerNameTextBox.Text = _preferencesModel.CurrentGame.PlayerName;
					gamePathTextBox.Text =  _preferencesModel.CurrentGame.GamePath;

					// Checking byTeam runs byTeamRadioButton_CheckedChanged only when the button changes,
					// so ByAllies is set to the opposite of ByTeam here too, whatever game was shown
					// before.
					byTeamRadioButton.Checked = _preferencesModel.CurrentGame.ByTeam;
					_preferencesModel.CurrentGame.ByAllies = !_preferencesModel.CurrentGame.ByTeam;
					byAlliesRadioButton.Checked = _preferencesModel.CurrentGame.ByAllies;

					pfShowAmbushesCheckBox.Checked = _preferencesModel.CurrentGame.PFShowAmbushes;
					pfShowCapturedWorldsCheckBox.Checked = _preferencesModel.CurrentGame.PFShowCapturedWorlds;
					pfShowCapturedFleetsCheckBox.Checked = _preferencesModel.CurrentGame.PFShowCapturedFleets;
					pfShowInvadingFleetsCheckBox.Checked = _preferencesModel.CurrentGame.PFShowInvadingFleets;
					pfShowEnemyFleetsAtNeutralWorldsCheckBox.Checked = _preferencesModel.CurrentGame.PFShowEnemyFleetsAtNeutralWorlds;
					pfShowCurrentInformationCheckBox.Checked = _preferencesModel.CurrentGame.PFShowCurrentInformation;
				
					ofShowCapturedWorldsCheckBox.Checked = _preferencesModel.CurrentGame.OFShowCapturedWorlds;
					ofShowCapturedFleetsCheckBox.Checked = _preferencesModel.CurrentGame.OFShowCapturedFleets;
					ofShowInvasionFleetsCheckBox.Checked = _preferencesModel.CurrentGame.OFShowInvasionFleets;
					ofShowEnemyFleetsAtNeutralWorldsCheckBox.Checked = _preferencesModel.CurrentGame.OFShowEnemyFleetsAtNeutralWorlds;
					ofShowCurrentInformationCheckBox.Checked = _preferencesModel.CurrentGame.OFShowCurrentInformation;

					includeArtOrdersCheckBox.Checked = _preferencesModel.CurrentGame.IncludeArtOrders;
					includePlunderOrdersCheckbox.Checked = _preferencesModel.CurrentGame.IncludePlunderOrders;
					// The stored threshold must lie within the control's range, at least 1 here
					// and at most the NumericUpDown default of 100. Otherwise setting Value throws
					// ArgumentOutOfRangeException.
					generateUnloadThreshold.Value = _preferencesModel.CurrentGame.UnloadOrderThreshold;


					#region populate player list

					// The player list box is rebuilt from the model each time a game is selected,
					// so it never shows players from the previous game.
					playerList.ListBox.Items.Clear();
					playerList.TextBox.Text="";
					for (int i = 0; (_preferencesModel.CurrentGame != null && i < _preferencesModel.CurrentGame.PlayerList.Count); i++) 
					{
						playerList.ListBox.Items.Add (_preferencesModel.CurrentGame.PlayerList.GetByIndex(i).ToString());
					}
					playerList.updateControls();

					#endregion

					#region populate team list

					teamNameList.ListBox.Items.Clear();
					teamNameList.TextBox.Text="";
					for(int i = 0; (_preferencesModel.CurrentGame != null && i < _preferencesModel.CurrentGame.TeamList.Count); i++) 
					{
						PreferencesModel.Team t = (PreferencesModel.Team) _preferencesModel.CurrentGame.TeamList.GetByIndex(i);
						int idx = teamNameList.ListBox.Items.Add (t);
						// Reference comparison. It reselects the model's current team if that team
						// belongs to this game.
						if (t == _preferencesModel.CurrentTeam)
						{
							teamNameList.ListBox.SelectedIndex = idx;
						}
					}
					#endregion
				}
			}
		}

		/// <summary>
		/// Searches the selected node's children, then root nodes and their direct children,
		/// matching by text, so a game node is found by selecting its account first. Does nothing
		/// if the page is already selected or no node has that name. SelectedNode must be non-null.
		/// </summary>
		public void selectPage (string pageName)
		{
			if (pageName != categoryTreeView.SelectedNode.Text)
			{
				if (findNode(categoryTreeView.SelectedNode, pageName) != null)
				{
					categoryTreeView.SelectedNode = findNode(categoryTreeView.SelectedNode, pageName);
					return;
				}
				// First search: each root node, then the direct children of each root. Nodes[0]
				// must exist, which populateTree ensures.
				for (TreeNode node = categoryTreeView.Nodes[0]; node != null; node = node.NextNode)
				{
					if (node.Text == pageName)
					{
						categoryTreeView.SelectedNode = node;
						return;
					}
					else
					{
						if (node.Nodes.Count > 0)
						{
							for (TreeNode node2 = node.Nodes[0]; node2 != null; node2 = node2.NextNode)
							{
								if (node2.Text == pageName)
								{
									categoryTreeView.SelectedNode = node2;
									return;
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// The model is saved first and then the filters are applied, so applyFilters runs after
		/// persistModelData has stored the model's values.
		/// </summary>
		private void applyButton_Click(object sender, System.EventArgs e)
		{
			_preferencesModel.persistModelData();
			GarroVex.Form.applyFilters();
		}

		private void browseGamePathButton_Click(object sender, System.EventArgs e)
		{
			OpenFolderDialog o = new OpenFolderDialog ();
			string newPath = o.GetFolder();
			// An empty string from GetFolder is taken as no choice. Setting the text runs
			// gamePathTextBox_TextChanged, which stores the path in the current game.
			if (newPath != "")
			{
				gamePathTextBox.Text = newPath;
			}
		}

		private void gamePathTextBox_TextChanged(object sender, System.EventArgs e)
		{
			// Runs on every keystroke and on programmatic text changes, so the model always holds
			// the text as shown. A game must be current, which AfterSelect ensures before the game
			// page is filled.
			_preferencesModel.CurrentGame.GamePath = gamePathTextBox.Text;
		}

		private void realNameTextBox_TextChanged(object sender, System.EventArgs e)
		{
			// Writes into CurrentAccount on every change. It relies on an account having been made
			// current by selecting its node.
			_preferencesModel.CurrentAccount.RealName = realNameTextBox.Text;
		}

		private void securityCodeTextBox_TextChanged(object sender, System.EventArgs e)
		{
			_preferencesModel.CurrentAccount.SecurityCode= securityCodeTextBox.Text;
		}

		private void preferencesContextMenu_Popup(object sender, System.EventArgs e)
		{
			// The popup does not select a node, so the node is found by hit-testing the mouse
			// position converted to the tree's client coordinates. GetNodeAt returns null over
			// empty space, and Delete is then disabled.
			Point p = Control.MousePosition;
			Point p2 = this.categoryTreeView.PointToClient(p);
			PageNode so = (PageNode) this.categoryTreeView.GetNodeAt(p2);
			this._contextNode = so;
			this.deleteMenuItem.Enabled = (so != null && (so.PageType == PageNode.PageTypes.Account || so.PageType == PageNode.PageTypes.Game));
		}

		/// <summary>
		/// Looks only at the direct children of root, walking NextNode from the first child. It
		/// returns null when root has no children or no child's text equals nodeName exactly.
		/// </summary>
		private TreeNode findNode(TreeNode root, string nodeName)
		{
			TreeNode result = null;
			if (root.Nodes.Count > 0)
			{
				result = root.Nodes[0];
				for (; result != null; result = result.NextNode)
				{
					if (result.Text == nodeName)
					{
						break;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Once the wizard returns OK, finds the account and game it last worked on in
		/// Profile.Current. It creates model objects and tree nodes for them if they are new, then
		/// selects the game node, which loads its settings through AfterSelect.
		/// </summary>
		private void setupWizardButton_Click(object sender, System.EventArgs e)
		{
			SetupWizard s = new SetupWizard(false);
			DialogResult r = s.ShowDialog(this);
			if (r == DialogResult.OK)			// Added new account/game
			{
				SortedList accountList = Profile.Current.AccountList;
				// The index counts back from the end of the list. With 3 entries and LastUserid 0
				// it reads index 2, the last entry, and with LastUserid 2 it reads index 0. Each
				// entry is read as the account number string.
				string accountNumber =(string) accountList.GetByIndex(accountList.Count-1-Profile.Current.LastUserid);

				AccountNode accountNode = null;
				
				if (! _preferencesModel.Accounts.ContainsKey (accountNumber))
				{
					#region New Account
					PreferencesModel.Account a = new PreferencesModel.Account (_preferencesModel,  accountNumber);
					_preferencesModel.Accounts.Add(accountNumber, a);

					accountNode=new AccountNode(accountNumber, this.accountPanel, "Account", "Change Account Settings");
					accountNode.Account = a;

					_accountsAndGames.Nodes.Add(accountNode);
					#endregion
				}
				else
				{
					// An existing account is found by node text, so its node text must equal its
					// key in Accounts. If it does not, accountNode stays null and nothing is
					// selected.
					accountNode = (AccountNode) findNode (_accountsAndGames, accountNumber);
				}

				if (accountNode != null)
				{
					_preferencesModel.CurrentAccount = (PreferencesModel.Account)_preferencesModel.Accounts[accountNumber] ;
					SortedList gameNamesList = Profile.Current.GameNamesList;
					// Same counting back from the end as for accounts, but using GameNamesList and
					// LastGame. The entry found is the game name.
					string gameName = (string) gameNamesList.GetByIndex(gameNamesList.Count-1-Profile.Current.LastGame);
					GameNode gameNode = null;

					gameNode = (GameNode) findNode(accountNode, gameName);

					if (gameNode==null)
					{
						#region New Game
						PreferencesModel.Game g = new PreferencesModel.Game(_preferencesModel, _preferencesModel.CurrentAccount, gameName);
						// The game is keyed by GameId but its node shows gameName. The selection
						// handler looks games up by node text, so the two must match. A new account
						// has already read this game from the registry, so the entry is replaced.
						_preferencesModel.CurrentAccount.Games[g.GameId] = g;
						gameNode = new GameNode (gameName, this.gamePanel, "Game", "Change Game Settings");
						gameNode.Game = g;
						accountNode.Nodes.Add(gameNode);
						_preferencesModel.CurrentGame = g;
						#endregion
					}

					// Selecting the node runs AfterSelect, which makes this account and game
					// current and fills the game page. Existing games are selected here too,
					// without being recreated.
					this.categoryTreeView.SelectedNode = gameNode;
					accountNode.Expand();
				}
			}
			// Disposed whatever the dialog returned.
			s.Dispose();
		}

		/// <summary>
		/// Runs only for an account or game node, because Popup enables Delete only for those. The
		/// removed object is kept in DeletedAccounts or the owning account's DeletedGames rather
		/// than dropped, and is then taken out of the live collection and the tree.
		/// </summary>
		private void deleteMenuItem_Click(object sender, System.EventArgs e)
		{
			if (_contextNode.PageType == PageNode.PageTypes.Account)
			{
				DialogResult r = MessageBox.Show ("Are you sure you want to delete account " + _contextNode.Text + " and all of the games within the account?", "Confirm Account Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (r == DialogResult.Yes)
				{
					AccountNode a = (AccountNode) _contextNode;
					_preferencesModel.DeletedAccounts.Add (a.Account.AccountNumber, a.Account);
					_preferencesModel.Accounts.Remove (a.Account.AccountNumber);
					this._accountsAndGames.Nodes.Remove (a);
				}
			} 
			else if (_contextNode.PageType == PageNode.PageTypes.Game)
			{
				DialogResult r = MessageBox.Show ("Are you sure you want to delete game " + _contextNode.Text + "?", "Confirm Account Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (r == DialogResult.Yes)
				{
					GameNode g = (GameNode) _contextNode;
					AccountNode a = (AccountNode) g.Parent;

					// Games are keyed by GameId in both the live and the deleted collections, not
					// by the node text.
					a.Account.DeletedGames.Add (g.Game.GameId, g.Game);
					a.Account.Games.Remove(g.Game.GameId);
					a.Nodes.Remove(g);
				}
			}

		}

		private void playerNameTextBox_TextChanged(object sender, System.EventArgs e)
		{
			_preferencesModel.CurrentGame.PlayerName = playerNameTextBox.Text;
		}

		/// <summary>
		/// Unchecking a radio button also fires CheckedChanged. Only the button that is now checked
		/// writes, so the model ends up with the chosen order.
		/// </summary>
		private void executionOrderRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if (executionOrderRadioButton.Checked)
			{
				_preferencesModel.GenerationOrder = Profile.GenerationOrders.ExecutionOrder;
			}

		}

		private void generateOrderTemplateCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			_preferencesModel.AutoGenerateOrderTemplate = generateOrderTemplateCheckBox.Checked;
		}

		private void worldOrderRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if (worldOrderRadioButton.Checked)
			{
				_preferencesModel.GenerationOrder = Profile.GenerationOrders.WorldOrder;
			}
		}

		private void annotateOrdersCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			_preferencesModel.AnnotateOrders = annotateOrdersCheckBox.Checked;
		}

		private void showAllFleetsCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			_preferencesModel.ShowAllFleets = showAllFleetsCheckBox.Checked;
		}

		private void IncludeFullWorldInfoCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			_preferencesModel.LongWorldHeaders = IncludeFullWorldInfoCheckBox.Checked;
		}

		private void includeArtOrdersCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			_preferencesModel.CurrentGame.IncludeArtOrders = includeArtOrdersCheckBox.Checked;
		}

		private void includePlunderOrdersCheckbox_CheckedChanged(object sender, System.EventArgs e)
		{
			_preferencesModel.CurrentGame.IncludePlunderOrders = includePlunderOrdersCheckbox.Checked;
		}

		/// <summary>
		/// This handler and verboseRadioButton_CheckedChanged both store the Classic button's
		/// state, so whichever one fires, Classic is true exactly when Classic is checked.
		/// </summary>
		private void classicRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			_preferencesModel.Classic = classicRadioButton.Checked;
		}

		private void verboseRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			_preferencesModel.Classic = classicRadioButton.Checked;
		}

		private void userIdTextBox_TextChanged(object sender, System.EventArgs e)
		{
			_preferencesModel.CurrentAccount.UserId = userIdTextBox.Text;
		}

		private void generateUnloadThreshold_ValueChanged(object sender, System.EventArgs e)
		{
			// The control allows no decimal places here, so the cast only turns whole decimal
			// values into int.
			_preferencesModel.CurrentGame.UnloadOrderThreshold = (int)generateUnloadThreshold.Value;
		}

		/// <summary>
		/// This and the other empty handlers below are attached in InitializeComponent. Removing
		/// one also means removing its += line there.
		/// </summary>
		private void unloadThresholdLabel_Click(object sender, System.EventArgs e)
		{
		
		}

		private void gameOrderOptionsGroupBox_Enter(object sender, System.EventArgs e)
		{
		
		}

		private void editorTabPage_Click(object sender, System.EventArgs e)
		{
		
		}

		private void teamMembersList_Load(object sender, System.EventArgs e)
		{
		
		}

		private void teamNameList_Load(object sender, System.EventArgs e)
		{
		
		}

		private void teamsTabPage_Click(object sender, System.EventArgs e)
		{
		
		}

		private void gamePathLabel_Click(object sender, System.EventArgs e)
		{
		
		}

		private void playerList_Load(object sender, System.EventArgs e)
		{
		
		}

		private void playerNameLabel_Click(object sender, System.EventArgs e)
		{
		
		}

		private void gameTabPage_Click(object sender, System.EventArgs e)
		{
		
		}

		private void gameTabControl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}

		private void gamePanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		
		}

		private void pagesPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		
		}

		private void shortTitle_Click(object sender, System.EventArgs e)
		{
		
		}

		private void longTitle_Click(object sender, System.EventArgs e)
		{
		
		}

		private void titlePanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		
		}

		private void rightMarginPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		
		}

		private void leftMarginPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		
		}

		private void topMarginPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		
		}

		private void categoryLabel_Click(object sender, System.EventArgs e)
		{
		
		}

		private void perimeterFilterTabPage_Click(object sender, System.EventArgs e)
		{
		
		}

		private void richTextBox1_TextChanged(object sender, System.EventArgs e)
		{
		
		}

		private void checkBox2_CheckedChanged(object sender, System.EventArgs e)
		{
		
		}

		private void perimeterCriteriaGroupBox_Enter(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Each perimeter filter box writes one flag of the current game. It also runs when
		/// AfterSelect loads the box, writing back the value just read.
		/// </summary>
		private void pfShowCurrentInformationCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			_preferencesModel.CurrentGame.PFShowCurrentInformation = pfShowCurrentInformationCheckBox.Checked;
		}

		private void pfShowEnemyFleetsAtNeutralWorldsCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			_preferencesModel.CurrentGame.PFShowEnemyFleetsAtNeutralWorlds = pfShowEnemyFleetsAtNeutralWorldsCheckBox.Checked;
		}

		private void pfShowInvadingFleetsCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			_preferencesModel.CurrentGame.PFShowInvadingFleets = pfShowInvadingFleetsCheckBox.Checked;
		}

		private void pfShowCapturedFleetsCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			_preferencesModel.CurrentGame.PFShowCapturedFleets = pfShowCapturedFleetsCheckBox.Checked;
		}

		private void pfShowCapturedWorldsCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			_preferencesModel.CurrentGame.PFShowCapturedWorlds = pfShowCapturedWorldsCheckBox.Checked;
		}

		private void pfShowAmbushesCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			_preferencesModel.CurrentGame.PFShowAmbushes = pfShowAmbushesCheckBox.Checked;
		}

		private void scopeGroupBox_Enter(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Deliberately empty. ByAllies is derived from the By team button in
		/// byTeamRadioButton_CheckedChanged.
		/// </summary>
		private void byAlliesRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Fires when By team is checked and also when it is unchecked by choosing By allies. So
		/// this one handler keeps ByAllies the opposite of ByTeam for both choices.
		/// </summary>
		private void byTeamRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			_preferencesModel.CurrentGame.ByTeam = byTeamRadioButton.Checked;
			_preferencesModel.CurrentGame.ByAllies = !_preferencesModel.CurrentGame.ByTeam;
		}

		private void categoryPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		
		}

		/// <summary>
		/// Cancel's DialogResult and the form's CancelButton property close a modally shown dialog.
		/// persistModelData is not called, but values already written into the model by the change
		/// handlers remain there.
		/// </summary>
		private void cancelButton_Click(object sender, System.EventArgs e)
		{
		
		}

		private void buttonPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		
		}

		private void offenseFilterTabPage_Click(object sender, System.EventArgs e)
		{
		
		}

		private void label7_Click(object sender, System.EventArgs e)
		{
		
		}

		private void editorPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		
		}

		private void generationOptionsGroupBox_Enter(object sender, System.EventArgs e)
		{
		
		}

		private void orderSortGroupBox_Enter(object sender, System.EventArgs e)
		{
		
		}

		private void appearancePanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		
		}

		private void globalSettingsGroupBox_Enter(object sender, System.EventArgs e)
		{
		
		}

		private void displayGroupBox_Enter(object sender, System.EventArgs e)
		{
		
		}

		private void showSplashScreenCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
		
		}

		private void analysisWindowPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		
		}

		private void analysisWindow_Click(object sender, System.EventArgs e)
		{
		
		}

		private void accountPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		
		}

		private void userIdLabel_Click(object sender, System.EventArgs e)
		{
		
		}

		private void securityCodeLabel_Click(object sender, System.EventArgs e)
		{
		
		}

		private void realNameLabel_Click(object sender, System.EventArgs e)
		{
		
		}

		private void accountInformationPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		
		}

		private void label11_Click(object sender, System.EventArgs e)
		{
		
		}

		private void label10_Click(object sender, System.EventArgs e)
		{
		
		}

		private void label5_Click(object sender, System.EventArgs e)
		{
		
		}

		private void label2_Click(object sender, System.EventArgs e)
		{
		
		}

		private void emailPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		
		}

		private void offenceFilterPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		
		}

		private void perimeterFilterPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		
		}

		private void mapPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		
		}

		private void teamsPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		
		}

		/// <summary>
		/// Offense filter boxes mirror the perimeter ones. Each writes a single flag of the current
		/// game and also runs when AfterSelect loads it.
		/// </summary>
		private void ofShowCapturedWorldsCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			_preferencesModel.CurrentGame.OFShowCapturedWorlds= ofShowCapturedWorldsCheckBox.Checked;
		}

		private void ofShowCapturedFleetsCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			_preferencesModel.CurrentGame.OFShowCapturedFleets = ofShowCapturedFleetsCheckBox.Checked;
		}

		private void ofShowInvasionFleetsCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			_preferencesModel.CurrentGame.OFShowInvasionFleets = ofShowInvasionFleetsCheckBox.Checked;
		}

		private void ofShowEnemyFleetsAtNeutralWorldsCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			_preferencesModel.CurrentGame.OFShowEnemyFleetsAtNeutralWorlds = ofShowEnemyFleetsAtNeutralWorldsCheckBox.Checked;
		}

		private void ofShowCurrentInformationCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			_preferencesModel.CurrentGame.OFShowCurrentInformation= ofShowCurrentInformationCheckBox.Checked;
		}
	}
}
