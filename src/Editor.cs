/*
 * Runs the order-drafting screen. A player's order file is loaded, edited, saved and submitted in
 * one rich text box, and a second read-only box holds the cleaned orders that are actually sent. A
 * third box shows the previous turn's orders. The template generator walks the game's worlds,
 * fleets and artifacts and writes "[player] order" lines with '*' comments; generateFinalOrders
 * strips those comments and keeps only the primary players' lines. The loaded and dirty flags
 * decide which commands are allowed, and line highlighting records the '*' offset that inComment
 * reads.
 */
using System;
using System.Xml;
using System.IO ;
using System.Drawing;
using System.Windows.Forms;

namespace GarroVex
{
	public class Editor
	{
		RichTextBox _editor ;
		RichTextBox _final ;
		RichTextBox _previousOrders ;

		private ListView _errorListView ;
		bool _loaded = false;
		bool _previousLoaded = false;
		bool _dirty = false;
		/// <summary>
		/// Offset of the first '*' within the range last passed to the three-argument
		/// highlightLine. It is -1 when that range has no '*', and the one- and two-argument
		/// highlightLine reset it to -1 first.
		/// </summary>
		int _commentStart = -1;

		//---------------------------------------------------------------------------------
		// We have to custom-color any comments the user may add to the order file.
		//---------------------------------------------------------------------------------
		public bool inComment(int currentPosition)
		{
			int currPos = _editor.SelectionStart;
			// Recomputes _commentStart for the line at currentPosition before it is compared
			// below.
			highlightLine(_editor, currentPosition);
			int startPos = currPos;
			startPos = _editor.Text.LastIndexOf("\n",((startPos>0)?(startPos-1):0));
			if(startPos == -1)
			{
				startPos = 0;
			}

			// Both line starts are the index of the preceding '\n' (or 0), so the offsets share a
			// base. In "ab\nx *c" at position 6 the start is 2, '*' sits at offset 3 of "\nx *c",
			// and 6-2=4 > 3 gives true.
			if(_commentStart != -1 && (currentPosition - startPos) > _commentStart)
			{
				return true ;
			}
			return false ;
		}

		public Editor(RichTextBox richText,RichTextBox finalText,RichTextBox previousOrders,ListView errorListView)
		{
			_editor = richText ;
			_final = finalText ;
			_previousOrders = previousOrders;
			_errorListView = errorListView ;
            // The final box only displays generated output, so it is locked and greyed.
            _final.ReadOnly = true;
            _final.BackColor = Color.LightGray;
		}

		public bool Loaded
		{
			get { return _loaded ; }
			set
			{
				_loaded = value ;
				// Marking the draft as not loaded also wipes its text, so nothing is left unsaved.
				if(!_loaded)
				{
					_editor.Clear() ;
					_dirty = false ;
				}
			}
		}

		public bool PreviousLoaded
		{
			get { return _previousLoaded ; }
			set
			{
				_previousLoaded = value ;
				
				if(!_previousLoaded)
				{
					_previousOrders.Clear() ;
					
				}
			}
		}

		public bool IsDirty
		{
			get
			{
				return _dirty ;
			}
			set
			{
				setDirty(value) ;
			}
		}

		public string OrderFileName
		{
			set
			{
				// FileInfo splits the chosen path into its directory and file name, and both go
				// into the profile. The previous-orders file is then looked up in the same
				// directory.
				FileInfo fi = new FileInfo(value) ;
				Profile.Current.OrderFilePath = fi.DirectoryName ;
				Profile.Current.OrderFileName = fi.Name ;
			}
			// Plain concatenation, so OrderFilePath must end in a separator for this to form a
			// full path; Profile's OrderFilePath setter adds the one the directory name lacks.
			get{return Profile.Current.OrderFilePath + Profile.Current.OrderFileName ;}
		}

		public string PreviousOrderFileName
		{
			get{return Profile.Current.OrderFilePath + Profile.Current.PreviousOrderFileName ;}
		}


		private void setDirty(bool flag)
		{
			// Changes are ignored while no draft is loaded. The form refreshes its controls only
			// when the value actually changes.
			if(Loaded && IsDirty != flag)
			{
				_dirty = flag ;
				GarroVex.Form.updateControls() ;
			}
		}

