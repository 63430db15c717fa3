using System;
using System.Collections;
using System.IO;
using System.Text.RegularExpressions;

using System.Windows.Forms;
using System.Drawing;
using System.Resources;

namespace GarroVex
{
	/// <summary>
	/// Loads, saves and connects the worlds drawn on the map.
	/// </summary>
	public class MapModel
	{
	   private GarroVex _form;
	   private bool _mapDirty = false;


	   public MapModel(GarroVex form)
	   {
			this._form = form;
	   }

	   public void setMapDirty(bool flag)
	   {
			// enable or disable map save menus
			if ( flag != _mapDirty)
			{
				// The menu and toolbar change only when the flag flips, so repeated calls with the
				// same value leave the controls alone.
				_form.saveMapMenuItem.Enabled = flag;
				_form.saveMapToolBarButton.Enabled = flag;
			}
			_mapDirty = flag;
	   }


		public bool isMapDirty()
		{
			return _mapDirty;
		}

		
		public void clearMap()
		{
			// The loop checks GameStore.Current on each pass, so with no game loaded it skips the
			// worlds and still clears the view.
			for(int i=0; GameStore.Current != null && i < GameStore.Current.Worlds.Count; i++)
			{
				World world = (World) GameStore.Current.Worlds.GetByIndex(i);
				world.WorldGraphics.Clear();
			}
			_form.MapView.Connections.Clear();
			MapView.AnimationGraphics.Clear();
			_form.MapView.initializeMap();
			_form.MapView.update();
			MapView.DirtyRegion.MakeInfinite();
			_form.mapDrawingPanel.Invalidate();
		}

