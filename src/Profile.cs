/*
 * Keeps the analyzer's settings in the registry under HKEY_LOCAL_MACHINE\Software\<profile>. There
 * are three scopes: the global key (GLOBALINFO under the root), an account key and a game key. The
 * account and game keys start out null and are reset to null whenever the root changes, so callers
 * must assign them before using any property that reads them. Each setting is its own subkey
 * holding a string "Data" value and a "DataType" marker; booleans are stored as "1" or "0". A
 * single shared instance is reached through Current.
 */
using System ;
using System.IO ;
using System.Collections ;
using System.Resources ;
using System.Runtime.InteropServices ;
using System.Windows.Forms ;
using System.Text.RegularExpressions ;
using System.Web ;
using Microsoft.Win32;

namespace GarroVex
{
	public class Profile
	{
		/// <summary>
		/// The root key and the global key are always opened together by setRootRegistryKey; the
		/// account and game keys are set only from outside this class.
		/// </summary>
		private RegistryKey _rootRegistryKey;
		private RegistryKey _globalRegistryKey;
		private RegistryKey _accountRegistryKey;
		private RegistryKey _gameRegistryKey;
		static private Profile _current;

		public Profile()
		{
			setRootRegistryKey();
		}

		/// <summary>
		/// Creates the shared instance on first access; that construction runs
		/// setRootRegistryKey(), so it already touches the registry.
		/// </summary>
		static public Profile Current
		{
			get
			{
				if (_current==null)
				{
					_current=new Profile();
				}
				return _current;
			}
		}
	
		public RegistryKey RootRegistryKey
		{
			get	{ return _rootRegistryKey; }
		}

		/// <summary>
		/// Opens SWAP first, because LastUserProfile is read from SWAP's GLOBALINFO. If that names
		/// another profile, for example "Other", the root moves to Software\Other. The argument at
		/// 191 is evaluated before the switch, so it still comes from SWAP.
		/// </summary>
		public void setRootRegistryKey()
		{
			 setRootRegistryKey("SWAP");
			if (LastUserProfile!="SWAP")
			{
				setRootRegistryKey(LastUserProfile);
			}
		}

		/// <summary>
		/// Returns false without touching the registry when the c:\bambam.txt file exists.
		/// Otherwise it works on Software\SWAP directly, whichever profile is current, and every
		/// read increments a usage counter, so each access counts as one use.
		/// </summary>
		public bool IsExpired
		{
			get
			{
				// Check for bambam.txt file
				FileInfo bambam = new FileInfo(@"c:\bambam.txt");
				if(!bambam.Exists)
				{
					// DeleteSubKey with false does nothing for a missing key, so the cleanup loops
					// below can run on every access.
					RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.CreateSubKey( @"Software\SWAP");

					// Delete the v6 Usage settings
					for (int i=700; i<GarroVex.UsageCountKey; i++)
					{
						String key = "Ab2239c"+i.ToString();
						rk.DeleteSubKey(key,false);
					}
			
					// Delete the v6 Flags
					for (int i=0; i<GarroVex.ExpiryFlagKey; i++)
					{
						// Pads to two digits, so i = 3 deletes "ShowSplashScreen03".
						String key = "ShowSplashScreen" + i.ToString().PadLeft(2,'0');
						rk.DeleteSubKey(key,false);
					}
					// A missing counter reads as "0" and becomes 1 after this access. A
					// non-numeric Data value makes Convert.ToInt32 throw.
					int UseCount = getIntValue(rk,"Ab2239c"+GarroVex.UsageCountKey.ToString(),"0");
					UseCount ++;
					setValue(rk,"Ab2239c"+GarroVex.UsageCountKey.ToString(), UseCount.ToString()); 
														
					TimeSpan ts = DateTime.Now - GarroVex.DriverDate;
					// TimeSpan.Days truncates toward zero. A gap of 93 days 23 hours gives 93 and
					// passes, and a clock half a day before DriverDate gives 0, not a negative
					// value.
					int DaysSince = ts.Days;
					if(DaysSince > 93 || DaysSince < 0 || UseCount > 750)
					{
						// Once written, the flag is not cleared anywhere in this class, so later
						// accesses keep returning true even if the date or count would pass.
						setValue(rk,"ShowSplashScreen"+GarroVex.ExpiryFlagKey.ToString(),"1");	
					}

					return getBoolValue(rk,"ShowSplashScreen"+GarroVex.ExpiryFlagKey.ToString(),"0");
				}
				else
				{
					return false;
				}
			}
		}