		public bool IsSaveValid
		{
			get
			{
				// Saving is offered only for a loaded draft with unsaved edits.
				return Loaded & IsDirty ;
			}
		}

		public bool IsSaveAsValid
		{
			get
			{
				return Loaded;
			}
		}

		public bool IsOpenValid
		{
			get
			{
				// Opening and creating orders need only valid game data, not a loaded draft.
				return GameStore.GameStoreValid;
			}
		}

		public bool IsNewOrdersValid
		{
			get
			{
				return GameStore.GameStoreValid ;
			}
		}

		public void open()
		{
			// Set up our text area attributes
			_editor.AcceptsTab = true;
			
			// Check that an order file exists
			FileInfo fi = new FileInfo(OrderFileName) ;
			// A missing file is not treated as an error: the user is offered a template or an
			// empty draft instead.
			if(fi.Exists)
			{
				try
				{
					_editor.LoadFile(OrderFileName,RichTextBoxStreamType.PlainText);
				}
				catch(Exception)
				{
					MessageBox.Show("Unable to open order file.","Editor",MessageBoxButtons.OK,MessageBoxIcon.Hand) ;
					// Setting Loaded to false also clears the editor, so no partly loaded text
					// stays behind.
					Loaded = false ;
					return ;
				}

				highlightLines(_editor) ;
				// Loaded has to be set before setDirty, because setDirty ignores changes while
				// nothing is loaded.
				Loaded = true ;
				setDirty(true) ;
			}
			else
			{
				DialogResult result = MessageBox.Show("No order file found.  Would you like to generate an order template?","Editor",MessageBoxButtons.YesNoCancel,MessageBoxIcon.Question) ;
				// Cancel changes nothing. Yes builds a template, and No starts an empty draft,
				// which in StarWeb gets a BEGIN/END skeleton.
				if(result != DialogResult.Cancel)
				{
					Loaded = true ;
					setDirty(true) ;
					if(result == DialogResult.Yes)
					{
						generateTurnTemplate() ;
					}
					else
					{
						if(GameStore.Current.GameType == GameStore.GameTypes.StarWeb)
						{
							_editor.AppendText("BEGIN\nEND") ;
						}
					}
				}
			}
		}

		public void openPreviousOrders()
		{
			// Set up our text area attributes
			_previousOrders.AcceptsTab = true;
			// Previous orders are for reference only, so the box cannot be edited.
			_previousOrders.ReadOnly = true ;

			// Check that an order file exists
			FileInfo fi = new FileInfo(PreviousOrderFileName) ;
			// When no previous file exists, nothing changes and PreviousLoaded keeps its old
			// value.
			if(fi.Exists)
			{
				try
				{
					_previousOrders.LoadFile(PreviousOrderFileName,RichTextBoxStreamType.PlainText);
				}
				catch(Exception)
				{
					MessageBox.Show("Unable to open previous order file.","Editor",MessageBoxButtons.OK,MessageBoxIcon.Hand) ;
					PreviousLoaded = false ;
					return ;
				}
				highlightLines(_previousOrders) ;
				PreviousLoaded = true ;
			}
		}

		public void openDialog()
		{
			// checkForSave lets the user save or discard pending edits first; answering Cancel
			// there aborts the open.
			if(checkForSave())
			{
				OpenFileDialog dlg = new OpenFileDialog() ;
				dlg.DefaultExt = ".txt" ;
				dlg.InitialDirectory = Profile.Current.OrderFilePath ;
				string outName = GameStore.Current.PrimaryPlayer.Name +"_TURNOUT_"+GameStore.Current.CurrentTurn.ToString() ;
				string orderName = GameStore.Current.PrimaryPlayer.Name +"_ORDERFILENAME_"+GameStore.Current.CurrentTurn.ToString();

				dlg.FileName = OrderFileName;
				dlg.Filter =  "Order files (*.txt)|*.txt|All files (*.*)|*.*" ;
				dlg.FilterIndex = 0 ;
				// A name that does not exist yet is accepted, so open() can then offer to generate
				// a template for it.
				dlg.CheckFileExists = false ;
		
				// Show our open dialog
				DialogResult result = dlg.ShowDialog() ;
				if(result == DialogResult.OK)
				{
					// The name is stored first so that open() and later saves both use the chosen
					// file.
					OrderFileName = dlg.FileName ;
					open();
				}
				dlg.Dispose() ;
			}
		}

