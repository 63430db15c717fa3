/*
 * Geometry helpers over System.Drawing types for layout and drawing. RectangleEx wraps a Rectangle
 * and returns its centre or the midpoint of any edge, and LineEx holds two end points and measures
 * straight-line distance. Both keep their data in public mutable fields.
 */
namespace DrawingEx
{
	public class RectangleEx 
	{
		public System.Drawing.Rectangle Rectangle;

		public RectangleEx(System.Drawing.Point location, System.Drawing.Size size)
		{
			this.Rectangle = new System.Drawing.Rectangle(location, size);
		}

		public RectangleEx(System.Drawing.Rectangle rectangle)
		{
			this.Rectangle = new System.Drawing.Rectangle(rectangle.Location, rectangle.Size);
		}

		public RectangleEx(int x, int y, int width, int height)
		{
			this.Rectangle = new System.Drawing.Rectangle(x, y, width, height);
		}

		/// <summary>
		/// Midpoints use integer division, so odd spans round down when non-negative: Left 10,
		/// Right 15 gives 5 / 2 = 2, plus 10, so X is 12.
		/// </summary>
		public System.Drawing.Point centerXCenterY()
		{
			return new System.Drawing.Point((this.Rectangle.Right - this.Rectangle.Left) / 2 + this.Rectangle.Left, (this.Rectangle.Bottom - this.Rectangle.Top) / 2 + this.Rectangle.Top);
		}

		public System.Drawing.Point leftCenter()
		{
			return new System.Drawing.Point(this.Rectangle.Left, (this.Rectangle.Bottom - this.Rectangle.Top) / 2 + this.Rectangle.Top);
		}

		public System.Drawing.Point rightCenter()
		{
			return new System.Drawing.Point(this.Rectangle.Right, (this.Rectangle.Bottom - this.Rectangle.Top) / 2 + this.Rectangle.Top);
		}

		public System.Drawing.Point topCenter()
		{
			return new System.Drawing.Point((this.Rectangle.Right - this.Rectangle.Left) / 2 + this.Rectangle.Left, this.Rectangle.Top);
		}

		public System.Drawing.Point bottomCenter()
		{
			return new System.Drawing.Point((this.Rectangle.Right - this.Rectangle.Left) / 2 + this.Rectangle.Left, this.Rectangle.Bottom);
		}
	}

	public class LineEx 
	{
		/// <summary>
		/// Point is a struct, so these fields hold their own copies and changing a caller's point
		/// later does not move the line.
		/// </summary>
		public System.Drawing.Point StartingPoint;
		public System.Drawing.Point EndingPoint;

		public LineEx()
		{
			this.StartingPoint = new System.Drawing.Point(0,0);
			this.EndingPoint = new System.Drawing.Point(0,0);
		}

		public LineEx(System.Drawing.Point startingPoint, System.Drawing.Point endingPoint)
		{
			this.StartingPoint = new System.Drawing.Point(startingPoint.X,startingPoint.Y );
			this.EndingPoint = new System.Drawing.Point(endingPoint.X,endingPoint.Y );
		}

		/// <summary>
		/// Euclidean distance; the square root of squared differences, so point order does not
		/// matter: (0,0) to (3,4) gives 5.
		/// </summary>
		public double length()
		{
			return System.Math.Sqrt( System.Math.Pow(StartingPoint.X-EndingPoint.X,2) + System.Math.Pow(StartingPoint.Y-EndingPoint.Y,2));
		}

		public static double length(System.Drawing.Point p1, System.Drawing.Point p2)
		{
			return System.Math.Sqrt( System.Math.Pow(p1.X-p2.X,2) + System.Math.Pow(p1.Y-p2.Y,2));
		}

		/// <summary>
		/// Same distance as the two-point overload, with the second point given as separate
		/// coordinates.
		/// </summary>
		public static double length(System.Drawing.Point p1, int x, int y)
		{
			return System.Math.Sqrt( System.Math.Pow(p1.X-x,2) + System.Math.Pow(p1.Y-y,2));
		}

	}
}