		public void setRootRegistryKey(string key) 
		{
			// CreateSubKey opens the key or creates it if it is absent. Clearing the account and
			// game keys stops them from pointing into the previous profile.
			_rootRegistryKey  = Microsoft.Win32.Registry.LocalMachine.CreateSubKey( @"Software\"+key);
			_globalRegistryKey = _rootRegistryKey.CreateSubKey("GLOBALINFO");
			_accountRegistryKey = null;
			_gameRegistryKey = null;
		}
		public string LastUserProfile
		{
			// A missing entry reads as "SWAP", which makes setRootRegistryKey() stay on the SWAP
			// profile.
			get { return (string)_globalRegistryKey.CreateSubKey("LASTUSERPROFILE").GetValue("Data","SWAP"); }
		}
		public RegistryKey GlobalRegistryKey { get { return _globalRegistryKey; } }
		public RegistryKey AccountRegistryKey 
		{ 
			get { return _accountRegistryKey; }
			set { _accountRegistryKey=value; }
		}
		public RegistryKey GameRegistryKey 
		{ 
			get { return _gameRegistryKey; } 
			set { _gameRegistryKey=value; }
		}

		public void setValue(RegistryKey regKey, string key, string data)
		{
			// Every value is written as a string. The matching getters cast "Data" to string or
			// convert it, so a value of another registry type stored here would make them throw.
			regKey.CreateSubKey(key).SetValue("Data", data);
			regKey.CreateSubKey(key).SetValue("DataType", "String"); 
		}

		public string getStringValue(RegistryKey regKey, string key, string valueDefault)
		{
			// The getters use CreateSubKey, so reading a setting that was never written creates
			// its empty subkey and returns the default. They need write access to
			// HKEY_LOCAL_MACHINE even when only reading.
			return (string)regKey.CreateSubKey(key).GetValue("Data",valueDefault);
		}

		private bool getBoolValue(RegistryKey regKey, string key, string valueDefault)
		{
			// Only the exact string "1" is true; "0", "true" or any other text reads as false.
			return ((string)regKey.CreateSubKey(key).GetValue("Data",valueDefault)=="1")? true: false;
		}

		private int getIntValue(RegistryKey regKey, string key, string valueDefault)
		{
			return Convert.ToInt32(regKey.CreateSubKey(key).GetValue("Data",valueDefault));
		}

		public int LastUserid
		{
			get{ return(this.getIntValue(_globalRegistryKey,"LASTUSERID","0")); }
			set{ setValue(_globalRegistryKey,"LASTUSERID",value.ToString()); }
		}

		public int LastGame
		{
			get{ return(this.getIntValue(_accountRegistryKey,"LASTGAME","0")); }
			set{ setValue(_accountRegistryKey,"LASTGAME",value.ToString()); }
		}

		public bool ClassicStarConView
		{
			get{ return(this.getBoolValue(_globalRegistryKey,"CLASSICSTARCONVIEW","1")); }
			set{ setValue(_globalRegistryKey,"CLASSICSTARCONVIEW",(value)?"1":"0"); }
		}

		public bool ShowOwnersOnMap
		{
			get{ return(this.getBoolValue(_gameRegistryKey,"SHOWINGOWNERS","1")); }
			set{ setValue(_gameRegistryKey,"SHOWINGOWNERS",(value)?"1":"0"); }
		}

		public bool ShowEditGameProfile
		{
			get{ return(this.getBoolValue(_globalRegistryKey,"SHOWEDITGAMEDIALOG","1")); }
			set{ setValue(_globalRegistryKey,"SHOWEDITGAMEDIALOG",(value)?"1":"0"); }
		}

		/// <summary>
		/// Shares the PD_ByTeam subkey with ByTeam, so the two properties are one stored setting.
		/// </summary>
		public bool ShowMapByTeam
		{
			get{ return(this.getBoolValue(_gameRegistryKey,"PD_ByTeam","1")); }
			set{ setValue(_gameRegistryKey,"PD_ByTeam",(value)?"1":"0"); }
		}

		public bool ShowComets
		{
			get{ return(this.getBoolValue(_gameRegistryKey,"ShowComets","1")); }
			set{ setValue(_gameRegistryKey,"ShowComets",(value)?"1":"0"); }
		}

		public bool ShowAnimations
		{
			get{ return(this.getBoolValue(_gameRegistryKey,"ShowAnimations","1")); }
			set{ setValue(_gameRegistryKey,"ShowAnimations",(value)?"1":"0"); }
		}

		public bool ShowStarfield
		{
			get{ return(this.getBoolValue(_gameRegistryKey,"ShowStarfield","1")); }
			set{ setValue(_gameRegistryKey,"ShowStarfield",(value)?"1":"0"); }
		}

		public bool ShowGhostMoose
		{
			// The value is stored under ResizeMoose and defaults to off, unlike most flags here.
			get{ return(this.getBoolValue(_gameRegistryKey,"ResizeMoose","0")); }
			set{ setValue(_gameRegistryKey,"ResizeMoose",(value)?"1":"0"); }
		}

		public bool ShowCurrentInfo
		{
			get{ return(this.getBoolValue(_gameRegistryKey,"ShowCurrentInfo","1")); }
			set{ setValue(_gameRegistryKey,"ShowCurrentInfo",(value)?"1":"0"); }
		}

		public enum GenerationOrders { ExecutionOrder, WorldOrder };
		public GenerationOrders GenerationOrder
		{
			get
			{
				// Only "GENERATEBYEXECUTION" maps to ExecutionOrder; any other stored text,
				// including unknown values, reads as WorldOrder.
				string genOrder = getStringValue(_globalRegistryKey,"GENERATIONORDER","GENERATEBYEXECUTION");
				if (genOrder=="GENERATEBYEXECUTION")
					return GenerationOrders.ExecutionOrder;
				else
					return GenerationOrders.WorldOrder;
			}
			set
			{
				setValue(_globalRegistryKey,"GENERATIONORDER",(value==GenerationOrders.ExecutionOrder)?"GENERATEBYEXECUTION" : "GENERATEBYWORLD");
			}
		}

		public bool GenerateArtOrders
		{
			get{ return(this.getBoolValue(_gameRegistryKey,"GENERATEARTORDERS","1")); }
			set{ setValue(_gameRegistryKey,"GENERATEARTORDERS",(value)?"1":"0"); }
		}

		public bool ByTeam
		{
			get{ return(this.getBoolValue(_gameRegistryKey,"PD_ByTeam","1")); }
			set{ setValue(_gameRegistryKey,"PD_ByTeam",(value)?"1":"0"); }
		}

		public bool ByAllies
		{
			get{ return(this.getBoolValue(_gameRegistryKey,"PD_ByAllies","1")); }
			set{ setValue(_gameRegistryKey,"PD_ByAllies",(value)?"1":"0"); }
		}

		public bool PFShowAmbushes
		{
			get{ return(this.getBoolValue(_gameRegistryKey,"PD_TeamWorldsOrFleetsThatAmbushed","1")); }
			set{ setValue(_gameRegistryKey,"PD_TeamWorldsOrFleetsThatAmbushed",(value)?"1":"0"); }
		}

		public bool PFShowCapturedWorlds
		{
			get{ return(this.getBoolValue(_gameRegistryKey,"PD_TeamWorldsCaptured","1")); }
			set{ setValue(_gameRegistryKey,"PD_TeamWorldsCaptured",(value)?"1":"0"); }
		}

		public bool PFShowCapturedFleets
		{
			get{ return(this.getBoolValue(_gameRegistryKey,"PD_TeamFleetsCaptured","1")); }
			set{ setValue(_gameRegistryKey,"PD_TeamFleetsCaptured",(value)?"1":"0"); }
		}

		public bool PFShowInvadingFleets
		{
			get{ return(this.getBoolValue(_gameRegistryKey,"PD_NonTeamFleetsAtTeamWorlds","1")); }
			set{ setValue(_gameRegistryKey,"PD_NonTeamFleetsAtTeamWorlds",(value)?"1":"0"); }
		}

		public bool PFShowEnemyFleetsAtNeutralWorlds
		{
			get{ return(this.getBoolValue(_gameRegistryKey,"PD_nonTeamFleetsAtNeutralWorldsWithTeamFleets","1")); }
			set{ setValue(_gameRegistryKey,"PD_nonTeamFleetsAtNeutralWorldsWithTeamFleets",(value)?"1":"0"); }
		}	

		public bool PFShowCurrentInformation
		{
			get{ return(this.getBoolValue(_gameRegistryKey,"PD_CurrentInformation","1")); }
			set{ setValue(_gameRegistryKey,"PD_CurrentInformation",(value)?"1":"0"); }
		}

		public bool OFShowCapturedWorlds
		{
			get{ return(this.getBoolValue(_gameRegistryKey,"PD_EnemyWorldsCaptured","1")); }
			set{ setValue(_gameRegistryKey,"PD_EnemyWorldsCaptured",(value)?"1":"0"); }
		}

		public bool OFShowCapturedFleets
		{
			get{ return(this.getBoolValue(_gameRegistryKey,"PD_EnemyFleetsCaptured","1")); }
			set{ setValue(_gameRegistryKey,"PD_EnemyFleetsCaptured",(value)?"1":"0"); }
		}

		public bool OFShowInvasionFleets
		{
			get{ return(this.getBoolValue(_gameRegistryKey,"PD_TeamFleetsAtEnemyWorlds","1")); }
			set{ setValue(_gameRegistryKey,"PD_TeamFleetsAtEnemyWorlds",(value)?"1":"0"); }
		}

		public bool OFShowEnemyFleetsAtNeutralWorlds
		{
			// This subkey name ends in "1", which keeps it apart from the similar
			// PFShowEnemyFleetsAtNeutralWorlds entry; PFShowCurrentInformation and
			// OFShowCurrentInformation are separated the same way.
			get{ return(this.getBoolValue(_gameRegistryKey,"PD_nonTeamFleetsAtNeutralWorldsWithTeamFleets1","1")); }
			set{ setValue(_gameRegistryKey,"PD_nonTeamFleetsAtNeutralWorldsWithTeamFleets1",(value)?"1":"0"); }
		}

		public bool OFShowCurrentInformation
		{
			get{ return(this.getBoolValue(_gameRegistryKey,"PD_CurrentInformation1","1")); }
			set{ setValue(_gameRegistryKey,"PD_CurrentInformation1",(value)?"1":"0"); }
		}

		public bool GeneratePlunderOrders
		{
			get{ return(this.getBoolValue(_gameRegistryKey,"GENERATEPLUNDERORDERS","0")); }
			set{ setValue(_gameRegistryKey,"GENERATEPLUNDERORDERS",(value)?"1":"0"); }
		}

		public bool AnnotateOrders
		{
			get{ return(this.getBoolValue(_globalRegistryKey,"ANNOTATEORDERS","1")); }
			set{ setValue(_globalRegistryKey,"ANNOTATEORDERS",(value)?"1":"0"); }
		}

		public bool LongWorldHeaders
		{
			get{ return(this.getBoolValue(_globalRegistryKey,"LONGWORLDHEADERS","1")); }
			set{ setValue(_globalRegistryKey,"LONGWORLDHEADERS",(value)?"1":"0"); }
		}

		public bool ShowAllFleets
		{
			get{ return(this.getBoolValue(_globalRegistryKey,"SHOWALLFLEETS","1")); }
			set{ setValue(_globalRegistryKey,"SHOWALLFLEETS",(value)?"1":"0"); }
		}

		public int CurrentTurn
		{
			get { return(this.getIntValue(_gameRegistryKey,"TURN","1"));  }
			set	{ setValue(_gameRegistryKey,"TURN",value.ToString()); }
		}

		public int StartTurnControl
		{
			get { return(this.getIntValue(_gameRegistryKey,"STARTTURNCONTROL","0"));  }
			set	{ setValue(_gameRegistryKey,"STARTTURNCONTROL",value.ToString()); }
		}

		public int UnloadOrderThreshold
		{
			get { return(this.getIntValue(_gameRegistryKey,"UNLOADORDERTHRESHOLD","50"));  }
			set	{ setValue(_gameRegistryKey,"UNLOADORDERTHRESHOLD",value.ToString()); }
		}

		public int RingWorld
		{
			get { return(this.getIntValue(_gameRegistryKey,"RINGWORLD","0"));  }
			set	{ setValue(_gameRegistryKey,"RINGWORLD",value.ToString()); }
		}

		public int RingLimit
		{
			get { return(this.getIntValue(_gameRegistryKey,"RINGLIMIT","0"));  }
			set	{ setValue(_gameRegistryKey,"RINGLIMIT",value.ToString()); }
		}

		public string MapFilePath
		{
			// Falls back to TurnSheetPath when no map path is stored; TurnSheetPath in turn
			// defaults to "".
			get	{ return(this.getStringValue(_gameRegistryKey,"MAPFILEPATH",TurnSheetPath)); }
			set	{ setValue(_gameRegistryKey,"MAPFILEPATH",value); }
		}

		public string GameNames
		{
			get{ return(this.getStringValue(_accountRegistryKey,"GAMENAME","")); }
			set{ setValue(_accountRegistryKey,"GAMENAME",value); }
		}

		public SortedList GameNamesList
		{
			get 
			{ 
				SortedList slist = new SortedList();
			
				// Both key and value are the trimmed match. SortedList.Add throws on a duplicate
				// key, so a stored string that repeats a name makes this getter throw.
				MatchCollection matches = GarroVex.Form.BlankDelimitedWordRegex.Matches(GameNames);
				for(int i=0; i<matches.Count; i++)
				{		
					slist.Add(matches[i].Value.Trim(),matches[i].Value.Trim());
				}
			
				return slist;
			}
		
			set 
			{				
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				// Joins the entries in sorted-index order with single spaces and trims the
				// trailing one; an empty list stores "".
				for(int i=0; i<value.Count; i++)
				{
					sb.Append(value.GetByIndex(i).ToString());
					sb.Append(" ");
				}
				GameNames = sb.ToString().Trim();
			}
		}

		public string MapFileName
		{
			get	
			{ 
				// Slashes are replaced so the default stays a single file name, e.g. game
				// "Alpha/Beta" gives "Alpha_Beta.map".
				string defaultFileName = GarroVex.Form.GameName + ".map";
				defaultFileName = defaultFileName.Replace(@"\","_");
				defaultFileName = defaultFileName.Replace(@"/","_");
				return(this.getStringValue(_gameRegistryKey,"MAPFILENAME",defaultFileName)); 
			}
			set
			{ 
				setValue(_gameRegistryKey,"MAPFILENAME",value); 
			}
		}

		public int MapZoomFactor
		{
			get
			{
				// This is the only game-scoped property that checks for a missing game key: it
				// reads as 100 and the setter does nothing until a game key is assigned.
				if(_gameRegistryKey != null)
				return(this.getIntValue(_gameRegistryKey,"MAPZOOMFACTOR","100"));
				else
					return 100;
			}
		
			set
			{
				if(_gameRegistryKey != null)
					setValue(_gameRegistryKey, "MAPZOOMFACTOR", value.ToString());
			}			
		}

		

		public string OrderFilePath
		{
			get	{ return(this.getStringValue(_gameRegistryKey,"ORDERFILEPATH",TurnSheetPath)); }
			// Always stores the path with a trailing backslash, e.g. "C:\Turns" becomes
			// "C:\Turns\". A null value throws on EndsWith.
			set	{ setValue(_gameRegistryKey,"ORDERFILEPATH",value+((!value.EndsWith(@"\"))?@"\":"" )); }
		}

		public string UseridList
		{
			get{ return(this.getStringValue(_globalRegistryKey,"USERIDLIST","")); }
			set{ setValue(_globalRegistryKey,"USERIDLIST",value); }
		}
	
		public bool AutoGenerateOrderTemplate
		{
			get{ return(this.getBoolValue(_globalRegistryKey,"AUTOGENERATE","1")); }
			set{ setValue(_globalRegistryKey,"AUTOGENERATE",(value)?"1":"0"); }
		}


		public SortedList AccountList
		{
			get 
			{ 
				SortedList slist = new SortedList();
			
				// Parses UseridList the same way GameNamesList parses GameNames, with the same
				// duplicate-key behaviour.
				MatchCollection matches = GarroVex.Form.BlankDelimitedWordRegex.Matches(UseridList);
				for(int i=0; i<matches.Count; i++)
				{		
					slist.Add(matches[i].Value.Trim(),matches[i].Value.Trim());
				}
			
				return slist;
			}
		
			set 
			{				
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				for(int i=0; i<value.Count; i++)
				{
					sb.Append(value.GetByIndex(i).ToString());
					sb.Append(" ");
				}
				UseridList = sb.ToString().Trim();
			}
		}

		public bool ShowSummaryPageFirst
		{
			get{ return(this.getBoolValue(_globalRegistryKey,"SHOWSUMMARYPAGEFIRST","0")); }
			set{ setValue(_globalRegistryKey,"SHOWSUMMARYPAGEFIRST",(value)?"1":"0"); }
		}

		public string OrderFileName
		{
			get	
			{
				// The name is keyed by primary player and turn, e.g. player "Kor" on turn 12 reads
				// "Kor_ORDERFILENAME_12". The turn comes from GameStore, not from this class's
				// CurrentTurn.
				string registryKeyName = GameStore.Current.PrimaryPlayer.Name
					+"_ORDERFILENAME_"
					+ GameStore.Current.CurrentTurn.ToString();
				// OpenSubKey returns null when the key is absent, so unlike the other getters this
				// read creates nothing. The key is closed once read.
				RegistryKey rk = this._gameRegistryKey.OpenSubKey(registryKeyName);
				string name;
				if (rk!=null)
				{
					name = (string)rk.GetValue("Data","");
					rk.Close();
				}
				else
				{
					// Without a stored name, the same example gives "Kor_TURNOUT_12.txt".
					name = GameStore.Current.PrimaryPlayer.Name
						+ "_TURNOUT_" 
						+ GameStore.Current.CurrentTurn.ToString()
						+ ".txt";
				}
				return name; 
			}
			set 
			{	
				// The key name is computed from the player and turn at the time of setting, so the
				// same value must be read back while GameStore has the same player and turn.
				string registryKeyName = GameStore.Current.PrimaryPlayer.Name
					+"_ORDERFILENAME_"
					+ GameStore.Current.CurrentTurn.ToString();
				setValue(_gameRegistryKey,registryKeyName,value); 
			}
		}

		public string PreviousOrderFileName
		{
			get	
			{
				// On turn 1 this looks up turn 0, which falls back to "<player>_TURNOUT_0.txt"
				// unless such a key was written.
				int turnNumber = GameStore.Current.CurrentTurn-1;
				string registryKeyName = GameStore.Current.PrimaryPlayer.Name
					+"_ORDERFILENAME_"
					+ turnNumber.ToString();
				RegistryKey rk = this._gameRegistryKey.OpenSubKey(registryKeyName);
				string name;
				if (rk!=null)
				{
					name = (string)rk.GetValue("Data","");
					rk.Close();
				}
				else
				{
					name = GameStore.Current.PrimaryPlayer.Name
						+ "_TURNOUT_" 
						+ turnNumber.ToString()
						+ ".txt";
				}
				return name; 
			}
		}

		public string TurnSheetPath
		{
			get	{ return(this.getStringValue(_gameRegistryKey,"TURNSHEETPATH","")); }
			set	{ setValue(_gameRegistryKey,"TURNSHEETPATH",value); }
		}

		public string RealName
		{
			get{ return(this.getStringValue(_accountRegistryKey,"REALNAME","")); }
			set{ setValue(_accountRegistryKey,"REALNAME",value); }
		}

		public string UserId
		{
			get{ return(this.getStringValue(_accountRegistryKey,"STARCONUSERID","")); }
			set{ setValue(_accountRegistryKey,"STARCONUSERID",value); }
		}

		public string SecurityCode
		{
			get{ return(this.getStringValue(_accountRegistryKey,"SECURITYCODE","")); }
			set{ setValue(_accountRegistryKey,"SECURITYCODE",value); }
		}

		public string PlayerNames
		{
			get{ return(this.getStringValue(_gameRegistryKey,"PLAYERNAME","")); }
			set{ setValue(_gameRegistryKey,"PLAYERNAME",value); }
		}
		public ArrayList PlayerNamesList
		{
			get 
			{ 
				ArrayList alist = new ArrayList();

				// An ArrayList keeps stored order and duplicates, unlike the sorted account and
				// game lists.
				MatchCollection matches = GarroVex.Form.BlankDelimitedWordRegex.Matches(PlayerNames);
				for(int i=0; i<matches.Count; i++)
				{		
					alist.Add(matches[i].Value.Trim());
				}

				return alist;
			}
			set 
			{				
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				for(int i=0; i<value.Count; i++)
				{
					sb.Append(value[i].ToString());
					sb.Append(" ");
				}
				PlayerNames = sb.ToString().Trim();
			}
		}

		public string PlayerList
		{
			get{ return(this.getStringValue(_gameRegistryKey,"PLAYERLIST","")); }
			set{ setValue(_gameRegistryKey,"PLAYERLIST",value); }
		}

		public string TeamList
		{
			get{ return(this.getStringValue(_gameRegistryKey,"TEAMLIST","")); }
			set{ setValue(_gameRegistryKey,"TEAMLIST",value); }
		}

		public string TeamPlayers(string teamName)
		{
			// The team name is used directly as the subkey name, and reading an unknown team
			// creates an empty subkey for it.
			return (this.getStringValue(_gameRegistryKey,teamName,""));
		}

	}
}
