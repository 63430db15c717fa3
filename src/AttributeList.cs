/*
 * Builds and updates a sorted, name-keyed collection of Attribute objects for one game item,
 * reading either an XML turn report or a plain-text report matched by regular expressions. Both
 * parse overloads go through findOrCreate, so each trimmed name maps to one Attribute that is
 * reused on later turns. Both also end with the same step: record the turn, and register any
 * attribute that has a value in the game-wide name list. In the default XML branch and the text
 * parser, values from an older turn are cleared first, and within one turn the first non-empty
 * value is kept. The nested AttributeKey and AttributeNameList provide a name list ordered by
 * attribute type, then name.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections;
using System.Text.RegularExpressions;

namespace GarroVex
{
	public class AttributeList : SortedList
	{
		public AttributeList()
		{
		}

		/// <summary>
		/// Trims the name before both lookup and storage, so " Armor" and "Armor" resolve to the
		/// same entry. A miss creates and stores a new Attribute of the given type; a hit returns
		/// the existing object and ignores attributeType.
		/// </summary>
		public Attribute findOrCreate(string name, Attribute.AttributeTypes attributeType)
		{
			name = name.Trim();
			Attribute attribute;

			int keyIndex = IndexOfKey(name);

			if(keyIndex == -1)
			{
				attribute = new Attribute(attributeType);
				attribute.Name = name;
				this.Add(name, attribute);
			}
			else
			{
				attribute = (Attribute)GetByIndex(keyIndex);
			}

			return attribute;
		}

		/// <summary>
		/// Dispatches on the element name. Known elements take Value and SubValue from specific
		/// child elements; any other element needs a displayname XML attribute and takes its Value
		/// from its own text. Some branches also create separate attributes from child elements.
		/// The local attribute holds the one that the addAttribute call after the switch finishes,
		/// or null to skip that call.
		/// </summary>
		public void parse(XmlNode node, int turn, Attribute.AttributeTypes attributeType, ModelItem parent)
		{
			Attribute attribute;

			switch(node.Name)
			{
				// The SM attribute takes its count from TIMES and its recovery from RECOVERY; a
				// JUST child of TRUE also stamps a separate Strip-Mined attribute for this turn.
				case "STRIPMINED":
					attribute = findOrCreate("SM", attributeType);
					for(int count = 0; count < node.ChildNodes.Count; count++)
					{
						XmlNode childNode = node.ChildNodes.Item(count);

						switch (childNode.Name)
						{
							case "JUST":
								if (childNode.InnerText == "TRUE")
								{
									Attribute newAttribute = findOrCreate("Strip-Mined", attributeType);
									addAttribute(newAttribute, attributeType, turn);
								}
								break;

							case "TIMES":
								attribute.Value = childNode.InnerText;
								break;

							case "RECOVERY":
								attribute.SubValue = childNode.InnerText;
								break;
						}
					}
					break;

				// BOMB itself is always stamped for the turn. The attribute finished after the
				// switch is the one named by the last TYPE child's displayname, or none if there
				// is no TYPE child.
				case "BOMB":
					addAttribute(findOrCreate("BOMB", attributeType), attributeType, turn);
					attribute = null;
					for(int count = 0; count < node.ChildNodes.Count; count++)
					{
						XmlNode childNode = node.ChildNodes.Item(count);

						switch (childNode.Name)
						{
							case "TYPE":
								attribute = findOrCreate(childNode.Attributes["displayname"].Value, attributeType);
								break;

						}
					}
					break;

				case "POPULATION":
					attribute = findOrCreate(node.Attributes["displayname"].Value, attributeType);
					for(int count = 0; count < node.ChildNodes.Count; count++)
					{
						XmlNode childNode = node.ChildNodes.Item(count);
						// A direct text child and a TOTAL child both set Value, so whichever comes
						// later in the element wins.
						if (childNode.NodeType == XmlNodeType.Text)
						{
							attribute.Value = childNode.Value;
						}
						else
						{
							switch (childNode.Name)
							{
								case "TOTAL":
									attribute.Value = childNode.InnerText;
									break;

								case "CONTROLLED":
									// parse the sub-value string
									for (int controlCount = 0; controlCount < childNode.ChildNodes.Count; controlCount++)
									{
										XmlNode controlNode = childNode.ChildNodes.Item(controlCount);
										switch (controlNode.Name)
										{
											// TOTAL replaces SubValue with the controlled count
											// plus an m suffix, so it must come before OWNER. For
											// TOTAL 40 and an OWNER other than the parent's owner,
											// SubValue ends up as 40m,<owner name>.
											case "TOTAL":
												attribute.SubValue = controlNode.InnerText + "m";
												break;

											// Every OWNER becomes the parent's ConvertOwner, but
											// its name is appended to SubValue only when it is a
											// different player from the parent's current owner.
											case "OWNER":
												Player parentPlayer = GameStore.Current.Players.findOrCreate(controlNode.InnerText);
                                                if (parentPlayer != parent.owner())
												{
													attribute.SubValue = attribute.SubValue + "," + controlNode.InnerText;
												}

												parent.ConvertOwner = parentPlayer;
												
												break;
										}
									}
									break;
							}
						}
					}

					break;

				// Both element names share one layout: TOTAL becomes Value and AVAILABLE becomes
				// SubValue.
				case "KWILLIC":
				case "RESOURCES":

					attribute = findOrCreate(node.Attributes["displayname"].Value, attributeType);

					// parse the child nodes
					for(int count = 0; count < node.ChildNodes.Count; count++)
					{
						XmlNode childNode = node.ChildNodes.Item(count);

						switch (childNode.Name)
						{
							case "TOTAL":
								attribute.Value = childNode.InnerText;
								break;

							case "AVAILABLE":
								attribute.SubValue = childNode.InnerText;
								break;
						}
					}
					break;

				// ENERGY gives the defense its own Value, and each TARGET child becomes a separate
				// attribute stamped for this turn.
				case "DEFENSE":
					attribute = findOrCreate(node.Attributes["displayname"].Value, attributeType);

					// parse the child nodes
					for(int count = 0; count < node.ChildNodes.Count; count++)
					{
						XmlNode childNode = node.ChildNodes.Item(count);

						switch (childNode.Name)
						{
							case "ENERGY":
								attribute.Value = childNode.InnerText;
								break;

							case "TARGET":
								// if the defense is intercepts then create an attribute called "Intercepts" instead of 
								// the invalid attribute name shielded against/aimed at
								if (childNode.InnerText == "Intercepts")
								{
									Attribute subAttribute = findOrCreate(childNode.InnerText, attributeType);
									addAttribute(subAttribute, attributeType, turn);
								}
								else
								{
									// Other targets are named by their displayname and carry the
									// target text as Value, so they enter the name list only when
									// that text is non-empty.
									Attribute subAttribute = findOrCreate(childNode.Attributes["displayname"].Value,attributeType);
									subAttribute.Value = childNode.InnerText;
									addAttribute(subAttribute, attributeType, turn);
								}
								break;
						}
					}
					break;
				case "SUBVERSION":
					// Only TARGET children are read here; each becomes an attribute named by its
					// displayname with the target text as Value, and the SUBVERSION attribute
					// itself gets no value from this branch.
					attribute = findOrCreate(node.Attributes["displayname"].Value, attributeType);

					// parse the child nodes
					for(int count = 0; count < node.ChildNodes.Count; count++)
					{
						XmlNode childNode = node.ChildNodes.Item(count);

						switch (childNode.Name)
						{
							case "TARGET":
								Attribute subAttribute = findOrCreate(childNode.Attributes["displayname"].Value, attributeType);
								subAttribute.Value = childNode.InnerText;
								addAttribute(subAttribute, attributeType, turn);
								break;

							default:
								break;
						}
					}
					break;
				default:
					try
					{
						// A missing displayname makes the indexer return null, so reading Value
						// throws; the catch then warns the user and drops this element.
						attribute = findOrCreate(node.Attributes["displayname"].Value, attributeType);
					}
					catch(Exception exception)
					{
						attribute = null;
						System.Windows.Forms.MessageBox.Show("Attribute with no displayname encountered: "+node.Name+"("+node.InnerText+"). \nProcessing will continue but this attribute may have information missing.", 
							"Unknown Attribute", 
							System.Windows.Forms.MessageBoxButtons.OK, 
							System.Windows.Forms.MessageBoxIcon.Warning);
					}

					if(attribute == null)
					{
						break;
					}

					attribute.CombinedAttribute = false;

					// get rid of any old attribute values if they are there.
					if(attribute.LastUpdateTurn < turn)
					{
						attribute.Value = "";
						attribute.SubValue = "";
						attribute.SubAttribute = null;
					}

					// Only direct text children count, and the last one wins. A Value already set
					// earlier in the same turn is kept.
					if (attribute.Value == "")
					{
						 for(int count = 0; count < node.ChildNodes.Count; count++)
						 {
							 XmlNode childNode = node.ChildNodes.Item(count);
							 if(childNode.NodeType == XmlNodeType.Text)
							 {
								 attribute.Value = childNode.Value;
							 }
						 }
					}

					break;
			}

			// Stamps and registers whatever attribute the chosen branch left here.
			if(attribute != null)
			{
				addAttribute(attribute, attributeType, turn);
			}
		}

		/// <summary>
		/// Registers the name in the game-wide list only when the attribute has a value, so
		/// valueless entries stay out of it. The turn is always recorded, and later parses compare
		/// against it to decide whether to clear old values.
		/// </summary>
		private void addAttribute(Attribute attribute, Attribute.AttributeTypes attributeType, int turn)
		{
			if(attribute.Value != "")
			{
				GameStore.Current.AttributeNames.findOrCreate(attribute.Name, attributeType);
			}

			attribute.LastUpdateTurn = turn;
		}

		/// <summary>
		/// Splits the buffer with AttributesParser, whose repeated attribute group yields one
		/// capture per attribute, then matches each capture for its name, value and subvalue
		/// groups. StarCon player relations go into the primary player's lists and vanilla ones
		/// into parent, which must then be a Player. Every other name becomes an Attribute in this
		/// list.
		/// </summary>
		public void parse(string buffer, int turn, Attribute.AttributeTypes attributeType, object parent)
		{
			Regex attributesReg;
			Match attributesMatch;
			
			attributesReg = GameStore.Current._swap.AttributesParser;
			attributesMatch = attributesReg.Match(buffer);

			Attribute attribute = null;
					
			for(int count = 0; count < attributesMatch.Groups["attribute"].Captures.Count; count++)
			{
				bool combinedAttribute = false;
				
				string attributeString = attributesMatch.Groups["attribute"].Captures[count].Value;
				
				Regex attributeReg; 
				Match attributeMatch;

				// In StarCon, a capture containing [ gets a closing ] appended before the
				// per-attribute match.
				if(GameStore.Current.GameType == GameStore.GameTypes.StarCon && attributeString.IndexOf("[") != -1)
				{
					attributeString = attributeString + "]";
				}
				
				if(GameStore.Current.GameType == GameStore.GameTypes.StarCon && attributeType == Attribute.AttributeTypes.Player)
				{
					attributeReg = GameStore.Current._swap.PlayerAttributeParser;
				}
				else
				{
					attributeReg = GameStore.Current._swap.AttributeParser;
				}
				attributeMatch = attributeReg.Match(attributeString);

				string name = attributeMatch.Groups["name"].Value;

				// A capture whose name group is blank is skipped without touching the list.
				if(name.Trim() == "")
				{
					continue;
				}

				string value = attributeMatch.Groups["value"].Value;
				
				// deal with starcon specific attributes
				if(GameStore.Current.GameType == GameStore.GameTypes.StarCon)
				{
					// we encountered another player so convert the player attribute
					// into a vanilla attribute and create a new player in game data to
					// match the attribute.
					if(name == "Encountered")
					{
						// get rid of <, and >
						value = value.Replace("<","").Replace(">","");
                        GameStore.Current.TurnSheetPrimaryPlayer.Encountered.Add(value, GameStore.Current.Players.findOrCreate(value));

					}
					else if(name.StartsWith("Ally"))
					{
						value = value.Replace("<","").Replace(">","");
                        GameStore.Current.TurnSheetPrimaryPlayer.Allies.Add(value, GameStore.Current.Players.findOrCreate(value));

						// A name such as Ally Loader starts with Ally and ends with Loader, so the
						// player goes into both Allies and Loaders.
						if(name.EndsWith("Loader")) 
						{
                            GameStore.Current.TurnSheetPrimaryPlayer.Loaders.Add(value, GameStore.Current.Players.findOrCreate(value));
						}
					}
					else if(name == "Vendetta")
					{
						value = value.Replace("<","").Replace(">","");
                        GameStore.Current.TurnSheetPrimaryPlayer.Vendetta.Add(value, GameStore.Current.Players.findOrCreate(value));
					}
					else if(name == "Loader")
					{
						value = value.Replace("<","").Replace(">","");
                        GameStore.Current.TurnSheetPrimaryPlayer.Loaders.Add(value, GameStore.Current.Players.findOrCreate(value));
					}
					else
					{
						// handle combined attributes
						if(name.StartsWith("AF"))
						{
							// For combined names the value is cut out of the name and the regex
							// value group is ignored; for example, AF12 becomes name AF with value
							// 12.
							value = name.Remove(0,2);
							name = "AF";
							combinedAttribute = true;
						}
						else if(name.StartsWith("Lost by"))
						{
							// "Lost by" is 7 characters, so "Lost by <X>" becomes value X after
							// trimming and stripping the angle brackets. "Captured from" removes
							// 13 characters the same way.
							value = name.Remove(0,7).Trim().Replace("<","").Replace(">","");
							name = "Lost by";
							combinedAttribute = true;
						}
						else if(name.StartsWith("Captured from"))
						{
							value = name.Remove(0,13).Trim().Replace("<","").Replace(">","");
							name = "Captured from";
							combinedAttribute = true;
						}

						attribute = findOrCreate(name, attributeType);

						attribute.CombinedAttribute = combinedAttribute;

						// get rid of any old attribute values if they are there.
						if(attribute.LastUpdateTurn < turn)
						{
							attribute.Value = "";
							attribute.SubValue = "";
							attribute.SubAttribute = null;
						}

						// Only the first value in a turn is kept. For example, an attribute last
						// stamped at turn 4 is cleared and filled on its first match at turn 5,
						// and a second match at turn 5 leaves it unchanged.
						if(attribute.Value == "")
						{
							attribute.Value = value;
						}

						// check if the attribute has a subattribute
						if(attribute.Value != "")
						{
							// If the value holds a nested list, Value keeps only the value group.
							// The subattribute group is parsed recursively into a fresh
							// AttributeList with the same turn, type and parent, replacing any
							// earlier nested list.
							Match subAttributeMatch = GameStore.Current._swap.SubAttributeParser.Match(attribute.Value);
							if(subAttributeMatch.Success)
							{
								attribute.Value = subAttributeMatch.Groups["value"].Value;
								attribute.SubAttribute = new AttributeList();
								string subAttributeString = subAttributeMatch.Groups["subattribute"].Value;
								attribute.SubAttribute.parse(subAttributeString, turn, attributeType, parent);
							}
						}

						// SubValue comes from the subvalue group only while it is still empty, the
						// same first-wins rule as Value.
						if(attribute.SubValue == "")
						{
							attribute.SubValue = attributeMatch.Groups["subvalue"].Value;
						}

						// This step and the turn stamp below repeat addAttribute inline.
						if(attribute.Value != "")
						{
							GameStore.Current.AttributeNames.findOrCreate(attribute.Name, attributeType);
						}

						attribute.LastUpdateTurn = turn;
					}
				}
				else // deal with vanilla swap specific attributes 
				{
					// skip the Met attribute from starcon that accidently slips through
					if(name == "Met")
					{
						value = value.Replace("[","").Replace("]","").Replace(")", "");
						continue;
					}
					else if(name.StartsWith("Ally"))
					{
						// Vanilla relation values are stripped of square brackets and closing
						// parentheses instead of angle brackets. parent is cast to Player, so a
						// non-Player parent throws here.
						value = value.Replace("[","").Replace("]","").Replace(")", "");

						Player player = (Player)parent;
						player.Allies.Add(value, GameStore.Current.Players.findOrCreate(value));

						if(name.EndsWith("Loader")) 
						{
							player.Loaders.Add(value, GameStore.Current.Players.findOrCreate(value));
						}
					}
					else if(name.StartsWith("Loader"))
					{
						value = value.Replace("[","").Replace("]","").Replace(")", "");

						Player player = (Player)parent;
						player.Loaders.Add(value, GameStore.Current.Players.findOrCreate(value));
					}
					else if(name.StartsWith("Score"))
					{
						// update the score for the player
						Player player = (Player)parent;
						// Score is stored on the player directly, and no Score attribute is
						// created.
						player.Score = value;
					}

					else
					{						
						// handle combined attributes
						if(name.StartsWith("AF"))
						{
							// Same combined-name handling as the StarCon branch.
							value = name.Remove(0,2);
							name = "AF";
							combinedAttribute = true;
						}
						else if(name.StartsWith("Lost by"))
						{
							value = name.Remove(0,7).Trim().Replace("<","").Replace(">","");
							name = "Lost by";
							combinedAttribute = true;
						}
						else	if(name.StartsWith("Captured from"))
						{
							value = name.Remove(0,13).Trim().Replace("<","").Replace(">","");
							name = "Captured from";
							combinedAttribute = true;
						}

						attribute = findOrCreate(name, attributeType);

						attribute.CombinedAttribute = combinedAttribute;

						// get rid of any old attribute values if they are there.
						if(attribute.LastUpdateTurn < turn)
						{
							attribute.Value = "";
							attribute.SubValue = "";
							attribute.SubAttribute = null;
						}

						if(attribute.Value == "")
						{
							attribute.Value = value;
						}

						// check if the attribute has a subattribute
						if(attribute.Value != "")
						{
							Match subAttributeMatch = GameStore.Current._swap.SubAttributeParser.Match(attribute.Value);
							if(subAttributeMatch.Success)
							{
								attribute.Value = subAttributeMatch.Groups["value"].Value;
								attribute.SubAttribute = new AttributeList();
								string subAttributeString = subAttributeMatch.Groups["subattribute"].Value;
								attribute.SubAttribute.parse(subAttributeString, turn, attributeType, parent);
							}
						}

						if(attribute.SubValue == "")
						{
							attribute.SubValue = attributeMatch.Groups["subvalue"].Value;
						}

						if(attribute.Value != "")
						{
							GameStore.Current.AttributeNames.findOrCreate(attribute.Name, attributeType);
						}

						attribute.LastUpdateTurn = turn;
					}
				} // end of vanilla swap specific attributes
			} // end foreach attribute loop
		}

		  /// <summary>
		  /// Composite key for the name list. Comparison goes by AttributeType enum order first,
		  /// then by Name, so one name under two types gives two entries.
		  /// </summary>
		  public class AttributeKey : IComparable
			{
				public string Name;
				public Attribute.AttributeTypes AttributeType;

				public AttributeKey(string name,Attribute.AttributeTypes attributeType)
				{
					Name = name;
					AttributeType = attributeType;
				}

				public int CompareTo(object obj)
				{

					// Comparing with anything other than an AttributeKey throws
					// InvalidCastException at this cast.
					AttributeKey attributeKey = (AttributeKey)obj;

					// order by type first so that on the attributes tab, planet/military/
					// demographic/experience attributes are separated (because they have 
					// different tabs
					if(AttributeType == attributeKey.AttributeType)
					{
						return Name.CompareTo(attributeKey.Name);
					}
					else
					{
						return AttributeType.CompareTo(attributeKey.AttributeType);
					}
				}
			}

		public class AttributeNameList : SortedList
		{
			public AttributeNameList()
			{
			}

			/// <summary>
			/// Trims the name and looks it up under a key of name and type, storing a new string
			/// copy of the trimmed name on a miss. On a hit the stored string is returned, so
			/// callers share one instance per key.
			/// </summary>
			public string findOrCreate(string name, Attribute.AttributeTypes attributeType)
			{
				name = name.Trim();
				string attributeName;
				AttributeKey attributeKey = new AttributeKey(name, attributeType);

				int keyIndex = IndexOfKey(attributeKey);

				if(keyIndex == -1)
				{
					attributeName = new string(name.ToCharArray());
					this.Add(attributeKey, attributeName);
				}
				else
				{
					attributeName = (string)GetByIndex(keyIndex);
				}

				return attributeName;
			}
		}
	}
}
