/*
 * Shows a borderless, always-on-top popup of completions just below the text cursor of an order
 * editor, and is driven entirely by the editor's key, mouse and focus events. On each prompt,
 * parseOrder scans the editor text around the cursor to get the current command token, whether
 * that token begins a line, and the owning player named by a leading [name] tag. showPrompt then
 * dispatches on the token: empty tokens get starter menus, and tokens starting with S, D, W or A
 * go to the ship, defense, world or artifact builders. Those builders match the token against the
 * anchored regex fields and fill choicesListBox from GameStore.Current. showIntellisense sizes and
 * places the form and records _intellisenseStart, the editor offset that listItemSelected later
 * overwrites from. KeyUp narrows the selection as the user types, and KeyDown moves through the
 * list or accepts an item.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using PlaySound;

namespace GarroVex {
	/// <summary>
	/// The popup never keeps keyboard focus. Every path that shows it, accepts an item, or receives
	/// a click or key in the list hands focus back to _editor, so typing always lands in the
	/// editor.
	/// </summary>
	public class IntellisenseForm : System.Windows.Forms.Form {

		#region Types

		/// <summary>
		/// One row of the list. The ListBox displays it through ToString, and listItemSelected
		/// inserts only the text before the first tab of that string. So whenever CommentString is
		/// non-null, the inserted text is DisplayString.
		/// </summary>
		private class IntellisenseItem {
			public string DisplayString;
			public string CommentString;
			public string ReplacementString;

			public IntellisenseItem(string displayString, string commentString, string replacementString) {
				DisplayString = displayString;
				CommentString = commentString;
				ReplacementString = replacementString;
			}

			/// <summary>
			/// Sets ReplacementString to the display text, so it has the same value as when both
			/// strings are passed equal.
			/// </summary>
			public IntellisenseItem(string displayString, string commentString) {
				DisplayString = displayString;
				CommentString = commentString;
				ReplacementString = DisplayString;
			}

			/// <summary>
			/// CommentString is set to an empty string, not null, so ToString still appends a tab.
			/// For example, "[Bob] " displays as "[Bob] \t", and the insertion cuts back to "[Bob]
			/// ".
			/// </summary>
			public IntellisenseItem(string displayString) {
				DisplayString = displayString;
				CommentString = "";
				ReplacementString = DisplayString;
			}

			/// <summary>
			/// With a comment, "S" and "Ship" become "S\tShip". The tab lets showIntellisense
			/// measure the row with tab stops, and lets listItemSelected split the row back apart.
			/// A bare display string is returned only when CommentString was set to null after
			/// construction.
			/// </summary>
			public override string ToString() {
				if(CommentString != null) {
					return DisplayString + "\t" + CommentString;
				} else {
					return DisplayString;
				}
			}
		}
	
		// If we're parsing the command to figure out what comes next, we need to know where the 
		// command began, and it's valid to start typing a command if the text cursor is preceded 
		// by whitespace, a tab, a newline, or a ] (the tag in a player tag list).  Additionally 
		// we need to know who owns the command, if it's a command for a ship, world, or defense, 
		// and create the object if the owner is a valid player, so we can make sure they only get 
		// changes they're allowed to.
		private class Order {
			/// <summary>
			/// Holds the token in upper case, because the constructor upper-cases it. Every regex
			/// field spells its letters in upper case, so "s12w" typed by the user still matches
			/// SxxxW.
			/// </summary>
			public string Command;
			/// <summary>
			/// True when the token starts at the start of a line or of the document. showPrompt
			/// uses this to offer player tags instead of order letters when the token is empty.
			/// </summary>
			public bool BeginningOfLine;
			public enum OrderTypes { Normal, PlayerTagList };
			public OrderTypes OrderType;
			/// <summary>
			/// The player taken from the line's [name] tag, or GameStore.Current.PrimaryPlayer when
			/// the line has no tag. The prompt builders compare candidates against it, and they
			/// check for null wherever they read its members.
			/// </summary>
			public Player Owner;

			public Order(string command, bool bol, Player owner) {
				Command = command.ToUpper();
				BeginningOfLine = bol;
				Owner = owner;
			}
		}

		// keep track of where an ongoing menu of possibilities came from.  Used to insert 
		// text into the message at the correct location.  These are the possible states 
		// that might apply: the prompt can be inactive, anything starting with [ can start 
		// a PlayerTag state, and beginning a line or an order can select an initial order
		private enum IntellisenseState { Inactive, PlayerTag, InitialOrder };

		/// <summary>
		/// Set by showIntellisense only when the list has items, and reset to Inactive by
		/// hideIntellisense. editor_KeyUp reads it to close a PlayerTag list once ] is typed.
		/// </summary>
		private IntellisenseState _intellisenseState;
		#endregion

		/// <summary>
		/// Set to true by any key action that deliberately shows or navigates the list, and cleared
		/// at the end of every editor_KeyUp. For example, typing '?' opens the list with
		/// _intellisenseStart equal to the cursor, and this flag keeps that same key's KeyUp from
		/// closing it. A later Backspace that brings the cursor back to the start finds the flag
		/// false, so the list closes.
		/// </summary>
		bool _intellisensePrompt;

		private System.Windows.Forms.RichTextBox _editor;
		/// <summary>
		/// Editor character offset where the current menu's insertion begins. It is -1 until the
		/// first menu is shown, and it is not reset on hide.
		/// </summary>
		int _intellisenseStart = -1;
		private System.Windows.Forms.ListBox choicesListBox;
		private System.Windows.Forms.Timer hideTimer;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Used only to ask whether a cursor offset lies inside a comment before '?' opens the
		/// list.
		/// </summary>
		private Editor _myEditor;

		// all possible orders that result in a menu
		Regex Sxxx = new System.Text.RegularExpressions.Regex(@"^S(?<xxx>\d{1,3})$",System.Text.RegularExpressions.RegexOptions.Compiled);
		/// <summary>
		/// Each pattern is anchored with ^ and $, so it matches only the whole token, and each
		/// named group captures a one-to-three digit id. For example, "S12W34" matches SxxxWaaa
		/// with xxx=12 and aaa=34, and fails SxxxW. This lets the if-else chains in the prompt
		/// builders test patterns in any order without one shadowing another.
		/// </summary>
		Regex SxxxS = new System.Text.RegularExpressions.Regex(@"^S(?<xxx>\d{1,3})S$",System.Text.RegularExpressions.RegexOptions.Compiled);
		Regex SxxxW = new System.Text.RegularExpressions.Regex(@"^S(?<xxx>\d{1,3})W$",System.Text.RegularExpressions.RegexOptions.Compiled);
		Regex SxxxWaaa = new System.Text.RegularExpressions.Regex(@"^S(?<xxx>\d{1,3})W(?<aaa>\d{1,3})$",System.Text.RegularExpressions.RegexOptions.Compiled);
		Regex SxxxWaaaW = new System.Text.RegularExpressions.Regex(@"^S(?<xxx>\d{1,3})W(?<aaa>\d{1,3})W$",System.Text.RegularExpressions.RegexOptions.Compiled);
		Regex SxxxWaaaWbbb = new System.Text.RegularExpressions.Regex(@"^S(?<xxx>\d{1,3})W(?<aaa>\d{1,3})W(?<bbb>\d{1,3})$",System.Text.RegularExpressions.RegexOptions.Compiled);
		Regex SxxxWaaaWbbbW = new System.Text.RegularExpressions.Regex(@"^S(?<xxx>\d{1,3})W(?<aaa>\d{1,3})W(?<bbb>\d{1,3})W$",System.Text.RegularExpressions.RegexOptions.Compiled);
		Regex SxxxWaaaWbbbWccc = new System.Text.RegularExpressions.Regex(@"^S(?<xxx>\d{1,3})W(?<aaa>\d{1,3})W(?<bbb>\d{1,3})W(?<ccc>\d{1,3})$",System.Text.RegularExpressions.RegexOptions.Compiled);
		Regex SxxxWaaaWbbbWcccW = new System.Text.RegularExpressions.Regex(@"^S(?<xxx>\d{1,3})W(?<aaa>\d{1,3})W(?<bbb>\d{1,3})W(?<ccc>\d{1,3})W$",System.Text.RegularExpressions.RegexOptions.Compiled);
		Regex SxxxWaaaWbbbWcccWddd = new System.Text.RegularExpressions.Regex(@"^S(?<xxx>\d{1,3})W(?<aaa>\d{1,3})W(?<bbb>\d{1,3})W(?<ccc>\d{1,3})W(?<ddd>\d{1,3})$",System.Text.RegularExpressions.RegexOptions.Compiled);
		Regex SxxxWaaaWbbbWcccWdddW = new System.Text.RegularExpressions.Regex(@"^S(?<xxx>\d{1,3})W(?<aaa>\d{1,3})W(?<bbb>\d{1,3})W(?<ccc>\d{1,3})W(?<ddd>\d{1,3})W$",System.Text.RegularExpressions.RegexOptions.Compiled);
		Regex SxxxWaaaWbbbWcccWdddWeee = new System.Text.RegularExpressions.Regex(@"^S(?<xxx>\d{1,3})W(?<aaa>\d{1,3})W(?<bbb>\d{1,3})W(?<ccc>\d{1,3})W(?<ddd>\d{1,3})$W(?<eee>\d{1,3})",System.Text.RegularExpressions.RegexOptions.Compiled);
		Regex SxxxT = new System.Text.RegularExpressions.Regex(@"^S(?<xxx>\d{1,3})T$",System.Text.RegularExpressions.RegexOptions.Compiled);
		Regex SxxxTnnn = new System.Text.RegularExpressions.Regex(@"^S(?<xxx>\d{1,3})T(?<nnn>\d{1,3})$",System.Text.RegularExpressions.RegexOptions.Compiled);
		Regex SxxxTnnnS = new System.Text.RegularExpressions.Regex(@"^S(?<xxx>\d{1,3})T(?<nnn>\d{1,3})S$",System.Text.RegularExpressions.RegexOptions.Compiled);
		Regex SxxxB = new System.Text.RegularExpressions.Regex(@"^S(?<xxx>\d{1,3})B$",System.Text.RegularExpressions.RegexOptions.Compiled);
		Regex SxxxD = new System.Text.RegularExpressions.Regex(@"^S(?<xxx>\d{1,3})D$",System.Text.RegularExpressions.RegexOptions.Compiled);
		Regex SxxxDnnn = new System.Text.RegularExpressions.Regex(@"^S(?<xxx>\d{1,3})D(?<nnn>\d{1,3})$",System.Text.RegularExpressions.RegexOptions.Compiled);
		Regex SxxxL = new System.Text.RegularExpressions.Regex(@"^S(?<xxx>\d{1,3})L$",System.Text.RegularExpressions.RegexOptions.Compiled);
		Regex SxxxLnnn = new System.Text.RegularExpressions.Regex(@"^S(?<xxx>\d{1,3})L(?<nnn>\d{1,3})$",System.Text.RegularExpressions.RegexOptions.Compiled);
		Regex SxxxF = new System.Text.RegularExpressions.Regex(@"^S(?<xxx>\d{1,3})F$",System.Text.RegularExpressions.RegexOptions.Compiled);
		Regex SxxxC = new System.Text.RegularExpressions.Regex(@"^S(?<xxx>\d{1,3})C$",System.Text.RegularExpressions.RegexOptions.Compiled);
		Regex SxxxK = new System.Text.RegularExpressions.Regex(@"^S(?<xxx>\d{1,3})K$",System.Text.RegularExpressions.RegexOptions.Compiled);
		Regex SxxxV = new System.Text.RegularExpressions.Regex(@"^S(?<xxx>\d{1,3})V$",System.Text.RegularExpressions.RegexOptions.Compiled);
		/// <summary>
		/// \= matches a literal '=', so this matches a token such as "S12G=".
		/// </summary>
		Regex SxxxGEquals = new System.Text.RegularExpressions.Regex(@"^S(?<xxx>\d{1,3})G\=$",System.Text.RegularExpressions.RegexOptions.Compiled);
		/// <summary>
		/// The bare-letter patterns match a token that is exactly one letter, which is the point
		/// where a list of owned objects is offered.
		/// </summary>
		Regex D = new System.Text.RegularExpressions.Regex(@"^D$",System.Text.RegularExpressions.RegexOptions.Compiled);
		Regex Daaa = new System.Text.RegularExpressions.Regex(@"^D(?<aaa>\d{1,3})$",System.Text.RegularExpressions.RegexOptions.Compiled);
		Regex DaaaT = new System.Text.RegularExpressions.Regex(@"^D(?<aaa>\d{1,3})T$",System.Text.RegularExpressions.RegexOptions.Compiled);
		Regex DaaaTnnn = new System.Text.RegularExpressions.Regex(@"^D(?<aaa>\d{1,3})T(?<nnn>\d{1,3})$",System.Text.RegularExpressions.RegexOptions.Compiled);
		Regex DaaaTnnnS = new System.Text.RegularExpressions.Regex(@"^D(?<aaa>\d{1,3})T(?<nnn>\d{1,3})S$",System.Text.RegularExpressions.RegexOptions.Compiled);
		Regex DaaaS = new System.Text.RegularExpressions.Regex(@"^D(?<aaa>\d{1,3})S$",System.Text.RegularExpressions.RegexOptions.Compiled);
		Regex DaaaC = new System.Text.RegularExpressions.Regex(@"^D(?<aaa>\d{1,3})C$",System.Text.RegularExpressions.RegexOptions.Compiled);
		Regex DaaaF = new System.Text.RegularExpressions.Regex(@"^D(?<aaa>\d{1,3})F$",System.Text.RegularExpressions.RegexOptions.Compiled);
		Regex W = new System.Text.RegularExpressions.Regex(@"^W$",System.Text.RegularExpressions.RegexOptions.Compiled);
		Regex Waaa = new System.Text.RegularExpressions.Regex(@"^W(?<aaa>\d{1,3})$",System.Text.RegularExpressions.RegexOptions.Compiled);
		Regex WaaaT = new System.Text.RegularExpressions.Regex(@"^W(?<aaa>\d{1,3})T$",System.Text.RegularExpressions.RegexOptions.Compiled);
		Regex WaaaTnnn = new System.Text.RegularExpressions.Regex(@"^W(?<aaa>\d{1,3})T(?<nnn>\d{1,3})$",System.Text.RegularExpressions.RegexOptions.Compiled);
		Regex WaaaTnnnS = new System.Text.RegularExpressions.Regex(@"^W(?<aaa>\d{1,3})T(?<nnn>\d{1,3})S$",System.Text.RegularExpressions.RegexOptions.Compiled);
		Regex WaaaB = new System.Text.RegularExpressions.Regex(@"^W(?<aaa>\d{1,3})B$",System.Text.RegularExpressions.RegexOptions.Compiled);
		Regex WaaaBnnn = new System.Text.RegularExpressions.Regex(@"^W(?<aaa>\d{1,3})B(?<nnn>\d{1,3})$",System.Text.RegularExpressions.RegexOptions.Compiled);
		Regex WaaaBnnnEquals = new System.Text.RegularExpressions.Regex(@"^W(?<aaa>\d{1,3})B(?<nnn>\d{1,3})\=$",System.Text.RegularExpressions.RegexOptions.Compiled);
		Regex WaaaK = new System.Text.RegularExpressions.Regex(@"^W(?<aaa>\d{1,3})K$",System.Text.RegularExpressions.RegexOptions.Compiled);
		Regex WaaaS = new System.Text.RegularExpressions.Regex(@"^W(?<aaa>\d{1,3})S$",System.Text.RegularExpressions.RegexOptions.Compiled);
		Regex WaaaGEquals = new System.Text.RegularExpressions.Regex(@"^W(?<aaa>\d{1,3})G\=$",System.Text.RegularExpressions.RegexOptions.Compiled);
		Regex A = new System.Text.RegularExpressions.Regex(@"^A$",System.Text.RegularExpressions.RegexOptions.Compiled);
		Regex Aqqq = new System.Text.RegularExpressions.Regex(@"^A(?<qqq>\d{1,3})$",System.Text.RegularExpressions.RegexOptions.Compiled);
		Regex AqqqA = new System.Text.RegularExpressions.Regex(@"^A(?<qqq>\d{1,3})A$",System.Text.RegularExpressions.RegexOptions.Compiled);
		Regex AqqqArrr = new System.Text.RegularExpressions.Regex(@"^A(?<qqq>\d{1,3})A(?<rrr>\d{1,3})$",System.Text.RegularExpressions.RegexOptions.Compiled);
		Regex AqqqArrrA = new System.Text.RegularExpressions.Regex(@"^A(?<qqq>\d{1,3})A(?<rrr>\d{1,3})A$",System.Text.RegularExpressions.RegexOptions.Compiled);
		Regex AqqqS = new System.Text.RegularExpressions.Regex(@"^A(?<qqq>\d{1,3})S$",System.Text.RegularExpressions.RegexOptions.Compiled);
		/// <summary>
		/// showPrompt tests these "X=" forms before its generic StartsWith("A") fallback. That is
		/// how "A=" reaches the ally player list instead of showArtPrompt.
		/// </summary>
		Regex Aequals = new System.Text.RegularExpressions.Regex(@"^A=$",System.Text.RegularExpressions.RegexOptions.Compiled);
		Regex Lequals = new System.Text.RegularExpressions.Regex(@"^L=$",System.Text.RegularExpressions.RegexOptions.Compiled);
		Regex Xequals = new System.Text.RegularExpressions.Regex(@"^X=$",System.Text.RegularExpressions.RegexOptions.Compiled);
		Regex Uequals = new System.Text.RegularExpressions.Regex(@"^U=$",System.Text.RegularExpressions.RegexOptions.Compiled);
		Regex Vequals = new System.Text.RegularExpressions.Regex(@"^V=$",System.Text.RegularExpressions.RegexOptions.Compiled);

		// the player tag parser refers only to the tag at the beginning of the line, players can 
		// be referenced in commands elsewhere on the line and won't end the list unless it's an 
		// artifact or world command for an artifact or world not owned by the player, all of which 
		// falls outside the player tag list when ] is entered
		Regex PlayerTagParser = new System.Text.RegularExpressions.Regex(@"^\[(?<name>\S*)\]",System.Text.RegularExpressions.RegexOptions.Compiled);

		/// <summary>
		/// InitializeComponent must run before choicesListBox is touched. The editor's key, mouse and
		/// leave events drive the list from here on.
		/// </summary>
		public IntellisenseForm(System.Windows.Forms.RichTextBox editor, Editor myEditor) {
			_editor = editor;
			_myEditor = myEditor;
			// Focus goes to the editor before the form is built, so the popup never starts out
			// owning the keyboard.
			editor.Focus();
			InitializeComponent();
			choicesListBox.BackColor = Color.FromArgb(255,255,231);
			// The popup reacts to typing through the editor's own events. KeyDown handles
			// navigation and acceptance, KeyPress opens the list on '?' or '[', KeyUp filters or
			// closes it, and MouseDown and Leave close it.
			_editor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.editor_KeyDown);
			_editor.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.editor_KeyPress);
			_editor.KeyUp += new System.Windows.Forms.KeyEventHandler(this.editor_KeyUp);
			_editor.Leave += new EventHandler(editor_Leave);
			_editor.MouseDown += new MouseEventHandler(editor_MouseDown);
			// Hiding is deferred to hideTimer rather than done here. By the tick, focus has settled,
			// and the list stays up if focus went to the editor or the list.
			GarroVex.Form.Deactivate += new EventHandler(GarroVex_Deactivate);
		}

		/// <summary>
		/// Disposes the designer container, which owns hideTimer, before the base form tears down
		/// its controls.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if(disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Forwards a character typed while the list has focus into the editor at the cursor, so
		/// typing continues there. Character code 27, the ASCII escape, is not inserted.
		/// </summary>
		private void choicesListBox_KeyPress(
			object sender,
			KeyPressEventArgs e) {
			_editor.Focus();
			if(e.KeyChar != 27) {
				_editor.SelectedText = e.KeyChar.ToString();
			}
		}

		// list of possibilities, the start of the searcheable text, and whether the 
		// user explicitly requests the list to come up (by asking for a prompt) or 
		// if it's intended to help the user
		private void showIntellisense(IntellisenseState state, int start, bool userRequested) {
			// Nothing is shown for an empty list. The else branch only plays a sound, and only for
			// an explicit request.
			if(choicesListBox.Items.Count > 0) {

				// figure out where to put our menu
				Point pt = _editor.GetPositionFromCharIndex(_editor.SelectionStart);
				pt = _editor.PointToScreen(pt);
				Point newLocation = new Point(pt.X, (int)(pt.Y+_editor.Font.GetHeight()));
				// Saves the offset that listItemSelected will replace from and that editor_KeyUp
				// filters from.
				_intellisenseStart = start;

				// adjust screen size
				// if we show a menu we resize the intellisense window
				int height = choicesListBox.ItemHeight * Math.Min(20, choicesListBox.Items.Count+1);
				int width = 0;
				Graphics g = this.CreateGraphics();
				StringFormat sf = new StringFormat();
				// Measuring with tab stops and trailing spaces makes "display\tcomment" rows and
				// "[tag] " rows measure close to how they are drawn. Each row is measured with the
				// working-area width as its layout limit.
				sf.SetTabStops(40, new float[] {40, 40});
				sf.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
				for(int i=0; i < choicesListBox.Items.Count; i++) {
					width = Math.Max(width, (int) g.MeasureString(choicesListBox.Items[i].ToString(),choicesListBox.Font, GarroVex.Form.ScreenWorkingArea.Width, sf).Width);
				}
				g.Dispose();
				sf.Dispose();

				// if the item means we need to scroll, make room for the scrollbar
				if(choicesListBox.Items.Count > height/choicesListBox.ItemHeight) {
					width += 20;
				}

				// position must be after choicesListBox resize because ClientSize comes from choicesListBox Size
				Rectangle rect = GarroVex.Form.ScreenWorkingArea;
				// Keeps the list no wider than the screen's working area.
				width = Math.Min(rect.Width, width);
				choicesListBox.Size = new System.Drawing.Size(width, height);
				// Shows the form behind other windows first, then sizes and moves it, and only
				// then brings it to the front as TopMost. This keeps it from appearing at a stale
				// size or position.
				this.SendToBack();
				Show();

				ClientSize = choicesListBox.Size;
				this.PerformLayout();

				// shift position up by height of form and height of selected text if we run out
				// of space on the screen, shift it to the left by the amount we're off the screen if we're off
				if(newLocation.Y + Size.Height > GarroVex.Form.ScreenWorkingArea.Bottom) {
					newLocation.Y = newLocation.Y - (Size.Height + (int) _editor.Font.GetHeight());
				}
				// Positive when the form would run past the right edge, and it is then moved left
				// by that overflow. For example, X=1800, width 300 and a right edge of 1920 give
				// right=180 and a new X of 1620. X never goes below 0.
				int right = newLocation.X + Size.Width - GarroVex.Form.ScreenWorkingArea.Right;
				if (right > 0) {
					newLocation.X = Math.Max(0, newLocation.X - right);
				}
				
				this.Location = newLocation;
				this.BringToFront();
				TopMost = true;
				// Focus goes back to the editor before the state is recorded, so the next
				// keystroke goes into the text.
				_editor.Focus();
				_intellisenseState = state;
			} else {
				// no prompts for this item
				if(userRequested) {
					// Only a user-requested prompt with no choices plays the system asterisk
					// sound. The automatic prompt that follows an accepted item stays silent.
					WPlaySound.PlaySoundEvent("SystemAsterisk");
				}
			}
		}

		/// <summary>
		/// Clears TopMost before hiding, and marks the state Inactive. _intellisenseStart is kept,
		/// but editor_KeyUp and editor_KeyDown act only while Visible.
		/// </summary>
		private void hideIntellisense() {
			TopMost = false;
			Hide();
			_intellisenseState = IntellisenseState.Inactive;
		}

		// grab all the context we need to slot selected items into the right place
		private Order parseOrder() {
			// Finds the token around the cursor. A backward scan finds its start (bol), a forward
			// scan finds its end (eol), and a line-start scan with PlayerTagParser finds the
			// owner. Example: for "[Bob] S12W" with the cursor at the end, the backward scan stops
			// at the space and sets bol=6. tagBol becomes 0, so the owner is the player found for
			// "Bob". The forward loop never runs, so eol is the cursor, and the token is "S12W".
			int start = _editor.SelectionStart;
			// A cursor at offset 0 is a line start, and both backward loops are skipped.
			bool playerTag = start == 0;
			int bol = start;
			int eol = start;
			string command = "";
			int tagBol;
			Player owner = null;

			// back up to the beginning of the line, break when we hit the 
			// beginning of a line or if we hit a ] at the beginning of the line
			// or if we hit non-whitespace at the beginning of the line or any
			// non-whitespace after whitespace is encountered
			for(int i=start-1; i>=0; i--) {
				char c = _editor.Text[i];
				if(c == '\n') {
					bol = i+1;
					playerTag = true;
					break;
				}
				// include ] so that a player tag list can show the same prompts
				// as the first line of an order
				else if(c == ' ' || c == ']' || c == '\t') {
					bol = i+1;
					break;
				}
				else if(i == 0)
				{
					bol = i;
					playerTag = true;
					break;
				}
			}

			// we know who the owner is if we're in a list
			tagBol = bol;

			if(!playerTag) {
				for(int i=start-1; i>=0; i--) {
					char c = _editor.Text[i];
					if(c == '\n') {
						tagBol = i+1;
						break;
					}

					if(i == 0) {
						tagBol = 0;
						break;
					}
				}
			}

			// check the paretheses, if present, whack text from match in case it happens to be at the end
			// of the line and there's no trailing whitespace
			Match playerTagMatch = PlayerTagParser.Match(_editor.Text.Substring(tagBol));
			if(playerTagMatch.Success) {
				owner = GameStore.Current.Players.find(playerTagMatch.Groups["name"].Value);
			} else {
				owner = GameStore.Current.PrimaryPlayer;
			}

			// from start go to the end of the line, break when end of the line is reached, or if we 
			// hit whitespace, or if we hit a [
			for(int i=start; i<_editor.Text.Length; i++) {
				char c = _editor.Text[i];
				if(c == '\n') {
					eol = i;
					break;
				}
				// found some whitespace
				else if(c == ' ' || c == '[' || c == '\t') {
					eol = i;
					break;
				}
				// wouldn't be in a player list because we check backwards above first
				else if(i == _editor.Text.Length-1) {
					eol = i+1;
					break;
				}
			}
			// The Order constructor upper-cases the token, so callers compare against upper-case
			// strings.
			command = _editor.Text.Substring(bol, eol-bol);
			return new Order(command, playerTag, owner);
		}

		// we found an artifact order, figure out what menu items are possible to use to 
		// complete the order
		private void showArtPrompt(Order command, bool userRequested) {
			// showPrompt turns sorting on by default, so this is set to false to keep artifacts in
			// store order. Only the first matching branch adds items.
			choicesListBox.Sorted = false;
			Match match;

			// if it's an order for a player and the player is the owner, provide a list of artifacts
			// the player owns
			if((match = A.Match(command.Command)).Success) {
				for(int i=0; i < GameStore.Current.Artifacts.Count; i++) {
					Artifact artifact = (Artifact)GameStore.Current.Artifacts.GetByIndex(i);
					if(artifact.isCurrent() && artifact.owner() == command.Owner) {
						choicesListBox.Items.Add(new IntellisenseItem(artifact.Id.ToString(),artifact.format()));
					}
				}
			} 
			// single qqq means we've got a single artifact order without extra commands, so we
			// can either take it aboard a ship, drop it on the world, or join it
			else if((match = Aqqq.Match(command.Command)).Success) {
				Artifact qqq = GameStore.Current.Artifacts.find(match.Groups["qqq"].Value);
				if(qqq != null && qqq.isCurrent()) {
					choicesListBox.Items.Add(new IntellisenseItem("S","Put artifact on ship"));
					if(qqq.Fleet != null) {
						choicesListBox.Items.Add(new IntellisenseItem("D","Drop artifact on world"));
					}
					choicesListBox.Items.Add(new IntellisenseItem("A","Join artifact"));
				}
			} 
			// artifact order for a ship, suggest a fleet on the resident world of the
			// base artifact
			else if((match = AqqqS.Match(command.Command)).Success) {
				Artifact qqq = GameStore.Current.Artifacts.find(match.Groups["qqq"].Value);
				if(qqq != null) {
					populateFleetsAtWorld(qqq.World);
				}
			} 
			// menu for an artifact order equals a menu that lists other artifacts owned by the player
			// in the same location
			else if((match = AqqqA.Match(command.Command)).Success) {
				Artifact qqq = GameStore.Current.Artifacts.find(match.Groups["qqq"].Value);
				if(qqq != null && qqq.isCurrent()) {
					for(int i=0; i < GameStore.Current.Artifacts.Count; i++) {
						Artifact artifact = (Artifact)GameStore.Current.Artifacts.GetByIndex(i);
						if(artifact.isCurrent() && artifact.owner() == command.Owner && qqq.World == artifact.World && qqq.Fleet == artifact.Fleet && qqq != artifact) {
							choicesListBox.Items.Add(new IntellisenseItem(artifact.Id.ToString(),artifact.format()));
						}
					}
				}
			} 
			// two joined artifacts get the option to join another
			else if((match = AqqqArrr.Match(command.Command)).Success) {
				Artifact qqq = GameStore.Current.Artifacts.find(match.Groups["qqq"].Value);
				if(qqq != null && qqq.isCurrent()) {
					choicesListBox.Items.Add(new IntellisenseItem("A","Join artifact"));
				}
			} 
			// artifact order with two other artifacts after it and no ship name is when we offer
			// a player all the remaining artifacts owned by that player at the same world and in
			// the same location (presuming stationary)
			else if((match = AqqqArrrA.Match(command.Command)).Success) {
				Artifact qqq = GameStore.Current.Artifacts.find(match.Groups["qqq"].Value);
				Artifact rrr = GameStore.Current.Artifacts.find(match.Groups["rrr"].Value);
				if(qqq != null && qqq.isCurrent() && rrr != null && rrr.isCurrent()) {
					for(int i=0; i < GameStore.Current.Artifacts.Count; i++) {
						Artifact artifact = (Artifact)GameStore.Current.Artifacts.GetByIndex(i);
						if(artifact.isCurrent() && artifact.owner() == command.Owner && qqq.World == artifact.World && qqq.Fleet == artifact.Fleet && qqq != artifact && rrr.World == artifact.World && rrr.Fleet == artifact.Fleet && rrr != artifact && rrr != qqq) {
							choicesListBox.Items.Add(new IntellisenseItem(artifact.Id.ToString(),artifact.format()));
						}
					}
				}
			} 
		}

		private void showShipPrompt(Order command, bool userRequested) {
			// now that we've identified the command already, start populating items depending 
			// on whether it's a full or segmented command
			choicesListBox.Sorted = false;

			Match match;
			// The bare "S" case is an exact string test rather than a regex. It needs a known
			// owner and lists every fleet that owner holds.
			if(command.Command == "S") {
				// this suggestion requires a Owner check because we need to know the name before we can continue 
				if(command.Owner != null) {
					for(int i = 0; i < GameStore.Current.Fleets.Count; i++) {
						Fleet fleet = (Fleet) GameStore.Current.Fleets.GetByIndex(i);
						if(fleet.owner() == command.Owner) {
							choicesListBox.Items.Add(new IntellisenseItem(fleet.Id.ToString(),fleet.format()));
						}
					}
				}
			} else if((match = Sxxx.Match(command.Command)).Success) {
				// With Sorted on, rows sort by their ToString text, and a tab sorts before any
				// letter. So "F\tFire" comes before "FD\tFire at Defenses". Typing F in
				// editor_KeyUp selects Fire, and typing D next selects FD.
				choicesListBox.Sorted = true;
				choicesListBox.Items.Add(new IntellisenseItem("T","Transmit Energy"));
				choicesListBox.Items.Add(new IntellisenseItem("B","Build"));
				choicesListBox.Items.Add(new IntellisenseItem("W","Move to World"));
				choicesListBox.Items.Add(new IntellisenseItem("S","Scan World"));
				choicesListBox.Items.Add(new IntellisenseItem("N","Declare Neutral"));
				choicesListBox.Items.Add(new IntellisenseItem("A","Declare Active"));
				choicesListBox.Items.Add(new IntellisenseItem("D","Drop"));
				choicesListBox.Items.Add(new IntellisenseItem("L","Load"));
				choicesListBox.Items.Add(new IntellisenseItem("F","Fire"));
				choicesListBox.Items.Add(new IntellisenseItem("FD","Fire at Defenses"));
				choicesListBox.Items.Add(new IntellisenseItem("FP","Fire at Population"));
				choicesListBox.Items.Add(new IntellisenseItem("FT","Fire at Technology"));
				choicesListBox.Items.Add(new IntellisenseItem("C","Cover Ship"));
				choicesListBox.Items.Add(new IntellisenseItem("CD","Cover Defenses"));
				choicesListBox.Items.Add(new IntellisenseItem("CP","Cover Population"));
				choicesListBox.Items.Add(new IntellisenseItem("CT","Cover Technology"));
				choicesListBox.Items.Add(new IntellisenseItem("R","Release Bomb"));
				choicesListBox.Items.Add(new IntellisenseItem("K","Hatch Kwillic"));
				choicesListBox.Items.Add(new IntellisenseItem("V","Subvert Ship"));
				choicesListBox.Items.Add(new IntellisenseItem("G","Activate Ghost Ship"));
				choicesListBox.Items.Add(new IntellisenseItem("G=","Gift Ship"));
			} else if((match = SxxxT.Match(command.Command)).Success) {
				choicesListBox.Sorted = true;
				Fleet xxx = GameStore.Current.Fleets.find(match.Groups["xxx"].Value);
				if(xxx != null && xxx.isCurrent()) {
					// Suggests the fleet's Ships value as the amount to transmit.
					choicesListBox.Items.Add(new IntellisenseItem(xxx.Ships.ToString(),"Starting energy to transfer"));
				}
			} else if((match = SxxxTnnn.Match(command.Command)).Success) {
				choicesListBox.Sorted = true;
				// The target letters are offered without looking up the fleet.
				choicesListBox.Items.Add(new IntellisenseItem("S", "To Ship"));
				choicesListBox.Items.Add(new IntellisenseItem("D", "To Defense"));
			} else if((match = SxxxTnnnS.Match(command.Command)).Success) {
				Fleet xxx = GameStore.Current.Fleets.find(match.Groups["xxx"].Value);
				// Lists the other fleets at this fleet's world. The fleet itself is excluded.
				populateFleetsAtFleetWorld(xxx);
			} else if((match = SxxxS.Match(command.Command)).Success) {
				Fleet xxx = GameStore.Current.Fleets.find(match.Groups["xxx"].Value);
				// Both the S and W forms list the worlds connected to the world the fleet is at.
				populateConnections(xxx);
			} else if((match = SxxxW.Match(command.Command)).Success) {
				Fleet xxx = GameStore.Current.Fleets.find(match.Groups["xxx"].Value);
				populateConnections(xxx);
			} else if((match = SxxxWaaa.Match(command.Command)).Success) {
				Fleet xxx = GameStore.Current.Fleets.find(match.Groups["xxx"].Value);
				// After a world id, "W" is offered to continue the route.
				if(xxx != null && xxx.isCurrent()) {
					choicesListBox.Items.Add(new IntellisenseItem("W","Travel to world"));
				}
			} else if((match = SxxxWaaaW.Match(command.Command)).Success) {
				Fleet xxx = GameStore.Current.Fleets.find(match.Groups["xxx"].Value);
				if(xxx != null && xxx.isCurrent()) {
					// Next hops come from the most recently typed world (group aaa here), not from
					// where the fleet sits.
					World aaa = GameStore.Current.Worlds.find(match.Groups["aaa"].Value);
					populateConnections(aaa);
				}
			} else if((match = SxxxWaaaWbbb.Match(command.Command)).Success) {
				// Route length depends on ShipClass. Every class may continue past the first
				// world. A second hop is offered for any class other than "3", and a third or
				// fourth hop only for class "2". Each W step lists the connections of the world in
				// the latest group: aaa, then bbb, then ccc, then ddd.
				Fleet xxx = GameStore.Current.Fleets.find(match.Groups["xxx"].Value);
				// if class III, then no more prompts for you
				if(xxx != null && xxx.isCurrent() && xxx.ShipClass != "3") {
					choicesListBox.Items.Add(new IntellisenseItem("W","Travel to world"));
				}
			} else if((match = SxxxWaaaWbbbW.Match(command.Command)).Success) {
				Fleet xxx = GameStore.Current.Fleets.find(match.Groups["xxx"].Value);
				if(xxx != null && xxx.isCurrent() && xxx.ShipClass != "3") {
					// Despite the variable name, this is the world in group bbb, the second one
					// typed.
					World aaa = GameStore.Current.Worlds.find(match.Groups["bbb"].Value);
					populateConnections(aaa);
				}
			} else if((match = SxxxWaaaWbbbWccc.Match(command.Command)).Success) {
				Fleet xxx = GameStore.Current.Fleets.find(match.Groups["xxx"].Value);
				// if class II, W
				if(xxx != null && xxx.isCurrent() && xxx.ShipClass == "2") {
					choicesListBox.Items.Add(new IntellisenseItem("W","Travel to world"));
				}
			} else if((match = SxxxWaaaWbbbWcccW.Match(command.Command)).Success) {
				Fleet xxx = GameStore.Current.Fleets.find(match.Groups["xxx"].Value);
				// if class II, one more world
				if(xxx != null && xxx.isCurrent() && xxx.ShipClass == "2") {
					World aaa = GameStore.Current.Worlds.find(match.Groups["ccc"].Value);
					populateConnections(aaa);
				}
			} else if((match = SxxxWaaaWbbbWccc.Match(command.Command)).Success) {
				Fleet xxx = GameStore.Current.Fleets.find(match.Groups["xxx"].Value);
				if(xxx != null && xxx.isCurrent() && xxx.ShipClass == "2") {
					choicesListBox.Items.Add(new IntellisenseItem("W","Travel to world"));
				}
			} else if((match = SxxxWaaaWbbbWcccWdddW.Match(command.Command)).Success) {
				Fleet xxx = GameStore.Current.Fleets.find(match.Groups["xxx"].Value);
				// if class II, one more world
				if(xxx != null && xxx.isCurrent() && xxx.ShipClass == "2") {
					World aaa = GameStore.Current.Worlds.find(match.Groups["ddd"].Value);
					populateConnections(aaa);
				}
			} else if((match = SxxxWaaaWbbbWcccWddd.Match(command.Command)).Success) {
				Fleet xxx = GameStore.Current.Fleets.find(match.Groups["xxx"].Value);
				if(xxx != null && xxx.isCurrent() && xxx.ShipClass == "2") {
					choicesListBox.Items.Add(new IntellisenseItem("W","Travel to world"));
				}
			} else if((match = SxxxB.Match(command.Command)).Success) {
				Fleet xxx = GameStore.Current.Fleets.find(match.Groups["xxx"].Value);
				if(xxx != null && xxx.isCurrent()) {
					// The three bomb choices are offered whenever the fleet is current.
					choicesListBox.Items.Add(new IntellisenseItem("1", "Build a Neutron Bomb"));
					choicesListBox.Items.Add(new IntellisenseItem("2", "Build a Cobalt Bomb"));
					choicesListBox.Items.Add(new IntellisenseItem("3", "Build a Nova Bomb"));
				}
			} else if((match = SxxxD.Match(command.Command)).Success) {
				Fleet xxx = GameStore.Current.Fleets.find(match.Groups["xxx"].Value);
				if(xxx != null && xxx.isCurrent()) {
					// Each cargo attribute the fleet carries suggests its current value as the
					// amount. For example, a Bulk value of "12" gives the row "12\tDrop bulk
					// materials". Missing attributes add no row.
					Attribute bulk = (Attribute)xxx.Attributes["Bulk"];
					if(bulk != null) {
						choicesListBox.Items.Add(new IntellisenseItem(bulk.Value, "Drop bulk materials"));
					}
					Attribute dunamium = (Attribute)xxx.Attributes["Dunamium"];
					if(dunamium != null) {
						choicesListBox.Items.Add(new IntellisenseItem(dunamium.Value, "Drop dunamium"));
					}
					Attribute passengers = (Attribute)xxx.Attributes["Passengers"];
					if(passengers != null) {
						choicesListBox.Items.Add(new IntellisenseItem(passengers.Value, "Drop passengers as population"));
					}
				}
			} else if((match = SxxxDnnn.Match(command.Command)).Success) {
				Fleet xxx = GameStore.Current.Fleets.find(match.Groups["xxx"].Value);
				if(xxx != null && xxx.isCurrent()) {
					// Once an amount is typed, the same attributes decide which cargo letters (B,
					// D or P) are offered.
					Attribute bulk = (Attribute)xxx.Attributes["Bulk"];
					if(bulk != null) {
						choicesListBox.Items.Add(new IntellisenseItem("B", "Drop bulk materials"));
					}
					Attribute dunamium = (Attribute)xxx.Attributes["Dunamium"];
					if(dunamium != null) {
						choicesListBox.Items.Add(new IntellisenseItem("D", "Drop dunamium"));
					}
					Attribute passengers = (Attribute)xxx.Attributes["Passengers"];
					if(passengers != null) {
						choicesListBox.Items.Add(new IntellisenseItem("P", "Drop passengers as population"));
					}
				}
			} else if((match = SxxxL.Match(command.Command)).Success) {
				Fleet xxx = GameStore.Current.Fleets.find(match.Groups["xxx"].Value);
				if(xxx != null && xxx.isCurrent()) {
					// Loading reads the attributes of the world the fleet is at, not the fleet's
					// own attributes.
					Attribute bulk = (Attribute)xxx.World.Attributes["Bulk"];
					if(bulk != null) {
						choicesListBox.Items.Add(new IntellisenseItem(bulk.Value, "Load bulk materials"));
					}
					Attribute dunamium = (Attribute)xxx.World.Attributes["Dunamium"];
					if(dunamium != null) {
						choicesListBox.Items.Add(new IntellisenseItem(dunamium.Value, "Load dunamium"));
					}
					Attribute population = (Attribute)xxx.World.Attributes["Population"];
					if(population != null) {
						choicesListBox.Items.Add(new IntellisenseItem(population.Value, "Load population as passengers"));
					}
				}
			} else if((match = SxxxLnnn.Match(command.Command)).Success) {
				Fleet xxx = GameStore.Current.Fleets.find(match.Groups["xxx"].Value);
				if(xxx != null && xxx.isCurrent()) {
					Attribute bulk = (Attribute)xxx.World.Attributes["Bulk"];
					if(bulk != null) {
						choicesListBox.Items.Add(new IntellisenseItem("B", "Load bulk materials"));
					}
					Attribute dunamium = (Attribute)xxx.World.Attributes["Dunamium"];
					if(dunamium != null) {
						choicesListBox.Items.Add(new IntellisenseItem("D", "Load dunamium"));
					}
					Attribute population = (Attribute)xxx.World.Attributes["Population"];
					if(population != null) {
						choicesListBox.Items.Add(new IntellisenseItem("P", "Load population as passengers"));
					}
				}
			} else if((match = SxxxF.Match(command.Command)).Success) {
				Fleet xxx = GameStore.Current.Fleets.find(match.Groups["xxx"].Value);
				// The other fleets at the world come first. The D/P/T target letters are added
				// even when the fleet id is unknown, because they don't depend on it.
				populateFleetsAtFleetWorld(xxx);
				choicesListBox.Items.Add(new IntellisenseItem("D", "Fire at defenses"));
				choicesListBox.Items.Add(new IntellisenseItem("P", "Fire at population"));
				choicesListBox.Items.Add(new IntellisenseItem("T", "Fire at technology"));
			} else if((match = SxxxC.Match(command.Command)).Success) {
				Fleet xxx = GameStore.Current.Fleets.find(match.Groups["xxx"].Value);
				populateFleetsAtFleetWorld(xxx);
				choicesListBox.Items.Add(new IntellisenseItem("D", "Cover defenses"));
				choicesListBox.Items.Add(new IntellisenseItem("P", "Cover population"));
				choicesListBox.Items.Add(new IntellisenseItem("T", "Cover technology"));
			} else if((match = SxxxK.Match(command.Command)).Success) {
				Fleet xxx = GameStore.Current.Fleets.find(match.Groups["xxx"].Value);
				if(xxx != null && xxx.isCurrent()) {
					// Suggests the fleet's Ships value as the amount.
					choicesListBox.Items.Add(new IntellisenseItem(xxx.Ships.ToString(), "Hatch Kwillic"));
				}
			} else if((match = SxxxV.Match(command.Command)).Success) {
				Fleet xxx = GameStore.Current.Fleets.find(match.Groups["xxx"].Value);
				if(xxx != null && xxx.isCurrent()) {
					// Lists the other fleets at the fleet's world as candidates.
					populateFleetsAtFleetWorld(xxx);
				}
			} else if((match = SxxxGEquals.Match(command.Command)).Success) {
				Fleet xxx = GameStore.Current.Fleets.find(match.Groups["xxx"].Value);
				if(xxx != null && xxx.isCurrent()) {
					for(int i = 0; i < GameStore.Current.Players.Count; i++) {
						Player player = (Player)GameStore.Current.Players.GetByIndex(i);
						string tag = player.ToString();
						// Offers every player tag except "[]", "?" and the order's owner.
						if(tag != "[]" && tag != "?" && player != command.Owner) {
							choicesListBox.Items.Add(new IntellisenseItem(tag));
						}
					}
				}
			} 
		}

		private void showWorldPrompt(Order command, bool userRequested) {
			// now that we've identified the command already, start populating items depending 
			// on whether it's a full or segmented command
			choicesListBox.Sorted = false;

			Match match;
			if((match = W.Match(command.Command)).Success) {
				for(int i = 0; i < GameStore.Current.Worlds.Count; i++) {
					World world = (World) GameStore.Current.Worlds.GetByIndex(i);
					// Lists the owner's current worlds, showing each world's id with format(false,
					// true).
					if(world.isCurrent() && world.owner() == command.Owner) {
						choicesListBox.Items.Add(new IntellisenseItem(world.Id.ToString(), world.format(false, true)));
					}
				}
			} else if((match = Waaa.Match(command.Command)).Success) {
				// The fixed world-order menu is added without checking whether the world exists.
				choicesListBox.Sorted = true;
				World aaa = GameStore.Current.Worlds.find(match.Groups["aaa"].Value);
				choicesListBox.Items.Add(new IntellisenseItem("T","Transmit Energy"));
				choicesListBox.Items.Add(new IntellisenseItem("B","Build"));
				choicesListBox.Items.Add(new IntellisenseItem("K","Hatch Kwillic"));
				choicesListBox.Items.Add(new IntellisenseItem("S","Scan World"));
				choicesListBox.Items.Add(new IntellisenseItem("Z","Do not transmit unused energy to defense"));
				choicesListBox.Items.Add(new IntellisenseItem("X","Strip-mine world"));
				choicesListBox.Items.Add(new IntellisenseItem("R","Mind-controlled rebellion"));
				choicesListBox.Items.Add(new IntellisenseItem("G=", "Gift world"));
			} else if((match = WaaaT.Match(command.Command)).Success) {
				World aaa = GameStore.Current.Worlds.find(match.Groups["aaa"].Value);
				if(aaa != null && aaa.isCurrent()) {
					Attribute resources = (Attribute)aaa.Attributes["Resources"];
					// The amount suggested is the world's Resources value, or "0" when the
					// attribute is absent.
					string value = resources == null ? "0" : resources.Value;
					choicesListBox.Items.Add(new IntellisenseItem(value, "Amount of engery to transmit"));
				}
			} else if((match = WaaaTnnn.Match(command.Command)).Success) {
				World aaa = GameStore.Current.Worlds.find(match.Groups["aaa"].Value);
				if(aaa != null && aaa.isCurrent()) {
					choicesListBox.Items.Add(new IntellisenseItem("D","Transmit energy to defenses"));
					// Ship as a target is offered only when some fleet is at the world.
					if(aaa.Fleets.Count > 0) {
						choicesListBox.Items.Add(new IntellisenseItem("S","Transmit energy to ship"));
					}
				}
			} else if((match = WaaaTnnnS.Match(command.Command)).Success) {
				World aaa = GameStore.Current.Worlds.find(match.Groups["aaa"].Value);
				// list the fleets at the relevant world
				populateFleetsAtWorld(aaa);
			// world build, with extra ship classes for Kavor players
			} else if((match = WaaaB.Match(command.Command)).Success) {
				World aaa = GameStore.Current.Worlds.find(match.Groups["aaa"].Value);
				if(aaa != null && aaa.isCurrent()) {
					// Class 1 is offered for any current world, whoever the owner is.
					choicesListBox.Items.Add(new IntellisenseItem("1","Build a Class 1 (Standard) ship"));
					// Classes 2 and 3 appear only for "Fleer Kavor" owners.
					if(command.Owner != null && command.Owner.Type == "Fleer Kavor") {
						choicesListBox.Items.Add(new IntellisenseItem("2","Build a Class 2 (Explorer)"));
						choicesListBox.Items.Add(new IntellisenseItem("3","Build a Class 3 (Battlecruiser)"));
					}
				}
			} else if((match = WaaaBnnn.Match(command.Command)).Success) {
				World aaa = GameStore.Current.Worlds.find(match.Groups["aaa"].Value);
				// The "=" suffix, and the player list that follows it, are offered only to an
				// owner whose Type is "Fleer Kavor".
				if(aaa != null && aaa.isCurrent() && command.Owner != null && command.Owner.Type == "Fleer Kavor") {
					choicesListBox.Items.Add(new IntellisenseItem("=","Build ship for player"));
				}
			} else if((match = WaaaBnnnEquals.Match(command.Command)).Success) {
				World aaa = GameStore.Current.Worlds.find(match.Groups["aaa"].Value);
				if(aaa != null && aaa.isCurrent() && command.Owner != null && command.Owner.Type == "Fleer Kavor") {
					for(int i = 0; i < GameStore.Current.Players.Count; i++) {
						Player player = (Player)GameStore.Current.Players.GetByIndex(i);
						string tag = player.ToString();
						if(tag != "[]" && tag != "?" && player != command.Owner) {
							choicesListBox.Items.Add(new IntellisenseItem(tag));
						}
					}
				}
			} else if((match = WaaaK.Match(command.Command)).Success) {
				World aaa = GameStore.Current.Worlds.find(match.Groups["aaa"].Value);
				if(aaa != null && aaa.isCurrent()) {
					Attribute resources = (Attribute)aaa.Attributes["Resources"];
					string value = resources == null ? "0" : resources.Value;
					choicesListBox.Items.Add(new IntellisenseItem(value, "Amount of engery to hatch Kwillic"));
				}
			} else if((match = WaaaS.Match(command.Command)).Success) {
				World aaa = GameStore.Current.Worlds.find(match.Groups["aaa"].Value);
				populateConnections(aaa);
			} else if((match = WaaaGEquals.Match(command.Command)).Success) {
				World aaa = GameStore.Current.Worlds.find(match.Groups["aaa"].Value);
				if(aaa != null && aaa.isCurrent() && command.Owner != null) {
					// no brackets, list the names of the players encountered
					foreach(Player player in command.Owner.Encountered.Values) {
						// This reads the owner's Encountered map and lists plain names, unlike the
						// other player lists, which use bracketed tags from the player store.
						choicesListBox.Items.Add(new IntellisenseItem(player.Name));
					}
				}
			}
		}
	
		// final prompt, lists only what pertains to defenses
		private void showDefensePrompt(Order command, bool userRequested) {
			// now that we've identified the command already, start populating items depending 
			// on whether it's a full or segmented command
			choicesListBox.Sorted = false;

			Match match;
			// Only worlds that are current, owned by the order's owner, and carry a Defense
			// attribute are offered.
			if((match = D.Match(command.Command)).Success) {
				for(int i = 0; i < GameStore.Current.Worlds.Count; i++) {
					World world = (World) GameStore.Current.Worlds.GetByIndex(i);
				    if(world.isCurrent() && world.owner() == command.Owner) {
						Attribute defense = (Attribute)world.Attributes["Defense"];
						if(defense != null) {
							bool kavor = world.owner().Type == "Fleer Kavor";
							choicesListBox.Items.Add(new IntellisenseItem(world.Id.ToString(), world.format(false, true)));
						}
					}
				}
			} else if((match = Daaa.Match(command.Command)).Success) {
				// The regex guarantees one to three digits, so Convert.ToInt32 receives a valid
				// value from 0 to 999. The defense branches look the world up by integer, where
				// the other builders pass the id string.
				World aaa = GameStore.Current.Worlds.find(Convert.ToInt32(match.Groups["aaa"].Value));
				if(aaa != null && aaa.isCurrent() && aaa.owner() == command.Owner) {
					Attribute defense = (Attribute)aaa.Attributes["Defense"];
					if(defense != null) {
						// Transmit is offered when Defense exceeds the threshold, or when fleets
						// are present. The threshold is 8 for a "Fleer Kavor" owner and 9
						// otherwise. For example, another owner with Defense "10" gets T even with
						// no fleets, while Defense "9" and no fleets gets none.
						int maxdef = aaa.owner().Type=="Fleer Kavor" ? 8 : 9;
						if(Convert.ToInt32(defense.Value) > maxdef || aaa.Fleets.Count > 0) {
							choicesListBox.Items.Add(new IntellisenseItem("T","Transmit energy"));
						}
					}
					choicesListBox.Items.Add(new IntellisenseItem("S","Scan world bbb"));
					// Offers Neutral while the Neutral attribute is absent, and Active once it is
					// present.
					Attribute neutral = (Attribute)aaa.Attributes["Neutral"];
					if(neutral == null) {
						choicesListBox.Items.Add(new IntellisenseItem("N","Declare defenses neutral"));
					} else {
						choicesListBox.Items.Add(new IntellisenseItem("A","Declare defenses active"));
					}
					if(aaa.Fleets.Count > 0) {
						choicesListBox.Items.Add(new IntellisenseItem("C","Defenses cover ship yyy"));
						choicesListBox.Items.Add(new IntellisenseItem("F","Defenses fire"));
					}
				}
			} else if((match = DaaaC.Match(command.Command)).Success) {
				World aaa = GameStore.Current.Worlds.find(Convert.ToInt32(match.Groups["aaa"].Value));
				if(aaa != null && aaa.isCurrent() && aaa.owner() == command.Owner) {
					Attribute defense = (Attribute)aaa.Attributes["Defense"];
					if(defense != null) {
						// Lists every fleet at the world, of any owner, as a cover target.
						for(int i=0; i < aaa.Fleets.Count; i++) {
							Fleet fleet = (Fleet) aaa.Fleets.GetByIndex(i);
							choicesListBox.Items.Add(new IntellisenseItem(fleet.Id.ToString(),fleet.format()));
						}
					}
				}
			} else if((match = DaaaF.Match(command.Command)).Success) {
				World aaa = GameStore.Current.Worlds.find(Convert.ToInt32(match.Groups["aaa"].Value));
				if(aaa != null && aaa.isCurrent() && aaa.owner() == command.Owner) {
					Attribute defense = (Attribute)aaa.Attributes["Defense"];
					if(defense != null) {
						// "M" is always the first fire target, followed by each fleet at the
						// world.
						choicesListBox.Items.Add(new IntellisenseItem("M","Fire at Menteron-controlled population"));
						for(int i=0; i < aaa.Fleets.Count; i++) {
							Fleet fleet = (Fleet) aaa.Fleets.GetByIndex(i);
							choicesListBox.Items.Add(new IntellisenseItem(fleet.Id.ToString(),fleet.format()));
						}
					}
				}
			} else if((match = DaaaS.Match(command.Command)).Success) {
				World aaa = GameStore.Current.Worlds.find(Convert.ToInt32(match.Groups["aaa"].Value));
				if(aaa != null && aaa.isCurrent() && aaa.owner() == command.Owner) {
					Attribute defense = (Attribute)aaa.Attributes["Defense"];
					if(defense != null) {
						populateConnections(aaa);
					}
				}
			} else if((match = DaaaT.Match(command.Command)).Success) {
				World aaa = GameStore.Current.Worlds.find(Convert.ToInt32(match.Groups["aaa"].Value));
				if(aaa != null && aaa.isCurrent() && aaa.owner() == command.Owner) {
					Attribute defense = (Attribute)aaa.Attributes["Defense"];
					if(defense != null) {
						int maxdef = aaa.owner().Type=="Fleer Kavor" ? 8 : 9;
						// Technology is offered above the same owner-type threshold used for T.
						// The ship option suggests the full Defense value as the amount.
						if(Convert.ToInt32(defense.Value) > maxdef) {
							choicesListBox.Items.Add(new IntellisenseItem("T","Transmit defense energy to technology"));
						}
						if(aaa.Fleets.Count > 0) {
							choicesListBox.Items.Add(new IntellisenseItem(defense.Value,"Transmit defense energy to ship"));
						}
					}
				}
			}  else if((match = DaaaTnnn.Match(command.Command)).Success) {
				// Offered without looking up the world.
				choicesListBox.Items.Add(new IntellisenseItem("S","Transmit defense energy to ship"));
			} else if((match = DaaaTnnnS.Match(command.Command)).Success) {
				World aaa = GameStore.Current.Worlds.find(Convert.ToInt32(match.Groups["aaa"].Value));
				if(aaa != null && aaa.isCurrent() && aaa.owner() == command.Owner) {
					populateFleetsAtWorld(aaa);
				}
			}	
		}
			
		// first part of prompt decoding, builds initial menu if it's a blank line
		private void showPrompt(bool userRequested) {
			// The list is cleared and sorting turned on before dispatch. The builders for S, D, W
			// and A turn sorting back off, and some of their branches turn it on again.
			Order command = parseOrder();
			choicesListBox.Items.Clear();
			choicesListBox.Sorted = true;

			// An empty token at a line start offers player tags already wrapped as "[tag] ". The
			// state passed to showIntellisense becomes PlayerTag for this case only.
			if(command.Command == "" && command.BeginningOfLine) {
				for(int i=0; i < GameStore.Current.Players.Count; i++) {
					string tag = GameStore.Current.Players.GetByIndex(i).ToString();
					if(tag != "[]" && tag != "?") {
						choicesListBox.Items.Add(new IntellisenseItem("[" + tag + "] "));
					}
				}
			} else if(command.Command == "") {
				// An empty token after a space, tab or ] offers the top-level order letters.
				choicesListBox.Items.Add(new IntellisenseItem("S", "Ship"));
				choicesListBox.Items.Add(new IntellisenseItem("D", "Defenses"));
				choicesListBox.Items.Add(new IntellisenseItem("W", "World"));
				choicesListBox.Items.Add(new IntellisenseItem("A=", "Declare Ally"));
				choicesListBox.Items.Add(new IntellisenseItem("X=", "Declare Non-Ally"));
				choicesListBox.Items.Add(new IntellisenseItem("L=", "Declare Loader"));
				choicesListBox.Items.Add(new IntellisenseItem("U=", "Declare Non-Loader"));
				choicesListBox.Items.Add(new IntellisenseItem("V=", "Declare Vendetta"));
				choicesListBox.Items.Add(new IntellisenseItem("A", "Artifact"));
			} else if(command.Command.StartsWith("S")) {
				showShipPrompt(command, userRequested);
			} else if(command.Command.StartsWith("D")) {
				showDefensePrompt(command, userRequested);
			} else if(command.Command.StartsWith("W")) {
				showWorldPrompt(command, userRequested);
			} else if(Aequals.Match(command.Command).Success) {
				for(int i=0; i < GameStore.Current.Players.Count; i++) {
					Player player = (Player) GameStore.Current.Players.GetByIndex(i);
					string tag = player.ToString();
					// "A=" offers players not yet in the owner's Allies map, keyed by tag. "X="
					// below is the inverse and offers only current allies. L= and U= pair the same
					// way over Loaders.
					if(tag != "[]" && tag != "?" && player != command.Owner && command.Owner != null && command.Owner.Allies[tag] == null) {
						choicesListBox.Items.Add(new IntellisenseItem(tag));
					}
				}
			} else if(Lequals.Match(command.Command).Success) {
				for(int i=0; i < GameStore.Current.Players.Count; i++) {
					Player player = (Player) GameStore.Current.Players.GetByIndex(i);
					string tag = player.ToString();
					if(tag != "[]" && tag != "?" && player != command.Owner && command.Owner != null && command.Owner.Loaders[tag] == null) {
						choicesListBox.Items.Add(new IntellisenseItem(tag));
					}
				}
			} else if(Xequals.Match(command.Command).Success) {
				for(int i=0; i < GameStore.Current.Players.Count; i++) {
					Player player = (Player) GameStore.Current.Players.GetByIndex(i);
					string tag = player.ToString();
					if(tag != "[]" && tag != "?" && player != command.Owner && command.Owner != null && command.Owner.Allies[tag] != null) {
						choicesListBox.Items.Add(new IntellisenseItem(tag));
					}
				}
			} else if(Uequals.Match(command.Command).Success) {
				for(int i=0; i < GameStore.Current.Players.Count; i++) {
					Player player = (Player) GameStore.Current.Players.GetByIndex(i);
					string tag = player.ToString();
					if(tag != "[]" && tag != "?" && player != command.Owner && command.Owner != null && command.Owner.Loaders[tag] != null) {
						choicesListBox.Items.Add(new IntellisenseItem(tag));
					}
				}
			} else if(Vequals.Match(command.Command).Success) {
				for(int i=0; i < GameStore.Current.Players.Count; i++) {
					Player player = (Player) GameStore.Current.Players.GetByIndex(i);
					string tag = player.ToString();
					// "V=" offers players with no entry in the owner's Vendetta map.
					if(tag != "[]" && tag != "?" && player != command.Owner && command.Owner != null && command.Owner.Vendetta[tag] == null) {
						choicesListBox.Items.Add(new IntellisenseItem(tag));
					}
				}
			} else if(command.Command.StartsWith("A")) {
				showArtPrompt(command, userRequested);
			}
			// The insertion start is the cursor at prompt time, not the token start. For example,
			// after "S12" the list opens with start 3. Typing "FD" moves the cursor to 5, and
			// accepting replaces the range from 3 to 5 with the chosen item.
			showIntellisense(command.Command == "" && command.BeginningOfLine ? IntellisenseState.PlayerTag : IntellisenseState.InitialOrder, _editor.SelectionStart, userRequested);
		}	

		private void populateConnections(Fleet rootFleet) {
			// Delegates to the fleet's world. That world's own isCurrent check decides whether
			// anything is listed.
			if(rootFleet != null) {
				populateConnections(rootFleet.World);
			}
		}

		private void populateConnections(World rootWorld) {
			// don't do anything of rootWorld is null
			if(rootWorld != null && rootWorld.isCurrent()) {
				// Connection children of the aaa world are each listed after
				for(int j=0; j < rootWorld.Connections.Count; j++) {
					Connection connection = (Connection) rootWorld.Connections.GetByIndex(j);
					World child = connection.World;
					// Each connection adds the connected world's id, with its description
					// formatted by format(false, true).
					choicesListBox.Items.Add(new IntellisenseItem(child.Id.ToString(), child.format(false, true)));
				}
			}
		}

		// this should always be populated off a fleet, even if it only has one ship
		private void populateFleetsAtFleetWorld(Fleet rootFleet) {
			// A missing or non-current fleet adds nothing. Otherwise the fleet is excluded from
			// its own world's list.
			if(rootFleet != null && rootFleet.isCurrent()) {
				populateFleetsAtWorld(rootFleet.World, rootFleet);
			}
		}

		private void populateFleetsAtWorld(World rootWorld) {
			populateFleetsAtWorld(rootWorld, null);
		}

		/// <summary>
		/// A null rootFleet excludes nothing, so every fleet at the world is listed.
		/// </summary>
		private void populateFleetsAtWorld(World rootWorld, Fleet rootFleet) {
			if(rootWorld != null && rootWorld.isCurrent()) {
				for(int j=0; j < rootWorld.Fleets.Count; j++) {
					Fleet fleet = (Fleet) rootWorld.Fleets.GetByIndex(j);
					if(fleet != rootFleet) {
						choicesListBox.Items.Add(new IntellisenseItem(fleet.Id.ToString(),fleet.format()));
					}
				}
			}
		}

		private void editor_KeyPress(object sender, KeyPressEventArgs e) {
			char c = e.KeyChar;
			// '/' is swallowed. Instead, the token at the cursor is passed to the main form's
			// findOnMap.
			if(c == '/') {
				Order command = parseOrder();
				GarroVex.Form.findOnMap(command.Command);
				e.Handled = true;
			}

			// let players type ? or [ to get the pop up tools
			if(((c == '?' && !_myEditor.inComment(_editor.SelectionStart)) ||
				(c == '[' && (_editor.SelectionStart == 0 || _editor.Text[_editor.SelectionStart-1] == '\n')))) {
				// '?' opens the list unless the cursor sits inside a comment. '[' opens it only at
				// the start of a line or document. Either key is marked handled, so the character
				// itself is never inserted; the tag rows already carry their own brackets. A
				// visible list is hidden first so it is rebuilt for the new cursor position.
				if(Visible) {
					hideIntellisense();
					showPrompt(true);
				} else {
					showPrompt(true);
				}
				// Keeps this key's own KeyUp from closing the list, even though the cursor equals
				// _intellisenseStart.
				_intellisensePrompt = true;
				e.Handled = true;
			}
		}
		
		private void editor_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
			// Shift is ignored so that holding it to type '?' doesn't disturb the list.
			if(e.KeyCode == Keys.ShiftKey || e.KeyCode == Keys.Shift) {
				return;
			}

			Keys key = e.KeyCode;
			if(Visible) {
				switch(key) {
					case Keys.Down:
					{
						// Down from no selection picks the first row and stops at the last. Up
						// from no selection does nothing and stops at the first row. Both set the
						// flag so editor_KeyUp keeps the list open.
						if(choicesListBox.SelectedIndex == -1) {
							choicesListBox.SelectedIndex = 0;
						} else if(choicesListBox.SelectedIndex < choicesListBox.Items.Count-1) {
							choicesListBox.SelectedIndex++;
						}
						e.Handled = true;
						_intellisensePrompt = true;
						break;
					}
					case Keys.Up:
					{
						if(choicesListBox.SelectedIndex != -1 && choicesListBox.SelectedIndex > 0) {
							choicesListBox.SelectedIndex--;
						}
						e.Handled = true;
						_intellisensePrompt = true;
						break;
					}
					case Keys.Escape:
					{
						hideIntellisense();
						e.Handled = true;
						break;
					}
					case Keys.Tab:
					case Keys.Return:
					case Keys.Right:
					{
						// SuppressKeyPress also marks the key handled, so no tab or newline is
						// inserted and the cursor does not move. If no row is selected,
						// listItemSelected still closes the list, and the key is swallowed.
						e.SuppressKeyPress = true;
						listItemSelected();
						break;
					}
					default:
					{
						break;
					}
				}
			}
		}

		// inserts the selected item into the editor and prompts for what follows
		private void listItemSelected() {
			// Hides the list before inserting. Replaces the text typed since _intellisenseStart
			// with the part of the chosen row before the tab. Then prompts again for what comes
			// next.
			hideIntellisense();
			if(choicesListBox.SelectedIndex != -1) {
				// Length of the filter text typed after the list opened. That text is overwritten,
				// so the inserted item replaces it rather than following it.
				int length = _editor.SelectionStart - _intellisenseStart;
				_editor.SelectionStart = _intellisenseStart;
				_editor.SelectionLength = length;
				string insertString = choicesListBox.SelectedItem.ToString();
				int colIndex = insertString.IndexOf("\t");
				if(colIndex != -1) {
					insertString = insertString.Substring(0, colIndex);
				}
				_editor.SelectedText = insertString;
				// The follow-up prompt is not user-requested, so an empty follow-up closes
				// silently. The flag stops the accepting key's KeyUp from closing the new list,
				// whose start equals the cursor.
				showPrompt(false);
				_intellisensePrompt = true;
			}
		}
		
		private void editor_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e) {
			if(e.KeyCode == Keys.ShiftKey || e.KeyCode == Keys.Shift) {
				return;
			}

			if(Visible) {
				// Closes when the cursor moves before the insertion start, or when it sits exactly
				// at the start with no fresh prompt, for example after backspacing over all the
				// filter text.
				if(_editor.SelectionStart < _intellisenseStart || (!_intellisensePrompt && _editor.SelectionStart == _intellisenseStart)) {
					hideIntellisense();
				} else {
					// For letter and digit-row keys, the key code equals the upper-case character
					// or the digit character, so this cast gives the typed character.
					char c = (char)e.KeyValue;
					// In a player-tag list, typing the closing bracket ends the tag and closes the
					// list.
					if(e.KeyCode == Keys.OemCloseBrackets && _intellisenseState == IntellisenseState.PlayerTag) {
						hideIntellisense();
					} else if(c >= 'a' && c <= 'z' || c >= 'A' && c <= 'Z' || (e.KeyCode==Keys.Oemplus && !e.Shift) || (c>= '0' && c <='9')) {
						// figure out string so far to set SelectedIndex
						string soFar = "";
						if(_intellisenseStart != -1) {
							int typedLength = _editor.SelectionStart - _intellisenseStart;
							if(typedLength > 0) {
								soFar = _editor.Text.Substring(_intellisenseStart, typedLength);
							}
						}

						// look for the first match in the ListBox of stuff soFar, if there isn't one
						// selection goes empty, otherwise, select the matching string
						// WARNING: All ListBox items can't have [...]'s in them for this to work!
						bool matchFound = false;
						for(int i = 0; i < choicesListBox.Items.Count; i++) {
							// Brackets are stripped and both sides upper-cased, so "bo" matches
							// the row "[Bob] \t". Because the list is usually sorted, the first
							// match in display order wins. An empty filter selects row 0.
							string addition = choicesListBox.Items[i].ToString().Replace("[", "").Replace("]", "");
							if(addition.ToUpper().StartsWith(soFar.ToUpper())) {
								choicesListBox.SelectedIndex = i;
								matchFound = true;
								break;
							}
						}
						if(!matchFound) {
							choicesListBox.SelectedIndex = -1;
						}
					}
				}
			}
			// Cleared on every KeyUp except Shift, so the protection the flag gives lasts for one
			// key only.
			_intellisensePrompt = false;
		}
	
		/// <summary>
		/// Builds the list box as the form's only child and wires its events. Creates hideTimer in
		/// the components container, leaving its interval at the default. The form is borderless,
		/// kept out of the taskbar, and placed manually, because showIntellisense sets its
		/// position.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.choicesListBox = new System.Windows.Forms.ListBox();
			this.hideTimer = new System.Windows.Forms.Timer(components);
			this.SuspendLayout();
			// 
			// choicesListBox
			// 
			this.choicesListBox.Font = new System.Drawing.Font("Courier New", 9F);
			this.choicesListBox.ItemHeight = 15;
			this.choicesListBox.HorizontalScrollbar = true;
			this.choicesListBox.Name = "choicesListBox";
			this.choicesListBox.Size = new System.Drawing.Size(224, 139);
			this.choicesListBox.TabIndex = 0;
			this.choicesListBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.choicesListBox_KeyDown);
			this.choicesListBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.choicesListBox_KeyPress);
			this.choicesListBox.DoubleClick += new System.EventHandler(this.choicesListBox_DoubleClick);
			this.choicesListBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.choicesListBox_MouseUp);
			this.choicesListBox.Enter += new System.EventHandler(this.choicesListBox_Enter);
			// 
			// hideTimer
			// 
			this.hideTimer.Tick += new System.EventHandler(this.hideTimer_Tick);
			// 
			// IntellisenseForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(224, 132);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
			 this.choicesListBox});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "IntellisenseForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "IntellisenseForm";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.IntellisenseForm_Load);
			this.Activated += new System.EventHandler(this.IntellisenseForm_Activated);
			this.Enter += new System.EventHandler(this.IntellisenseForm_Enter);
			this.Deactivate += new System.EventHandler(this.IntellisenseForm_Deactivate);
			this.ResumeLayout(false);
		
		}

		private void editor_MouseDown(object sender, MouseEventArgs e) {
			// A click moves the cursor away from the recorded start, so the list closes rather
			// than insert at a stale offset.
			if(Visible) {
				hideIntellisense();
			}
		}

		private void editor_Leave(object sender, EventArgs e) {
			// Closes the list when the editor loses focus, for example when tabbing to another
			// control.
			if(Visible) {
				hideIntellisense();
			}
		}

		private void GarroVex_Deactivate(object sender, EventArgs e) {
			// Only starts the timer; the timer's tick decides whether to hide.
			hideTimer.Start();
		}

		private void choicesListBox_Enter(object sender, EventArgs e) {
		}

		private void IntellisenseForm_Activated(object sender, EventArgs e) {
		}

		private void IntellisenseForm_Enter(object sender, EventArgs e) {
		}

		private void IntellisenseForm_Deactivate(object sender, EventArgs e) {
		}

		private void hideTimer_Tick(object sender, EventArgs e) {
			// Stops the timer so the check runs once per deactivation. The list is hidden only if
			// neither the popup nor the editor ended up with focus.
			hideTimer.Stop();
			if(!ContainsFocus && !_editor.Focused) {
				hideIntellisense();
			}
		}

		private void choicesListBox_MouseUp(object sender, MouseEventArgs e) {
			// After a click selects a row, focus returns to the editor. The selection remains, so
			// Tab or Return in the editor accepts it.
			_editor.Focus();
		}

		private void choicesListBox_DoubleClick(object sender, EventArgs e) {
			// Double-clicking accepts the row under the selection, just as Tab or Return does.
			listItemSelected();
		}

		private void choicesListBox_KeyDown(object sender, KeyEventArgs e) {
			// Keys pressed while the list has focus send focus back to the editor. Escape is only
			// marked handled here.
			_editor.Focus();
			if(e.KeyCode == Keys.Escape) {
				e.Handled = true;
			}
		}

		private void IntellisenseForm_Load(object sender, EventArgs e) {
			// Hides the form as soon as its Load event fires.
			Hide();
		}
	}
}
