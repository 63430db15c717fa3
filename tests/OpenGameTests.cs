/*
 * Drives the open-game dialog by calling its private load and OK handlers through reflection, then
 * checks what OK writes into the main form and Profile.Current. The first test follows OK into
 * runGameTurn: a ModalAnswer timer presses the progress dialog's OK once the copied turn sheets
 * have been read, and the test then checks the loaded lists and the window title. The other tests
 * check that OK stays disabled until a game is picked, and that a sheet starting with a StarWeb
 * header stops processing.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using GarroVex;
using MainForm = GarroVex.GarroVex;

namespace StarConTests
{
	public class OpenGameTests
	{
		[Fact]
		public void OkOpensTheStoredGameAndItsTurnLoads()
		{
			MainForm form = TestSupport.NewMainForm();
			string folder = TestSupport.CopyGameData();
			// Without Al's turn 1 sheet, processing reports the missing sheet, and the details
			// list is checked for that warning further down.
			File.Delete(folder + "Al.T1");
			// As the Setup Wizard stores them; LastGame 1 counts from the end of "G41 G42".
			TestSupport.SelectGame(folder, 1);
			Profile.Current.UseridList = "1234";
			Profile.Current.LastUserid = 0;
			Profile.Current.GameNames = "G41 G42";
			Profile.Current.LastGame = 1;
			Profile.Current.AccountRegistryKey = null;
			Profile.Current.GameRegistryKey = null;

			OpenGameDialog dialog = new OpenGameDialog(form);
			ModalAnswer.Click(dialog, typeof(OpenGameDialog), "OpenGameDialog_Load");
			ComboBox games = (ComboBox)TestSupport.Field(dialog, "gameComboBox");
			Assert.Equal("G41", games.Text);
			// Index 1 is G42. The turn box then reads 1; the test raises it to 2, and OK stores
			// that as CurrentTurn.
			games.SelectedIndex = 1;
			Assert.Equal(1m, ((NumericUpDown)TestSupport.Field(dialog, "turnNumericUpDown")).Value);
			((NumericUpDown)TestSupport.Field(dialog, "turnNumericUpDown")).Value = 2;
			ModalAnswer.Click(dialog, typeof(OpenGameDialog), "okButton_Click");

			Assert.Equal("G42", form.GameName);
			Assert.Equal(folder, Profile.Current.TurnSheetPath);
			Assert.Equal(2, Profile.Current.CurrentTurn);
			// Counting from the end of "G41 G42", index 0 is G42 and index 1 is G41, so opening
			// G42 stores 0.
			Assert.Equal(0, Profile.Current.LastGame);

			// runGameTurn shows the progress dialog, which reads the sheets; OK closes it once done.
			ProcessTurnSheetProgressDialog progress = null;
			using (ModalAnswer answer = new ModalAnswer(delegate(Form f)
			{
				progress = (ProcessTurnSheetProgressDialog)f;
				Button ok = (Button)TestSupport.Field(f, "okButton");
				// A tick can come before the sheets are read, while OK is still disabled; the tick
				// then does nothing and a later tick tries again.
				if (ok.Enabled) ok.PerformClick();
			}))
			{
				form.runGameTurn();
				Assert.StartsWith("Turn due on: ", answer.Shown.Single());
			}
			Assert.True(GameStore.GameStoreValid);
			Assert.Contains("*Warning: Al turnsheet not found for turn 1", progress.detailsListBox.Items.Cast<string>());
			foreach (string list in new string[] { "worldTreeView", "artTreeView", "fleetTreeView", "playersTreeView" })
			{
				Assert.NotEmpty(((TreeView)TestSupport.Field(form, list)).Nodes);
			}
			Assert.StartsWith("StarCon Analyzer - G42 - ", form.Text);
		}

		[Fact]
		public void ChoosingAGameByHandEnablesOk()
		{
			MainForm form = TestSupport.NewMainForm();
			TestSupport.SelectGame(TestSupport.NewFolder(), 1);
			Profile.Current.UseridList = "1234";
			Profile.Current.LastUserid = 0;
			Profile.Current.GameNames = "G41 G42";
			// LastGame 5 points past the two stored names; with it the dialog opens with OK
			// disabled, as asserted below.
			Profile.Current.LastGame = 5;

			OpenGameDialog dialog = new OpenGameDialog(form);
			ModalAnswer.Click(dialog, typeof(OpenGameDialog), "OpenGameDialog_Load");
			Button ok = (Button)TestSupport.Field(dialog, "okButton");
			Assert.False(ok.Enabled);
			((ComboBox)TestSupport.Field(dialog, "gameComboBox")).SelectedIndex = 1;
			Assert.True(ok.Enabled);
			ModalAnswer.Click(dialog, typeof(OpenGameDialog), "okButton_Click");
			Assert.Equal("G42", form.GameName);
		}

		[Fact]
		public void StarWebSheetIsNotSupported()
		{
			MainForm form = TestSupport.NewMainForm();
			string folder = TestSupport.CopyGameData();
			// A turn 1 sheet with this header is refused as StarWeb: a single message box is shown
			// and the store is left invalid.
			File.WriteAllText(folder + "Al.T1", "GAME G42, TURN 1\r\n");
			TestSupport.SelectGame(folder, 1);

			// No answer action is needed here, because only a message box is expected, and message
			// boxes are answered by the timer itself.
			using (ModalAnswer answer = new ModalAnswer(null))
			{
				TestSupport.ProcessTurn(form);
				Assert.Equal(new string[] { "Sorry, the StarCon Analyzer does not support StarWeb games." }, answer.Shown);
			}
			Assert.False(GameStore.GameStoreValid);
		}
	}
}
