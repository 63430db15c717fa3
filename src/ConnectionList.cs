/*
 * Keeps one Connection per world, keyed and sorted by world Id, creating it on first lookup and
 * returning the stored one afterward.
 */
using System.Collections;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace GarroVex
{
	/// <summary>
	/// Summary description for ConnectionList.
	/// </summary>
	public class ConnectionList: SortedList
	{

		public ConnectionList()
		{
		}

		
		public Connection findOrCreate(World world,long turn) {
			Connection c;
			// A repeated Id finds the stored Connection, so Add never sees a duplicate key.
			int i=IndexOfKey(world.Id);
			if (i== -1) {
				c=new Connection(world);
				Add(world.Id,c);
			} else {
				c=(Connection)GetByIndex(i);
			}
			return c;
		}
	}
}
