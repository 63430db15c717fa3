// Placeholder so that main builds; the helper's real class replaces this whole file.
namespace GarroVex
{
	public class OpenGameDialog : System.Windows.Forms.Form
	{
		public OpenGameDialog(GarroVex form)
		{
		}
	}
}
