/*
 * Loads one StarCon turn sheet into the game store. A constructor takes the XML block out of the
 * stream, from the line starting with the version-1.0 declaration through the line starting with
 * "</TURNSHEET>", and walks its top-level elements. The four-argument constructor runs
 * walkDocument, which rejects a sheet for another game; the two-argument one runs checkDocument,
 * which records the sheet's game name instead. Both walks share _turn and _turnPlayer with the
 * helpers, and walkPlayer resets _turnPlayer to the first player named in the sheet. PLAYER
 * sections that come earlier therefore change the viewer that later sections file data under.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;


namespace GarroVex
{
	/// <summary>
	/// Summary description for StarConParser.
	/// </summary>
	public class StarConParser 
	{
		GameStore _gameStore;
		int _turn;
		/// <summary>
		/// Name of the player whose sheet this is; the first PLAYER element walked replaces it.
		/// </summary>
		string _turnPlayer;
		XmlDocument _doc = new XmlDocument();

		public StarConParser(GameStore gameStore, Stream inStream, int turn, string turnPlayer)
		{
			_gameStore = gameStore;
			_turn = turn;
			_turnPlayer = turnPlayer;

			// find start of turnsheet
			string aLine = "";
			StringBuilder turnsheet = new StringBuilder("");
			StreamReader sr;

			sr = new StreamReader(inStream);
			aLine = sr.ReadLine();
			// Any lines before the XML declaration are skipped, so a sheet embedded in other text
			// still loads.
			while ( aLine != null && !aLine.StartsWith(@"<?xml version=""1.0""") )
				aLine= sr.ReadLine();
			while ( aLine != null )
			{
				// Lines are joined with a space, so line breaks inside element text become spaces.
				turnsheet.Append(aLine);
				turnsheet.Append(" ");
				// Reading stops at the closing TURNSHEET line, and whatever follows it is ignored;
				// if no declaration was found the buffer stays empty and Load throws.
				if ( aLine.StartsWith("</TURNSHEET>") )
					break;
				aLine = sr.ReadLine();
			}
			sr.Close();
			
			StringReader x = new StringReader(turnsheet.ToString());
			// With no resolver, external DTDs and entities referenced by the sheet are not
			// fetched.
			_doc.XmlResolver = null;
			_doc.Load(x);
			x.Close();
			
			walkDocument(_doc.DocumentElement);
		}
		/// <summary>
		/// This constructor never sets _turn or _turnPlayer, so checkDocument compares against
		/// their default values of 0 and null.
		/// </summary>
		public StarConParser(GameStore gameStore, Stream inStream)
		{
			_gameStore = gameStore;

			// find start of turnsheet
			string aLine = "";
			StringBuilder turnsheet = new StringBuilder("");
			StreamReader sr;

			sr = new StreamReader(inStream);
			aLine = sr.ReadLine();
			while ( aLine != null && !aLine.StartsWith(@"<?xml version=""1.0""") )
				aLine= sr.ReadLine();
			while ( aLine != null )
			{
				turnsheet.Append(aLine);
				turnsheet.Append(" ");
				if ( aLine.StartsWith("</TURNSHEET>") )
					break;
				aLine = sr.ReadLine();
			}
			sr.Close();
			
			StringReader x = new StringReader(turnsheet.ToString());
			_doc.XmlResolver = null;
			_doc.Load(x);
			x.Close();
			
			// checkDocument differs from walkDocument in the GAME NUMBER case and in STANDINGS,
			// where it walks the listed players whether or not the popup is shown.
			checkDocument(_doc.DocumentElement);
		}
		private void checkDocument(XmlNode rootNode)
		{
			// Cleared so the first player walked in this sheet becomes its primary player.
			GameStore.Current.TurnSheetPrimaryPlayer = null;
			for ( int i=0;i <rootNode.ChildNodes.Count; i++ )
			{
				XmlNode childNode = rootNode.ChildNodes[i];
				switch ( childNode.Name )
				{
					case "GAME":
						for ( int j = 0; j<childNode.ChildNodes.Count; j++ )
						{
							XmlNode gameNode = childNode.ChildNodes.Item(j);
							switch ( gameNode.Name )
							{
								case "TYPE":
									// Only StarCon sheets are accepted; any other TYPE ends the
									// load with an exception.
									if ( gameNode.InnerText != "STARCON" )
									{
										throw new Exception("Invalid Game type: " + gameNode.InnerText);
									}
									break;
								case "NUMBER":
									// The setup wizard reads the game name of the sheet from here.
									GarroVex.Form.GameName = gameNode.InnerText;
									break;
							}
						}
						break;
					case "DUE":
						// DueDate is reset first, so a DUE text that fails the pattern leaves the
						// default DateTime. The pattern wants month/day/four-digit year followed
						// by a space and more text; a month above 12 makes the DateTime
						// constructor throw.
						_gameStore.DueDate = new DateTime();
						Regex due = new Regex(@"(?<mm>[0-9]{1,2})\/(?<dd>[0-9]{1,2})\/(?<yyyy>[0-9]{4,4}) .*");
						Match dueMatch = due.Match(childNode.InnerText);
						if ( dueMatch.Success )
							_gameStore.DueDate = new DateTime(Convert.ToInt32(dueMatch.Groups["yyyy"].Value),Convert.ToInt32(dueMatch.Groups["mm"].Value),Convert.ToInt32(dueMatch.Groups["dd"].Value));
						break;
					case "NOTE":		// just a direct message to you
						// The note is shown only when reading the primary player's sheet for the
						// current turn, so loading older sheets raises no popups.
						if ( _turnPlayer == _gameStore.PrimaryPlayer.Name && _turn == _gameStore.CurrentTurn )
							MessageBox.Show(childNode.InnerText,childNode.Attributes["displayname"].Value,MessageBoxButtons.OK,MessageBoxIcon.Information);
						break;
					case "PLAYER":	
						walkPlayer(childNode);
						break;
					case "WORLDS":	
						walkWorlds(childNode);
						break;
					case "COMMUNICATION":
						walkCommunications(childNode);
						break;
					case "PLAYERS":		// player directory
						// The directory counts only for the current turn; each name is added once
						// to the viewer's visible list and, if new, to its Encountered list.
						if ( _turn != _gameStore.CurrentTurn )
							break;
						Player viewer = _gameStore.Players.findOrCreate(_turnPlayer);		
						for ( int j = 0; j<childNode.ChildNodes.Count; j++ )
						{
							XmlNode playerNode = childNode.ChildNodes[j];
							if ( playerNode.Name == "PLAYER" && !viewer.PlayersYouCanSeeThisTurn.ContainsKey(playerNode.InnerText) )
							{
								Player encounteredPlayerInDirectory = _gameStore.Players.findOrCreate(playerNode.InnerText);
								viewer.PlayersYouCanSeeThisTurn.Add(playerNode.InnerText,encounteredPlayerInDirectory);   // remember this for later
								if ( !viewer.Encountered.ContainsKey(playerNode.InnerText) )
									viewer.Encountered.Add(playerNode.InnerText,encounteredPlayerInDirectory); // this might already be in 'encountered' but if not, then it possibly has data you didn't encounter before so add it
							}
						}
						break;
					case "STANDINGS":		
						if ( _turnPlayer == _gameStore.PrimaryPlayer.Name && _turn == _gameStore.CurrentTurn )
							MessageBox.Show("The Game is Over",childNode.Attributes["displayname"].Value,MessageBoxButtons.OK,MessageBoxIcon.Information);
						for ( int j = 0; j<childNode.ChildNodes.Count; j++ )
						{
							XmlNode playerNode = childNode.ChildNodes[j];
							if ( playerNode.Name == "PLAYER" )
								walkPlayer(playerNode);
						}
						break;
					// Every SCORE value is appended with no turn check, so each sheet read adds
					// its values to the list again.
					case "SCORES":		// historical scores
						Player p = _gameStore.Players.findOrCreate(_turnPlayer);
						for ( int j = 0; j<childNode.ChildNodes.Count; j++ )
						{
							XmlNode scoreNode = childNode.ChildNodes[j];
							if ( scoreNode.Name == "SCORE" )
							{
								p.Scores.Add(Convert.ToInt32(scoreNode.InnerText));
							}
						}
						break;
					case "SCORING":		// this turns scoring
						if ( _turn != _gameStore.CurrentTurn )
							break;
						// The scorer is looked up with find rather than findOrCreate, so the NAME
						// attribute should name a player already known, usually from an earlier
						// PLAYER section.
						Player scorer = _gameStore.Players.find(childNode.Attributes["NAME"].Value);
						for ( int j = 0; j<childNode.ChildNodes.Count; j++ )
						{
							XmlNode scoreNode = childNode.ChildNodes[j];
							if ( scoreNode.Name == "ITEM" )
							{
								scorer.ScoringDetails.Add(ScoringDetail.parseScoringDetail(scoreNode.InnerText));
							}
							else if ( scoreNode.Name == "TOTAL" )
							{
								// The total is wrapped in item-like text so the same parser
								// handles it, giving for example "Total this turn (42 points)".
								scorer.ScoringDetails.Add(ScoringDetail.parseScoringDetail("Total this turn (" + scoreNode.InnerText + " points)"));
							}
						}
						break;
					default:
						break;
				}
			}
		}
		/// <summary>
		/// Used for normal turn loading; any case that uses _turnPlayer depends on the PLAYER
		/// sections that come before it.
		/// </summary>
		private void walkDocument(XmlNode rootNode)
		{
			GameStore.Current.TurnSheetPrimaryPlayer = null;
			for ( int i=0;i <rootNode.ChildNodes.Count; i++ )
			{
				XmlNode childNode = rootNode.ChildNodes[i];
				switch ( childNode.Name )
				{
					case "GAME":
						for ( int j = 0; j<childNode.ChildNodes.Count; j++ )
						{
							XmlNode gameNode = childNode.ChildNodes.Item(j);
							switch ( gameNode.Name )
							{
								case "TYPE":
									if ( gameNode.InnerText != "STARCON" )
									{
										throw new Exception("Invalid Game type: " + gameNode.InnerText);
									}
									break;
								case "NUMBER":
									// The sheet's game number must equal the game already open,
									// otherwise loading stops with an exception.
									if ( gameNode.InnerText != GarroVex.Form.GameName )
									{
										throw new Exception("Turnsheet is not for Game: " + gameNode.InnerText);
									}
									break;
							}
						}
						break;
					case "DUE":
						_gameStore.DueDate = new DateTime();
						Regex due = new Regex(@"(?<mm>[0-9]{1,2})\/(?<dd>[0-9]{1,2})\/(?<yyyy>[0-9]{4,4}) .*");
						Match dueMatch = due.Match(childNode.InnerText);
						if ( dueMatch.Success )
							_gameStore.DueDate = new DateTime(Convert.ToInt32(dueMatch.Groups["yyyy"].Value),Convert.ToInt32(dueMatch.Groups["mm"].Value),Convert.ToInt32(dueMatch.Groups["dd"].Value));
						break;
					case "NOTE":		// just a direct message to you
						if ( _turnPlayer == _gameStore.PrimaryPlayer.Name && _turn == _gameStore.CurrentTurn )
							MessageBox.Show(childNode.InnerText,childNode.Attributes["displayname"].Value,MessageBoxButtons.OK,MessageBoxIcon.Information);
						break;
					case "PLAYER":	
						walkPlayer(childNode);
						break;
					case "WORLDS":	
						walkWorlds(childNode);
						break;
					case "COMMUNICATION":
						walkCommunications(childNode);
						break;
					case "PLAYERS":		// player directory
						if ( _turn != _gameStore.CurrentTurn )
							break;
						Player viewer = _gameStore.Players.findOrCreate(_turnPlayer);		
						for ( int j = 0; j<childNode.ChildNodes.Count; j++ )
						{
							XmlNode playerNode = childNode.ChildNodes[j];
							if ( playerNode.Name == "PLAYER" && !viewer.PlayersYouCanSeeThisTurn.ContainsKey(playerNode.InnerText) )
							{
								Player encounteredPlayerInDirectory = _gameStore.Players.findOrCreate(playerNode.InnerText);
								viewer.PlayersYouCanSeeThisTurn.Add(playerNode.InnerText,encounteredPlayerInDirectory);   // remember this for later
								if ( !viewer.Encountered.ContainsKey(playerNode.InnerText) )
									viewer.Encountered.Add(playerNode.InnerText,encounteredPlayerInDirectory); // this might already be in 'encountered' but if not, then it possibly has data you didn't encounter before so add it
							}
						}
						break;
					case "STANDINGS":		
						// Here the final standings are walked only together with the game-over
						// popup, that is, for the primary player's current-turn sheet.
						if ( _turnPlayer == _gameStore.PrimaryPlayer.Name && _turn == _gameStore.CurrentTurn )
						{
							MessageBox.Show("The Game is Over",childNode.Attributes["displayname"].Value,MessageBoxButtons.OK,MessageBoxIcon.Information);
							for ( int j = 0; j<childNode.ChildNodes.Count; j++ )
							{
								XmlNode playerNode = childNode.ChildNodes[j];
								if ( playerNode.Name == "PLAYER" )
									walkPlayer(playerNode);
							}
						}
						break;
					case "SCORES":		// historical scores
						Player p = _gameStore.Players.findOrCreate(_turnPlayer);
						for ( int j = 0; j<childNode.ChildNodes.Count; j++ )
						{
							XmlNode scoreNode = childNode.ChildNodes[j];
							if ( scoreNode.Name == "SCORE" )
							{
								p.Scores.Add(Convert.ToInt32(scoreNode.InnerText));
							}
						}
						break;
					case "SCORING":		// this turns scoring
						if ( _turn != _gameStore.CurrentTurn )
							break;
						Player scorer = _gameStore.Players.find(childNode.Attributes["NAME"].Value);
						for ( int j = 0; j<childNode.ChildNodes.Count; j++ )
						{
							XmlNode scoreNode = childNode.ChildNodes[j];
							if ( scoreNode.Name == "ITEM" )
							{
								scorer.ScoringDetails.Add(ScoringDetail.parseScoringDetail(scoreNode.InnerText));
							}
							else if ( scoreNode.Name == "TOTAL" )
							{
								scorer.ScoringDetails.Add(ScoringDetail.parseScoringDetail("Total this turn (" + scoreNode.InnerText + " points)"));
							}
						}
						break;
					default:
						break;
				}
			}
		}
		/// <summary>
		/// Messages are kept only from current-turn sheets; each AUTO, BEACON or MESSAGE element
		/// becomes one Communication filed under the turn player.
		/// </summary>
		private void walkCommunications(XmlNode communicationsNode)
		{
			if ( _turn == _gameStore.CurrentTurn )
				for ( int i=0; i<communicationsNode.ChildNodes.Count; i++ )
				{
					Communication communication = null;
					XmlNode commNode = communicationsNode.ChildNodes.Item(i);
					switch ( commNode.Name )
					{
						case "AUTO":
						case "BEACON":
						case "MESSAGE":
							communication = new Communication();
							// Every handled message element must carry a displayname attribute,
							// read here without a check.
							communication.CommunicationType = commNode.Attributes["displayname"].Value;
							Player player = _gameStore.Players.findOrCreate(_turnPlayer);

							for ( int j=0; j<commNode.ChildNodes.Count; j++ )
							{
								XmlNode commNode2 = commNode.ChildNodes.Item(j);
								switch ( commNode2.Name ) 
								{
									case "FROM":
										// A message is added to the list only when its FROM names
										// a player other than THE KNOWLEDGEBANK. Content read
										// afterwards still reaches the stored object, because the
										// list holds a reference to it.
										if ( commNode2.InnerText != "THE KNOWLEDGEBANK" )
										{
											communication.FromPlayer = _gameStore.Players.findOrCreate(commNode2.InnerText);
											player.Communications.Add(communication);
										}
										
										break;
									case "CONTENT":	
										for ( int k=0; k<commNode2.ChildNodes.Count; k++ )
										{
											XmlNode commNode3 = commNode2.ChildNodes.Item(k);
											if ( commNode3.NodeType == XmlNodeType.Text )
											{
												// Each text node is appended, so the text on both
												// sides of an embedded element is kept.
												communication.Content += commNode3.Value;
											}
											else
											{
												switch ( commNode3.Name )
												{
													case "PLAYER":
														// Player elements embedded in the message are walked
														// like top-level ones and update the player records.
														walkPlayer(commNode3);
														break;
												}
											}
										}
										break;
									default:
										break;
								}
							}
							break;
						default:
							break;
					}
				}
		}
		/// <summary>
		/// Copies one PLAYER element into the store; NAME must come first, because every other case
		/// writes to the player it finds.
		/// </summary>
		private void walkPlayer(XmlNode playerNode)
		{
			Player player=null;
			for ( int i=0; i<playerNode.ChildNodes.Count; i++ )
			{
				XmlNode node = playerNode.ChildNodes.Item(i);
				switch ( node.Name )
				{
					case "NAME":
						player = _gameStore.Players.findOrCreate(node.InnerText);
						// A record already updated from a later turn is left alone, so loading an
						// older sheet cannot overwrite newer data.
						if ( player.lastUpdateTurn() > _turn )		// this is a 'future' view of the player
							return;
						player.reset();
						player.setLastUpdateTurn(_turn);
						// The first player named in the sheet becomes its primary player and the
						// new turn player, and the list of primary players starts over with it.
						if ( GameStore.Current.TurnSheetPrimaryPlayer == null )		// must be first, make it this one (wont happen in Knowledgebank but only needed for data not in Knowledgebank)
						{
							GameStore.Current.TurnSheetPrimaryPlayer = player;
							_turnPlayer = player.Name;
							GameStore.Current.TurnSheetPrimaryPlayers.Clear();
						}
						// Every named player is appended, so sheets that list several players keep
						// them all.
						GameStore.Current.TurnSheetPrimaryPlayers.Add(player);
						break;
					case "ISDUMMYDATA":
						player.IsDummyData = node.InnerText == "1";
						break;
					case "RACE":
						player.Type = node.InnerText;
						break;
					case "EMAIL":
						player.EmailAddress = node.InnerText;
						break;
					case "REALNAME":
						player.RealName = node.InnerText;
						break;
					case "NOTES":
						player.Notes = node.InnerText;
						break;
					case "RATING":
						player.Rating = System.Convert.ToInt32(node.InnerText);
						// Rating and score are kept both as fields and as parsed attributes.
						player.Attributes.parse(node,_turn,Attribute.AttributeTypes.Player,player);
						break;
					case "SCORE":
						player.Score = node.InnerText;
						player.Attributes.parse(node,_turn,Attribute.AttributeTypes.Player,player);
						break;
					case "SUMMARY":
						for ( int j=0; j<node.ChildNodes.Count; j++ )
						{
							player.Attributes.parse(node.ChildNodes.Item(j),_turn,Attribute.AttributeTypes.Player,player);
						}
						break;
					case "ALLIES":				
					case "LOADERS":			
					case "ENCOUNTERED":	
					case "VENDETTA":		
						for ( int j=0; j<node.ChildNodes.Count; j++ )
						{
							XmlNode playerNode2 = node.ChildNodes.Item(j);
							switch ( playerNode2.Name )
							{
								case "PLAYERNAME":
									Player p;
									p = _gameStore.Players.findOrCreate(playerNode2.InnerText);
									// The outer element's name picks which of the player's four
									// lists receives the named player.
									switch ( node.Name )
									{
										case "ALLIES":			player.Allies.Add(p.Name,p); break;
										case "LOADERS":		player.Loaders.Add(p.Name,p); break;
										case "ENCOUNTERED":	player.Encountered.Add(p.Name,p); break;
										case "VENDETTA":		player.Vendetta.Add(p.Name,p); break;
									}
									break;
							}
						}
						break;
				}
			}
		}
		/// <summary>
		/// Each child of WORLDS is handed to World.parse together with this sheet's turn and turn
		/// player.
		/// </summary>
		private void walkWorlds(XmlNode worlds)
		{
			for ( int i=0; i<worlds.ChildNodes.Count; i++ )
			{
				World.parse(worlds.ChildNodes.Item(i),_turn,_turnPlayer);
			}
		}



	}
}
