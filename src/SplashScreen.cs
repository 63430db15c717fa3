// Placeholder so that main builds; the helper's real class replaces this whole file.
namespace GarroVex
{
	public class SplashScreen : System.Windows.Forms.Form
	{
	}
}
