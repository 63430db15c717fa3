/*
 * Builds a game's in-memory state (players, teams, worlds, fleets, scores) by reading each listed
 * player's turnsheet for each turn from 1 up to the current one. processTurnSheets drives the
 * work: it seeds players and teams from the profile, then for each turn and player either hands an
 * XML sheet to StarConParser or reads a text sheet line by line. getLine is the single reader of
 * text sheets: it strips quote prefixes and "<BR>", counts lines and advances the _phase state
 * machine that the process* methods poll to learn which section they are in. Those methods share
 * the current line in _inBuffer; each expects it to hold the first line of its section and leaves
 * it on the first line it did not consume. Progress, warnings and errors are reported through the
 * progress dialog.
 */
namespace GarroVex
{
	using System;
	using System.Collections;
	using System.Drawing;
	using System.IO;
	using System.Runtime;
	using System.Text.RegularExpressions;
	using System.Windows.Forms;
	
	public class GameStore

	{
		#region Constants

		public enum GameTypes { Unknown, StarWeb, StarCon };

		/// <summary>
		/// Member order matters: getLine compares phases with &lt; and &gt;=, so Start through
		/// GameOver count as before the header and Body onwards as inside or after the body.
		/// </summary>
		enum Phase { Start, QuoteStyle, Game, GameOver, Header, Body, AfterBody, 
					 Players, Scores, Signs, Messages, Orders, DueDate,  EOF}; 

		enum TurnSheetStyle { TurnIdInPrefix, TurnIdInSuffix, TurnSheetIsXml }; 
		#endregion

		#region Data Members

		public PlayerList Players;
		public SortedList TeamList;
		public FleetList Fleets;
		public WorldList Worlds;
		public ArtifactList Artifacts;
		public AttributeList.AttributeNameList AttributeNames;
		bool _gameStoreValid;

		/// <summary>
		/// Highest turn read; turnsheets are read for turns 1 to this value, and fleet history is
		/// parsed only from the sheet of this turn.
		/// </summary>
		public int CurrentTurn;

		public SortedList PrimaryPlayers;
		Player _primaryPlayer;
		public Player PrimaryPlayer
		{
			get { return _primaryPlayer;   }
			set { _primaryPlayer = value; }
		}

		public DateTime DueDate;

		public GarroVex _swap;
		private string _gameName;
		private ProcessTurnSheetProgressDialog _progressDialog;

		/// <summary>
		/// Naming scheme that last opened a text sheet; it starts as TurnIdInPrefix, the enum's
		/// first member, and openTurnSheet tries it first for the next sheet.
		/// </summary>
		private TurnSheetStyle _lastTurnSheetStyle;

		/// <summary>
		/// Reader of the text sheet being parsed; getLine reads from it and the caller closes it
		/// after each sheet.
		/// </summary>
		private StreamReader _inStream;
		/// <summary>
		/// Current line shared by all parsing methods; null once the stream is exhausted.
		/// </summary>
		private string _inBuffer;

		private Player _turnsheetPrimaryPlayer;
		private ArrayList _turnsheetPrimaryPlayers;

		/// <summary>
		/// Lines read from the current text sheet, reset by openTurnSheet and shown in error
		/// reports.
		/// </summary>
		private int _lineCount;
		public bool ProcessGameTurnsDone;
		public bool GameOver;
		/// <summary>
		/// Set by the constructor, so the static GameStoreValid property always refers to the most
		/// recently constructed store.
		/// </summary>
		public static GameStore Current;
		#endregion

		#region Properties

		public static bool GameStoreValid
		{
			get
			{
				return Current != null && Current._gameStoreValid;
			}
			set
			{
				if (Current != null)
				{ Current._gameStoreValid = value; }
			}
		}

		public Player TurnSheetPrimaryPlayer
		{
			get { return _turnsheetPrimaryPlayer; }
			set { _turnsheetPrimaryPlayer = value; }
		}

		public ArrayList TurnSheetPrimaryPlayers
		{
			get { return _turnsheetPrimaryPlayers; }
		}
		#endregion


		public GameStore(GarroVex swap, int currentTurn, string gameName, ProcessTurnSheetProgressDialog progressDialog)
		{

			// Registering here makes GameStoreValid refer to this instance from now on.
			Current = this;
			_swap = swap;

			CurrentTurn = currentTurn;
			_progressDialog = progressDialog;
			Players = new PlayerList();
			PrimaryPlayers = new SortedList();
			_turnsheetPrimaryPlayers = new ArrayList();

			Fleets = new FleetList();
			Worlds = new WorldList();
			TeamList = new SortedList();

			Artifacts = new ArtifactList();
			AttributeNames = new AttributeList.AttributeNameList();
			_gameName = gameName;

			// Create the Special players ? (unknown) and null ("")
			Players.findOrCreate("");     // The null player ""
			// Both special players exist before any profile or turnsheet name is added.
			Players.findOrCreate("?");    // The unknown player "?"
		}

