/*
 * Provides a double-buffered, scrollable drawing surface that converts between origin (unscaled
 * drawing) coordinates and screen coordinates. Screen equals origin times ScaleFactor plus
 * AutoScrollPosition, and the screen-to-origin methods apply the inverse. Paint code calls
 * prepareGraphicsForPainting to draw in origin units, while invalidation and visibility checks map
 * origin rectangles to screen first. setScaleFactor should be called on each zoom change so the
 * scrollable area and zoom label follow. Key events record Shift and Alt state and switch the
 * cursor during a drag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GarroVex;

namespace GarroVex {
    public class DrawingPanel : System.Windows.Forms.Panel {

        /// <summary>
        /// Both flags are refreshed by keyHandler on every key down and key up.
        /// </summary>
        public bool ShiftKeyPressed;
        public bool AltKeyPressed;
        /// <summary>
        /// While either drag flag is true, keyHandler swaps the cursor as Shift changes.
        /// </summary>
        public bool Dragging;
        public bool DragStarted;
        /// <summary>
        /// Shared by all panels and cast with as, so it is null if that resource entry is not a
        /// Cursor.
        /// </summary>
        public static Cursor CopyCursor = GarroVex.Form.BitmapResources["GarroVex.Images.arrowplus.cur"] as Cursor;
        /// <summary>
        /// Origin-to-screen multiplier; 1.0 draws at 100%. Change it through setScaleFactor so
        /// AutoScrollMinSize stays in step.
        /// </summary>
        public double ScaleFactor = 1.0;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;


        public DrawingPanel() {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // Together these three styles make the control paint itself off-screen in one pass,
            // avoiding flicker when regions are invalidated.
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.BackColor = Color.DarkGray;
        }

        protected override void OnKeyDown(KeyEventArgs e) {
            base.OnKeyDown(e);
            // Key down and key up both go through keyHandler so the stored modifiers follow
            // presses and releases.
            keyHandler(e);
        }

        protected override void OnKeyUp(KeyEventArgs e) {
            base.OnKeyUp(e);
            keyHandler(e);
        }

        protected override void OnMouseDown(MouseEventArgs e) {
            base.OnMouseDown(e);
            this.Focus(); //needed for KeyPress Event.
        }

        protected void keyHandler(KeyEventArgs e) {
            if ((DragStarted) || (Dragging)) { //when drag has started.
                // A Cursors.No cursor is left in place; otherwise Shift shows the copy cursor and
                // no Shift the default.
                if (this.Cursor != Cursors.No) {
                    this.Cursor = (e.Shift) ? CopyCursor : Cursors.Default;
                }
            }

            this.AltKeyPressed = e.Alt;
            this.ShiftKeyPressed = e.Shift;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.Name = "DrawingPanel";
        }
        #endregion

        private void DrawingPanel_Load(object sender, System.EventArgs e) {
        }

        public void mapAndInvalidate(Rectangle rect) {
            // The rectangle is in origin coordinates, but Invalidate needs client coordinates, so
            // it is mapped first.
            this.Invalidate(mapOriginToScreenRect(rect));
        }

        public void mapAndInvalidate(Region region) {
            this.Invalidate(mapOriginToScreenRect(region));
        }

        public void scrollIntoView(Rectangle targetRect) {

            // Does nothing when the mapped target already lies wholly inside the client area;
            // otherwise the scaled target location is offset by the negated centre point of the
            // client rectangle and set as the scroll position, which WinForms takes as positive
            // values.
            if (!this.ClientRectangle.Contains(mapOriginToScreenRect(targetRect))) {
                DrawingEx.RectangleEx cR = new DrawingEx.RectangleEx(this.ClientRectangle);
                Point tempP = targetRect.Location;
                tempP.X = (int)(tempP.X * this.ScaleFactor);
                tempP.Y = (int)(tempP.Y * this.ScaleFactor);
                Point centerXY = cR.centerXCenterY();
                tempP.Offset(-centerXY.X, -cR.centerXCenterY().Y);
                this.AutoScrollPosition = tempP;
            }
        }

        //checks origin rectangle
        public bool isVisible(Rectangle rect) {
            // True only when the whole mapped rectangle fits in the client area; a partly visible
            // one returns false.
            return this.ClientRectangle.Contains(mapOriginToScreenRect(rect));
        }

        public Graphics prepareGraphicsForPainting(Graphics g) {
            // The later ScaleTransform is applied to points before this translation, so with
            // scroll (-100,0) and scale 2, origin x 60 lands at screen x 20, matching
            // mapOriginToScreenX.
            g.TranslateTransform(this.AutoScrollPosition.X, this.AutoScrollPosition.Y);
            g.ScaleTransform((float)getXScaleFactor(), (float)getXScaleFactor());
            return g;
        }

        public void setScaleFactor(double x, int width, int height) {
            // Rounds to a whole percent for the label, e.g. 0.756 shows 76%.
            int percent = (int)Math.Round(x * 100);
            GarroVex.Form.zoomPanel.Text = percent.ToString() + "%";
            this.ScaleFactor = x;
            // Width and height are in origin units; scaling them makes zooming in enlarge the
            // scrollable area.
            this.AutoScrollMinSize = mapOriginToScreenSize(width, height);
        }

        public double getXScaleFactor() {
            return this.ScaleFactor;
        }

        public Point mapScreenToOriginPoint(Point p) {
            return this.mapScreenToOriginPoint(p.X, p.Y);
        }

        public Point mapScreenToOriginPoint(int x, int y) {
            // Removes the scroll offset, then divides by the scale: with scroll (-100,0) and scale
            // 2, screen x 20 gives origin x 60. ScaleFactor must be non-zero, and the cast
            // truncates toward zero.
            x = (int)((1 / this.ScaleFactor) * (x - this.AutoScrollPosition.X));
            y = (int)((1 / this.ScaleFactor) * (y - this.AutoScrollPosition.Y));
            return new Point(x, y);
        }

        public Rectangle mapScreenToOriginRect(Rectangle rect) {
            Point p = mapScreenToOriginPoint(rect.Location);
            // Sizes do not depend on scrolling, so width and height are only divided by the scale.
            return new Rectangle(p.X, p.Y,
                (int)((1 / this.ScaleFactor) * rect.Size.Width),
                (int)((1 / this.ScaleFactor) * rect.Size.Height));
        }

        public Point mapOriginToScreenPoint(Point p) {
            return this.mapOriginToScreenPoint(p.X, p.Y);
        }

        public Point mapOriginToScreenPoint(int x, int y) {
            x = (int)(this.ScaleFactor * x + this.AutoScrollPosition.X);
            y = (int)(this.ScaleFactor * y + this.AutoScrollPosition.Y);
            return new Point(x, y);
        }

        /// <summary>
        /// Single-axis forms of mapOriginToScreenPoint, used by mapOriginToScreenRect.
        /// </summary>
        public int mapOriginToScreenX(int x) {
            return (int)(this.ScaleFactor * x + this.AutoScrollPosition.X);
        }

        public int mapOriginToScreenY(int y) {
            return (int)(this.ScaleFactor * y + this.AutoScrollPosition.Y);
        }

        public Size mapOriginToScreenSize(int x, int y) {
            x = (int)(this.ScaleFactor * x);
            y = (int)(this.ScaleFactor * y);
            return new Size(x, y);
        }

        public Rectangle mapOriginToScreenRect(Rectangle rect) {
            return new Rectangle(
                this.mapOriginToScreenX(rect.X),
                this.mapOriginToScreenY(rect.Y),
                (int)(this.ScaleFactor * (rect.Size.Width)),
                (int)(this.ScaleFactor * (rect.Size.Height)));
        }

        public Rectangle mapOriginToScreenRect(Region region) {
            // Region bounds are measured against a Graphics, so a temporary one is created from
            // the control and disposed at once.
            Graphics g = this.CreateGraphics();
            RectangleF p = region.GetBounds(g);
            g.Dispose();
            // The bounds location is truncated to whole origin units before mapping; the size is
            // scaled separately and then truncated.
            Point tt = this.mapOriginToScreenPoint((int)p.Location.X, (int)p.Location.Y);
            return new Rectangle(tt.X, tt.Y,
                (int)(this.ScaleFactor * (p.Size.Width)),
                (int)(this.ScaleFactor * (p.Size.Height)));
        }
        /// <summary>
        /// Same mapping as the Region overload of mapOriginToScreenRect, but keeps the scaled width
        /// and height as floats.
        /// </summary>
        public RectangleF mapOriginToScreenRectF(Region region) {
            Graphics g = this.CreateGraphics();
            RectangleF p = region.GetBounds(g);
            g.Dispose();
            Point tt = this.mapOriginToScreenPoint((int)p.Location.X, (int)p.Location.Y);
            return new RectangleF(tt.X, tt.Y,
                (float)this.ScaleFactor * (p.Size.Width),
                (float)this.ScaleFactor * (p.Size.Height));
        }
    }
}
