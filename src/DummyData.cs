using System;
using System.Text;
using System.Xml;

namespace GarroVex
{
	/// <summary>
	/// Keeps the world information added or edited by hand on the map. It is written as an XML
	/// turn sheet, DUMMYDATA.xml in the turn sheet folder, which GameStore reads back as turn 0
	/// for the player "DUMMY" on the next run of the game turn.
	/// </summary>
	public class DummyData
	{
		/// <summary>
		/// The file is written on every map save, also with no hand-made worlds, so information
		/// marked deleted is dropped from it. Each WORLD holds TURN before NUMBER and OWNER before
		/// CONNECTIONS, the order World.parse needs.
		/// </summary>
		public static void outputDummyData()
		{
			XmlTextWriter writer = new XmlTextWriter(Profile.Current.TurnSheetPath + "DUMMYDATA.xml", Encoding.UTF8);
			writer.Formatting = Formatting.Indented;
			writer.WriteStartDocument();
			writer.WriteStartElement("TURNSHEET");
			writer.WriteStartElement("WORLDS");
			for (int i = 0; i < GameStore.Current.Worlds.Count; i++)
			{
				World world = (World)GameStore.Current.Worlds.GetByIndex(i);
				if (!world.IsDummyData || world.DummyInfoDeleted)
					continue;
				writer.WriteStartElement("WORLD");
				writer.WriteElementString("TURN", world.lastUpdateTurn().ToString());
				writer.WriteElementString("NUMBER", world.Id.ToString());
				writer.WriteElementString("OWNER", world.owner().Name);
				// World.parse marks the world complete at the TURN value when this element is
				// present; its text is not read.
				if (world.TurnCompleted != 0)
					writer.WriteElementString("ISDUMMYCOMPLETE", "1");
				writer.WriteStartElement("CONNECTIONS");
				for (int j = 0; j < world.Connections.Count; j++)
				{
					Connection connection = (Connection)world.Connections.GetByIndex(j);
					writer.WriteElementString("WORLD", connection.World.Id.ToString());
				}
				writer.WriteEndElement();
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
			writer.WriteEndElement();
			writer.WriteEndDocument();
			writer.Close();
		}
	}
}
