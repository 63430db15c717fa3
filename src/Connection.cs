namespace GarroVex
{
	/// <summary>
	/// Summary description for Connection.
	/// </summary>

	public class Connection
	{
		public World World;
		public bool IsRingZeroPath;

		/// <summary>
		/// IsRingZeroPath starts false; callers set it after construction.
		/// </summary>
		public Connection(World world)
		{
			this.World=world;
		}
	}
}
