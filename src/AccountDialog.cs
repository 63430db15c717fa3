// Placeholder so that main builds; the helper's real class replaces this whole file.
namespace GarroVex
{
	public class AccountDialog : System.Windows.Forms.Form
	{
		public string AccountNumber;
		public string RealName;
	}
}
