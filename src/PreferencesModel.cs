/*
 * Loads account, game and team preferences from Profile.Current and registry keys into nested
 * Account, Game and Team objects, and persistModelData writes that tree back. Reading and writing
 * share one Profile, ModelProfile, whose AccountRegistryKey and GameRegistryKey are repointed
 * before each account's or game's properties are touched. Lists of account numbers, game ids,
 * players and team members are stored as blank-separated strings and split again with
 * GarroVex.Form.BlankDelimitedWordRegex. The selected account and game are saved as positions
 * counted from the end of their sorted list.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;

namespace GarroVex
{
  public class PreferencesModel
  {
    /// <summary>
    /// Keyed by AccountNumber; this sorted order is the order persistModelData writes and
    /// loadAccountData reads back, and the saved LastUserid position depends on it.
    /// </summary>
    public SortedList         Accounts = new SortedList();
    /// <summary>
    /// Accounts whose registry keys processDeletions removes at the next persistModelData, before
    /// this list is cleared.
    /// </summary>
    public SortedList         DeletedAccounts = new SortedList();
    public bool               AutoGenerateOrderTemplate;
    public Profile.GenerationOrders GenerationOrder;
    public bool               AnnotateOrders;
    public bool               ShowAllFleets;
    public bool               LongWorldHeaders;
    public bool               Classic;
    private Account           _currentAccount;
    /// <summary>
    /// Shared cursor over the registry: Account, Game and Team code read and write through it after
    /// pointing its keys at the right subkey, so constructing one Game changes the key that the
    /// next read uses.
    /// </summary>
    private Profile           ModelProfile = new Profile();

    public PreferencesModel()
    {
      loadModelData();
    }

    /// <summary>
    /// Copies the global switches from Profile.Current, then rebuilds Accounts, which in turn
    /// builds each Game and Team.
    /// </summary>
    public void loadModelData()
    {
      AutoGenerateOrderTemplate = Profile.Current.AutoGenerateOrderTemplate;
      GenerationOrder = Profile.Current.GenerationOrder;
      AnnotateOrders = Profile.Current.AnnotateOrders;
      ShowAllFleets = Profile.Current.ShowAllFleets;
      LongWorldHeaders = Profile.Current.LongWorldHeaders;
      Classic = Profile.Current.ClassicStarConView;
      loadAccountData();
    }

    /// <summary>
    /// Inside each loop the key is set first and the property assignments come after, so reordering
    /// them would write into the previous account's or game's key.
    /// </summary>
    public void persistModelData()
    {
      // Runs before the writes, so a key that is both deleted and still listed is removed first
      // and then re-created by CreateSubKey below.
      processDeletions();
      StringBuilder accountList = new StringBuilder();
      for(int ctA=0; ctA<Accounts.Count; ctA++)
      {
        Account account = (Account) Accounts.GetByIndex(ctA);
        accountList.Append(account.AccountNumber);
        accountList.Append(" ");
        ModelProfile.AccountRegistryKey = Profile.Current.RootRegistryKey.CreateSubKey(account.AccountNumber);
        ModelProfile.RealName = account.RealName;
        ModelProfile.UserId = account.UserId;
        ModelProfile.SecurityCode = account.SecurityCode;
                
        StringBuilder gameList = new StringBuilder();
        for(int ctG=0; ctG<account.Games.Count; ctG++)
        {
          Game game = (Game) account.Games.GetByIndex(ctG);
          gameList.Append(game.GameId);
          gameList.Append(" ");
          // Game key name is the account number plus the upper-cased game id with each slash
          // doubled, e.g. account 12 and game ab/c give 12AB//C; loadGameData and deleteGame build
          // the same name.
          ModelProfile.GameRegistryKey = Profile.Current.RootRegistryKey.CreateSubKey(account.AccountNumber + game.GameId.ToUpper().Replace("/", "//"));
          ModelProfile.PlayerNames = game.PlayerName;
          // Guarantees a trailing backslash: C:\Turns becomes C:\Turns\ while C:\Turns\ is kept as
          // it is.
          ModelProfile.TurnSheetPath = game.GamePath + (game.GamePath.EndsWith(@"\") ? "" : @"\");
          ModelProfile.GenerateArtOrders = game.IncludeArtOrders;
          ModelProfile.GeneratePlunderOrders = game.IncludePlunderOrders;
          ModelProfile.UnloadOrderThreshold = game.UnloadOrderThreshold;
          ModelProfile.ByTeam = game.ByTeam;
          ModelProfile.ByAllies = game.ByAllies;
          ModelProfile.PFShowAmbushes = game.PFShowAmbushes;
          ModelProfile.PFShowCapturedWorlds = game.PFShowCapturedWorlds;
          ModelProfile.PFShowCapturedFleets = game.PFShowCapturedFleets;
          ModelProfile.PFShowInvadingFleets = game.PFShowInvadingFleets;
          ModelProfile.PFShowEnemyFleetsAtNeutralWorlds = game.PFShowEnemyFleetsAtNeutralWorlds;
          ModelProfile.PFShowCurrentInformation = game.PFShowCurrentInformation;
          ModelProfile.OFShowCapturedWorlds = game.OFShowCapturedWorlds;
          ModelProfile.OFShowCapturedFleets = game.OFShowCapturedFleets;
          ModelProfile.OFShowInvasionFleets = game.OFShowInvasionFleets;
          ModelProfile.OFShowEnemyFleetsAtNeutralWorlds = game.OFShowEnemyFleetsAtNeutralWorlds;
          ModelProfile.OFShowCurrentInformation = game.OFShowCurrentInformation;

          StringBuilder playerList = new StringBuilder();
          for(int ctR=0;ctR<game.PlayerList.Count;ctR++)
          {
            playerList.Append(game.PlayerList.GetByIndex(ctR));
            playerList.Append(" ");
          }
          // Values are joined by single blanks, e.g. A and B give "A B"; Trim drops the last blank
          // and leaves "" for an empty list.
          ModelProfile.PlayerList = playerList.ToString().Trim();
          
          StringBuilder teamList = new StringBuilder();
          for(int ctT=0; ctT<game.TeamList.Count; ctT++)
          {
            Team team = (Team) game.TeamList.GetByIndex(ctT);
            teamList.Append(team.TeamId);
            teamList.Append(" ");
            // Makes sure a subkey named after the team exists; Team.loadTeamData later reads its
            // member list from the Data value of a subkey with this name.
            ModelProfile.GameRegistryKey.CreateSubKey(team.TeamId).Close();

            StringBuilder teamMembers = new StringBuilder();
            for(int ctTM=0; ctTM<team.TeamMembers.Count; ctTM++)
            {
              teamMembers.Append(team.TeamMembers.GetByIndex(ctTM));
              teamMembers.Append(" ");
            }
            ModelProfile.setValue(ModelProfile.GameRegistryKey, team.TeamId, teamMembers.ToString().Trim());
          }
          ModelProfile.TeamList = teamList.ToString().Trim();
        }
        ModelProfile.GameNames = gameList.ToString().Trim();
        // Stored counted from the end: with 3 games and the current one at index 0 this is 2, and
        // loadGameList picks the game where Count-1-ct equals it. No current game gives
        // IndexOfValue -1 and a value of Count, which matches nothing on reload.
        ModelProfile.LastGame = account.Games.Count - 1 - account.Games.IndexOfValue(account.CurrentGame);
      }
      Profile.Current.UseridList = accountList.ToString().Trim();
      // Same end-counted position as LastGame, taken over the sorted Accounts.
      Profile.Current.LastUserid = Accounts.Count - 1 - Accounts.IndexOfValue(CurrentAccount);
      ModelProfile.ClassicStarConView = Classic;
      ModelProfile.AutoGenerateOrderTemplate = AutoGenerateOrderTemplate;
      ModelProfile.GenerationOrder = GenerationOrder;
      ModelProfile.AnnotateOrders = AnnotateOrders;
      ModelProfile.ShowAllFleets = ShowAllFleets;
      ModelProfile.LongWorldHeaders = LongWorldHeaders;
    }

    /// <summary>
    /// Removes registry keys for deleted accounts and, in the remaining accounts, for deleted
    /// games; both lists are cleared so a later persist does not try to delete the same keys again.
    /// </summary>
    private void processDeletions()
    {
      for(int ctA=0; ctA<DeletedAccounts.Count; ctA++)
      {
        deleteAccount((Account) DeletedAccounts.GetByIndex(ctA));
      }
      for(int ctA=0; ctA<Accounts.Count; ctA++)
      {
        Account account = (Account) Accounts.GetByIndex(ctA);
        for(int ctG=0; ctG<account.DeletedGames.Count; ctG++)
        {
          deleteGame((Game) account.DeletedGames.GetByIndex(ctG));
        }
        account.DeletedGames.Clear();
      }
      DeletedAccounts.Clear();
    }

    private void deleteAccount(Account account)
    {
      // Game keys sit beside the account key under the root, not inside it, because their name is
      // the account number followed by the game id, so the account's DeleteSubKeyTree does not
      // reach them and each game is deleted here.
      for(int ctG=0; ctG<account.Games.Count; ctG++)
      {
        deleteGame((Game) account.Games.GetByIndex(ctG));
      }
      for(int ctG=0; ctG<account.DeletedGames.Count; ctG++)
      {
        deleteGame((Game) account.DeletedGames.GetByIndex(ctG));
      }
      account.DeletedGames.Clear();
      Profile.Current.RootRegistryKey.DeleteSubKeyTree(account.AccountNumber);
    }

    private void deleteGame(Game game)
    {
      // The key name is built as in loadGameData and persistModelData.
      Profile.Current.RootRegistryKey.DeleteSubKeyTree(game.Account.AccountNumber + game.GameId.ToUpper().Replace("/", "//"));
    }

    public Account CurrentAccount
    {
      get{return _currentAccount;}
      set{_currentAccount = value;}
    }

    /// <summary>
    /// Follows CurrentAccount; with no account it reads null and assignments are ignored.
    /// </summary>
    public Game CurrentGame
    {
      get
      {
        if(CurrentAccount == null)
        {
          return null;
        }
        else
        {
          return CurrentAccount.CurrentGame;
        }
      }
      set
      {
        if(CurrentAccount != null)
        {
          CurrentAccount.CurrentGame = value;
        }
      }
    }

    /// <summary>
    /// Follows CurrentGame the same way, so it is null whenever there is no account or no game.
    /// </summary>
    public Team CurrentTeam
    {
      get
      {
        if(CurrentGame == null)
        {
          return null;
        }
        else
        {
          return CurrentGame.CurrentTeam;
        }
      }
      set
      {
        if(CurrentGame != null)
        {
          CurrentGame.CurrentTeam = value;
        }
      }
    }

    /// <summary>
    /// Rebuilds Accounts from the blank-separated UseridList and makes current the account whose
    /// end-counted position equals LastUserid; e.g. 3 accounts and LastUserid 2 select the first
    /// one (ct 0).
    /// </summary>
    private void loadAccountData()
    {
      Accounts.Clear();
      int lastAccount = Profile.Current.LastUserid;
      MatchCollection accountList = GarroVex.Form.BlankDelimitedWordRegex.Matches(Profile.Current.UseridList);
      for(int ct=0; ct<accountList.Count; ct++)
      {
        Account account = new Account(this, accountList[ct].Value);
        Accounts.Add(account.AccountNumber, account);
        if((accountList.Count -1 - ct) == lastAccount)
        {
          CurrentAccount = account;
        }
      }
    }

    /// <summary>
    /// One account's credentials and games; the constructor loads them straight from the registry.
    /// </summary>
    public class Account
    {
      public SortedList Games = new SortedList();
      public SortedList DeletedGames = new SortedList();
      public string     AccountNumber = "";
      public string     UserId = "";
      public string     RealName = "";
      public string     SecurityCode = "";
      private PreferencesModel _model;
      private Game      _currentGame;
      
      public Account(PreferencesModel model, string accountNumber)
      {
        _model = model;
        AccountNumber = accountNumber.Trim();
        // Points the shared key at this account before reading RealName, UserId, SecurityCode and,
        // in loadGameList, the game names and LastGame.
        _model.ModelProfile.AccountRegistryKey = Profile.Current.RootRegistryKey.CreateSubKey(AccountNumber);
        RealName = _model.ModelProfile.RealName;
        UserId = _model.ModelProfile.UserId;
        SecurityCode = _model.ModelProfile.SecurityCode;
        loadGameList();
      }

      public Game CurrentGame
      {
        get{return _currentGame;}
        set{_currentGame = value;}
      }

      public override string ToString()
      {
        return AccountNumber;
      }

      private void loadGameList()
      {
        Games.Clear();
        MatchCollection gameList = GarroVex.Form.BlankDelimitedWordRegex.Matches(_model.ModelProfile.GameNames);
        int lastGame = _model.ModelProfile.LastGame;
        for(int ct=0; ct<gameList.Count; ct++)
        {
          Game game = new Game(_model, this, gameList[ct].Value);
          // A repeated game id makes SortedList.Add throw; that game is skipped and cannot become
          // current, though its constructor has already opened its registry key.
          try
          {
            Games.Add(game.GameId, game);
            if((gameList.Count -1 - ct) == lastGame)
            {
              CurrentGame = game;
            }
          }
          catch(Exception )
          {
            continue;
          }
        }
      }
    }

    /// <summary>
    /// A team id and its member names, read from a subkey of the game key that is current when the
    /// Team is built.
    /// </summary>
    public class Team
    {
      public string       TeamId = "";
      public SortedList   TeamMembers = new SortedList();
      private PreferencesModel _model;
      private Game _game;
      
      public Team(PreferencesModel model, Game game, string teamId)
      {
        _model = model;
        _game = game;
        TeamId = teamId;
        loadTeamData();
      }

      public override string ToString()
      {
        return TeamId;
      }

      private void loadTeamData()
      {
        // CreateSubKey opens the subkey or creates an empty one, and the "" default covers a
        // missing Data value, so a new team loads with no members; the key is closed straight
        // after reading.
        Microsoft.Win32.RegistryKey teamKey = _model.ModelProfile.GameRegistryKey.CreateSubKey(TeamId);
        string teamText = (string) teamKey.GetValue("Data", "");
        teamKey.Close();
        TeamMembers.Clear();
        for(Match match=GarroVex.Form.BlankDelimitedWordRegex.Match(teamText); match.Success; match=match.NextMatch())
        {
          // Each member name is both key and value; a name repeated in the stored text makes Add
          // throw.
          TeamMembers.Add(match.Groups[1].Value, match.Groups[1].Value);
        }
      }
    }
                                  
    /// <summary>
    /// One game's settings, player list and teams for an account, loaded in the constructor.
    /// </summary>
    public class Game
    {
      public string       GameId = "";
      public string       PlayerName = "";
      public string       GamePath = "";
      public bool         IncludeArtOrders;
      public bool         IncludePlunderOrders;
      public int          UnloadOrderThreshold;
      public SortedList   PlayerList = new SortedList();
      public SortedList   TeamList = new SortedList();
      public bool         ByTeam;
      public bool         ByAllies;
      public bool         PFShowAmbushes;
      public bool         PFShowCapturedWorlds;
      public bool         PFShowCapturedFleets;
      public bool         PFShowInvadingFleets;
      public bool         PFShowEnemyFleetsAtNeutralWorlds;
      public bool         PFShowCurrentInformation;
      public bool         OFShowCapturedWorlds;
      public bool         OFShowCapturedFleets;
      public bool         OFShowInvasionFleets;
      public bool         OFShowEnemyFleetsAtNeutralWorlds;
      public bool         OFShowCurrentInformation;
      private PreferencesModel _model;
      private Account     _account;
      private Team        _currentTeam;
      
      public Game(PreferencesModel model, Account account, string gameId)
      {
        _model = model;
        _account = account;
        GameId = gameId.Trim();
        loadGameData();
      }

      public Team CurrentTeam
      {
        get{return _currentTeam;}
        set{_currentTeam = value;}
      }

      public Account Account
      {
        get{return _account;}
      }

      public override string ToString()
      {
        return GameId;
      }
      
      private void loadGameData()
      {
        // Must run first: every ModelProfile read below, and the Team objects built in
        // loadTeamList, use this key, and the next Game constructed replaces it.
        _model.ModelProfile.GameRegistryKey = Profile.Current.RootRegistryKey.CreateSubKey(_account.AccountNumber + GameId.ToUpper().Replace("/", "//"));
        PlayerName = _model.ModelProfile.PlayerNames;
        GamePath = _model.ModelProfile.TurnSheetPath;
        IncludeArtOrders = _model.ModelProfile.GenerateArtOrders;
        ByTeam = _model.ModelProfile.ByTeam;
        ByAllies = _model.ModelProfile.ByAllies;
        PFShowAmbushes = _model.ModelProfile.PFShowAmbushes;
        PFShowCapturedWorlds = _model.ModelProfile.PFShowCapturedWorlds;
        PFShowCapturedFleets = _model.ModelProfile.PFShowCapturedFleets;
        PFShowInvadingFleets = _model.ModelProfile.PFShowInvadingFleets;
        PFShowEnemyFleetsAtNeutralWorlds = _model.ModelProfile.PFShowEnemyFleetsAtNeutralWorlds;
        PFShowCurrentInformation = _model.ModelProfile.PFShowCurrentInformation;
        OFShowCapturedWorlds = _model.ModelProfile.OFShowCapturedWorlds;
        OFShowCapturedFleets = _model.ModelProfile.OFShowCapturedFleets;
        OFShowInvasionFleets = _model.ModelProfile.OFShowInvasionFleets;
        OFShowEnemyFleetsAtNeutralWorlds = _model.ModelProfile.OFShowEnemyFleetsAtNeutralWorlds;
        OFShowCurrentInformation = _model.ModelProfile.OFShowCurrentInformation;
        IncludePlunderOrders = _model.ModelProfile.GeneratePlunderOrders;
        UnloadOrderThreshold = _model.ModelProfile.UnloadOrderThreshold;
        string playerText = _model.ModelProfile.PlayerList;
        this.PlayerList.Clear();
        for(Match match=GarroVex.Form.BlankDelimitedWordRegex.Match(playerText); match.Success; match=match.NextMatch())
        {
          this.PlayerList.Add(match.Groups[1].Value, match.Groups[1].Value);
        }
        loadTeamList();
      }

      private void loadTeamList()
      {
        if(_model.ModelProfile.GameRegistryKey != null)
        {
          // Team ids come from the Data value of a TEAMLIST subkey, which is created empty if
          // absent; each Team then reads its own subkey while GameRegistryKey still points at this
          // game.
          string teamList = (string) _model.ModelProfile.GameRegistryKey.CreateSubKey("TEAMLIST").GetValue("Data", "");
          TeamList.Clear();
          for(Match match=GarroVex.Form.BlankDelimitedWordRegex.Match(teamList); match.Success; match=match.NextMatch())
          {
            TeamList.Add(match.Groups[1].Value, new Team(_model, this, match.Groups[1].Value));
          }
        }
      }
    }
  }
}
