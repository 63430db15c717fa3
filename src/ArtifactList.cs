/*
 * Keeps known artifacts in a list sorted by numeric id and fills it from game reports, given
 * either as XML nodes or as a packed text string. Both parse methods go through findOrCreate on
 * the shared GameStore.Current.Artifacts list, so an id seen twice yields the same object. They
 * then detach that artifact from its previous world and fleet lists and attach it to the ones
 * passed in. find only looks up and never adds.
 */
using System;
using System.Collections;
using System.Xml;

namespace GarroVex
{
	/// <summary>
	/// Sorted list of Artifacts, indexed by Id.
	/// </summary>
	public class ArtifactList : SortedList
	{
		public ArtifactList()
			: base()
		{
		
		}



		/// <summary>
		/// Returns the artifact stored under artifactId, or adds a new one with only its Id set, so
		/// the result is never null.
		/// </summary>
		public Artifact findOrCreate(long artifactId)
		{
			Artifact artifact;
			int index = this.IndexOfKey(artifactId);
			if (index == -1)
			{
				artifact = new Artifact();
				artifact.Id = artifactId;
				this.Add(artifactId, artifact);
			} 
			else 
			{
				artifact = (Artifact) this.GetByIndex(index);
			}
			return artifact;
		}

		public Artifact find(string artifactId)
		{
			// Convert.ToInt32 throws on text that is not a whole number; the int result widens to
			// the long overload.
			return find(Convert.ToInt32(artifactId));
		}

		public Artifact find(long artifactId)
		{
			Artifact artifact;
			int index = this.IndexOfKey(artifactId);
			if (index == -1)
			{
				artifact = null;
			} 
			else 
			{
				artifact = (Artifact) this.GetByIndex(index);
			}
			return artifact;
		}



		public static void parse(XmlNode artifactsNode, World world, Fleet fleet)
		{
			for (int i = 0; i < artifactsNode.ChildNodes.Count; i++) 
			{
				XmlNode artifactNode = artifactsNode.ChildNodes.Item(i);
				Artifact artifact = null;
				for (int j = 0; j < artifactNode.ChildNodes.Count; j++) 
				{
					XmlNode artifactPropertyNode = artifactNode.ChildNodes.Item(j);
					switch (artifactPropertyNode.Name)
					{
						case "NUMBER":
							long newId = Convert.ToInt32(artifactPropertyNode.InnerText);
							artifact = GameStore.Current.Artifacts.findOrCreate(newId);
							// Detaching first keeps an artifact in one world and fleet at a time
							// and stops Add throwing on a duplicate key when it is reported at the
							// same world again; world must be non-null, fleet may be null.
							if (artifact.World != null) artifact.World.Artifacts.Remove(newId);
							if (artifact.Fleet != null) artifact.Fleet.Artifacts.Remove(newId);
							artifact.World = world;
							world.Artifacts.Add(newId, artifact);
							artifact.Fleet = fleet;
							if (fleet != null) fleet.Artifacts.Add(newId, artifact);
							break;
						// A NAME node must follow NUMBER within the same artifact node, since only
						// NUMBER sets artifact.
						case "NAME":
							artifact.Name = artifactPropertyNode.InnerText;
							break;
					}
				}
			}
		}

		public static void parse(String buffer, World world, Fleet fleet)
		{
			bool isStarWeb = (GameStore.Current.GameType == GameStore.GameTypes.StarWeb);
			// Entries are peeled off the end: for "A12:Crown A7:Orb" the first pass takes name
			// "Orb" and id 7, leaving "A12:Crown", and the second takes "Crown" and 12, leaving
			// "".
			while (buffer != "")
			{
				int offset = buffer.LastIndexOf(":");
				String name = buffer.Substring(offset + 1);
				buffer = buffer.Remove(offset, buffer.Length - offset);
				offset = buffer.LastIndexOf(isStarWeb ? "V" : "A");
				long newId = Convert.ToInt32(buffer.Substring(offset + 1));
				buffer = buffer.Remove(offset, buffer.Length - offset).Trim();
				Artifact artifact = GameStore.Current.Artifacts.findOrCreate(newId);
				if (artifact.World != null) artifact.World.Artifacts.Remove(newId);
				if (artifact.Fleet != null) artifact.Fleet.Artifacts.Remove(newId);
				artifact.Name = name;
				artifact.Id = newId;
				artifact.World = world;
				world.Artifacts.Add(newId, artifact);
				artifact.Fleet = fleet;
				if (fleet != null) fleet.Artifacts.Add(newId, artifact);
			}
		}

	}
}
