using System;
using System.Collections;

namespace GarroVex
{
	/// <summary>
	/// Sorted list of Worlds, indexed by Id.
	/// </summary>
	public class WorldList : SortedList
	{
		public WorldList()
		{
		}

		/// <summary>
		/// Returns the world with this id, adding a new one when the key is absent. A new world
		/// takes turn as its last update turn; an existing one is left as it is.
		/// </summary>
		public World findOrCreate(long worldId, int turn)
		{
			World world;
			int index = this.IndexOfKey(worldId);
			if (index == -1)
			{
				world = new World();
				world.Id = worldId;
				world.setLastUpdateTurn(turn);
				this.Add(worldId, world);
			}
			else
			{
				world = (World) this.GetByIndex(index);
			}
			return world;
		}

		public World find(string worldId)
		{
			return find(Convert.ToInt32(worldId));
		}

		public World find(long worldId)
		{
			int index = this.IndexOfKey(worldId);
			return (index == -1) ? null : (World) this.GetByIndex(index);
		}
	}
}
