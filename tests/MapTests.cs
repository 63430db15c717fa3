/*
 * Exercises the map: hand-made worlds saved to the map file and loaded back, shift-drag copies,
 * image export, zoom, canvas resizing, the Views toggles, find on map, and the world and export
 * dialogs. PressOk answers a modal dialog by filling it and clicking its OK button. Invoke calls
 * the main form's private handlers by name through reflection. Screen points come from
 * mapOriginToScreenPoint on half-cell multiples of MapGridSize, so they land in the middle of a
 * cell at any zoom.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using GarroVex;
using MainForm = GarroVex.GarroVex;

namespace StarConTests
{
	public class MapTests
	{
		/// <summary>
		/// Runs action, which shows a dialog of type T; fills the shown dialog and presses its OK.
		/// </summary>
		static void PressOk<T>(Action<T> fill, Action action) where T : Form
		{
			// The callback gets the form that opens while action runs. The cast fails if that form
			// is not a T.
			using (new ModalAnswer(delegate(Form open)
			{
				fill((T)open);
				((Button)TestSupport.Field(open, "OKbutton")).PerformClick();
			}))
			{
				action();
			}
		}

		static void Invoke(MainForm form, string method, params object[] args)
		{
			// GetMethod looks the handler up by name only, so the handler must not be overloaded.
			// args must match its parameters, usually a sender and event arguments.
			typeof(MainForm).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, args);
		}

		[Fact]
		public void HandMadeWorldIsSavedWithTheMapAndComesBack()
		{
			MainForm form = TestSupport.LoadGame();
			string folder = Profile.Current.TurnSheetPath;
			// The context menu's point is on screen, so it follows the zoom the game keeps.
			MapView.ContextMousePoint = form.MapView.mapOriginToScreenPoint(15 * MapView.MapGridSize.Width / 2, 13 * MapView.MapGridSize.Height / 2);
			// The point is 7.5 grid widths across and 6.5 down, the middle of cell (7, 6), which
			// is where the new world goes, as W7(7,6) in the map file shows.
			PressOk<NewWorldDialog>(delegate(NewWorldDialog dialog)
			{
				((TextBox)TestSupport.Field(dialog, "worldNumEdit")).Text = "7";
				((ComboBox)TestSupport.Field(dialog, "ownerComboBox")).Text = "Al";
				dialog.connectionListBox.Items.Add("3");
			}, delegate { World.NewWorldInfo(null, EventArgs.Empty); });
			Assert.True(form.GameStore.Worlds.find(7).IsDummyData);
			// A new hand-made world marks the map as unsaved until outputMap writes it.
			Assert.True(form.MapModel.isMapDirty());

			form.MapModel.outputMap();
			Assert.Contains("W7(7,6)", File.ReadAllText(folder + "G42.map"));
			Assert.False(form.MapModel.isMapDirty());

			// Reloading the turn brings world 7 back from the saved hand-made data, with its
			// owner, its link to 3 and its cell.
			TestSupport.ProcessTurn(form);
			World world7 = form.GameStore.Worlds.find(7);
			Assert.True(world7.IsDummyData);
			Assert.Equal("Al", world7.owner().Name);
			Assert.True(world7.Connections.Contains(3L));
			MapView.WorldGraphic graphic = (MapView.WorldGraphic)world7.WorldGraphics[0];
			Assert.Equal(new Point(7, 6), new Point(graphic.X, graphic.Y));

			// Information marked deleted is left out of the next DUMMYDATA.xml.
			world7.DummyInfoDeleted = true;
			form.MapModel.outputMap();
			TestSupport.ProcessTurn(form);
			Assert.False(form.GameStore.Worlds.find(7).IsDummyData);
			// Without that data world 7 has no owner.
			Assert.Null(form.GameStore.Worlds.find(7).owner());
		}

		[Fact]
		public void WorldListShowsTheLinksEnteredForAHandMadeWorld()
		{
			MainForm form = TestSupport.LoadGame();
			MapView.ContextMousePoint = form.MapView.mapOriginToScreenPoint(15 * MapView.MapGridSize.Width / 2, 13 * MapView.MapGridSize.Height / 2);
			PressOk<NewWorldDialog>(delegate(NewWorldDialog dialog)
			{
				((TextBox)TestSupport.Field(dialog, "worldNumEdit")).Text = "7";
				dialog.connectionListBox.Items.Add("3");
				dialog.connectionListBox.Items.Add("4");
			}, delegate { World.NewWorldInfo(null, EventArgs.Empty); });
			World world7 = form.GameStore.Worlds.find(7);
			// Reads the node text again on every call, so the second check sees the edited node.
			Func<string> listed = () => ((ArrayList)TestSupport.Field(form, "WorldListNodes")).Cast<MainForm.GenericTreeNode>().Single(n => n.ModelObject == world7).Text;
			// The node text shows the two entered links, 3 and 4.
			Assert.Contains("[3,4,...]", listed());

			// ContextWorldGraphic chooses the world that EditWorldInfo edits.
			MapView.ContextWorldGraphic = (MapView.WorldGraphic)world7.WorldGraphics[0];
			PressOk<NewWorldDialog>(delegate(NewWorldDialog dialog)
			{
				dialog.connectionListBox.Items.Clear();
				dialog.connectionListBox.Items.Add("1");
			}, delegate { World.EditWorldInfo(null, EventArgs.Empty); });
			Assert.Contains("[1,...]", listed());
		}

		[Fact]
		public void ShiftDragCopiesTheWorldToTheCellUnderTheDrop()
		{
			MainForm form = TestSupport.LoadGame();
			// The MapView's protected input handlers are called by reflection, so no window or
			// real input is needed.
			Action<string, EventArgs> send = (handler, args) => typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form.MapView, new object[] { args });
			// from is the middle of cell (1, 1) and to is the middle of cell (3, 2), since 3/2,
			// 7/2 and 5/2 grid units fall halfway through those cells.
			Point from = form.MapView.mapOriginToScreenPoint(3 * MapView.MapGridSize.Width / 2, 3 * MapView.MapGridSize.Height / 2);
			Point to = form.MapView.mapOriginToScreenPoint(7 * MapView.MapGridSize.Width / 2, 5 * MapView.MapGridSize.Height / 2);
			// Shift is held down before the drag, so that dropping copies the world instead of
			// moving it.
			send("OnKeyDown", new KeyEventArgs(Keys.ShiftKey | Keys.Shift));
			send("OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, from.X, from.Y, 0));
			send("OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, to.X, to.Y, 0));
			send("OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, to.X, to.Y, 0));

			World world1 = form.GameStore.Worlds.find(1);
			// The copy is the second graphic of world 1; the original stays at index 0.
			MapView.WorldGraphic copy = (MapView.WorldGraphic)world1.WorldGraphics[1];
			Assert.Equal(new Point(3, 2), new Point(copy.X, copy.Y));
			// Each link goes to the nearer graphic of world 1: world 2's to the copy beside it, world 3's to the original.
			Assert.Same(form.GameStore.Worlds.find(2), copy.WorldConnections.Cast<MapView.WorldConnection>().Single().WorldGraphic2.World);
			Assert.Same(form.GameStore.Worlds.find(3), ((MapView.WorldGraphic)world1.WorldGraphics[0]).WorldConnections.Cast<MapView.WorldConnection>().Single().WorldGraphic2.World);
			Assert.True(form.MapModel.isMapDirty());
		}

		[Fact]
		public void ExportedImagesHoldTheDrawnMap()
		{
			MainForm form = TestSupport.LoadGame();
			string folder = TestSupport.NewFolder();
			foreach (ImageFormat format in new ImageFormat[] { ImageFormat.Jpeg, ImageFormat.Bmp, ImageFormat.Gif, ImageFormat.Png })
			{
				// What Export Map saves for the extension of the chosen file.
				MapView._drawingCanvas.Save(folder + "map." + format, format);
				// Loading each file back checks its format by Guid, and checks that the image is
				// ten grid cells across and ten down.
				using (Bitmap image = new Bitmap(folder + "map." + format))
				{
					Assert.Equal(format.Guid, image.RawFormat.Guid);
					Assert.Equal(new Size(MapView.MapGridSize.Width * 10, MapView.MapGridSize.Height * 10), image.Size);
				}
			}
			// World 1 and the connection down to world 3 are drawn on the black map.
			Point world1 = ((MapView.WorldGraphic)form.GameStore.Worlds.find(1).WorldGraphics[0]).WorldGraphicImageRectangle.centerXCenterY();
			Point world3 = ((MapView.WorldGraphic)form.GameStore.Worlds.find(3).WorldGraphics[0]).WorldGraphicImageRectangle.centerXCenterY();
			// ImageFormat.ToString gives "Png", so this is the file saved in the loop.
			using (Bitmap png = new Bitmap(folder + "map.Png"))
			{
				// Both the centre of world 1 and the point halfway down toward world 3, in world
				// 1's column, are drawn in a colour other than black.
				Assert.NotEqual(Color.Black.ToArgb(), png.GetPixel(world1.X, world1.Y).ToArgb());
				Assert.NotEqual(Color.Black.ToArgb(), png.GetPixel(world1.X, (world1.Y + world3.Y) / 2).ToArgb());
			}
		}

		[Fact]
		public void ZoomStepsAndZoomDialogSetTheMapScale()
		{
			MainForm form = TestSupport.LoadGame();
			// Resets to 100 % first, so one zoom-in step gives 110 %, a scale of 1.1.
			Invoke(form, "zoom100MenuItem_Click", null, EventArgs.Empty);
			Invoke(form, "mapToolBar_ButtonClick", null, new ToolBarButtonClickEventArgs((ToolBarButton)TestSupport.Field(form, "zoomInToolBarButton")));
			Assert.Equal(110, Profile.Current.MapZoomFactor);
			Assert.Equal(1.1, form.MapView.ScaleFactor);
			Assert.Equal("110%", form.zoomPanel.Text);

			PressOk<ZoomDialog>(delegate(ZoomDialog dialog)
			{
				((NumericUpDown)TestSupport.Field(dialog, "zoomNumericUpDown")).Value = 20;
			}, delegate { Invoke(form, "zoomMapMenuItem_Click", null, EventArgs.Empty); });
			Assert.Equal(20, Profile.Current.MapZoomFactor);
			// At 20 % the ten-cell canvas needs only 2 cells each way to scroll: 10 × 0.2 = 2.
			Assert.Equal(new Size(MapView.MapGridSize.Width * 2, MapView.MapGridSize.Height * 2), form.MapView.AutoScrollMinSize);
			// Opening the map again keeps the stored zoom.
			TestSupport.ProcessTurn(form);
			Assert.Equal(20, Profile.Current.MapZoomFactor);

			// Zooming out stops at 20 %.
			Invoke(form, "mapToolBar_ButtonClick", null, new ToolBarButtonClickEventArgs((ToolBarButton)TestSupport.Field(form, "zoomOutToolBarButton")));
			Assert.Equal(20, Profile.Current.MapZoomFactor);
		}

		[Fact]
		public void CanvasDialogMovesTheWorldsAndKeepsThemOnTheCanvas()
		{
			MainForm form = TestSupport.LoadGame();
			// World 4 is the rightmost, in column 5; moved 5 across it needs a width of 11.
			PressOk<MapCanvasDialog>(delegate(MapCanvasDialog dialog)
			{
				((NumericUpDown)TestSupport.Field(dialog, "xOffsetNumericUpDown")).Value = 5;
				((NumericUpDown)TestSupport.Field(dialog, "heightNumericUpDown")).Value = 12;
			}, delegate { form.MapView.resizeMapCanvas(null, EventArgs.Empty); });
			MapView.WorldGraphic world4 = (MapView.WorldGraphic)form.GameStore.Worlds.find(4).WorldGraphics[0];
			Assert.Equal(new Point(10, 1), new Point(world4.X, world4.Y));
			Assert.Equal(new Point(11, 12), form.MapView.MaxWorldsOnMap);
			// Moving worlds changes the map, so it is marked unsaved.
			Assert.True(form.MapModel.isMapDirty());
		}

		[Fact]
		public void ViewsTogglesFlipTheirSetting()
		{
			MainForm form = TestSupport.LoadGame();
			string[] handlers = { "showOwnersMenuItem_Click", "showByTeamMenuItem_Click", "showCometsMenuItem_Click", "showAnimationsMenuItem_Click", "showStarfieldMenuItem_Click", "resizeMooseWithWindowMenuItem_Click" };
			// settings[i] reads the profile value that handlers[i] toggles; the two arrays must
			// stay in the same order.
			Func<bool>[] settings = { () => Profile.Current.ShowOwnersOnMap, () => Profile.Current.ShowMapByTeam, () => Profile.Current.ShowComets, () => Profile.Current.ShowAnimations, () => Profile.Current.ShowStarfield, () => Profile.Current.ShowGhostMoose };
			for (int i = 0; i < handlers.Length; i++)
			{
				bool before = settings[i]();
				Invoke(form, handlers[i], null, EventArgs.Empty);
				Assert.NotEqual(before, settings[i]());
			}
		}

		[Fact]
		public void FindOnMapSelectsTheWorld()
		{
			MainForm form = TestSupport.LoadGame();
			// A type letter and an id find a world. The next call shows that a leading space and a
			// lower-case letter work too.
			form.findOnMap("W2");
			Assert.Same(form.GameStore.Worlds.find(2), World.SelectedWorld);
			// A fleet is found on its world, here fleet 3 on world 4.
			form.findOnMap(" s3");
			Assert.Same(form.GameStore.Worlds.find(4), World.SelectedWorld);
			form.findOnMap("W9");
			form.findOnMap("X1");
			// An unknown world id and an unknown type letter leave the selection on world 4.
			Assert.Same(form.GameStore.Worlds.find(4), World.SelectedWorld);
		}

		[Fact]
		public void WorldDialogOkWantsANumberAndTakesTheEditedWorld()
		{
			MainForm form = TestSupport.LoadGame();
			// The null callback answers nothing; Shown keeps what was shown while the ModalAnswer
			// is alive.
			using (ModalAnswer answer = new ModalAnswer(null))
			{
				// OK with the number left empty shows the error and keeps the dialog open.
				NewWorldDialog dialog = new NewWorldDialog();
				// The Load and OK handlers are run by name, without showing the dialog.
				ModalAnswer.Click(dialog, typeof(NewWorldDialog), "NewWorldDialog_Load");
				ModalAnswer.Click(dialog, typeof(NewWorldDialog), "OKbutton_Click");
				Assert.NotEqual(DialogResult.OK, dialog.DialogResult);
				// Exactly one message, the error about the missing number.
				Assert.Single(answer.Shown);

				// World 1 of the turn sheets, last seen on turn 120, loads and its edit is taken.
				World world1 = form.GameStore.Worlds.find(1);
				world1.setLastUpdateTurn(120);
				// The world and the game are both set to turn 120, so the dialog starts at the
				// world's last update turn.
				form.GameStore.CurrentTurn = 120;
				dialog = new NewWorldDialog(world1);
				ModalAnswer.Click(dialog, typeof(NewWorldDialog), "NewWorldDialog_Load");
				Assert.Equal(120, dialog.Turn);
				ModalAnswer.Click(dialog, typeof(NewWorldDialog), "OKbutton_Click");
				Assert.Equal(DialogResult.OK, dialog.DialogResult);
				// Shown still holds only the first error, so the valid edit showed no message.
				Assert.Single(answer.Shown);
			}
		}

		[Fact]
		public void ExportMapOffersAMapNameWithoutExtension()
		{
			MainForm form = TestSupport.LoadGame();
			string offered = null;
			// The stored name goes into the game's registry key, and finally deletes the
			// MAPFILENAME subkey so later tests see no stored name.
			Profile.Current.MapFileName = "G42";
			try
			{
				// The callback reads the FileName of the SaveFileDialog in the owner field of the
				// form that opens, then closes that form.
				using (new ModalAnswer(delegate(Form f) { offered = ((SaveFileDialog)TestSupport.Field(f, "owner")).FileName; f.Close(); }))
				{
					Invoke(form, "exportMapMenuItem_Click", null, EventArgs.Empty);
				}
			}
			finally
			{
				Profile.Current.GameRegistryKey.DeleteSubKeyTree("MAPFILENAME");
			}
			// The stored map name is offered as it is, with no extension added.
			Assert.Equal("G42", offered);
		}
	}
}
