// Placeholder so that main builds; the helper's real class replaces this whole file.
namespace GarroVex
{
	public class PlayerInfoPanel : System.Windows.Forms.UserControl
	{
		public Player Player;
	}
}
