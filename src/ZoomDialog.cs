// Placeholder so that main builds; the helper's real class replaces this whole file.
namespace GarroVex
{
	public class ZoomDialog : System.Windows.Forms.Form
	{
		public ZoomDialog(GarroVex form)
		{
		}
	}
}
