// Placeholder so that main builds; the helper's real class replaces this whole file.
namespace GarroVex
{
	public class MapCanvasDialog : System.Windows.Forms.Form
	{
		public System.Drawing.Point offset() { return new System.Drawing.Point(0, 0); }
		public System.Drawing.Point canvasSize() { return new System.Drawing.Point(0, 0); }
	}
}
