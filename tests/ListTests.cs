/*
 * Drives the main form's lists through their controls and checks the ids they show. Most tests
 * load the game through TestSupport. Some first edit a copied turn sheet or XML file to change a
 * world, fleet or ally, then process the turn. Ids turns a tree view's root nodes into a string of
 * ids separated by spaces. Several assertions join lists with '|', so one comparison covers
 * worlds, fleets and artifacts. Profile.Current is shared, so a filter test puts back the settings
 * it changed in a finally block.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using GarroVex;
using MainForm = GarroVex.GarroVex;

namespace StarConTests
{
	public class ListTests
	{
		/// <summary>
		/// The ids of the root nodes a list shows, in order, e.g. "2 3 1".
		/// </summary>
		static string Ids(MainForm form, string treeView)
		{
			// Starts empty, so a space is added only between ids. A tree with no nodes gives "".
			string ids = "";
			foreach (MainForm.GenericTreeNode node in ((TreeView)TestSupport.Field(form, treeView)).Nodes)
				ids += (ids == "" ? "" : " ") + node.ModelObject.Id;
			return ids;
		}

		/// <summary>
		/// A mouse click; PerformClick does nothing on a window that is not shown.
		/// </summary>
		static void Click(Control control)
		{
			// OnClick is protected, so reflection calls it. This runs TwoStateButton's override,
			// which flips State and raises its event, even though the form is never shown.
			typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
		}

		[Fact]
		public void DirectionButtonReversesTheSortedList()
		{
			MainForm form = TestSupport.LoadGame();
			ComboBox sort = (ComboBox)TestSupport.Field(form, "fleetListSortComboBox");
			TwoStateButton direction = (TwoStateButton)TestSupport.Field(form, "fleetSortDirectionButton");

			sort.SelectedItem = "Ships";
			// Before any click the Ships order is 2 3 1.
			Assert.Equal("2 3 1", Ids(form, "fleetTreeView"));
			Click(direction);
			Assert.True(direction.State);
			Assert.Equal("\u25BC", direction.Text);
			// One click sets State to true, shows the down arrow and re-sorts the tree into the
			// exact reverse, 1 3 2.
			Assert.Equal("1 3 2", Ids(form, "fleetTreeView"));
			// A fleet without the attribute sorts first, and last once reversed; ties keep id order.
			sort.SelectedItem = "Bulk";
			// State is still true when the sort key changes, so this is the reversed Bulk order:
			// fleet 3 leads, and 1 and 2 follow in id order.
			Assert.Equal("3 1 2", Ids(form, "fleetTreeView"));

			// The next load keeps the order the buttons show.
			Click((TwoStateButton)TestSupport.Field(form, "worldSortDirectionButton"));
			// The world button has been clicked once and the fleet button stays reversed, so after
			// the reload both lists come back in descending id order.
			TestSupport.ProcessTurn(form);
			Assert.Equal("4 3 2 1", Ids(form, "worldTreeView"));
			Assert.Equal("3 2 1", Ids(form, "fleetTreeView"));
		}

		[Fact]
		public void SelectingAFleetSelectsItsWorldRouteAndOtherLists()
		{
			MainForm form = TestSupport.LoadGame();
			TreeView fleets = (TreeView)TestSupport.Field(form, "fleetTreeView");
			TreeView worlds = (TreeView)TestSupport.Field(form, "worldTreeView");
			// Reading Handle creates the native tree views, so that setting SelectedNode raises
			// AfterSelect. GC.KeepAlive only gives the read a use.
			GC.KeepAlive(fleets.Handle);
			GC.KeepAlive(worlds.Handle);
			Fleet fleet3 = form.GameStore.Fleets.find(3);
			// Selecting fleet 3's node runs the selection handlers that the three assertions below
			// check.
			foreach (MainForm.GenericTreeNode node in fleets.Nodes)
				if (node.ModelObject == fleet3) fleets.SelectedNode = node;

			// Fleet 3 is at world 4, so world 4 becomes the selected world. The map path becomes
			// the fleet's historical path, and the world tree selects the fleet's node.
			Assert.Same(form.GameStore.Worlds.find(4), World.SelectedWorld);
			Assert.Same(fleet3.HistoricalFleetPath, World.SelectedFleetPath);
			Assert.Same(fleet3, ((MainForm.GenericTreeNode)worlds.SelectedNode).ModelObject);
		}

		[Fact]
		public void SelectingAPlayerShowsItInThePanel()
		{
			MainForm form = TestSupport.LoadGame();
			TreeView players = (TreeView)TestSupport.Field(form, "playersTreeView");
			IntPtr handle = players.Handle; // as on the shown window, where selecting raises AfterSelect
			PlayerInfoPanel panel = form.PlayerPanel;

			// Nodes[1] is Al, and Nodes[2], selected later, is the Kwillic player.
			players.SelectedNode = players.Nodes[1];
			Assert.Equal("Al", panel.Player.Name);
			// One joined string checks race, real name, email, rating, score and notes in a single
			// comparison.
			Assert.Equal("Techwaar|Al Jones|al@example.org|1200|55|Trader", string.Join("|", panel.RaceTextBox.Text, panel.RealNameTextBox.Text, panel.EmailTextBox.Text, panel.RatingTextBox.Text, panel.ScoreTextBox.Text, panel.NotesTextBox.Text));
			Assert.Equal("Bob", panel.AlliesListBox.Items[0].ToString());
			Assert.Equal("Cy", panel.VendettaListBox.Items[0].ToString());
			Assert.Equal(2, panel.ScoringListView.Items.Count);
			Assert.Equal("5", panel.ScoringListView.Items[0].SubItems[1].Text);
			// The first communications tab holds the message Bob sent to Al.
			BeaconTabPage message = (BeaconTabPage)panel.CommunicationsTabControl.TabPages[0];
			Assert.Equal("Message from Bob", message.Text);
			Assert.Equal("Hello Al", message.Message.Text);

			// Al's scoring rows leave the list for Bob and come back with Al.
			players.SelectedNode = players.Nodes[2];
			Assert.Equal("Kwillic", panel.RaceTextBox.Text);
			// Adding the two counts checks that both the scoring rows and the message tabs are
			// empty for this player.
			Assert.Equal(0, panel.ScoringListView.Items.Count + panel.CommunicationsTabControl.TabPages.Count);
			players.SelectedNode = players.Nodes[1];
			Assert.Equal(2, panel.ScoringListView.Items.Count);
		}

		[Fact]
		public void FiltersLeaveWhatTheyNameAndClearRestoresAll()
		{
			// World 3 is last reported on turn 1.
			MainForm form = TestSupport.NewMainForm();
			string folder = TestSupport.CopyGameData();
			// The Replace matches the whole line, CRLF included, and removes world 3 from Bob's
			// turn-2 sheet in the copied folder. If the line endings differ, nothing is removed
			// and the first assertion fails.
			File.WriteAllText(folder + "Bob_T2.TXT", File.ReadAllText(folder + "Bob_T2.TXT").Replace("World 3 <> [1]\r\n", ""));
			TestSupport.SelectGame(folder, 2);
			TestSupport.ProcessTurn(form);
			ListBox filters = (ListBox)TestSupport.Field(form, "filterListBox");
			ListBox byOwner = (ListBox)TestSupport.Field(form, "byOwnerFiltersListBox");
			CheckBox current = (CheckBox)TestSupport.Field(form, "currentInformationCheckBox");
			try
			{
				// With current information on, world 3's turn-1 report is hidden. Turning the
				// check box off brings it back.
				Assert.Equal("1 2 4", Ids(form, "worldTreeView"));
				current.Checked = false;
				Assert.Equal("1 2 3 4", Ids(form, "worldTreeView"));
				Assert.StartsWith("World 1 <Bob>", ((TreeView)TestSupport.Field(form, "worldTreeView")).Nodes[0].Text);

				// FindStringExact finds the filter by its label. Selecting it filters the lists at
				// once.
				filters.SelectedItem = filters.Items[filters.FindStringExact("Ships with Bulk")];
				// Only world 4 and fleet 3 match, and no artifact does, hence the empty part after
				// the last '|'.
				Assert.Equal("4|3|", Ids(form, "worldTreeView") + "|" + Ids(form, "fleetTreeView") + "|" + Ids(form, "artTreeView"));
				filters.ClearSelected();

				// A by-owner filter hides all it covers until an owner is picked.
				byOwner.SetSelected(byOwner.FindStringExact("Ships"), true);
				// No owner is picked yet, so the by-owner filter leaves no world.
				Assert.Equal("", Ids(form, "worldTreeView"));
				form.ownerListBox.SelectedItem = form.GameStore.Players.find("Bob");
				// With Bob picked, the lists hold worlds 1 and 4, fleets 1 and 3, and artifact 1.
				Assert.Equal("1 4|1 3|1", Ids(form, "worldTreeView") + "|" + Ids(form, "fleetTreeView") + "|" + Ids(form, "artTreeView"));

				form.ringLimitNumericUpDown.Value = 1;
				((ComboBox)TestSupport.Field(form, "ringZeroComboBox")).SelectedItem = form.GameStore.Worlds.find(1);
				form.greaterThanRingRadioButton.Checked = true;
				// A ring limit of 1 around world 1 with greater-than, on top of Bob's filter,
				// leaves world 4 and fleet 3.
				Assert.Equal("4|3", Ids(form, "worldTreeView") + "|" + Ids(form, "fleetTreeView"));

				// The toolbar handler is private and is reached by reflection with the Clear
				// Filters button as its argument. After it, every world, fleet and artifact is
				// listed again.
				typeof(MainForm).GetMethod("mainToolBar_ButtonClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, new ToolBarButtonClickEventArgs((ToolBarButton)TestSupport.Field(form, "clearFiltersToolBarButton")) });
				Assert.Equal("1 2 3 4|1 2 3|1", Ids(form, "worldTreeView") + "|" + Ids(form, "fleetTreeView") + "|" + Ids(form, "artTreeView"));
				// The ring world and the limit survive the clear. So picking less-than filters
				// again, to world 1 and the worlds one link from it, 2 and 3.
				form.lessThanRingRadioButton.Checked = true;
				Assert.Equal("1 2 3", Ids(form, "worldTreeView"));
				// A node inside the ring starts with its ring distance, here R1 for world 2.
				Assert.StartsWith("R1-World 2", ((TreeView)TestSupport.Field(form, "worldTreeView")).Nodes[1].Text);
			}
			finally
			{
				// Put back even when an assertion fails. Otherwise later tests would start with
				// current information off and a ring world set.
				current.Checked = true;
				Profile.Current.RingWorld = 0;
			}
		}

		[Fact]
		public void FiltersNamedForWhatTheyLeaveDoSo()
		{
			// World 5 is known only as a connection, so it has no owner.
			MainForm form = TestSupport.NewMainForm();
			string folder = TestSupport.CopyGameData();
			// The Replace adds 5 to world 4's connection list on Bob's turn-2 sheet.
			File.WriteAllText(folder + "Bob_T2.TXT", File.ReadAllText(folder + "Bob_T2.TXT").Replace("World 4 <Bob> [2]", "World 4 <Bob> [2,5]"));
			TestSupport.SelectGame(folder, 2);
			TestSupport.ProcessTurn(form);
			ListBox filters = (ListBox)TestSupport.Field(form, "filterListBox");
			ListBox byOwner = (ListBox)TestSupport.Field(form, "byOwnerFiltersListBox");

			// Pairs of a filter label and the world ids it should leave. No world is
			// stripmineable, all five lack Menterons (the ownerless world 5 too), and no world
			// raises an Offense Alert.
			string[] expected = { "Stripmineable Worlds", "", "Worlds without Menterons", "1 2 3 4 5", "Offense Alert", "" };
			for (int i = 0; i < expected.Length; i += 2)
			{
				filters.SelectedItem = filters.Items[filters.FindStringExact(expected[i])];
				Assert.Equal(expected[i + 1], Ids(form, "worldTreeView"));
				// ClearSelected removes the filter before the next pair, so each label is checked
				// on its own.
				filters.ClearSelected();
			}

			// Bob's artifact is hidden when Bob is one of two owners picked.
			byOwner.SetSelected(byOwner.FindStringExact("Art not owned by"), true);
			form.ownerListBox.SetSelected(form.ownerListBox.FindStringExact("Al"), true);
			// With only Al picked, world 1 and its artifact 1 stay.
			Assert.Equal("1|1", Ids(form, "worldTreeView") + "|" + Ids(form, "artTreeView"));
			form.ownerListBox.SetSelected(form.ownerListBox.FindStringExact("Bob"), true);
			// Picking Bob as well hides both, because artifact 1 is Bob's.
			Assert.Equal("|", Ids(form, "worldTreeView") + "|" + Ids(form, "artTreeView"));
		}

		[Fact]
		public void AlertsTakeATeammateWhoIsNoAllyAsFriendAndArtFilterChecksEveryArtifact()
		{
			// Bob and Al are team Red, both modes are on (the default) and Bob lists no allies. Al's
			// fleet 6, captured from Bob, carries artifact 2 at Bob's world 1, Cy's fleet 5 is at
			// Al's world 2, and fleets of Al and Bob are at neutral world 3.
			MainForm form = TestSupport.NewMainForm();
			string folder = TestSupport.CopyGameData();
			// Removing Al from Bob's allies in the turn-1 XML leaves Al as Bob's teammate but not
			// his ally.
			File.WriteAllText(folder + "Bob_T1.xml", File.ReadAllText(folder + "Bob_T1.xml").Replace("<ALLIES><PLAYERNAME>Al</PLAYERNAME></ALLIES>", ""));
			// Adds Al's fleet 6, captured from Bob and carrying artifact 2, at world 1; adds Cy's
			// fleet 5 after the [1:5] line; and turns world 3 into a world with fleets 7 of Al and
			// 8 of Bob.
			File.WriteAllText(folder + "Bob_T2.TXT", File.ReadAllText(folder + "Bob_T2.TXT").Replace("A1:Orb\r\n", "A1:Orb\r\n        S6<Al>[1:2],Captured from <Bob>,A2:Gem\r\n")
				.Replace("[1:5]\r\n", "[1:5]\r\n        S5<Cy>[1:3]\r\n").Replace("World 3 <> [1]\r\n", "World 3 <?> [1]\r\n        S7<Al>[1:1]\r\n        S8<Bob>[1:1]\r\n"));
			TestSupport.SelectGame(folder, 2);
			// The team list, the Red member list and both modes are set before the turn is
			// processed, so the lists are built with them.
			Profile.Current.TeamList = "Red";
			Profile.Current.setValue(Profile.Current.GameRegistryKey, "Red", "Al Bob");
			Profile.Current.ByTeam = Profile.Current.ByAllies = true;
			TestSupport.ProcessTurn(form);
			ListBox filters = (ListBox)TestSupport.Field(form, "filterListBox");
			ListBox byOwner = (ListBox)TestSupport.Field(form, "byOwnerFiltersListBox");

			// Only world 2, with Cy's fleet, raises the Perimeter Alert. No world raises the
			// Offense Alert, so Al's fleets at Bob's worlds count as friendly.
			string[] expected = { "Perimeter Alert", "2", "Offense Alert", "" };
			for (int i = 0; i < expected.Length; i += 2)
			{
				filters.SelectedItem = filters.Items[filters.FindStringExact(expected[i])];
				Assert.Equal(expected[i + 1], Ids(form, "worldTreeView"));
				filters.ClearSelected();
			}

			byOwner.SetSelected(byOwner.FindStringExact("Art not owned by"), true);
			form.ownerListBox.SetSelected(form.ownerListBox.FindStringExact("Bob"), true);
			// World 1 stays although its artifact 1 is Bob's, because artifact 2 there is carried
			// by Al's fleet. Every artifact at the world is checked, not only the first.
			Assert.Equal("1|2", Ids(form, "worldTreeView") + "|" + Ids(form, "artTreeView"));
		}
	}
}