		public string GameName
		{
			get { return _gameName; }
		}

		public string GameNameShort
		{
			// Drops the first two characters, so a six-character name yields its last four; a name
			// shorter than two characters makes Remove throw.
			get { return _gameName.Remove(0,2); }
		}

		private GameTypes _gameType;
		public GameTypes GameType
		{
			get { return _gameType; }
			// Besides storing the type, the setter changes the dialog picture and the fleet tab
			// caption; getLine assigns this on every game line it recognizes.
			set
			{
				_gameType = value;
				if (value == GameTypes.StarCon)
				{
					Bitmap bitMap = _swap.BitmapResources["GarroVex.Images.starcon1.bmp"] as Bitmap;
					// Pure green pixels of the StarCon picture become transparent.
					bitMap.MakeTransparent(Color.FromArgb(0,255,0));
					_progressDialog.gameTypePictureBox.Image = bitMap;
					_swap.fleetListPage.Text = "Ships";
				}
				else if (value == GameTypes.StarWeb)
				{
					_progressDialog.gameTypePictureBox.Image = _swap.BitmapResources["GarroVex.Images.STARWEB3.bmp"] as Image;
					_swap.fleetListPage.Text = "Fleets";
				}

			}
		}
		
		private Phase _phase;

		private string _quoteStyle = "";
		private string _turnSheetFileName = "";
		public void processTurnSheets()
		{
			try
			{
				string playerNames = Profile.Current.PlayerNames;
				Match playerMatches;
				// Every name in the profile's player names becomes a primary player and the first
				// one becomes PrimaryPlayer; a name given twice makes SortedList.Add throw, which
				// ends in the catch below.
				for (playerMatches = _swap.BlankDelimitedWordRegex.Match(Profile.Current.PlayerNames); playerMatches.Success; playerMatches = playerMatches.NextMatch())
				{
					if (PrimaryPlayer == null)
					{
						PrimaryPlayer = Players.findOrCreate(playerMatches.Groups[1].Value);
					}

					PrimaryPlayers.Add(playerMatches.Groups[1].Value, Players.findOrCreate(playerMatches.Groups[1].Value));
				}


				string playerList = Profile.Current.PlayerList;
				ArrayList playerListAL = new ArrayList();

				// These names set the order and count of sheets read per turn.
				for (playerMatches = _swap.BlankDelimitedWordRegex.Match(playerList); playerMatches.Success; playerMatches = playerMatches.NextMatch())
				{
					playerListAL.Add(playerMatches.Groups[1].Value);
					Players.findOrCreate(playerMatches.Groups[1].Value);
				}

				// Create the teamList
				string teams = Profile.Current.TeamList;
				Match teamMatches;
				Match teamPlayersMatch;
				for (teamMatches = _swap.BlankDelimitedWordRegex.Match(teams); teamMatches.Success; teamMatches = teamMatches.NextMatch())
				{
					PlayerList team = new PlayerList();
					string teamName = teamMatches.Groups[1].Value;

					// Get the players names for this team
					string teamPlayers = Profile.Current.TeamPlayers(teamName);
					teamPlayers = teamPlayers.Trim();
					for (teamPlayersMatch = _swap.BlankDelimitedWordRegex.Match(teamPlayers); teamPlayersMatch.Success; teamPlayersMatch = teamPlayersMatch.NextMatch())
					{
						Players.findOrCreate(teamPlayersMatch.Groups[1].Value, team, teamName);
					}
					// A team name listed twice makes SortedList.Add throw.
					TeamList.Add(teamMatches.Groups[1].Value, team);
				}

				// If a file with this name exists in the turnsheet folder, it is parsed as StarCon
				// data for turn 0 before any real turn.
				_turnSheetFileName = Profile.Current.TurnSheetPath + "DUMMYDATA.xml";
				FileInfo xmlTurnSheetFile = new FileInfo(_turnSheetFileName);
				if (xmlTurnSheetFile.Exists)
				{
					GameType = GameTypes.StarCon;
					new StarConParser(this, xmlTurnSheetFile.OpenRead(), 0, "DUMMY");
				}

				_progressDialog.ProgressBar.Minimum = 0;
				// One step per player and turn, found or not: 3 turns and 4 players give a maximum
				// of 12.
				_progressDialog.ProgressBar.Maximum = CurrentTurn * playerListAL.Count;
				for (int turn = 1; turn <= CurrentTurn && !_progressDialog.CancelRequested; turn++)
				{
					for (int playerListEntry = 0; playerListEntry < playerListAL.Count && !_progressDialog.CancelRequested; playerListEntry++)
					{
						_progressDialog.ProgressBar.Value += 1;
						_progressDialog.StatusLabel.Text = "Processing " + (string) playerListAL[playerListEntry] + "_t" + Convert.ToString(turn);
						Player player = Players.findOrCreate((string)playerListAL[playerListEntry]);

						_turnSheetFileName = Profile.Current.TurnSheetPath + (string)playerListAL[playerListEntry] + "_T" + turn + ".xml";
						xmlTurnSheetFile = new FileInfo(_turnSheetFileName);
						// An XML sheet takes precedence; the text sheet is opened only when no XML
						// file exists for this player and turn.
						if (xmlTurnSheetFile.Exists)
						{
							GameType = GameTypes.StarCon;
							new StarConParser(this, xmlTurnSheetFile.OpenRead(), turn, player.Name);
						}
						else
						{
							_inStream = openTurnSheet((string)playerListAL[playerListEntry], turn);
							if (_inStream == null)
							{
								_progressDialog.StatusLabel.Text = "*Warning: " + (string)playerListAL[playerListEntry] + " turnsheet not found for turn " + Convert.ToString(turn);
								_progressDialog.detailsListBox.Items.Add("*Warning: " + (string)playerListAL[playerListEntry] + " turnsheet not found for turn " + Convert.ToString(turn));
								continue;
							}

							_phase = Phase.Start;
							player.setLastUpdateTurn(turn);
							player.LastTurnsheetTurn = turn;
							// Until a header line names the sheet's owner, processOtherInfo writes to this player.
							_turnsheetPrimaryPlayer = player;
							// getLine leaves Start only on a quote style directive, a game line,
							// or at end of file.
							while (_phase == Phase.Start)
							{
								// Skip down to the first QuoteStyle or Game line
								_inBuffer = getLine();
							}

							if (_phase == Phase.QuoteStyle)
							{
								processQuoteStyleDirective();
							}

							// Reached when the directive handling did not already land on the game
							// line.
							while (_phase != Phase.EOF && _phase != Phase.Game)
							{
								_inBuffer = getLine();
							}

							if (_phase != Phase.Game)
							{
								_progressDialog.detailsListBox.Items.Add("*Warning: No Game data recognized in turnsheet");
								_inStream.Close();
								continue;
							}
							else
							{
								// Unless the file at this fixed path exists, a game that is not
								// StarCon stops all processing here, leaving the store invalid.
								if (GameType != GameTypes.StarCon)
								{
									FileInfo file = new FileInfo(@"c:\Flintstone.txt");
									if (!file.Exists)
									{
										MessageBox.Show("Sorry, the StarCon Analyzer does not support StarWeb games.", "StarWeb not Supported",
											MessageBoxButtons.OK, MessageBoxIcon.Error);
										GameStoreValid = false;
										ProcessGameTurnsDone = true;
										_progressDialog.setDone();
										_inStream.Close();
										return;
									}
								}

								// The parsers are set up for the game type that getLine just
								// detected from the game line.
								_swap.initRegularExpressionParsers(GameType);

								_inBuffer = getLine();

								// Skips the rest of the game section until getLine switches to
								// GameOver, Header, Body or EOF.
								while ((_phase != Phase.EOF) && _phase == Phase.Game)
								{
									_inBuffer = getLine();
								}

								if (_phase == Phase.GameOver)
								{
									// The 'game is over' message
									GameOver = true;
									_inBuffer = getLine();

									while ((_phase != Phase.EOF) && _phase == Phase.GameOver)
									{
										_inBuffer = getLine();
									}
								}

								if (_phase == Phase.Header)
								{
									// processPlayerHeaders returns once getLine has reached Body,
									// so the body check below normally runs right after it.
									processPlayerHeaders(turn);
								}

								if (_phase == Phase.Body)
								{
									// Both game types' world lines start with "W" ("World " in
									// StarCon), so this stops on the first world entry.
									_inBuffer = getLine();        // Player's own line
									while (_inBuffer != null && !_inBuffer.StartsWith("W"))
									{
										_inBuffer = getLine();
									}

									processWorlds(turn, player.Name);
								}

								// Runs even without a body; it returns at once unless the current
								// line opens the visible-players list.
								processOtherInfo();
							}
							_inStream.Close();
						}
					}
				}

				// A cancel skips the fleet path sorting, yet the store is still marked valid
				// below.
				if (_progressDialog.CancelRequested)
				{
					_progressDialog.StatusLabel.Text = "*Error: Processing canceled";
					_progressDialog.detailsListBox.Items.Add("*Error: Processing canceled");
				}
				else
				{
					for (int i = 0; i < Fleets.Count; i++)
					{
						// Fleet paths collect entries from many sheets, so they are sorted only
						// after every turn has been read.
						Fleet fleet = (Fleet) Fleets.GetByIndex(i);
						fleet.HistoricalFleetPath.sortFleetPath();
					}
				}

				GameStoreValid = true;
				ProcessGameTurnsDone = true;
			_progressDialog.setDone();
			}
			catch (System.Exception e)
			{
				// _lineCount and _turnSheetFileName still describe the sheet being read when the
				// exception was thrown.
				_progressDialog.detailsListBox.Items.Add("Error while processing file: " + _turnSheetFileName + " on line: " +
					_lineCount + "\nMessage: " + e.Message);
				MessageBox.Show("Error while processing file: " + _turnSheetFileName + " on line: " + _lineCount +
					"\nMessage: " + e.Message + "\nStack dump: " + e.StackTrace,
					"Processing Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				ProcessGameTurnsDone = true;
				_progressDialog.setDone();
			}

		}

		/// <summary>
		/// Called with _phase at QuoteStyle; on return _inBuffer holds the line after the
		/// directive, or the line after the directive marker if no directive followed.
		/// </summary>
		private void processQuoteStyleDirective()
		{
			// Quotestyle directive found, clear the quote style variable
			_quoteStyle = "";

			// Get the next line for processing just below. It should have the quote style directive
			_inBuffer = getLine();
			// The directive must start at index 1, after exactly one leading character; the match
			// is made on the uppercased line, so the captured prefix is uppercase too.
			if ((_inBuffer != null) && (_inBuffer.ToUpper().IndexOf("QUOTESTYLE=\"") == 1))
			{
				Match quoteStyleMatch;
				quoteStyleMatch = _swap.QuoteStyle.Match(_inBuffer.ToUpper());
				if (quoteStyleMatch.Success)
				{
					_quoteStyle = quoteStyleMatch.Groups[1].Value;
				}
				_inBuffer = getLine();
			}

		}

		/// <summary>
		/// Fires only while no quote style is set and "GAME " sits at index 1; it then fixes "&gt;
		/// " as the prefix getLine strips from later lines and reports the line as a game line.
		/// </summary>
		private bool autoDetectQuoteStyle(string lineToParse)
		{
			if (_quoteStyle == "")
			{
				if (lineToParse.ToUpper().IndexOf("GAME ") == 1)
				{
					_quoteStyle = "> ";
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Reads the header block, one entry per line starting with "[" (StarWeb) or "&lt;"
		/// (StarCon); the first entry that matches the PlayerInfo pattern becomes the sheet's own
		/// player.
		/// </summary>
		private void processPlayerHeaders(int turn)
		{
			_turnsheetPrimaryPlayer = null;
			while (_inBuffer != null && _inBuffer != "" &&
				_inBuffer.StartsWith( (this.GameType == GameTypes.StarWeb)?"[":"<"))
			{
				Match playerInfoMatch = _swap.PlayerInfo.Match(_inBuffer);
				Player player = null;
				if (playerInfoMatch.Success)
				{
					player = Players.findOrCreate(playerInfoMatch.Groups["playerName"].Value);
					player.Type = playerInfoMatch.Groups["playerType"].Value;
					// Empty captures leave the name and email from earlier sheets untouched.
					if (playerInfoMatch.Groups["realName"].Value != "")
					{
						player.RealName = playerInfoMatch.Groups["realName"].Value;
					}
					if (playerInfoMatch.Groups["emailAddress"].Value != "")
					{
						player.EmailAddress = playerInfoMatch.Groups["emailAddress"].Value;
					}
					if (_turnsheetPrimaryPlayer == null)
					{
						_turnsheetPrimaryPlayer = player;
					}

					string item = "";

					// Get the Information (eg pricing, status) for this player but only if we are processing the
					// turnsheet for this player in the world.
					_inBuffer = getLine();
					while (_inBuffer != null && _inBuffer.Trim() == "")
					{
						_inBuffer = getLine();
					}

					if (this.GameType == GameTypes.StarWeb)
					{
						// A player already updated from a later turn keeps its attributes;
						// otherwise they are reset and rebuilt from this sheet.
						if (player.lastUpdateTurn() <= turn)
						{
							player.reset();

							if (_inBuffer.Trim().StartsWith("("))
							{
								// The opening "(" is removed and trimmed lines are joined with no
								// separator until one contains ")" or a 12-dash body line appears.
								_inBuffer = _inBuffer.Trim().Remove(0,1);
								while (_inBuffer != null &&	! _inBuffer.Trim().StartsWith("------------"))
								{
									item += _inBuffer.Trim();
									if (_inBuffer.IndexOf(")") != -1)
									{
										break;
									}
									_inBuffer = getLine();
								}

								player.Attributes.parse(item, turn, Attribute.AttributeTypes.Player, player);
							}
						}
					}
					else
					{
						// For StarCon, the Player's attributes are not present in the Player section of the
						// turnsheet. (Which should make some hard core StarWebbers happy). Here we'll use
						// the constructItemBuffer and subsequently parse() that buffer to get the Player's Attributes
						if (player.lastUpdateTurn() <= turn)
						{
							player.reset();

							// Passing false keeps line-end commas without an added space, so
							// wrapped attribute lists join into one string.
							item = constructItemBufferFromTurnSheet(false);

							// Got the attributes (if any). The strings should be in the format
							// (Private Minister State Empire(Dilzeron)).
							player.Attributes.parse(item, turn, Attribute.AttributeTypes.Player, player);
						}
					}


					if (player != null)
					{
						player.setLastUpdateTurn(turn);
					}
				}
				else
				{
					_inBuffer = getLine();
				}

				// Skip to the next player line or the start of the body
				while (_inBuffer != null)
				{
					// Stops at the next header line ("[" in StarWeb, "<" in StarCon), or once getLine has reached Body.
					if (_inBuffer.Length != 0 && (_inBuffer.StartsWith((this.GameType == GameTypes.StarWeb)?"[":"<") && _inBuffer.IndexOf("]:") != 0 || _phase == Phase.Body))
					{
						break;
					}
					_inBuffer = getLine();
				}
			}
		}
		
		/// <summary>
		/// Reads world entries until a line starting with "Players" or "=========="; turnPlayer is
		/// the sheet's owner passed on to the parsers.
		/// </summary>
		private void processWorlds(int turn, string turnPlayer)
		{
			while ((_inBuffer != null) && (!_inBuffer.StartsWith("Players") && (!_inBuffer.StartsWith("=========="))))
			{
				// Lines that are neither worlds nor consumed below are skipped, including history
				// lines of earlier turns.
				if (!_inBuffer.StartsWith( (this.GameType == GameTypes.StarWeb)?"W":"World "))
				{
					_inBuffer = getLine();
				}
				else
				{
					World world;
					// Parsing consumes every line of the world entry, leaving _inBuffer on its
					// first fleet, history or next world line.
					world = World.parse(constructItemBufferFromTurnSheet(false), turn, turnPlayer);

					// Fleet lines start with three spaces and "F" in StarWeb, eight spaces and "S"
					// in StarCon.
					if (_inBuffer != null && _inBuffer.StartsWith( (this.GameType == GameTypes.StarWeb)?"   F":"        S"))
					{
						bool moreFleets;
						do
						{
							Fleet.parse(constructItemBufferFromTurnSheet(false), world, turn, turnPlayer);
							if (this.GameType == GameTypes.StarWeb)
							{
								moreFleets = _inBuffer != null && !_inBuffer.StartsWith("   (") &&
									!_inBuffer.StartsWith("W") && !_inBuffer.StartsWith("==========") && !_inBuffer.StartsWith("Players");
							}
							else
							{
								// In StarCon a line with five spaces and "S" begins the history,
								// ending the fleet list.
								moreFleets = _inBuffer != null && !_inBuffer.StartsWith("     S") &&
									!_inBuffer.StartsWith("World ") && !_inBuffer.StartsWith("======================================");
							}
						}
						while (moreFleets);
					}

					// Get the historical information (i.e. what ships were here in previous turns)
					// This only needs to be collected for the current turn.
					if ((turn == CurrentTurn) && _inBuffer != null &&
						_inBuffer.StartsWith( (this.GameType == GameTypes.StarWeb)?"   (":"     S"))
					{
						// Passing true makes every line end with a space and, in StarCon, lets
						// history lines starting with five spaces and "S" continue one buffer.
						FleetPath.parse(constructItemBufferFromTurnSheet(true), world, turn);
					}
					
				}

			}
		}

		/// <summary>
		/// Fills the sheet owner's encountered players and scores; it is entered only if the
		/// current line starts with exactly "Players you can see this turn:".
		/// </summary>
		private void processOtherInfo()
		{
			if (_inBuffer == null)
			{
				return;
			}
			if (_inBuffer.StartsWith("Players you can see this turn:"))
			{

				while (_inBuffer != null && _inBuffer.Trim() != "" && 
					! _inBuffer.Trim().StartsWith("Their scores (not necessarily in order):"))
				{

					string item = _inBuffer.Trim();
					int idx = item.IndexOf(":");
					if (idx != -1)
					{
						// Text up to and including the first colon is dropped, so a line "label: a
						// b" yields "a b".
						item = item.Remove(0,idx+1).Trim();
					}
					
					Match playerNameMatches;
					playerNameMatches = _swap.BlankDelimitedWordRegex.Match(item);
					while (playerNameMatches.Success) 
					{
						string playerName = playerNameMatches.Groups[1].Value;
						playerName = playerName.Replace("[", "");
						playerName = playerName.Replace("]", "");
						// Encountered is written through _turnsheetPrimaryPlayer, the sheet's own player
						// unless a header section is present and no header line matched, when it is null.
						// Square brackets are stripped so that names match the player list. A name seen
						// on an earlier turn is kept once.
						if (!_turnsheetPrimaryPlayer.Encountered.ContainsKey(playerName))
						{
							_turnsheetPrimaryPlayer.Encountered.Add(playerName, Players.findOrCreate(playerName));
						}
						playerNameMatches = playerNameMatches.NextMatch();
					}
					_inBuffer = getLine();
				}

				// Steps past the blank line that ends the player list.
				if (_inBuffer != null && !_inBuffer.StartsWith("Their scores (not necessarily in order):"))
				{
					_inBuffer = getLine();
				}

				if (_inBuffer != null && _inBuffer.StartsWith("Their scores (not necessarily in order):"))
				{
					// Table Row
					while (_inBuffer != null && _inBuffer.Trim() != "")
					{
						string item = _inBuffer.Trim();
						int idx = item.IndexOf(":");
						if (idx != -1)
						{
							item = item.Remove(0,idx+1).Trim();
						}
						
						Match numberMatches;
						numberMatches = _swap.BlankDelimitedWordRegex.Match(item);
						while (numberMatches.Success) 
						{
							// Every word after the first colon must be an integer; anything else
							// makes Convert.ToInt32 throw and ends processing in the outer catch.
							_turnsheetPrimaryPlayer.Scores.Add(Convert.ToInt32(numberMatches.Groups[1].Value));
							numberMatches = numberMatches.NextMatch();
						}
						_inBuffer = getLine();
					}
				}
			}
		}

		/// <summary>
		/// Exposes the current line, which constructItemBufferFromTurnSheet starts from and leaves
		/// on the first line after the item.
		/// </summary>
		public string InBuffer
		{
			get { return _inBuffer; }
		}

		/// <summary>
		/// Requires _inBuffer to be non-null on entry; each pass appends the current trimmed line
		/// and reads the next, so on return _inBuffer holds the first line of the following item.
		/// </summary>
		public string constructItemBufferFromTurnSheet(bool fleetMovement)
		{
			// "Item" is short hand for World, Fleet, etc. Here we build a single string
			// that is a concatenation of the text  of each "item", which may span multiple
			// lines in the turnsheet. The trailing newline is replaced with a space so that
			// there are no newline charagers embedded in the item's string buffer.
			// We can then use the embeddded newline characters knowing that they are not
			// artifacts of the Turnsheet line wraps, but are only a part of the information
			// we want. These embedded newlines are used in the parsing.

			string item = "";
			bool isStarWeb = this._gameType == GameTypes.StarWeb;

			bool continueLoop;
			do
			{
				item += _inBuffer.Trim();

				// All Orders commas are significant
				if (fleetMovement || ! item.EndsWith(","))
				{
					// Without fleetMovement, a line ending in "," is joined directly to the next:
					// "A," and "B" give "A,B".
					item += " ";
				}
				_inBuffer = getLine();

				if (_inBuffer != null)
				{
					for (int index = _inBuffer.Length - 1; index >= 0; index--)
					{
						char ch = _inBuffer[index];
						if (ch < 32)
						{
							// Control characters below code 32 become spaces before the line is
							// tested or appended.
							_inBuffer = _inBuffer.Replace(ch, ' ');
						}
					}
				}

				// getLine sets EOF when the stream ends, so the phase test fails before any
				// StartsWith call on a null line.
				if (isStarWeb)
				{
					// StarWeb items end at a line starting "   (", "W", or, unless fleetMovement
					// is set, "   F".
					continueLoop =
						_phase == Phase.Body &&
						(fleetMovement || ! _inBuffer.StartsWith("   F")) &&
						! _inBuffer.StartsWith("   (") &&
						! _inBuffer.StartsWith("W");
				}
				else
				{
					// StarCon in Body: a trailing comma always continues; otherwise, without
					// fleetMovement, lines with 6 or more leading spaces or no leading space
					// continue, except "World " and "=======" lines, while lines with 1 to 5
					// leading spaces end the item; with fleetMovement, only lines starting with
					// five spaces and "S" continue. In Header, only a trailing comma continues.
					continueLoop =
						_phase == Phase.Body && (
						item.EndsWith(",") || 
						! (fleetMovement  || _inBuffer.StartsWith("=======") || _inBuffer.StartsWith("     S") ||
						_inBuffer.StartsWith("        S") ||
						_inBuffer.StartsWith(" ")  && ! _inBuffer.StartsWith("      ") ||
						_inBuffer.StartsWith("World ")) ||
						fleetMovement && _inBuffer.StartsWith("     S")) ||
						_phase == Phase.Header && item.EndsWith(",");
				}
			}
			while (continueLoop);

			return item;
		}

		/// <summary>
		/// Tries two names: "&lt;player&gt;_T&lt;turn&gt;.TXT" and "&lt;player&gt;.T&lt;turn&gt;",
		/// so player "ab" at turn 3 gives "ab_T3.TXT" and "ab.T3"; the style that opens is
		/// remembered, and null is returned if neither opens.
		/// </summary>
		private StreamReader openTurnSheet(string player, int turn)
		{
			StreamReader inStream = null;
			_lineCount = 0;

			// If we haven't been using either submission method so far, try the TurnIdInPrefix style
			// first, wasting an exception if we can't find the file
			string path = Profile.Current.TurnSheetPath;
			if (_lastTurnSheetStyle == TurnSheetStyle.TurnIdInPrefix)
			{
				_turnSheetFileName = path + player + "_T" + Convert.ToString(turn) + ".TXT";
				try
				{
					inStream = File.OpenText(_turnSheetFileName);
					_lastTurnSheetStyle = TurnSheetStyle.TurnIdInPrefix;
				}
				catch (Exception)
				{
					_turnSheetFileName = path + player + ".T" + Convert.ToString(turn);

					// Ok, try TurnIdInSuffix style
					try
					{
						inStream = File.OpenText(_turnSheetFileName);
						_lastTurnSheetStyle = TurnSheetStyle.TurnIdInSuffix;
					}
					catch (Exception)
					{
						return null;
					}
				}
			}
			else if (_lastTurnSheetStyle == TurnSheetStyle.TurnIdInSuffix)
			{
				_turnSheetFileName = path + player + ".T" + Convert.ToString(turn);
				try
				{
					inStream = File.OpenText(_turnSheetFileName);
					_lastTurnSheetStyle = TurnSheetStyle.TurnIdInSuffix;
				}
				catch (Exception)
				{
					_turnSheetFileName = path + player + "_T" + Convert.ToString(turn) + ".TXT";
					// Ok, try TurnIdInPrefix style
					try
					{
						inStream = File.OpenText(_turnSheetFileName);
						_lastTurnSheetStyle = TurnSheetStyle.TurnIdInPrefix;
					}
					catch
					{
						return null;
					}
				}
			}

			return inStream;
		}

		/// <summary>
		/// Returns the next line with quote prefix and "&lt;BR&gt;" removed, or null at end of file
		/// after setting EOF, and moves _phase when the line opens a new section.
		/// </summary>
		private string getLine()
		{
			string buffer = _inStream.ReadLine();
			if (buffer == null)
			{
				_phase = Phase.EOF;
				return null;
			}
			_lineCount++;

			// Strip HTML
			buffer = buffer.Replace("<BR>", "");
			
			// Trim off any quote characters
			int quoteLength = 0;
			// A known quote style is stripped when the line starts with it; otherwise one or two
			// leading ">" characters are stripped.
			if ((_quoteStyle.Length != 0) &&
				(buffer.Length >= _quoteStyle.Length) &&
				(buffer.Substring(0, _quoteStyle.Length) == _quoteStyle))
			{
				quoteLength += _quoteStyle.Length;
			}
			else if ((buffer.Length >= 1) && (buffer.Substring(0, 1) == ">"))
			{
				quoteLength += 1;
				if ((buffer.Length >= 2) && (buffer.Substring(1, 1) == ">"))
				{
					quoteLength += 1;
				}
			}

			// A line no longer than the prefix becomes "", so a lone ">" is returned as an empty
			// string.
			if (buffer.Length >= quoteLength + 1)
			{
				buffer = buffer.Substring(quoteLength);
			}
			else
			{
				// Convert null string for return to "" for string length test
				buffer = "";
			}


			// QuoteStyle is found, and we're at the beginning of parsing a turnsheet, so start there!
			if (_phase == Phase.Start &&
				buffer.ToUpper().StartsWith("QUOTESTYLE=\""))
			{
				_phase = Phase.QuoteStyle;
				// Returning here keeps a section-opening line from also being tested against the
				// game-specific transitions below.
				return buffer;
			}
			else if (((_phase == Phase.Start) || (_phase == Phase.QuoteStyle)) &&
				(buffer.ToUpper().StartsWith("GAME " + _gameName + ", TURN")  || autoDetectQuoteStyle(buffer)))
			{
				_phase = Phase.Game;
				GameType = GameTypes.StarWeb;
				return buffer;
			}
			else if (((_phase == Phase.Start) || (_phase == Phase.QuoteStyle)) &&
				(buffer.ToUpper().StartsWith("STARCON " + _gameName + ", TURN") || autoDetectQuoteStyle(buffer)))
			{
				_phase = Phase.Game;
				GameType = GameTypes.StarCon;
				return buffer;
			}

			if (GameType == GameTypes.StarWeb)
			{
				// A game-over message is recognized only before the header, moving from Start,
				// QuoteStyle or Game to GameOver.
				if (_phase >= Phase.Start && _phase < Phase.Header && buffer.StartsWith("The game is over!"))
				{
					_phase = Phase.GameOver;
				}
				else if ((_phase == Phase.Game || _phase == Phase.GameOver) && buffer.StartsWith("["))
				{
					_phase = Phase.Header;
					return buffer;
				}
				else if ((_phase == Phase.Header || _phase == Phase.Game) && buffer.StartsWith("   ------------"))	// 12 dashes
				{
					_phase = Phase.Body;
					return buffer;
				}
				else if ((_phase == Phase.Body) && buffer.StartsWith("Players you can see this turn:"))
				{
					_phase = Phase.Players;
				}
				else if (_phase >= Phase.Body && buffer.StartsWith("Their scores"))
				{
					_phase = Phase.Scores;
				}
				else if (_phase >= Phase.Body && buffer.StartsWith("Signs on ships of player"))
				{
					_phase = Phase.Signs;
				}
				else if (_phase >= Phase.Body && (buffer.StartsWith("Orders=") || (buffer.StartsWith("===================="))))	
				{
					_phase = Phase.Orders;
					return buffer;
				}
				else if (_phase >= Phase.Body && buffer.StartsWith("Due "))
				{
					_phase = Phase.DueDate;
				}
			}
			else if (GameType == GameTypes.StarCon)
			{

				if (_phase >= Phase.Start && _phase < Phase.Header && buffer.StartsWith("The game is over!"))
				{
					_phase = Phase.GameOver;
				}
				else if (_phase == Phase.Game && buffer.StartsWith("<"))
				{
					_phase = Phase.Header;
				}
				else if (( _phase == Phase.Header || _phase == Phase.Game) && buffer.StartsWith("======================================"))
				{
					_phase = Phase.Body;
					return buffer;
				}
				else if ((_phase == Phase.Body) && buffer.StartsWith("======================================"))
				{
					_phase = Phase.AfterBody;
				}
				else if ((_phase == Phase.Body) && buffer.StartsWith("Players you can see this turn (sorted alphabetically):"))
				{
					_phase = Phase.Players;
				}
				else if (_phase >= Phase.Body && buffer.StartsWith("Their scores (sorted highest to lowest):"))
				{
					_phase = Phase.Scores;
				}
				else if (_phase >= Phase.Body && buffer.StartsWith("ORDERS:"))
				{
					_phase = Phase.Orders;
				}
			}


			return buffer;
		}
	}
}
