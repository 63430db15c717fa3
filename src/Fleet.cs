/*
 * Turns fleet reports from a turn sheet into shared Fleet objects and formats them back into one
 * line of text. Both parse overloads fetch the fleet by id from GameStore.Current.Fleets, so
 * repeated sightings update one object, and they move it into the Fleets table of the world it was
 * seen at. lastUpdateTurn decides whether a sighting replaces the stored attributes and artifacts
 * or is merged into them. The game type on GameStore.Current picks between StarWeb and StarCon
 * text in both parsing and formatting.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Text.RegularExpressions;

namespace GarroVex
{
	/// <summary>
	/// Summary description for Fleet.
	/// </summary>
	public class Fleet : ModelItem
	{
		public ArtifactList Artifacts;
		/// <summary>
		/// The world the fleet was last placed at; the parse methods take the fleet out of this
		/// world's Fleets table before adding it to the new one, so it is listed under one world at
		/// a time.
		/// </summary>
		public World World;
		public long Ships;
		public string ShipClass = "";
		public FleetPath HistoricalFleetPath; 

		public Fleet() : base()
		{
			Artifacts = new ArtifactList();
			Attributes = new AttributeList();
			HistoricalFleetPath = new FleetPath(this);
		}

		public Player getHistoricalOwner()
		{
			// try to see if there is "lost by" attribute.  If so it is historical owner...
			Attribute lostBy = (Attribute)Attributes["Lost by"];
			bool isStarWeb = GameStore.Current.GameType == GameStore.GameTypes.StarWeb;
			string open_bracket = isStarWeb ? "[" : "<";
			string close_bracket = isStarWeb ? "]" : ">";
			if ( lostBy != null )
			{
				// The brackets are stripped before lookup, so a StarCon value "<Empire>" finds or
				// creates the player "Empire".
				return GameStore.Current.Players.findOrCreate(lostBy.Value.Replace(open_bracket,"").Replace(close_bracket,"").Trim());
			}
			else
			{
				return owner();
			}
		}

		/// <summary>
		/// Builds the display line from the id, the owner's name, the ship count and every
		/// attribute's own format() text, in list order.
		/// </summary>
		public string format()
		{
			string fleetString;
			bool isStarWeb = GameStore.Current.GameType == GameStore.GameTypes.StarWeb;
			if ( isStarWeb )
			{
				// With Id 12, owner "Empire" and 5 ships this gives "F12[Empire]=5"; two
				// attributes then add " (a,b)" with no comma after the last one.
				fleetString = "F" + this.Id + "[" + this.owner().Name + "]=" + Ships;

				if ( Attributes.Count > 0 )
				{
					fleetString += " (";
					for ( int a=0; a<Attributes.Count; a++ )
					{
						Attribute attrib = (Attribute)Attributes.GetByIndex(a);
						fleetString += attrib.format();
						if ( a + 1 != Attributes.Count )
							fleetString += ",";
					}
					fleetString += ")";
				}
			}
			else		//StarCon
			{
				if ( !Profile.Current.ClassicStarConView )
				{
					// Codes "1" to "3" map to class names and any other code is shown as it
					// stands, so "2" gives "Explorer#12<Empire>=5"; an empty code becomes
					// "Unknown".
					string shipClass = ShipClass=="1" ? "Standard" : ShipClass=="2" ? "Explorer" : ShipClass=="3" ? "Battlecruiser" : ShipClass;
					if ( shipClass == "" )
						shipClass = "Unknown";
					fleetString = shipClass + "#" + this.Id + "<" + this.owner().Name + ">=" + Ships;
				}
				else
				{
					// The classic layout keeps the raw class code, so class "2" with 5 ships on
					// fleet 12 gives "S12<Empire>[2:5]".
					fleetString = "S" + this.Id + "<" + this.owner().Name + ">[" + ShipClass + ":" + Ships + "]";
				}

				if ( Attributes.Count > 0 )
				{
					// Unlike StarWeb, StarCon attributes follow a comma rather than sitting in
					// parentheses.
					fleetString += ",";
					for ( int a=0; a<Attributes.Count; a++ )
					{
						Attribute attrib = (Attribute)Attributes.GetByIndex(a);
						fleetString += attrib.format();
						if ( a + 1 != Attributes.Count )
							fleetString += ",";
					}
				}
			}
			
			return fleetString;
		}
		/// <summary>
		/// Reads one fleet element child by child; NUMBER must come before OWNER and the other
		/// children, because every later case uses the fleet it looks up. Unknown children are
		/// passed to the attribute parser.
		/// </summary>
		public static Fleet parse(XmlNode fleetNode, World world, int turn, string turnPlayer)
		{
			Fleet fleet = null;
			for ( int i=0; i<fleetNode.ChildNodes.Count; i++ )
			{
				XmlNode node = fleetNode.ChildNodes.Item(i);
				switch (node.Name)
				{
					case "NUMBER":	
						long fleetId = System.Convert.ToInt32(node.InnerText);
						fleet = GameStore.Current.Fleets.findOrCreate(fleetId);
						break;
					case "OWNER":
						Player owner = GameStore.Current.Players.findOrCreate(node.InnerText);
						// lastUpdateTurn is compared before setLastUpdateTurn runs below, so this
						// still sees the turn of the previous sighting.
						if ( fleet.lastUpdateTurn() < turn )		// this is latest knowledge of this fleet, clear stale attributes/artifacts
						{
							fleet.Attributes.Clear();
							fleet.Artifacts.Clear();
						}
						else if ( fleet.lastUpdateTurn() == turn )
						{
							// A second report in the same turn replaces the first only when the
							// stored owner is "Cloaked" or is the primary player of the sheet.
							if ( fleet.owner() != null && ( fleet.owner().Name == "Cloaked" || fleet.owner() == GameStore.Current.TurnSheetPrimaryPlayer ) )
							{
								fleet.Attributes.Clear();
								fleet.Artifacts.Clear();
							}
							else
							{
								// Returning here leaves the remaining children, such as ENERGY,
								// CLASS and ARTIFACTS, unread.
								return fleet;			// we've already parsed this fleet, 2 sources of details first source wins
							}
						}
						// The fleet leaves its old world's table before joining the new one.
						if ( fleet.World != null )
							fleet.World.Fleets.Remove(fleet.Id);
						fleet.setOwner(owner);
						fleet.World = world;
						fleet.setLastUpdateTurn(turn);
						world.Fleets.Add(fleet.Id, fleet);	
						break;
					case "ENERGY":
						fleet.Ships = System.Convert.ToInt32(node.InnerText);
						break;
					case "CLASS":
						fleet.ShipClass = node.InnerText;
						break;
					case "ARTIFACTS":
						ArtifactList.parse(node, world, fleet);
						break;
					default:
						fleet.Attributes.parse(node, turn, Attribute.AttributeTypes.Fleet, fleet);
						break;
				}
			}
			return fleet;
		}

		/// <summary>
		/// Parses the text form through the shared FleetParser regex, reading the named groups id,
		/// owner, ships, shipclass, attributes and artlist; returns null when the text does not
		/// match.
		/// </summary>
		public static Fleet parse(string buffer, World world, int turn, string turnPlayer)
		{
			Match fleetsMatch = GameStore.Current._swap.FleetParser.Match(buffer);
			if ( fleetsMatch.Success )
			{
				long fleetId = System.Convert.ToInt32(fleetsMatch.Groups["id"].Value);
				Fleet fleet = GameStore.Current.Fleets.findOrCreate(fleetId);
				if ( fleet.World != null )
					fleet.World.Fleets.Remove(fleetId);
				// As in the XML form, a sighting from a later turn drops the stored attributes and
				// artifacts before new ones are read.
				if ( fleet.lastUpdateTurn() < turn )		// this is latest knowledge of this fleet, clear stale attributes/artifacts
				{
					fleet.Attributes.Clear();
					fleet.Artifacts.Clear();
				}
				fleet.World = world;
				fleet.setOwner(GameStore.Current.Players.findOrCreate(fleetsMatch.Groups["owner"].Value));
				// This runs after setOwner, so a same-turn report is re-read in full once the new
				// owner is the primary player; other same-turn reports add to what is already
				// stored.
				if ( fleet.lastUpdateTurn() == turn && fleet.owner()== GameStore.Current.TurnSheetPrimaryPlayer )		
				{
					fleet.Attributes.Clear();
					fleet.Artifacts.Clear();
				}
				fleet.Ships = System.Convert.ToInt32(fleetsMatch.Groups["ships"].Value);
				if ( GameStore.Current.GameType == GameStore.GameTypes.StarCon )
					fleet.ShipClass = fleetsMatch.Groups["shipclass"].Value;
				fleet.setLastUpdateTurn(turn);
				fleet.Attributes.parse(fleetsMatch.Groups["attributes"].Value, turn, Attribute.AttributeTypes.Fleet, fleet);
				if ( GameStore.Current.GameType == GameStore.GameTypes.StarCon )
				{
					string artifactList="";
					// Walking from the end lets RemoveAt delete an entry without moving the ones
					// still to be checked.
					for ( int i = fleet.Attributes.Count-1; i >=0; i-- )
					{
						Attribute a = (Attribute)fleet.Attributes.GetByIndex(i);	
						Match artifactMatch = GameStore.Current._swap.ArtifactParser.Match(a.Name);	
						if ( artifactMatch.Success )
						{
							fleet.Attributes.RemoveAt(i);		// artifacts seem to come in attribute fields sometimes
							// Matching names are gathered into one space-separated list, so the
							// artifact parser sees them as it would see a regular artifact field.
							artifactList += a.Name + " ";
						}
					}
					// When no attribute matched, an empty string is passed.
					ArtifactList.parse(artifactList.Trim(),world,fleet);
				}
				else
				{
					ArtifactList.parse(fleetsMatch.Groups["artlist"].Value.Trim(),world,fleet);
				}
				world.Fleets.Add(fleetId, fleet);
				return fleet;
			}
			return null;
		}
	}
}