		public void inputMap()
		{
			
			// Clearing comes first, so a file that fails to open leaves an empty map, not the
			// previous one.
			clearMap();

			// Get path and file to open
			string path = Profile.Current.MapFilePath;
			string file = Profile.Current.MapFileName;
			string fullName = path + file ;
			StreamReader br;
			
			
			try
			{
				br = File.OpenText(fullName);
			}
			catch(Exception ex)
			{
				MessageBox.Show("Unable to open map file: " + fullName + "Reason: " + ex.Message, "Map Error",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// Matches a world line such as W3(2,3); id, x and y each take one to three digits, and
			// lines matching nothing are skipped.
			Regex wRegex = new Regex(@"W(?<id>[0-9]{1,3})\(" +
				"(?<x>[0-9]{1,3})\\,(?<y>[0-9]{1,3})\\)" );
			string  line = br.ReadLine();
			while (line != null)
			{
				// The version line is read and ignored.
				if(line.StartsWith("Version:"))
				{
				}
					
					// MapBounds:100,100
				else if(line.StartsWith("MapBounds:"))
				{
					Regex r = new Regex(@"MapBounds:(?<x>[0-9]{1,3})\,(?<y>[0-9]{1,3})");
					Match m = r.Match(line);
					if(m.Success)
					{
						_form.MapView.MaxWorldsOnMap = new Point(Convert.ToInt32(m.Groups["x"].Value),
							Convert.ToInt32(m.Groups["y"].Value));
					}
				}
				else
				{
						// world data: W3(2,3) (world 3 at 2,3)
					Match m = wRegex.Match(line);
					if(m.Success)
					{
						// A world listed on several lines gets one graphic per line, which is why
						// connections pair graphics rather than worlds.
						World world = (World) GameStore.Current.Worlds.findOrCreate(Convert.ToInt32(m.Groups["id"].Value),
							GameStore.Current.CurrentTurn);
						world.WorldGraphics.Add(new MapView.WorldGraphic(world, 
							Convert.ToInt32(m.Groups["x"].Value),
							Convert.ToInt32(m.Groups["y"].Value)));
					}
				}
				line = br.ReadLine();
			}

			br.Close();
			setMapDirty(false);  // we just opened the map, so it's not dirty yet
	
			// Adjust maxWorldsOnMap just in case it's screwed up
			Rectangle mapBounds = _form.MapView.mapBounds();
			// The stored bounds only grow to cover placed worlds; stored 10,10 with a mapBounds
			// right of 14 and bottom of 8 gives 14,10.
			_form.MapView.setMaxWorldsOnMap(
				new Point(Math.Max(_form.MapView.maxWorldsOnMap().X, mapBounds.Right),
				Math.Max(_form.MapView.maxWorldsOnMap().Y, mapBounds.Bottom))
				);
			_form.MapView.initializeMap();
			_form.MapView.update();

			// Now we know the bounds of our world
			// We can figure out all of the connections.
			for(int i=0; i < GameStore.Current.Worlds.Count; i++)
			{
				World world = (World) GameStore.Current.Worlds.GetByIndex(i);
				// noRefresh is true because the whole window is redrawn below.
				populateMapConnections(world, false, true);
			}

			// The zoom factor is kept as a percentage, so 150 becomes 1.5.
			_form.MapView.zoom(Profile.Current.MapZoomFactor/100.0f);

			MapView.DirtyRegion.MakeInfinite();  // forces a redraw of whole window
			_form.mapDrawingPanel.Invalidate();
			
			
		}

		public void outputMap()
		{
			DummyData.outputDummyData();
		
			StreamWriter writer;
			
			string path = Profile.Current.MapFilePath;
			string file = Profile.Current.MapFileName;
			string fullName = path + file ;

			
			try
			{
				// File.Create overwrites an existing file of the same name.
				FileStream stream = File.Create(fullName);
				writer = new StreamWriter(stream);
			}
			catch(Exception ex)
			{
				MessageBox.Show("Unable to open map file: " + fullName + "Reason: " + ex.Message, "Map Error",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			writer.WriteLine("Version:1");
			writer.WriteLine("MapBounds:" + (_form.MapView.maxWorldsOnMap().X).ToString() + "," + (_form.MapView.maxWorldsOnMap().Y).ToString());
			for(int i=0; i < GameStore.Current.Worlds.Count; i++)
			{
				World world = (World) GameStore.Current.Worlds.GetByIndex(i);
				for(int j=0; j < world.WorldGraphics.Count; j++)
				{
					// no reason to output connections
					MapView.WorldGraphic worldGraphic = (MapView.WorldGraphic) world.WorldGraphics[j];
					// One line per graphic, so a world drawn twice writes two lines with the same
					// id.
					writer.WriteLine("W" + (worldGraphic.World.Id).ToString() + "(" +
						(worldGraphic.X).ToString() + "," + (worldGraphic.Y).ToString() + ")");
				}
			}

			writer.Close();
			setMapDirty(false);  // reset for next map drawing
       }

		//
		// connectWorld is the world that we are linking to, and hopefully they them to us.
		//
		public void populateMapConnection(World world, World connectionWorld, 
			bool forceAllConnections, bool noRefresh)
		 {
			long worldId = world.Id;

			 // Connect this planet to everything that it can reach
			ArrayList list = new ArrayList(40);
			// When both worlds list each other, only the call from the higher id passes, so each
			// pair is linked once.
			if(forceAllConnections ||   // we are adding all possible connections because of planet add
				(connectionWorld.Connections[worldId] == null)  || (   // current world doesn't have connection
					((connectionWorld.Id < worldId) &&      // id is less then world in which we are trying to connect
					(connectionWorld.Connections[worldId] != null)) ) )   // current world has a connection
			{  // no connection
				// Worlds with no graphic on the map get no links.
				if(world.WorldGraphics.Count > 0 &&
					connectionWorld.WorldGraphics.Count > 0)  // we are drawing this world
				{
					for(int j=0; j < world.WorldGraphics.Count; j++)
					{
						for(int k=0; k < connectionWorld.WorldGraphics.Count; k++)
						{
							// Every pairing is a candidate; 2 and 3 graphics give 6.
							list.Add(new MapView.WorldConnection(
								(MapView.WorldGraphic) world.WorldGraphics[j],
								(MapView.WorldGraphic) connectionWorld.WorldGraphics[k]));
						}
					}

					// Let's find the closest connections
					list.Sort(new MapView.WorldConnectionSorter());  // this will sort closest distance at beginning
					
					// Now for connected worlds, we take the closest ones and leave the others as dead ends
					int max;
					// Only the max closest candidates are kept; with 2 and 3 graphics that is 2.
					max = Math.Min(world.WorldGraphics.Count, connectionWorld.WorldGraphics.Count);
					// remove links that do not connect something new
					for(int i=0; i < max; i++)
					{
						// use this 1, loop through others and nullify connections which use the same numboers.
						MapView.WorldGraphic graphic1 =
							list[i] != null  ? ((MapView.WorldConnection) list[i]).WorldGraphic1 : null;
						// A nulled entry yields null here, so two nulled entries compare equal;
						// nulling list[j] again changes nothing.
						for(int j=(i+1); j < max; j++)
						{
							MapView.WorldGraphic graphic2 =
								list[j] != null ?  ((MapView.WorldConnection) list[j]).WorldGraphic1 : null;

							if(graphic1 == graphic2)
							{
								list[j] = null;
							}
						}
					}
					
					for(int i=0; i < max; i++)
					{
						// use this 1, loop through others and nullify connections which use the same numboers.
						MapView.WorldGraphic graphic1 =
							list[i] != null ? ((MapView.WorldConnection) list[i]).WorldGraphic2 : null;
						for(int j=(i+1); j < max; j++)
						{
							MapView.WorldGraphic graphic2 =
								list[j] != null ? ((MapView.WorldConnection) list[j]).WorldGraphic2 : null;

							if(graphic1 == graphic2)
							{
								list[j] = null;
							}
						}
					}

					// The survivors use each graphic at most once on either end.
					for(int i=0; i < max; i++)
					{
						if(list[i] != null)
						{
							MapView.WorldConnection worldConnection = (MapView.WorldConnection) list[i];
							
							worldConnection.add();  // draw something to show we know this connection
							if(!noRefresh)
							{
								worldConnection.refresh();
							}
						}
					}
					
					list.Clear();  // get ready for next time

				}
			}
		 }
	
		public void populateMapConnections(World world, bool forceAllConnections, bool noRefresh)
		{
			// given a world, update all of it's connections
			// reason for this is because the connections in kingdoms.properties are bad for visualization

			for(int i=0; i < world.Connections.Count; i++)
			{
				// Traversable and non-traversable connections are both drawn.
				World world1 = ((Connection) world.Connections.GetByIndex(i)).World;
				populateMapConnection(world,world1,forceAllConnections, noRefresh);
			}

			for(int i=0; i < world.NonTraversableConnections.Count; i++)
			{
				World world1 = ((Connection) world.NonTraversableConnections.GetByIndex(i)).World;
				populateMapConnection(world,world1,forceAllConnections, noRefresh);
			}
		}
		
	}
}
