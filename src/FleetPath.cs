using System;
using System.Collections;
using System.Text.RegularExpressions;
using System.Xml;

namespace GarroVex
{
	/// <summary>
	/// One fleet's route: a list of FleetPathNode hops. A world keeps the routes of the fleets
	/// that moved on from it this turn; a fleet keeps every hop it was seen to make.
	/// </summary>
	public class FleetPath : ArrayList
	{
		public Fleet Fleet;

		public FleetPath(Fleet fleet)
		{
			Fleet = fleet;
		}

		/// <summary>
		/// The fleet followed by its hops, e.g. "S12&lt;Bob&gt;--&gt;W3--&gt;W5" (StarWeb:
		/// "F12[Bob]--&gt;W3--&gt;W5").
		/// </summary>
		public string format()
		{
			bool isStarWeb = (GameStore.Current.GameType == GameStore.GameTypes.StarWeb);
			string ownerName = (Fleet.owner() != null) ? Fleet.owner().Name : "";
			string s = isStarWeb ? "F" + Fleet.Id + "[" + ownerName + "]" : "S" + Fleet.Id + "<" + ownerName + ">";
			for (int i = 0; i < this.Count; i++)
			{
				s += ((FleetPathNode) this[i]).format();
			}
			return s;
		}

		/// <summary>
		/// Hops arrive in the order the worlds were read. This chains them so that each hop is
		/// followed by the one leaving the world it reached, starting from hops that no other hop
		/// leads into; hops on a closed loop follow last, in their old order.
		/// </summary>
		public void sortFleetPath()
		{
			for (int i = 0; i < this.Count; i++)
			{
				FleetPathNode node = (FleetPathNode) this[i];
				node.Traversed = false;
				node.Next = null;
				for (int j = 0; j < this.Count && node.Next == null; j++)
				{
					FleetPathNode next = (FleetPathNode) this[j];
					if (next != node && next.FromWorld == node.ToWorld)
					{
						node.Next = next;
					}
				}
			}
			ArrayList sorted = new ArrayList(this.Count);
			// First the chains that start where no hop arrives, then whatever is left.
			for (int pass = 0; pass < 2; pass++)
			{
				for (int i = 0; i < this.Count; i++)
				{
					FleetPathNode start = (FleetPathNode) this[i];
					if (start.Traversed || (pass == 0 && isToWorld(this, null, start.FromWorld)))
					{
						continue;
					}
					for (FleetPathNode node = start; node != null && !node.Traversed; node = node.Next)
					{
						node.Traversed = true;
						sorted.Add(node);
					}
				}
			}
			this.Clear();
			this.AddRange(sorted);
		}

		/// <summary>
		/// True when the route has a hop from fromWorld to toWorld; a null fromWorld matches a hop
		/// from any world.
		/// </summary>
		public static bool isToWorld(FleetPath route, World fromWorld, World toWorld)
		{
			if (route == null)
			{
				return false;
			}
			for (int i = 0; i < route.Count; i++)
			{
				FleetPathNode node = (FleetPathNode) route[i];
				if ((fromWorld == null || node.FromWorld == fromWorld) && node.ToWorld == toWorld)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Reads the movement lines under a world of a text sheet, e.g.
		/// "S12&lt;Bob&gt;--&gt;W3--&gt;W5 S14&lt;Al&gt;--&gt;W7": each fleet left world along the
		/// worlds listed.
		/// </summary>
		public static void parse(string buffer, World world, int turn)
		{
			Match m = GameStore.Current._swap.FleetPathParser.Match(buffer);
			while (m.Success)
			{
				for (int i = 0; i < m.Groups["fleetnum"].Captures.Count; i++)
				{
					FleetPath route = addRoute(world, m.Groups["fleetnum"].Captures[i].Value, m.Groups["owner"].Captures[i].Value);
					Match w = GameStore.Current._swap.WorldPathParser.Match(m.Groups["worldlist"].Captures[i].Value);
					for (int j = 0; j < w.Groups["worldnum"].Captures.Count; j++)
					{
						addHop(route, world, Convert.ToInt32(w.Groups["worldnum"].Captures[j].Value));
					}
				}
				m = m.NextMatch();
			}
		}

		/// <summary>
		/// Reads a world's FLYTHROUGHS element: each SHIP names its NUMBER and OWNER, then the
		/// WORLD elements it moved through after this world, in order.
		/// </summary>
		public static void parse(XmlNode flythroughsNode, World world, int turn)
		{
			for (int i = 0; i < flythroughsNode.ChildNodes.Count; i++)
			{
				XmlNode shipNode = flythroughsNode.ChildNodes.Item(i);
				if (shipNode.Name != "SHIP")
				{
					continue;
				}
				XmlNode numberNode = shipNode.SelectSingleNode("NUMBER");
				XmlNode ownerNode = shipNode.SelectSingleNode("OWNER");
				FleetPath route = addRoute(world, numberNode.InnerText, (ownerNode != null) ? ownerNode.InnerText : "?");
				foreach (XmlNode worldNode in shipNode.SelectNodes("WORLD"))
				{
					addHop(route, world, Convert.ToInt32(worldNode.InnerText));
				}
			}
		}

		/// <summary>
		/// Starts a route for the fleet at world. A fleet the store has not seen yet gets the owner
		/// the route names and is placed at world, where it was seen.
		/// </summary>
		private static FleetPath addRoute(World world, string fleetNumber, string ownerName)
		{
			Fleet fleet = GameStore.Current.Fleets.findOrCreate(fleetNumber);
			if (fleet.owner() == null)
			{
				fleet.setOwner(GameStore.Current.Players.findOrCreate(ownerName));
			}
			if (fleet.World == null)
			{
				fleet.World = world;
			}
			FleetPath route = new FleetPath(fleet);
			world.FleetPaths.Add(route);
			return route;
		}

		/// <summary>
		/// Adds the next hop of a route that starts at world, and records it in the fleet's own
		/// route.
		/// </summary>
		private static void addHop(FleetPath route, World world, long worldId)
		{
			World fromWorld = (route.Count == 0) ? world : ((FleetPathNode) route[route.Count - 1]).ToWorld;
			World toWorld = GameStore.Current.Worlds.findOrCreate(worldId, 0);
			route.Add(new FleetPathNode(fromWorld, toWorld));
			FleetPathNode.addHistoricalPathNode(route.Fleet, fromWorld, toWorld);
		}
	}
}