		private bool checkForSave()
		{
			if(IsDirty)
			{
				DialogResult result = MessageBox.Show("Would you like to save your unsaved changes?","Usaved Changes",MessageBoxButtons.YesNoCancel,MessageBoxIcon.Question) ;
				if(result == DialogResult.Cancel)
				{
					return false ;
				}
				else if(result == DialogResult.Yes)
				{
					// Yes saves to the current order file and aborts the caller's action if the
					// save fails. No simply continues.
					if(!saveOrderFileMenuItem_Click(OrderFileName))
					{
						return false ;
					}
				}
			}
			return true ;
		}


		public void draftRichTextBox_TextChanged()
		{
			// Each edit marks the draft dirty and re-colours only the line that holds the caret.
			setDirty(true) ;
			highlightLine(_editor) ;
		}

		public void newOrderFileMenuItem_Click()
		{
			if(checkForSave())
			{
				// The old text is dropped before the question, so answering Cancel still leaves
				// the editor empty.
				_editor.Clear() ;
				DialogResult result = MessageBox.Show("Would you like to generate an order template?","Editor",MessageBoxButtons.YesNoCancel,MessageBoxIcon.Question) ;
				if(result != DialogResult.Cancel)
				{
					Loaded = true ;
					setDirty(true) ;
					if(result == DialogResult.Yes)
					{
						generateTurnTemplate() ;
					}
					else
					{
						if(GameStore.Current.GameType == GameStore.GameTypes.StarWeb)
						{
							_editor.AppendText("BEGIN\nEND") ;
						}
					}
				}
			}
		}

		public bool submitOrderFileMenuItem_Click()
		{
			string result = "" ;
			com.ixmezo.starcon proxy = new com.ixmezo.starcon() ;
			try
			{
                // Sends the final box's text, as built by generateFinalOrders, along with the
                // profile's credentials and the game's short name. If the call throws, the message
                // is shown and result stays empty.
                result = proxy.PostOrders(Profile.Current.UserId, Profile.Current.SecurityCode, GameStore.Current.GameNameShort, _final.Text);
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message) ;
			}
			if(result != "")
			{
				_errorListView.Clear() ;
				XmlDocument xmlDoc = new XmlDocument() ;
				// With no resolver, external references in the reply are not fetched.
				xmlDoc.XmlResolver = null ;
                StringReader sr = new StringReader(result);
                xmlDoc.Load(sr);
                sr.Close();

				// The reply root holds ERROR elements, which are listed when they have text. It
				// also holds ORDERS elements, and each child of those pairs the order (first
				// child) with an optional ERROR (last child).
				for(int n = 0 ; n < xmlDoc.DocumentElement.ChildNodes.Count ; n++)
				{
					XmlNode node = xmlDoc.DocumentElement.ChildNodes[n] ;
					switch(node.Name)
					{
						case "ERROR":
							if(node.InnerText.Length > 0)
							{
								_errorListView.Items.Add(node.Name + ": " + node.InnerText) ;
							}
							break ;
						case "ORDERS":
							for(int i = 0 ; i < node.ChildNodes.Count ; i++)
							{
								XmlNode orderNode = node.ChildNodes[i] ;
								XmlNode order = orderNode.FirstChild ;
					
								XmlNode orderError = orderNode.LastChild ;
					
								if(orderError.Name == "ERROR")
								{
									string errorMessage = "" ;
									// Two short codes are expanded and any other text is shown as
									// it stands. For example, order F12W3 with code NY is listed
									// as "ERROR: F12W3 Not Yours".
									switch(orderError.InnerText)
									{
										case "?" : 
											errorMessage = "Unrecognized Order?" ;
											break ;
										case "NY" :
											errorMessage = "Not Yours" ;
											break ;
										default :
											errorMessage = orderError.InnerText ;
											break ;
									}
									_errorListView.Items.Add(orderError.Name + ": " + order.InnerText + " " + errorMessage) ;
								}
							}
							break ;
					}
				}
				// An empty list after parsing means the server flagged nothing.
				if(_errorListView.Items.Count == 0)
				{
					_errorListView.Items.Add("Orders submitted, no errors detected") ;
				}
				GarroVex.Form.turnToDraftPage() ;
				// Returns false once a reply has been processed, and true when the reply was
				// empty, which includes a failed call.
				return false;
			}
			return true ;
		}

