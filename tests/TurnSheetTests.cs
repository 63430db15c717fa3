/*
 * Each test copies the game data, may edit or delete sheet files, then selects a game folder and
 * turn and runs turn-sheet processing through the main form. After that it checks the GameStore
 * that processing builds: worlds, fleets, artifacts, players and their links. Edits must come
 * before SelectGame and ProcessTurn so that processing reads the changed files. Where a test wraps
 * processing in ModalAnswer, it checks the messages recorded in Shown, which must be empty unless
 * an error dialog is expected.
 */
using System.IO;
using System.Linq;
using Xunit;
using GarroVex;
using MainForm = GarroVex.GarroVex;

namespace StarConTests
{
	public class TurnSheetTests
	{
		[Fact]
		public void XmlSheetBuildsTheStore()
		{
			MainForm form = TestSupport.NewMainForm();
			string folder = TestSupport.CopyGameData();
			// With Al's turn 1 text sheet gone, processing only warns and still builds a valid
			// store from the remaining sheet, as the next two asserts check.
			File.Delete(folder + "Al.T1");
			TestSupport.SelectGame(folder, 1);
			ProcessTurnSheetProgressDialog progress = TestSupport.ProcessTurn(form);
			GameStore store = form.GameStore;

			Assert.True(GameStore.GameStoreValid);
			Assert.Contains("*Warning: Al turnsheet not found for turn 1", progress.detailsListBox.Items.Cast<string>());
			World world1 = store.Worlds.find(1);
			Assert.Equal("Bob", world1.owner().Name);
			// Connection keys are longs, so the expected array holds 2L and 3L, and it checks
			// their order as well as their values.
			Assert.Equal(new object[] { 2L, 3L }, new System.Collections.ArrayList(world1.Connections.Keys).ToArray());
			Assert.Equal("Resources[4/2]", ((Attribute)world1.Attributes["Resources"]).format());
			Assert.Equal("6", ((Attribute)store.Worlds.find(3).Attributes["Population"]).Value);
			Fleet fleet = store.Fleets.find(1);
			Assert.Same(world1, fleet.World);
			Assert.Equal(10, fleet.Ships);
			Assert.Equal("S1<Bob>[2:10]", fleet.format());
			Artifact orb = store.Artifacts.find(1);
			Assert.Equal("Orb", orb.Name);
			Assert.Same(fleet, orb.Fleet);
			Player bob = store.Players.find("Bob");
			Assert.Equal("Kwillic", bob.Type);
			Assert.Equal(1500, bob.Rating);
			Assert.True(bob.Allies.ContainsKey("Al"));
			Assert.True(world1.isCurrent());
			// The due date is taken from the turn sheets, so the year is checked as read from the
			// test data.
			Assert.Equal(2099, store.DueDate.Year);
		}

		[Fact]
		public void TextAndXmlSheetsOfTwoTurnsJoin()
		{
			MainForm form = TestSupport.LoadGame();
			GameStore store = form.GameStore;

			Assert.True(GameStore.GameStoreValid);
			// World keys are longs, and the two turns together give worlds 1 to 4 in order; the
			// next line shows find also accepts the id as a string.
			Assert.Equal(new object[] { 1L, 2L, 3L, 4L }, new System.Collections.ArrayList(store.Worlds.Keys).ToArray());
			World world1 = store.Worlds.find("1");
			Assert.Equal("Resources[5/3]", ((Attribute)world1.Attributes["Resources"]).format());
			Assert.Equal("10", ((Attribute)world1.Attributes["Population"]).Value);
			Assert.Equal("Al", store.Worlds.find(2).owner().Name);
			Assert.Equal("Bob", store.Worlds.find(4).owner().Name);
			Fleet fleet1 = store.Fleets.find(1);
			Assert.Equal(12, fleet1.Ships);
			// Dunamium is only on the turn 2 sheets, so this shows turn 2 attributes are merged
			// onto the fleet from turn 1.
			Assert.Equal("3", ((Attribute)fleet1.Attributes["Dunamium"]).Value);
			Assert.Same(fleet1, store.Artifacts.find(1).Fleet);
			Assert.Equal(5, store.Fleets.find(2).Ships);

			// Al's XML sheet gives fleet 3's hop W2-->W4 before Bob's text sheet gives W1-->W2;
			// once all sheets are read the route runs in order.
			Fleet fleet3 = store.Fleets.find(3);
			Assert.Same(store.Worlds.find(4), fleet3.World);
			Assert.Equal("S3<Bob>-->W2-->W4", fleet3.HistoricalFleetPath.format());
			Assert.True(FleetPath.isToWorld(fleet3.HistoricalFleetPath, store.Worlds.find(1), store.Worlds.find(2)));
			Assert.False(FleetPath.isToWorld(fleet3.HistoricalFleetPath, store.Worlds.find(2), store.Worlds.find(1)));
			// World 1's path list holds the hop that leaves it, formatted without the later hop to
			// W4.
			Assert.Equal("S3<Bob>-->W2", ((FleetPath)world1.FleetPaths[0]).format());

			Player bob = store.Players.find("Bob");
			Assert.Equal("Bob Smith", bob.RealName);
			Assert.NotNull(bob.Attributes["Minister"]);
			Assert.Equal("Bob", store.PrimaryPlayer.Name);
			Player al = store.Players.find("Al");
			Assert.Equal("Trader", al.Notes);
			Assert.Equal(2, al.ScoringDetails.Count);
			Assert.Equal("Hello Al", ((Communication)al.Communications[0]).Content);
		}

