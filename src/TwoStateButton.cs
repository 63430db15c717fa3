// Placeholder so that main builds; the helper's real class replaces this whole file.
namespace GarroVex
{
	public class TwoStateButton : System.Windows.Forms.Button
	{
		public bool State;
		public delegate void TwoStateButtonEventHandler(object sender, System.EventArgs e);
		public event TwoStateButtonEventHandler TwoStateButtonEvent;
	}
}
