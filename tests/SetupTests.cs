/*
 * Tests the Setup Wizard, AccountDialog and Preferences by filling their private controls and
 * invoking their private handlers. What was stored is then read back through new Profile objects
 * opened on the account and game registry keys. done runs the wizard directly, with a ModalAnswer
 * that fills AccountDialog and the folder browser. wizardFromMenu opens the wizard from the main
 * menu, declines the first message box and clicks a queued button each time the wizard is on top.
 * The settings tests change pages, radio buttons and team lists in Preferences and check that OK
 * stores them per account and game.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GarroVex;
using Xunit;

namespace StarConTests
{
	public class SetupTests
	{
		private static Control control(object form, string name)
		{
			return (Control)TestSupport.Field(form, name);
		}

		/// <summary>
		/// Fills the wizard's pages, picks the folder with Browse... and presses Done; a new
		/// account is confirmed in AccountDialog.
		/// </summary>
		private static ModalAnswer done(string account, string game, string folder)
		{
			TestSupport.NewMainForm();
			SetupWizard wizard = new SetupWizard(false);
			control(wizard, "accountComboBox").Text = account;
			control(wizard, "gameNameTextBox").Text = game;
			control(wizard, "playerNameTextBox").Text = "red, blue";
			ModalAnswer answer = new ModalAnswer(delegate(Form f)
			{
				if (f is AccountDialog)
				{
					control(f, "realNameTextBox").Text = "Ann Smith";
					control(f, "userIdTextBox").Text = "ann";
					control(f, "securityCodeTextBox").Text = "s3";
				}
				else ((FolderBrowserDialog)TestSupport.Field(f, "owner")).SelectedPath = folder;
				((Button)f.AcceptButton).PerformClick();
			});
			using (answer)
			{
				// Browse comes before Done so that the game path is filled in when Done checks the
				// pages.
				ModalAnswer.Click(wizard, typeof(SetupWizard), "browseGamePathButton_Click");
				ModalAnswer.Click(wizard, typeof(SetupWizard), "doneButton_Click");
			}
			// The answer is returned after disposal, which only stops its timer, so callers can
			// still read Shown.
			return answer;
		}

		private static Profile account(string number)
		{
			Profile p = new Profile();
			// CreateSubKey opens the key if it already exists, so this Profile sees what the
			// wizard stored under that account number.
			p.AccountRegistryKey = p.RootRegistryKey.CreateSubKey(number);
			return p;
		}

		/// <summary>
		/// Runs File > Setup Wizard... with the first message box answered No. Each time the wizard is
		/// on top, the next of the given buttons is clicked after the timer's tick, so the message
		/// boxes it opens are answered too.
		/// </summary>
		private static ModalAnswer wizardFromMenu(Action<Form> answer, params string[] buttons)
		{
			Queue<string> clicks = new Queue<string>(buttons);
			// busy keeps later ticks from posting a second click while one is still pending, so
			// each time the wizard is on top it gets exactly one button.
			bool busy = false;
			ModalAnswer modal = new ModalAnswer(delegate(Form f)
			{
				if (!(f is SetupWizard)) answer(f);
				else if (!busy && clicks.Count > 0)
				{
					busy = true;
					answer(f);
					// The click is posted rather than made inside the tick, and busy is cleared
					// only after it has run; at most one click is pending at a time.
					f.BeginInvoke((MethodInvoker)delegate { ((Button)control(f, clicks.Dequeue())).PerformClick(); busy = false; });
				}
			});
			// Only the first message box gets its cancel button (No); every later one gets its
			// accept button.
			modal.Declines = 1;
			using (modal)
				ModalAnswer.Click(TestSupport.NewMainForm(), typeof(GarroVex.GarroVex), "setupWizardMenuItem_Click");
			return modal;
		}

		[Fact]
		public void DoneStoresNewAccountGamePlayersAndFolder()
		{
			string folder = TestSupport.NewFolder();
			// The name "sw-x1 " is stored trimmed and upper-cased as "SW-X1", while the success
			// message quotes it as typed. The folder is passed without its trailing backslash, and
			// the stored path must have it again.
			ModalAnswer answer = done("4711", "sw-x1 ", folder.TrimEnd('\\'));
			Assert.StartsWith("The game \"sw-x1 \" has been created successfully.", answer.Shown[answer.Shown.Count - 1]);
			Profile p = account("4711");
			Assert.True(p.AccountList.ContainsKey("4711"));
			Assert.Equal("Ann Smith|ann|s3", p.RealName + "|" + p.UserId + "|" + p.SecurityCode);
			Assert.Equal("SW-X1", p.GameNames);
			// The game key is the account number followed by the stored name. "red, blue" becomes
			// RED and BLUE, and PlayerList joins them with two spaces.
			p.GameRegistryKey = p.RootRegistryKey.CreateSubKey("4711SW-X1");
			Assert.Equal(new string[] { "RED", "BLUE" }, p.PlayerNamesList.ToArray());
			Assert.Equal("RED  BLUE", p.PlayerList);
			Assert.Equal(folder, p.TurnSheetPath);
		}

		[Fact]
		public void DoneWithoutGameNameShowsTheWizardMessageAndStoresNoGame()
		{
			ModalAnswer answer = done("4712", "", TestSupport.NewFolder());
			Assert.Equal("You must specify a game name.", answer.Shown[answer.Shown.Count - 1]);
			// With no game name, the wizard's message is the last box shown and GameNames stays
			// empty.
			Assert.Equal("", account("4712").GameNames);
		}

		[Fact]
		public void CancelAnsweredNoKeepsTheWizardOnItsPageAndYesClosesIt()
		{
			Form wizard = null;
			List<int> pages = new List<int>();
			ModalAnswer answer = wizardFromMenu(delegate(Form f)
			{
				wizard = f;
				pages.Add(((TabControl)control(f, "wizardTabControl")).SelectedIndex);
			}, "cancelButton", "cancelButton");
			Assert.Equal(2, answer.Shown.Count);
			Assert.Equal(pages[0], pages[1]);
			Assert.Equal(DialogResult.Cancel, wizard.DialogResult);
		}

		[Fact]
		public void DoneAfterCancelAnsweredNoOpensSettingsOnTheNewGame()
		{
			string folder = TestSupport.NewFolder();
			TreeNode page = null;
			wizardFromMenu(delegate(Form f)
			{
				if (f is SetupWizard)
				{
					control(f, "accountComboBox").Text = "4721";
					control(f, "gameNameTextBox").Text = "sw-x2";
					control(f, "playerNameTextBox").Text = "red";
					control(f, "gamePathTextBox").Text = folder;
					((CheckBox)control(f, "showEditGameCheckBox")).Checked = true;
				}
				else if (f is AccountDialog)
				{
					control(f, "userIdTextBox").Text = "ann";
					((Button)f.AcceptButton).PerformClick();
				}
				else
				{
					// The settings window's selected node shows which page it opened: the new game
					// under its account.
					page = ((TreeView)control(f, "categoryTreeView")).SelectedNode;
					f.Close();
				}
			}, "cancelButton", "doneButton");
			Assert.Equal(@"Accounts and Games\4721\SW-X2", page.FullPath);
		}

		[Fact]
		public void XmlTurnsheetFillsGameAndPlayerFromTheSheet()
		{
			TestSupport.NewMainForm();
			SetupWizard wizard = new SetupWizard(false);
			string sheet = TestSupport.NewFolder() + "RED_T1.xml";
			System.IO.File.WriteAllText(sheet, "<?xml version=\"1.0\"?>\n<TURNSHEET><GAME><TYPE>STARCON</TYPE><NUMBER>X1234</NUMBER></GAME><PLAYER><NAME>RED</NAME></PLAYER></TURNSHEET>\n");
			control(wizard, "turnSheetTextBox").Text = sheet;
			// For a STARCON XML sheet, the page check succeeds and copies NUMBER into the game
			// name and NAME into the player name.
			Assert.True((bool)typeof(SetupWizard).GetMethod("validateGettingStartedPage", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(wizard, null));
			Assert.Equal("X1234 RED", control(wizard, "gameNameTextBox").Text + " " + control(wizard, "playerNameTextBox").Text);
		}

		[Fact]
		public void TurnsheetFillsTheFieldsOnceAndNextKeepsTheUsersEdits()
		{
			TestSupport.NewMainForm();
			Profile.Current.UseridList = "6041";
			Profile.Current.LastUserid = 0;
			string sheet = TestSupport.NewFolder() + "RED_T1.xml", folder = TestSupport.NewFolder(), seen = "";
			System.IO.File.WriteAllText(sheet, "<?xml version=\"1.0\"?>\n<TURNSHEET><GAME><TYPE>STARCON</TYPE><NUMBER>X1234</NUMBER></GAME><PLAYER><NAME>RED</NAME></PLAYER></TURNSHEET>\n");
			int step = 0;
			// Next from Getting Started fills the fields; the user edits them on the Account page
			// and goes on to the Game Path page.
			wizardFromMenu(delegate(Form f)
			{
				if (step == 0) control(f, "turnSheetTextBox").Text = sheet;
				// step counts the wizard's appearances. At step 0 the sheet is set before the
				// first Next. Step 1 records page 2 holding the sheet's values and its folder,
				// then edits the fields. Step 4 records page 5 still showing the edits.
				if (step == 1 || step == 4) seen += ((TabControl)control(f, "wizardTabControl")).SelectedIndex + " " + control(f, "gameNameTextBox").Text + " " + control(f, "playerNameTextBox").Text + " " + control(f, "gamePathTextBox").Text + "|";
				if (step++ == 1)
				{
					control(f, "gameNameTextBox").Text = "G7";
					control(f, "playerNameTextBox").Text = "BLUE";
					control(f, "gamePathTextBox").Text = folder;
				}
			}, "nextButton", "nextButton", "nextButton", "nextButton", "cancelButton", "cancelButton");
			Assert.Equal("2 X1234 RED " + System.IO.Path.GetDirectoryName(sheet) + "|5 G7 BLUE " + folder + "|", seen);
		}

		[Fact]
		public void SettingsKeepTeamGenerationOrderAndPathAfterOk()
		{
			TestSupport.NewMainForm();
			Profile p = account("777");
			// AccountList lets selectPage find account 777; the first child of its node is then
			// selected, the page of its one game G7.
			p.AccountList = new System.Collections.SortedList { { "777", "777" } };
			p.LastUserid = 0;
			p.GameNames = "G7";
			string folder = TestSupport.NewFolder();

			Preferences settings = new Preferences();
			settings.selectPage("777");
			TreeView tree = (TreeView)control(settings, "categoryTreeView");
			tree.SelectedNode = tree.SelectedNode.Nodes[0];
			((RadioButton)control(settings, "worldOrderRadioButton")).Checked = true;
			using (new ModalAnswer(delegate(Form f) { ((FolderBrowserDialog)TestSupport.Field(f, "owner")).SelectedPath = folder.TrimEnd('\\'); ((Button)f.AcceptButton).PerformClick(); }))
				ModalAnswer.Click(settings, typeof(Preferences), "browseGamePathButton_Click");
			ManagedList teams = (ManagedList)control(settings, "teamNameList");
			ManagedList members = (ManagedList)control(settings, "teamMembersList");
			teams.TextBox.Text = "alpha";
			// The team and members are entered in lower case and added red first; they come back
			// upper-cased, in the order BLUE, RED.
			ModalAnswer.Click(teams, typeof(ManagedList), "addButton_Click");
			teams.ListBox.SelectedIndex = 0;
			foreach (string name in new string[] { "red", "blue" })
			{
				members.TextBox.Text = name;
				ModalAnswer.Click(members, typeof(ManagedList), "addButton_Click");
			}
			ModalAnswer.Click(settings, typeof(Preferences), "okayButton_Click");

			Assert.Equal(Profile.GenerationOrders.WorldOrder, Profile.Current.GenerationOrder);
			// A new PreferencesModel is built after OK, and its CurrentGame must hold the chosen
			// folder and the team.
			PreferencesModel.Game game = new PreferencesModel().CurrentGame;
			Assert.Equal(folder, game.GamePath);
			Assert.Equal(new object[] { "BLUE", "RED" }, new System.Collections.ArrayList(((PreferencesModel.Team)game.TeamList["ALPHA"]).TeamMembers.Keys).ToArray());
		}

		[Fact]
		public void SettingsOkKeepsTheLastGameOfEveryAccount()
		{
			TestSupport.NewMainForm();
			account("6021").GameNames = "H1";
			Profile p = account("6022");
			p.GameNames = "J1 J2 J3";
			p.LastGame = 1;
			p.UseridList = "6021 6022";
			p.LastUserid = 0;
			ModalAnswer.Click(new Preferences(), typeof(Preferences), "okayButton_Click");
			// OK must leave each account's LastGame alone: 6021 with one game stays 0 and 6022
			// keeps 1.
			Assert.Equal("0 1", account("6021").LastGame + " " + account("6022").LastGame);
		}

		[Fact]
		public void ScopeShowsTheStoredChoiceWhateverGameCameBeforeAndOkStoresIt()
		{
			TestSupport.NewMainForm();
			// B11 and E11 keep both flags on, as Profile's defaults; T10 is By Team, A01 By Allies.
			Profile p = account("6031");
			p.GameNames = "B11 E11 T10 A01";
			p.UseridList = "6031";
			p.LastUserid = 0;
			foreach (string g in new string[] { "T10", "A01" })
			{
				p.GameRegistryKey = p.RootRegistryKey.CreateSubKey("6031" + g);
				// The second and third characters of the names set the flags: T10 gets ByTeam only
				// and A01 gets ByAllies only.
				p.ByTeam = g[1] == '1';
				p.ByAllies = g[2] == '1';
			}
			Preferences settings = new Preferences();
			settings.selectPage("6031");
			TreeNode games = ((TreeView)control(settings, "categoryTreeView")).SelectedNode;
			string shown = "";
			// The games are visited in a mixed order so that a value carried over from the
			// previous game would show. Games with both flags on show By Team, which gives "TTAT".
			foreach (string g in new string[] { "T10", "B11", "A01", "E11" })
			{
				foreach (TreeNode n in games.Nodes) if (n.Text == g) n.TreeView.SelectedNode = n;
				shown += ((RadioButton)control(settings, "byTeamRadioButton")).Checked ? "T" : ((RadioButton)control(settings, "byAlliesRadioButton")).Checked ? "A" : "-";
			}
			ModalAnswer.Click(settings, typeof(Preferences), "okayButton_Click");
			string stored = "";
			foreach (string g in new string[] { "T10", "B11", "A01", "E11" })
			{
				p.GameRegistryKey = p.RootRegistryKey.CreateSubKey("6031" + g);
				// A game whose two flags are equal would read "-". OK stores the both-on games B11
				// and E11 as ByTeam only, so the stored string is also "TTAT".
				stored += p.ByTeam == p.ByAllies ? "-" : p.ByTeam ? "T" : "A";
			}
			Assert.Equal("TTAT TTAT", shown + " " + stored);
		}
	}
}