		public bool saveOrderFileMenuItem_Click(string filename)
		{
			// Save our file
			try
			{
				// The file is saved as plain text, so colours are not stored; highlightLines
				// rebuilds them on the next open.
				_editor.SaveFile(filename,RichTextBoxStreamType.PlainText);
				setDirty(false) ;
				return true ;
			}
			catch(Exception ex)
			{
				// On failure the draft stays dirty and false is returned, so checkForSave can
				// abort.
				MessageBox.Show("Error saving file: " + ex.Message ,"Editor",MessageBoxButtons.OK,MessageBoxIcon.Hand) ;
				return false ;
			}

		}

		public bool saveOrderFileAsMenuItem_Click()
		{
			SaveFileDialog dlg = new SaveFileDialog() ;
			dlg.DefaultExt = ".txt" ;
			string initPath = Profile.Current.OrderFilePath ;
			// The suggested name joins the primary player's name, "_TURNOUT_" and the turn number,
			// so turn 12 ends in "_TURNOUT_12".
			string initName = GameStore.Current.PrimaryPlayer.Name + "_TURNOUT_" + GameStore.Current.CurrentTurn.ToString() ;
			dlg.InitialDirectory = initPath ;
			dlg.FileName = initName ;
			dlg.Filter =  "Order files (*.txt)|*.txt|All files (*.*)|*.*" ;
			dlg.FilterIndex = 0 ;
			dlg.OverwritePrompt = true ;
		
			// Show our save dialog
			DialogResult result = dlg.ShowDialog() ;
			if(result == DialogResult.OK)
			{
				// The new name is stored before saving so that later plain saves go to the same
				// file.
				OrderFileName = dlg.FileName ;
				saveOrderFileMenuItem_Click(OrderFileName) ;
				return true ;
			}
			return false;
		}

		public void newTurn(bool headerOnly)
		{
			bool starweb = GameStore.Current.GameType == GameStore.GameTypes.StarWeb ;
			_editor.Clear() ;
			// Only StarWeb gets a header. Turn 1 adds the ending-score line, then ORDERS follows,
			// and unless headerOnly is set, a lone '*' line and END are added. Other games start
			// empty.
			if(starweb)
			{
				if(GameStore.Current.CurrentTurn == 1)
				{
					_editor.AppendText("Ending Score = <put your ending score vote here>\n\n") ;
				}
				_editor.AppendText("ORDERS\n") ;
				if(!headerOnly)
				{
					_editor.AppendText("*\n") ;
					_editor.AppendText("END\n") ;
				}
			}
		}

		private bool generateWorldHeader(World world,bool first)
		{
			if(first)
			{
				// Only the first call for a world writes the "** " header, either short (W5) or
				// from world.format when long headers are on. Returning false lets callers write
				// first = generateWorldHeader(...), so later calls for that world add nothing.
				_editor.AppendText("\n** " + (Profile.Current.LongWorldHeaders ? world.format(false) : "W" + world.Id.ToString())) ;
				_editor.AppendText(" \n") ;
			}
			return false ;
		}

		private void generateOrder(string order,string annotation)
		{
			_editor.AppendText(order) ;
			if(Profile.Current.AnnotateOrders)
			{
				// The annotation follows a tab and '*', so it colours as a comment and
				// generateFinalOrders cuts it off.
				_editor.AppendText("\t*"+annotation) ;
			}
			_editor.AppendText(" \n") ;
		}

