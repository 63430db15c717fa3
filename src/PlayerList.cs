/*
 * Keeps players in a SortedList keyed by their trimmed name and links each player to a team list
 * held in GameStore.Current.TeamList. The one-argument findOrCreate gives a new player a
 * one-member team named TEAM_ plus the name. The three-argument form moves an existing or new
 * player out of its current team into a given one, and drops the old team once it is empty.
 */
using System;
using System.Collections;


namespace GarroVex
{
  public class PlayerList : SortedList
  {
    public PlayerList()
    {
    }

    public Player find(string playerName)
    {
      // Trimming here matches findOrCreate, which stores its keys trimmed, so padded input still
      // finds the player; a name that is not present yields null from the SortedList indexer.
      playerName = playerName.Trim();
			return (Player) this[playerName];
    }
    
    public Player findOrCreate(string playerName)
    {
      playerName = playerName.Trim();
      Player player;
      int keyIndex = IndexOfKey(playerName);
			if(keyIndex == -1)
			{
				player = new Player();
				player.Name = playerName;
				if(player.Name == "" || player.Name == "?")
				{
					player.Id = 0;
				}
				Add(playerName, player);
        player.TeamName = "TEAM_" + playerName;
        PlayerList teamPlayers = new PlayerList();
        teamPlayers.Add(playerName, player);
        if(!GameStore.Current.TeamList.ContainsKey(player.TeamName))
        {
          GameStore.Current.TeamList.Add(player.TeamName, teamPlayers);
        }
      }
      else
      {
        player = (Player) GetByIndex(keyIndex);
      }
      return player;
    }

    public Player findOrCreate(string playerName, PlayerList teamPlayers, string teamName)
    {
      playerName = playerName.Trim();
      Player player; 
      int keyIndex = IndexOfKey(playerName);
			if(keyIndex == -1)
			{
				player = new Player();
				player.Name = playerName;
				Add(playerName, player);
      }
      else
      {
        player = (Player) GetByIndex(keyIndex);
      }
      if(player.TeamName != "")
      {
        PlayerList playerTeam = (PlayerList) GameStore.Current.TeamList[player.TeamName];
        playerTeam.Remove(playerName);
        if(playerTeam.Count == 0)
        {
          GameStore.Current.TeamList.Remove(player.TeamName);
        }
      }
      player.TeamName = teamName;
      teamPlayers.Add(playerName, player);
     return player;
    }
  }
}
