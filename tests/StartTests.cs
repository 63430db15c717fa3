/*
 * Builds the main form as TestSupport does, checks that the map view, editor and title are present
 * and that Profile.Current reports expired, then disposes the form.
 */
using Xunit;
using MainForm = GarroVex.GarroVex;

namespace StarConTests
{
	public class StartTests
	{
		[Fact]
		public void MainWindowBuildsAndExpiryCheckHolds()
		{
			MainForm form = TestSupport.NewMainForm();
			Assert.NotNull(form.MapView);
			Assert.NotNull(TestSupport.Field(form, "_editor"));
			Assert.Contains(MainForm.Title, form.Text);
			Assert.True(global::GarroVex.Profile.Current.IsExpired);
			form.Dispose();
		}
	}
}