		public void generateTurnTemplate()
		{
			bool starweb = GameStore.Current.GameType == GameStore.GameTypes.StarWeb ;
			
			if(_editor.Text.Length > 0)
			{
				// Existing text is replaced only if the user answers Yes.
				DialogResult result = MessageBox.Show("The generated order template will replace the current order data.  Proceed?","Editor",MessageBoxButtons.YesNoCancel,MessageBoxIcon.Question) ;
				if(result != DialogResult.Yes)
				{
					return ;
				}
			}
			// newTurn(true) writes just the StarWeb header; the closing END is appended at the end
			// of this method.
			newTurn(true) ;
			// The prefix letters differ per game: fleets use F or S, artifacts V or A, and the
			// build verb B or T.
			string STRF = (starweb ?  "F": "S") ;
			string ARTV = (starweb ?  "V": "A") ;
			string TON = (starweb ? "B" : "T") ;
			// Generate all of our material build orders first
			
			Profile.GenerationOrders gen = Profile.Current.GenerationOrder ;
			bool GenArtifacts = Profile.Current.GenerateArtOrders ; 
			bool GenPlunder = Profile.Current.GeneratePlunderOrders ; 
			bool Show = Profile.Current.ShowAllFleets ;
			
			// First generate our build orders
			if(gen == Profile.GenerationOrders.ExecutionOrder)
			{
				// In execution order, all build orders come first as one section. For example, a
				// primary world W5 with 10 usable resources gives "[owner] W5B10" in StarWeb and
				// "[owner] W5T10" otherwise.
				_editor.AppendText("\n") ;
				_editor.AppendText("** Build Orders\n") ;
				for(int i = 0 ; i < GameStore.Current.Worlds.Count ; i++)
				{
					World world = (World)GameStore.Current.Worlds.GetByIndex(i) ;
					if(world.owner() != null && GameStore.Current.PrimaryPlayers.ContainsKey(world.owner().Name) && world.UsableResources > 0)
					{
						_editor.AppendText("["+world.owner().Name+"] W"+world.Id.ToString()+TON+world.UsableResources.ToString()+"\n");
					}				
				}
			}

			// By-Fleet unloading orders
			if(gen ==  Profile.GenerationOrders.ExecutionOrder)
			{
				// Unload orders follow as a second section. Cargo becomes F12U<n>. Dunamium and
				// Bulk become F12D<n>D and F12D<n>B, but only when the Technology of the fleet's
				// world reaches the profile threshold.
				_editor.AppendText("\n") ;
				_editor.AppendText(starweb ? "** Unload Orders\n" : "** Drop Orders\n"); 
				for(int i = 0 ; i < GameStore.Current.Fleets.Count ; i++)
				{
					Fleet fleet = (Fleet)GameStore.Current.Fleets.GetByIndex(i) ;
					if(fleet.owner() != null && GameStore.Current.PrimaryPlayers.Contains(fleet.owner().Name))
					{
						Attribute cargo = (Attribute)fleet.Attributes["Cargo"] ;
						if(cargo != null && Convert.ToInt32(cargo.Value) > 0)
						{
							_editor.AppendText("["+fleet.owner().Name+"] "+STRF+fleet.Id.ToString()+"U"+cargo.Value+"\n") ;
						}
						Attribute dura = (Attribute)fleet.Attributes["Dunamium"];
						Attribute bulk = (Attribute)fleet.Attributes["Bulk"];

						Attribute tech = (Attribute)fleet.World.Attributes["Technology"];
						if(tech != null && Convert.ToInt32(tech.Value) >= Profile.Current.UnloadOrderThreshold)
						{
							if(dura != null && Convert.ToInt32(dura.Value) > 0)
							{
								_editor.AppendText("["+fleet.owner().Name+"] "+STRF+fleet.Id.ToString()+"D"+dura.Value+"D\n") ;
							}
							if(bulk != null && Convert.ToInt32(bulk.Value) > 0)
							{
								_editor.AppendText("["+fleet.owner().Name+"] "+STRF+fleet.Id.ToString()+"D"+bulk.Value+"B\n") ;
							}
						}						
					}				
				}
			}

			// World By World Orders

			for(int i = 0 ; i < GameStore.Current.Worlds.Count ; i++)
			{
				// first is reset for each world, so each world gets at most one header, written
				// only when one of its lines follows.
				bool first = true ;
				World world =  (World)GameStore.Current.Worlds.GetByIndex(i) ;
				
				// By-World material transport
				if(gen == Profile.GenerationOrders.WorldOrder)
				{
					// In world order, each world's build order goes under that world's own header
					// instead.
					if(world.owner() != null && GameStore.Current.PrimaryPlayers.Contains(world.owner().Name) && world.UsableResources > 0)
					{
						first = generateWorldHeader(world,first) ;
						_editor.AppendText("["+world.owner().Name+"] W"+world.Id.ToString()+TON+world.UsableResources.ToString()+"\n");
					}
				}

				// Artifact Loading
				if(GenArtifacts && world.owner() != null && GameStore.Current.PrimaryPlayers.Contains(world.owner().Name))
				{
					// In StarWeb, world artifacts get load orders only when some fleet is at the
					// world; other games always get them. Only artifacts not aboard a fleet are
					// listed, for example A7S or V7F.
					if(world.Fleets.Count > 0 || !starweb)
					{
						for(int n = 0 ; n < world.Artifacts.Count ; n++)
						{
							Artifact artifact = (Artifact)world.Artifacts.GetByIndex(n) ;
							if(artifact.Fleet == null)
							{
								first = generateWorldHeader(world,first) ;
								generateOrder("["+world.owner().Name+"] "+ARTV+artifact.Id.ToString()+STRF,artifact.Name);
							}
						}
					}
				}

				// Plunder order
				if(GenPlunder && world.owner() != null && GameStore.Current.PrimaryPlayers.Contains(world.owner().Name))
				{
					// Plunder orders are generated only for worlds that have a Plunder attribute
					// and are owned by a player whose Type is "Pirate".
					if(world.Attributes["Plunder"] != null && world.owner().Type == "Pirate")
					{
						first = generateWorldHeader(world,first) ;
						generateOrder("["+world.owner().Name+"] *W"+world.Id.ToString()+"X"," * Plunder") ;
					}
				}

				// Fleet Orders
				for(int n = 0 ; n < world.Fleets.Count ; n++)
				{
					Fleet fleet = (Fleet)world.Fleets.GetByIndex(n) ;
					bool orbiting = false ;
					// Primary players' fleets always qualify. Foreign fleets qualify only when
					// ShowAllFleets is on and the world's data is current.
					if(fleet.owner() != null && (GameStore.Current.PrimaryPlayers.Contains(fleet.owner().Name) || (Show && world.isCurrent())))
					{
						if(!GameStore.Current.PrimaryPlayers.Contains(fleet.owner().Name))
						{
							// A foreign fleet is orbiting when a primary player's fleet shares its world.
							for(int j = 0 ; j < world.Fleets.Count ; j++)
							{
								Fleet other = (Fleet)world.Fleets.GetByIndex(j) ;
								orbiting |= other.owner() != null && GameStore.Current.PrimaryPlayers.Contains(other.owner().Name) ;
							}
						}

						// The header is written for primary fleets, and for foreign fleets only
						// when they are orbiting or the world is owned by a primary player.
						if(GameStore.Current.PrimaryPlayers.Contains(fleet.owner().Name) || orbiting || (world.owner() != null && GameStore.Current.PrimaryPlayers.Contains(world.owner().Name)))
						{
							first = generateWorldHeader(world,first) ;
						}

						// Not a one of our Fleets
						if(fleet.owner() != null && !GameStore.Current.PrimaryPlayers.Contains(fleet.owner().Name))
						{
							// A foreign fleet is written as a "** " comment line, never as an
							// order.
							if(orbiting || (world.owner() != null && GameStore.Current.PrimaryPlayers.Contains(world.owner().Name)))
							{
								_editor.AppendText("** " + fleet.format() + "\n") ;
							}
						}
						else
						{
							// Check for Fleet Unload Orders
							if(gen == Profile.GenerationOrders.WorldOrder)
							{
								Attribute cargo = (Attribute)fleet.Attributes["Cargo"] ;
								Attribute indu = (Attribute)fleet.Attributes["Industry"];
								// In world order, a cargo unload also needs the fleet's Industry
								// to be above zero, unlike in the execution-order section.
								if(cargo != null && Convert.ToInt32(cargo.Value) > 0 && indu != null && Convert.ToInt32(indu.Value) > 0)
								{
									_editor.AppendText("["+fleet.owner().Name+"] "+STRF+fleet.Id.ToString()+"U"+cargo.Value+"\n") ;
								}

								Attribute dura = (Attribute)fleet.Attributes["Dunamium"];
								Attribute bulk = (Attribute)fleet.Attributes["Bulk"];
								Attribute tech = (Attribute)world.Attributes["Technology"];
								if(dura != null && Convert.ToInt32(dura.Value) > 0 && tech != null && Convert.ToInt32(tech.Value) >= Profile.Current.UnloadOrderThreshold)
								{
									_editor.AppendText("["+fleet.owner().Name+"] "+STRF+fleet.Id.ToString()+"D"+dura.Value+"D\n") ;
								}
								if(bulk != null && Convert.ToInt32(bulk.Value) > 0 && tech != null && Convert.ToInt32(tech.Value) >= Profile.Current.UnloadOrderThreshold)
								{
									_editor.AppendText("["+fleet.owner().Name+"] "+STRF+fleet.Id.ToString()+"D"+bulk.Value+"B\n") ;
								}
							}
							// Every primary fleet gets a bare order line such as "[owner] F12",
							// annotated with its description, for the player to complete.
							generateOrder("["+fleet.owner().Name+"] "+STRF+fleet.Id.ToString(),fleet.format()) ;
							
							// Fleet Artifact Loading
							if(GenArtifacts)
							{
								// Each artifact carried by the fleet gets a line such as "[owner]
								// V7", using the carrying fleet's owner.
								for(int m = 0 ; m < fleet.Artifacts.Count ; m++)
								{
									Artifact artifact = (Artifact)fleet.Artifacts.GetByIndex(m) ;
									if(artifact.Fleet != null)
									{
										generateOrder("["+artifact.Fleet.owner().Name+"] "+ARTV+artifact.Id.ToString(),artifact.Name);
									}
								}
							}
							// Normal Boarding actions aren't really required, as they
							// can all be done with BX orders (StarWeb)
						}
					}
				}
			}
			if(starweb)
			{
				_editor.AppendText("\nEND\n") ;
			}
			// Moves the caret back to the start of the generated text.
			_editor.Select(0,0) ;
		}
		//---------------------------------------------------------------------------------
		// Initial syntax highlight of every line
		//---------------------------------------------------------------------------------
		public void highlightLines(RichTextBox editor)
		{
			// The selection is saved here and restored at the end, because colouring works by
			// moving the selection.
			int pos = editor.SelectionStart ;
			int len = editor.SelectionLength ;

			int line = 0 ;
			int linePos = 0 ;
			while(line < editor.Lines.Length)
			{
				editor.SelectionStart = linePos ;

				int pos1 = linePos ;
				int pos2 = linePos + editor.Lines[line].Length ;

				highlightLine(editor,pos1,pos2) ;

				// Line starts are found by adding one for each '\n' separator, so lines "ab" and
				// "c" cover 0-2 and 3-4.
				linePos = pos2 + 1 ;
				line++ ;
			}

			if(pos >= 0)
			{
				editor.Select(pos,len) ;
			}
		}
		//---------------------------------------------------------------------------------
		// Dynamic syntax highlight of the line at the caret
		//---------------------------------------------------------------------------------
		public void highlightLine(RichTextBox editor)
		{
			_commentStart = -1 ;

			int pos = editor.SelectionStart ;
			int len = editor.SelectionLength ;

			// Determine what line we are on
			int pos1 = pos ;
			// The line start is the preceding '\n' itself (or 0), so the range passed on includes
			// that newline. The end is the next '\n'.
			pos1 = editor.Text.LastIndexOf("\n",((pos1>0)?(pos1-1):0));
			if(pos1 == -1)
			{
				pos1 = 0;
			}
			int pos2 = pos ;
			pos2 = editor.Text.IndexOf("\n",pos2);
			if(pos2 == -1)
			{
				// On the last line with no trailing newline the line ends with the text.
				pos2 = editor.Text.Length ;
			}
			if(pos2 != -1)
			{
				highlightLine(editor,pos1,pos2) ;
			}
			if(pos >= 0)
			{
				// Puts back the caret and selection that colouring moved.
				editor.Select(pos,len) ;
			}
		}
		//---------------------------------------------------------------------------------
		// Dynamic syntax highlight of the line at the given position
		//---------------------------------------------------------------------------------
		public void highlightLine(RichTextBox editor,int currentPosition)
		{
			_commentStart = -1 ;

			int pos = editor.SelectionStart ;
			int len = editor.SelectionLength ;

			// Determine what line we are on
			int pos1 = currentPosition ;
			// Works like the caret version, but for the line holding currentPosition, which is the
			// line inComment tests.
			pos1 = editor.Text.LastIndexOf("\n",((pos1>0)?(pos1-1):0));
			if(pos1 == -1)
			{
				pos1 = 0;
			}
			int pos2 = currentPosition ;
			pos2 = editor.Text.IndexOf("\n",pos2);
			if(pos2 == -1)
			{
				pos2 = editor.Text.Length ;
			}
			if(pos2 != -1)
			{
				highlightLine(editor,pos1,pos2) ;
			}
			if(pos >= 0)
			{
				editor.Select(pos,len) ;
			}
		}
		//---------------------------------------------------------------------------------
		// Colors the comment part of a line, or resets the line to black
		//---------------------------------------------------------------------------------
		private void highlightLine(RichTextBox editor,int pos,int pos2)
		{
			// index is an offset within this range. For the range "\nx *c" starting at 2, '*' is
			// at offset 3, so colouring starts at text position 5.
			string txt = editor.Text.Substring(pos,(pos2-pos));

			int index = txt.IndexOf("*") ;
			_commentStart = index ;
			if(index != -1)
			{
				// Colours from the '*' up to pos2, the line's end: "***" red, "**" purple, a single
				// '*' green.
				editor.Select(index+pos,pos2-(pos+index)) ;
				if(editor.SelectedText.StartsWith("***"))
				{
					editor.SelectionColor = Color.Red ;
				}
				else if(editor.SelectedText.StartsWith("**"))
				{
					editor.SelectionColor = Color.Purple ;
				}
				else
				{
					editor.SelectionColor = Color.Green ;
				}		
			}
			else
			{
				// A line with no '*' is reset to black only when the current selection's colour is
				// not already black.
				if(editor.SelectionColor != Color.Black)
				{
					editor.Select(pos,pos2-pos) ;
					editor.SelectionColor = Color.Black ;
				}
			}
		}

