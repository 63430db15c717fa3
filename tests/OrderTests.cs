/*
 * Exercises the order editor of a main window loaded with the test game for turn 2, reaching its
 * private controls by reflection. Tabs are switched through showTab so that the editor fills the
 * draft, previous or final box. Keys reach the draft box either through its protected key handlers
 * or as raw window messages, and these drive intellisense and comment colouring. Templates,
 * final-order filtering, map lookup and submission are checked on the resulting text. The submit
 * test starts OrderServer.exe on the port taken from the app settings and reads back the error
 * list.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using GarroVex;
using MainForm = GarroVex.GarroVex;

namespace StarConTests
{
	/// <summary>
	/// The orders jobs on the loaded test game (primary player Bob): template, final orders,
	/// intellisense and submitting to the order server stand-in.
	/// </summary>
	public class OrderTests
	{
		/// <summary>
		/// xUnit creates a new instance of the class for each test, so every test starts from a
		/// freshly loaded game in a new folder.
		/// </summary>
		MainForm _form = TestSupport.LoadGame();

		object field(string name)
		{
			return TestSupport.Field(_form, name);
		}

		/// <summary>
		/// Selects an editor tab; the tab control reports the change only once its window exists.
		/// </summary>
		void showTab(string page)
		{
			TabControl tabs = (TabControl)field("filterEditorTabControl");
			GC.KeepAlive(tabs.Handle);
			tabs.SelectedTab = (TabPage)field(page);
		}

		/// <summary>
		/// Raises a key event of the draft box as typing does.
		/// </summary>
		static void type(Control box, string handler, EventArgs key)
		{
			// Looks up a protected Control method such as OnKeyPress or OnKeyDown by name; a
			// misspelt name makes GetMethod return null and the call throw.
			typeof(Control).GetMethod(handler, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(box, new object[] { key });
		}

		/// <summary>
		/// Sends a key through the box's window procedure as Mono's X11 driver does: the key down,
		/// then its character.
		/// </summary>
		static void press(Control box, Keys key, char c)
		{
			System.Reflection.MethodInfo wndProc = typeof(Control).GetMethod("WndProc", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
			// Reading box.Handle creates the window first, and the key-down message is sent before
			// the character message.
			wndProc.Invoke(box, new object[] { Message.Create(box.Handle, 0x100, (IntPtr)key, IntPtr.Zero) });
			wndProc.Invoke(box, new object[] { Message.Create(box.Handle, 0x102, (IntPtr)c, IntPtr.Zero) });
		}

		[Fact]
		public void AnOrderFileWithCommentLinesOpensAndLoadsIntoPrevious()
		{
			// The text mixes a comment-only line, a tagged line with a tab comment, another
			// player's line and an untagged line. The same text is written for turns 2 and 1 so
			// that either tab can be compared with it.
			string orders = "** World 1\n[Bob] S1W2\t* move\n[Al] S2W1\n* note\nS3W2";
			System.IO.File.WriteAllText(Profile.Current.OrderFilePath + "Bob_TURNOUT_2.txt", orders);
			System.IO.File.WriteAllText(Profile.Current.OrderFilePath + "Bob_TURNOUT_1.txt", orders);
			RichTextBox draft = (RichTextBox)field("draftRichTextBox");
			RichTextBox previous = (RichTextBox)field("previousRichTextBox");
			GC.KeepAlive(draft.Handle);
			GC.KeepAlive(previous.Handle);
			showTab("draftTabPage");
			showTab("previousTabPage");
			Assert.Equal(orders, draft.Text);
			Assert.Equal(orders, previous.Text);
		}

		[Fact]
		public void TypingACommentColoursOnlyItsOwnLine()
		{
			RichTextBox draft = (RichTextBox)field("draftRichTextBox");
			draft.Text = "go\nxy";
			draft.Select(0, 0);
			press(draft, Keys.Multiply, '*');
			// Typing '*' at 0 turns "go\nxy" into "*go\nxy", so index 4 is the 'x' of the second
			// line; it must not have turned green.
			draft.Select(4, 1);
			Assert.NotEqual(System.Drawing.Color.Green, draft.SelectionColor);
			draft.Select(4, 0);
			// A '*' at the start of the second line comments that line too; its whole text must
			// then sit in one colour run.
			press(draft, Keys.Multiply, '*');
			// Mono's RTF numbers the comment green \cf1; a colour change inside "*xy" would split it.
			Assert.Contains("\\cf1 *xy\\par", draft.Rtf);
		}

		[Fact]
		public void TemplateFollowsTheGenerationOrderAndSurvivesSaveAndOpen()
		{
			RichTextBox draft = (RichTextBox)field("draftRichTextBox");
			MenuItem generate = (MenuItem)field("generateOrderTemplateMenuItem");
			// ExecutionOrder groups the template by kind of order (builds, drops, then each
			// world), while WorldOrder puts each world's build order next to its fleets, as the
			// two expected starts show.
			Profile.Current.GenerationOrder = Profile.GenerationOrders.ExecutionOrder;
			generate.PerformClick();
			Assert.StartsWith("\n** Build Orders\n[Bob] W1T5\n\n** Drop Orders\n\n** World 1 <Bob> [2,3],Population[10],Resources[5/3] \n[Bob] S1\t*S1<Bob>[2:12],Dunamium[3] \n", draft.Text);
			draft.Clear();
			Profile.Current.GenerationOrder = Profile.GenerationOrders.WorldOrder;
			generate.PerformClick();
			Assert.StartsWith("\n** World 1 <Bob> [2,3],Population[10],Resources[5/3] \n[Bob] W1T5\n[Bob] S1\t*S1<Bob>[2:12],Dunamium[3] \n[Bob] A1\t*Orb \n", draft.Text);
			Assert.EndsWith("\n** World 4 <Bob> [2] \n[Bob] S3\t*S3<Bob>[1:7],Bulk[2] \n", draft.Text);

			string template = draft.Text;
			((MenuItem)field("saveOrderFileMenuItem")).PerformClick();
			((Editor)field("_editor")).Loaded = false;
			showTab("draftTabPage");
			// Mono's LoadFile drops the last line break.
			Assert.Equal(template.TrimEnd(), draft.Text.TrimEnd());
		}

		[Fact]
		public void FinalOrdersDropCommentsAndOtherPlayersLines()
		{
			((RichTextBox)field("draftRichTextBox")).Text = "** World 1\n[Bob] S1W2\t*S1<Bob>[2:12]\n[Al] S2W1\nS3W2*home\n* note\n";
			((Editor)field("_editor")).Loaded = true;
			showTab("finalTabPage");
			// Only untagged lines and Bob's lines survive, with the tag and any comment removed:
			// "[Bob] S1W2\t*..." gives "S1W2" and "S3W2*home" gives "S3W2". The lines "[Al] S2W1"
			// and "* note" are dropped.
			Assert.Equal("S1W2\nS3W2\n", ((RichTextBox)field("finalRichTextBox")).Text);
		}

		[Fact]
		public void IntellisenseOffersTheFleetsOrdersAndInsertsTheChoice()
		{
			RichTextBox draft = (RichTextBox)field("draftRichTextBox");
			draft.Text = "[Bob] S1";
			draft.SelectionStart = draft.TextLength;
			// Typing '?' at the end of "[Bob] S1" lists fleet S1's orders. Down then Return takes
			// an offer, and the expected text shows it inserted "A".
			type(draft, "OnKeyPress", new KeyPressEventArgs('?'));
			ListBox offers = (ListBox)TestSupport.Field(field("_intellisense"), "choicesListBox");
			Assert.Contains("W\tMove to World", offers.Items.Cast<object>().Select(o => o.ToString()));
			type(draft, "OnKeyDown", new KeyEventArgs(Keys.Down));
			type(draft, "OnKeyDown", new KeyEventArgs(Keys.Return));
			Assert.Equal("[Bob] S1A", draft.Text);
		}

		[Fact]
		public void SelectAllOnTheFinalTabSelectsTheWholeText()
		{
			((RichTextBox)field("draftRichTextBox")).Text = "[Bob] S1W2\n[Bob] S3W4\n";
			((Editor)field("_editor")).Loaded = true;
			showTab("finalTabPage");
			((MenuItem)field("editSelectAllMenuItem")).PerformClick();
			Assert.Equal("S1W2\nS3W4\n", ((RichTextBox)field("finalRichTextBox")).SelectedText);
		}

		[Fact]
		public void IntellisenseOffersTagsForABracketOnTheFirstLineAndReturnInsertsOnlyTheChoice()
		{
			RichTextBox draft = (RichTextBox)field("draftRichTextBox");
			// On the empty draft '[' lists one tag per player in sorted order. Down moves to "[Al]
			// ", and Return inserts only that tag, with no tab and no line break.
			press(draft, Keys.OemOpenBrackets, '[');
			ListBox offers = (ListBox)TestSupport.Field(field("_intellisense"), "choicesListBox");
			Assert.Equal(new[] { "[Al] \t", "[Bob] \t", "[Cy] \t" }, offers.Items.Cast<object>().Select(o => o.ToString()));
			type(draft, "OnKeyDown", new KeyEventArgs(Keys.Down));
			press(draft, Keys.Return, '\r');
			Assert.Equal("[Al] ", draft.Text);
		}

		[Fact]
		public void TemplateGoesOnPastAForeignFleetAtAnUnownedWorld()
		{
			// All fleets are shown by default; Al's S2 now lies at a world without an owner.
			_form.GameStore.Worlds.find(2).setOwner(null);
			((MenuItem)field("generateOrderTemplateMenuItem")).PerformClick();
			string template = ((RichTextBox)field("draftRichTextBox")).Text;
			Assert.DoesNotContain("S2", template);
			Assert.EndsWith("\n[Bob] S3\t*S3<Bob>[1:7],Bulk[2] \n", template);
		}

		[Fact]
		public void IntellisenseWithATagOfNoKnownPlayerOffersWhatNeedsNoOwner()
		{
			RichTextBox draft = (RichTextBox)field("draftRichTextBox");
			ListBox offers = (ListBox)TestSupport.Field(field("_intellisense"), "choicesListBox");
			draft.Text = "[Zed] W1B";
			draft.SelectionStart = draft.TextLength;
			// Under the unknown tag Zed, "W1B" offers only the class 1 build and "A=" offers
			// nothing.
			type(draft, "OnKeyPress", new KeyPressEventArgs('?'));
			Assert.Equal(new[] { "1\tBuild a Class 1 (Standard) ship" }, offers.Items.Cast<object>().Select(o => o.ToString()));
			draft.Text = "[Zed] A=";
			draft.SelectionStart = draft.TextLength;
			type(draft, "OnKeyPress", new KeyPressEventArgs('?'));
			Assert.Empty(offers.Items);
		}

		[Fact]
		public void MapLookupWithTheCaretInsideAnIdFindsTheWholeId()
		{
			RichTextBox draft = (RichTextBox)field("draftRichTextBox");
			draft.Text = "[Bob] W4";
			// Index 7 lies between the W and the 4 of "[Bob] W4"; '/' there must still select
			// world 4.
			draft.SelectionStart = 7;
			type(draft, "OnKeyPress", new KeyPressEventArgs('/'));
			Assert.Same(_form.GameStore.Worlds.find(4), World.SelectedWorld);
		}

		[Theory]
		[InlineData("7", "Orders submitted, no errors detected")]
		[InlineData("", "ERROR: User id and security code are required")]
		public void SubmitPostsTheFinalOrdersToTheOrderServer(string securityCode, string reply)
		{
			Profile.Current.UserId = "1234";
			Profile.Current.SecurityCode = securityCode;
			((RichTextBox)field("draftRichTextBox")).Text = "[Bob] S1W2\n";
			((Editor)field("_editor")).Loaded = true;
			showTab("finalTabPage");
			// The stand-in listens where the program's setting (tests/App.config) points.
			Uri server = new Uri(ConfigurationManager.AppSettings["GarroVex.com.ixmezo.starcon"]);
			ProcessStartInfo start = new ProcessStartInfo("mono", "OrderServer.exe " + server.Port);
			start.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			Process standIn = Process.Start(start);
			try
			{
				// Blocks until the server writes its first line, before the orders are posted.
				standIn.StandardOutput.ReadLine();
				// Any form that opens is closed; Shown must stay empty because the reply goes to
				// the error list, not to a message box.
				using (ModalAnswer modal = new ModalAnswer(f => f.Close()))
				{
					((MenuItem)field("submitOrdersMenuItem")).PerformClick();
					Assert.Empty(modal.Shown);
				}
			}
			finally
			{
				// The process is killed in finally, so it ends even when the submit step throws.
				standIn.Kill();
			}
			ListView errors = (ListView)field("errorListView");
			Assert.Equal(new[] { reply }, errors.Items.Cast<ListViewItem>().Select(i => i.Text));
		}
	}
}
