namespace GarroVex
{
	/// <summary>
	/// Base of every game item the store holds (World, Fleet, Artifact, Player): its id, its
	/// attributes, its owner, the turn its information comes from, and whether a filter hides it.
	/// </summary>
	public class ModelItem
	{
		public long Id;
		public AttributeList Attributes;
		public Player ConvertOwner = null;
		/// <summary>
		/// Set by the filters; true hides the item in the lists and on the map.
		/// </summary>
		public bool IsFiltered = false;

		private Player _owner = null;
		private int _lastUpdateTurn = 0;

		public ModelItem()
		{
		}

		public virtual Player owner()
		{
			return _owner;
		}

		public void setOwner(Player owner)
		{
			_owner = owner;
		}

		/// <summary>
		/// The turn of the newest information about this item; 0 when it was never reported.
		/// </summary>
		public virtual int lastUpdateTurn()
		{
			return _lastUpdateTurn;
		}

		public void setLastUpdateTurn(int turn)
		{
			_lastUpdateTurn = turn;
		}

		/// <summary>
		/// True when the item's information is from the store's current turn.
		/// </summary>
		public bool isCurrent()
		{
			return lastUpdateTurn() == GameStore.Current.CurrentTurn;
		}
	}
}
