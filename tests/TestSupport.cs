using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using GarroVex;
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

		/// <summary>
		/// A new game folder holding the turn sheets of tests/Data: Bob's XML sheet for turn 1 and
		/// StarCon text sheet for turn 2, Al's text sheet for turn 1 and XML sheet for turn 2.
		/// </summary>
		public static string CopyGameData()
		{
			string folder = NewFolder();
			foreach (string file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data")))
			{
				File.Copy(file, folder + Path.GetFileName(file));
			}
			return folder;
		}

		/// <summary>
		/// Points Profile.Current at account 1234, game G42 as the Setup Wizard stores them: primary
		/// player Bob, players Al and Bob, the given turn sheet folder and turn.
		/// </summary>
		public static void SelectGame(string folder, int turn)
		{
			Profile.Current.AccountRegistryKey = Profile.Current.RootRegistryKey.CreateSubKey("1234");
			Profile.Current.GameRegistryKey = Profile.Current.RootRegistryKey.CreateSubKey("1234G42");
			Profile.Current.TurnSheetPath = folder;
			Profile.Current.PlayerNames = "Bob";
			Profile.Current.PlayerList = "Al Bob";
			Profile.Current.TeamList = "";
			Profile.Current.CurrentTurn = turn;
		}

		/// <summary>
		/// What runGameTurn does around its modal dialogs: the map options from the profile, a new store reporting to a progress
		/// dialog, processTurnSheets as the shown dialog starts it, then the lists and map.
		/// </summary>
		public static ProcessTurnSheetProgressDialog ProcessTurn(MainForm form)
		{
			form.GameName = "G42";
			MapView.OptionShowOwners = Profile.Current.ShowOwnersOnMap;
			MapView.OptionShowByTeam = Profile.Current.ShowMapByTeam;
			MapView.OptionShowComets = Profile.Current.ShowComets;
			MapView.OptionShowAnimations = Profile.Current.ShowAnimations;
			MapView.OptionShowStarfield = Profile.Current.ShowStarfield;
			MapView.OptionResizeMooseWithWindow = Profile.Current.ShowGhostMoose;
			ProcessTurnSheetProgressDialog progress = new ProcessTurnSheetProgressDialog(form);
			form.GameStore = new GameStore(form, Profile.Current.CurrentTurn, form.GameName, progress);
			form.GameStore.processTurnSheets();
			if (GameStore.GameStoreValid)
			{
				typeof(MainForm).GetMethod("updateUI", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);
			}
			form.setTitle();
			return progress;
		}

		/// <summary>
		/// A main window with the test game loaded for turn 2.
		/// </summary>
		public static MainForm LoadGame()
		{
			MainForm form = NewMainForm();
			SelectGame(CopyGameData(), 2);
			ProcessTurn(form);
			return form;
		}
	}

	/// <summary>
	/// Answers the topmost modal window a job opens while it runs: a message box by its default
	/// button (Yes or OK; its text is kept in Shown), or by No while Declines lasts, any other window
	/// through the given action.
	/// </summary>
	public class ModalAnswer : IDisposable
	{
		public List<string> Shown = new List<string>();
		public int Declines;
		private Timer _timer = new Timer();

		public ModalAnswer(Action<Form> answer)
		{
			_timer.Interval = 50;
			_timer.Tick += delegate
			{
				for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
				{
					Form f = Application.OpenForms[i];
					if (!f.Modal) continue;
					if (f.GetType().Name != "MessageBoxForm") answer(f);
					else
					{
						Shown.Add((string)TestSupport.Field(f, "msgbox_text"));
						((Button)(Declines-- > 0 ? f.CancelButton : f.AcceptButton)).PerformClick();
					}
					return;
				}
			};
			_timer.Start();
		}

		public void Dispose()
		{
			_timer.Dispose();
		}

		/// <summary>
		/// Calls a control's private event handler, as a click on it would.
		/// </summary>
		public static void Click(object target, Type type, string handler)
		{
			type.GetMethod(handler, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(target, new object[] { null, EventArgs.Empty });
		}
	}
}