		[Fact]
		public void SeparatorAfterALastWorldWithoutShipsEndsTheWorld()
		{
			// Al's turn 1 text sheet ends with "World 4 <> [2]" and then the separator.
			MainForm form = TestSupport.NewMainForm();
			TestSupport.SelectGame(TestSupport.CopyGameData(), 1);
			TestSupport.ProcessTurn(form);
			// If the world had not ended at the separator, lines after it would have been read as
			// its attributes, so the count would not be zero.
			Assert.Equal(0, form.GameStore.Worlds.find(4).Attributes.Count);
		}

		[Fact]
		public void TextSheetsKeepEveryHeaderPlayerAndTheSheetOwnersEncounters()
		{
			// Al's header lists Cy too; Bob's sheets have no header and end in the players list,
			// on turn 2 after a blank line.
			MainForm form = TestSupport.NewMainForm();
			string folder = TestSupport.CopyGameData();
			// This adds a Cy line to the header just before the separator, so the header lists a
			// player Al has not met.
			File.WriteAllText(folder + "Al.T1", File.ReadAllText(folder + "Al.T1").Replace("Private\r\n===", "Private\r\n<Cy> Zorg, Private\r\nPrivate\r\n==="));
			File.Delete(folder + "Bob_T1.xml");
			string bob = "STARCON G42, TURN {0}\r\n======================================\r\nWorld 1 <Bob> [2,3]\r\n     S3<Bob>-->W2\r\nPlayers you can see this turn: Al\r\n";
			File.WriteAllText(folder + "Bob_T1.TXT", string.Format(bob, 1));
			// Bob's turn 2 sheet has a blank line after the players list, which must still be read
			// as the list.
			File.WriteAllText(folder + "Bob_T2.TXT", string.Format(bob, 2) + "\r\n");
			TestSupport.SelectGame(folder, 2);
			using (ModalAnswer answer = new ModalAnswer(null))
			{
				TestSupport.ProcessTurn(form);
				// Shown is empty, so neither text sheet led to a dialog.
				Assert.Empty(answer.Shown);
			}
			PlayerList players = form.GameStore.Players;
			Assert.Equal("Zorg", players.find("Cy").Type);
			// Only the players list of Bob's own sheet counts as encounters, so the header players
			// in Al's sheet, Cy included, do not.
			Assert.Equal(new object[] { "Al" }, new System.Collections.ArrayList(players.find("Bob").Encountered.Keys).ToArray());
			Assert.Empty(players.find("Al").Encountered);
		}

		[Fact]
		public void MessageKeepsItsTextAroundAnEmbeddedPlayer()
		{
			MainForm form = TestSupport.NewMainForm();
			string folder = TestSupport.CopyGameData();
			// The embedded player element is dropped and the text on both sides of it is kept,
			// which gives "Hello " plus "and bye".
			File.WriteAllText(folder + "Al_T2.xml", File.ReadAllText(folder + "Al_T2.xml").Replace("Hello Al", "Hello <PLAYER><NAME>Cy</NAME></PLAYER>and bye"));
			TestSupport.SelectGame(folder, 2);
			TestSupport.ProcessTurn(form);
			Assert.Equal("Hello and bye", ((Communication)form.GameStore.Players.find("Al").Communications[0]).Content);
		}

		[Fact]
		public void SheetOfAnotherGameEndsInItsError()
		{
			MainForm form = TestSupport.NewMainForm();
			string folder = TestSupport.CopyGameData();
			// The changed game id makes Bob's sheet belong to another game.
			File.WriteAllText(folder + "Bob_T1.xml", File.ReadAllText(folder + "Bob_T1.xml").Replace("G42", "G43"));
			TestSupport.SelectGame(folder, 1);
			ProcessTurnSheetProgressDialog progress;
			using (ModalAnswer answer = new ModalAnswer(null))
			{
				progress = TestSupport.ProcessTurn(form);
				Assert.StartsWith("Error while processing file: ", answer.Shown.Single());
			}
			// The error is the last entry in the details list.
			Assert.Contains("Turnsheet is not for Game: G43", (string)progress.detailsListBox.Items[progress.detailsListBox.Items.Count - 1]);
			Assert.False(GameStore.GameStoreValid);
		}
	}
}