		public void generateFinalOrders()
		{
			// The final orders are rebuilt from the draft lines on every call.
			_final.Clear() ;
			foreach(string str in _editor.Lines)
			{
				string line = str.Trim() ;
				// prevent comment lines from being visible
				if(line.StartsWith("*"))
				{
					continue ;
				}
				line = line.Replace("\t"," ") ;
				// Tabs become spaces and everything from a later '*' onwards is cut, so
				// annotations vanish: "[P1] F12W3\t*fleet" becomes "[P1] F12W3".
				int commentPos = line.IndexOf("*") ;
				if(commentPos > 0)
				{
					line = line.Substring(0,commentPos).Trim() ;
				}
				// A leading [name] picks the player, and lines for players outside the primary set
				// are skipped. Text up to the last ']' is then dropped, leaving "F12W3".
				int pos = line.LastIndexOf("]") ;
				if(pos > 0)
				{
					if(line.StartsWith("["))
					{
						string name = line.Substring(1,pos-1) ;
						Player player = GameStore.Current.Players.find(name) ;
						if(!GameStore.Current.PrimaryPlayers.Contains(player.Name))
						{
							continue ;
						}
					}
					line = line.Substring(pos+1).Trim() ;
				}
				// Lines that end up empty are not sent.
				if(line.Length > 0)
				{
					_final.AppendText(line+"\n") ;
				}
			}
		}
	}
}
