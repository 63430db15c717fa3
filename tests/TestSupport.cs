using System;
using System.IO;
using System.Reflection;
using Xunit;
using MainForm = GarroVex.GarroVex;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace StarConTests
{
	/// <summary>
	/// Builds the main window the way the start does, behind the expiry check: the form,
	/// PreLoad, then what GarroVex_Load creates before and after the check.
	/// </summary>
	public static class TestSupport
	{
		public static MainForm NewMainForm()
		{
			MainForm form = new MainForm();
			form.PreLoad();
			form.MapModel = new global::GarroVex.MapModel(form);
			form.PlayerPanel = new global::GarroVex.PlayerInfoPanel();
			return form;
		}

		/// <summary>
		/// Reads a private field of an object, for the parts the window keeps to itself.
		/// </summary>
		public static object Field(object target, string name)
		{
			return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
		}

		/// <summary>
		/// A new empty folder whose path ends in a backslash, as TurnSheetPath does.
		/// </summary>
		public static string NewFolder()
		{
			string dir = Path.Combine(Path.GetTempPath(), "starcon" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir + "\\";
		}
	}
}
