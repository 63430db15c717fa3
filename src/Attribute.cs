namespace GarroVex
{
	/// <summary>
	/// One attribute of a world, fleet, artifact or player as a turn sheet gives it: a name, a
	/// value with an optional subvalue, optional sub-attributes, and the turn it was seen.
	/// </summary>
	public class Attribute
	{
		/// <summary>
		/// The order matters: AttributeKey sorts attribute names by type first.
		/// </summary>
		public enum AttributeTypes { World, Player, Fleet, Artifact };

		public AttributeTypes AttributeType;
		public string Name = "";
		public string Value = "";
		public string SubValue = "";
		public AttributeList SubAttribute = null;
		public int LastUpdateTurn = 0;
		/// <summary>
		/// True for an attribute whose value was split off its name (AF12, Lost by, Captured from).
		/// </summary>
		public bool CombinedAttribute = false;

		public Attribute(AttributeTypes attributeType)
		{
			AttributeType = attributeType;
		}

		/// <summary>
		/// Writes the attribute back in the sheet's own notation: Name[Value/SubValue] for StarCon,
		/// Name=Value/SubValue for StarWeb, with sub-attributes in brackets after the value, e.g.
		/// "I-Ships=5(AF12)". A combined attribute joins its value to its name again.
		/// </summary>
		public string format()
		{
			if (CombinedAttribute)
			{
				return Name + (Name == "AF" ? "" : " ") + Value;
			}
			bool isStarWeb = (GameStore.Current.GameType == GameStore.GameTypes.StarWeb);
			string value = Value;
			if (SubAttribute != null && SubAttribute.Count > 0)
			{
				value += "(";
				for (int i = 0; i < SubAttribute.Count; i++)
				{
					value += ((Attribute)SubAttribute.GetByIndex(i)).format();
					if ((i + 1) != SubAttribute.Count)
					{
						value += ",";
					}
				}
				value += ")";
			}
			if (SubValue != "")
			{
				value += "/" + SubValue;
			}
			if (value == "")
			{
				return Name;
			}
			return isStarWeb ? Name + "=" + value : Name + "[" + value + "]";
		}
	}
}
