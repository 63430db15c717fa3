/*
 * ArrayList subclass that adds nothing beyond a default constructor.
 */
using System.Collections;

namespace GarroVex
{
	public class FleetPathList : ArrayList
	{
		public FleetPathList()
		{
		}
	}
}
