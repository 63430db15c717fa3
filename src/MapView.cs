/*
 * Draws a map of game worlds and the links between them for a Windows Forms panel, and handles
 * mouse editing of that map. Each world is shown by one or more WorldGraphic objects, each placed
 * in a cell of the static 100x100 grid `_worldGraphicMap`. WorldConnection objects draw lines
 * between two graphics. All drawing goes first into the off-screen bitmap `_drawingCanvas`:
 * callers add areas to `DirtyRegion` and invalidate, and OnPaint redraws only those areas through
 * refresh(false) before copying the canvas to the screen. Layout depends on MapGridSize, so
 * initializeMap, calculateMapGridSize and update must run again whenever the font, zoom, owner
 * option or canvas size changes. The shared static pen, brush and frame counter tie the nested
 * classes to the view, and timer ticks use them to animate combat and comets.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Drawing2D = System.Drawing.Drawing2D;

namespace GarroVex
{
    /// <summary>
    /// The single map panel; the constructor stores it in the static DrawingCanvas so the nested
    /// classes and static handlers can reach it.
    /// </summary>
    public class MapView : DrawingPanel
    {
        // private methods
        [DllImport("gdi32.dll")]
        private static extern bool BitBlt(IntPtr hdcDest,
            int nXDest, int nYDest, int nWidth, int nHeight,
            IntPtr hdcSrc,
            int nXSrc, int nYSrc, int dwRop);

		/// <summary>
		/// Returns the full-size world image for a player. A null player or Id 0 gets `_neutral`;
		/// other players get a slot of `_bitmapTable` picked the same way updateWorldGraphic picks
		/// the scaled image.
		/// </summary>
		public Bitmap WorldGraphicBitmap( Player player )
		{
			if ( player != null )
			{
				if ( player.Id == 0 )
				{
					return _neutral;
				}
				else
				{
					// With OptionShowByTeam the slot is the team's position in TeamList plus one,
					// so the first team uses slot 1 and slot 0 stays free for the unexplored
					// image. Otherwise the player's Id is the slot, so Id 3 gives
					// `_bitmapTable[3]`.
					long i = OptionShowByTeam ? GameStore.Current.TeamList.IndexOfKey(player.TeamName) + 1 : player.Id;
					i = Math.Min( i, _MaxWorldBitmaps-1);	// force other players into color range
					return _bitmapTable[i];
				}
			}
			return _neutral;
		}


        // Inner classes
        public class WorldConnectionSorter : IComparer
        {
            /// <summary>
            /// Orders two connections by the value of length(), shortest first, for use with
            /// ArrayList.Sort. Both arguments must be WorldConnection objects or the casts throw.
            /// </summary>
            public int Compare(object worldConnection1, object worldConnection2)
            {
                return ((WorldConnection)worldConnection1).length().CompareTo(((WorldConnection)worldConnection2).length());
            }
        }

        // Nested Enums
        enum MouseOrientation
        {
            /// <summary>
            /// Result of mouseOrientation, which tests Left and Right before Above and Below, so a
            /// point past a corner reports the horizontal side.
            /// </summary>
            Above,
            Below,
            Left,
            Right,
            Inside
        }

        /// <summary>
        /// A line between two world graphics, with StartingPoint and EndingPoint inherited from
        /// LineEx. update caches the bounding rectangle used for repaint and the widened hit region
        /// used for hover tests. The static path and region are shared by every connection.
        /// </summary>
        public class WorldConnection : DrawingEx.LineEx
        {
            // private static instance variables
            private static Drawing2D.GraphicsPath _workingPath = new Drawing2D.GraphicsPath();
            /// <summary>
            /// Scratch region for the filtered branch of draw: the two world circles that the thin
            /// line must not cross.
            /// </summary>
            private static Region _clipRegion = new Region();

            // public static instance variables
            public static WorldConnection HitConnection = null;

            // public instance variables
            public WorldGraphic WorldGraphic1;
            public WorldGraphic WorldGraphic2;
            /// <summary>
            /// Integer bounds of the widened line plus a 7-pixel margin. refresh marks this area
            /// dirty, and draw skips the connection when the clip does not touch it.
            /// </summary>
            public Rectangle BoundingRectangle;

            // private instance variables
            private double _length;
            /// <summary>
            /// Built in update from the line widened to at least 12 pixels, so the pointer does not
            /// have to sit exactly on a thin line to hit it.
            /// </summary>
            private Region _hitRegion;
            /// <summary>
            /// True when only one of the two worlds lists the other in its Connections. draw then
            /// caps the line with an arrow and colors the middle stroke of the plain style dark
            /// orange.
            /// </summary>
            private bool IsOneWay;

            // public properties
            public bool IsVisible = true;

            // public methods
            public WorldConnection(WorldGraphic worldGraphic1, WorldGraphic worldGraphic2)
            {
                // When each world lists the other, the given order is kept. Otherwise the pair is
                // ordered so that WorldGraphic1 is the world whose Connections hold the other's
                // Id; the arrow at EndingPoint then points at WorldGraphic2.
                if (worldGraphic1.World.Connections.Contains(worldGraphic2.World.Id) &&
                    worldGraphic2.World.Connections.Contains(worldGraphic1.World.Id))
                {
                    WorldGraphic1 = worldGraphic1;
                    WorldGraphic2 = worldGraphic2;						
                }
                else
                {
                    IsOneWay = true;
                    if (worldGraphic1.World.Connections.Contains(worldGraphic2.World.Id))
                    {
                        WorldGraphic1 = worldGraphic1;
                        WorldGraphic2 = worldGraphic2;
                    } 
                    else
                    {
                        WorldGraphic2 = worldGraphic1;
                        WorldGraphic1 = worldGraphic2;						
                    }
                }
                // Geometry, bounds and hit region are computed only after both endpoints are
                // assigned, because update reads their rectangles.
                this.update();
            }

            /// <summary>
            /// Widens the line into an outline shaped like the drawn stroke. It sets the shared pen
            /// width to 1 when either world is filtered, 7 for the highlighted connection and 5
            /// otherwise, then raises it to at least minWidth. For example, a highlighted
            /// connection with minWidth 12 is widened by Max(12, 7) = 12. The returned path is the
            /// shared static `_workingPath`, so the caller must use it before the next call.
            /// </summary>
            public Drawing2D.GraphicsPath boundingPath(float minWidth)
            {
                if (WorldGraphic1.World.IsFiltered || WorldGraphic2.World.IsFiltered)
                {
                    MapView._pen.Width = 1;					
                }
                else if (this == WorldConnection.HitConnection)
                {
                    MapView._pen.Width = 7;
                }
                else
                {
                    MapView._pen.Width = 5;
                }

                _workingPath.Reset();
                // A line whose two ends are the same point cannot be widened, so that case shows a
                // warning and returns the reset, empty path.
                if (!StartingPoint.Equals(EndingPoint))
                {
                    try
                    {
                        _workingPath.AddLine(StartingPoint, EndingPoint);
                        MapView._pen.Width = Math.Max(minWidth, MapView._pen.Width);
                        // The arrow cap is added to the outline for one-way and two-way lines
                        // alike, so the bounds and the hit region always leave room for an
                        // arrowhead.
                        MapView._pen.EndCap = Drawing2D.LineCap.ArrowAnchor;					
                        _workingPath.Widen(MapView._pen);
                        _workingPath.CloseFigure();

                    }
                    catch (Exception e)
                    {
                        MessageBox.Show("BoundingPath Error 2. " + e.Message + "\n  Please report this error along with as acurate description of what you were doing at the time.  The Analyzer may still function but restarting is recommended.", "Internal Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }				
                }
                else
                {
                    MessageBox.Show("BoundingPath Error 1.  Please report this error along with as acurate description of what you were doing at the time.  The Analyzer may still function but restarting is recommended.", "Internal Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                return _workingPath;
            }

            public bool IsHit(int x, int y)
            {
                // x and y are map-origin pixels, as passed by getWorldConnectionAtPoint.
                // `_hitRegion` exists only after update has run.
                return (_hitRegion.IsVisible(x, y));
            }

            /// <summary>
            /// Starts at the center of WorldGraphic1's image and ends at the center of
            /// WorldGraphic2's image. adjustEndingPoint then pulls the end back onto the edge of
            /// the second image. The length is taken after that adjustment, and the bounds and hit
            /// region are built from the final points.
            /// </summary>
            public void update()
            {
                StartingPoint = computeConnectionPoint(WorldGraphic1.WorldGraphicImageRectangle, WorldGraphic2.BoundingRectangle.centerXCenterY());
                EndingPoint = computeConnectionPoint(WorldGraphic2.WorldGraphicImageRectangle, StartingPoint);
                this.EndingPoint = this.adjustEndingPoint();
                _length = this.length();
                // Width 0 measures the outline at its drawn width. Math.Ceiling rounds the origin
                // up by up to one pixel, which the inflate below also covers.
                RectangleF r = this.boundingPath(0).GetBounds();
                BoundingRectangle = new Rectangle(
                    (int)Math.Ceiling(r.X), (int)Math.Ceiling(r.Y),
                    (int)Math.Ceiling(r.Width), (int)Math.Ceiling(r.Height));
                // libgdiplus does not widen paths, so a level or upright line has bounds with no
                // area and draw would skip it; the margin covers the widest pen.
                BoundingRectangle.Inflate(7, 7);
                // A second widening to at least 12 pixels gives a hit area wider than the drawn
                // line.
                _hitRegion = new Region(this.boundingPath(12));

            }

            public void refresh()
            {
                // Marks the area in both places that must agree: DirtyRegion, so the next paint
                // redraws it into the off-screen canvas, and the screen, through mapAndInvalidate,
                // so a paint happens at all.
                MapView.DirtyRegion.Union(BoundingRectangle);
                MapView.DrawingCanvas.mapAndInvalidate(BoundingRectangle);
            }

            /// <summary>
            /// Removes the connection from both endpoints and from the view's list. It does not
            /// repaint, so callers such as deleteWorldConnectionGraphics call refresh afterwards;
            /// the cached BoundingRectangle is still valid for that.
            /// </summary>
            public void delete()
            {
                WorldGraphic1.WorldConnections.Remove(this);
                WorldGraphic2.WorldConnections.Remove(this);
                MapView._form.MapView.Connections.Remove( this );
            }

            /// <summary>
            /// Skips the add when the view already holds a connection with the same WorldGraphic1
            /// and WorldGraphic2 in that order. Otherwise it adds the connection to the same three
            /// lists that delete removes it from.
            /// </summary>
            public void add()
            {
                for (int i = 0; i < MapView._form.MapView.Connections.Count; i++)
                {
                    WorldConnection worldConnection = (WorldConnection)MapView._form.MapView.Connections[i];
                    if ( (worldConnection.WorldGraphic1 == WorldGraphic1 && worldConnection.WorldGraphic2 == WorldGraphic2))
                    {
                        return;
                    }
                }
                                                     
                WorldGraphic1.WorldConnections.Add(this);
                WorldGraphic2.WorldConnections.Add(this);
                MapView._form.MapView.Connections.Add( this );
            }

            /// <summary>
            /// The old highlight is cleared first so its area is repainted without the highlight,
            /// then this connection becomes HitConnection and its own area is marked for a
            /// highlighted redraw.
            /// </summary>
            public void setConnectionHit()
            {
                WorldConnection.resetConnectionHit();
                WorldConnection.HitConnection = this;
                this.refresh();
            }

            /// <summary>
            /// The old connection is refreshed before HitConnection is cleared. The actual redraw
            /// happens at the next paint, when HitConnection is null and draw uses the normal
            /// style.
            /// </summary>
            public static void resetConnectionHit()
            {
                if (WorldConnection.HitConnection != null)
                {
                    WorldConnection.HitConnection.refresh();
                    WorldConnection.HitConnection = null;
                }
            }

            /// <summary>
            /// Draws with the shared MapView._pen, so every branch sets cap, color and width before
            /// drawing. Filtered worlds get a single 1-pixel line. Otherwise three strokes from
            /// wide and dark to thin and light give a shaded tube, colored green when highlighted,
            /// goldenrod on a historical fleet route, red on a ring-zero path and blue otherwise.
            /// </summary>
            public void draw(Graphics g)
            {
                if (IsVisible)
                {
                    if (g.Clip.IsVisible(BoundingRectangle))
                    {
                        // WorldGraphic.draw leaves the shared pen set to Inset, so the alignment
                        // is put back to Center before any line is drawn.
                        MapView._pen.Alignment = Drawing2D.PenAlignment.Center;	//reset
                        if (WorldGraphic1.World.IsFiltered || WorldGraphic2.World.IsFiltered)
                        {
                            MapView._pen.EndCap = (IsOneWay ? Drawing2D.LineCap.ArrowAnchor : Drawing2D.LineCap.Flat);				
                            // In the filtered style, white marks the highlighted connection, red
                            // marks a ring-zero path between the two worlds, and gray is used for
                            // the rest.
                            MapView._pen.Color = (this == WorldConnection.HitConnection) ? Color.White : WorldGraphic1.World.IsRingZeroPath(WorldGraphic2.World) ? Color.Red : Color.Gray;
                            MapView._pen.Width = 1;

                            _workingPath.Reset();
                            _clipRegion.MakeEmpty();
                            // Both world circles are excluded from the clip, so the 1-pixel line
                            // stops at the circle edges instead of crossing the faded images.
                            _workingPath.AddEllipse(WorldGraphic1.WorldGraphicImageRectangle.Rectangle);
                            _workingPath.AddEllipse(WorldGraphic2.WorldGraphicImageRectangle.Rectangle);
                            _clipRegion.Union(_workingPath);
                            // The current clip is kept so it can be restored once the line is
                            // drawn; later connections and worlds on the same canvas need the
                            // normal clip.
                            Region oldClip = g.Clip;					
                            g.SetClip(_clipRegion, Drawing2D.CombineMode.Exclude);

                            // A historical fleet route is drawn as two halves meeting at the
                            // midpoint. Each half gets an arrow at the midpoint only when
                            // FleetPath.isToWorld is true for its direction, so travel toward
                            // either world shows as an arrowhead in the middle.
                            if (WorldGraphic1.World.isHistoricalFleetRoute(WorldGraphic2.World))
                            {
                                Point center = this.CenterPoint();
                                Point start = StartingPoint;
                                Point end = EndingPoint;
                                FleetPath historicalRoute = WorldGraphic1.World.HistoricalFleetRoute;
                                MapView._pen.EndCap = FleetPath.isToWorld(historicalRoute, WorldGraphic1.World, WorldGraphic2.World) ? Drawing2D.LineCap.ArrowAnchor : Drawing2D.LineCap.Flat;
                                MapView._pen.Color = Color.DarkGoldenrod;
                                g.DrawLine(MapView._pen, start, center);
                                // The second half runs from EndingPoint back to the midpoint, so
                                // the world pair is passed in reverse order.
                                MapView._pen.EndCap = FleetPath.isToWorld(historicalRoute, WorldGraphic2.World, WorldGraphic1.World) ? Drawing2D.LineCap.ArrowAnchor : Drawing2D.LineCap.Flat;
                                g.DrawLine(MapView._pen, end, center);													
                            }
                            else
                            {
                                g.DrawLine(MapView._pen, StartingPoint, EndingPoint);									
                            }
                            
                            g.SetClip(oldClip, Drawing2D.CombineMode.Replace);							
                        }
                        else
                        {
                            // Each style draws the same line three times, wide and dark, then
                            // narrower, then thinnest and lightest. The highlight uses widths 7, 5
                            // and 3 so it looks thicker than the other styles, which use 5, 3 and
                            // 1.
                            if (this == WorldConnection.HitConnection)
                            {
                                MapView._pen.EndCap = (IsOneWay ? Drawing2D.LineCap.ArrowAnchor : Drawing2D.LineCap.Flat);								
                                MapView._pen.Color = Color.DarkGreen;
                                MapView._pen.Width = 7;
                                g.DrawLine(MapView._pen, StartingPoint, EndingPoint);

                                MapView._pen.Color = Color.Green;
                                MapView._pen.Width = 5;
                                g.DrawLine(MapView._pen, StartingPoint, EndingPoint);

                                MapView._pen.Color = Color.LightGreen;
                                MapView._pen.Width = 3;
                                g.DrawLine(MapView._pen, StartingPoint, EndingPoint);									
                            }
                            else if (WorldGraphic1.World.isHistoricalFleetRoute(WorldGraphic2.World))
                            {
                                // Same split at the midpoint as in the filtered branch, with each
                                // half drawn three times in goldenrod shades.
                                Point center = this.CenterPoint();
                                Point start = StartingPoint;
                                Point end = EndingPoint;
                                FleetPath historicalRoute = WorldGraphic1.World.HistoricalFleetRoute;
                                MapView._pen.EndCap = FleetPath.isToWorld(historicalRoute, WorldGraphic1.World, WorldGraphic2.World) ? Drawing2D.LineCap.ArrowAnchor : Drawing2D.LineCap.Flat;	
                                MapView._pen.Color = Color.DarkGoldenrod;
                                MapView._pen.Width = 5;
                                g.DrawLine(MapView._pen, start, center);

                                MapView._pen.Color = Color.Goldenrod;
                                MapView._pen.Width = 3;
                                g.DrawLine(MapView._pen, start, center);

                                MapView._pen.Color = Color.LightGoldenrodYellow;
                                MapView._pen.Width = 1;
                                g.DrawLine(MapView._pen, start, center);

                                MapView._pen.EndCap = FleetPath.isToWorld(historicalRoute, WorldGraphic2.World, WorldGraphic1.World) ? Drawing2D.LineCap.ArrowAnchor : Drawing2D.LineCap.Flat;	
                                MapView._pen.Color = Color.DarkGoldenrod;
                                MapView._pen.Width = 5;
                                g.DrawLine(MapView._pen, end, center);

                                MapView._pen.Color = Color.Goldenrod;
                                MapView._pen.Width = 3;
                                g.DrawLine(MapView._pen, end, center);

                                MapView._pen.Color = Color.LightGoldenrodYellow;
                                MapView._pen.Width = 1;
                                g.DrawLine(MapView._pen, end, center);									
                            }
                            else if (WorldGraphic1.World.IsRingZeroPath(WorldGraphic2.World))
                            {
                                MapView._pen.EndCap = (IsOneWay ? Drawing2D.LineCap.ArrowAnchor : Drawing2D.LineCap.Flat);
                                MapView._pen.Color = Color.DarkRed;
                                MapView._pen.Width = 5;
                                g.DrawLine(MapView._pen, StartingPoint, EndingPoint);

                                MapView._pen.Color = Color.Red;
                                MapView._pen.Width = 3;
                                g.DrawLine(MapView._pen, StartingPoint, EndingPoint);

                                MapView._pen.Color = Color.LightPink;
                                MapView._pen.Width = 1;
                                g.DrawLine(MapView._pen, StartingPoint, EndingPoint);				
                            }
                            else
                            {
                                MapView._pen.EndCap = (IsOneWay ? Drawing2D.LineCap.ArrowAnchor : Drawing2D.LineCap.Flat);								
                                MapView._pen.Color = Color.DarkBlue;
                                MapView._pen.Width = 5;
                                g.DrawLine(MapView._pen, StartingPoint, EndingPoint);						

                                // Dark orange in the middle stroke is the only color difference
                                // between one-way and two-way plain connections; the arrow cap is
                                // the other.
                                MapView._pen.Color = IsOneWay ? Color.DarkOrange : Color.Blue;
                                MapView._pen.Width = 3;
                                g.DrawLine(MapView._pen, StartingPoint, EndingPoint);						

                                MapView._pen.Color = Color.LightBlue;
                                MapView._pen.Width = 1;
                                g.DrawLine(MapView._pen, StartingPoint, EndingPoint);						
                            }
                        }
                    }
                }
            }

            // private methods
            private Point CenterPoint()
            {
                // Integer midpoint, with division truncating toward zero: ends (0,0) and (5,3)
                // give (2,1).
                return new Point(((StartingPoint.X + EndingPoint.X)/2), ((StartingPoint.Y + EndingPoint.Y)/2));
            }

            /// <summary>
            /// Moves EndingPoint back toward StartingPoint by half the width of the second world's
            /// image, so an arrowhead lands on the circle edge. The half width uses integer
            /// division. ratio is L/(L-r), and dividing each component by it scales the vector by
            /// (L-r)/L. Example: start (0,0), end (100,0), image width 40 gives r 20, ratio 100/80
            /// = 1.25, and an end of (80,0).
            /// </summary>
            private Point adjustEndingPoint()
            {
                double ringZeroRadius = WorldGraphic2.WorldGraphicImageRectangle.Rectangle.Width/2;
                double connectionPathLength = Math.Sqrt( Math.Pow(EndingPoint.X - StartingPoint.X, 2) + Math.Pow(EndingPoint.Y - StartingPoint.Y, 2));
                double ratio = connectionPathLength / (connectionPathLength - ringZeroRadius);
                return new Point( StartingPoint.X + (int)((EndingPoint.X - StartingPoint.X) / ratio), StartingPoint.Y + (int)((EndingPoint.Y - StartingPoint.Y) / ratio));
            }

            /// <summary>
            /// Returns the center of r1.
            /// </summary>
            private Point computeConnectionPoint(DrawingEx.RectangleEx r1, Point r2)
            {
                return r1.centerXCenterY();
            }
        }

        /// <summary>
        /// One placement of a World on the grid; a world can have several, and draw then shows a
        /// plus mark. update works out its pixel rectangles from the cell X and Y and MapGridSize,
        /// picks its scaled image from the owner, and sets the combat flags that select which
        /// animations draw shows.
        /// </summary>
        public class WorldGraphic
        {
            // public instance variables
            public World World;
            /// <summary>
            /// The cell's pixel rectangle minus 3 pixels in width and height, which leaves a gap
            /// between neighboring cells.
            /// </summary>
            public DrawingEx.RectangleEx BoundingRectangle;
            /// <summary>
            /// The world image's square inside BoundingRectangle, shrunk further when owner names
            /// need a text line below it.
            /// </summary>
            public DrawingEx.RectangleEx WorldGraphicImageRectangle;
            /// <summary>
            /// Connections that touch this graphic. WorldConnection.add and delete keep this list
            /// in step with the view's Connections list.
            /// </summary>
            public ArrayList WorldConnections = new ArrayList(5);
            /// <summary>
            /// Lets setPosition move this graphic into a cell that is already taken.
            /// </summary>
            public bool IsRubberBanded;
            /// <summary>
            /// Where the ghost image is drawn during a drag, in map-origin pixels. OnMouseDown
            /// starts it at BoundingRectangle inflated by 1, and OnMouseMove moves it with the
            /// pointer.
            /// </summary>
            public Rectangle DraggedWorldRectangle = new Rectangle(0, 0, 0, 0);
            public Bitmap DraggedWorldBitmap;
            /// <summary>
            /// Set once the graphic has been added to AnimationGraphics, so each check adds it only
            /// once.
            /// </summary>
            public bool RequiresAnimation = false;
            public bool IsHomeWorld = false;
            public bool IsPlanetBusterDropping = false;            
            public bool IsBlackHole = false;
            public bool HasFriendlyShips = false;
            public bool HasEnemyShips = false;
            public bool HasEnemyShipsFireOnFriendlyShips = false;
            public bool HasFriendlyShipsFireOnEnemyShips = false;
            public bool HasEnemyShipsFireOnWorld = false;
            public bool HasFriendlyShipsFireOnWorld = false;
            public bool HasWorldFireOnEnemyShips = false;
            public bool HasWorldFireOnFriendlyShips = false;
            public bool HasEnemyFire = false;
            public bool HasFriendlyFire = false;

            // private instance variables
            private int _x = -1;
            /// <summary>
            /// Grid column and row, both -1 until the graphic is placed; setPosition skips clearing
            /// an old cell while X is -1.
            /// </summary>
            private int _y = -1;
            /// <summary>
            /// Fixed 20x20 icon areas. updateSizeAndLocation moves them to the bottom-left corner
            /// (friendly) and bottom-right corner (enemy) of the image.
            /// </summary>
            private Rectangle _friendlyShipRectangle = new Rectangle(0, 0, 20, 20);
            private Rectangle _enemyShipRectangle = new Rectangle(0, 0, 20, 20);
            private Rectangle _labelRectangle;
            private Rectangle _ownerRectangle;
            /// <summary>
            /// Owner name cut to `_maxNameOnMap` characters, drawn under the image when
            /// OptionShowOwners is set.
            /// </summary>
            private string _ownerText;
            private Bitmap _worldImage;

            // public methods
            public WorldGraphic(World world, int x, int y)
            {
                // x and y are grid cells, not pixels. This constructor lays the graphic out but
                // does not enter it in `_worldGraphicMap`; the caller must do that, as OnMouseUp
                // does through setPosition.
                _x = x;
                _y = y;

                World = world;	// set after x, y because x, y positions are used for world bitmap

                this.update();
            }
			
            /// <summary>
            /// point is a screen position. It is mapped to map-origin pixels and placed through
            /// setPosition, which registers it only when the cell is free; if the cell is taken, X
            /// stays -1 and update is not run.
            /// </summary>
            public WorldGraphic(World world, Point point)
            {
                World = world;
                this.setPosition(MapView.DrawingCanvas.mapScreenToOriginPoint(point));
            }

            public int X
            {
                get { return _x; }
            }

            public int Y
            {
                get { return _y; }
            }

            /// <summary>
            /// Turns map-origin pixels into a cell by integer division; with a 40x52 cell,
            /// (130,100) becomes (3,1). The graphic moves only into an empty cell unless it is
            /// rubber-banded. The resulting cell must lie in 0..99 or the array access throws.
            /// </summary>
            public void setPosition(Point point)
            {
                int x = point.X / MapView.MapGridSize.Width;
                int y = point.Y / MapView.MapGridSize.Height;
            
                if (MapView._worldGraphicMap[x, y] == null || this.IsRubberBanded)
                {
                    // clear out old position
                    if (X != -1)
                        if (MapView._worldGraphicMap[X, Y] == this)
                        {
                            MapView._worldGraphicMap[X, Y] = null;	//remove old
                        }
				
                    _x = x;
                    _y = y;

                    MapView._worldGraphicMap[X, Y] = this;			//insert new
                    // The cell changed, so the pixel rectangles must be recomputed.
                    this.update();
                }
            }

            /// <summary>
            /// Shifts the cell by an offset, counted in cells, without checking whether the target
            /// is free and without updating the rectangles. resizeMapCanvas calls it for every
            /// graphic and then calls initializeMap, which rebuilds the cell map and runs update.
            /// </summary>
            public void movePosition(Point offset)
            {
                if (MapView._worldGraphicMap[X, Y] == this)
                {
                    MapView._worldGraphicMap[X, Y] = null;	//remove old
                }
			
                _x += offset.X;
                _y += offset.Y;

                MapView._worldGraphicMap[X, Y] = this;			//insert new
            }

            /// <summary>
            /// Marks this cell's area dirty in the canvas and invalidates it on screen, the same
            /// way WorldConnection.refresh does.
            /// </summary>
            public void refresh()
            {
                MapView.DirtyRegion.Union(BoundingRectangle.Rectangle);
                MapView.DrawingCanvas.mapAndInvalidate(BoundingRectangle.Rectangle);
            }

            public void scrollIntoView()
            {
                MapView.DrawingCanvas.scrollIntoView(BoundingRectangle.Rectangle);
            }

            public bool isVisible()
            {
                return MapView.DrawingCanvas.isVisible(BoundingRectangle.Rectangle);
            }

            /// <summary>
            /// Always takes the first element, because WorldConnection.delete removes it from this
            /// list; each pass therefore shortens the list until it is empty. refresh after delete
            /// still works from the cached bounds.
            /// </summary>
            public void deleteWorldConnectionGraphics()
            {
                while (WorldConnections.Count > 0)
                {
                    WorldConnection worldConnectionGraphic = (WorldConnection)WorldConnections[0];
                    worldConnectionGraphic.delete();
                    worldConnectionGraphic.refresh();
                }
            }

            /// <summary>
            /// Context-menu Cut handler. It keeps the world in `_cutWorld` so Paste can place it
            /// again, drops the world's connection graphics, repaints and frees this cell, removes
            /// this graphic from the world, rebuilds the world's connections on the map and marks
            /// the map as changed.
            /// </summary>
            public void delete(object sender, EventArgs e)
            {
                MapView._cutWorld = World;
                this.World.deleteWorldConnectionGraphics();
                this.refresh();

                MapView._worldGraphicMap[X, Y] = null;
                this.World.WorldGraphics.Remove(this);

                MapView._form.MapModel.populateMapConnections( this.World, true, false );

                this.World.refresh();
                MapView._form.MapModel.setMapDirty(true);
            }

            /// <summary>
            /// The attribute's "AF" sub-attribute holds a fleet number. The fleet is found or
            /// created, the graphic joins the animation list once, and the world-fire flag is
            /// chosen by whether the fleet's historical owner is on the primary player's team. A
            /// value that is not a number makes Convert.ToInt32 throw.
            /// </summary>
            private void checkForIPShipAttack(Attribute IPattr)
            {		
                if (IPattr != null && IPattr.SubAttribute != null)
                {
                    Attribute af = (Attribute)IPattr.SubAttribute["AF"];
                    if (af != null)
                    {
                        Fleet fleet = GameStore.Current.Fleets.findOrCreate(Convert.ToInt32(af.Value));
                        if (!RequiresAnimation)
                        {
                            RequiresAnimation = true;
                            MapView.AnimationGraphics.Add(this);
                        }
                        if ( fleet.getHistoricalOwner().TeamName == GameStore.Current.PrimaryPlayer.TeamName )
                        {
                            HasWorldFireOnFriendlyShips = true;
                        }
                        else
                        {
                            HasWorldFireOnEnemyShips = true;			
                        }
                    }
                }
            }

            /// <summary>
            /// A target value such as "S12" names fleet 12 once the leading "S" is removed; values
            /// that do not start with "S" are ignored. The flags are set as in
            /// checkForIPShipAttack.
            /// </summary>
            private void checkForDefenseAttack(Attribute targetAttr)
            {		
                if (targetAttr != null && targetAttr.Value.StartsWith("S"))
                {
                    Fleet fleet = GameStore.Current.Fleets.findOrCreate( Convert.ToInt32(targetAttr.Value.Remove(0,1)));
                    if (!RequiresAnimation)
                    {
                        RequiresAnimation = true;
                        MapView.AnimationGraphics.Add(this);
                    }
                    if ( fleet.getHistoricalOwner().TeamName == GameStore.Current.PrimaryPlayer.TeamName )
                    {
                        HasWorldFireOnFriendlyShips = true;
                    }
                    else
                    {
                        HasWorldFireOnEnemyShips = true;			
                    }
                }
            }

            /// <summary>
            /// Sets this world's ship and fire flags from one fleet, reading different attribute
            /// keys per game type. A fleet with a bomb attribute sets only IsPlanetBusterDropping.
            /// Otherwise the fleet counts as friendly or enemy by team, and its target decides the
            /// flag: another fleet gives a ship-to-ship or same-side fire flag, and the world gives
            /// a fire-on-world flag.
            /// </summary>
            private void checkForFleetAttack(Fleet fleet)
            {
                bool StarWeb = ( GameStore.Current.GameType == GameStore.GameTypes.StarWeb );
                if ( (Attribute)fleet.Attributes[(StarWeb ? "D" : "Dropped Bomb")] != null)
                {
                    IsPlanetBusterDropping = true;
                    if (!RequiresAnimation)
                    {
                        RequiresAnimation = true;
                        MapView.AnimationGraphics.Add(this);
                    }
                }
                else
                {
                    Fleet targetFleet = null;
                    Attribute targetAttribute = (Attribute)fleet.Attributes[(StarWeb ? "AF" : "Fires at")];
                    // Outside StarWeb a "Fires at" value names a fleet only when it starts with
                    // "S", such as "S7". Other values are dropped here and checked again below for
                    // a world target.
                    if ( !StarWeb && targetAttribute != null )
                    {
                        if ( !targetAttribute.Value.StartsWith( "S" ) )
                        {
                            targetAttribute = null;
                        }
                    }
                    if (targetAttribute != null)
                    {
                        // StarWeb passes the AF value as it is; the other game type strips the
                        // leading "S" first.
                        targetFleet = GameStore.Current.Fleets.findOrCreate( StarWeb ? targetAttribute.Value : targetAttribute.Value.Remove(0,1) );
                        if (!RequiresAnimation)
                        {
                            RequiresAnimation = true;
                            MapView.AnimationGraphics.Add(this);
                        }
                    }
                    if (fleet.getHistoricalOwner().TeamName == GameStore.Current.PrimaryPlayer.TeamName)
                    {
                        HasFriendlyShips = true;
                        if (targetFleet != null)
                        {
                            if (targetFleet.getHistoricalOwner().TeamName != GameStore.Current.PrimaryPlayer.TeamName )
                            {
                                HasFriendlyShipsFireOnEnemyShips = true;
                            }
                            else
                            {
                                // A friendly fleet firing at another fleet of the same team sets
                                // HasFriendlyFire, not the ship-to-ship flag.
                                HasFriendlyFire = true;
                            }
                        }
                        else
                        {
                            if ( StarWeb )
                            {
                                // In StarWeb, any of the AH, AP or AI attributes counts as firing
                                // on the world.
                                if ( (Attribute)fleet.Attributes["AH"] != null || (Attribute)fleet.Attributes["AP"] != null || (Attribute)fleet.Attributes["AI"] != null )
                                {
                                    HasFriendlyShipsFireOnWorld = true;
                                    if (!RequiresAnimation)
                                    {
                                        RequiresAnimation = true;
                                        MapView.AnimationGraphics.Add(this);
                                    }
                                }						
                            }
                            else
                            {
                                // Outside StarWeb, a "Fires at" value starting with "W" counts as
                                // firing on the world.
                                targetAttribute = (Attribute)fleet.Attributes["Fires at"];
                                if ( targetAttribute != null && targetAttribute.Value.StartsWith("W") )
                                {
                                    HasFriendlyShipsFireOnWorld = true;
                                    if (!RequiresAnimation)
                                    {
                                        RequiresAnimation = true;
                                        MapView.AnimationGraphics.Add(this);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        HasEnemyShips = true;
                        if (targetFleet != null)
                        {
                            if (targetFleet.getHistoricalOwner().TeamName == GameStore.Current.PrimaryPlayer.TeamName )
                            {
                                HasEnemyShipsFireOnFriendlyShips = true;
                            }
                            else
                            {
                                HasEnemyFire = true;
                            }
                        }
                        else
                        {
                            if ( StarWeb )
                            {
                                if ( (Attribute)fleet.Attributes["AH"] != null || (Attribute)fleet.Attributes["AP"] != null || (Attribute)fleet.Attributes["AI"] != null )
                                {
                                    HasEnemyShipsFireOnWorld = true;
                                    if (!RequiresAnimation)
                                    {
                                        RequiresAnimation = true;
                                        MapView.AnimationGraphics.Add(this);
                                    }
                                }						
                            }
                            else
                            {
                                targetAttribute = (Attribute)fleet.Attributes["Fires at"];
                                if ( targetAttribute != null && targetAttribute.Value.StartsWith("W") )
                                {
                                    HasEnemyShipsFireOnWorld = true;
                                    if (!RequiresAnimation)
                                    {
                                        RequiresAnimation = true;
                                        MapView.AnimationGraphics.Add(this);
                                    }
                                }
                            }
                        }
                    }
                }
            }
			
            /// <summary>
            /// Example with a 40x40 cell at grid (2,3): BoundingRectangle is (80,120,37,37);
            /// drawingRect is inflated by -2 to (82,122,33,33) and shifted by +1 to (83,123,33,33).
            /// A cell taller than it is wide, as when owners are shown, has its image height cut
            /// down to the width, which keeps the image square.
            /// </summary>
            private void updateSizeAndLocation()
            {
                BoundingRectangle = new DrawingEx.RectangleEx((this.X * MapView.MapGridSize.Width),                                                                  
                    (this.Y * MapView.MapGridSize.Height),  
                    MapView.MapGridSize.Width - 3,
                    MapView.MapGridSize.Height - 3);

                Rectangle drawingRect = BoundingRectangle.Rectangle;
                drawingRect.Inflate(-2, -2);
                drawingRect.Offset(1, 1);
                WorldGraphicImageRectangle = new DrawingEx.RectangleEx( drawingRect );

                if (drawingRect.Height > drawingRect.Width)
                {
                    WorldGraphicImageRectangle.Rectangle.Height = drawingRect.Width;
                }

                // When owner names are shown, the image must leave a full font-height strip at the
                // bottom. If the spare height is short, the image shrinks by the shortfall in both
                // directions and moves right by half of it to stay centered; a spare height of 14
                // with font height 17 shrinks it by 3 and moves it by 1.
                if (MapView.OptionShowOwners)
                {
                    int diff = drawingRect.Height - WorldGraphicImageRectangle.Rectangle.Height;
                    if (diff < MapView.DrawingCanvas.Font.Height)
                    {
                        diff = MapView.DrawingCanvas.Font.Height - diff;
                        WorldGraphicImageRectangle.Rectangle.Height -= diff;
                        WorldGraphicImageRectangle.Rectangle.Width -= diff;
                        WorldGraphicImageRectangle.Rectangle.Offset(diff/2, 0);
                    }
                }

                // The world-number label is one font height tall, centered vertically on the image
                // and as wide as the image.
                _labelRectangle = WorldGraphicImageRectangle.Rectangle;
                _labelRectangle.Y = WorldGraphicImageRectangle.leftCenter().Y - MapView.DrawingCanvas.Font.Height / 2;
                _labelRectangle.Height = MapView.DrawingCanvas.Font.Height;

                _friendlyShipRectangle.X = WorldGraphicImageRectangle.Rectangle.X;
                _friendlyShipRectangle.Y = WorldGraphicImageRectangle.Rectangle.Y + WorldGraphicImageRectangle.Rectangle.Height - _friendlyShipRectangle.Height;

                _enemyShipRectangle.X = WorldGraphicImageRectangle.Rectangle.X + WorldGraphicImageRectangle.Rectangle.Width - _enemyShipRectangle.Width;
                _enemyShipRectangle.Y = WorldGraphicImageRectangle.Rectangle.Y + WorldGraphicImageRectangle.Rectangle.Height - _enemyShipRectangle.Height;

                // The owner line is the bottom font-height strip of drawingRect, under the image.
                _ownerRectangle = drawingRect;
                _ownerRectangle.Y = drawingRect.Y + drawingRect.Height - MapView.DrawingCanvas.Font.Height;
                _ownerRectangle.Height = MapView.DrawingCanvas.Font.Height;			
                // PadRight makes names shorter than `_maxNameOnMap` safe for Substring, and
                // TrimEnd with an empty array removes the padding spaces again: "Al" becomes "Al "
                // and then "Al". A world with no owner gets an empty string.
                _ownerText = this.World.owner() != null ? this.World.owner().Name.PadRight(_maxNameOnMap).Substring(0,_maxNameOnMap).TrimEnd(new char[]{}) : "";
            }

            /// <summary>
            /// Picks the scaled image in priority order: bombed image, then by owner, then
            /// unexplored or neutral. An owner with Id 0 shows neutral only once the world has a
            /// completed turn. With TurnCompleted 0 it falls to the slot branch and gets slot 0,
            /// the unexplored image, unless team mode gives it another slot.
            /// </summary>
            private void updateWorldGraphic()
            {
                long playerID = 0;
                bool StarWeb = ( GameStore.Current.GameType == GameStore.GameTypes.StarWeb );

                Attribute attrPBBombed = (Attribute)this.World.Attributes[StarWeb ? "BUSTED" : "Bombed"];
                if (attrPBBombed != null)
                {
                    _worldImage = MapView._pbbWorldScaled;	//bombed world
                }
                else if (this.World.owner() != null)	//only display this worlds program
                {
                    if (this.World.owner().Id == 0 && this.World.TurnCompleted != 0)
                    {
                        _worldImage = MapView._neutralScaled;	//neutral
                    }
                    else
                    {
                        playerID = ( MapView.OptionShowByTeam ? GameStore.Current.TeamList.IndexOfKey( this.World.owner().TeamName ) + 1 : this.World.owner().Id );
                        playerID = Math.Min(playerID, _MaxWorldBitmaps-1);	// force other players into color range
                        _worldImage = MapView._bitmapTableScaled[playerID];	//standard world
                    }
                }
                else if (this.World.TurnCompleted == 0)
                {
                    _worldImage = MapView._bitmapTableScaled[0];			//unexplored world
                }
                else
                {
                    _worldImage = MapView._neutralScaled;					//neutral
                }
            }

            /// <summary>
            /// Reads the home-world and black-hole markers from the world's attributes, then, only
            /// for a world that isCurrent reports as current, runs the combat checks for the
            /// world's own defenses and for each fleet at the world. Convert.ToInt32 throws if the
            /// industry or technology value is not a number.
            /// </summary>
            private void updateWorldAttributes()
            {
                bool StarWeb = ( GameStore.Current.GameType == GameStore.GameTypes.StarWeb );

                Attribute worldTechnology = (Attribute)this.World.Attributes[GameStore.Current.GameType == GameStore.GameTypes.StarWeb ? "Industry": "Technology"];
                IsHomeWorld = (worldTechnology != null && Convert.ToInt32(worldTechnology.Value) > 10); //only homeworld has more than 10 industry
            
                // Only the presence of this attribute key is tested; its value is not read.
                Attribute blackHoleAttr = (Attribute)this.World.Attributes["B*L*A*C*K H*O*L*E"];
                IsBlackHole = blackHoleAttr != null; 

                if (this.World.isCurrent())
                {
                    if (StarWeb)
                    {
                        this.checkForIPShipAttack((Attribute)this.World.Attributes["I-Ships"]);
                        this.checkForIPShipAttack((Attribute)this.World.Attributes["P-Ships"]);
                    }
                    else
                    {
                        this.checkForDefenseAttack((Attribute)this.World.Attributes["Fires at"]);
                    }

                    // check for enemy ship attack
                    for (int i = 0; i < this.World.Fleets.Count; i++)
                    {
                        this.checkForFleetAttack((Fleet)this.World.Fleets.GetByIndex(i));
                    }
                }
            }

            /// <summary>
            /// The order matters: layout first, then the image choice, then the attributes and
            /// combat flags. MapView.update, setPosition and the grid-cell constructor call it.
            /// </summary>
            public void update()
            {
                this.updateSizeAndLocation();
                this.updateWorldGraphic();
                this.updateWorldAttributes();
            }

			/// <summary>
			/// Measures the drawn width of text with MeasureCharacterRanges on a 1000x1000 layout
			/// box and returns the right edge of the measured region plus one, truncated to int.
			/// </summary>
			public static int MeasureDisplayStringWidth(Graphics graphics, string text, Font font)
			{
				StringFormat format = new StringFormat();
				RectangleF rect = new RectangleF(0, 0, 1000, 1000);
				CharacterRange[] ranges =
					{ new CharacterRange(0, text.Length) };
				Region[] regions = new Region[1];

				format.SetMeasurableCharacterRanges(ranges);

				regions = graphics.MeasureCharacterRanges(
					text, font, rect, format);
				rect = regions[0].GetBounds(graphics);

				return (int)(rect.Right + 1.0f);
			}

            /// <summary>
            /// Draws the world into g and returns true when its cell, or its ghost rectangle during
            /// a drag, touches the visible clip, even if the body was skipped; otherwise it returns
            /// false. animateWorldGraphic uses that result to know which areas to copy to the
            /// screen. While a drag bitmap exists the body is skipped, so the original cell shows
            /// only background and OnPaint draws the ghost.
            /// </summary>
            public bool draw(Graphics g, bool faded)
            {
                bool StarWeb = ( GameStore.Current.GameType == GameStore.GameTypes.StarWeb );
                
                // check if DraggedWorld is being drawn
                if ( (MapView.DrawingCanvas.Dragging && (g.VisibleClipBounds.IntersectsWith( this.DraggedWorldRectangle ))) || 
                    (g.VisibleClipBounds.IntersectsWith( this.BoundingRectangle.Rectangle )) )
                {
                    if (!(MapView.DrawingCanvas.Dragging && DraggedWorldBitmap != null))
                    {                       
                        // Inset keeps outlines drawn with the shared pen inside the image
                        // rectangle.
                        MapView._pen.Alignment = Drawing2D.PenAlignment.Inset;
                        if (!this.IsBlackHole)
                        {
                            // A faded or filtered image is drawn partly transparent, so the cell
                            // background is painted first, starfield or black. The container
                            // undoes the clip change before the image is drawn.
                            if (this.World.IsFiltered || faded)
                            {
                                Drawing2D.GraphicsContainer bh = g.BeginContainer();
                                g.SetClip(BoundingRectangle.Rectangle, Drawing2D.CombineMode.Replace);
                                if (MapView.OptionShowStarfield)
                                {                                	
                                    g.FillRectangle(MapView._tiledBrush, 0, 0, MapView._drawingCanvas.Width, MapView._drawingCanvas.Height);
                                }
                                else
                                {
                                    g.Clear( Color.Black );
                                }
                                g.EndContainer(bh);

                                // A color matrix that keeps red, green and blue and scales alpha,
                                // so the world image is drawn with 40% or 25% opacity.
                                System.Drawing.Imaging.ImageAttributes attr = new System.Drawing.Imaging.ImageAttributes();
                                System.Drawing.Imaging.ColorMatrix cm = new System.Drawing.Imaging.ColorMatrix();
							
                                cm.Matrix00 = 1;
                                cm.Matrix11 = 1;
                                cm.Matrix22 = 1;
                                cm.Matrix33 = faded ? 0.40f : 0.25f;	// ghost worlds have more color 
                                attr.SetColorMatrix(cm);							
                                g.DrawImage(_worldImage, WorldGraphicImageRectangle.Rectangle, 0, 0, _worldImage.Size.Width, _worldImage.Size.Height, System.Drawing.GraphicsUnit.Pixel, attr);
                                attr.Dispose();

                                // The label backdrop is clipped to an ellipse 6 pixels in from the
                                // sides and 4 from the top and bottom of the image, so the strip
                                // behind the world number follows the globe's outline. White marks
                                // the selected world.
                                Drawing2D.GraphicsContainer labelContainer = g.BeginContainer();
                                MapView._brush.Color = this.World.isSelected() ? Color.White : Color.Black;
                                Drawing2D.GraphicsPath path = new Drawing2D.GraphicsPath();
                                Rectangle r = WorldGraphicImageRectangle.Rectangle;
                                r.Inflate(-6, -4);
                                path.AddEllipse(r);
                                g.SetClip(path, Drawing2D.CombineMode.Replace);
                                g.FillRectangle(MapView._brush, _labelRectangle);
                                path.Dispose();
                                g.EndContainer(labelContainer);
                            }
                            else
                            {
                                g.DrawImage(this._worldImage, WorldGraphicImageRectangle.Rectangle);

                                Drawing2D.GraphicsContainer labelContainer = g.BeginContainer();
                                MapView._brush.Color = this.World.isSelected() ? Color.White : Color.Black;
                                Drawing2D.GraphicsPath path = new Drawing2D.GraphicsPath();
                                Rectangle r = WorldGraphicImageRectangle.Rectangle;
                                r.Inflate(-6, -4);
                                path.AddEllipse(r);
                                g.SetClip(path, Drawing2D.CombineMode.Replace);
                                g.FillRectangle(MapView._brush, _labelRectangle);
                                path.Dispose();
                                g.EndContainer(labelContainer);							
            
                                if (IsPlanetBusterDropping)
                                {
                                    // animate pb over world
                                    g.DrawImageUnscaled(MapView._pbbDropScaled[MapView._frameCount%3], WorldGraphicImageRectangle.Rectangle);
                                }
                            }
                        }

                        if (this.World.isSelected())
                        {
                            MapView._pen.Color = Color.White;
                            MapView._pen.Width = 1;							
                            g.DrawEllipse(MapView._pen, WorldGraphicImageRectangle.Rectangle);
                        }
            
                        // draw world home star
                        if (IsHomeWorld)
                        {
                            g.DrawImage(MapView._homeworldStar, BoundingRectangle.Rectangle.X + 6, BoundingRectangle.Rectangle.Y + 6);
                        }
						
                        // draw wrap around plus ghost
                        if (this.World.WorldGraphics.Count > 1)
                        {
                            g.DrawImage(MapView._wrapAroundPlus, BoundingRectangle.Rectangle.X + BoundingRectangle.Rectangle.Width - MapView._wrapAroundPlus.Size.Width - 6, BoundingRectangle.Rectangle.Y + 6);
                        }

                        // A white ellipse around the label, one pixel higher and two pixels
                        // narrower on each side than the label strip, marks the ring-zero world.
                        if (World.RingZeroWorld == this.World)
                        {
                            MapView._pen.Color = Color.White;
                            MapView._pen.Width = -1;
                            Rectangle r = _labelRectangle;
                            r.Offset(0, -1);
                            r.Inflate(-2, 0);
                            g.DrawEllipse(MapView._pen, r);
                        }

                        // draw in-transit friendly ship image
                        if (HasFriendlyShips && (HasFriendlyFire || HasFriendlyShipsFireOnEnemyShips || HasFriendlyShipsFireOnWorld) && (MapView._frameCount%6 == 3) )
                        {
                            // draw friendly ship with fire animation
                            g.DrawImage(MapView._ship1Fire, _friendlyShipRectangle);
                        }
                        else if (HasFriendlyShips)
                        {
                            // draw friendly ship 
                            g.DrawImage(MapView._ship1, _friendlyShipRectangle);
                        }

                        // draw enemy ship image
                        if (HasEnemyShips && (HasEnemyFire || HasEnemyShipsFireOnFriendlyShips || HasEnemyShipsFireOnWorld) && (MapView._frameCount%6 == 0) ) // ship blazing away animate
                        {
                            // draw enemy ship with fire animation
                            g.DrawImage(MapView._enemyShipFire[1], _enemyShipRectangle);
                        }
                        else if (HasEnemyShips)
                        {
                            // draw enemy ship 
                            g.DrawImage(MapView._enemyShipFire[0], _enemyShipRectangle);
                        }
                        
                        // draw attack line from world to enemy ship
                        if (HasWorldFireOnEnemyShips)
                        {
                            // Animation runs on a six-tick cycle of `_frameCount`. Each shot is
                            // drawn in two halves, first half on one tick and second on the next,
                            // so it seems to travel: world and friendly-ship shots on ticks 4 and
                            // 5, world-to-friendly and enemy shots on ticks 1 and 2. The ship
                            // muzzle-flash images show on ticks 3 and 0.
                            uint fireCondition = MapView._frameCount%6;

                            MapView._pen.Color = Color.Red;
                            MapView._pen.Width = 2;
                            MapView._pen.EndCap = LineCap.Triangle;

                            Point worldPoint = WorldGraphicImageRectangle.topCenter();
                            // Aims at a point 10 pixels down the left edge of the enemy icon.
                            Point enemyFleetPoint = _enemyShipRectangle.Location;
                            enemyFleetPoint.Offset( 0, 10 );
                            Point firePoint = new Point( (worldPoint.X + enemyFleetPoint.X) / 2, (worldPoint.Y + enemyFleetPoint.Y) / 2); 
                            if (fireCondition == 4)
                            {    
                                g.DrawLine(MapView._pen, worldPoint, firePoint) ;				
                            }
                            else if (fireCondition == 5)
                            {
                                g.DrawLine(MapView._pen, firePoint, enemyFleetPoint) ;				
                            }
                        }

                        // draw attack line from world to friendly ship
                        if (HasWorldFireOnFriendlyShips)
                        {
                            uint fireCondition = MapView._frameCount%6;

                            MapView._pen.Color = Color.Red;
                            MapView._pen.Width = 2;
                            MapView._pen.EndCap = LineCap.Triangle;

                            Point worldPoint = WorldGraphicImageRectangle.topCenter();
                            Point friendlyFleetPoint = _friendlyShipRectangle.Location;
                            // Aims near the right edge of the friendly icon, 3 pixels in and 10
                            // down.
                            friendlyFleetPoint.Offset( _friendlyShipRectangle.Width-3, 10 );
                            Point firePoint = new Point( (worldPoint.X + friendlyFleetPoint.X) / 2, (worldPoint.Y + friendlyFleetPoint.Y) / 2); 
                            if (fireCondition == 1)
                            {    
                                g.DrawLine(MapView._pen, worldPoint, firePoint) ;				
                            }
                            else if (fireCondition == 2)
                            {
                                g.DrawLine(MapView._pen, firePoint, friendlyFleetPoint) ;				
                            }
                        }

                        // draw attack line from friendly ship
                        if ( HasFriendlyShipsFireOnEnemyShips || HasFriendlyShipsFireOnWorld )
                        {
                            uint fireCondition = MapView._frameCount%6;

                            MapView._pen.Color = Color.Red;
                            MapView._pen.Width = 2;
                            MapView._pen.EndCap = LineCap.Triangle;

                            Point friendlyFleetPoint = _friendlyShipRectangle.Location;
                            // Shots from the friendly ship start at its right edge, 17 pixels
                            // down.
                            friendlyFleetPoint.Offset( _friendlyShipRectangle.Width, 17 );
                            if ( HasFriendlyShipsFireOnWorld )
                            {
                                if (fireCondition == 4 || fireCondition == 5)
                                {
                                    Point worldPoint = WorldGraphicImageRectangle.centerXCenterY();
                                    Point firePoint = new Point( (friendlyFleetPoint.X + worldPoint.X) / 2, (friendlyFleetPoint.Y + worldPoint.Y) / 2); 
                                    if (fireCondition == 4)
                                    {    
                                        g.DrawLine(MapView._pen, friendlyFleetPoint, firePoint) ;				
                                    }
                                    else if (fireCondition == 5)
                                    {
                                        g.DrawLine(MapView._pen, firePoint, worldPoint) ;				
                                    }
                                }
                            }
                            if ( HasFriendlyShipsFireOnEnemyShips )
                            {
                                if (fireCondition == 4 || fireCondition == 5)
                                {
                                    Point enemyFleetPoint = _enemyShipRectangle.Location;
                                    enemyFleetPoint.Offset( 0, 10 );

                                    Point firePoint = new Point( (friendlyFleetPoint.X + enemyFleetPoint.X) / 2, (friendlyFleetPoint.Y + enemyFleetPoint.Y) / 2); 
                                    if (fireCondition == 4)
                                    {    
                                        g.DrawLine(MapView._pen, friendlyFleetPoint, firePoint) ;				
                                    }
                                    else if (fireCondition == 5)
                                    {
                                        g.DrawLine(MapView._pen, firePoint, enemyFleetPoint) ;				
                                    }
                                }
                            }
                        }

                        // draw attack line from enemy ship
                        if ( HasEnemyShipsFireOnFriendlyShips || HasEnemyShipsFireOnWorld )
                        {
                            uint fireCondition = MapView._frameCount%6;

                            MapView._pen.Color = Color.Orange;
                            MapView._pen.Width = 2;
                            MapView._pen.EndCap = LineCap.Triangle;

                            Point enemyFleetPoint = _enemyShipRectangle.Location;
                            // Shots from the enemy ship start 6 pixels in and 10 pixels down from
                            // its top-left corner.
                            enemyFleetPoint.Offset( 6, 10 );
                            if ( HasEnemyShipsFireOnWorld )
                            {
                                if (fireCondition == 1 || fireCondition == 2)
                                {                                    
                                    Point worldPoint = WorldGraphicImageRectangle.centerXCenterY();                                    
                                    Point firePoint = new Point( (enemyFleetPoint.X + worldPoint.X) / 2, (enemyFleetPoint.Y + worldPoint.Y) / 2);
                                    if (fireCondition == 1)
                                    {    
                                        g.DrawLine(MapView._pen, enemyFleetPoint, firePoint) ;				
                                    }
                                    else if (fireCondition == 2)
                                    {
                                        g.DrawLine(MapView._pen, firePoint, worldPoint) ;				
                                    }
                                }
                            }
                            if ( HasEnemyShipsFireOnFriendlyShips )
                            {
                                if (fireCondition == 1 || fireCondition == 2)
                                {
                                    Point friendlyFleetPoint = _friendlyShipRectangle.Location;
                                    friendlyFleetPoint.Offset( _friendlyShipRectangle.Width-3, 10 );
                                    
                                    Point firePoint = new Point( (enemyFleetPoint.X + friendlyFleetPoint.X) / 2, (enemyFleetPoint.Y + friendlyFleetPoint.Y) / 2);
                                    if (fireCondition == 1)
                                    {    
                                        g.DrawLine(MapView._pen, enemyFleetPoint, firePoint) ;				
                                    }
                                    else if (fireCondition == 2)
                                    {
                                        g.DrawLine(MapView._pen, firePoint, friendlyFleetPoint) ;				
                                    }
                                }
                            }
                        }

                        // StarWeb worlds show I-ship and P-ship icons side by side, left and right
                        // of the top center; the other game type shows one defense icon centered
                        // at the top.
                        if (StarWeb)
                        {
                            Attribute Ishipattr = (Attribute)this.World.Attributes["I-Ships"];
                            if (Ishipattr != null)
                            {
                                g.DrawImage(MapView._iShips, 
                                    WorldGraphicImageRectangle.topCenter().X - MapView._iShips.Size.Width, 
                                    WorldGraphicImageRectangle.Rectangle.Top + 3,
                                    MapView._iShips.Size.Width,
                                    MapView._iShips.Size.Height);
                            }
                            Ishipattr = (Attribute)this.World.Attributes["P-Ships"];
                            if (Ishipattr != null)
                            {
                                g.DrawImage(MapView._pShips, 
                                    WorldGraphicImageRectangle.topCenter().X + 2,
                                    WorldGraphicImageRectangle.Rectangle.Top + 3,
                                    MapView._pShips.Size.Width,
                                    MapView._pShips.Size.Height);
                            }							
                        }
                        else
                        {
                            Attribute Defense = (Attribute)this.World.Attributes["Defense"];
                            if (Defense != null)
                            {
                                g.DrawImage(MapView._defense, 
                                    WorldGraphicImageRectangle.topCenter().X - MapView._defense.Size.Width / 2, 
                                    WorldGraphicImageRectangle.Rectangle.Top + 3,
                                    MapView._defense.Size.Width,
                                    MapView._defense.Size.Height);
                            }
                        }

                        // Text is drawn one bit per pixel, without antialiasing. The number's
                        // color is the opposite of its backdrop: black on the white strip of a
                        // selected world, white otherwise, and gray when the world is filtered.
                        g.TextRenderingHint = TextRenderingHint.SingleBitPerPixelGridFit;
                        MapView._brush.Color = this.World.IsFiltered ? Color.Gray : (this.World.isSelected() ? Color.Black : Color.White);
                        g.DrawString(this.World.Id.ToString(), MapView.DrawingCanvas.Font, MapView._brush, _labelRectangle, MapView._centeredStringFormat);            

                        // draw owner initials
                        if (MapView.OptionShowOwners)
                        {
                            MapView._brush.Color = this.World.IsFiltered ? Color.Gray : Color.White;
                            g.DrawString(_ownerText, MapView.DrawingCanvas.Font, MapView._brush, _ownerRectangle, MapView._centeredStringFormat);
                        }
                    }

                    return true;
                }
                return false;
            }

            /// <summary>
            /// Builds a closed outline clockwise from the top edge: a line along each side and an
            /// arc at each corner. Each arc's bounding box is radius pixels on a side. The path
            /// belongs to the caller, who must dispose it.
            /// </summary>
            public GraphicsPath roundedRectangle(Rectangle r, int radius)
            {
                GraphicsPath path = new GraphicsPath();
                path.AddLine(r.X + radius, r.Y, (r.X + r.Width) - (radius), r.Y);
                path.AddArc((r.X + r.Width) - radius, r.Y, radius, radius, 270, 90);
                path.AddLine(r.X + r.Width, r.Y + radius, r.X + r.Width, (r.Y + r.Height) - (radius));
                path.AddArc((r.X + r.Width) - radius, (r.Y + r.Height) - radius, radius, radius, 0, 90);
                path.AddLine((r.X + r.Width) - (radius), r.Y + r.Height, r.X + (radius), r.Y + r.Height);
                path.AddArc(r.X, (r.Y + r.Height) - radius, radius, radius, 90, 90);
                path.AddLine(r.X, (r.Y + r.Height) - (radius), r.X, r.Y + (radius));
                path.AddArc(r.X, r.Y, radius, radius, 180, 90);
                path.CloseFigure();
                return path;
            }
            /// <summary>
            /// Same outline as roundedRectangle, drawn with the given pen; the path is disposed
            /// here.
            /// </summary>
            public void drawRoundedRectangle(Graphics g, Pen pen, Rectangle r, int radius)
            {
                GraphicsPath path = new GraphicsPath();
                path.AddLine(r.X + radius, r.Y, (r.X + r.Width) - (radius), r.Y);
                path.AddArc((r.X + r.Width) - radius, r.Y, radius, radius, 270, 90);
                path.AddLine(r.X + r.Width, r.Y + radius, r.X + r.Width, (r.Y + r.Height) - (radius));
                path.AddArc((r.X + r.Width) - radius, (r.Y + r.Height) - radius, radius, radius, 0, 90);
                path.AddLine((r.X + r.Width) - (radius), r.Y + r.Height, r.X + (radius), r.Y + r.Height);
                path.AddArc(r.X, (r.Y + r.Height) - radius, radius, radius, 90, 90);
                path.AddLine(r.X, (r.Y + r.Height) - (radius), r.X, r.Y + (radius));
                path.AddArc(r.X, r.Y, radius, radius, 180, 90);
                path.CloseFigure();
                g.DrawPath(pen, path);
                path.Dispose();
            }

            /// <summary>
            /// Same outline as roundedRectangle, filled with the given brush; the path is disposed
            /// here.
            /// </summary>
            public void drawRoundedRectangle(Graphics g, Brush brush, Rectangle r, int radius)
            {
                GraphicsPath path = new GraphicsPath();
                path.AddLine(r.X + radius, r.Y, (r.X + r.Width) - (radius), r.Y);
                path.AddArc((r.X + r.Width) - radius, r.Y, radius, radius, 270, 90);
                path.AddLine(r.X + r.Width, r.Y + radius, r.X + r.Width, (r.Y + r.Height) - (radius));
                path.AddArc((r.X + r.Width) - radius, (r.Y + r.Height) - radius, radius, radius, 0, 90);
                path.AddLine((r.X + r.Width) - (radius), r.Y + r.Height, r.X + (radius), r.Y + r.Height);
                path.AddArc(r.X, (r.Y + r.Height) - radius, radius, radius, 90, 90);
                path.AddLine(r.X, (r.Y + r.Height) - (radius), r.X, r.Y + (radius));
                path.AddArc(r.X, r.Y, radius, radius, 180, 90);
                path.CloseFigure();
                g.FillPath(brush, path);
                path.Dispose();
            }

        }

        // private constants
        private const int _MaxWorldBitmaps = 20;
        private const int _xPad = 3;
        private const int _yPad = 3;
        /// <summary>
        /// Number of owner-name characters shown; calculateMapGridSize also makes each cell at
        /// least this many "W" widths wide.
        /// </summary>
        private const int _maxNameOnMap = 3;
        /// <summary>
        /// Passed to `_form.Invoke` so animateWorldGraphic runs on the form's thread.
        /// </summary>
        private delegate void AnimateWorldGraphic();
        /// <summary>
        /// Passed to `_form.Invoke` from the comet thread. direction is -1 to move left or 1 to
        /// move right.
        /// </summary>
        private delegate void myPaintDelegate(int direction);
        #region MapBitmaps
        // private static instance variables
            private static GarroVex _form;
            /// <summary>
            /// Cell-to-graphic lookup used for hit-testing and drop checks. Its fixed 100x100 size
            /// is why getWorldGraphicAtPoint rejects cells outside 0..99.
            /// </summary>
            private static WorldGraphic[,] _worldGraphicMap = new WorldGraphic[100,100];
            /// <summary>
            /// Full-size images by slot: slot 0 is the unexplored image, and slots 1 to 19 are
            /// player or team colors. The scaled tables are cell-sized copies rebuilt by
            /// calculateMapGridSize.
            /// </summary>
            private static Bitmap[] _bitmapTable = new Bitmap[_MaxWorldBitmaps];
            private static Bitmap[] _bitmapTableScaled = new Bitmap[_MaxWorldBitmaps];
            private static Bitmap _pbbWorldScaled = null;
            private static Bitmap _neutralScaled = null;
            /// <summary>
            /// The three bomb animation frames and their cell-sized copies.
            /// </summary>
            private static Bitmap[] _pbbDrop = new Bitmap[3];
            private static Bitmap[] _pbbDropScaled = new Bitmap[3];
            /// <summary>
            /// Slot 0 is the idle enemy ship, slot 1 the firing frame.
            /// </summary>
            private static Bitmap[] _enemyShipFire = new Bitmap[2];
            /// <summary>
            /// Mouse-down point in map-origin pixels. OnMouseUp treats a release at exactly this
            /// point as a click.
            /// </summary>
            private static Point _dragOrigin = new Point(0, 0);
            private static WorldGraphic _draggedWorldGraphic = null;
            /// <summary>
            /// Scroll position as positive offsets. The AutoScrollPosition getter returns negative
            /// values, while its setter takes positive ones.
            /// </summary>
            private static Point _scrollPoint = new Point(0, 0);
            /// <summary>
            /// Keeps handleAutoScrolling from restarting a scroll timer that is already running.
            /// </summary>
            private static bool _scrollTimerStarted = false;
            /// <summary>
            /// True while a comet is crossing the map, so only one comet thread runs at a time.
            /// </summary>
            private static bool _drawComet = false;
            /// <summary>
            /// Incremented on each animation tick; its remainders mod 3 and 6 choose the animation
            /// frames.
            /// </summary>
            private static uint _frameCount = 0;
            private static Random _random = new Random();
            /// <summary>
            /// Counts tooltip ticks over one world; the third tick hands off to the end timer.
            /// </summary>
            private static int _toolTipFiredCount = 0;
            /// <summary>
            /// Set while mapContextMenu_Popup builds a world's menu, so OnMouseMove does not show
            /// hover info for the world then.
            /// </summary>
            private static bool _worldContextMenuShowing = false;
            private static StringFormat _centeredStringFormat;
            private static Pen _pen;
            private static SolidBrush _brush;
            private static TextureBrush _tiledBrush;
            private static RubberBand _rubberBand;
            private static Bitmap _pbbWorld;
            private static Bitmap _neutral;
            private static Bitmap _iShips;
            private static Bitmap _pShips;
            private static Bitmap _defense;
            private static Bitmap _starsBackground;
            private static Bitmap _westComet;
            private static Bitmap _cometWE;
            private static Bitmap _cometImage;
            private static Bitmap _homeworldStar;
            private static Bitmap _wrapAroundPlus;
            private static Bitmap _ship1;
            private static Bitmap _ship1Fire;
            private static Bitmap _logo_watermark;
            private static System.Threading.Thread _cometThread;
            /// <summary>
            /// Comet position in map-origin pixels, and the area it last covered, which paintComet
            /// restores from the canvas.
            /// </summary>
            private static Rectangle _drawCometLocation;
            private static Rectangle _drawCometLocationCleanup;
            /// <summary>
            /// Size of "W" in the map font, measured in initializeMap. calculateMapGridSize reads
            /// it, so it must be measured first.
            /// </summary>
            private static SizeF _maxLabelSize;

        // public static instance variables
            public static Point ContextMousePoint;
            /// <summary>
            /// The graphic under the pointer when its context menu opened; doCopyWorld reads it.
            /// </summary>
            public static WorldGraphic ContextWorldGraphic = null;
            public static MapView DrawingCanvas;
            public static bool OptionShowOwners;
            public static bool OptionShowByTeam;	// overrides OptionShowOwners when true
            public static bool OptionShowComets;
            public static bool OptionShowAnimations;
            public static bool OptionShowStarfield;
            public static bool OptionResizeMooseWithWindow;
            /// <summary>
            /// Last pointer position in client pixels, read by the scroll and tooltip timers and
            /// the context menu.
            /// </summary>
            public static Point MousePositionPageCoord = new Point(0, 0);
            /// <summary>
            /// Graphics with a combat or bomb effect, redrawn on each animation tick by
            /// animateWorldGraphic.
            /// </summary>
            public static ArrayList AnimationGraphics = new ArrayList();
            /// <summary>
            /// Canvas area in map-origin pixels that must be redrawn before the next copy to the
            /// screen. refresh methods add to it, and refresh(bool) empties it.
            /// </summary>
            public static Region DirtyRegion = new Region();
            /// <summary>
            /// Off-screen image of the whole map, MapGridSize times MaxWorldsOnMap pixels; a 40x40
            /// cell and a 20x20 map give 800x800.
            /// </summary>
            public static Bitmap _drawingCanvas;
            /// <summary>
            /// Pixel size of one grid cell, set by calculateMapGridSize.
            /// </summary>
            public static Size MapGridSize;
            /// <summary>
            /// World that Paste places again, set by Cut or Copy and cleared by initializeMap.
            /// </summary>
            private static World _cutWorld = null;
            /// <summary>
            /// Keeps animationTimer_Tick from running again while a tick is still in progress.
            /// </summary>
            private static bool _ticking = false;

        // public instance variables
            public ArrayList Connections = new ArrayList();
            /// <summary>
            /// Delegate created once, so each tick can pass it to Invoke without building a new
            /// one.
            /// </summary>
            private AnimateWorldGraphic _animateWorldGraphic = new AnimateWorldGraphic(animateWorldGraphic);
            /// <summary>
            /// Map size in cells, columns in X and rows in Y. Changing it only takes effect after
            /// initializeMap.
            /// </summary>
            public Point MaxWorldsOnMap = new Point(20, 20);
            /// <summary>
            /// BoundingRectangle's top-left corner minus the mouse-down point, so the ghost keeps
            /// its offset from the pointer while dragged.
            /// </summary>
            private Point _dragOffset = new Point(0, 0);
            #endregion

            #region Map bitmaps
            /// <summary>
            /// Every setup step runs inside one try block. phase names the current step, so a
            /// failure reports where it stopped, and the remaining steps are skipped.
            /// </summary>
            public MapView(GarroVex form) 
            {
                string phase = "Start";

                try
                {
                    _form = form;
                    DrawingCanvas = this;
                    phase = "Initializing bitmaps";
                    initBitmaps();
                    phase = "Getting fonts";
                    // CreateSubKey opens the key or creates it. A missing "Data" value falls back
                    // to Courier New, size 12 and Regular. The style is stored as its integer
                    // value.
                    string fontName = Profile.Current.GlobalRegistryKey.CreateSubKey("MAPFONTNAME1").GetValue("Data", "Courier New") as string;
                    float fontSize = (float)Convert.ToDouble(Profile.Current.GlobalRegistryKey.CreateSubKey("MAPFONTSIZE1").GetValue("Data", "12"));
                    FontStyle fontStyle = (FontStyle)Convert.ToInt32(Profile.Current.GlobalRegistryKey.CreateSubKey("MAPFONTSTYLE1").GetValue("Data", Convert.ToString((int)FontStyle.Regular)));
                    // The font must be set before initializeMap, which measures "W" in it to size
                    // the grid.
                    Font = new Font(fontName, fontSize, fontStyle );
                    phase = "Initializing pens & brushes";
                    // The comet rectangles take their size from the comet image, so the bitmaps
                    // must already be loaded. The cleanup area is 3 pixels larger in each
                    // direction.
                    _drawCometLocation = new Rectangle(0, 0, _westComet.Size.Width, _westComet.Size.Height);
                    _drawCometLocationCleanup = new Rectangle(0, 0, _westComet.Size.Width + 3, _westComet.Size.Height + 3);

                    // Labels are centered, kept on one line and not clipped to their rectangle.
                    _centeredStringFormat = new StringFormat(StringFormatFlags.NoWrap | StringFormatFlags.NoClip);
                    _centeredStringFormat.Alignment = StringAlignment.Center;   

                    _pen = new System.Drawing.Pen(Color.White, 1);
                    _brush = new System.Drawing.SolidBrush(Color.White);

                    _rubberBand = new RubberBand(this);

                    phase = "Initializing map";
                    // The stored zoom is a percentage, so 125 becomes a scale of 1.25.
                    this.initializeMap(Profile.Current.MapZoomFactor / 100.0);
					
                    phase = "Making bitmaps transparent";

                    // These originals are drawn directly, so black becomes transparent here. The
                    // world images get the same treatment on their scaled copies in
                    // calculateMapGridSize.
                    _westComet.MakeTransparent(Color.Black);
                    _cometWE.MakeTransparent(Color.Black);
                    _homeworldStar.MakeTransparent(Color.Black);
                    _wrapAroundPlus.MakeTransparent(Color.Black);
                    _ship1.MakeTransparent(Color.Black);
                    _ship1Fire.MakeTransparent(Color.Black);
                    for (int i=0; i<3; i++)
                    {
                        _pbbDrop[i].MakeTransparent(Color.Black);
                    }
                    for (int i=0; i < 2; i++)
                    {
                        _enemyShipFire[i].MakeTransparent(Color.Black);
                    }   
                    _logo_watermark.MakeTransparent(Color.Black);
                    _iShips.MakeTransparent(Color.Black);
                    _pShips.MakeTransparent(Color.Black);
                    _defense.MakeTransparent(Color.Black);

                    phase = "Refresh";
                    // Redraw and refresh drawn objects 
                    this.refresh(true);									
                }
                catch (Exception error)
                {
                    MessageBox.Show("Initializing MapView - Phase: " + phase + "\n" + error.Message, "Internal Error");
                }
            }

            /// <summary>
            /// Loads every embedded image by resource name. The order of `_bitmapTable` fixes which
            /// image each player or team slot shows.
            /// </summary>
            private void initBitmaps()
            {				
                _starsBackground = this.fetchBitmap("GarroVex.Images.solar.bmp");	
                // The starfield is tiled across the canvas whenever OptionShowStarfield is set.
                _tiledBrush = new TextureBrush(_starsBackground, WrapMode.Tile);

                _pbbWorld = this.fetchBitmap("GarroVex.Images.pbbWorld.bmp");
                _neutral = this.fetchBitmap("GarroVex.Images.PIA02268.bmp");
                _iShips = this.fetchBitmap("GarroVex.Images.IShips.bmp");
                _pShips = this.fetchBitmap("GarroVex.Images.PShips.bmp");
                _defense = this.fetchBitmap("GarroVex.Images.defense.bmp");
                _westComet = this.fetchBitmap("GarroVex.Images.west.bmp");
                _cometWE = this.fetchBitmap("GarroVex.Images.cometWE.bmp");
                _homeworldStar = this.fetchBitmap("GarroVex.Images.star.bmp");
                _wrapAroundPlus = this.fetchBitmap("GarroVex.Images.plus.bmp");
                _ship1 = this.fetchBitmap("GarroVex.Images.ship1.bmp");
                _ship1Fire = this.fetchBitmap("GarroVex.Images.ship1fire.bmp");
                _logo_watermark = this.fetchBitmap("GarroVex.Images.logo_watermark.bmp");
                _pbbDrop[0] = this.fetchBitmap("GarroVex.Images.bomb1.bmp");
                _pbbDrop[1] = this.fetchBitmap("GarroVex.Images.bomb2.bmp");
                _pbbDrop[2] = this.fetchBitmap("GarroVex.Images.bomb3.bmp");
                _enemyShipFire[0] = this.fetchBitmap("GarroVex.Images.enemyShip.bmp");
                _enemyShipFire[1] = this.fetchBitmap("GarroVex.Images.enemyShip0.bmp");
                _bitmapTable[0] = this.fetchBitmap("GarroVex.Images.titnhph.bmp");
                _bitmapTable[1] = this.fetchBitmap("GarroVex.Images.earglobe1.bmp");
                _bitmapTable[2] = this.fetchBitmap("GarroVex.Images.jupglobe.bmp");
                _bitmapTable[3] = this.fetchBitmap("GarroVex.Images.neptune.bmp");
                _bitmapTable[4] = this.fetchBitmap("GarroVex.Images.picture-io.bmp");
                _bitmapTable[5] = this.fetchBitmap("GarroVex.Images.planet-jupiter-picture.bmp");
                _bitmapTable[6] = this.fetchBitmap("GarroVex.Images.earglobe.bmp");
                _bitmapTable[7] = this.fetchBitmap("GarroVex.Images.merglobe.bmp");
                _bitmapTable[8] = this.fetchBitmap("GarroVex.Images.marble16a.bmp");
                _bitmapTable[9] = this.fetchBitmap("GarroVex.Images.marble15a.bmp");
                _bitmapTable[10] = this.fetchBitmap("GarroVex.Images.marble16c.bmp");
                _bitmapTable[11] = this.fetchBitmap("GarroVex.Images.marble16d.bmp");
                _bitmapTable[12] = this.fetchBitmap("GarroVex.Images.latest_K_line_thumbnail.bmp");
                _bitmapTable[13] = this.fetchBitmap("GarroVex.Images.latest_nsoHe_thumbnail.bmp");
                _bitmapTable[14] = this.fetchBitmap("GarroVex.Images.marble14.bmp");
                _bitmapTable[15] = this.fetchBitmap("GarroVex.Images.marble16b.bmp");
                _bitmapTable[16] = this.fetchBitmap("GarroVex.Images.marble20.bmp");
                _bitmapTable[17] = this.fetchBitmap("GarroVex.Images.marble15.bmp");
                _bitmapTable[18] = this.fetchBitmap("GarroVex.Images.marble3.bmp");
                _bitmapTable[19] = this.fetchBitmap("GarroVex.Images.marble16.bmp");
            }

            /// <summary>
            /// Looks the image up in the form's BitmapResources. A missing entry or an exception
            /// shows a message and gives null. A null in `_bitmapTable` or `_pbbDrop` stops
            /// calculateMapGridSize's scaling loop at that slot.
            /// </summary>
            private Bitmap fetchBitmap(string name)
            {
                try
                {
                    Bitmap bitmap = _form.BitmapResources[name] as Bitmap;
                    if (bitmap == null)
                    {
                        MessageBox.Show("Could not load bitmap: " + name, "Internal Error");
                    }
                    return bitmap;                  
                }
                catch (Exception error)
                {
                    MessageBox.Show("Could not load bitmap: " + name + "\n" + error.Message, "Internal Error");
                }
                return null;
            }
               
            /// <summary>
            /// Rebuilds the map at the current horizontal scale factor.
            /// </summary>
            public void initializeMap()
            {
                this.initializeMap(this.getXScaleFactor());
            }

            /// <summary>
            /// Re-measures the font, resizes cells and scaled images, and lays out every graphic
            /// and connection again. It then sets the scroll extent, creates a new canvas sized
            /// cells times MaxWorldsOnMap, and rebuilds the cell map from each graphic's X and Y.
            /// Cells are cleared first so stale entries from old positions or sizes disappear.
            /// </summary>
            public void initializeMap(double xScale)
            {
                System.Drawing.Graphics drawingCanvasGraphics = this.CreateGraphics();
                MapView._maxLabelSize = drawingCanvasGraphics.MeasureString("W", this.Font);
                MapView.calculateMapGridSize(this.Font);            
                this.update();
                this.setScaleFactor(xScale, MapView.MapGridSize.Width * this.MaxWorldsOnMap.X, MapView.MapGridSize.Height * this.MaxWorldsOnMap.Y);
                if (_drawingCanvas != null)
                {
                    _drawingCanvas.Dispose();
                }
                // The canvas takes its resolution from the panel's Graphics.
                _drawingCanvas = new Bitmap(
                    MapGridSize.Width * this.MaxWorldsOnMap.X, 
                    MapGridSize.Height * this.MaxWorldsOnMap.Y, drawingCanvasGraphics);
                drawingCanvasGraphics.Dispose();

                // re-initialize map graphic of worlds
                for ( int i = 0; i < 100; i++)
                {
                    for ( int j = 0; j < 100; j++)
                    {
                        _worldGraphicMap[i,j] = null;
                    }
                }
                
                if (GameStore.Current != null)
                {
                    for ( int i = 0; i < GameStore.Current.Worlds.Count; i++)
                    {
                        World world = (World)GameStore.Current.Worlds.GetByIndex(i);
                        for (int j = 0; j < world.WorldGraphics.Count; j++)
                        {
                            WorldGraphic worldGraphic = (WorldGraphic)world.WorldGraphics[j];
                            _worldGraphicMap[worldGraphic.X, worldGraphic.Y] = worldGraphic;
                        }
                    }
                }
                // Any pending Paste is dropped once the map has been rebuilt.
                _cutWorld = null;
            }

			public System.Drawing.Point maxWorldsOnMap()
			{	
				return this.MaxWorldsOnMap;
			}

            /// <summary>
            /// Only stores the size; the canvas keeps its old size until initializeMap runs.
            /// </summary>
            public void setMaxWorldsOnMap( Point p )
            {
                this.MaxWorldsOnMap = p;		
            }

            /// <summary>
            /// Each tick advances `_frameCount`. Invoke runs animateWorldGraphic on the form's
            /// thread and waits for it to finish. A comet starts with a 1 in 20 chance per tick,
            /// since Next(20) returns 0 to 19, and only when none is running. The comet runs on its
            /// own thread so its long loop does not block the tick.
            /// </summary>
            public void animationTimer_Tick(object sender, EventArgs e)
            {
                if (!_ticking && OptionShowAnimations)
                {
                    _ticking = true;					
                    _frameCount++;
                    if (GameStore.Current != null && AnimationGraphics.Count > 0) 
                    {
                        _form.Invoke(this._animateWorldGraphic);
                    }                    
                    if (MapView.OptionShowComets && !_drawComet && MapView._random.Next(_MaxWorldBitmaps) == 2)
                    {
                        _cometThread = new System.Threading.Thread(new System.Threading.ThreadStart(drawComet));
                        _cometThread.Start();
                    }
                    _ticking = false;
                }
            }

            /// <summary>
            /// Copies rect from g1's device context into MyImage at (0,0) with a GDI BitBlt
            /// SourceCopy. Both device contexts are released before g2 is disposed. MyImage must be
            /// at least as large as rect.
            /// </summary>
            private Bitmap captureBitmap(Graphics g1, Bitmap MyImage, Rectangle rect)
            {	
                Graphics g2 = Graphics.FromImage(MyImage);

                IntPtr dc1 = g1.GetHdc();
                IntPtr dc2 = g2.GetHdc();
            
                BitBlt(dc2, 0, 0, rect.Width, rect.Height, dc1, rect.X, rect.Y, (int)(CopyPixelOperation.SourceCopy));

                g1.ReleaseHdc(dc1);
                g2.ReleaseHdc(dc2);
                g2.Dispose();

                return MyImage;
            }

            /// <summary>
            /// Runs on a worker thread. It picks a comet image and direction, starts at the top of
            /// the visible area or at a random height in its upper half, and moves one pixel across
            /// and one down per step. It stops once the step count passes both the visible width
            /// and height, or when the form closes, a drag starts or the rubber band becomes
            /// active.
            /// </summary>
            public void drawComet()
            {
                if (_drawComet)
                    return;
                _drawComet = true;

                int direction;
                // Visible area in map-origin pixels; a 600x400 view allows up to 600 steps.
                Rectangle maxSize = this.mapScreenToOriginRect(this.ClientRectangle);
                _drawCometLocation.Y = maxSize.Y;

                if (_random.Next(2) == 1)
                {
                    _cometImage = _westComet;
                    direction = -1;
                    if (_random.Next(2) == 1)
                    {
                        // The west-bound comet starts at the right edge or somewhere in the right
                        // half of the top edge.
                        _drawCometLocation.X = maxSize.X + maxSize.Width;					
                        _drawCometLocation.Y += _random.Next(maxSize.Height / 2);
                    }
                    else
                    {
                        _drawCometLocation.X = maxSize.X + maxSize.Width - _random.Next(maxSize.Width / 2);					
                    }
                }
                else
                {
                    _cometImage = _cometWE;
                    direction = 1;
                    if (_random.Next(2) == 1)
                    {
                        // The east-bound comet starts at the left edge or somewhere in the left
                        // half of the top edge.
                        _drawCometLocation.X = maxSize.X;
                        _drawCometLocation.Y += _random.Next(maxSize.Height / 2);
                    }
                    else
                    {
                        _drawCometLocation.X = maxSize.X + _random.Next(maxSize.Width / 2);					
                    }
                }

                myPaintDelegate PaintMe = new myPaintDelegate(MapView.paintComet);
                for (int i = 0; !_form.IsDisposed && !this.Dragging && 
                    _rubberBand.State == RubberBand.States.Inactive && (i < maxSize.Height || i < maxSize.Width); i++)
                {
                    try
                    {
                        // Each step runs paintComet on the form's thread and waits for it. Errors,
                        // such as the form closing during the call, are ignored, and the loop
                        // conditions end the run.
                        _form.Invoke(PaintMe, new object[1]{direction});
                    }
                    catch {}

                    // Sleep(0) gives up the rest of the time slice between steps.
                    System.Threading.Thread.Sleep(0);
                }                

                // The last position is invalidated so the next paint removes the comet.
                this.mapAndInvalidate(_drawCometLocation);
                _drawComet = false;
            }

            /// <summary>
            /// Draws straight onto the screen without touching the canvas. It first restores the
            /// comet's previous area from the canvas, except where the comet moves next, so nothing
            /// flickers. It then combines the canvas piece under the new position with the comet
            /// image in a temporary bitmap and draws that once. Any exception is ignored.
            /// </summary>
            public static void paintComet(int direction)
            {
                try
                {
                    Region updateRegion = new Region();										
                    Graphics mapDrawingPanelGraphics = MapView.DrawingCanvas.prepareGraphicsForPainting(MapView.DrawingCanvas.CreateGraphics());
           
                    // The previous location is copied before the move, so the restore covers
                    // exactly where the comet was.
                    _drawCometLocationCleanup = _drawCometLocation;																
                    _drawCometLocation.Offset(direction, 1);
                    // A new Region is infinite, so excluding the next location leaves everything
                    // except the area the comet moves to.
                    updateRegion.Exclude(_drawCometLocation);					
                    mapDrawingPanelGraphics.Clip = updateRegion;
                    mapDrawingPanelGraphics.DrawImage(_drawingCanvas, _drawCometLocationCleanup, _drawCometLocationCleanup.X, _drawCometLocationCleanup.Y, _drawCometLocationCleanup.Width, _drawCometLocationCleanup.Height, GraphicsUnit.Pixel);
                    updateRegion.MakeEmpty();
                    updateRegion.Union(new System.Drawing.Rectangle(0, 0, _drawingCanvas.Width, _drawingCanvas.Height));
                    mapDrawingPanelGraphics.Clip = updateRegion;

                    Bitmap image = new Bitmap(_drawCometLocation.Width, _drawCometLocation.Height, mapDrawingPanelGraphics);
                    Graphics mapDrawingCanvasGraphics = Graphics.FromImage(image);
                    Rectangle rect = new Rectangle(0, 0, _drawCometLocation.Width, _drawCometLocation.Height);                
                    mapDrawingCanvasGraphics.DrawImage(_drawingCanvas, rect, _drawCometLocation.X, _drawCometLocation.Y, _drawCometLocation.Width, _drawCometLocation.Height, GraphicsUnit.Pixel);
                    mapDrawingCanvasGraphics.DrawImage(_cometImage, rect);					
                    mapDrawingPanelGraphics.DrawImage(image, _drawCometLocation);
                    mapDrawingCanvasGraphics.Dispose();
                    
                    updateRegion.Dispose();
                    image.Dispose();
                    mapDrawingPanelGraphics.Dispose();
                }
                catch {}
            }
            #endregion
            #region Zoom
            /// <summary>
            /// Sets the new scale with the full canvas extent.
            /// </summary>
            public void zoom(double scale)
            {
                this.setScaleFactor(scale, MapView.MapGridSize.Width * this.MaxWorldsOnMap.X, MapView.MapGridSize.Height * this.MaxWorldsOnMap.Y);
                // The zoom is stored as a rounded-up percentage, so a scale of 1.234 is saved as
                // 124. The product is rounded first, so 1.1 * 100 (110.00000000000001) and inputMap's
                // float 1.1f * 100 give 110.
                scale = scale * 100;
                scale =  Math.Ceiling(Math.Round(scale, 4));
                Profile.Current.MapZoomFactor = (int)scale;
                this.Invalidate();
            }

            /// <summary>
            /// A cell is as wide as `_maxNameOnMap` "W"s or one font height, whichever is larger,
            /// plus 5. With W 11.2 pixels wide and font height 16, Max(33.6, 16) truncates to 33,
            /// giving a 38-pixel cell, which becomes 54 pixels tall when owners are shown. Every
            /// world image is then rescaled to the square that updateSizeAndLocation uses, so the
            /// two calculations must stay the same.
            /// </summary>
            public static void calculateMapGridSize(Font font)
            {
                int gridWidth = (int)Math.Max(_maxLabelSize.Width * _maxNameOnMap, font.GetHeight()) + 5;
                int gridHeight = gridWidth;
                if (MapView.OptionShowOwners)
                {
                    gridHeight += (int)font.GetHeight();
                }

                MapView.MapGridSize = new Size(gridWidth, gridHeight);

                // The same shrink steps as updateSizeAndLocation: a 38x38 cell becomes 35x35, is
                // inflated by -2 to 31x31, and the height is capped at the width.
                Rectangle defaultRect = new Rectangle(0, 0, MapView.MapGridSize.Width-3, MapView.MapGridSize.Height-3);
                Rectangle bitmapRect = defaultRect;
                bitmapRect.Inflate(-2, -2);
                if (bitmapRect.Height > bitmapRect.Width)
                {
                    bitmapRect.Height = bitmapRect.Width;
                }
				
                // Old scaled copies are disposed before being replaced. The loop stops at the
                // first slot whose original failed to load.
                for (int i = 0; i <= _bitmapTable.GetUpperBound(0) && _bitmapTable[i] != null; i++)
                {
                    if (_bitmapTableScaled[i] != null)
                    {
                        _bitmapTableScaled[i].Dispose();
                    }
                    _bitmapTableScaled[i] = new Bitmap(_bitmapTable[i], bitmapRect.Size);
                    _bitmapTableScaled[i].MakeTransparent(Color.Black);
                }
                if (_pbbWorldScaled != null)
                {
                    _pbbWorldScaled.Dispose();
                }
                _pbbWorldScaled = new Bitmap(_pbbWorld, bitmapRect.Size);
                _pbbWorldScaled.MakeTransparent(Color.Black);
                if (_neutralScaled != null)
                {
                    _neutralScaled.Dispose();
                }
                _neutralScaled = new Bitmap(_neutral, bitmapRect.Size);
                _neutralScaled.MakeTransparent(Color.Black);
                for (int i = 0; i <= _pbbDrop.GetUpperBound(0) && _pbbDrop[i] != null; i++)
                {
                    if (_pbbDropScaled[i] != null)
                    {
                        _pbbDropScaled[i].Dispose();
                    }
                    _pbbDropScaled[i] = new Bitmap(_pbbDrop[i], bitmapRect.Size);
                    _pbbDropScaled[i].MakeTransparent(Color.Black);
                }
            }                  
            #endregion
            #region Drawing canvas

            /// <summary>
            /// Get number of Text Lines.
            /// </summary>      
            public static int numberOfTextLines()
            {
                if (!MapView.OptionShowOwners)
                {
                    return 1;
                }
                else
                {
                    return 3;
                }
            }

            /// <summary>
            /// Redraws the canvas, clipped to DirtyRegion or to everything when force is set.
            /// Layers go background, watermark, connections, worlds, rubber band, so lines pass
            /// under the globes. DirtyRegion is emptied at the end, so a mark made while drawing is
            /// lost.
            /// </summary>
            public void refresh(bool force)
            {
                Graphics canvas = Graphics.FromImage(_drawingCanvas);
                if (force)
                {
                    DirtyRegion.MakeInfinite();
                }
                canvas.SetClip(DirtyRegion, Drawing2D.CombineMode.Replace);

                if (OptionShowStarfield)
                {
                    canvas.FillRectangle(_tiledBrush, 0, 0, _drawingCanvas.Width, _drawingCanvas.Height);
                }
                else
                {
                    canvas.Clear(Color.Black);
                }

                if (OptionResizeMooseWithWindow)
                {
                    // The watermark is stretched over the visible part of the map, which is why
                    // OnResize redraws when this option is on.
                    canvas.DrawImage(_logo_watermark, this.mapScreenToOriginRect(this.ClientRectangle));
                }

                if (GameStore.Current != null)
                {
                    // Draw connections between worlds
                    for (int i = 0; i < this.Connections.Count; i++)
                    {
                        WorldConnection worldConnectionGraphic = (WorldConnection)this.Connections[i];
                        worldConnectionGraphic.draw(canvas);
                    }

                    for (int i = 0; i < GameStore.Current.Worlds.Count; i++)
                    {
                        World world = (World)GameStore.Current.Worlds.GetByIndex(i);
                    
                        for (int j = 0; j < world.WorldGraphics.Count; j++)
                        {
                            WorldGraphic worldGraphic = (WorldGraphic)world.WorldGraphics[j];
                            worldGraphic.draw(canvas, false);
                        }
                    }
                }   

                _rubberBand.Draw(canvas);
                DirtyRegion.MakeEmpty();
                canvas.Dispose();
				
            }

            /// <summary>
            /// Graphics are laid out before connections, because each connection reads the
            /// rectangles of its two graphics.
            /// </summary>
            public void update()
            {
                if (GameStore.Current != null)
                {
                    for (int i = 0; i < GameStore.Current.Worlds.Count; i++)
                    {
                        World world = (World)GameStore.Current.Worlds.GetByIndex(i);
					
                        for (int j = 0; j < world.WorldGraphics.Count; j++)
                        {
                            WorldGraphic worldGraphic = (WorldGraphic)world.WorldGraphics[j];
                            worldGraphic.update();
                        }
                    }

                    for (int i = 0; i < this.Connections.Count; i++)
                    {
                        WorldConnection worldConnectionGraphic = (WorldConnection)this.Connections[i];
                        worldConnectionGraphic.update();
                    }
                }
            }

            /// <summary>
            /// Only the stretched watermark depends on the window size, so a full redraw is needed
            /// only when it is shown.
            /// </summary>
            protected override void OnResize(EventArgs e)
            {
                base.OnResize (e);
                if (OptionResizeMooseWithWindow)
                {
                    this.refresh(true);
                    this.Invalidate();
                }
            }

            /// <summary>
            /// Showing owners changes the cell height, so the scaled images, canvas, scroll extent
            /// and layouts are rebuilt. Cell indices do not change, so the cell map is kept.
            /// </summary>
            public void showOwners( bool flag )
            {
                MapView.OptionShowOwners = flag;
                Profile.Current.ShowOwnersOnMap = MapView.OptionShowOwners;
                MapView.calculateMapGridSize(this.Font);
                System.Drawing.Graphics drawingCanvasGraphics = this.CreateGraphics();
                if (_drawingCanvas != null)
                {
                    _drawingCanvas.Dispose();
                }
                // The cell height changed, so the canvas and the scroll area are sized again from
                // grid size times MaxWorldsOnMap, as in initializeMap.
                this.setScaleFactor(this.ScaleFactor, MapGridSize.Width * this.MaxWorldsOnMap.X, MapGridSize.Height * this.MaxWorldsOnMap.Y);
                _drawingCanvas = new Bitmap(MapGridSize.Width * this.MaxWorldsOnMap.X, MapGridSize.Height * this.MaxWorldsOnMap.Y, drawingCanvasGraphics);
                drawingCanvasGraphics.Dispose();
                this.update();
                this.refresh(true);
                this.Invalidate();                
            }

            /// <summary>
            /// Team mode changes which image slot each world uses, so the layouts are updated
            /// before the redraw.
            /// </summary>
            public void showByTeam( bool flag )
            {
                MapView.OptionShowByTeam = flag;
                Profile.Current.ShowMapByTeam = MapView.OptionShowByTeam;
                this.update();
                this.refresh(true);
                this.Invalidate();                
            }

            /// <summary>
            /// Only stored; animationTimer_Tick reads the flag.
            /// </summary>
            public void showComets( bool flag )
            {
                MapView.OptionShowComets = flag;
                Profile.Current.ShowComets = MapView.OptionShowComets;
            }

            /// <summary>
            /// Only stored; animationTimer_Tick does nothing while it is false.
            /// </summary>
            public void showAnimations( bool flag )
            {
                MapView.OptionShowAnimations = flag;
                Profile.Current.ShowAnimations = MapView.OptionShowAnimations;
            }
			
            public void showStarfield( bool flag )
            {
                MapView.OptionShowStarfield = flag;
                Profile.Current.ShowStarfield = MapView.OptionShowStarfield;

                this.refresh(true);
                this.Invalidate();                
            }

            public void resizeMooseWithWindow( bool flag )
            {
                MapView.OptionResizeMooseWithWindow = flag;
                Profile.Current.ShowGhostMoose = MapView.OptionResizeMooseWithWindow;
                this.refresh(true);
                this.Invalidate();                
            }

            /// <summary>
            /// Tests the point against the parent's size: left, then right, then above, then below.
            /// </summary>
            private MouseOrientation mouseOrientation(Point p)
            {
                if (p.X < 0)
                {
                    return MouseOrientation.Left;
                }
                else if (p.X > this.Parent.Size.Width)
                {
                    return MouseOrientation.Right;
                }
                else if (p.Y < 0)
                {
                    return MouseOrientation.Above;
                }
                else if (p.Y > this.Parent.Size.Height)
                {
                    return MouseOrientation.Below;
                }
                return MouseOrientation.Inside;
            }

            /// <summary>
            /// Scrolls one pixel per tick while a drag or rubber-band stretch holds the pointer
            /// outside the client area. It tests left, right, up and down in that order, so only
            /// one axis moves per tick. Right stops when the scrolled distance reaches
            /// AutoScrollMinSize minus the client size: an 800-pixel extent with a 600-pixel view
            /// stops at 200. With nothing left to scroll, or no drag, the timer stops.
            /// </summary>
            public void scrollTimer_Tick(object sender, EventArgs e)
            {                
                if (Dragging || _rubberBand.State == RubberBand.States.Stretching || _rubberBand.State == RubberBand.States.Dragging)
                {
                    if (MapView.MousePositionPageCoord.X < 0 && this.AutoScrollPosition.X < 0)
                    {
                        _scrollPoint.X--;
                        this.AutoScrollPosition = _scrollPoint;
                    }
                    else if (MapView.MousePositionPageCoord.X > this.ClientRectangle.Width && Math.Abs(this.AutoScrollPosition.X) < this.AutoScrollMinSize.Width - this.ClientRectangle.Width)
                    {
                        _scrollPoint.X++;
                        this.AutoScrollPosition = _scrollPoint;
                    }
                    else if (MapView.MousePositionPageCoord.Y < 0 && this.AutoScrollPosition.Y < 0)
                    {
                        _scrollPoint.Y--;
                        this.AutoScrollPosition = _scrollPoint;
                    }
                    else if (MapView.MousePositionPageCoord.Y > this.ClientRectangle.Height && Math.Abs(this.AutoScrollPosition.Y) < this.AutoScrollMinSize.Height - this.ClientRectangle.Height)
                    {
                        _scrollPoint.Y++;
                        this.AutoScrollPosition = _scrollPoint;
                    }
                    else
                    {
                        _form.scrollTimer.Stop();
                        _scrollTimerStarted = false;
                    }
                }
                else
                {
                    _form.scrollTimer.Stop();
                    _scrollTimerStarted = false;
                }
            }

            /// <summary>
            /// Records the press in map-origin pixels and the graphic under it. A left press on a
            /// world starts a possible drag: the ghost image is rendered faded into a bitmap one
            /// pixel larger than the cell, with a transform that moves the cell's corner to (0,0).
            /// Dragging begins only after the pointer moves more than 3 pixels. Any other left
            /// press goes to the rubber band.
            /// </summary>
            protected override void OnMouseDown(MouseEventArgs e)
            {
                base.OnMouseDown (e);
                _dragOrigin = mapScreenToOriginPoint( e.X, e.Y );
                _draggedWorldGraphic = this.getWorldGraphicAtPoint( _dragOrigin.X, _dragOrigin.Y );
                
                if (e.Button == MouseButtons.Left)
                {
                    if (!Dragging && _draggedWorldGraphic != null && _rubberBand.State != RubberBand.States.Active)
                    {
                        _dragOffset.X = _draggedWorldGraphic.BoundingRectangle.Rectangle.X - _dragOrigin.X;
                        _dragOffset.Y = _draggedWorldGraphic.BoundingRectangle.Rectangle.Y - _dragOrigin.Y;
                        if (_draggedWorldGraphic.DraggedWorldBitmap != null)
                            _draggedWorldGraphic.DraggedWorldBitmap.Dispose();
                        _draggedWorldGraphic.DraggedWorldBitmap = new Bitmap(_draggedWorldGraphic.BoundingRectangle.Rectangle.Size.Width+1, _draggedWorldGraphic.BoundingRectangle.Rectangle.Size.Height+1);
                        Graphics g = Graphics.FromImage(_draggedWorldGraphic.DraggedWorldBitmap);
                        g.TranslateTransform(-_draggedWorldGraphic.BoundingRectangle.Rectangle.X, -_draggedWorldGraphic.BoundingRectangle.Rectangle.Y);
                        _draggedWorldGraphic.draw( g, true );
                        g.Dispose();
                        _draggedWorldGraphic.DraggedWorldRectangle = _draggedWorldGraphic.BoundingRectangle.Rectangle;
                        _draggedWorldGraphic.DraggedWorldRectangle.Inflate(1,1);
                        DragStarted = true;
                    }
                    else
                    {
                        _rubberBand.MouseDown( _dragOrigin );
                    }
                }
            }

            /// <summary>
            /// Starts the scroll timer once, when the pointer leaves the client area.
            /// `_scrollPoint` takes the current position with its sign flipped, matching the
            /// positive values that the AutoScrollPosition setter takes.
            /// </summary>
            public void handleAutoScrolling()
            {
                if (!this.ClientRectangle.Contains(MapView.MousePositionPageCoord) && !_scrollTimerStarted)
                {
                    _scrollPoint.X = -this.AutoScrollPosition.X;
                    _scrollPoint.Y = -this.AutoScrollPosition.Y;
                    _scrollTimerStarted = true;
                    _form.scrollTimer.Start();
                }
            }

            /// <summary>
            /// A repeated position is ignored. Connection hover is tested only when no drag is
            /// pending or running. While dragging it clears fly-over info, scrolls and sets the
            /// cursor: allowed only over an empty cell inside the view, Copy with Shift held, and
            /// No outside the canvas. OnMouseUp reads that cursor to accept or refuse the drop.
            /// </summary>
            protected override void OnMouseMove(MouseEventArgs e)
            {
                base.OnMouseMove (e);
                
                //Don't bother if it is not really a mouse move
                if (MapView.MousePositionPageCoord.X == e.X && MapView.MousePositionPageCoord.Y == e.Y)
                {
                    return;
                }

                MapView.MousePositionPageCoord.X = e.X;
                MapView.MousePositionPageCoord.Y = e.Y;

                Point pt = mapScreenToOriginPoint(e.X, e.Y);

                WorldGraphic worldGraphic = this.getWorldGraphicAtPoint(pt.X, pt.Y);

                if (!DragStarted && !Dragging && _rubberBand.State != RubberBand.States.Dragging)
                {
                    WorldConnection worldConnectionGraphic = this.getWorldConnectionAtPoint( pt.X, pt.Y );
                    if (worldConnectionGraphic != null)
                    {
                        worldConnectionGraphic.setConnectionHit();
                    }					
                    else
                    {
                        WorldConnection.resetConnectionHit();						
                    }
                }

                
                // The press becomes a real drag only after the pointer has moved more than 3
                // pixels from where it went down.
                if (DragStarted && DrawingEx.LineEx.length(_dragOrigin, pt.X, pt.Y) > 3)
                {
                    DragStarted = false;
                    Dragging = true;
                }

                _rubberBand.mouseMove( pt );

                if (Dragging)
                {           
                    _form.displayWorldFlyOverInfo(null);
                    this.handleAutoScrolling();

                    this.Cursor = this.ClientRectangle.Contains(MapView.MousePositionPageCoord) && worldGraphic == null ?
                        (ShiftKeyPressed ? DrawingPanel.CopyCursor : Cursors.Default) : Cursors.No;             

                    Rectangle drawingRectangle = new Rectangle(0, 0, _drawingCanvas.Size.Width, _drawingCanvas.Size.Height);
                    if (!drawingRectangle.Contains(pt))
                    {
                        this.Cursor = Cursors.No;
                    }

                    if (_draggedWorldGraphic != null)
                    {
                        // The ghost keeps its offset from the pointer. Its old and new rectangles
                        // are both invalidated so the previous image is erased.
                        pt.Offset(_dragOffset.X, _dragOffset.Y);
                        this.mapAndInvalidate(_draggedWorldGraphic.DraggedWorldRectangle);
                        _draggedWorldGraphic.DraggedWorldRectangle.Offset(pt.X - _draggedWorldGraphic.DraggedWorldRectangle.X, pt.Y - _draggedWorldGraphic.DraggedWorldRectangle.Y);
                        this.mapAndInvalidate(_draggedWorldGraphic.DraggedWorldRectangle);
                    }
                }
                else if ( !DragStarted && worldGraphic != null && !_worldContextMenuShowing )
                {           
                    // Hovering over a world restarts the tooltip timer, so the tooltip appears
                    // only after the pointer rests on the world.
                    _form.displayWorldFlyOverInfo(worldGraphic.World);
                    _form.toolTipTimer.Stop();
                    _form.toolTipTimer.Start();
                }
                else
                {
                    _form.toolTipEndtimer.Stop();
                    _form.toolTipTimer.Stop();
                    _form.mapToolTip.SetToolTip(DrawingCanvas, null);
                    _toolTipFiredCount = 0;
                }
            }

            /// <summary>
            /// Sets the world's text as the tooltip on each tick over a world. On the third tick
            /// the timer stops, the count resets and the end timer starts to hide the tooltip.
            /// </summary>
            public void toolTipTimer_Tick(object sender, EventArgs e)
            {
                Point pt = mapScreenToOriginPoint(MousePositionPageCoord.X, MousePositionPageCoord.Y);
                WorldGraphic worldGraphic = getWorldGraphicAtPoint(pt.X, pt.Y);
                if (!Dragging && !DragStarted && worldGraphic != null)
                {
                    _form.mapToolTip.SetToolTip(DrawingCanvas, worldGraphic.World.format(false));
                    if (++_toolTipFiredCount > 2)
                    {
                        _form.toolTipTimer.Stop();
                        _toolTipFiredCount = 0;
                        _form.toolTipEndtimer.Start();
                    }
                }
            }

            public void toolTipEndtimer_Tick(object sender, EventArgs e)
            {
                _form.toolTipEndtimer.Stop();
                _form.mapToolTip.SetToolTip(DrawingCanvas, null);
            }

            /// <summary>
            /// A rubber band in progress takes the release first. Otherwise a drag becomes a drop,
            /// and a release at exactly the press point is a click that selects the world.
            /// DragStarted is cleared for any button.
            /// </summary>
            protected override void OnMouseUp(MouseEventArgs e)
            {
                base.OnMouseUp( e );
                Point pt = mapScreenToOriginPoint(e.X, e.Y);
                
                if (e.Button == MouseButtons.Left)
                {
                    if (_rubberBand.State != RubberBand.States.Inactive)
                    {
                        _rubberBand.mouseUp( pt );
                    }
                    else if (Dragging)
                    {                                              
                        Dragging = false;

                        // check if drop occured within drawingRectangle
                        WorldGraphic worldGraphic = this.getWorldGraphicAtPoint(pt.X, pt.Y);		
                        // A drop is accepted only on an empty cell while the cursor is not No. The
                        // dragged graphic itself counts as absent, so dropping it on its own cell
                        // is accepted.
                        if (worldGraphic == null && this.Cursor != Cursors.No)
                        {
                            // remove old world graphic
                            DirtyRegion.Union(_draggedWorldGraphic.BoundingRectangle.Rectangle);        
                            mapAndInvalidate(_draggedWorldGraphic.BoundingRectangle.Rectangle);

                            // The world's connection graphics are removed before the move;
                            // populateMapConnections builds them again for the new position.
                            _draggedWorldGraphic.World.deleteWorldConnectionGraphics();
                            
                            Point dropLocation = new Point(pt.X, pt.Y);	
				
                            // With Shift held the drop adds a second graphic for the same world
                            // and leaves the original in place.
                            if (ShiftKeyPressed)
                            {
                                //insert new world
                                MapView.WorldGraphic newWorldGraphic = new WorldGraphic(_draggedWorldGraphic.World, dropLocation.X / MapGridSize.Width, dropLocation.Y / MapGridSize.Height);
                                // The constructor lays the new graphic out at the cell under the
                                // drop point. setPosition then enters it in the cell map.
                                newWorldGraphic.setPosition( dropLocation );
                                                                
                                _draggedWorldGraphic.World.WorldGraphics.Add(newWorldGraphic);
                                DirtyRegion.Union(newWorldGraphic.BoundingRectangle.Rectangle);
                                this.mapAndInvalidate(newWorldGraphic.BoundingRectangle.Rectangle);
                                _draggedWorldGraphic.World.refresh();
                                _form.MapModel.setMapDirty(true);
                            }           
                            else
                            {
                                // reposition dragged world
                                _draggedWorldGraphic.setPosition( dropLocation );
                                _form.MapModel.setMapDirty(true);
                            }

                            // The connections are rebuilt for the move and the copy alike.
                            _form.MapModel.populateMapConnections(_draggedWorldGraphic.World, true, false);
                        }

                        // remove old dragged world graphic
                        DirtyRegion.Union(_draggedWorldGraphic.DraggedWorldRectangle);
                        // Both the ghost and the original cell are marked dirty, so the old ghost
                        // disappears and the original redraws now that the drag is over.
                        DirtyRegion.Union(_draggedWorldGraphic.BoundingRectangle.Rectangle);
                        this.mapAndInvalidate(_draggedWorldGraphic.DraggedWorldRectangle);
                        this.mapAndInvalidate(_draggedWorldGraphic.BoundingRectangle.Rectangle);
                        
                        // forget dragged world
                        _draggedWorldGraphic.DraggedWorldBitmap = null;
                        this.Cursor = Cursors.Default;    
                    }
                    else if (_dragOrigin == pt)
                    {
                        // A click on a world selects it, clears the highlighted historical fleet
                        // route and shows the world in the other views.
                        WorldGraphic worldGraphic = this.getWorldGraphicAtPoint(pt.X, pt.Y);
                        if (worldGraphic != null)
                        {				
                            worldGraphic.DraggedWorldBitmap = null;	//forget dragged world
                            worldGraphic.World.select();
                            World.setHistoricalFleetRoute(null);
                            MapView._form.synchronizeViews(worldGraphic.World);
                        }
                    }			
                }
                DragStarted = false;
            }

            /// <summary>
            /// Rebuilds the whole context menu each time it opens, based on what lies under the
            /// pointer. An empty cell offers Paste, placing worlds that have no graphic, and new
            /// world info. A world offers an info submenu, Cut, Copy and Set as Ring Zero; editing
            /// and deleting world info are added only for unexplored or dummy-data worlds.
            /// </summary>
            public void mapContextMenu_Popup(object sender, EventArgs e)
            {
                Point pt = mapScreenToOriginPoint(MousePositionPageCoord.X, MousePositionPageCoord.Y);
                WorldGraphic wg = this.getWorldGraphicAtPoint(pt.X, pt.Y);
                ContextMousePoint = MousePositionPageCoord;

                _form.mapContextMenu.MenuItems.Clear();		

                if (wg == null)
                {
                    MenuItem pasteMenuItem;
                    if (_cutWorld != null) 
                    {							
                        // Paste is enabled only after a Cut or Copy; its handler is the stored
                        // world's addWorldGraphic.
                        pasteMenuItem = new MenuItem("Paste", new System.EventHandler(_cutWorld.addWorldGraphic));
                    }
                    else
                    {
                        pasteMenuItem = new MenuItem("Paste");
                        pasteMenuItem.Enabled = false;
                    }
                    _form.mapContextMenu.MenuItems.Add(pasteMenuItem);	
								                
                    MenuItem addWorldMenuItem = new MenuItem("Add World");
                    _form.mapContextMenu.MenuItems.Add(addWorldMenuItem);
                    bool worldCreated = false;
                    // Lists only worlds with no graphic on the map; the submenu is disabled when
                    // there are none.
                    for (int w = 0; GameStore.Current != null && w < GameStore.Current.Worlds.Count; w++)
                    {
                        World world = (World)GameStore.Current.Worlds.GetByIndex(w);
                        if (world.WorldGraphics.Count == 0)
                        {
                            MenuItem worldMenuItem = new MenuItem("W" + world.Id.ToString(), new System.EventHandler(world.addWorldGraphic));
                            addWorldMenuItem.MenuItems.Add(worldMenuItem);
                            worldCreated = true;
                        }							
                    }
                    addWorldMenuItem.Enabled = worldCreated;

                    MenuItem addWorldsForSelectedWorldMenuItem = _form.mapContextMenu.MenuItems.Add("Add Worlds for selected world");
                    if (World.SelectedWorld != null)
                    {	
                        // Lists the selected world's connected worlds that are not yet on the map.
                        for (int i = 0; i < World.SelectedWorld.Connections.Count; i++)
                        {
                            World childWorld = ((Connection)World.SelectedWorld.Connections.GetByIndex(i)).World;
                            if (childWorld.WorldGraphics.Count == 0)
                            {
                                addWorldsForSelectedWorldMenuItem.MenuItems.Add("W" + childWorld.Id.ToString(), new System.EventHandler(childWorld.addWorldGraphic));									
                            }						
                        }
                    }
                    addWorldsForSelectedWorldMenuItem.Enabled = (addWorldsForSelectedWorldMenuItem.MenuItems.Count > 0);

                    _form.mapContextMenu.MenuItems.Add( new MenuItem("-") );
                    MenuItem worldLookupMenuItem = new MenuItem("New World Info...", new System.EventHandler(World.NewWorldInfo));
                    _form.mapContextMenu.MenuItems.Add(worldLookupMenuItem);
                    return;
                }         

                // Tooltips are stopped so they do not cover the menu.
                ContextWorldGraphic = wg;
                _form.toolTipTimer.Stop();
                _form.toolTipEndtimer.Stop();
                _form.mapToolTip.SetToolTip(DrawingCanvas, null);
                _worldContextMenuShowing = true;

                MenuItem mw = new MenuItem("World Info");
                MenuItem mwi = new MenuItem(wg.World.format(false));
                mw.MenuItems.Add(mwi);
                _form.mapContextMenu.MenuItems.Add( mw );

                _form.mapContextMenu.MenuItems.Add( new MenuItem("-") );
                
                MenuItem mwart = new MenuItem("Art");
                mw.MenuItems.Add(mwart);          
                // Only artifacts not carried by a fleet go under Art, and the Art entry is hidden
                // when there are none. Fleet artifacts are listed under their fleets below.
                for ( int i = 0; i < wg.World.Artifacts.Count; i++ )
                {
                    Artifact artifact = (Artifact)wg.World.Artifacts.GetByIndex(i);
                    if (artifact.Fleet == null)
                    {
                        mwart.MenuItems.Add(new MenuItem(artifact.format()));
                    }
                }
                mwart.Visible = (mwart.MenuItems.Count > 0);

                ArrayList fList = new ArrayList(wg.World.Fleets.GetValueList());
                fList.Sort(new GarroVex.FleetsWithinWorldsSorter());
                for ( int i = 0; i < fList.Count; i++ )
                {
                    Fleet fleet = (Fleet)fList[i];
                    MenuItem MenuFleet = new MenuItem(fleet.format());
                    mw.MenuItems.Add(MenuFleet);          

                    if (fleet.Artifacts.Count > 0)
                    {
                        for ( int j = 0; j < fleet.Artifacts.Count; j++ )
                        {
                            Artifact artifact = (Artifact) fleet.Artifacts.GetByIndex(j);
                            MenuFleet.MenuItems.Add(new MenuItem(artifact.format()));
                        }
                    }

                }
                ArrayList list = new ArrayList(wg.World.FleetPaths);
                list.Sort(new GarroVex.FleetPathsWithinWorldsSorter());
                if (list.Count > 0)
                {
                    mw.MenuItems.Add( new MenuItem("-") ); 
                }
                for ( int i = 0; i < list.Count; i++ )
                {
                    FleetPath fleetPath = (FleetPath) list[i];
                    mw.MenuItems.Add( fleetPath.format() );
                }

                MenuItem cutMenuItem = new MenuItem("Cut", new System.EventHandler(wg.delete));						
                _form.mapContextMenu.MenuItems.Add(cutMenuItem);					
                
                MenuItem copyMenuItem = new MenuItem("Copy", new System.EventHandler(this.doCopyWorld));						
                _form.mapContextMenu.MenuItems.Add(copyMenuItem);					
                _form.mapContextMenu.MenuItems.Add( new MenuItem("-") );

                _form.mapContextMenu.MenuItems.Add(new MenuItem("Set as Ring Zero", new EventHandler(_form.setRingZeroWorld)));

                // Editing and deleting world info are offered only for worlds with no completed
                // turn or with dummy data.
                if (wg.World.TurnCompleted == 0 || wg.World.IsDummyData)
                {
                    _form.mapContextMenu.MenuItems.Add( new MenuItem("-") );
                    MenuItem p = new MenuItem("Edit World Info...", new System.EventHandler(World.EditWorldInfo));
                    _form.mapContextMenu.MenuItems.Add(p);
                    MenuItem q = new MenuItem("Delete World Info...", new System.EventHandler(World.DeleteWorldInfo));
                    _form.mapContextMenu.MenuItems.Add(q);
                }

                _worldContextMenuShowing = false;
            }
                            
            /// <summary>
            /// Smallest box of grid cells holding every graphic. Graphics at (2,3) and (5,7) give
            /// (2,3,4,5). With no graphics the start values remain, giving (100,100,-99,-99).
            /// </summary>
            public Rectangle mapBounds()
            {
                int minX=100, minY=100, maxX=0, maxY=0;				
                for ( int i = 0; i < GameStore.Current.Worlds.Count; i++ )
                {
                    World world = (World)GameStore.Current.Worlds.GetByIndex(i);
                    for ( int j = 0; j < world.WorldGraphics.Count; j++ )
                    {
                        WorldGraphic worldGraphic = (WorldGraphic)world.WorldGraphics[j];
                        minX = Math.Min(minX, worldGraphic.X );
                        maxX = Math.Max(maxX, worldGraphic.X );
                        minY = Math.Min(minY, worldGraphic.Y );
                        maxY = Math.Max(maxY, worldGraphic.Y );
                    }
                }
                return new Rectangle(minX, minY, (maxX - minX) + 1, (maxY - minY) + 1);
            }

            /// <summary>
            /// On OK every graphic moves by the dialog's offset in cells and the map takes the new
            /// size. initializeMap then rebuilds the cell map and layouts, and the map is redrawn
            /// and marked as changed. The dialog is disposed whether or not OK was pressed.
            /// </summary>
            public void resizeMapCanvas(object sender, EventArgs e)
            {
                MapCanvasDialog mcdlg = new MapCanvasDialog();
                mcdlg.Location = _form.mapDrawingPanel.PointToScreen(_form.mapDrawingPanel.Location);
                DialogResult result = mcdlg.ShowDialog( _form );
                if (result == DialogResult.OK)
                {				
                    for ( int i = 0; i < GameStore.Current.Worlds.Count; i++ )
                    {
                        World world = (World)GameStore.Current.Worlds.GetByIndex(i);
                        for ( int j = 0; j < world.WorldGraphics.Count; j++ )
                        {
                            WorldGraphic wg = (WorldGraphic)world.WorldGraphics[j];
                            wg.movePosition(mcdlg.offset());
                        }
                    }
                    this.MaxWorldsOnMap = mcdlg.canvasSize();
                    this.initializeMap();
                    this.refresh(true);
                    this.Invalidate();
                    _form.MapModel.setMapDirty(true);
                }
                mcdlg.Dispose();
            }

            /// <summary>
            /// On OK the chosen font is applied if it differs, and the map font is saved to the
            /// registry as name, size text and style integer. On Cancel the dialog's font is put
            /// back to the old one, and it is reapplied if the map font changed while the dialog
            /// was open.
            /// </summary>
            public void changeMapFont( object sender, System.EventArgs e )
            {
                Font oldFont = this.Font;
                _form.fontDialog.Font = this.Font;
                _form.fontDialog.AllowScriptChange = false;
                DialogResult result = _form.fontDialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    if (!this.Font.Equals(_form.fontDialog.Font))
                    {
                        this.applyMapFont(sender, e);
                    }

                    Profile.Current.GlobalRegistryKey.CreateSubKey("MAPFONTNAME1").SetValue("Data", this.Font.Name);
                    Profile.Current.GlobalRegistryKey.CreateSubKey("MAPFONTSIZE1").SetValue("Data", this.Font.Size.ToString());
                    Profile.Current.GlobalRegistryKey.CreateSubKey("MAPFONTSTYLE1").SetValue("Data", Convert.ToString((int)this.Font.Style));                   
                }
                else
                {
                    _form.fontDialog.Font = oldFont;
                    if (!this.Font.Equals(_form.fontDialog.Font))
                    {
                        this.applyMapFont(sender, e);
                    }                    
                }
            }

            /// <summary>
            /// Always takes the font from the font dialog. initializeMap re-measures the grid for
            /// it, and refresh redraws the canvas.
            /// </summary>
            public void applyMapFont(object sender, System.EventArgs e)
            {
                this.Font = _form.fontDialog.Font;
                this.initializeMap();
                this.refresh(true);
            }

            /// <summary>
            /// Unlike Cut, the graphic stays on the map; Paste adds another graphic for the same
            /// world.
            /// </summary>
            private void doCopyWorld(object sender, System.EventArgs e)
            {
                _cutWorld = ContextWorldGraphic.World;
            }

            public void mapAddWorldMenuItem_Popup(object sender, System.EventArgs e)
            {
            }

            /// <summary>
            /// Turns map-origin pixels into a cell and looks it up. It returns null with no game
            /// loaded or outside cells 0..99. While dragging, the dragged graphic counts as absent,
            /// so hover and drop checks see its cell as empty.
            /// </summary>
            private WorldGraphic getWorldGraphicAtPoint(int x, int y)
            {
                if (GameStore.Current != null)
                {
                    x = x / MapView.MapGridSize.Width;
                    y = y / MapView.MapGridSize.Height;
					
                    if (x < 0 || y < 0 || x > 99 || y > 99)
                        return null;
			
                    WorldGraphic wg = MapView._worldGraphicMap[x, y];

                    if (Dragging && wg == MapView._draggedWorldGraphic)
                        wg = null;
	
                    return wg;
                }
                return null;
            }

            /// <summary>
            /// Returns the first connection in list order whose widened hit region contains the
            /// point, or null.
            /// </summary>
            private WorldConnection getWorldConnectionAtPoint(int x, int y)
            {
                if (GameStore.Current != null)
                {
                    for (int i=0; i < this.Connections.Count; i++)
                    {
                        WorldConnection g = (WorldConnection) this.Connections[i];
                        if (g.IsHit(x, y))
                        {
                            return g;
                        }
                    }
                }
                return null;
            }
                        #endregion

        #region WorldGraphics
        /// <summary>
        /// When part of the canvas is dirty, the screen clip is widened by that area and
        /// refresh(false) redraws it into the canvas, so those pixels reach the screen even if the
        /// invalidated area was smaller. The whole canvas is then drawn, with the drag ghost on
        /// top.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint (e);
            Graphics mapDrawingPanelGraphics = prepareGraphicsForPainting( e.Graphics );
            Graphics canvas = Graphics.FromImage(_drawingCanvas);
            // Region.IsEmpty needs a Graphics, so a short-lived one on the canvas is used.
            bool dirty = !DirtyRegion.IsEmpty(canvas);
            canvas.Dispose();
            if (dirty)
            {               
                mapDrawingPanelGraphics.SetClip(mapOriginToScreenRectF(DirtyRegion), Drawing2D.CombineMode.Union);

                this.refresh(false);
            }

            mapDrawingPanelGraphics.InterpolationMode = InterpolationMode.High;
            mapDrawingPanelGraphics.DrawImageUnscaled(_drawingCanvas, 0, 0); 
                      
            if (GameStore.Current != null && Dragging && MapView._draggedWorldGraphic != null)
            {
                mapDrawingPanelGraphics.DrawImage(_draggedWorldGraphic.DraggedWorldBitmap, _draggedWorldGraphic.DraggedWorldRectangle.X, _draggedWorldGraphic.DraggedWorldRectangle.Y);
            }
        }

        /// <summary>
        /// Runs on the form's thread through Invoke. It redraws each animated graphic into the
        /// canvas, clipped to the visible area, and collects the areas of those that drew. It then
        /// copies just that bounding rectangle from the canvas to the screen, without waiting for a
        /// paint.
        /// </summary>
        private static void animateWorldGraphic()
        {	
            if (GameStore.Current != null)
            {
                System.Drawing.RectangleF mapOrigin;
                using (Graphics canvas = Graphics.FromImage(_drawingCanvas))
                {
                    canvas.SetClip(MapView.DrawingCanvas.mapScreenToOriginRect(MapView.DrawingCanvas.ClientRectangle), Drawing2D.CombineMode.Replace);
                    using(Region worldGraphicRegion = new Region())
                    {
                        worldGraphicRegion.MakeEmpty();					
                        for (int i = 0; i < MapView.AnimationGraphics.Count; i++ )
                        {
                            MapView.WorldGraphic worldGraphic = (MapView.WorldGraphic)MapView.AnimationGraphics[i];
                            if (worldGraphic.draw(canvas, false))
                            {
                                worldGraphicRegion.Union(worldGraphic.BoundingRectangle.Rectangle);
                            }
                        }
                        mapOrigin = worldGraphicRegion.GetBounds(canvas);
                    }
                }
                using (Graphics mapDrawingPanelGraphics = MapView.DrawingCanvas.prepareGraphicsForPainting( MapView.DrawingCanvas.CreateGraphics() ))
                {
                    mapDrawingPanelGraphics.SetClip(MapView.DrawingCanvas.mapScreenToOriginRect(MapView.DrawingCanvas.ClientRectangle), Drawing2D.CombineMode.Replace);
                    // The same rectangle is used as source and destination because the panel's
                    // Graphics is prepared to take canvas coordinates, as in OnPaint.
                    mapDrawingPanelGraphics.DrawImage(MapView._drawingCanvas, mapOrigin, mapOrigin, GraphicsUnit.Pixel);                     
                }
            }	
        }

        #endregion
    }
}
