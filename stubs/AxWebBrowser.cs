// Stand-in for AxSHDocVw.AxWebBrowser, Internet Explorer's ActiveX control, which these machines
// do not have. It renders no page: Navigate shows the address it was given as the control's text.
namespace AxSHDocVw
{
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// A plain control in place of the web browser; it shows the address it navigated to.
	/// </summary>
	public class AxWebBrowser : Label, ISupportInitialize
	{
		public AxHost.State OcxState;

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		public void Navigate(string url, ref object flags, ref object targetFrameName, ref object postData, ref object headers)
		{
			Text = url;
		}
	}
}
