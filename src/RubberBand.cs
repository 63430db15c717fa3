/*
 * Runs a mouse-driven state machine that lets the user drag a selection rectangle over the map,
 * pick every world graphic it touches, and then drag that group to a new place. MouseDown,
 * mouseMove and mouseUp advance State, while Draw paints the band and, during a drag, the cached
 * image of the selection. The canvas cursor also carries state: checkDropPoint sets it to
 * Cursors.No when a drop is invalid, and mouseUp reads it to decide between committing the move
 * and cancelling it. On commit, each selected graphic is repositioned and its connections are
 * rebuilt through the form's MapModel.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.Windows.Forms;

namespace GarroVex
{

	public class RubberBand
	{
		/// <summary>
		/// The declaration order matters, because Draw compares States with &gt;=, so Stretching,
		/// Active and Dragging all paint the band.
		/// </summary>
		public enum States 
		{
			Inactive,
			Starting,
			Stretching,
			Active,
			Dragging
		};

		public States State;

		private MapView _drawingCanvas;
		/// <summary>
		/// The fixed corner of the band while stretching; the opposite corner follows the mouse.
		/// </summary>
		private Point _anchorPoint;
		private Rectangle _rubberBandRect;
		/// <summary>
		/// Has the size of _image, and its location follows the mouse plus _mouseDragOffset while
		/// dragging.
		/// </summary>
		private Rectangle _rubberBandDragRect;
		/// <summary>
		/// The band's top-left minus the point where the drag began, so the grabbed point stays
		/// under the cursor.
		/// </summary>
		private Point _mouseDragOffset;
		/// <summary>
		/// The graphics chosen on the last stretch, each marked IsRubberBanded until a move
		/// commits.
		/// </summary>
		private ArrayList _rubberBandedWorldGraphics;
		/// <summary>
		/// The selection rendered once at mouseUp, replaced and disposed whenever a new non-empty
		/// selection is made.
		/// </summary>
		private Bitmap _image;

		private GarroVex _form;

		
		public RubberBand(MapView mapView)
		{	// constructor
			_form = GarroVex.Form;
			_drawingCanvas = mapView;
		}


		/// <summary>
		/// Nothing is drawn while Starting, so a plain click never shows a zero-size band.
		/// </summary>
		public void Draw(Graphics g) 
		{
			if (State >= States.Stretching) 
			{
				Pen p = new Pen(Color.White, -1);
				p.Alignment = PenAlignment.Inset;
				g.DrawRectangle(p, _rubberBandRect);

				if (State == States.Dragging) 
				{
					g.DrawImage(_image, _rubberBandDragRect);
				}
				p.Dispose();
			}
		}

        /// <summary>
        /// Determines if a new world in the selection's current location would cause
        /// an overlap, and thus prevent the drop.
        /// </summary>
        /// <param name="mousePos"></param>
        /// <returns>Whether the drop would be valid</returns>
        private bool checkDropPoint(Point mousePos) {
            // The mouse must be inside the control, and the drag rectangle must lie fully inside
            // the visible area converted to origin coordinates.
            Rectangle dropArea = new Rectangle(0,0,_drawingCanvas.Size.Width, _drawingCanvas.Size.Height);
            if (!dropArea.Contains(MapView.MousePositionPageCoord)) {
                return false;
            }
            // Calculate the visible drawing area in origin coordinates
            dropArea = _drawingCanvas.mapScreenToOriginRect(new Rectangle(0,0,MapView._drawingCanvas.Size.Width, MapView._drawingCanvas.Size.Height));
            if (!dropArea.Contains(_rubberBandDragRect)) {
                return false;
            }
            // Calc the comparison area to slightly smaller than the drag rectangle and offset 2px to the bottom right.
            Rectangle dragRectOffset = _rubberBandDragRect;
            // For a drag rectangle of (100,100,50,50), Inflate gives (104,104,42,42) and Offset
            // gives (106,106,42,42), so graphics that only touch the edges still allow the drop.
            dragRectOffset.Inflate(-4, -4);
            dragRectOffset.Offset(2,2);
			for (int i = 0; i < GameStore.Current.Worlds.Count; i++) 
			{
				World world = GameStore.Current.Worlds.GetByIndex(i) as World;
				for (int j = 0; j < world.WorldGraphics.Count; j++) 
				{
					MapView.WorldGraphic wgprev = world.WorldGraphics[j] as MapView.WorldGraphic;
					// Graphics in the selection are skipped, so a group may be dropped over its
					// own old position.
					if (!wgprev.IsRubberBanded && dragRectOffset.IntersectsWith(wgprev.BoundingRectangle.Rectangle))
                    {
						return false;
					}
				}
			}
            return true;
        }

		public void MouseDown(Point dragOrigin) 
		{
			switch (State) 
			{
				case States.Inactive: 
				{
					// cause old rubberband to be erased:
					Rectangle bounds = _rubberBandRect;
					bounds.Inflate(2, 2);
					_drawingCanvas.mapAndInvalidate(bounds);
					// set up new rubberband: 
					this._anchorPoint = dragOrigin;
					this._rubberBandRect = new Rectangle(_anchorPoint.X, _anchorPoint.Y, 0, 0);
					this.State = States.Starting;
				}
					break;

				case States.Active: 
				{
					// receives mouseDown event when selection is active (and cursor is over selection area)
					if (_rubberBandRect.Contains(dragOrigin)) 
					{
						// start dragging
						_mouseDragOffset = new Point(_rubberBandRect.X - dragOrigin.X, _rubberBandRect.Y - dragOrigin.Y);
						// With the band at (100,80) and a click at (130,95), the offset is
						// (-30,-15), so the drag rectangle starts exactly on the band.
						Point pt = dragOrigin;
						pt.Offset(_mouseDragOffset.X, _mouseDragOffset.Y);
						_rubberBandDragRect = new Rectangle(pt, _image.Size);
						State = States.Dragging;
                        // The cursor choice is the only record of drop validity; mouseUp tests it
                        // for Cursors.No.
                        _drawingCanvas.Cursor = checkDropPoint(dragOrigin) ? Cursors.NoMove2D : Cursors.No;
					}
				}
					break;
			}
		}


		public void mouseMove(Point mousePos) 
		{
			switch (State) 
			{
				case States.Starting: 
				{
					// The first move after a press turns a click into a stretch; mouseUp in
					// Starting drops back to Inactive.
					State = States.Stretching;
				}
					break;

				case States.Stretching: {
					_form.displayWorldFlyOverInfo(null); 
					_form.MapView.handleAutoScrolling();
					
					// The band is normalised so it stays valid in any drag direction: an anchor of
					// (50,50) and a mouse at (20,70) give (20,50,30,20).
					int top = Math.Min(mousePos.Y, this._anchorPoint.Y);
					int left = Math.Min(mousePos.X, this._anchorPoint.X);
					int width = Math.Abs(mousePos.X - this._anchorPoint.X);
					int height = Math.Abs(mousePos.Y - this._anchorPoint.Y);

					// The old and new bands, each padded by one pixel, are invalidated together,
					// so the previous outline is erased in the same repaint.
					Region region = new Region();
					
					// include old rubberband in erase area:
					Rectangle bounds = _rubberBandRect;
					bounds.Inflate(1, 1);
					MapView.DirtyRegion.Union(bounds);
					region.Union(bounds);
					
					// setup new rubberband rectangle:
					_rubberBandRect.Location = new Point(left, top);
					_rubberBandRect.Size = new Size(width, height);

					// include new rubberband in erase area:
					bounds = _rubberBandRect;
					bounds.Inflate(1, 1);
					MapView.DirtyRegion.Union(bounds);
					region.Union(bounds);

					_drawingCanvas.mapAndInvalidate(region);

					region.Dispose();
				}
					break;

				case States.Active: {
					_drawingCanvas.Cursor = _rubberBandRect.Contains(mousePos) ? Cursors.NoMove2D : Cursors.Default;
				}
					break;

				case States.Dragging: {
					_form.MapView.handleAutoScrolling();

					// Drag frames are painted straight to the control instead of through an
					// invalidate, with the backbuffer MapView._drawingCanvas as the source of
					// background pixels.
					Graphics g = _drawingCanvas.CreateGraphics();
					_drawingCanvas.prepareGraphicsForPainting(g);

					Rectangle prevPos = _rubberBandDragRect;
					Point pt = mousePos;
					pt.Offset(_mouseDragOffset.X, _mouseDragOffset.Y);
					_rubberBandDragRect.Location = pt;
			
					// extract a bitmap from the backbuffer:
					Region exclRubberBandRegion = new Region();
					exclRubberBandRegion.MakeEmpty();
					// Clipping to the visible area keeps the drag image from painting outside the
					// map view.
					exclRubberBandRegion.Union(_drawingCanvas.mapScreenToOriginRect(new Rectangle(0,0,MapView._drawingCanvas.Size.Width, MapView._drawingCanvas.Size.Height)));
					
					g.Clip = exclRubberBandRegion;

					// Each frame, the backbuffer pixels under the new position are copied into
					// this bitmap, _image is laid on top, and the result is blitted in one call.
					Bitmap b = new Bitmap(_rubberBandDragRect.Width, _rubberBandDragRect.Height, g); 

					Graphics gb = Graphics.FromImage(b);
					Rectangle drawRect = new Rectangle(0, 0, _rubberBandDragRect.Width, _rubberBandDragRect.Height);

					gb.DrawImage(MapView._drawingCanvas, 
						drawRect,
						_rubberBandDragRect.X,
						_rubberBandDragRect.Y, 
						_rubberBandDragRect.Width, 
						_rubberBandDragRect.Height, 
						GraphicsUnit.Pixel);

					// draw worldGraphics at cursor:
					gb.DrawImage(_image, drawRect); 

					g.DrawImage(b, _rubberBandDragRect);
					
					// restore only the area uncovered by the previous drag position:
					exclRubberBandRegion.MakeEmpty();
					// Only the part of the old position not covered by the new one is restored
					// from the backbuffer, which avoids repainting the region that was just drawn.
					exclRubberBandRegion.Union(prevPos);
					exclRubberBandRegion.Exclude(_rubberBandDragRect);

					RectangleF bounds = exclRubberBandRegion.GetBounds(g);
					_form.displayDebugInfo(bounds.ToString());
					
					g.Clip = exclRubberBandRegion;
					g.DrawImage(MapView._drawingCanvas, 
						prevPos,
						prevPos.X,
						prevPos.Y, 
						prevPos.Width, 
						prevPos.Height, 
						GraphicsUnit.Pixel);

					g.Dispose();
					gb.Dispose();
					exclRubberBandRegion.Dispose();
					b.Dispose();

                    // Validity is rechecked on each move, so the cursor reflects the current drop
                    // spot.
                    _drawingCanvas.Cursor = checkDropPoint(mousePos) ? Cursors.NoMove2D : Cursors.No;
				}
					break;
			}
		}
		
		public void mouseUp(Point mousePos) 
		{
			switch (State) 
			{
				case States.Starting: {
					// clicked, but no drag
					State = States.Inactive;
				}
					break;

				case States.Stretching: {
					// Every world graphic is tested against the band and its IsRubberBanded flag
					// is set or cleared, so no selection from an earlier stretch remains.
					_rubberBandedWorldGraphics = new ArrayList();

					// These hold the union of the chosen bounding boxes: graphics at (10,10,20,20)
					// and (50,40,10,10) give a band of (10,10,50,40).
					int minX = 99999;
					int minY = 99999;
					int maxX = 0;
					int maxY = 0;

					for (int i = 0; i < GameStore.Current.Worlds.Count; i++) 
					{
						World world = GameStore.Current.Worlds.GetByIndex(i) as World;
						for (int j = 0; j < world.WorldGraphics.Count; j++) 
						{
							MapView.WorldGraphic wgprev = world.WorldGraphics[j] as MapView.WorldGraphic;
							if (_rubberBandRect.IntersectsWith(wgprev.BoundingRectangle.Rectangle)) 
							{
								_rubberBandedWorldGraphics.Add(wgprev);
								wgprev.IsRubberBanded = true;

								minX = Math.Min(minX, wgprev.BoundingRectangle.Rectangle.Left);
								minY = Math.Min(minY, wgprev.BoundingRectangle.Rectangle.Top);
								maxX = Math.Max(maxX, wgprev.BoundingRectangle.Rectangle.Right);
								maxY = Math.Max(maxY, wgprev.BoundingRectangle.Rectangle.Bottom);
							} 
							else 
							{
								wgprev.IsRubberBanded = false;
							}
						}
					}

					// If nothing was hit, the band is erased and the state returns to Inactive, so
					// Active always has a non-empty selection and an _image.
					if (_rubberBandedWorldGraphics.Count > 0) 
					{
						State = States.Active;
						// erase old rubberband:
						Rectangle bounds = _rubberBandRect;
						bounds.Inflate(20, 20);
						MapView.DirtyRegion.Union(bounds);

						// set up definitive rubberband rectangle to encircle
                        // the rubberbanded worldgraphics:
						_rubberBandRect = new Rectangle(minX, minY, maxX-minX, maxY-minY);

						// erase new rubberband area:
                        bounds = _rubberBandRect;
						bounds.Inflate(20, 20);
						MapView.DirtyRegion.Union(bounds);
						_drawingCanvas.mapAndInvalidate(MapView.DirtyRegion);

                        // dispose old image/bitmap:
                        if (_image != null) _image.Dispose();
						
                        // render the rubberbanded worldGraphics into a bitmap:
						_image = new Bitmap(_rubberBandRect.Width, _rubberBandRect.Height);

						Graphics g = Graphics.FromImage(_image);
						// The transform shifts the band's top-left to the bitmap's origin, so each
						// graphic draws at its place within the image.
						g.TranslateTransform(-_rubberBandRect.X, -_rubberBandRect.Y);
						
						for (int i = 0; i < _rubberBandedWorldGraphics.Count; i++) 
						{
							MapView.WorldGraphic wg = _rubberBandedWorldGraphics[i] as MapView.WorldGraphic;
							wg.draw(g, true);
						}

						// draw a border around the image:
						Pen p = new Pen(Color.White, -1);
						p.Alignment = PenAlignment.Inset;
						Rectangle bounds2 = _rubberBandRect;
						bounds2.Inflate(-1, -1);
						g.DrawRectangle(p, bounds2);

						p.Dispose();
						g.Dispose();
					} 
					else 
					{
						State = States.Inactive;

						// erase old rubberband:
						Rectangle bounds = _rubberBandRect;
						bounds.Inflate(20, 20);
						MapView.DirtyRegion.Union(bounds);

						_drawingCanvas.mapAndInvalidate(MapView.DirtyRegion);
					}
				}
					break;
				
				case States.Active: {
					// Releasing in Active, which happens after a press outside the band, clears
					// the selection display.
					State = States.Inactive;
						
					// erase old rubberband:
					Rectangle bounds = _rubberBandRect;
					bounds.Inflate(20, 20);
					MapView.DirtyRegion.Union(bounds);

					_drawingCanvas.mapAndInvalidate(MapView.DirtyRegion);
				}
					break;

				case States.Dragging: {
					// Any cursor other than Cursors.No means the last checkDropPoint passed, so
					// the move is committed.
					if (_drawingCanvas.Cursor != Cursors.No) {
						this.State = States.Inactive;
						
						// erase old rubberband:
						Rectangle bounds = _rubberBandRect;
						bounds.Inflate(20, 20);
						MapView.DirtyRegion.Union(bounds);

						_drawingCanvas.mapAndInvalidate(MapView.DirtyRegion);
						_drawingCanvas.Invalidate();
						_drawingCanvas.update();
					
						// worldGraphics moved successfully, adjust actual positions:
						for (int i = 0; i < _rubberBandedWorldGraphics.Count; i++) 
						{
							MapView.WorldGraphic wg = _rubberBandedWorldGraphics[i] as MapView.WorldGraphic;

							// Connections are removed before the move and rebuilt by
							// populateMapConnections afterwards, so they follow the new position.
							wg.World.deleteWorldConnectionGraphics();	// delete connections in preparation for population
					
							// set World to appropriate position, so position equals mouse cursor position whilst dragging
							int x = wg.BoundingRectangle.Rectangle.X - _rubberBandRect.X;
							int y = wg.BoundingRectangle.Rectangle.Y - _rubberBandRect.Y;

							Point pt = mousePos;
							pt.Offset(_mouseDragOffset.X, _mouseDragOffset.Y);
							pt.Offset(x, y);

							// The point passed to setPosition is the graphic's new centre, built
							// from the band's new top-left, the graphic's offset in the band, and
							// its half size. With the band at (10,10), a 10x10 graphic at (50,40),
							// mouse (200,100) and offset (-30,-15), the steps give (170,85), then
							// (210,115), then (215,120).
							Point op = wg.BoundingRectangle.centerXCenterY();

							x = op.X - wg.BoundingRectangle.Rectangle.X;
							y = wg.BoundingRectangle.centerXCenterY().Y - wg.BoundingRectangle.Rectangle.Y;

							pt.Offset(x, y);

							wg.setPosition(pt);
							wg.refresh();

							_form.MapModel.populateMapConnections(wg.World, true, false);
							wg.IsRubberBanded = false;
						}

						_form.MapModel.setMapDirty(true);
					} else {		// cancel drag, revert to active
						// An invalid drop restores the Active selection in place, and the graphics
						// keep their positions and IsRubberBanded marks.
						State = States.Active;
							
						// erase old rubberband:
						Rectangle bounds = _rubberBandRect;
						bounds.Inflate(20, 20);
						MapView.DirtyRegion.Union(bounds);

						_drawingCanvas.mapAndInvalidate(MapView.DirtyRegion);
						_drawingCanvas.Invalidate();
						_drawingCanvas.update();
					}
				}
					break;
			}

			// This resets the cursor after any release, including the Cursors.No used as the
			// invalid-drop signal.
			_drawingCanvas.Cursor = Cursors.Default;
		}
	}
}
