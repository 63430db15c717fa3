/*
 * Keeps Fleet objects in a SortedList keyed by numeric id: find returns null on a miss, and
 * findOrCreate adds a new Fleet. The string overloads convert through Convert.ToInt32 and widen to
 * long, so every stored key is a boxed long.
 */
using System;
using System.Collections;

namespace GarroVex
{
	public class FleetList : SortedList
	{
		public FleetList()
		{
		}

		/// <summary>
		/// Non-numeric text throws FormatException, and text outside the int range throws
		/// OverflowException.
		/// </summary>
		public Fleet findOrCreate(string fleetId)
		{
			return findOrCreate(Convert.ToInt32(fleetId));
		}

		public Fleet findOrCreate(long fleetId)
		{
			Fleet fleet;

			int keyIndex = IndexOfKey(fleetId);

			if(keyIndex == -1)
			{
				fleet = new Fleet();
				fleet.Id = fleetId;
				this.Add(fleetId, fleet);
			}
			else
			{
				fleet = (Fleet)GetByIndex(keyIndex);
			}

			return fleet;
		}

		public Fleet find(string fleetId)
		{
			return find(Convert.ToInt32(fleetId));
		}

		public Fleet find(long fleetId)
		{
			Fleet fleet;

			int keyIndex = IndexOfKey(fleetId);

			if(keyIndex == -1)
			{
				fleet = null;
			}
			else
			{
				fleet = (Fleet)GetByIndex(keyIndex);
			}

			return fleet;
		}
	}
}
