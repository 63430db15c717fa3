/*
 * Holds one map world and builds it from parsed turn data: either an XML world node or a text line
 * matched by the regular expressions held in GameStore.Current._swap. Both parsers look the world
 * up in the shared GameStore.Current.Worlds registry, clear stale lists on the first update of a
 * newer turn, and link connections in both directions through addConnection. Static fields keep
 * one selected world and one highlighted fleet path for the whole map, and refresh calls are
 * passed on to every MapView.WorldGraphic that draws the world. Menu handlers enter dummy world
 * info through a dialog, then rebuild the world's connection graphics and mark the map dirty.
 * format renders the world as a one-line text summary.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Collections;
using System.Text.RegularExpressions;

namespace GarroVex
{
    /// <summary>
    /// Id, owner(), setOwner, lastUpdateTurn, setLastUpdateTurn, ConvertOwner and Attributes come
    /// from ModelItem, since this class does not declare them.
    /// </summary>
    public class World : ModelItem
    {
        /// <summary>
        /// Holds the turnPlayer of the last parse, or "DUMMY" after dialog entry. format does not
        /// read it.
        /// </summary>
        public string LastUpdatePlayer = null;
        /// <summary>
        /// Keyed by the connected world's Id. A world whose TurnCompleted is still 0 also receives
        /// the reverse links that other worlds report for it.
        /// </summary>
        public ConnectionList Connections;
        /// <summary>
        /// Receives the reverse links other worlds report once this world has TurnCompleted set.
        /// This keeps its own reported connection list unchanged.
        /// </summary>
        public ConnectionList NonTraversableConnections;
        public ArtifactList Artifacts;
        public FleetList Fleets;
        /// <summary>
        /// Turn in which full information for this world was read. A value of 0 means the world is
        /// known only as someone's neighbour, and format then ends its connection list with "...".
        /// </summary>
        public int TurnCompleted = 0;
        /// <summary>
        /// Set by DeleteWorldInfo and reset by the New/Edit dialogs.
        /// </summary>
        public bool DummyInfoDeleted = false;
        public FleetPathList FleetPaths = null;
        /// <summary>
        /// True when the last parse came from turnPlayer "DUMMY" or when the world was entered
        /// through a dialog.
        /// </summary>
        public bool IsDummyData = false;
        /// <summary>
        /// One world can be drawn by several MapView.WorldGraphic objects. refresh,
        /// refreshConnection and deleteWorldConnectionGraphics loop over all of them.
        /// </summary>
        public ArrayList WorldGraphics = null;

        /// <summary>
        /// Only one world is selected across all instances. select and deselect keep this field and
        /// the ring-path display in step.
        /// </summary>
        public static World SelectedWorld = null;
        public static World RingZeroWorld = null;
        /// <summary>
        /// The path whose worlds currently have _historicalFleetRoute set. setHistoricalFleetRoute
        /// unmarks these worlds before it marks a new path.
        /// </summary>
        public static FleetPath SelectedFleetPath = null;
        
        /// <summary>
        /// -1 means no ring is known. format adds the "R&lt;n&gt;-" prefix only when Ring is 0 or
        /// more.
        /// </summary>
        public int Ring = -1;

        private FleetPath _historicalFleetRoute = null;  // used to highlight fleet paths on mouseover

        /// <summary>
        /// Every list is allocated here, so the parsers can Clear and Add without null checks.
        /// </summary>
        public World()
        {
            Connections = new ConnectionList();
            NonTraversableConnections = new ConnectionList();
            Artifacts = new ArtifactList();
            Fleets = new FleetList();
            Attributes = new AttributeList();
            FleetPaths = new FleetPathList();
            WorldGraphics = new ArrayList();
        }

        public FleetPath HistoricalFleetRoute
        {
            get
            {
                return this._historicalFleetRoute;
            }
        }

        /// <summary>
        /// setHistoricalFleetRoute unmarks the previous path's worlds before it marks new ones. As
        /// a result, both worlds being marked normally means both lie on the currently highlighted
        /// path. The method does not compare the two routes.
        /// </summary>
        public bool isHistoricalFleetRoute(World world)
        {
            if (this._historicalFleetRoute != null && world._historicalFleetRoute != null)
                return true;
            else
                return false;
        }

        /// <summary>
        /// "?" is the same placeholder that format prints when a world has no owner.
        /// </summary>
        public bool isNeutral()
        {
            return (this.owner() == null || this.owner().Name == "?");
        }

        /// <summary>
        /// Return the value of the world's industry or resources attribute, or 0 if there is none.
        /// </summary>
        public int UsableResources
        {
            get
            {
                // The attribute name depends on the game type. The null check covers only a
                // missing attribute; an existing value still goes through Convert.ToInt32.
                bool isStarWeb = (GameStore.Current.GameType == GameStore.GameTypes.StarWeb);
                Attribute a = (Attribute)this.Attributes[(isStarWeb ? "Industry" : "Resources")];
                if (a != null)
                {
                    return Convert.ToInt32(a.Value);
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Works in two passes. The first clears the mark on every world of the old path, and the
        /// second marks every world of fp. After each hop it redraws only the connection line
        /// between FromWorld and ToWorld. Passing null just removes the current highlight.
        /// </summary>
        public static void setHistoricalFleetRoute(FleetPath fp)
        {
            if (World.SelectedFleetPath != null)
            {
                for (int i = 0; i < World.SelectedFleetPath.Count; i++)
                {
                    FleetPathNode fpNode = (FleetPathNode)World.SelectedFleetPath[i];
                    fpNode.FromWorld._historicalFleetRoute = null;
                    fpNode.ToWorld._historicalFleetRoute = null;
                    fpNode.FromWorld.refreshConnection(fpNode.ToWorld);
                }
                World.SelectedFleetPath = null;
            }
            if (fp != null)
            {
                for (int i = 0; i < fp.Count; i++)
                {
                    FleetPathNode fpNode = (FleetPathNode)fp[i];
                    fpNode.FromWorld._historicalFleetRoute = fp;
                    fpNode.ToWorld._historicalFleetRoute = fp;
                    fpNode.FromWorld.refreshConnection(fpNode.ToWorld);
                }
            }
            // fp may be null, which leaves no path selected.
            World.SelectedFleetPath = fp;
        }

        public override string ToString()
        {
            bool isStarWeb = (GameStore.Current.GameType == GameStore.GameTypes.StarWeb);
            // Gives "W12" for GameTypes.StarWeb and "World 12" otherwise.
            return (isStarWeb ? "W" : "World ") + this.Id.ToString(); 
        }

        /// <summary>
        /// Matches by Id rather than by reference, and returns true only when that connection also
        /// has IsRingZeroPath set.
        /// </summary>
        public bool IsRingZeroPath(World connectionWorld)
        {
            for (int i = 0; i < this.Connections.Count; i++)
            {
                Connection c = (Connection)this.Connections.GetByIndex(i);
                World w = c.World;
                if (w.Id == connectionWorld.Id && c.IsRingZeroPath )
                    return true;
            }            
            return false;
        }
        
        /// <summary>
        /// Calls deselect first so the previous world's ring paths are hidden and its graphics
        /// redrawn unselected.
        /// </summary>
        public void select()
        {
            World.deselect();
            World.SelectedWorld = this;

            // scroll selected world onto screen
            bool scroll = true;
            // Scrolls only when none of the world's graphics is visible, and then only to the
            // first graphic.
            for (int i = 0; i < this.WorldGraphics.Count; i++)
            {
                if (((MapView.WorldGraphic)this.WorldGraphics[i]).isVisible())
                {
                    scroll = false;
                    break;
                }
            }
            if (scroll && this.WorldGraphics.Count > 0)
            {
                ((MapView.WorldGraphic)this.WorldGraphics[0]).scrollIntoView();
            }

            // show paths by ring
            GarroVex.Form.pathsByRing(this, true);

            // Runs after SelectedWorld points here, so the redraw sees this world as selected.
            this.refresh();
        }

        /// <summary>
        /// Menu event handler that places a new graphic at MapView.ContextMousePoint. Existing
        /// connection graphics are deleted and repopulated so the new graphic also gets its
        /// connection lines. The map is then marked dirty so it gets saved.
        /// </summary>
        public void addWorldGraphic(object sender, System.EventArgs e)
        {
            MapView.WorldGraphic worldGraphic = new MapView.WorldGraphic(this, MapView.ContextMousePoint);
            this.WorldGraphics.Add( worldGraphic );
            worldGraphic.World.refresh();
            this.deleteWorldConnectionGraphics();
            GameStore.Current._swap.MapModel.populateMapConnections(this, true, false);
            GameStore.Current._swap.MapModel.setMapDirty(true);
        }

        /// <summary>
        /// Creates or reuses the world number typed into the dialog and stores it as dummy data.
        /// The dialog's list box then replaces the world's connection list. The dialog is disposed
        /// whether or not OK was pressed.
        /// </summary>
        public static void NewWorldInfo(object sender, System.EventArgs e)
        {
            NewWorldDialog nwDialog = new NewWorldDialog();
            System.Windows.Forms.DialogResult result = nwDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                World nWorld = GameStore.Current.Worlds.findOrCreate(nwDialog.WorldNum, nwDialog.Turn);
                nWorld.DummyInfoDeleted = false;
                nWorld.setOwner(GameStore.Current.Players.findOrCreate(nwDialog.OwnerName));
                nWorld.IsDummyData = true;
                nWorld.LastUpdatePlayer = "DUMMY";
                nWorld.setLastUpdateTurn(nwDialog.Turn);
                // Only a dialog marked complete sets TurnCompleted. Otherwise format keeps showing
                // "..." after the connections.
                if (nwDialog.IsComplete)
                {
                    nWorld.TurnCompleted = nwDialog.Turn;
                }
                nWorld.addWorldGraphic(sender, e);

                // the connections...
                nWorld.deleteWorldConnectionGraphics();
                // Only this world's list is cleared; links that other worlds hold back to it stay
                // as they are.
                nWorld.Connections.Clear();

                int worldNumber;
                foreach (string fromWorldString in nwDialog.connectionListBox.Items)
                {
                    // Each list box entry must be a number, or Convert.ToInt32 throws.
                    worldNumber = Convert.ToInt32(fromWorldString);
                    new Connection(GameStore.Current.Worlds.findOrCreate(worldNumber, 0));
                    // Turn 0 is passed, so a neighbour created here starts with no update turn.
                    // The reverse link goes to the neighbour's Connections or
                    // NonTraversableConnections, depending on its TurnCompleted.
                    nWorld.addConnection(worldNumber, 0);
                }
                GarroVex.Form.addWorldToWorldList(nWorld);

                GameStore.Current._swap.MapModel.populateMapConnections(nWorld, true, false);
                GameStore.Current._swap.MapModel.setMapDirty(true);
            }
            nwDialog.Dispose();
        }

        /// <summary>
        /// Does the same as NewWorldInfo, but for the world under the context menu. No new graphic
        /// is added; the existing one is updated instead.
        /// </summary>
        public static void EditWorldInfo(object sender, System.EventArgs e)
        {
            NewWorldDialog nwDialog = new NewWorldDialog(MapView.ContextWorldGraphic.World);
            nwDialog.Text = "Edit World Information";
            System.Windows.Forms.DialogResult result = nwDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                World nWorld = MapView.ContextWorldGraphic.World;
                nWorld.DummyInfoDeleted = false;
                nWorld.setOwner(GameStore.Current.Players.findOrCreate(nwDialog.OwnerName));
                nWorld.IsDummyData = true;
                nWorld.LastUpdatePlayer = "DUMMY";
                nWorld.setLastUpdateTurn(nwDialog.Turn);
                if (nwDialog.IsComplete)
                {
                    nWorld.TurnCompleted = nwDialog.Turn;
                }
                MapView.ContextWorldGraphic.update();
                // Redraws before the connection list is replaced. The lines are rebuilt later by
                // populateMapConnections.
                nWorld.refresh();   // update connections

                // the connections...
                nWorld.deleteWorldConnectionGraphics();
                nWorld.Connections.Clear();

                int worldNumber;
                foreach (string fromWorldString in nwDialog.connectionListBox.Items)
                {
                    worldNumber = Convert.ToInt32(fromWorldString);
                    new Connection(GameStore.Current.Worlds.findOrCreate(worldNumber, 0));
                    nWorld.addConnection(worldNumber, 0);
                }
                GarroVex.Form.updateWorldInWorldList(nWorld);

                GameStore.Current._swap.MapModel.populateMapConnections(nWorld, true, false);
                GameStore.Current._swap.MapModel.setMapDirty(true);
            }
            nwDialog.Dispose();
        }

        /// <summary>
        /// Only sets DummyInfoDeleted. Displays change after the game turn is rerun, either now or
        /// later, as the message explains.
        /// </summary>
        public static void DeleteWorldInfo(object sender, System.EventArgs e)
        {
            System.Windows.Forms.DialogResult result = MessageBox.Show("Dummy World Info has been marked as deleted, but you must rerun the game turn to update the displays.  Press Yes to save the map and rerun the game turn now, or No to rerun the game turn later.", "Delete World Info", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            // Either answer marks the info deleted. The answer only decides whether the rerun
            // happens now.
            if (result == DialogResult.Yes || result == DialogResult.No)
            {
                MapView.ContextWorldGraphic.World.DummyInfoDeleted = true;

                GameStore.Current._swap.MapModel.setMapDirty(true);
                if (result == DialogResult.Yes)
                {
                    // The map is written out before runGameTurn, so the rerun works from the saved
                    // state, including the deleted flag.
                    GarroVex.Form.MapModel.outputMap();
                    GarroVex.Form.runGameTurn();
                }
            }
        }

        /// <summary>
        /// Does nothing when no world is selected.
        /// </summary>
        public static void deselect()
        {
            if (World.SelectedWorld != null)
            {
                // hide paths by ring
                GarroVex.Form.pathsByRing(SelectedWorld, false );
                World deselectWorld = World.SelectedWorld;
                // The static field is cleared before refresh, so the old world redraws as
                // unselected.
                World.SelectedWorld = null;
                deselectWorld.refresh();
            }
        }

        public bool isSelected()
        {
            // Compares by reference, not by Id.
            return (World.SelectedWorld == this);
        }

        /// <summary>
        /// Tells the World Graphic to refresh.  during selected world updates
        /// </summary>
        public void refresh()
        {
            for (int i = 0; i < this.WorldGraphics.Count; i++) {
                ((MapView.WorldGraphic)this.WorldGraphics[i]).refresh();
            }
        }

        /// <summary>
        /// Checks every connection graphic of every graphic of this world and refreshes those that
        /// join this world and cWorld in either direction.
        /// </summary>
        public void refreshConnection(World cWorld)
        {
            for (int i = 0; i < this.WorldGraphics.Count; i++)
            {
                MapView.WorldGraphic wg = (MapView.WorldGraphic)this.WorldGraphics[i];
                for (int j = 0; j < wg.WorldConnections.Count; j++)
                {
                    MapView.WorldConnection wc = (MapView.WorldConnection)wg.WorldConnections[j];
                    if ((wc.WorldGraphic1.World == this && wc.WorldGraphic2.World == cWorld) ||
                        (wc.WorldGraphic1.World == cWorld && wc.WorldGraphic2.World == this))
                    {
                        wc.refresh();
                    }
                }
            }
        }

        public void deleteWorldConnectionGraphics()
        {
            for (int i = 0; i < this.WorldGraphics.Count; i++)
            {
                ((MapView.WorldGraphic)this.WorldGraphics[i]).deleteWorldConnectionGraphics();
            }
        }


        /// <summary>
        /// Reads child elements in document order. TURN changes the local turn only for the
        /// elements after it, and NUMBER must come before any element that uses w, or w is still
        /// null. Returns null if there is no NUMBER element.
        /// </summary>
        public static World parse(XmlNode worldNode, int turn, String turnPlayer)
        {
            World w = null;
            // world node
            for (int k = 0; k < worldNode.ChildNodes.Count; k++)
            {
                XmlNode wNode = worldNode.ChildNodes.Item(k);
                switch (wNode.Name)
                {
                    case "TURN":
                        turn = Convert.ToInt32(wNode.InnerText);
                        break;
                    case "NUMBER":
                        // Parsed with Convert.ToInt32, so world numbers are limited to the int
                        // range even though they are stored in a long.
                        long worldNumber = Convert.ToInt32(wNode.InnerText);
                        w = GameStore.Current.Worlds.findOrCreate(worldNumber, turn);
                        break;
                    case "ISDUMMYCOMPLETE":
                        // Uses whatever turn value was in effect when this element is reached.
                        w.TurnCompleted = turn;
                        break;
                    case "OWNER":
                        String ownerName = wNode.InnerText;
                        w.setOwner(GameStore.Current.Players.findOrCreate(ownerName));
                        // Example: a world last updated on turn 4 that meets turn 5 data has every
                        // list cleared. A second record for the same turn clears lists only if the
                        // owner just set is the turn-sheet primary player, and then keeps fleets
                        // and artifacts. Clearing happens here, so elements read before OWNER in
                        // the same node are wiped.
                        if (w.lastUpdateTurn() < turn)
                        {
                            // this is the first update this turn, get rid of previous info
                            w.Fleets.Clear();
                            w.Artifacts.Clear();
                            w.Attributes.Clear();
                            w.FleetPaths.Clear();
                            w.Connections.Clear();
                            w.NonTraversableConnections.Clear();
                        } 
                        else if ( w.lastUpdateTurn() == turn && w.owner() == GameStore.Current.TurnSheetPrimaryPlayer ) {
                            // info already found this turn from turn sheet, get rid of previous info
                            w.Attributes.Clear();
                            w.FleetPaths.Clear();
                            w.Connections.Clear();
                            w.NonTraversableConnections.Clear();
                        }
                        // Dummy records do not set TurnCompleted, so the world keeps showing as
                        // incomplete.
                        w.IsDummyData = (turnPlayer == "DUMMY");
                        w.LastUpdatePlayer = turnPlayer;
                        w.setLastUpdateTurn(turn);
                        if (w.IsDummyData)
                            break;
                        w.TurnCompleted = turn;
                        break;
                    case "CONNECTIONS":
                        for (int j = 0; j < wNode.ChildNodes.Count; j++)
                        {
                            XmlNode cNode = wNode.ChildNodes.Item(j);
                            if (cNode.Name == "WORLD")
                            {
                                long connectionId = Convert.ToInt32(cNode.InnerText);
                                w.addConnection(connectionId, turn );
                            }
                        }
                        break;
                    case "SHIPS":
                        for (int j = 0; j < wNode.ChildNodes.Count; j++)
                        {
                            XmlNode fNode = wNode.ChildNodes.Item(j);
                            if (fNode.Name == "SHIP")
                            {
                                Fleet.parse(fNode, w, turn, turnPlayer);
                            }
                        }
                        break;
                    case "FLYTHROUGHS":
                        // Flythroughs are read only for the current turn. Older records leave
                        // FleetPaths as the clear above left it.
                        if (turn == GameStore.Current.CurrentTurn)
                        {
                            FleetPath.parse(wNode, w, turn);
                        }
                        break;
                    case "ARTIFACTS":
                        ArtifactList.parse(wNode, w, null);
                        break;

                    default:
                        // Any element not named above becomes a world attribute.
                        w.Attributes.parse(wNode, turn, Attribute.AttributeTypes.World, w);		
                        break;
                }
            }
            return w;
        }

        /// <summary>
        /// Tries CloakedWorldParser first when one is configured, and falls back to WorldParser.
        /// Returns null when neither matches. Uses the named groups id, owner, cowner, connections,
        /// status, attributes and art.
        /// </summary>
        public static World parse(String buffer, int turn, string turnPlayer)
        {
            bool isCloaked = false;
            Match m = null;
            if (GameStore.Current._swap.CloakedWorldParser != null)
                m = GameStore.Current._swap.CloakedWorldParser.Match(buffer);

            if (m != null && m.Success)
            {
                isCloaked = true;
            } else {                  
                m = GameStore.Current._swap.WorldParser.Match(buffer);
            }

            if (m.Success)
            {
                long worldNumber = Convert.ToInt32(m.Groups["id"].Value);
                World w = GameStore.Current.Worlds.findOrCreate(worldNumber, turn);

                // check the updated_turn now, to see if we need to reset lists
                if (w.lastUpdateTurn() < turn) {
                    // this is the first update this turn, get rid of previous info
                    w.Fleets.Clear();
                    w.Artifacts.Clear();
                    w.Attributes.Clear();
                    w.FleetPaths.Clear();
                } 
                else if ( w.lastUpdateTurn() == turn && w.owner() == GameStore.Current.TurnSheetPrimaryPlayer ) {
                    // info already found this turn from turn sheet, get rid of previous info
                    w.Artifacts.Clear();
                    w.Attributes.Clear();
                    w.FleetPaths.Clear();
                }
                w.IsDummyData = (turnPlayer == "DUMMY");
                w.LastUpdatePlayer = turnPlayer;
                w.setLastUpdateTurn(turn);
                // A cloaked match only adds the "Cloaked" attribute. Owner, connections,
                // TurnCompleted and artifacts are left as they were.
                if (isCloaked)
                {
                    Attribute cloakedAttribute = w.Attributes.findOrCreate("Cloaked", Attribute.AttributeTypes.World);
                    cloakedAttribute.Value = "True";
                }
                else
                {
                    string ownerName = m.Groups["owner"].Value;
                    w.setOwner(GameStore.Current.Players.findOrCreate(ownerName));
                    if (m.Groups["cowner"].Success)
                    {
                        string convertTo = m.Groups["cowner"].Value;
                        w.ConvertOwner = GameStore.Current.Players.findOrCreate(convertTo);
                    }
                    // Unlike the XML parser, this path sets TurnCompleted even for dummy data.
                    w.TurnCompleted = turn;
                    w.parseConnections(m.Groups["connections"].Value, turn);
                    // for StarCon Turn Datasheets, status word is abbreviated,
                    // may have Cloak Level:
                    // if world or turnsheet, get status word, eat remaining buffer as attributes
                    // else, grab status word, grab rest of word as attributes
                    //
                    // for Historical Map Datasheets
                    // no status word, buffer is just attributes
                    // for Starweb
                    // attributes beginning with Ore, Fuel, Resources, Defense, Devastated, Jump Gate
                    // and the ARTIFACT may be considered a status word
                    if (GameStore.Current.GameType == GameStore.GameTypes.StarCon)
                    {
                        string statusword = "";
                        // Joins the status captures with commas and adds a trailing comma.
                        // Captures "A" and "B" give "A,B,", and no captures give "".
                        for (int i = 0; i < m.Groups["status"].Captures.Count; i++)
                        {
                            if (i > 0)
                                statusword += ",";
                            statusword += m.Groups["status"].Captures[i].Value;
                        }
                        statusword = (statusword != "" ? statusword + "," : "");

                        // When InBuffer starts with none of these four prefixes, it is treated as
                        // a turn sheet, and the rest of the item's fields are parsed as attributes
                        // too.
                        if (!GameStore.Current.InBuffer.StartsWith("World ") && !GameStore.Current.InBuffer.StartsWith("     S") && !GameStore.Current.InBuffer.StartsWith("        S") && !GameStore.Current.InBuffer.StartsWith("======="))
                        {
                            // if this is copied from a turn sheet, we should also grab the rest of the
                            // fields, in case the world has cloaked info.
                            w.Attributes.parse(statusword + GameStore.Current.constructItemBufferFromTurnSheet(false), turn, Attribute.AttributeTypes.World, w);
                        } else {
                            w.Attributes.parse(statusword, turn, Attribute.AttributeTypes.World, w);
                        }
                    } else {
                        w.Attributes.parse(m.Groups["attributes"].Value, turn, Attribute.AttributeTypes.World, w);
                    }
                    // if this is a StarCon map datasheet, grab any artifact status words and remove
                    // them from the list.  They should be considered artifact pseudo-attributes under
                    // the new rules.
                    if (GameStore.Current.GameType == GameStore.GameTypes.StarCon)
                    {
                        string aList = "";
                        Match artM;
                        // Loops backwards so RemoveAt does not shift entries that have not been
                        // checked yet.
                        for (int i = w.Attributes.Count - 1; i >= 0; i--)
                        {
                            Attribute attr = (Attribute)w.Attributes.GetByIndex(i);
                            artM = GameStore.Current._swap.ArtifactParser.Match(attr.Name);
                            if (artM.Success)
                            {
                                w.Attributes.RemoveAt(i);
                                // Names are joined with spaces. Trim removes the trailing space
                                // before the artifact parse.
                                aList += attr.Name + " ";
                            }
                        }
                        // the artifact parse is a bit particular about correct white space
                        ArtifactList.parse(aList.Trim(), w, null);
                    }
                    else
                    {
                        // For other game types, artifacts come straight from the "art" group.
                        ArtifactList.parse(m.Groups["art"].Value.Trim(), w, null);
                    }
                }
                return w;
            }
            return null;
        }

        /// <summary>
        /// Adds one connection for each capture of id1, from the last capture to the first. Nothing
        /// is added if the pattern does not match.
        /// </summary>
        private void parseConnections(String buffer, int turn)
        {
            Match m = GameStore.Current._swap.ConnectionParser.Match(buffer);
            if (m.Success)
            {
                for (int i = m.Groups["id1"].Captures.Count - 1; i >= 0; i--)
                {
                    string s = m.Groups["id1"].Captures[i].Value;
                    long connectionId = Convert.ToInt32(s);
                    addConnection(connectionId, turn );
                }
            }
        }

        /// <summary>
        /// Example: world 5 reports world 7. World 5 gains 7 unless that key already exists. If
        /// world 7 has TurnCompleted 0, world 5 goes into 7's Connections. If world 7 is already
        /// complete, world 5 goes into 7's NonTraversableConnections instead. Duplicate keys are
        /// skipped.
        /// </summary>
        private void addConnection(long connectionId, int turn)
        {
            World cWorld = GameStore.Current.Worlds.findOrCreate(connectionId, turn);
            if (!this.Connections.Contains(connectionId))
            {
                this.Connections.Add(connectionId, new Connection(cWorld));
            }
            if (!cWorld.NonTraversableConnections.Contains(this.Id) && cWorld.TurnCompleted != 0)
            {
                cWorld.NonTraversableConnections.Add(this.Id, new Connection(this));
            }
            else if (!cWorld.Connections.Contains(this.Id) && cWorld.TurnCompleted == 0)
            {
                cWorld.Connections.Add(this.Id, new Connection(this));
            }
        }

        public string format(bool showRingInfo)
        {
            // Default form, with the world name included.
            return format(showRingInfo, false);
        }
        /// <summary>
        /// Example for a non-StarWeb game: Ring 2, Id 12, complete, owner "Alpha", connections 3
        /// and 8, current turn, no attributes gives "R2-World 12 &lt;Alpha&gt; [3,8]". An
        /// incomplete world 4 joined only to 5 gives "World 4 [5,...]". With intellisense set, the
        /// name is left out.
        /// </summary>
        public string format(bool showRingInfo, bool intellisense)
        {
            bool isStarWeb = (GameStore.Current.GameType == GameStore.GameTypes.StarWeb);

            string s = "";
            if (showRingInfo && Ring >= 0)
            {
                s += "R" + this.Ring.ToString() + "-";
            }
            if (!intellisense)
            {
                s += (isStarWeb ? "W" : "World ") + Convert.ToString(this.Id);
            }
            if (!isStarWeb)
            {
                // The owner is printed only once the world is complete or entered as dummy data; a
                // neighbour-only world shows no owner.
                if (this.TurnCompleted != 0 || this.IsDummyData)
                {
                    s += " <" + ( owner() != null ? owner().Name : "?" ) + ">";
                }
            }
            s += (isStarWeb ? " (" : " [");
            for (int i = 0; i < this.Connections.Count; i++)
            {
                World cWorld = ((Connection)this.Connections.GetByIndex(i)).World;
                s += Convert.ToString(cWorld.Id);
                if ((i + 1) != this.Connections.Count)
                {
                    s += ",";
                }
            }

            // "..." marks a connection list that may be incomplete.
            if (this.TurnCompleted == 0 || this.IsDummyData)
            {
                if (this.Connections.Count > 0)
                    s += ",";
                s += "...";
            }
            s += (isStarWeb ? ") " : "]");
            if (this.TurnCompleted != 0)
            {
                if (isStarWeb)
                {
                    // For StarWeb, stale info shows its update turn in angle brackets, followed by
                    // the owner and any convert owner.
                    if (lastUpdateTurn() != GameStore.Current.CurrentTurn)
                    {
                        s += "<" + lastUpdateTurn() + ">";
                    }
                    s += "[" + ( owner() != null ? owner().Name : "?" ) + "]";
                    if (ConvertOwner != null)
                    {
                        s += " C[" + ConvertOwner.Name + "]";
                    }
                    s += " (";
                    for (int i = 0; i < this.Attributes.Count; i++)
                    {
                        Attribute attr = (Attribute)this.Attributes.GetByIndex(i);
                        s += attr.format();
                        if ((i + 1) != this.Attributes.Count)
                        {
                            s += ",";
                        }
                    }
                    s += ")";
                }
                else 
                {                
                    // For other game types, stale info adds ",TurnInfo[n]", and the attributes
                    // follow, separated by commas.
                    if ( lastUpdateTurn() != GameStore.Current.CurrentTurn ) {
                        s += ",TurnInfo[" + lastUpdateTurn() + "]";
                    }

                    if (this.Attributes.Count > 0)
                        s += ",";
                    for (int i = 0; i < this.Attributes.Count; i++)
                    {
                        Attribute attr = (Attribute)this.Attributes.GetByIndex(i);
                        s += attr.format();
                        if ((i + 1) != this.Attributes.Count)
                        {
                            s += ",";
                        }
                    }
                }
            }
            return s;
        }
    }
}
