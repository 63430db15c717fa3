/*
 * A game participant that holds profile strings, lists of related players, scores and notes. Its
 * Id is taken from the number of players in GameStore.Current.Players when it is built. reset
 * clears the per-turn data and keeps the identity fields. Image and ImageIndex map the Type string
 * to a picture. format builds a one-line summary for display.
 */
using System.Collections;
using System.Drawing;

namespace GarroVex
{
  #region Player
  public class Player : ModelItem
  {
    public string Name = "";
    public string Score = "";
    public string Type = "";
    public string RealName = "";
    public string EmailAddress = "";
    public string PlayersYouCanSee = "";
    public string TeamName = "";
    public int Rating = -1;
    public PlayerList Allies;
    public PlayerList Loaders;
    public PlayerList Encountered;
    public PlayerList PlayersYouCanSeeThisTurn;
    public ArrayList ScoringDetails;
    public string Notes = "";
    public PlayerList Vendetta;
    public ArrayList Communications;
    public ArrayList Scores;
    public int LastTurnsheetTurn;
    public bool IsDummyData;

    public Player()
    {
      // Requires GameStore.Current to exist. The Id equals the count of players held there at
      // construction.
      Id = GameStore.Current.Players.Count;
      Attributes = new AttributeList();
      setOwner(this);
      Allies = new PlayerList();
      Loaders = new PlayerList();
      Encountered = new PlayerList();
      PlayersYouCanSeeThisTurn = new PlayerList();
      Vendetta = new PlayerList();
      Communications = new ArrayList();
      Scores = new ArrayList();
      ScoringDetails = new ArrayList();
    }

    public override string ToString()
    {
      // A player with no name shows as "[]".
      return Name != "" ? Name : "[]";
    }

    /// <summary>
    /// Name, Type, RealName, EmailAddress, TeamName, Notes, Rating, Communications and
    /// LastTurnsheetTurn are kept; only the listed fields are cleared.
    /// </summary>
    public void reset()
    {
      Attributes.Clear();
      PlayersYouCanSee = "";
      Scores.Clear();
      Allies.Clear();
      Loaders.Clear();
      Encountered.Clear();
      PlayersYouCanSeeThisTurn.Clear();
      Vendetta.Clear();
      ScoringDetails.Clear();
    }

    public bool isAlliedWith(Player player)
    {
      if (player == null) return false;
      // Allies is looked up by the other player's Name, and a player counts as allied with itself
      // even when it is not in Allies. Null gives false.
      return (Allies.ContainsKey(player.Name) || player == this);
    }

    public Bitmap Image
    {
      get
      {
        // The match is exact and case-sensitive. Any other Type, or a resource entry that is not a
        // Bitmap, gives null.
        switch(Type)
        {
          case "Tenyryl":
            return (GarroVex.Form.BitmapResources["GarroVex.Images.tenyryl.jpg"] as Bitmap);
          case "Fleer Kavor":
            return (GarroVex.Form.BitmapResources["GarroVex.Images.fleerkavor.jpg"] as Bitmap);
          case "Kwillic":
            return (GarroVex.Form.BitmapResources["GarroVex.Images.kwillic.jpg"] as Bitmap);
          case "Menteron":
            return (GarroVex.Form.BitmapResources["GarroVex.Images.menteron.jpg"] as Bitmap);
          case "Rimbarter":
            return (GarroVex.Form.BitmapResources["GarroVex.Images.rimbarter.jpg"] as Bitmap);
          case "Sar D'Kar":
            return (GarroVex.Form.BitmapResources["GarroVex.Images.sardkar.jpg"] as Bitmap);
          case "Techwaar":
            return (GarroVex.Form.BitmapResources["GarroVex.Images.techwaar.jpg"] as Bitmap);
        }

        return null;
      }
    }

    public int ImageIndex
    {
      get
      {
        // The same seven Type names map to 44 through 50 in order, and any other value, including
        // "", gives 51.
        switch(Type)
        {
          case "Tenyryl":
            return 44;
          case "Fleer Kavor":
            return 45;
          case "Kwillic":
            return 46;
          case "Menteron":
            return 47;
          case "Rimbarter":
            return 48;
          case "Sar D'Kar":
            return 49;
          case "Techwaar":
            return 50;
        }

        return 51;
      }
    }

    public string format()
    {
      string str = "";

      // An empty Name gives "" whatever the other fields hold. For example, Name "Vel", Type
      // "Kwillic", RealName "Tam" and no email give Vel:Kwillic "Tam", and an empty Type shows as
      // "?".
      if (Name != "")
      {
        str = Name + ":";
        str += (Type == "" ? "?" : Type);

        if (RealName != "")
          str += " \"" + RealName + "\"";

        if (EmailAddress != "")
          str += " <" + EmailAddress + ">";
      }

      return str;
    }
  }
  #endregion
}
