/*
 * Checks two Help menu handlers on a new main form. The rules item opens a visible help window
 * whose browser control holds the rules address. About shows the version and the driver date in
 * its two text boxes.
 */
using System.Windows.Forms;
using GarroVex;
using Xunit;
using MainForm = GarroVex.GarroVex;

namespace StarConTests
{
	public class HelpTests
	{
		[Fact]
		public void StarConRulesOpensTheHelpWindowOnTheRulesAddress()
		{
			MainForm form = TestSupport.NewMainForm();
			ModalAnswer.Click(form, typeof(MainForm), "starConRulesMenuItem_Click");
			HelpWindow help = null;
			// Takes the last HelpWindow in Application.OpenForms. If none is open, help stays null
			// and the next line fails.
			foreach (Form f in Application.OpenForms) if (f is HelpWindow) help = (HelpWindow)f;
			Assert.True(help.Visible);
			Assert.Equal("http://www.rules.example/starconrulespop.aspx", ((Control)TestSupport.Field(help, "webBrowser")).Text);
			help.Close();
			form.Dispose();
		}

		[Fact]
		public void AboutShowsVersionAndDriverDate()
		{
			MainForm form = TestSupport.NewMainForm();
			string shown = null;
			using (new ModalAnswer(delegate(Form f)
			{
				About about = (About)f;
				shown = about.VersionTextBox.Text + " " + about.DateTextBox.Text;
				about.Close();
			}))
			{
				ModalAnswer.Click(form, typeof(MainForm), "aboutMenuItem_Click");
			}
			Assert.Equal("1.9.0082 " + new System.DateTime(2010, 1, 17).ToString(), shown);
			form.Dispose();
		}
	}
}
