using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Web.Services;
using System.Drawing.Imaging;
using System.Drawing;
using System.Windows.Forms;

namespace GarroVex
{
	/// <summary>
	/// Main window of the analyzer.
	/// </summary>
	public class GarroVex : System.Windows.Forms.Form
	{
        /// <summary>
        /// Caption setTitle falls back to whenever the game store is not valid.
        /// </summary>
        public const string Title = "StarCon Analyzer";
        static public DateTime DriverDate = new DateTime(2010, 1, 17);
        /// <summary>
        /// Text copied into the About dialog's version box by aboutMenuItem_Click.
        /// </summary>
        static public string Version = "1.9.0082";
        static public int UsageCountKey = 805;
        static public int ExpiryFlagKey = 95;
        /// <summary>
        /// Captured in PreLoad; its ToString text prefixes every registry key used to save and
        /// restore the window layout.
        /// </summary>
        private Rectangle _screenWorkingArea;
        /// <summary>
        /// Built in PreLoad on top of the draft order box, sharing the same Editor instance the
        /// form uses.
        /// </summary>
        private IntellisenseForm _intellisense;
		private System.Windows.Forms.ToolBar mainToolBar;
		private System.Windows.Forms.Panel listsPanel;
		private System.Windows.Forms.Panel mapPanel;
		private System.Windows.Forms.Panel filterEditorPanel;
		private System.Windows.Forms.Panel mainPanel;
		private System.Windows.Forms.ImageList iconImageList;
		private System.Windows.Forms.TabControl listTabControl;
		private System.Windows.Forms.TabPage worldListPage;
		public System.Windows.Forms.TabPage fleetListPage;
		private System.Windows.Forms.TabPage artListPage;
		private System.Windows.Forms.TabPage playerListPage;
		private System.Windows.Forms.ToolBarButton toolBarButton14;
		private System.Windows.Forms.ToolBarButton toolBarButton16;
		private System.Windows.Forms.ToolBarButton toolBarButton17;
		private System.Windows.Forms.ToolBarButton toolBarButton18;
		private System.Windows.Forms.ToolBarButton toolBarButton24;
		private System.Windows.Forms.TabControl filterEditorTabControl;
		private System.Windows.Forms.TabPage filtersTabPage;
		private System.Windows.Forms.TabPage draftTabPage;
		private System.Windows.Forms.TabPage finalTabPage;
		private System.Windows.Forms.TabPage previousTabPage;
		private System.Windows.Forms.RichTextBox draftRichTextBox;
		private System.Windows.Forms.RichTextBox finalRichTextBox;
        private System.Windows.Forms.RichTextBox previousRichTextBox;
		private System.Windows.Forms.GroupBox ringSettingsGroupBox;
		private System.Windows.Forms.GroupBox byOwnerFiltersGroupBox;
		private System.Windows.Forms.GroupBox filtersGroupBox;
		private System.Windows.Forms.StatusBar statusBar;
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem fileMenuItem;
		private System.Windows.Forms.MenuItem actionsMenuItem;
		private System.Windows.Forms.MenuItem helpMenuItem;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.MenuItem menuItem13;
		private System.Windows.Forms.MenuItem menuItem23;
		private System.Windows.Forms.MenuItem openGameMenuItem;
		private System.ComponentModel.IContainer components;

        /// <summary>
        /// Replaced by a new instance on every runGameTurn; the tree lists, filters and sort
        /// choices are all rebuilt from it.
        /// </summary>
        public GameStore GameStore;
        /// <summary>
        /// These parser fields are filled by initRegularExpressionParsers for the current game
        /// type, except BlankDelimitedWordRegex (built in PreLoad) and QuoteStyle (rebuilt on each
        /// Open Game).
        /// </summary>
        public Regex BlankDelimitedWordRegex;
        public Regex QuoteStyle;
        public Regex PlayerInfo;
        public Regex WorldParser;
        public Regex CloakedWorldParser;
        public Regex ConnectionParser;
        public Regex AttributesParser;
        public Regex AttributeParser;
        public Regex SubAttributeParser;
        public Regex FleetParser;
        public Regex ArtifactParser;
        public Regex FleetPathParser;
        public Regex WorldPathParser;
        public Regex PlayerAttributeParser;
		/// <summary>
		/// Built in PreLoad over the draft, final and previous boxes and the error list; the
		/// order-file menu items take their enabled state from its Is...Valid properties.
		/// </summary>
		private Editor _editor;
		/// <summary>
		/// The trees use the bold font as their base, so nodes switched to _normalFont (stale data)
		/// or _italicFont (dummy worlds) stand out against it.
		/// </summary>
		private Font _boldFont;
		// Global value so other objects can access it.
		public static GarroVex Form = null;
		internal System.Windows.Forms.ComboBox worldListSortComboBox;
		private System.Windows.Forms.Panel worldSortPanel;
        private System.Windows.Forms.Panel fleetSortPanel;
        private System.Windows.Forms.Panel artifactSortPanel;
        private System.Windows.Forms.Panel playerSortPanel;
		private System.Windows.Forms.ComboBox fleetListSortComboBox;
        private System.Windows.Forms.ComboBox playerListSortComboBox;
        private System.Windows.Forms.ComboBox artifactListSortComboBox;
        private System.Drawing.Font _normalFont;
        private Font _italicFont;
        /// <summary>
        /// Keyed by full manifest resource name and filled by loadBitmaps before
        /// InitializeComponent runs; values may be Bitmap, Icon or Cursor, so readers cast with
        /// "as".
        /// </summary>
        public System.Collections.Hashtable BitmapResources = new System.Collections.Hashtable();
        /// <summary>
        /// Joined into the window title by setTitle and passed to every new GameStore built in
        /// runGameTurn.
        /// </summary>
        public string GameName = "";
        /// <summary>
        /// Tree node that snapshots the sortable values of one model item so ArrayList.Sort in
        /// sortTreeView can order a list through IComparable.
        /// </summary>
        public class GenericTreeNode : TreeNode, IComparable
        {
            /// <summary>
            /// The model item shown by this node; updateTreeView reads its IsFiltered flag to
            /// decide whether the node is placed in the tree.
            /// </summary>
            public ModelItem ModelObject;
            protected long    _id;
            protected string  _ownerName;
            protected string  _convertOwnerName;
            protected long    _lastUpdateTurn;
            /// <summary>
            /// These are the form's own sort combo and direction button, shared by every node in a
            /// list, so changing either one changes the order at the next Sort without touching any
            /// node.
            /// </summary>
            protected ComboBox _sortSelector;
            protected TwoStateButton _isAscending;
            protected AttributeList _attributes;
            protected long    _ships;
            protected string  _teamName;
            /// <summary>
            /// Missing owners become empty strings so the name comparisons in CompareTo never meet
            /// null; _ships stays 0 for anything that is not a Fleet.
            /// </summary>
            public GenericTreeNode(ModelItem item, ComboBox sortSelector, TwoStateButton isAscending)
            {
                this.ModelObject = item;
                this._id = item.Id;
                this._ownerName = (item.owner() != null) ? item.owner().Name : "";
                this._teamName = (item.owner() != null) ? item.owner().TeamName : "";
                // The check is an exact type test, not "is", so only items whose runtime type is
                // World contribute a convert owner.
                Player convertOwner = (item.GetType() == typeof(World)) ? ((World)item).ConvertOwner : null;
                this._convertOwnerName = (convertOwner != null) ? convertOwner.Name : "";
                this._lastUpdateTurn = item.lastUpdateTurn();
                this._sortSelector = sortSelector;
                this._isAscending = isAscending;
                this._attributes = item.Attributes;
                this._ships = (item.GetType() == typeof(Fleet)) ?((Fleet)item).Ships : 0;
                
            }
            // Because of type issues with the ModelObject when we subclass, we have to 
            // create a function to update the elements that may change based on the model obect.
            public void update()
            {
                ModelItem item = ModelObject;
                this._id = item.Id;
                this._ownerName = (item.owner() != null) ? item.owner().Name : "";
                this._teamName = (item.owner() != null) ? item.owner().TeamName : "";
                Player convertOwner = (item.GetType() == typeof(World)) ? ((World)item).ConvertOwner : null;
                this._convertOwnerName = (convertOwner != null) ? convertOwner.Name : "";
                this._lastUpdateTurn = item.lastUpdateTurn();
                this._attributes = item.Attributes;
                this._ships = (item.GetType() == typeof(Fleet)) ?((Fleet)item).Ships : 0;
            }
            /// <summary>
            /// Nodes built this way have no sort selector, direction button or snapshot, so they
            /// are for display only and must not go into a list that gets sorted, because CompareTo
            /// reads _sortSelector.
            /// </summary>
            public GenericTreeNode(ModelItem item) 
            {
                ModelObject = item; 
            }
            /// <summary>
            /// By default the "Name" sort compares ids as text, so for example "10" sorts before
            /// "9".
            /// </summary>
            public virtual string Name { get { return this._id.ToString(); } }
            #region IComparable Members

            /// <summary>
            /// The branch is chosen by exact match on the combo text, so the labels here must stay
            /// identical to those added by populateSortControl. Any unknown label is treated as an
            /// attribute name by the final branch.
            /// </summary>
            public int CompareTo(object obj)
            {
                GenericTreeNode thatNode = (GenericTreeNode) obj;
                int result = 0;
                if (_sortSelector.Text == "Number")
                {
                    result = this._id.CompareTo(thatNode._id);
                }
                else if (_sortSelector.Text == "Name")
                {
                    result = this.Name.CompareTo(thatNode.Name);
                }
                else if (_sortSelector.Text == "Owner")
                {
                    result = this._ownerName.CompareTo(thatNode._ownerName);
                }
                else if (_sortSelector.Text == "Team")
                {
                    result = this._teamName.CompareTo(thatNode._teamName);
                }
                else if (_sortSelector.Text == "Convert Owner")
                {
                    result = this._convertOwnerName.CompareTo(thatNode._convertOwnerName);
                }
                else if (_sortSelector.Text == "Menteron Controlled")
                {
                    result = this._convertOwnerName.CompareTo(thatNode._convertOwnerName);
                }
                else if (_sortSelector.Text == "Ships")
                {
                    result = this._ships.CompareTo(thatNode._ships);
                }
                else if (_sortSelector.Text == "Current Info")
                {
                    result = this._lastUpdateTurn.CompareTo(thatNode._lastUpdateTurn);
                }
                else if (_sortSelector.Text == "Bulk+(2XDunamium)")
                {
                    Attribute thisBulkAttribute = (Attribute)this._attributes["Bulk"];
                    Attribute thatBulkAttribute = (Attribute)thatNode._attributes["Bulk"];
                    Attribute thisDunamiumAttribute = (Attribute)this._attributes["Dunamium"];
                    Attribute thatDunamiumAttribute = (Attribute)thatNode._attributes["Dunamium"];
                    // A missing Bulk or Dunamium attribute counts as 0 in the total.
                    int thisBulkValue = ((thisBulkAttribute != null) ? Convert.ToInt32(thisBulkAttribute.Value) : 0);
                    int thatBulkValue = ((thatBulkAttribute != null) ? Convert.ToInt32(thatBulkAttribute.Value) : 0);
                    int thisDunamiumValue = ((thisDunamiumAttribute != null) ? Convert.ToInt32(thisDunamiumAttribute.Value) : 0);
                    int thatDunamiumValue = ((thatDunamiumAttribute != null) ? Convert.ToInt32(thatDunamiumAttribute.Value) : 0);
                    int thisResourceValue = thisBulkValue + 2 * thisDunamiumValue;
                    result = (thatBulkValue + 2 * thatDunamiumValue).CompareTo(thisResourceValue);
                }
                else if (_sortSelector.Text == "Ring")
                {
                    // The casts assume both nodes hold worlds; populateSortControl offers "Ring"
                    // only for the world list.
                    World thatWorld = (World)thatNode.ModelObject;
                    World thisWorld = (World)this.ModelObject;
                    result = thisWorld.Ring.CompareTo(thatWorld.Ring);
                }
                else
                {
                    // Any other label is looked up as an attribute name on both snapshots.
                    Attribute thisAttribute = (Attribute)this._attributes[_sortSelector.Text];
                    Attribute thatAttribute = (Attribute)thatNode._attributes[_sortSelector.Text];
                    if (thisAttribute == null && thatAttribute == null)
                    {
                        // Returned directly, so a pair with neither attribute is ordered by id
                        // without the direction flip below.
                        return this._id.CompareTo(thatNode._id);
                    }
                    else if (thisAttribute == null)
                    {
                        // Also returned directly: with State true a node lacking the attribute
                        // sorts after one that has it, and with State false it sorts before.
                        return (_isAscending.State) ? 1 : -1;
                    }
                    else if (thatAttribute == null)
                    {
                        return (_isAscending.State) ? -1 : 1;
                    }
                    else 
                    {
                        // Values are compared as integers when both convert; otherwise the catch
                        // compares the raw strings. Example: "12" against "9" is numeric, so 12
                        // comes after 9; "12a" against "9" falls back to a string compare, so
                        // "12a" comes first.
                        try
                        {
                            int thisValue = Convert.ToInt32(thisAttribute.Value);
                            int thatValue = Convert.ToInt32(thatAttribute.Value);
                            result = thisValue.CompareTo(thatValue);
                        }
                        catch
                        {
                            result = thisAttribute.Value.CompareTo(thatAttribute.Value);
                        }
                    }
                }
                // State true reverses the natural order; State false keeps it, which is ascending
                // for most branches and largest-first for the Bulk branch.
                result = (_isAscending.State) ? -result : result; 

                // Ties fall back to id so the order is repeatable; this tiebreak is applied after
                // the flip and is never reversed.
                if (result == 0)
                {
                    result = this._id.CompareTo(thatNode._id);
                }

                return result;
            }

            #endregion
        }
        /// <summary>
        /// Each list's node subclass passes that list's own sort combo and direction button to the
        /// base, so the four trees sort independently.
        /// </summary>
        public class WorldTreeNode : GenericTreeNode
        {
            public WorldTreeNode(World world, global::GarroVex.GarroVex form) : base(world, form.worldListSortComboBox, form.worldSortDirectionButton) 
            {
            }
        }
        public class FleetTreeNode : GenericTreeNode
        { 
            public FleetTreeNode(Fleet fleet, global::GarroVex.GarroVex form) : base(fleet, form.fleetListSortComboBox, form.fleetSortDirectionButton) 
            {
            }
        }
        public class ArtifactTreeNode : GenericTreeNode
        {
            public ArtifactTreeNode(Artifact artifact, global::GarroVex.GarroVex form) : base(artifact, form.artifactListSortComboBox, form.artifactSortDirectionButton) 
            {
            }
            /// <summary>
            /// Gives artifacts a real name for the "Name" sort instead of the id text.
            /// </summary>
            public override string Name { get { return ((Artifact)this.ModelObject).Name; } }
        }
        public class MovementTreeNode : GenericTreeNode
        { 
            public Fleet Fleet;
            /// <summary>
            /// The base holds the world the fleet is at, through the display-only constructor; the
            /// fleet is kept separately for route highlighting and recolouring.
            /// </summary>
            public MovementTreeNode(Fleet fleet, global::GarroVex.GarroVex form) : base(fleet.World) 
            {
                this.Fleet = fleet;
            }
        }
        public class PlayerTreeNode : GenericTreeNode
        { 
            public PlayerTreeNode(Player player, global::GarroVex.GarroVex form) : base(player, form.playerListSortComboBox, form.playerSortDirectionButton) 
            {
            }
        }
        /// <summary>
        /// Entry point: shows the splash screen first and swaps in the main form once the message
        /// loop is idle.
        /// </summary>
        public class AppLoader
        {
            private static ApplicationContext context;
            public AppLoader()
            {
            }
            [STAThread]
            private static void Main(string[] args)
            {
                // The context starts with no main form, so the loop runs while only the splash
                // screen is shown.
                context = new ApplicationContext();
                Application.Idle += new EventHandler(OnAppIdle);
                sForm.Show();
                Application.Run(context);
            }
            /// <summary>
            /// Unhooking first makes the body run only once. The sleep keeps the splash visible,
            /// PreLoad runs before the form is shown so that Load finds _Loaded set, and making the
            /// form the context's MainForm ends Application.Run when it closes.
            /// </summary>
            private static void OnAppIdle(object sender, EventArgs e)
            {
                if (context.MainForm == null)
                {
                    Application.Idle -= new EventHandler(OnAppIdle);
                    System.Threading.Thread.Sleep(3000);
                    mForm.PreLoad();
                    context.MainForm = mForm;
                    context.MainForm.Show();
                    sForm.Close();
                    sForm = null;
                }
            }
            /// <summary>
            /// Static initializers create both forms before Main uses them, so the main form's
            /// constructor has already run while the splash screen is visible.
            /// </summary>
            private static SplashScreen sForm = new SplashScreen();
            private static GarroVex mForm = new GarroVex();
        }
        /// <summary>
        /// Orders fleets by owner name, then by id; createWorldNode uses it to order the fleet
        /// children of a world node.
        /// </summary>
        public class FleetsWithinWorldsSorter : IComparer
        {
            public int Compare(object fleet1, object fleet2)
            {
                int result = ((Fleet)fleet1).owner().Name.CompareTo(((Fleet)fleet2).owner().Name);
                if (result == 0)
                {
                    result = ((Fleet)fleet1).Id.CompareTo(((Fleet)fleet2).Id);
                }
                return result;
            }
        }
        /// <summary>
        /// Same ordering as above, applied to the fleet carried by each path, for the moving-fleet
        /// children of a world node.
        /// </summary>
        public class FleetPathsWithinWorldsSorter : IComparer
        {
            public int Compare(object fleet1, object fleet2)
            {
                int result = ((FleetPath)fleet1).Fleet.owner().Name.CompareTo(((FleetPath)fleet2).Fleet.owner().Name);
                if (result == 0)
                {
                    result = ((FleetPath)fleet1).Fleet.Id.CompareTo(((FleetPath)fleet2).Fleet.Id);
                }
                return result;
            }
        }
		/// <summary>
		/// Master lists holding every node built for a tree. sortTreeView sorts them in place, and
		/// updateTreeView copies into the tree only the nodes whose model item is not filtered.
		/// </summary>
		private System.Collections.ArrayList WorldListNodes;
		private System.Collections.ArrayList FleetListNodes;
		private System.Collections.ArrayList ArtifactListNodes;
		private System.Collections.ArrayList PlayerListNodes;
        /// <summary>
        /// Reset in updateUI before any world node is built, because createWorldNode appends each
        /// movement node here; refreshListView uses it to recolour those nested nodes.
        /// </summary>
        private System.Collections.ArrayList MovementListNodes;
        /// <summary>
        /// Set in PreLoad to the same object as mapDrawingPanel.
        /// </summary>
        public MapView MapView;
		private System.Windows.Forms.ListBox filterListBox;
        private System.Windows.Forms.StatusBarPanel infoAreaPanel;
		/// <summary>
		/// Created in GarroVex_Load, so it is null until the form has loaded.
		/// </summary>
		public MapModel MapModel;
        public System.Windows.Forms.Timer scrollTimer;
        public MapView mapDrawingPanel;
        private System.Windows.Forms.MenuItem zoom100MenuItem;
        private System.Windows.Forms.MenuItem zoomMapMenuItem;
        public System.Windows.Forms.Timer animationTimer;
        public System.Windows.Forms.ToolTip toolTip;
        public System.Windows.Forms.ToolTip mapToolTip;
        public System.Windows.Forms.Timer toolTipTimer;
        public System.Windows.Forms.Timer toolTipEndtimer;
        public System.Windows.Forms.ContextMenu mapContextMenu;
        private System.Windows.Forms.MenuItem menuItem28;
        private System.Windows.Forms.MenuItem showOwnersMenuItem;
        private System.Windows.Forms.MenuItem viewsMenuItem;
        private System.Windows.Forms.MenuItem showByTeamMenuItem;
        private System.Windows.Forms.MenuItem showCometsMenuItem;
        private System.Windows.Forms.MenuItem menuItem29;
        private System.Windows.Forms.MenuItem showAnimationsMenuItem;
        /// <summary>
        /// True while code rebuilds a tree or moves its selection; treeView_AfterSelect ignores
        /// events raised during that time.
        /// </summary>
        private bool _updatingViews = false;
        private Splitter _verticalSplit;
        private MenuItem resizeMooseWithWindowMenuItem;
        public MenuItem saveMapMenuItem;
        private ToolBarButton generateOrdersToolBarButton;
        private ToolBarButton checkOrdersToolBarButton;
        private ToolBarButton helpToolBarButton;
        public ToolBarButton saveMapToolBarButton;
        private ToolBarButton toolBarButton1;
        public MenuItem saveMapAsMenuItem;
        private MenuItem openMapMenuItem;
        private MenuItem exportMapMenuItem;
        public NumericUpDown ringLimitNumericUpDown;
        private Splitter _horizontalSplit;
        private RadioButton noRingFilterRadioButton;
        public RadioButton lessThanRingRadioButton;
        public RadioButton greaterThanRingRadioButton;
        private ComboBox ringZeroComboBox;
        private Panel filtersPanel;
        private ToolBarButton clearFiltersToolBarButton;
        private ToolBarButton openOrderFileToolBarButton;
        private ToolBarButton saveOrdersToolBarButton;
        private ToolBarButton emailDraftOrdersToolBarButton;
        private ToolBarButton submitOrdersToolBarButton;
        private ToolBarButton findToolBarButton;
        private ToolBarButton findNexttoolBarButton;
        private ToolBarButton zoomInToolBarButton;
        private ToolBarButton zoomOutToolBarButton;
        private ContextMenu zoomContextMenu;
        private MenuItem zoom50MenuItem;
        private MenuItem zoom75MenuItem;
        private MenuItem zoomc100MenuItem;
        private MenuItem zoom150MenuItem;
        private MenuItem zoom200MenuItem;
        private MenuItem menuItem25;
        private MenuItem customZoomMenuItem;
        private ToolBarButton toolBarButton2;
        public ListBox ownerListBox;
        private ListBox byOwnerFiltersListBox;
        private MyTreeView worldTreeView;
        /// <summary>
        /// Applied by applyFilters on top of the list-box filters, the ring filter when a ring
        /// radio button is checked and the current-information filter when its check box is ticked.
        /// </summary>
        public Filter RingFilter;
        public Filter CurrentInformationFilter;
        private MyTreeView fleetTreeView;
        private MyTreeView artTreeView;
        private MyTreeView playersTreeView;
        private MenuItem showStarfieldMenuItem;
        public FontDialog fontDialog;
        private ToolBar mapToolBar;
        private Panel mapHostPanel;
        private ToolBarButton openMapToolBarButton;
        private ToolBarButton mapFontToolBarButton;
        private ToolBarButton canvasSizeToolBarButton;
        private MenuItem expandAllMenuItem;
        private MenuItem collapseAllMenuItem;
        private MenuItem menuItem10;
        private MenuItem openOrderFileMenuItem;
        private MenuItem newOrderFileMenuItem;
        private MenuItem saveOrderFileMenuItem;
        private MenuItem saveOrderFileAsMenuItem;
        private MenuItem setupWizardMenuItem;
        private ToolBarButton setupWizardToolBarButton;
        private ToolBarButton toolBarButton3;
        private MenuItem preferencesMenuItem;
        private MenuItem exitMenuItem;
        public StatusBarPanel zoomPanel;
        private ToolBarButton openGameToolBarButton;
        private ToolBarButton colorByTeamToolBarButton;
        private ToolBarButton showOwnersToolBarButton;
        private MenuItem aboutMenuItem;
        private SaveFileDialog saveFileDialog1;
        private Panel mapToolBarPanel;
        public TextBox FindTextBox;
        private ToolBarButton findOnMapToolBarButton;
        private ToolBarButton toolBarButton4;
        private MenuItem findOnMapMenuItem;
        private TwoStateButton worldSortDirectionButton;
        private TwoStateButton artifactSortDirectionButton;
        private TwoStateButton fleetSortDirectionButton;
        private TwoStateButton playerSortDirectionButton;
        private CheckBox currentInformationCheckBox;
        private MenuItem generateOrderTemplateMenuItem;
        private ContextMenu editorContextMenu;
        private MenuItem cutMenuItem;
        private MenuItem copyMenuItem;
        private MenuItem pasteMenuItem;
        private MenuItem editMenuItem;
        private MenuItem editCutMenuItem;
        private MenuItem editCopyMenuItem;
        private MenuItem editPasteMenuItem;
        private MenuItem editSelectAllMenuItem;
        private MenuItem menuItem4;
        private MenuItem menuItem7;
        private MenuItem menuItem2;
        private MenuItem selectAllMenuItem;
        private MenuItem editUndoMenuItem;
        private MenuItem editRedoMenuItem;
        private MenuItem menuItem12;
        private ToolBarButton cutToolBarButton;
        private ToolBarButton copyToolBarButton;
        private ToolBarButton pasteToolBarButton;
        private ToolBarButton toolBarButton5;
        private ToolBarButton toolBarButton6;
        public PlayerInfoPanel PlayerPanel;
        private MenuItem menuItem11;
        private MenuItem submitOrdersMenuItem;
        private Splitter draftSplitter;
        private ListView errorListView;
        /// <summary>
        /// Set at the end of PreLoad; it stops PreLoad from running twice and makes GarroVex_Load
        /// do nothing until PreLoad has run.
        /// </summary>
        private bool _Loaded = false;
        private MenuItem starConRulesMenuItem;

        public GarroVex()
		{
            // The static reference is set first, so objects created during resource loading,
            // designer setup or later can reach the form.
            GarroVex.Form = this;
            loadBitmaps();
			InitializeComponent();
        }
        public Rectangle ScreenWorkingArea
        {
            get { return _screenWorkingArea; }
        }
        /// <summary>
        /// Finishes construction before the form is shown: restores the saved layout, adds the
        /// splitters, builds the map view and the editor, then marks the form loaded.
        /// </summary>
        public void PreLoad()
        {
            if (_Loaded) return;
            this.Icon = BitmapResources["GarroVex.Images.fmt.ico"] as Icon;
            _screenWorkingArea = System.Windows.Forms.Screen.GetWorkingArea(this);
            // Rectangle.ToString gives text such as "{X=0,Y=0,Width=1280,Height=1000}", so each
            // working-area size keeps its own saved layout; when a key is absent the current value
            // is used as the default.
            string screenConfig = ScreenWorkingArea.ToString();
            WindowState =  (FormWindowState) Convert.ToInt32(Profile.Current.GlobalRegistryKey.GetValue(screenConfig + "WindowState", (int)this.WindowState)); 
            this.Size = new Size(Convert.ToInt32(Profile.Current.GlobalRegistryKey.GetValue(screenConfig + "Width", this.Size.Width)),
                                 Convert.ToInt32(Profile.Current.GlobalRegistryKey.GetValue(screenConfig + "Height", this.Size.Height)));
            this.Top =     Convert.ToInt32(Profile.Current.GlobalRegistryKey.GetValue(screenConfig + "Top", this.Top));
            this.Left =    Convert.ToInt32(Profile.Current.GlobalRegistryKey.GetValue(screenConfig + "Left", this.Left));
            // Both splitters must exist before their positions are restored two lines below.
            _verticalSplit = AddSplitter(listsPanel, mapPanel, true);
            _horizontalSplit = AddSplitter(listTabControl, filterEditorPanel, false);
            _verticalSplit.SplitPosition = Convert.ToInt32(Profile.Current.GlobalRegistryKey.GetValue(screenConfig + "VerticalSplit", _verticalSplit.SplitPosition));
            _horizontalSplit.SplitPosition = Convert.ToInt32(Profile.Current.GlobalRegistryKey.GetValue(screenConfig + "HorizontalSplit", _horizontalSplit.SplitPosition));
            
            // All three fonts are derived from the tree's design-time font, then bold becomes
            // every tree's base font.
            _normalFont = new Font(worldTreeView.Font, FontStyle.Regular);
            _boldFont = new Font(worldTreeView.Font, FontStyle.Bold);
            _italicFont = new Font(worldTreeView.Font, FontStyle.Italic);
            artTreeView.Font = _boldFont;
            worldTreeView.Font = _boldFont;
            playersTreeView.Font = _boldFont;
            fleetTreeView.Font = _boldFont;
            //
            this.mapDrawingPanel = new global::GarroVex.MapView(this);
            this.mapDrawingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mapDrawingPanel.Name = "mapDrawingPanel";
            this.mapDrawingPanel.TabIndex = 2;
            this.mapDrawingPanel.ContextMenu = this.mapContextMenu;   
            this.mapHostPanel.Controls.AddRange(new System.Windows.Forms.Control[] {this.mapDrawingPanel});
            this.MapView = this.mapDrawingPanel;
            
            // The editor drives the draft, final and previous order boxes and the error list; the
            // intellisense form attaches to the draft box and shares the editor.
            this._editor = new Editor(this.draftRichTextBox, this.finalRichTextBox, this.previousRichTextBox, this.errorListView);
            this._intellisense = new IntellisenseForm(this.draftRichTextBox, this._editor);
			this.BlankDelimitedWordRegex = new Regex(@"\s*(?<1>\S+)\s*", RegexOptions.Compiled);
			this.setTitle();
            _Loaded = true;
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(GarroVex));
            this.mainToolBar = new System.Windows.Forms.ToolBar();
            this.openGameToolBarButton = new System.Windows.Forms.ToolBarButton();
            this.setupWizardToolBarButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
            this.clearFiltersToolBarButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton14 = new System.Windows.Forms.ToolBarButton();
            this.openOrderFileToolBarButton = new System.Windows.Forms.ToolBarButton();
            this.saveOrdersToolBarButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
            this.cutToolBarButton = new System.Windows.Forms.ToolBarButton();
            this.copyToolBarButton = new System.Windows.Forms.ToolBarButton();
            this.pasteToolBarButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton6 = new System.Windows.Forms.ToolBarButton();
            this.emailDraftOrdersToolBarButton = new System.Windows.Forms.ToolBarButton();
            this.submitOrdersToolBarButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton16 = new System.Windows.Forms.ToolBarButton();
            this.findToolBarButton = new System.Windows.Forms.ToolBarButton();
            this.findNexttoolBarButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton17 = new System.Windows.Forms.ToolBarButton();
            this.generateOrdersToolBarButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton18 = new System.Windows.Forms.ToolBarButton();
            this.checkOrdersToolBarButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton24 = new System.Windows.Forms.ToolBarButton();
            this.helpToolBarButton = new System.Windows.Forms.ToolBarButton();
            this.iconImageList = new System.Windows.Forms.ImageList(this.components);
            this.listsPanel = new System.Windows.Forms.Panel();
            this.listTabControl = new System.Windows.Forms.TabControl();
            this.worldListPage = new System.Windows.Forms.TabPage();
            this.worldTreeView = new global::GarroVex.MyTreeView();
            this.worldSortPanel = new System.Windows.Forms.Panel();
            this.worldSortDirectionButton = new global::GarroVex.TwoStateButton();
            this.worldListSortComboBox = new System.Windows.Forms.ComboBox();
            this.artListPage = new System.Windows.Forms.TabPage();
            this.artTreeView = new global::GarroVex.MyTreeView();
            this.artifactSortPanel = new System.Windows.Forms.Panel();
            this.artifactSortDirectionButton = new global::GarroVex.TwoStateButton();
            this.artifactListSortComboBox = new System.Windows.Forms.ComboBox();
            this.fleetListPage = new System.Windows.Forms.TabPage();
            this.fleetTreeView = new global::GarroVex.MyTreeView();
            this.fleetSortPanel = new System.Windows.Forms.Panel();
            this.fleetSortDirectionButton = new global::GarroVex.TwoStateButton();
            this.fleetListSortComboBox = new System.Windows.Forms.ComboBox();
            this.playerListPage = new System.Windows.Forms.TabPage();
            this.playersTreeView = new global::GarroVex.MyTreeView();
            this.playerSortPanel = new System.Windows.Forms.Panel();
            this.playerSortDirectionButton = new global::GarroVex.TwoStateButton();
            this.playerListSortComboBox = new System.Windows.Forms.ComboBox();
            this.filterEditorPanel = new System.Windows.Forms.Panel();
            this.filterEditorTabControl = new System.Windows.Forms.TabControl();
            this.filtersTabPage = new System.Windows.Forms.TabPage();
            this.filtersPanel = new System.Windows.Forms.Panel();
            this.currentInformationCheckBox = new System.Windows.Forms.CheckBox();
            this.filtersGroupBox = new System.Windows.Forms.GroupBox();
            this.filterListBox = new System.Windows.Forms.ListBox();
            this.byOwnerFiltersGroupBox = new System.Windows.Forms.GroupBox();
            this.ownerListBox = new System.Windows.Forms.ListBox();
            this.byOwnerFiltersListBox = new System.Windows.Forms.ListBox();
            this.ringSettingsGroupBox = new System.Windows.Forms.GroupBox();
            this.ringZeroComboBox = new System.Windows.Forms.ComboBox();
            this.greaterThanRingRadioButton = new System.Windows.Forms.RadioButton();
            this.lessThanRingRadioButton = new System.Windows.Forms.RadioButton();
            this.noRingFilterRadioButton = new System.Windows.Forms.RadioButton();
            this.ringLimitNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.draftTabPage = new System.Windows.Forms.TabPage();
            this.errorListView = new System.Windows.Forms.ListView();
            this.draftSplitter = new System.Windows.Forms.Splitter();
            this.draftRichTextBox = new System.Windows.Forms.RichTextBox();
            this.editorContextMenu = new System.Windows.Forms.ContextMenu();
            this.cutMenuItem = new System.Windows.Forms.MenuItem();
            this.copyMenuItem = new System.Windows.Forms.MenuItem();
            this.pasteMenuItem = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.selectAllMenuItem = new System.Windows.Forms.MenuItem();
            this.finalTabPage = new System.Windows.Forms.TabPage();
            this.finalRichTextBox = new System.Windows.Forms.RichTextBox();
            this.previousTabPage = new System.Windows.Forms.TabPage();
            this.previousRichTextBox = new System.Windows.Forms.RichTextBox();
            this.mapPanel = new System.Windows.Forms.Panel();
            this.mapToolBarPanel = new System.Windows.Forms.Panel();
            this.FindTextBox = new System.Windows.Forms.TextBox();
            this.mapToolBar = new System.Windows.Forms.ToolBar();
            this.findOnMapToolBarButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
            this.openMapToolBarButton = new System.Windows.Forms.ToolBarButton();
            this.saveMapToolBarButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
            this.zoomInToolBarButton = new System.Windows.Forms.ToolBarButton();
            this.zoomContextMenu = new System.Windows.Forms.ContextMenu();
            this.zoom50MenuItem = new System.Windows.Forms.MenuItem();
            this.zoom75MenuItem = new System.Windows.Forms.MenuItem();
            this.zoomc100MenuItem = new System.Windows.Forms.MenuItem();
            this.zoom150MenuItem = new System.Windows.Forms.MenuItem();
            this.zoom200MenuItem = new System.Windows.Forms.MenuItem();
            this.menuItem25 = new System.Windows.Forms.MenuItem();
            this.customZoomMenuItem = new System.Windows.Forms.MenuItem();
            this.zoomOutToolBarButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
            this.mapFontToolBarButton = new System.Windows.Forms.ToolBarButton();
            this.canvasSizeToolBarButton = new System.Windows.Forms.ToolBarButton();
            this.colorByTeamToolBarButton = new System.Windows.Forms.ToolBarButton();
            this.showOwnersToolBarButton = new System.Windows.Forms.ToolBarButton();
            this.mapHostPanel = new System.Windows.Forms.Panel();
            this.mapContextMenu = new System.Windows.Forms.ContextMenu();
            this.mainPanel = new System.Windows.Forms.Panel();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.infoAreaPanel = new System.Windows.Forms.StatusBarPanel();
            this.zoomPanel = new System.Windows.Forms.StatusBarPanel();
            this.mainMenu = new System.Windows.Forms.MainMenu();
            this.fileMenuItem = new System.Windows.Forms.MenuItem();
            this.openGameMenuItem = new System.Windows.Forms.MenuItem();
            this.preferencesMenuItem = new System.Windows.Forms.MenuItem();
            this.setupWizardMenuItem = new System.Windows.Forms.MenuItem();
            this.menuItem8 = new System.Windows.Forms.MenuItem();
            this.openMapMenuItem = new System.Windows.Forms.MenuItem();
            this.saveMapMenuItem = new System.Windows.Forms.MenuItem();
            this.saveMapAsMenuItem = new System.Windows.Forms.MenuItem();
            this.exportMapMenuItem = new System.Windows.Forms.MenuItem();
            this.menuItem13 = new System.Windows.Forms.MenuItem();
            this.openOrderFileMenuItem = new System.Windows.Forms.MenuItem();
            this.newOrderFileMenuItem = new System.Windows.Forms.MenuItem();
            this.saveOrderFileMenuItem = new System.Windows.Forms.MenuItem();
            this.saveOrderFileAsMenuItem = new System.Windows.Forms.MenuItem();
            this.menuItem11 = new System.Windows.Forms.MenuItem();
            this.submitOrdersMenuItem = new System.Windows.Forms.MenuItem();
            this.menuItem23 = new System.Windows.Forms.MenuItem();
            this.exitMenuItem = new System.Windows.Forms.MenuItem();
            this.editMenuItem = new System.Windows.Forms.MenuItem();
            this.editUndoMenuItem = new System.Windows.Forms.MenuItem();
            this.editRedoMenuItem = new System.Windows.Forms.MenuItem();
            this.menuItem7 = new System.Windows.Forms.MenuItem();
            this.editCutMenuItem = new System.Windows.Forms.MenuItem();
            this.editCopyMenuItem = new System.Windows.Forms.MenuItem();
            this.editPasteMenuItem = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.editSelectAllMenuItem = new System.Windows.Forms.MenuItem();
            this.menuItem12 = new System.Windows.Forms.MenuItem();
            this.findOnMapMenuItem = new System.Windows.Forms.MenuItem();
            this.viewsMenuItem = new System.Windows.Forms.MenuItem();
            this.expandAllMenuItem = new System.Windows.Forms.MenuItem();
            this.collapseAllMenuItem = new System.Windows.Forms.MenuItem();
            this.menuItem10 = new System.Windows.Forms.MenuItem();
            this.zoom100MenuItem = new System.Windows.Forms.MenuItem();
            this.zoomMapMenuItem = new System.Windows.Forms.MenuItem();
            this.menuItem28 = new System.Windows.Forms.MenuItem();
            this.showOwnersMenuItem = new System.Windows.Forms.MenuItem();
            this.showByTeamMenuItem = new System.Windows.Forms.MenuItem();
            this.menuItem29 = new System.Windows.Forms.MenuItem();
            this.showAnimationsMenuItem = new System.Windows.Forms.MenuItem();
            this.showCometsMenuItem = new System.Windows.Forms.MenuItem();
            this.resizeMooseWithWindowMenuItem = new System.Windows.Forms.MenuItem();
            this.showStarfieldMenuItem = new System.Windows.Forms.MenuItem();
            this.actionsMenuItem = new System.Windows.Forms.MenuItem();
            this.generateOrderTemplateMenuItem = new System.Windows.Forms.MenuItem();
            this.helpMenuItem = new System.Windows.Forms.MenuItem();
            this.aboutMenuItem = new System.Windows.Forms.MenuItem();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.scrollTimer = new System.Windows.Forms.Timer(this.components);
            this.animationTimer = new System.Windows.Forms.Timer(this.components);
            this.mapToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.toolTipTimer = new System.Windows.Forms.Timer(this.components);
            this.toolTipEndtimer = new System.Windows.Forms.Timer(this.components);
            this.fontDialog = new System.Windows.Forms.FontDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.starConRulesMenuItem = new System.Windows.Forms.MenuItem();
            this.listsPanel.SuspendLayout();
            this.listTabControl.SuspendLayout();
            this.worldListPage.SuspendLayout();
            this.worldSortPanel.SuspendLayout();
            this.artListPage.SuspendLayout();
            this.artifactSortPanel.SuspendLayout();
            this.fleetListPage.SuspendLayout();
            this.fleetSortPanel.SuspendLayout();
            this.playerListPage.SuspendLayout();
            this.playerSortPanel.SuspendLayout();
            this.filterEditorPanel.SuspendLayout();
            this.filterEditorTabControl.SuspendLayout();
            this.filtersTabPage.SuspendLayout();
            this.filtersPanel.SuspendLayout();
            this.filtersGroupBox.SuspendLayout();
            this.byOwnerFiltersGroupBox.SuspendLayout();
            this.ringSettingsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ringLimitNumericUpDown)).BeginInit();
            this.draftTabPage.SuspendLayout();
            this.finalTabPage.SuspendLayout();
            this.previousTabPage.SuspendLayout();
            this.mapPanel.SuspendLayout();
            this.mapToolBarPanel.SuspendLayout();
            this.mainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.infoAreaPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.zoomPanel)).BeginInit();
            this.SuspendLayout();
            // 
            // mainToolBar
            // 
            this.mainToolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.openGameToolBarButton,
            this.setupWizardToolBarButton,
            this.toolBarButton3,
            this.clearFiltersToolBarButton,
            this.toolBarButton14,
            this.openOrderFileToolBarButton,
            this.saveOrdersToolBarButton,
            this.toolBarButton5,
            this.cutToolBarButton,
            this.copyToolBarButton,
            this.pasteToolBarButton,
            this.toolBarButton6,
            this.emailDraftOrdersToolBarButton,
            this.submitOrdersToolBarButton,
            this.toolBarButton16,
            this.findToolBarButton,
            this.findNexttoolBarButton,
            this.toolBarButton17,
            this.generateOrdersToolBarButton,
            this.toolBarButton18,
            this.checkOrdersToolBarButton,
            this.toolBarButton24,
            this.helpToolBarButton});
            this.mainToolBar.DropDownArrows = true;
            this.mainToolBar.ImageList = this.iconImageList;
            this.mainToolBar.Location = new System.Drawing.Point(0, 0);
            this.mainToolBar.Name = "mainToolBar";
            this.mainToolBar.ShowToolTips = true;
            this.mainToolBar.Size = new System.Drawing.Size(792, 28);
            this.mainToolBar.TabIndex = 0;
            this.mainToolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.mainToolBar_ButtonClick);
            // 
            // openGameToolBarButton
            // 
            this.openGameToolBarButton.ImageIndex = 41;
            this.openGameToolBarButton.ToolTipText = "Open Game";
            // 
            // setupWizardToolBarButton
            // 
            this.setupWizardToolBarButton.ImageIndex = 40;
            this.setupWizardToolBarButton.ToolTipText = "Game Setup Wizard";
            // 
            // toolBarButton3
            // 
            this.toolBarButton3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // clearFiltersToolBarButton
            // 
            this.clearFiltersToolBarButton.ImageIndex = 32;
            this.clearFiltersToolBarButton.ToolTipText = "Clear all filters";
            // 
            // toolBarButton14
            // 
            this.toolBarButton14.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // openOrderFileToolBarButton
            // 
            this.openOrderFileToolBarButton.Enabled = false;
            this.openOrderFileToolBarButton.ImageIndex = 30;
            this.openOrderFileToolBarButton.ToolTipText = "Open order file";
            // 
            // saveOrdersToolBarButton
            // 
            this.saveOrdersToolBarButton.Enabled = false;
            this.saveOrdersToolBarButton.ImageIndex = 31;
            this.saveOrdersToolBarButton.ToolTipText = "Save orders";
            // 
            // toolBarButton5
            // 
            this.toolBarButton5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // cutToolBarButton
            // 
            this.cutToolBarButton.ImageIndex = 53;
            this.cutToolBarButton.ToolTipText = "Cut";
            // 
            // copyToolBarButton
            // 
            this.copyToolBarButton.ImageIndex = 54;
            this.copyToolBarButton.ToolTipText = "Copy";
            // 
            // pasteToolBarButton
            // 
            this.pasteToolBarButton.ImageIndex = 55;
            this.pasteToolBarButton.ToolTipText = "Paste";
            // 
            // toolBarButton6
            // 
            this.toolBarButton6.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // emailDraftOrdersToolBarButton
            // 
            this.emailDraftOrdersToolBarButton.Enabled = false;
            this.emailDraftOrdersToolBarButton.ImageIndex = 24;
            this.emailDraftOrdersToolBarButton.ToolTipText = "Email draft orders";
            // 
            // submitOrdersToolBarButton
            // 
            this.submitOrdersToolBarButton.Enabled = false;
            this.submitOrdersToolBarButton.ImageIndex = 25;
            this.submitOrdersToolBarButton.ToolTipText = "Submit final orders";
            // 
            // toolBarButton16
            // 
            this.toolBarButton16.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // findToolBarButton
            // 
            this.findToolBarButton.Enabled = false;
            this.findToolBarButton.ImageIndex = 13;
            this.findToolBarButton.ToolTipText = "Find";
            // 
            // findNexttoolBarButton
            // 
            this.findNexttoolBarButton.Enabled = false;
            this.findNexttoolBarButton.ImageIndex = 15;
            this.findNexttoolBarButton.ToolTipText = "Find next";
            // 
            // toolBarButton17
            // 
            this.toolBarButton17.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // generateOrdersToolBarButton
            // 
            this.generateOrdersToolBarButton.Enabled = false;
            this.generateOrdersToolBarButton.ImageIndex = 16;
            this.generateOrdersToolBarButton.ToolTipText = "Generate order template";
            // 
            // toolBarButton18
            // 
            this.toolBarButton18.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // checkOrdersToolBarButton
            // 
            this.checkOrdersToolBarButton.Enabled = false;
            this.checkOrdersToolBarButton.ImageIndex = 7;
            this.checkOrdersToolBarButton.ToolTipText = "Check orders";
            // 
            // toolBarButton24
            // 
            this.toolBarButton24.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // helpToolBarButton
            // 
            this.helpToolBarButton.Enabled = false;
            this.helpToolBarButton.ImageIndex = 20;
            this.helpToolBarButton.ToolTipText = "Show help";
            // 
            // iconImageList
            // 
            this.iconImageList.ImageSize = new System.Drawing.Size(16, 16);
            this.iconImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.iconImageList.TransparentColor = System.Drawing.Color.Lime;
            // 
            // listsPanel
            // 
            this.listsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.listsPanel.BackColor = System.Drawing.SystemColors.Control;
            this.listsPanel.Controls.Add(this.listTabControl);
            this.listsPanel.Controls.Add(this.filterEditorPanel);
            this.listsPanel.Location = new System.Drawing.Point(0, 0);
            this.listsPanel.Name = "listsPanel";
            this.listsPanel.Size = new System.Drawing.Size(392, 550);
            this.listsPanel.TabIndex = 2;
            // 
            // listTabControl
            // 
            this.listTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listTabControl.Controls.Add(this.worldListPage);
            this.listTabControl.Controls.Add(this.artListPage);
            this.listTabControl.Controls.Add(this.fleetListPage);
            this.listTabControl.Controls.Add(this.playerListPage);
            this.listTabControl.Location = new System.Drawing.Point(0, 0);
            this.listTabControl.Name = "listTabControl";
            this.listTabControl.SelectedIndex = 0;
            this.listTabControl.Size = new System.Drawing.Size(392, 204);
            this.listTabControl.TabIndex = 6;
            this.toolTip.SetToolTip(this.listTabControl, "Select the list sort criteria");
            this.listTabControl.SelectedIndexChanged += new System.EventHandler(this.listTabControl_SelectedIndexChanged);
            // 
            // worldListPage
            // 
            this.worldListPage.Controls.Add(this.worldTreeView);
            this.worldListPage.Controls.Add(this.worldSortPanel);
            this.worldListPage.Location = new System.Drawing.Point(4, 22);
            this.worldListPage.Name = "worldListPage";
            this.worldListPage.Size = new System.Drawing.Size(384, 178);
            this.worldListPage.TabIndex = 0;
            this.worldListPage.Text = "Worlds";
            // 
            // worldTreeView
            // 
            this.worldTreeView.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right);
            this.worldTreeView.HideSelection = false;
            this.worldTreeView.ImageIndex = -1;
            this.worldTreeView.ItemHeight = 20;
            this.worldTreeView.Location = new System.Drawing.Point(0, 24);
            this.worldTreeView.Name = "worldTreeView";
            this.worldTreeView.SelectedImageIndex = -1;
            this.worldTreeView.Size = new System.Drawing.Size(384, 156);
            this.worldTreeView.TabIndex = 2;
            this.worldTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterSelect);
            // 
            // worldSortPanel
            // 
            this.worldSortPanel.Controls.Add(this.worldSortDirectionButton);
            this.worldSortPanel.Controls.Add(this.worldListSortComboBox);
            this.worldSortPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.worldSortPanel.Location = new System.Drawing.Point(0, 0);
            this.worldSortPanel.Name = "worldSortPanel";
            this.worldSortPanel.Size = new System.Drawing.Size(384, 24);
            this.worldSortPanel.TabIndex = 1;
            // 
            // worldSortDirectionButton
            // 
            this.worldSortDirectionButton.Location = new System.Drawing.Point(208, 0);
            this.worldSortDirectionButton.Name = "worldSortDirectionButton";
            this.worldSortDirectionButton.Size = new System.Drawing.Size(20, 20);
            this.worldSortDirectionButton.State = false;
            this.worldSortDirectionButton.TabIndex = 4;
            this.toolTip.SetToolTip(this.worldSortDirectionButton, "Toggle Ascending/Descending sort");
            this.worldSortDirectionButton.TwoStateButtonEvent += new global::GarroVex.TwoStateButton.TwoStateButtonEventHandler(this.worldSortDirectionButton_TwoStateButtonEvent);
            // 
            // worldListSortComboBox
            // 
            this.worldListSortComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.worldListSortComboBox.Location = new System.Drawing.Point(0, 0);
            this.worldListSortComboBox.Name = "worldListSortComboBox";
            this.worldListSortComboBox.Size = new System.Drawing.Size(208, 21);
            this.worldListSortComboBox.TabIndex = 1;
            this.toolTip.SetToolTip(this.worldListSortComboBox, "Select the list sort criteria");
            this.worldListSortComboBox.SelectedIndexChanged += new System.EventHandler(this.worldListSortComboBox_SelectedIndexChanged);
            // 
            // artListPage
            // 
            this.artListPage.Controls.Add(this.artTreeView);
            this.artListPage.Controls.Add(this.artifactSortPanel);
            this.artListPage.Location = new System.Drawing.Point(4, 22);
            this.artListPage.Name = "artListPage";
            this.artListPage.Size = new System.Drawing.Size(384, 178);
            this.artListPage.TabIndex = 2;
            this.artListPage.Text = "Art";
            // 
            // artTreeView
            // 
            this.artTreeView.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right);
            this.artTreeView.HideSelection = false;
            this.artTreeView.ImageIndex = -1;
            this.artTreeView.ItemHeight = 20;
            this.artTreeView.Location = new System.Drawing.Point(0, 24);
            this.artTreeView.Name = "artTreeView";
            this.artTreeView.SelectedImageIndex = -1;
            this.artTreeView.Size = new System.Drawing.Size(384, 156);
            this.artTreeView.TabIndex = 9;
            this.artTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterSelect);
            // 
            // artifactSortPanel
            // 
            this.artifactSortPanel.Controls.Add(this.artifactSortDirectionButton);
            this.artifactSortPanel.Controls.Add(this.artifactListSortComboBox);
            this.artifactSortPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.artifactSortPanel.Location = new System.Drawing.Point(0, 0);
            this.artifactSortPanel.Name = "artifactSortPanel";
            this.artifactSortPanel.Size = new System.Drawing.Size(384, 24);
            this.artifactSortPanel.TabIndex = 2;
            // 
            // artifactSortDirectionButton
            // 
            this.artifactSortDirectionButton.Location = new System.Drawing.Point(208, 0);
            this.artifactSortDirectionButton.Name = "artifactSortDirectionButton";
            this.artifactSortDirectionButton.Size = new System.Drawing.Size(20, 20);
            this.artifactSortDirectionButton.State = false;
            this.artifactSortDirectionButton.TabIndex = 8;
            this.artifactSortDirectionButton.TwoStateButtonEvent += new global::GarroVex.TwoStateButton.TwoStateButtonEventHandler(this.artifactSortDirectionButton_TwoStateButtonEvent);
            // 
            // artifactListSortComboBox
            // 
            this.artifactListSortComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.artifactListSortComboBox.Location = new System.Drawing.Point(0, 0);
            this.artifactListSortComboBox.Name = "artifactListSortComboBox";
            this.artifactListSortComboBox.Size = new System.Drawing.Size(208, 21);
            this.artifactListSortComboBox.TabIndex = 1;
            this.artifactListSortComboBox.SelectedIndexChanged += new System.EventHandler(this.artifactListSortComboBox_SelectedIndexChanged);
            // 
            // fleetListPage
            // 
            this.fleetListPage.Controls.Add(this.fleetTreeView);
            this.fleetListPage.Controls.Add(this.fleetSortPanel);
            this.fleetListPage.Location = new System.Drawing.Point(4, 22);
            this.fleetListPage.Name = "fleetListPage";
            this.fleetListPage.Size = new System.Drawing.Size(384, 178);
            this.fleetListPage.TabIndex = 1;
            this.fleetListPage.Text = "Fleets";
            // 
            // fleetTreeView
            // 
            this.fleetTreeView.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right);
            this.fleetTreeView.HideSelection = false;
            this.fleetTreeView.ImageIndex = -1;
            this.fleetTreeView.ItemHeight = 20;
            this.fleetTreeView.Location = new System.Drawing.Point(0, 24);
            this.fleetTreeView.Name = "fleetTreeView";
            this.fleetTreeView.SelectedImageIndex = -1;
            this.fleetTreeView.Size = new System.Drawing.Size(384, 156);
            this.fleetTreeView.TabIndex = 8;
            this.fleetTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterSelect);
            // 
            // fleetSortPanel
            // 
            this.fleetSortPanel.Controls.Add(this.fleetSortDirectionButton);
            this.fleetSortPanel.Controls.Add(this.fleetListSortComboBox);
            this.fleetSortPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.fleetSortPanel.Location = new System.Drawing.Point(0, 0);
            this.fleetSortPanel.Name = "fleetSortPanel";
            this.fleetSortPanel.Size = new System.Drawing.Size(384, 24);
            this.fleetSortPanel.TabIndex = 7;
            // 
            // fleetSortDirectionButton
            // 
            this.fleetSortDirectionButton.Location = new System.Drawing.Point(208, 0);
            this.fleetSortDirectionButton.Name = "fleetSortDirectionButton";
            this.fleetSortDirectionButton.Size = new System.Drawing.Size(20, 20);
            this.fleetSortDirectionButton.State = false;
            this.fleetSortDirectionButton.TabIndex = 6;
            this.fleetSortDirectionButton.TwoStateButtonEvent += new global::GarroVex.TwoStateButton.TwoStateButtonEventHandler(this.fleetSortDirectionButton_TwoStateButtonEvent);
            // 
            // fleetListSortComboBox
            // 
            this.fleetListSortComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fleetListSortComboBox.Location = new System.Drawing.Point(0, 0);
            this.fleetListSortComboBox.Name = "fleetListSortComboBox";
            this.fleetListSortComboBox.Size = new System.Drawing.Size(208, 21);
            this.fleetListSortComboBox.TabIndex = 1;
            this.fleetListSortComboBox.SelectedIndexChanged += new System.EventHandler(this.fleetListSortComboBox_SelectedIndexChanged);
            // 
            // playerListPage
            // 
            this.playerListPage.Controls.Add(this.playersTreeView);
            this.playerListPage.Controls.Add(this.playerSortPanel);
            this.playerListPage.Location = new System.Drawing.Point(4, 22);
            this.playerListPage.Name = "playerListPage";
            this.playerListPage.Size = new System.Drawing.Size(384, 178);
            this.playerListPage.TabIndex = 3;
            this.playerListPage.Text = "Players";
            // 
            // playersTreeView
            // 
            this.playersTreeView.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right);
            this.playersTreeView.HideSelection = false;
            this.playersTreeView.ImageList = this.iconImageList;
            this.playersTreeView.ItemHeight = 20;
            this.playersTreeView.Location = new System.Drawing.Point(0, 24);
            this.playersTreeView.Name = "playersTreeView";
            this.playersTreeView.Size = new System.Drawing.Size(384, 156);
            this.playersTreeView.TabIndex = 9;
            this.playersTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterSelect);
            // 
            // playerSortPanel
            // 
            this.playerSortPanel.Controls.Add(this.playerSortDirectionButton);
            this.playerSortPanel.Controls.Add(this.playerListSortComboBox);
            this.playerSortPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.playerSortPanel.Location = new System.Drawing.Point(0, 0);
            this.playerSortPanel.Name = "playerSortPanel";
            this.playerSortPanel.Size = new System.Drawing.Size(384, 24);
            this.playerSortPanel.TabIndex = 2;
            // 
            // playerSortDirectionButton
            // 
            this.playerSortDirectionButton.Location = new System.Drawing.Point(208, 0);
            this.playerSortDirectionButton.Name = "playerSortDirectionButton";
            this.playerSortDirectionButton.Size = new System.Drawing.Size(20, 20);
            this.playerSortDirectionButton.State = false;
            this.playerSortDirectionButton.TabIndex = 6;
            this.playerSortDirectionButton.TwoStateButtonEvent += new global::GarroVex.TwoStateButton.TwoStateButtonEventHandler(this.playerSortDirectionButton_TwoStateButtonEvent);
            // 
            // playerListSortComboBox
            // 
            this.playerListSortComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.playerListSortComboBox.Location = new System.Drawing.Point(0, 0);
            this.playerListSortComboBox.Name = "playerListSortComboBox";
            this.playerListSortComboBox.Size = new System.Drawing.Size(208, 21);
            this.playerListSortComboBox.TabIndex = 1;
            this.playerListSortComboBox.SelectedIndexChanged += new System.EventHandler(this.playerListSortComboBox_SelectedIndexChanged);
            // 
            // filterEditorPanel
            // 
            this.filterEditorPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.filterEditorPanel.Controls.Add(this.filterEditorTabControl);
            this.filterEditorPanel.Location = new System.Drawing.Point(0, 208);
            this.filterEditorPanel.Name = "filterEditorPanel";
            this.filterEditorPanel.Size = new System.Drawing.Size(424, 342);
            this.filterEditorPanel.TabIndex = 5;
            // 
            // filterEditorTabControl
            // 
            this.filterEditorTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.filterEditorTabControl.Controls.Add(this.filtersTabPage);
            this.filterEditorTabControl.Controls.Add(this.draftTabPage);
            this.filterEditorTabControl.Controls.Add(this.finalTabPage);
            this.filterEditorTabControl.Controls.Add(this.previousTabPage);
            this.filterEditorTabControl.ImageList = this.iconImageList;
            this.filterEditorTabControl.Location = new System.Drawing.Point(0, 0);
            this.filterEditorTabControl.Name = "filterEditorTabControl";
            this.filterEditorTabControl.SelectedIndex = 0;
            this.filterEditorTabControl.Size = new System.Drawing.Size(424, 342);
            this.filterEditorTabControl.TabIndex = 2;
            this.filterEditorTabControl.SelectedIndexChanged += new System.EventHandler(this.filterEditorTabControl_SelectedIndexChanged);
            // 
            // filtersTabPage
            // 
            this.filtersTabPage.Controls.Add(this.filtersPanel);
            this.filtersTabPage.ImageIndex = 33;
            this.filtersTabPage.Location = new System.Drawing.Point(4, 23);
            this.filtersTabPage.Name = "filtersTabPage";
            this.filtersTabPage.Size = new System.Drawing.Size(416, 315);
            this.filtersTabPage.TabIndex = 0;
            this.filtersTabPage.Text = "Filters";
            // 
            // filtersPanel
            // 
            this.filtersPanel.Controls.Add(this.currentInformationCheckBox);
            this.filtersPanel.Controls.Add(this.filtersGroupBox);
            this.filtersPanel.Controls.Add(this.byOwnerFiltersGroupBox);
            this.filtersPanel.Controls.Add(this.ringSettingsGroupBox);
            this.filtersPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.filtersPanel.Location = new System.Drawing.Point(0, 0);
            this.filtersPanel.Name = "filtersPanel";
            this.filtersPanel.Size = new System.Drawing.Size(416, 315);
            this.filtersPanel.TabIndex = 0;
            // 
            // currentInformationCheckBox
            // 
            this.currentInformationCheckBox.Checked = true;
            this.currentInformationCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.currentInformationCheckBox.Location = new System.Drawing.Point(8, 8);
            this.currentInformationCheckBox.Name = "currentInformationCheckBox";
            this.currentInformationCheckBox.Size = new System.Drawing.Size(232, 24);
            this.currentInformationCheckBox.TabIndex = 5;
            this.currentInformationCheckBox.Text = "Show Current Information Only";
            this.currentInformationCheckBox.CheckedChanged += new System.EventHandler(this.currentInformationCheckBox_CheckedChanged);
            // 
            // filtersGroupBox
            // 
            this.filtersGroupBox.Controls.Add(this.filterListBox);
            this.filtersGroupBox.Location = new System.Drawing.Point(8, 32);
            this.filtersGroupBox.Name = "filtersGroupBox";
            this.filtersGroupBox.Size = new System.Drawing.Size(232, 88);
            this.filtersGroupBox.TabIndex = 4;
            this.filtersGroupBox.TabStop = false;
            this.filtersGroupBox.Text = "Filters";
            // 
            // filterListBox
            // 
            this.filterListBox.Location = new System.Drawing.Point(8, 16);
            this.filterListBox.Name = "filterListBox";
            this.filterListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.filterListBox.Size = new System.Drawing.Size(216, 69);
            this.filterListBox.Sorted = true;
            this.filterListBox.TabIndex = 2;
            this.filterListBox.SelectedIndexChanged += new System.EventHandler(this.filterListBox_SelectedIndexChanged);
            // 
            // byOwnerFiltersGroupBox
            // 
            this.byOwnerFiltersGroupBox.Controls.Add(this.ownerListBox);
            this.byOwnerFiltersGroupBox.Controls.Add(this.byOwnerFiltersListBox);
            this.byOwnerFiltersGroupBox.Location = new System.Drawing.Point(8, 120);
            this.byOwnerFiltersGroupBox.Name = "byOwnerFiltersGroupBox";
            this.byOwnerFiltersGroupBox.Size = new System.Drawing.Size(232, 96);
            this.byOwnerFiltersGroupBox.TabIndex = 3;
            this.byOwnerFiltersGroupBox.TabStop = false;
            this.byOwnerFiltersGroupBox.Text = "By Owner Filters";
            // 
            // ownerListBox
            // 
            this.ownerListBox.HorizontalScrollbar = true;
            this.ownerListBox.Location = new System.Drawing.Point(128, 16);
            this.ownerListBox.Name = "ownerListBox";
            this.ownerListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.ownerListBox.Size = new System.Drawing.Size(96, 69);
            this.ownerListBox.TabIndex = 1;
            this.ownerListBox.SelectedIndexChanged += new System.EventHandler(this.filterListBox_SelectedIndexChanged);
            // 
            // byOwnerFiltersListBox
            // 
            this.byOwnerFiltersListBox.Location = new System.Drawing.Point(8, 16);
            this.byOwnerFiltersListBox.Name = "byOwnerFiltersListBox";
            this.byOwnerFiltersListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.byOwnerFiltersListBox.Size = new System.Drawing.Size(112, 69);
            this.byOwnerFiltersListBox.Sorted = true;
            this.byOwnerFiltersListBox.TabIndex = 0;
            this.byOwnerFiltersListBox.SelectedIndexChanged += new System.EventHandler(this.filterListBox_SelectedIndexChanged);
            // 
            // ringSettingsGroupBox
            // 
            this.ringSettingsGroupBox.Controls.Add(this.ringZeroComboBox);
            this.ringSettingsGroupBox.Controls.Add(this.greaterThanRingRadioButton);
            this.ringSettingsGroupBox.Controls.Add(this.lessThanRingRadioButton);
            this.ringSettingsGroupBox.Controls.Add(this.noRingFilterRadioButton);
            this.ringSettingsGroupBox.Controls.Add(this.ringLimitNumericUpDown);
            this.ringSettingsGroupBox.Location = new System.Drawing.Point(8, 216);
            this.ringSettingsGroupBox.Name = "ringSettingsGroupBox";
            this.ringSettingsGroupBox.Size = new System.Drawing.Size(232, 68);
            this.ringSettingsGroupBox.TabIndex = 1;
            this.ringSettingsGroupBox.TabStop = false;
            this.ringSettingsGroupBox.Text = "Ring Settings";
            // 
            // ringZeroComboBox
            // 
            this.ringZeroComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ringZeroComboBox.Location = new System.Drawing.Point(8, 32);
            this.ringZeroComboBox.Name = "ringZeroComboBox";
            this.ringZeroComboBox.Size = new System.Drawing.Size(88, 21);
            this.ringZeroComboBox.TabIndex = 5;
            this.ringZeroComboBox.SelectedIndexChanged += new System.EventHandler(this.ringZeroComboBox_SelectedIndexChanged);
            // 
            // greaterThanRingRadioButton
            // 
            this.greaterThanRingRadioButton.Location = new System.Drawing.Point(104, 48);
            this.greaterThanRingRadioButton.Name = "greaterThanRingRadioButton";
            this.greaterThanRingRadioButton.Size = new System.Drawing.Size(40, 16);
            this.greaterThanRingRadioButton.TabIndex = 4;
            this.greaterThanRingRadioButton.Text = ">";
            this.toolTip.SetToolTip(this.greaterThanRingRadioButton, "Show worlds greater than the specified ring limit");
            this.greaterThanRingRadioButton.CheckedChanged += new System.EventHandler(this.ringFilterRadioButton_CheckedChanged);
            // 
            // lessThanRingRadioButton
            // 
            this.lessThanRingRadioButton.Location = new System.Drawing.Point(104, 32);
            this.lessThanRingRadioButton.Name = "lessThanRingRadioButton";
            this.lessThanRingRadioButton.Size = new System.Drawing.Size(40, 16);
            this.lessThanRingRadioButton.TabIndex = 3;
            this.lessThanRingRadioButton.Text = "<=";
            this.toolTip.SetToolTip(this.lessThanRingRadioButton, "Show worlds less than or equal to the specified ring limit");
            this.lessThanRingRadioButton.CheckedChanged += new System.EventHandler(this.ringFilterRadioButton_CheckedChanged);
            // 
            // noRingFilterRadioButton
            // 
            this.noRingFilterRadioButton.Checked = true;
            this.noRingFilterRadioButton.Location = new System.Drawing.Point(104, 16);
            this.noRingFilterRadioButton.Name = "noRingFilterRadioButton";
            this.noRingFilterRadioButton.Size = new System.Drawing.Size(56, 16);
            this.noRingFilterRadioButton.TabIndex = 2;
            this.noRingFilterRadioButton.TabStop = true;
            this.noRingFilterRadioButton.Text = "None";
            this.toolTip.SetToolTip(this.noRingFilterRadioButton, "Disable Ring filtering");
            this.noRingFilterRadioButton.CheckedChanged += new System.EventHandler(this.ringFilterRadioButton_CheckedChanged);
            // 
            // ringLimitNumericUpDown
            // 
            this.ringLimitNumericUpDown.Location = new System.Drawing.Point(152, 32);
            this.ringLimitNumericUpDown.Name = "ringLimitNumericUpDown";
            this.ringLimitNumericUpDown.Size = new System.Drawing.Size(56, 20);
            this.ringLimitNumericUpDown.TabIndex = 1;
            this.toolTip.SetToolTip(this.ringLimitNumericUpDown, "Current Ring Limit");
            this.ringLimitNumericUpDown.ValueChanged += new System.EventHandler(this.ringLimitNumericUpDown_ValueChanged);
            // 
            // draftTabPage
            // 
            this.draftTabPage.Controls.Add(this.errorListView);
            this.draftTabPage.Controls.Add(this.draftSplitter);
            this.draftTabPage.Controls.Add(this.draftRichTextBox);
            this.draftTabPage.ImageIndex = 34;
            this.draftTabPage.Location = new System.Drawing.Point(4, 23);
            this.draftTabPage.Name = "draftTabPage";
            this.draftTabPage.Size = new System.Drawing.Size(416, 315);
            this.draftTabPage.TabIndex = 1;
            this.draftTabPage.Text = "Draft";
            // 
            // errorListView
            // 
            this.errorListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.errorListView.Location = new System.Drawing.Point(0, 203);
            this.errorListView.Name = "errorListView";
            this.errorListView.Size = new System.Drawing.Size(416, 112);
            this.errorListView.TabIndex = 2;
            this.errorListView.View = System.Windows.Forms.View.List;
            // 
            // draftSplitter
            // 
            this.draftSplitter.Cursor = System.Windows.Forms.Cursors.HSplit;
            this.draftSplitter.Dock = System.Windows.Forms.DockStyle.Top;
            this.draftSplitter.Location = new System.Drawing.Point(0, 200);
            this.draftSplitter.Name = "draftSplitter";
            this.draftSplitter.Size = new System.Drawing.Size(416, 3);
            this.draftSplitter.TabIndex = 1;
            this.draftSplitter.TabStop = false;
            // 
            // draftRichTextBox
            // 
            this.draftRichTextBox.ContextMenu = this.editorContextMenu;
            this.draftRichTextBox.DetectUrls = false;
            this.draftRichTextBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.draftRichTextBox.Font = new System.Drawing.Font("Courier New", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.draftRichTextBox.Location = new System.Drawing.Point(0, 0);
            this.draftRichTextBox.Name = "draftRichTextBox";
            this.draftRichTextBox.Size = new System.Drawing.Size(416, 200);
            this.draftRichTextBox.TabIndex = 0;
            this.draftRichTextBox.Text = "";
            this.draftRichTextBox.WordWrap = false;
            this.draftRichTextBox.Leave += new System.EventHandler(this.draftRichTextBox_Leave);
            this.draftRichTextBox.TextChanged += new System.EventHandler(this.draftRichTextBox_TextChanged);
            this.draftRichTextBox.SelectionChanged += new System.EventHandler(this.draftRichTextBox_SelectionChanged);
            this.draftRichTextBox.Enter += new System.EventHandler(this.draftRichTextBox_Enter);
            // 
            // editorContextMenu
            // 
            this.editorContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.cutMenuItem,
            this.copyMenuItem,
            this.pasteMenuItem,
            this.menuItem2,
            this.selectAllMenuItem});
            // 
            // cutMenuItem
            // 
            this.cutMenuItem.Index = 0;
            this.cutMenuItem.ShowShortcut = false;
            this.cutMenuItem.Text = "Cu&t";
            this.cutMenuItem.Click += new System.EventHandler(this.cutMenuItem_Click);
            // 
            // copyMenuItem
            // 
            this.copyMenuItem.Index = 1;
            this.copyMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlIns;
            this.copyMenuItem.ShowShortcut = false;
            this.copyMenuItem.Text = "&Copy";
            this.copyMenuItem.Click += new System.EventHandler(this.copyMenuItem_Click);
            // 
            // pasteMenuItem
            // 
            this.pasteMenuItem.Index = 2;
            this.pasteMenuItem.Shortcut = System.Windows.Forms.Shortcut.ShiftIns;
            this.pasteMenuItem.ShowShortcut = false;
            this.pasteMenuItem.Text = "&Paste";
            this.pasteMenuItem.Click += new System.EventHandler(this.pasteMenuItem_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 3;
            this.menuItem2.Text = "-";
            // 
            // selectAllMenuItem
            // 
            this.selectAllMenuItem.Index = 4;
            this.selectAllMenuItem.Text = "Select &All";
            this.selectAllMenuItem.Click += new System.EventHandler(this.selectAllMenuItem_Click);
            // 
            // finalTabPage
            // 
            this.finalTabPage.Controls.Add(this.finalRichTextBox);
            this.finalTabPage.ImageIndex = 35;
            this.finalTabPage.Location = new System.Drawing.Point(4, 23);
            this.finalTabPage.Name = "finalTabPage";
            this.finalTabPage.Size = new System.Drawing.Size(416, 315);
            this.finalTabPage.TabIndex = 2;
            this.finalTabPage.Text = "Final";
            // 
            // finalRichTextBox
            // 
            this.finalRichTextBox.ContextMenu = this.editorContextMenu;
            this.finalRichTextBox.DetectUrls = false;
            this.finalRichTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.finalRichTextBox.Font = new System.Drawing.Font("Courier New", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.finalRichTextBox.Location = new System.Drawing.Point(0, 0);
            this.finalRichTextBox.Name = "finalRichTextBox";
            this.finalRichTextBox.ReadOnly = true;
            this.finalRichTextBox.Size = new System.Drawing.Size(416, 315);
            this.finalRichTextBox.TabIndex = 1;
            this.finalRichTextBox.Text = "";
            this.finalRichTextBox.WordWrap = false;
            this.finalRichTextBox.Leave += new System.EventHandler(this.finalRichTextBox_Leave);
            this.finalRichTextBox.SelectionChanged += new System.EventHandler(this.finalRichTextBox_SelectionChanged);
            this.finalRichTextBox.Enter += new System.EventHandler(this.finalRichTextBox_Enter);
            // 
            // previousTabPage
            // 
            this.previousTabPage.Controls.Add(this.previousRichTextBox);
            this.previousTabPage.Location = new System.Drawing.Point(4, 23);
            this.previousTabPage.Name = "previousTabPage";
            this.previousTabPage.Size = new System.Drawing.Size(416, 315);
            this.previousTabPage.TabIndex = 3;
            this.previousTabPage.Text = "Previous";
            // 
            // previousRichTextBox
            // 
            this.previousRichTextBox.ContextMenu = this.editorContextMenu;
            this.previousRichTextBox.DetectUrls = false;
            this.previousRichTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.previousRichTextBox.Font = new System.Drawing.Font("Courier New", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.previousRichTextBox.Location = new System.Drawing.Point(0, 0);
            this.previousRichTextBox.Name = "previousRichTextBox";
            this.previousRichTextBox.ReadOnly = true;
            this.previousRichTextBox.Size = new System.Drawing.Size(416, 315);
            this.previousRichTextBox.TabIndex = 1;
            this.previousRichTextBox.Text = "";
            this.previousRichTextBox.WordWrap = false;
            this.previousRichTextBox.Leave += new System.EventHandler(this.previousRichTextBox_Leave);
            this.previousRichTextBox.SelectionChanged += new System.EventHandler(this.previousRichTextBox_SelectionChanged);
            this.previousRichTextBox.Enter += new System.EventHandler(this.previousRichTextBox_Enter);
            // 
            // mapPanel
            // 
            this.mapPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mapPanel.AutoScroll = true;
            this.mapPanel.BackColor = System.Drawing.SystemColors.Control;
            this.mapPanel.Controls.Add(this.mapToolBarPanel);
            this.mapPanel.Controls.Add(this.mapHostPanel);
            this.mapPanel.Location = new System.Drawing.Point(400, 0);
            this.mapPanel.Name = "mapPanel";
            this.mapPanel.Size = new System.Drawing.Size(392, 550);
            this.mapPanel.TabIndex = 4;
            // 
            // mapToolBarPanel
            // 
            this.mapToolBarPanel.Controls.Add(this.FindTextBox);
            this.mapToolBarPanel.Controls.Add(this.mapToolBar);
            this.mapToolBarPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.mapToolBarPanel.Location = new System.Drawing.Point(0, 0);
            this.mapToolBarPanel.Name = "mapToolBarPanel";
            this.mapToolBarPanel.Size = new System.Drawing.Size(392, 25);
            this.mapToolBarPanel.TabIndex = 2;
            // 
            // FindTextBox
            // 
            this.FindTextBox.Location = new System.Drawing.Point(0, 4);
            this.FindTextBox.Name = "FindTextBox";
            this.FindTextBox.TabIndex = 1;
            this.FindTextBox.Text = "";
            this.toolTip.SetToolTip(this.FindTextBox, "Find on map entry field");
            this.FindTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FindTextBox_KeyDown);
            this.FindTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FindTextBox_KeyPress);
            this.FindTextBox.TextChanged += new System.EventHandler(this.FindTextBox_TextChanged);
            this.FindTextBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FindTextBox_MouseUp);
            this.FindTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FindTextBox_KeyUp);
            this.FindTextBox.Enter += new System.EventHandler(this.FindTextBox_Enter);
            // 
            // mapToolBar
            // 
            this.mapToolBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mapToolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.findOnMapToolBarButton,
            this.toolBarButton4,
            this.openMapToolBarButton,
            this.saveMapToolBarButton,
            this.toolBarButton1,
            this.zoomInToolBarButton,
            this.zoomOutToolBarButton,
            this.toolBarButton2,
            this.mapFontToolBarButton,
            this.canvasSizeToolBarButton,
            this.colorByTeamToolBarButton,
            this.showOwnersToolBarButton});
            this.mapToolBar.Dock = System.Windows.Forms.DockStyle.None;
            this.mapToolBar.DropDownArrows = true;
            this.mapToolBar.ImageList = this.iconImageList;
            this.mapToolBar.Location = new System.Drawing.Point(104, 0);
            this.mapToolBar.Name = "mapToolBar";
            this.mapToolBar.ShowToolTips = true;
            this.mapToolBar.Size = new System.Drawing.Size(393, 28);
            this.mapToolBar.TabIndex = 0;
            this.mapToolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.mapToolBar_ButtonClick);
            // 
            // findOnMapToolBarButton
            // 
            this.findOnMapToolBarButton.ImageIndex = 52;
            this.findOnMapToolBarButton.ToolTipText = "Find";
            // 
            // toolBarButton4
            // 
            this.toolBarButton4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // openMapToolBarButton
            // 
            this.openMapToolBarButton.ImageIndex = 30;
            this.openMapToolBarButton.ToolTipText = "Open map file";
            // 
            // saveMapToolBarButton
            // 
            this.saveMapToolBarButton.ImageIndex = 31;
            this.saveMapToolBarButton.ToolTipText = "Save map file";
            // 
            // toolBarButton1
            // 
            this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // zoomInToolBarButton
            // 
            this.zoomInToolBarButton.DropDownMenu = this.zoomContextMenu;
            this.zoomInToolBarButton.ImageIndex = 36;
            this.zoomInToolBarButton.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
            this.zoomInToolBarButton.ToolTipText = "Zoom map in";
            // 
            // zoomContextMenu
            // 
            this.zoomContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.zoom50MenuItem,
            this.zoom75MenuItem,
            this.zoomc100MenuItem,
            this.zoom150MenuItem,
            this.zoom200MenuItem,
            this.menuItem25,
            this.customZoomMenuItem});
            // 
            // zoom50MenuItem
            // 
            this.zoom50MenuItem.Index = 0;
            this.zoom50MenuItem.Text = "Zoom to 50%";
            this.zoom50MenuItem.Click += new System.EventHandler(this.zoom50MenuItem_Click);
            // 
            // zoom75MenuItem
            // 
            this.zoom75MenuItem.Index = 1;
            this.zoom75MenuItem.Text = "Zoom to 75%";
            this.zoom75MenuItem.Click += new System.EventHandler(this.zoom75MenuItem_Click);
            // 
            // zoomc100MenuItem
            // 
            this.zoomc100MenuItem.Index = 2;
            this.zoomc100MenuItem.Text = "Zoom to 100%";
            this.zoomc100MenuItem.Click += new System.EventHandler(this.zoom100MenuItem_Click);
            // 
            // zoom150MenuItem
            // 
            this.zoom150MenuItem.Index = 3;
            this.zoom150MenuItem.Text = "Zoom to 150%";
            this.zoom150MenuItem.Click += new System.EventHandler(this.zoom150MenuItem_Click);
            // 
            // zoom200MenuItem
            // 
            this.zoom200MenuItem.Index = 4;
            this.zoom200MenuItem.Text = "Zoom to 200%";
            this.zoom200MenuItem.Click += new System.EventHandler(this.zoom200MenuItem_Click);
            // 
            // menuItem25
            // 
            this.menuItem25.Index = 5;
            this.menuItem25.Text = "-";
            // 
            // customZoomMenuItem
            // 
            this.customZoomMenuItem.Index = 6;
            this.customZoomMenuItem.Text = "Custom Zoom...";
            this.customZoomMenuItem.Click += new System.EventHandler(this.zoomMapMenuItem_Click);
            // 
            // zoomOutToolBarButton
            // 
            this.zoomOutToolBarButton.DropDownMenu = this.zoomContextMenu;
            this.zoomOutToolBarButton.ImageIndex = 37;
            this.zoomOutToolBarButton.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
            this.zoomOutToolBarButton.ToolTipText = "Zoom map out";
            // 
            // toolBarButton2
            // 
            this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // mapFontToolBarButton
            // 
            this.mapFontToolBarButton.ImageIndex = 38;
            this.mapFontToolBarButton.ToolTipText = "Change Map Font...";
            // 
            // canvasSizeToolBarButton
            // 
            this.canvasSizeToolBarButton.ImageIndex = 39;
            this.canvasSizeToolBarButton.ToolTipText = "Change canvas size...";
            // 
            // colorByTeamToolBarButton
            // 
            this.colorByTeamToolBarButton.ImageIndex = 42;
            this.colorByTeamToolBarButton.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            this.colorByTeamToolBarButton.ToolTipText = "Color by team";
            // 
            // showOwnersToolBarButton
            // 
            this.showOwnersToolBarButton.ImageIndex = 43;
            this.showOwnersToolBarButton.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            this.showOwnersToolBarButton.ToolTipText = "Show owners";
            // 
            // mapHostPanel
            // 
            this.mapHostPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mapHostPanel.BackColor = System.Drawing.Color.Black;
            this.mapHostPanel.Location = new System.Drawing.Point(0, 24);
            this.mapHostPanel.Name = "mapHostPanel";
            this.mapHostPanel.Size = new System.Drawing.Size(392, 525);
            this.mapHostPanel.TabIndex = 1;
            // 
            // mapContextMenu
            // 
            this.mapContextMenu.Popup += new System.EventHandler(this.mapContextMenu_Popup);
            // 
            // mainPanel
            // 
            this.mainPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mainPanel.Controls.Add(this.mapPanel);
            this.mainPanel.Controls.Add(this.listsPanel);
            this.mainPanel.Location = new System.Drawing.Point(0, 32);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Size = new System.Drawing.Size(792, 550);
            this.mainPanel.TabIndex = 7;
            // 
            // statusBar
            // 
            this.statusBar.Location = new System.Drawing.Point(0, 581);
            this.statusBar.Name = "statusBar";
            this.statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.infoAreaPanel,
            this.zoomPanel});
            this.statusBar.ShowPanels = true;
            this.statusBar.Size = new System.Drawing.Size(792, 22);
            this.statusBar.TabIndex = 9;
            this.statusBar.DrawItem += new System.Windows.Forms.StatusBarDrawItemEventHandler(this.statusBar_DrawItem);
            // 
            // infoAreaPanel
            // 
            this.infoAreaPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
            this.infoAreaPanel.Style = System.Windows.Forms.StatusBarPanelStyle.OwnerDraw;
            this.infoAreaPanel.Width = 766;
            // 
            // zoomPanel
            // 
            this.zoomPanel.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
            this.zoomPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            this.zoomPanel.Width = 10;
            // 
            // mainMenu
            // 
            this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.fileMenuItem,
            this.editMenuItem,
            this.viewsMenuItem,
            this.actionsMenuItem,
            this.helpMenuItem});
            // 
            // fileMenuItem
            // 
            this.fileMenuItem.Index = 0;
            this.fileMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.openGameMenuItem,
            this.preferencesMenuItem,
            this.setupWizardMenuItem,
            this.menuItem8,
            this.openMapMenuItem,
            this.saveMapMenuItem,
            this.saveMapAsMenuItem,
            this.exportMapMenuItem,
            this.menuItem13,
            this.openOrderFileMenuItem,
            this.newOrderFileMenuItem,
            this.saveOrderFileMenuItem,
            this.saveOrderFileAsMenuItem,
            this.menuItem11,
            this.submitOrdersMenuItem,
            this.menuItem23,
            this.exitMenuItem});
            this.fileMenuItem.Text = "&File";
            // 
            // openGameMenuItem
            // 
            this.openGameMenuItem.Index = 0;
            this.openGameMenuItem.Text = "Open Game...";
            this.openGameMenuItem.Click += new System.EventHandler(this.openGameMenuItem_Click);
            // 
            // preferencesMenuItem
            // 
            this.preferencesMenuItem.Index = 1;
            this.preferencesMenuItem.Text = "Settings...";
            this.preferencesMenuItem.Click += new System.EventHandler(this.preferencesMenuItem_Click);
            // 
            // setupWizardMenuItem
            // 
            this.setupWizardMenuItem.Index = 2;
            this.setupWizardMenuItem.Text = "Setup Wizard...";
            this.setupWizardMenuItem.Click += new System.EventHandler(this.setupWizardMenuItem_Click);
            // 
            // menuItem8
            // 
            this.menuItem8.Index = 3;
            this.menuItem8.Text = "-";
            // 
            // openMapMenuItem
            // 
            this.openMapMenuItem.Index = 4;
            this.openMapMenuItem.Text = "Open Map...";
            this.openMapMenuItem.Click += new System.EventHandler(this.openMapMenuItem_Click);
            // 
            // saveMapMenuItem
            // 
            this.saveMapMenuItem.Enabled = false;
            this.saveMapMenuItem.Index = 5;
            this.saveMapMenuItem.Text = "Save Map";
            this.saveMapMenuItem.Click += new System.EventHandler(this.saveMapMenuItem_Click);
            // 
            // saveMapAsMenuItem
            // 
            this.saveMapAsMenuItem.Enabled = false;
            this.saveMapAsMenuItem.Index = 6;
            this.saveMapAsMenuItem.Text = "Save Map As...";
            this.saveMapAsMenuItem.Click += new System.EventHandler(this.saveMapAsMenuItem_Click);
            // 
            // exportMapMenuItem
            // 
            this.exportMapMenuItem.Index = 7;
            this.exportMapMenuItem.Text = "Export Map...";
            this.exportMapMenuItem.Click += new System.EventHandler(this.exportMapMenuItem_Click);
            // 
            // menuItem13
            // 
            this.menuItem13.Index = 8;
            this.menuItem13.Text = "-";
            // 
            // openOrderFileMenuItem
            // 
            this.openOrderFileMenuItem.Index = 9;
            this.openOrderFileMenuItem.Text = "Open Order File...";
            this.openOrderFileMenuItem.Click += new System.EventHandler(this.openOrderFileMenuItem_Click);
            // 
            // newOrderFileMenuItem
            // 
            this.newOrderFileMenuItem.Index = 10;
            this.newOrderFileMenuItem.Text = "New Order File";
            this.newOrderFileMenuItem.Click += new System.EventHandler(this.newOrderFileMenuItem_Click);
            // 
            // saveOrderFileMenuItem
            // 
            this.saveOrderFileMenuItem.Index = 11;
            this.saveOrderFileMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
            this.saveOrderFileMenuItem.Text = "Save Order File";
            this.saveOrderFileMenuItem.Click += new System.EventHandler(this.saveOrderFileMenuItem_Click);
            // 
            // saveOrderFileAsMenuItem
            // 
            this.saveOrderFileAsMenuItem.Index = 12;
            this.saveOrderFileAsMenuItem.Text = "Save Order File As...";
            this.saveOrderFileAsMenuItem.Click += new System.EventHandler(this.saveOrderFileAsMenuItem_Click);
            // 
            // menuItem11
            // 
            this.menuItem11.Index = 13;
            this.menuItem11.Text = "-";
            // 
            // submitOrdersMenuItem
            // 
            this.submitOrdersMenuItem.Index = 14;
            this.submitOrdersMenuItem.Text = "Submit Orders";
            this.submitOrdersMenuItem.Click += new System.EventHandler(this.submitOrdersMenuItem_Click);
            // 
            // menuItem23
            // 
            this.menuItem23.Index = 15;
            this.menuItem23.Text = "-";
            // 
            // exitMenuItem
            // 
            this.exitMenuItem.Index = 16;
            this.exitMenuItem.Text = "Exit";
            this.exitMenuItem.Click += new System.EventHandler(this.exitMenuItem_Click);
            // 
            // editMenuItem
            // 
            this.editMenuItem.Index = 1;
            this.editMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.editUndoMenuItem,
            this.editRedoMenuItem,
            this.menuItem7,
            this.editCutMenuItem,
            this.editCopyMenuItem,
            this.editPasteMenuItem,
            this.menuItem4,
            this.editSelectAllMenuItem,
            this.menuItem12,
            this.findOnMapMenuItem});
            this.editMenuItem.Text = "&Edit";
            // 
            // editUndoMenuItem
            // 
            this.editUndoMenuItem.Index = 0;
            this.editUndoMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlZ;
            this.editUndoMenuItem.Text = "&Undo";
            this.editUndoMenuItem.Click += new System.EventHandler(this.editUndoMenuItem_Click);
            // 
            // editRedoMenuItem
            // 
            this.editRedoMenuItem.Index = 1;
            this.editRedoMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlY;
            this.editRedoMenuItem.Text = "&Redo";
            this.editRedoMenuItem.Click += new System.EventHandler(this.editRedoMenuItem_Click);
            // 
            // menuItem7
            // 
            this.menuItem7.Index = 2;
            this.menuItem7.Text = "-";
            // 
            // editCutMenuItem
            // 
            this.editCutMenuItem.Index = 3;
            this.editCutMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
            this.editCutMenuItem.Text = "Cu&t";
            this.editCutMenuItem.Click += new System.EventHandler(this.cutMenuItem_Click);
            // 
            // editCopyMenuItem
            // 
            this.editCopyMenuItem.Index = 4;
            this.editCopyMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
            this.editCopyMenuItem.Text = "&Copy";
            this.editCopyMenuItem.Click += new System.EventHandler(this.copyMenuItem_Click);
            // 
            // editPasteMenuItem
            // 
            this.editPasteMenuItem.Index = 5;
            this.editPasteMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
            this.editPasteMenuItem.Text = "&Paste";
            this.editPasteMenuItem.Click += new System.EventHandler(this.pasteMenuItem_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 6;
            this.menuItem4.Text = "-";
            // 
            // editSelectAllMenuItem
            // 
            this.editSelectAllMenuItem.Index = 7;
            this.editSelectAllMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
            this.editSelectAllMenuItem.Text = "Select &All";
            this.editSelectAllMenuItem.Click += new System.EventHandler(this.selectAllMenuItem_Click);
            // 
            // menuItem12
            // 
            this.menuItem12.Index = 8;
            this.menuItem12.Text = "-";
            // 
            // findOnMapMenuItem
            // 
            this.findOnMapMenuItem.Index = 9;
            this.findOnMapMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlF;
            this.findOnMapMenuItem.Text = "Find on &Map";
            this.findOnMapMenuItem.Click += new System.EventHandler(this.findOnMapMenuItem_Click);
            // 
            // viewsMenuItem
            // 
            this.viewsMenuItem.Index = 2;
            this.viewsMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.expandAllMenuItem,
            this.collapseAllMenuItem,
            this.menuItem10,
            this.zoom100MenuItem,
            this.zoomMapMenuItem,
            this.menuItem28,
            this.showOwnersMenuItem,
            this.showByTeamMenuItem,
            this.menuItem29,
            this.showAnimationsMenuItem,
            this.showCometsMenuItem,
            this.resizeMooseWithWindowMenuItem,
            this.showStarfieldMenuItem});
            this.viewsMenuItem.Text = "&Views";
            this.viewsMenuItem.Popup += new System.EventHandler(this.viewsMenuItem_Popup);
            // 
            // expandAllMenuItem
            // 
            this.expandAllMenuItem.Index = 0;
            this.expandAllMenuItem.Text = "Expand All";
            this.expandAllMenuItem.Click += new System.EventHandler(this.expandAllMenuItem_Click);
            // 
            // collapseAllMenuItem
            // 
            this.collapseAllMenuItem.Index = 1;
            this.collapseAllMenuItem.Text = "Collapse All";
            this.collapseAllMenuItem.Click += new System.EventHandler(this.collapseAllMenuItem_Click);
            // 
            // menuItem10
            // 
            this.menuItem10.Index = 2;
            this.menuItem10.Text = "-";
            // 
            // zoom100MenuItem
            // 
            this.zoom100MenuItem.Index = 3;
            this.zoom100MenuItem.Text = "Zoom 100%";
            this.zoom100MenuItem.Click += new System.EventHandler(this.zoom100MenuItem_Click);
            // 
            // zoomMapMenuItem
            // 
            this.zoomMapMenuItem.Index = 4;
            this.zoomMapMenuItem.Text = "Zoom Map...";
            this.zoomMapMenuItem.Click += new System.EventHandler(this.zoomMapMenuItem_Click);
            // 
            // menuItem28
            // 
            this.menuItem28.Index = 5;
            this.menuItem28.Text = "-";
            // 
            // showOwnersMenuItem
            // 
            this.showOwnersMenuItem.Index = 6;
            this.showOwnersMenuItem.Text = "Show Owners On Map";
            this.showOwnersMenuItem.Click += new System.EventHandler(this.showOwnersMenuItem_Click);
            // 
            // showByTeamMenuItem
            // 
            this.showByTeamMenuItem.Index = 7;
            this.showByTeamMenuItem.Text = "Color Map by Team";
            this.showByTeamMenuItem.Click += new System.EventHandler(this.showByTeamMenuItem_Click);
            // 
            // menuItem29
            // 
            this.menuItem29.Index = 8;
            this.menuItem29.Text = "-";
            // 
            // showAnimationsMenuItem
            // 
            this.showAnimationsMenuItem.Index = 9;
            this.showAnimationsMenuItem.Text = "Show Animations";
            this.showAnimationsMenuItem.Click += new System.EventHandler(this.showAnimationsMenuItem_Click);
            // 
            // showCometsMenuItem
            // 
            this.showCometsMenuItem.Index = 10;
            this.showCometsMenuItem.Text = "Show Comets";
            this.showCometsMenuItem.Click += new System.EventHandler(this.showCometsMenuItem_Click);
            // 
            // resizeMooseWithWindowMenuItem
            // 
            this.resizeMooseWithWindowMenuItem.Index = 11;
            this.resizeMooseWithWindowMenuItem.Text = "Show Ghost Moose Background";
            this.resizeMooseWithWindowMenuItem.Click += new System.EventHandler(this.resizeMooseWithWindowMenuItem_Click);
            // 
            // showStarfieldMenuItem
            // 
            this.showStarfieldMenuItem.Index = 12;
            this.showStarfieldMenuItem.Text = "Show Starfield";
            this.showStarfieldMenuItem.Click += new System.EventHandler(this.showStarfieldMenuItem_Click);
            // 
            // actionsMenuItem
            // 
            this.actionsMenuItem.Index = 3;
            this.actionsMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.generateOrderTemplateMenuItem});
            this.actionsMenuItem.Text = "&Actions";
            // 
            // generateOrderTemplateMenuItem
            // 
            this.generateOrderTemplateMenuItem.Index = 0;
            this.generateOrderTemplateMenuItem.Text = "Generate Order Template";
            this.generateOrderTemplateMenuItem.Click += new System.EventHandler(this.generateOrderTemplateMenuItem_Click);
            // 
            // helpMenuItem
            // 
            this.helpMenuItem.Index = 4;
            this.helpMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.starConRulesMenuItem,
            this.aboutMenuItem});
            this.helpMenuItem.Text = "&Help";
            // 
            // aboutMenuItem
            // 
            this.aboutMenuItem.Index = 1;
            this.aboutMenuItem.Text = "About...";
            this.aboutMenuItem.Click += new System.EventHandler(this.aboutMenuItem_Click);
            // 
            // scrollTimer
            // 
            this.scrollTimer.Interval = 5;
            this.scrollTimer.Tick += new System.EventHandler(this.scrollTimer_Tick);
            // 
            // animationTimer
            // 
            this.animationTimer.Interval = 500;
            this.animationTimer.Tick += new System.EventHandler(this.animationTimer_Tick);
            // 
            // mapToolTip
            // 
            this.mapToolTip.AutomaticDelay = 2000;
            this.mapToolTip.AutoPopDelay = 20000;
            this.mapToolTip.InitialDelay = 2000;
            this.mapToolTip.ReshowDelay = 1000;
            this.mapToolTip.ShowAlways = true;
            // 
            // toolTipTimer
            // 
            this.toolTipTimer.Interval = 200;
            this.toolTipTimer.Tick += new System.EventHandler(this.toolTipTimer_Tick);
            // 
            // toolTipEndtimer
            // 
            this.toolTipEndtimer.Interval = 10000;
            this.toolTipEndtimer.Tick += new System.EventHandler(this.toolTipEndtimer_Tick);
            // 
            // fontDialog
            // 
            this.fontDialog.FixedPitchOnly = true;
            this.fontDialog.FontMustExist = true;
            this.fontDialog.ShowApply = true;
            this.fontDialog.ShowEffects = false;
            this.fontDialog.Apply += new System.EventHandler(this.fontDialog_Apply);
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.FileName = "doc1";
            // 
            // starConRulesMenuItem
            // 
            this.starConRulesMenuItem.Index = 0;
            this.starConRulesMenuItem.Text = "StarCon Rules...";
            this.starConRulesMenuItem.Click += new System.EventHandler(this.starConRulesMenuItem_Click);
            // 
            // GarroVex
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(792, 603);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.mainToolBar);
            this.Controls.Add(this.mainPanel);
            this.Menu = this.mainMenu;
            this.Name = "GarroVex";
            this.Text = "GarroVex";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.GarroVex_Closing);
            this.Load += new System.EventHandler(this.GarroVex_Load);
            this.listsPanel.ResumeLayout(false);
            this.listTabControl.ResumeLayout(false);
            this.worldListPage.ResumeLayout(false);
            this.worldSortPanel.ResumeLayout(false);
            this.artListPage.ResumeLayout(false);
            this.artifactSortPanel.ResumeLayout(false);
            this.fleetListPage.ResumeLayout(false);
            this.fleetSortPanel.ResumeLayout(false);
            this.playerListPage.ResumeLayout(false);
            this.playerSortPanel.ResumeLayout(false);
            this.filterEditorPanel.ResumeLayout(false);
            this.filterEditorTabControl.ResumeLayout(false);
            this.filtersTabPage.ResumeLayout(false);
            this.filtersPanel.ResumeLayout(false);
            this.filtersGroupBox.ResumeLayout(false);
            this.byOwnerFiltersGroupBox.ResumeLayout(false);
            this.ringSettingsGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ringLimitNumericUpDown)).EndInit();
            this.draftTabPage.ResumeLayout(false);
            this.finalTabPage.ResumeLayout(false);
            this.previousTabPage.ResumeLayout(false);
            this.mapPanel.ResumeLayout(false);
            this.mapToolBarPanel.ResumeLayout(false);
            this.mainPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.infoAreaPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.zoomPanel)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private void splitter2_SplitterMoved(object sender, SplitterEventArgs e)
        {
        }

        /// <summary>
        /// Places a collapsible splitter between two sibling controls, docking control1 to the left
        /// or top and letting control2 fill the rest. It throws ArgumentException when the controls
        /// have different parents.
        /// </summary>
        public static Splitter AddSplitter(Control control1, Control control2, bool vertical)
		{
			Control parent = control1.Parent;
			if(parent != control2.Parent)
			{			
				throw new ArgumentException("Both controls must be placed on the same Containter");
			}
			else
			{
                parent.SuspendLayout();
                // Docking is laid out from the highest child index down, so the Fill control must
                // end at index 0 to receive only the space left after control1 and the splitter
                // are docked.
                if (parent.Controls.IndexOf(control2) > parent.Controls.IndexOf(control1))
                {
                    parent.Controls.SetChildIndex(control2, 0);  
                } 
                Furty.Windows.Forms.CollapsibleSplitter split = new Furty.Windows.Forms.CollapsibleSplitter();
                split.Dock = DockStyle.Left;
                // Collapsing the splitter hides control1, which is the list side or the upper tab
                // control.
                split.ControlToHide = control1;
				control2.Dock = DockStyle.Fill;
                if (vertical)
                {
                    control1.Dock = DockStyle.Left;
                    split.Dock = DockStyle.Left;
                    split.Width = 6;
                }
                else
                {
                    control1.Dock = DockStyle.Top;
                    split.Dock = DockStyle.Top;
                    split.Height = 6;
                    split.Cursor = Cursors.HSplit;
                }
				parent.Controls.Add(split);
				// Index 1 places the splitter between control2 at index 0 and control1 above it,
				// so control1 docks first and the splitter then docks against it.
				parent.Controls.SetChildIndex(split, 1);
				parent.ResumeLayout();
                return split;
			}
		}
 
        /// <summary>
        /// Loads every embedded .bmp, .jpg, .ico and .cur resource into BitmapResources under its
        /// full manifest name; other resources are skipped.
        /// </summary>
        private void loadBitmaps()
        {

            Assembly currentAssembly = Assembly.GetExecutingAssembly();
            String[] resourceList = currentAssembly.GetManifestResourceNames();
            Stream stream = null;
            foreach (string table in resourceList)
            {
                if (table.EndsWith(".bmp"))
                {
                    stream = currentAssembly.GetManifestResourceStream(table);
                    if (stream != null)
                    {
                        // The decoded image is copied into a new Bitmap so the stream can be
                        // closed; an image read straight from a stream needs that stream to stay
                        // open.
                        this.BitmapResources.Add(table, new Bitmap((Bitmap)System.Drawing.Image.FromStream(stream)));
                        stream.Close();
                        stream = null;
                    }
                }
                // Starts a second if/else chain, so .jpg, .ico and .cur are tested for every name,
                // including .bmp names, which match none of them.
                if (table.EndsWith(".jpg"))
                {
                    stream = currentAssembly.GetManifestResourceStream(table);
                    if (stream != null)
                    {
                        this.BitmapResources.Add(table, new Bitmap((Bitmap)System.Drawing.Image.FromStream(stream)));
                        stream.Close();
                        stream = null;
                    }
                }
                else if (table.EndsWith(".ico"))
                {
                    stream = currentAssembly.GetManifestResourceStream(table);
                    if (stream != null)
                    {
                        this.BitmapResources.Add(table, new Icon(stream));
                        stream.Close();
                        stream = null;
                    }
                }
                else if (table.EndsWith(".cur"))
                {
                    stream = currentAssembly.GetManifestResourceStream(table);
                    if (stream != null)
                    {
                        this.BitmapResources.Add(table, new Cursor(stream));
                        stream.Close();
                        stream = null;
                    }
                }
            }
        }
		private void openGameMenuItem_Click(object sender, System.EventArgs e)
		{
            // Rebuilt on every Open Game before the dialog runs.
            this.QuoteStyle = new Regex(@"^QUOTESTYLE=\\(?<1>\S+)\\", RegexOptions.Compiled);
			OpenGameDialog dialog = new OpenGameDialog(this);
			DialogResult result = dialog.ShowDialog();
            dialog.Dispose();
            if (result == DialogResult.OK)
			{
				// A new turn is processed only when the dialog returns OK.
				this.runGameTurn();
			}
            dialog.Dispose();
		}
  /// <summary>
  /// Run the turn for the game.
  /// </summary>
 		public void runGameTurn()
		{
            // Copies the saved display options onto the map view, throws away the current game
            // data, builds a new GameStore for the profile's turn behind a modal progress dialog,
            // and refreshes the lists, title and controls.
            MapView.OptionShowOwners = Profile.Current.ShowOwnersOnMap;
            MapView.OptionShowByTeam = Profile.Current.ShowMapByTeam;
            MapView.OptionShowComets = Profile.Current.ShowComets;
            MapView.OptionShowAnimations = Profile.Current.ShowAnimations;
            MapView.OptionShowStarfield = Profile.Current.ShowStarfield;
            MapView.OptionResizeMooseWithWindow = Profile.Current.ShowGhostMoose;
            this.animationTimer.Stop();
            if (GameStore.GameStoreValid)
            {
                // Marking the old store invalid before updateUI makes it clear the trees and lists
                // without repopulating them, and updateControls then disables the game-dependent
                // controls while the new turn loads.
                GameStore.GameStoreValid = false;
                this.updateUI();
                this.updateControls();
            }
			ProcessTurnSheetProgressDialog progress = new ProcessTurnSheetProgressDialog(this);
            this.GameStore = new GameStore(this, Profile.Current.CurrentTurn, GameName, progress);
			// Shown modally, so the code below runs only after the dialog closes.
			progress.ShowDialog();

			if(GameStore.GameStoreValid)
			{
				this.updateUI();
				this.animationTimer.Start();
                // The reminder appears only for a due date that has not passed. Days are rounded
                // up: 1 day 3 hours left reports 2 days, and 5 hours left reports 1 day.
                if (this.GameStore.DueDate >= DateTime.Now)
                {
                    TimeSpan remaining = this.GameStore.DueDate - DateTime.Now;
                    int daysLeft = remaining.Days + 1;
                    MessageBox.Show("Turn due on: " + this.GameStore.DueDate.ToLongDateString() +
                        ". You have " + daysLeft.ToString() + " day" + ((daysLeft > 1) ? "s" : "") + " left.",
                        "Due Date", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            else
            {
                MessageBox.Show("Sorry an error ocurred while processing the turn.", "Processing Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
			// Title and controls are refreshed whether processing succeeded or failed.
			this.setTitle();
			this.updateControls();
		}

		public void setTitle()
		{
            // With a valid store the caption shows the game name and the full map path; otherwise
            // it falls back to Title.
            if (GameStore.GameStoreValid)
            {
                this.Text = "StarCon Analyzer - " + GameName +
                    " - " + Profile.Current.MapFilePath + Profile.Current.MapFileName;

            }
            else this.Text = Title;
		}
		/* Initialize Regular Expression Parsers
		 */
		private static bool _regExInit = false;
        /// <summary>
        /// Builds the line parsers for the report format of the given game type. The StarWeb set is
        /// built on a StarWeb call unless it is still in place, guarded by the static flag, which
        /// the StarCon set clears. The StarCon set is rebuilt on every call. Fields one format
        /// doesn't use keep whatever they held before.
        /// </summary>
        public void initRegularExpressionParsers(GameStore.GameTypes gameType)
        {
            if (gameType == GameStore.GameTypes.StarWeb)
            {
                if (!_regExInit)
                {
                    // Reads a player line of the form "[name]: type", with an optional quoted real
                    // name and an optional angle-bracketed contact field after it.
                    this.PlayerInfo = new Regex(@"^\[(?<playerName>\S+)\]\: (?<playerType>\S+)\s*(""(?<realName>.+)"")?\s*(\<(?<emailAddress>.+)\>)?.*", RegexOptions.Compiled);
                    // Example trace: "W12 (3,4) [X] (A=5)" gives id "12", connections "3,4", owner
                    // "X" and attributes "A=5"; a C[...] convert owner and trailing artifact text
                    // are optional.
                    this.WorldParser = new Regex(@"^W(?<id>\S+)\s*\((?<connections>.*?)\)\s*\[(?<owner>\S*)\](\s*C\[(?<cowner>\S*)\])?\s*\((?<attributes>.*)\)(?<art>.*)?.*", RegexOptions.Compiled);
                    // The id1 group repeats, so "12,34,5" leaves three captures in id1, one for
                    // each connected world.
                    this.ConnectionParser = new Regex(@"(?<id1>[0-9]{1,3})?(,(?<id1>[0-9]{1,3}))*", RegexOptions.Compiled);
                    this.AttributesParser = new Regex(@"((?<attribute>[^,]+)\,?)*", RegexOptions.Compiled);
                    this.AttributeParser = new Regex(@"\s*(?<name>[^=]+)(=(?<value>[^/]+)(/(?<subvalue>.*))?)?", RegexOptions.Compiled);
                    this.SubAttributeParser = new Regex(@"(?<value>[0-9]+)\((?<subattribute>[^)]+)\)", RegexOptions.Compiled);
                    // Traced on the example: id "226", owner "D", ships "10", attributes "Col:1";
                    // each number is limited to one to three digits.
                    this.FleetParser = new Regex(@"^F(?<id>\d{1,3})\s*\[(?<owner>\S*)\]=(?<ships>\d{1,3})(\s*\((?<attributes>.*)\))?\s*(?<artlist>.*)?", RegexOptions.Compiled); // F226[D]=10 (Col:1)
                    this.FleetPathParser = new Regex(@"\((\s?F(?<fleetnum>[0-9]{1,3})\[(?<owner>[^\]]*)\]+(\((?<attrs>[^\)]*)\))?(?<worldlist>[^\)F]*))+\)", RegexOptions.Compiled);
                    // Every hop adds a capture, so "-->W5-->W7" yields worldnum captures "5" and
                    // "7".
                    this.WorldPathParser = new Regex(@"(-->W(?<worldnum>[0-9]{1,3}))+", RegexOptions.Compiled);
                    _regExInit = true;
                }
            }
            else if (gameType == GameStore.GameTypes.StarCon)
            {
                // Reads a player line of the form "<name> type, ...", where the type runs up to
                // the first comma.
                this.PlayerInfo = new Regex(@"^\<(?<playerName>\S+)\>\s*(?<playerType>[^,]*),.*", RegexOptions.Compiled);
                // Example trace: "World 12 <X> [3,4],A90[3]" gives id "12", owner "X", connections
                // "3,4" and one status capture "A90[3]"; every further comma-separated item adds
                // another status capture.
                this.WorldParser = new Regex(@"^World (?<id>\S+)\s*\<(?<owner>\S*)\>\s*\[(?<connections>.*?)\](,?(?<status>[^[,]+(\[[^\]]*\])?))*", RegexOptions.Compiled);
                this.CloakedWorldParser = new Regex(@"^World (?<id>\S+)\s*\(Cloaked\)s*", RegexOptions.Compiled);
                this.ConnectionParser = new Regex(@"(?<id1>[0-9]{1,3})?(,(?<id1>[0-9]{1,3}))*", RegexOptions.Compiled);
                this.AttributesParser = new Regex(@"(,?(?<attribute>[^[,]+(\[[^\]]*\])?))*", RegexOptions.Compiled); // A90[3],B95[2],ART[A4]
                // Traced: "A90[3]" gives name "A90", value "3"; "X[4/2]" gives name "X", value
                // "4", subvalue "2"; "ART[A4]" gives name "ART", value "A4".
                this.AttributeParser = new Regex(@"\s*(?<name>[^\[]+)(\[(?<value>[^/]+)(/(?<subvalue>[^\]]+)))?(\[(?<value>[^\]]+))?", RegexOptions.Compiled);
                this.PlayerAttributeParser = new Regex(@"\s*(?<name>[^=]+)(=(?<value>[^/]+)(/(?<subvalue>.*))?)?", RegexOptions.Compiled);
                this.SubAttributeParser = new Regex(@"(?<value>[0-9]+)\((?<subattribute>[^)]+)\)", RegexOptions.Compiled);
                // Example trace: "S12<AB>[Cruiser:5],Col" gives id "12", owner "AB", shipclass
                // "Cruiser", ships "5", attributes "Col".
                this.FleetParser = new Regex(@"^S(?<id>\d{1,3})\<(?<owner>[^\>]*)\>\[(?<shipclass>[^:]*)\:(?<ships>\d{1,3})\](\,(?<attributes>.*))?", RegexOptions.Compiled);
                // Example trace: "A7:Some Name" gives id "7" and name "Some Name".
                this.ArtifactParser = new Regex(@"^A(?<id>\d{1,3})\:(?<name>.*)", RegexOptions.Compiled);
                this.FleetPathParser = new Regex(@"(\s?S(?<fleetnum>[0-9]{1,3})\<(?<owner>[^\>]*)\>+(?<worldlist>[^\)S]*))+", RegexOptions.Compiled);
                this.WorldPathParser = new Regex(@"(-->W(?<worldnum>[0-9]{1,3}))+", RegexOptions.Compiled);
                _regExInit = false;
            }
        }
		/* Enable or disable the controls according to the current state
		 */
        public void updateControls()
        {

            // Nearly every control follows GameStoreValid; the order-file items follow the editor,
            // and submission follows the selected tab.
            this.filtersPanel.Enabled = GameStore.GameStoreValid;
			this.MapView.Enabled = GameStore.GameStoreValid;
            // Clear Filters is enabled only when some list selection or ring mode is active,
            // meaning there is something to clear.
            this.clearFiltersToolBarButton.Enabled = GameStore.GameStoreValid &&
                (
                    this.filterListBox.SelectedItems.Count > 0 ||
                    this.ownerListBox.SelectedItems.Count > 0 ||
                    this.byOwnerFiltersListBox.SelectedItems.Count > 0 ||
                    this.lessThanRingRadioButton.Checked ||
                    this.greaterThanRingRadioButton.Checked
                );

            // File menu
            this.saveMapAsMenuItem.Enabled = GameStore.GameStoreValid;
            // The && short-circuits, so MapModel is consulted only once a valid store exists;
            // before that it may still be null.
            this.saveMapMenuItem.Enabled = GameStore.GameStoreValid && this.MapModel.isMapDirty();
            this.saveMapToolBarButton.Enabled = this.saveMapMenuItem.Enabled;

            // Views 
            this.showByTeamMenuItem.Enabled = GameStore.GameStoreValid;
            this.colorByTeamToolBarButton.Enabled = this.showByTeamMenuItem.Enabled;
            // Toggle buttons show the map options' current state instead of keeping their own.
            this.colorByTeamToolBarButton.Pushed = this.MapView != null && MapView.OptionShowByTeam;
            this.showCometsMenuItem.Enabled = GameStore.GameStoreValid;
            this.showAnimationsMenuItem.Enabled = GameStore.GameStoreValid;
            this.showStarfieldMenuItem.Enabled = GameStore.GameStoreValid;
            this.showOwnersMenuItem.Enabled = GameStore.GameStoreValid;
            this.showOwnersToolBarButton.Enabled = this.showOwnersMenuItem.Enabled;
            this.showOwnersToolBarButton.Pushed = this.MapView != null && MapView.OptionShowOwners;

            // Map Toolbar
            this.FindTextBox.Enabled = GameStore.GameStoreValid;
            // Find is enabled only when there is text to search for.
            this.findOnMapMenuItem.Enabled = GameStore.GameStoreValid && this.FindTextBox.Text != "";
            this.findOnMapToolBarButton.Enabled = this.findOnMapMenuItem.Enabled;
            this.resizeMooseWithWindowMenuItem.Enabled = GameStore.GameStoreValid;
            this.openMapMenuItem.Enabled = GameStore.GameStoreValid;
            this.openMapToolBarButton.Enabled = this.openMapMenuItem.Enabled;
            this.exportMapMenuItem.Enabled = GameStore.GameStoreValid;
            this.zoomInToolBarButton.Enabled = GameStore.GameStoreValid;
            this.zoomOutToolBarButton.Enabled = GameStore.GameStoreValid;
            this.zoomMapMenuItem.Enabled = GameStore.GameStoreValid;
            this.zoom100MenuItem.Enabled = GameStore.GameStoreValid;
            this.mapFontToolBarButton.Enabled = GameStore.GameStoreValid;
            this.canvasSizeToolBarButton.Enabled = GameStore.GameStoreValid;

            // Order file menu.
            this.openOrderFileMenuItem.Enabled = this._editor.IsOpenValid;
            this.openOrderFileToolBarButton.Enabled = this.openOrderFileMenuItem.Enabled;
            // The order-file items read the editor's own flags, so they do not depend on whether a
            // game is loaded.
            this.newOrderFileMenuItem.Enabled = this._editor.IsNewOrdersValid;
            this.saveOrderFileMenuItem.Enabled = this._editor.IsSaveValid;
            this.saveOrdersToolBarButton.Enabled = this.saveOrderFileMenuItem.Enabled;
            this.saveOrderFileAsMenuItem.Enabled = this._editor.IsSaveAsValid;

            // Editor view menu.
            this.expandAllMenuItem.Enabled = GameStore.GameStoreValid;
            this.collapseAllMenuItem.Enabled = GameStore.GameStoreValid;

            // Submit orders menu
            this.submitOrdersMenuItem.Enabled = filterEditorTabControl.SelectedTab == this.finalTabPage;
            // Mirrors the menu item, which is enabled only while the Final tab is selected.
            this.submitOrdersToolBarButton.Enabled = this.submitOrdersMenuItem.Enabled;

            // Runs last so the clipboard items reflect the tab and focus seen by the checks above.
            this.updateCutCopyPasteControls();
		}
		/* Update the list of objects
		 */
		private void updateUI()
		{          
			// Clears the map and every list, tree and combo first; a valid store then repopulates
			// them, while an invalid one leaves them empty.
			this.MapModel.clearMap();
            this.worldTreeView.BeginUpdate();
            this.fleetTreeView.BeginUpdate();
            this.artTreeView.BeginUpdate();
            this.playersTreeView.BeginUpdate();
			this.worldTreeView.Nodes.Clear();
			this.fleetTreeView.Nodes.Clear();
			this.artTreeView.Nodes.Clear();
			this.playersTreeView.Nodes.Clear();
            this.worldTreeView.EndUpdate();
            this.fleetTreeView.EndUpdate();
            this.artTreeView.EndUpdate();
            this.playersTreeView.EndUpdate();
			this.worldListSortComboBox.Items.Clear();
			this.playerListSortComboBox.Items.Clear();
			this.fleetListSortComboBox.Items.Clear();
			this.artifactListSortComboBox.Items.Clear();
			this.ringZeroComboBox.Items.Clear();
			this.ownerListBox.Items.Clear();
			this.filterListBox.Items.Clear();
			this.byOwnerFiltersListBox.Items.Clear();
			// Requests a generation-1 collection after the old nodes, which held the previous
			// turn's model, have been dropped.
			GC.Collect(1);


			if(GameStore.GameStoreValid)
			{
                // Must precede the populate calls below, because every createWorldNode call
                // appends to this list.
                this.MovementListNodes = new ArrayList();
				this.filterEditorTabControl.SelectedTab = this.filtersTabPage;
                // Both flags are cleared so the draft and previous order files are reloaded from
                // the new turn the next time their tabs are opened.
                _editor.Loaded = false;
                _editor.PreviousLoaded = false;

				Filter.populateFilters(this.filterListBox, this.byOwnerFiltersListBox);
				// Setting each combo's SelectedIndex fires its sort handler before the lists below
				// are rebuilt; sortTreeView skips a list that is still null.
				this.populateSortControl(this.worldListSortComboBox, Attribute.AttributeTypes.World);
				this.populateSortControl(this.playerListSortComboBox, Attribute.AttributeTypes.Player);
				this.populateSortControl(this.fleetListSortComboBox, Attribute.AttributeTypes.Fleet);
				this.populateSortControl(this.artifactListSortComboBox, Attribute.AttributeTypes.Artifact);
				// All four lists are built first and only then sorted and shown.
				this.populatePlayerTreeNodeList();
				this.populateWorldTreeNodeList();
				this.populateFleetTreeNodeList();
				this.populateArtifactTreeNodeList();
				this.sortTreeView(this.worldTreeView, this.WorldListNodes);
				this.sortTreeView(this.fleetTreeView, this.FleetListNodes);
				this.sortTreeView(this.artTreeView, this.ArtifactListNodes);
				this.sortTreeView(this.playersTreeView, this.PlayerListNodes);
				// Make sure the control values are updated.
				for (int i = 0 ; i < this.GameStore.Worlds.Count ; i++)
				{
					// The combo holds World objects, so its SelectedItem can be compared by
					// reference with World.RingZeroWorld.
					World world = (World)this.GameStore.Worlds.GetByIndex(i);
					this.ringZeroComboBox.Items.Add(world);
				}
				long ringZeroId = Profile.Current.RingWorld;
				// Clears the ring-zero world first; a stored id of 0 means none was chosen, and
				// otherwise the saved world is looked up (or created) and selected.
				this.setRingZeroWorld(null);
				if (ringZeroId != 0)
				{
					this.setRingZeroWorld(GameStore.Current.Worlds.findOrCreate(ringZeroId, GameStore.Current.CurrentTurn));
					this.ringZeroComboBox.SelectedItem = World.RingZeroWorld;
				}
				// Assigning Value fires ringLimitNumericUpDown_ValueChanged, which writes the same
				// value back to the profile.
				this.ringLimitNumericUpDown.Value = Profile.Current.RingLimit;
				for (int i = 0 ; i < GameStore.Current.Players.Count ; i++)
				{
					Player player = (Player)GameStore.Current.Players.GetByIndex(i);
					// skip the placeholder player with id 0 and no real name
                    if (player.Id == 0 && 
                        player.Name == ((GameStore.Current.GameType == GameStore.GameTypes.StarWeb) ? "?" : "")) continue;
					// Owner choices for the by-owner filters are the remaining players.
					this.ownerListBox.Items.Add(player);
				}
				try
				{
					// A failure while reading the map is reported, but the rest of the setup below
					// still runs.
					this.MapModel.inputMap();
				}
				catch(Exception ex)
				{
					MessageBox.Show("Error while processing the map.  Message: " + ex.Message + "\nStack dump: " + ex.StackTrace, "Processing Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
                // Assigning Checked fires its handler only when the value changes, so the next
                // line applies the filters explicitly in every case.
                this.currentInformationCheckBox.Checked = Profile.Current.ShowCurrentInfo;
            
				this.filterListBox_SelectedIndexChanged(null, null);  
			}
		}
		/// <summary>
		/// Fills a sort combo with the fixed labels for the list type followed by every attribute
		/// name recorded for that type; the labels must match the strings tested in
		/// GenericTreeNode.CompareTo.
		/// </summary>
		private void populateSortControl(System.Windows.Forms.ComboBox comboBox, Attribute.AttributeTypes attributeType)
		{
			comboBox.Items.Clear();
			comboBox.Items.Add("Number");
			comboBox.Items.Add("Owner");
            comboBox.Items.Add("Team");
            if (attributeType == Attribute.AttributeTypes.World)
            {
                comboBox.Items.Add((GameStore.Current.GameType == GameStore.GameTypes.StarWeb) ? "Convert Owner" : "Menteron Controlled");
            }
            if (attributeType == Attribute.AttributeTypes.World)
            {
                comboBox.Items.Add("Ring");
            }
            if (attributeType == Attribute.AttributeTypes.World)
            {
                comboBox.Items.Add("Bulk+(2XDunamium)");
            }
			if(attributeType == Attribute.AttributeTypes.Fleet)
			{
				comboBox.Items.Add("Ships");
			}
            if(attributeType == Attribute.AttributeTypes.Artifact)
            {
                comboBox.Items.Add("Name");
            }
			comboBox.Items.Add("Current Info");
			IEnumerator keyEnumerator = this.GameStore.AttributeNames.Keys.GetEnumerator();
			keyEnumerator.Reset();
			while(keyEnumerator.MoveNext())
			{
				AttributeList.AttributeKey key = (AttributeList.AttributeKey)keyEnumerator.Current;
				if(key.AttributeType == attributeType)
				{
					comboBox.Items.Add(key.Name);
				}
			}
			// The player list starts sorted by "Owner" (index 1); the other lists start sorted by
			// "Number" (index 0).
			comboBox.SelectedIndex = (attributeType == Attribute.AttributeTypes.Player) ? 1 : 0;
		}
		private void populatePlayerTreeNodeList()
		{
			// Players whose format() text is empty get no node and so never appear in the list.
			this.PlayerListNodes = new ArrayList(this.GameStore.Players.Count);
			this.playersTreeView.Nodes.Clear();
			for(int i = 0 ; i < this.GameStore.Players.Count ; i++)
			{
				Player player = (Player)this.GameStore.Players.GetByIndex(i);
				PlayerTreeNode node = this.createPlayerNode(player, null);
				if(node != null) this.PlayerListNodes.Add(node);
			}
        }
		private PlayerTreeNode createPlayerNode(Player player, System.Windows.Forms.TreeNodeCollection nodes)
		{
			string name = player.format();
            PlayerTreeNode node = null;
			if(name != "")
			{
				node = new PlayerTreeNode(player, this);
				node.ImageIndex = player.ImageIndex;
                node.SelectedImageIndex = node.ImageIndex;
				node.Text = name;
				// The node's text colour is the pixel at (36,55) of the owner's world graphic, the
				// same lookup used for every node colour in this file.
				node.ForeColor = this.MapView.WorldGraphicBitmap(player).GetPixel(36,55);
				if(player.PlayersYouCanSee != "")
				{
					// A single child node shows the player's PlayersYouCanSee text when that text
					// is not empty.
					node.Nodes.Add(player.PlayersYouCanSee);
				}
			}
            return node;
		}
        public void refreshListView()
        {
            // Recolours every node from the map's current world graphics, then redraws each tree
            // from its master list; movement nodes are only recoloured, because they live inside
            // world nodes.
            foreach (PlayerTreeNode node in this.PlayerListNodes)
                node.ForeColor = this.MapView.WorldGraphicBitmap(node.ModelObject.owner()).GetPixel(36, 55);
            foreach (WorldTreeNode node in this.WorldListNodes)
                node.ForeColor = this.MapView.WorldGraphicBitmap(node.ModelObject.owner()).GetPixel(36, 55);
            foreach (FleetTreeNode node in this.FleetListNodes)
                node.ForeColor = this.MapView.WorldGraphicBitmap(node.ModelObject.owner()).GetPixel(36, 55);
            foreach (ArtifactTreeNode node in this.ArtifactListNodes)
                node.ForeColor = this.MapView.WorldGraphicBitmap(node.ModelObject.owner()).GetPixel(36, 55);
            foreach (MovementTreeNode node in this.MovementListNodes)
                node.ForeColor = this.MapView.WorldGraphicBitmap(node.Fleet.owner()).GetPixel(36, 55);
            this.updateTreeView(this.playersTreeView, this.PlayerListNodes);
            this.updateTreeView(this.worldTreeView, this.WorldListNodes);
            this.updateTreeView(this.fleetTreeView, this.FleetListNodes);
            this.updateTreeView(this.artTreeView, this.ArtifactListNodes);
        }

		private void populateFleetTreeNodeList()
		{
			this.FleetListNodes = new ArrayList(this.GameStore.Fleets.Count);
			this.fleetTreeView.Nodes.Clear();
			for(int i = 0 ; i < this.GameStore.Fleets.Count ; i++)
			{
				Fleet fleet = (Fleet)this.GameStore.Fleets.GetByIndex(i);
				FleetTreeNode node = this.createFleetNode(fleet);
				this.FleetListNodes.Add(node);
				// Each fleet node gets a freshly built world node as its child, complete with that
				// world's own artifacts, fleets and movements.
				node.Nodes.Add(this.createWorldNode(fleet.World));
			}
		}
		private FleetTreeNode createFleetNode(Fleet fleet)
		{
			FleetTreeNode node = new FleetTreeNode(fleet, this);
			node.ForeColor = this.MapView.WorldGraphicBitmap(fleet.owner()).GetPixel(36,55);
			node.Text = fleet.format();
            // Information from an earlier turn is drawn in the regular font, against the bold font
            // used for current items.
            if (fleet.lastUpdateTurn() != GameStore.Current.CurrentTurn) node.NodeFont = _normalFont;
			for(int i = 0 ; i < fleet.Artifacts.Count ; i++)
			{
				node.Nodes.Add(this.createArtifactNode((Artifact)fleet.Artifacts.GetByIndex(i)));
			}
			return node;
		}
		private void populateWorldTreeNodeList()
		{
			this.WorldListNodes = new ArrayList(this.GameStore.Worlds.Count);
            
			this.worldTreeView.Nodes.Clear();
			for(int i = 0 ; i < this.GameStore.Worlds.Count ; i++)
			{
                World world = (World)this.GameStore.Worlds.GetByIndex(i);
				this.WorldListNodes.Add(this.createWorldNode(world));
			}
		}
		private WorldTreeNode createWorldNode(World world)
        {
            // A null world yields a null node.
            if (world == null) return null;
			WorldTreeNode node = new WorldTreeNode(world, this);
			node.Text = world.format(true);
			node.ForeColor = this.MapView.WorldGraphicBitmap(world.owner()).GetPixel(36,55);
            // A world counts as stale only when its data is from an earlier turn and its
            // TurnCompleted is not 0; dummy data is italic whatever its age.
            if (world.lastUpdateTurn() != GameStore.Current.CurrentTurn && world.TurnCompleted != 0)node.NodeFont = _normalFont;
            if (world.IsDummyData) node.NodeFont = this._italicFont;
			// add artifacts
			for(int i = 0 ; i < world.Artifacts.Count ; i++)
			{
				Artifact artifact = world.Artifacts.GetByIndex(i) as Artifact;
				if(artifact.Fleet == null) // Don't show carried artifacts on the root.
				{
					node.Nodes.Add(this.createArtifactNode(artifact));
				}
			}
			// sort the fleets
			ArrayList fleetList = new ArrayList(world.Fleets.GetValueList());
			fleetList.Sort(new FleetsWithinWorldsSorter());
			// add fleets
			for(int i = 0 ; i < fleetList.Count ; i++)
			{
				node.Nodes.Add(this.createFleetNode((Fleet)fleetList[i]));
			}
			// sort the fleet paths
			fleetList = new ArrayList(world.FleetPaths);
			fleetList.Sort(new FleetPathsWithinWorldsSorter());
			// add moving fleets
			for(int i = 0 ; i < fleetList.Count ; i++)
			{
				FleetPath fleetPath = (FleetPath)fleetList[i];
				// Each call appends new movement nodes, so the list gains one node per fleet path
				// every time any world node is built.
				TreeNode newNode = new MovementTreeNode(fleetPath.Fleet, this);
                this.MovementListNodes.Add(newNode);
				newNode.ForeColor = this.MapView.WorldGraphicBitmap(fleetPath.Fleet.owner()).GetPixel(36,55);
				newNode.Text = fleetPath.format();
				node.Nodes.Add(newNode);
			}
            return node;
		}
		private void populateArtifactTreeNodeList()
		{
			this.ArtifactListNodes = new ArrayList(this.GameStore.Artifacts.Count);
			this.artTreeView.Nodes.Clear();
			for(int i = 0 ; i < this.GameStore.Artifacts.Count ; i++)
			{
				Artifact artifact = (Artifact)this.GameStore.Artifacts.GetByIndex(i);
				ArtifactTreeNode node = this.createArtifactNode(artifact);
				this.ArtifactListNodes.Add(node);
				// Like fleets, each artifact node nests a freshly built node for its world.
				node.Nodes.Add(this.createWorldNode(artifact.World));
			}
		}
		private ArtifactTreeNode createArtifactNode(Artifact artifact)
		{
			ArtifactTreeNode node =  new ArtifactTreeNode(artifact, this);
			node.Text = artifact.format();
			node.ForeColor = this.MapView.WorldGraphicBitmap(artifact.owner()).GetPixel(36,55);
            // An artifact counts as stale when its world's data is from an earlier turn.
            if (artifact.World.lastUpdateTurn() != GameStore.Current.CurrentTurn) node.NodeFont = _normalFont;
			return node;
		}
        public void displayWorldFlyOverInfo(World world)
        {
            // Null clears the text; the panel is owner-drawn, so statusBar_DrawItem paints it.
            this.infoAreaPanel.Text = (world != null) ? world.format(false) : "";
        }
        public void displayDebugInfo(String text)
        {
            this.infoAreaPanel.Text = text;
        }

        public void addWorldToWorldList(World world)
        {
			// The new node is drawn first and then the list is re-sorted, which redraws the tree
			// again in sorted order.
			this.WorldListNodes.Add(createWorldNode(world));
            this.updateTreeView(this.worldTreeView, this.WorldListNodes);
            this.sortTreeView(this.worldTreeView, this.WorldListNodes);
        }
        public void updateWorldInWorldList(World world)
        {
            foreach (WorldTreeNode node in this.WorldListNodes)
            {
                // The first node whose model is this same world object is refreshed; the list is
                // redrawn but not re-sorted.
                if (node.ModelObject == world)
                {
                    node.update(); // Because ModelObject might have changed, we need to update the node.
                    node.Text = world.format(true);
                    this.updateTreeView(this.worldTreeView, this.WorldListNodes);
                    return;
                }
            }
        }
 		private void worldListSortComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.sortTreeView(this.worldTreeView, this.WorldListNodes);
		}
		private void fleetListSortComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.sortTreeView(this.fleetTreeView, this.FleetListNodes);
		}
        private void artifactListSortComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.sortTreeView(this.artTreeView, this.ArtifactListNodes);
        }
 		private void playerListSortComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.sortTreeView(this.playersTreeView, this.PlayerListNodes);
		}
		// Sort the items
		private void sortTreeView(System.Windows.Forms.TreeView treeView, ArrayList sortedNodeList)
		{
            // Lists are null before the first turn is loaded, which happens when a sort combo
            // fires during setup.
            if (sortedNodeList != null)
            {
                sortedNodeList.Sort();
                this.updateTreeView(treeView, sortedNodeList);
            }
		}
        public void updateTreeView(System.Windows.Forms.TreeView treeView, ArrayList nodeList)
        {
            // Rebuilds the tree's root level from the master list, skipping filtered items, then
            // restores the previous selection.
            this._updatingViews = true;
            TreeNode oldNode = treeView.SelectedNode;
            treeView.BeginUpdate();
			treeView.Nodes.Clear();
			IEnumerator enumerator = nodeList.GetEnumerator();
			enumerator.Reset();
			while(enumerator.MoveNext())
			{
				GenericTreeNode node = (GenericTreeNode)enumerator.Current;
				// Only root nodes are filtered; the nested child nodes inside a shown node are
				// always kept.
				if(!node.ModelObject.IsFiltered)
				{
					treeView.Nodes.Add((TreeNode)enumerator.Current);
				}
			}
            treeView.EndUpdate();
			this._updatingViews = false;
            // Restoring the selection happens after the flag is cleared, so it raises AfterSelect
            // normally, which reselects that node's world and syncs the other trees.
            World.deselect();
            treeView.SelectedNode = oldNode;
		}

		private void treeView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// Events raised by programmatic rebuilds or syncing are ignored.
			if (!_updatingViews)
			{
				System.Windows.Forms.TreeView treeView = ((System.Windows.Forms.TreeView)sender);
				System.Windows.Forms.TreeNode node = treeView.SelectedNode;
                // Types are compared exactly, looked up by their nested names, so a subclass of
                // these node types would not match.
                if (node.GetType() == System.Type.GetType("GarroVex.GarroVex+MovementTreeNode"))
                {
                    MovementTreeNode movementNode = (MovementTreeNode)node;
                    Fleet selectedFleet = movementNode.Fleet;
                    FleetPath historicalFleetPath = selectedFleet.HistoricalFleetPath;
                    World.setHistoricalFleetRoute(historicalFleetPath);
                }
                else if (node.GetType() == System.Type.GetType("GarroVex.GarroVex+FleetTreeNode"))
                {
                    FleetTreeNode fleetNode = (FleetTreeNode)node;
                    Fleet selectedFleet = (Fleet)fleetNode.ModelObject;
                    FleetPath historicalFleetPath = selectedFleet.HistoricalFleetPath;
                    World.setHistoricalFleetRoute(historicalFleetPath);
                }
                else 
                {
                    World.setHistoricalFleetRoute(null);
                }
                // Selecting a player puts the player panel in front of the map and hides the map
                // toolbar; any other selection puts the map back.
                if (node.GetType() == System.Type.GetType("GarroVex.GarroVex+PlayerTreeNode"))
                {
                    PlayerTreeNode playerNode = (PlayerTreeNode)node;
                    Player player = (Player)playerNode.ModelObject;
                    this.PlayerPanel.Player = player;
                    this.PlayerPanel.BringToFront();
                    this.mapToolBarPanel.Hide();
                }
                else
                {
                    this.PlayerPanel.SendToBack();
                    this.mapToolBarPanel.Show();
                }

				// The selected node's world is highlighted on the map, or the current highlight is
				// cleared when the node maps to no world.
				World world = this.getWorldFromTreeNode(node);
				if(world != null)
				{
					world.select();
				}
                else
                {
                    World.deselect();
                }
				try
				{
					// Errors while syncing the other trees are swallowed so a selection never
					// fails.
					this.synchronizeViews(((GenericTreeNode)node).ModelObject);
				}
				catch
				{ }
			}
		}
		/// <summary>
		/// A fleet or artifact maps to the world it is at, a movement node to the world it was
		/// built with, and any other node to null.
		/// </summary>
		private World getWorldFromTreeNode(System.Windows.Forms.TreeNode node)
		{
			if(node != null)
			{
				if(node.GetType() == System.Type.GetType("GarroVex.GarroVex+WorldTreeNode"))
				{
					return (World)((WorldTreeNode)node).ModelObject;
				}
				else if(node.GetType() == System.Type.GetType("GarroVex.GarroVex+FleetTreeNode"))
				{
					return ((Fleet)((FleetTreeNode)node).ModelObject).World;
				}
				else if(node.GetType() == System.Type.GetType("GarroVex.GarroVex+ArtifactTreeNode"))
				{
					return ((Artifact)((ArtifactTreeNode)node).ModelObject).World;
				}
				else if(node.GetType() == System.Type.GetType("GarroVex.GarroVex+MovementTreeNode"))
                {
                    return (World)((MovementTreeNode)node).ModelObject;
                }
			}
			return null;
		}
        public void synchronizeViews(ModelItem item)
        {
            // Selects the node for this item in all four trees, with the flag set so those
            // selections do not re-enter treeView_AfterSelect.
            this._updatingViews = true;
            this.synchronizeView(this.worldTreeView, item);
            this.synchronizeView(this.fleetTreeView, item);
            this.synchronizeView(this.artTreeView, item);
            this.synchronizeView(this.playersTreeView, item);
            this._updatingViews = false;
        }
		private void synchronizeView(System.Windows.Forms.TreeView treeView, ModelItem item)
		{
			try
			{
				GenericTreeNode selectedNode = ((GenericTreeNode)treeView.SelectedNode);
				// A tree that already has this item selected is left alone; an empty tree is also
				// left alone; otherwise the selection is cleared when no node holds the item.
				if(selectedNode ==  null || selectedNode.ModelObject != item)
				{
					if(treeView.Nodes.Count > 0 && !this.selectNode(treeView.Nodes[0], item))
					{
						treeView.SelectedNode = null;
					}
				}
			}
			catch(System.Exception)
			{
			}
		}
		/// <summary>
		/// Searches breadth-first: the queue holds the first node of each sibling chain and the
		/// loop walks that chain through NextNode, so a root-level node for the item is found
		/// before any nested copy.
		/// </summary>
		private bool selectNode(TreeNode node, ModelItem item)
		{
			Queue queue = new Queue();
			queue.Enqueue(node);
			bool found = false;
			while(queue.Count > 0 && !found)
			{
				for(TreeNode curNode = (TreeNode)queue.Dequeue() ; curNode != null && !found ; curNode = curNode.NextNode)
				{
                    try
                    {
                        if (((GenericTreeNode)curNode).ModelObject == item)
                        {
                            found = true;
                            curNode.TreeView.BeginUpdate();
                            // The matching node is scrolled into view, expanded and selected, and
                            // the tree is then scrolled horizontally through _left.
                            curNode.EnsureVisible();
                            curNode.Expand();
                            curNode.TreeView.SelectedNode = curNode;
                            ((MyTreeView)curNode.TreeView).HScroll(_left);
                            curNode.TreeView.EndUpdate();
                        }
                        else if (curNode.Nodes.Count > 0)
                        {
                            // Only non-matching nodes have their children queued, and the search
                            // stops at the first match.
                            queue.Enqueue(curNode.Nodes[0]);
                        }
                    }
                    catch(System.Exception)
                    {
                    }
                }
			}
            queue.Clear();
			return found;
		}

		public void applyFilters()
		{
            // Nothing to filter before the first turn has been loaded.
            if (this.WorldListNodes == null) return; 
			IEnumerator enumerator = this.WorldListNodes.GetEnumerator();
			enumerator.Reset();
			while(enumerator.MoveNext())
			{
				GenericTreeNode node = (GenericTreeNode)enumerator.Current;
				// Every world is unhidden first, so the pass below starts each item from "not
				// filtered".
				node.ModelObject.IsFiltered = false;
			}
			enumerator.Reset();
			while(enumerator.MoveNext())
			{
				WorldTreeNode node = (WorldTreeNode)enumerator.Current;
				bool filterState = node.ModelObject.IsFiltered;
				// Each list-box loop stops at the first filter that hides the item, so a single
				// match is enough to hide it.
				for(int i = 0 ; i < this.filterListBox.SelectedItems.Count && !filterState ; i++)
				{
					Filter filter = (Filter)this.filterListBox.SelectedItems[i];
					filterState = filter.applyFilter((World)node.ModelObject);
				}
				for(int i = 0 ; i < this.byOwnerFiltersListBox.SelectedItems.Count && !filterState ; i++)
				{
					Filter filter = (Filter)this.byOwnerFiltersListBox.SelectedItems[i];
					filterState = filter.applyFilter((World)node.ModelObject);
				}
				if(this.lessThanRingRadioButton.Checked || this.greaterThanRingRadioButton.Checked)
				{
					// Ring and current-information filters are OR'd in whenever they are active,
					// even after a list filter has already hidden the item.
					filterState |= this.RingFilter.applyFilter((World)node.ModelObject);
				}
                if (this.currentInformationCheckBox.Checked)
                {
                    filterState |= this.CurrentInformationFilter.applyFilter((World)node.ModelObject);
                }
				node.ModelObject.IsFiltered = filterState;
			}
			this.updateTreeView(this.worldTreeView, this.WorldListNodes);
			// Artifacts and then fleets go through the same reset-then-filter passes; player nodes
			// are never filtered.
			enumerator = this.ArtifactListNodes.GetEnumerator();
			enumerator.Reset();
			while(enumerator.MoveNext())
			{
				GenericTreeNode node = (GenericTreeNode)enumerator.Current;
				node.ModelObject.IsFiltered = false;
			}
			enumerator.Reset();
			while(enumerator.MoveNext())
			{
				ArtifactTreeNode node = (ArtifactTreeNode)enumerator.Current;
				bool filterState = node.ModelObject.IsFiltered;
				for(int i = 0 ; i < this.filterListBox.SelectedItems.Count && !filterState ; i++)
				{
					Filter filter = (Filter)this.filterListBox.SelectedItems[i];
					filterState = filter.applyFilter((Artifact)node.ModelObject);
				}
				for(int i = 0 ; i < this.byOwnerFiltersListBox.SelectedItems.Count && !filterState ; i++)
				{
					Filter filter = (Filter)this.byOwnerFiltersListBox.SelectedItems[i];
					filterState = filter.applyFilter((Artifact)node.ModelObject);
				}
				if(this.lessThanRingRadioButton.Checked || this.greaterThanRingRadioButton.Checked)
				{
					filterState |= this.RingFilter.applyFilter((Artifact)node.ModelObject);
				}
                if (this.currentInformationCheckBox.Checked)
                {
                    filterState |= this.CurrentInformationFilter.applyFilter((Artifact)node.ModelObject);
                }
				node.ModelObject.IsFiltered = filterState;
			}
			updateTreeView(artTreeView, this.ArtifactListNodes);
			enumerator = this.FleetListNodes.GetEnumerator();
			enumerator.Reset();
			while(enumerator.MoveNext())
			{
				GenericTreeNode node = (GenericTreeNode)enumerator.Current;
				node.ModelObject.IsFiltered = false;
			}
			enumerator.Reset();
			while(enumerator.MoveNext())
			{
				FleetTreeNode node = (FleetTreeNode)enumerator.Current;
				bool filterState = node.ModelObject.IsFiltered;
				for(int i = 0 ; i < this.filterListBox.SelectedItems.Count && !filterState ; i++)
				{
					Filter filter = (Filter)this.filterListBox.SelectedItems[i];
					filterState = filter.applyFilter((Fleet)node.ModelObject);
				}
				for(int i = 0 ; i < this.byOwnerFiltersListBox.SelectedItems.Count && !filterState ; i++)
				{
					Filter filter = (Filter)this.byOwnerFiltersListBox.SelectedItems[i];
					filterState = filter.applyFilter((Fleet)node.ModelObject);
				}
				if(this.lessThanRingRadioButton.Checked || this.greaterThanRingRadioButton.Checked)
				{
					filterState |= this.RingFilter.applyFilter((Fleet)node.ModelObject);
				}
                if (this.currentInformationCheckBox.Checked)
                {
                    filterState |= this.CurrentInformationFilter.applyFilter((Fleet)node.ModelObject);
                }
                node.ModelObject.IsFiltered = filterState;
			}
			updateTreeView(this.fleetTreeView, this.FleetListNodes);
			// The map is redrawn so that it reflects the same filtered set as the trees.
			this.MapView.refresh(true);
            this.mapDrawingPanel.Refresh();
            this.updateControls();
		}
		private void filterListBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.applyFilters();
		}

        private void scrollTimer_Tick(object sender, System.EventArgs e)
        {
            // The form's timers, tooltip timers and map context menu all forward their events to
            // the map view, which does the work.
            this.MapView.scrollTimer_Tick(sender, e);
        }

        private void zoom50MenuItem_Click(object sender, System.EventArgs e)
        {
            // Zoom factors are fractions of full size: 0.5 is 50% and 1 is 100%.
            this.MapView.zoom(0.5);
        }

        private void zoom100MenuItem_Click(object sender, System.EventArgs e)
        {
            this.MapView.zoom(1);
        }

        private void zoom150MenuItem_Click(object sender, System.EventArgs e)
        {
            this.MapView.zoom(1.5);
        }

        private void zoom75_Click(object sender, System.EventArgs e)
        {
            this.MapView.zoom(0.75);
        }

        private void zoom125_Click(object sender, System.EventArgs e)
        {
            this.MapView.zoom(1.25);
        }

        private void zoomMapMenuItem_Click(object sender, EventArgs e)
        {
            ZoomDialog dialog = new ZoomDialog(this);
            // The dialog opens over the map's top-left corner in screen coordinates.
            dialog.Location = mapDrawingPanel.PointToScreen(mapDrawingPanel.Location);
            dialog.ShowDialog(this);
            dialog.Dispose();
        }

        private void animationTimer_Tick(object sender, System.EventArgs e)
        {
            this.MapView.animationTimer_Tick(sender, e);
        }

        private void toolTipTimer_Tick(object sender, System.EventArgs e)
        {
            this.MapView.toolTipTimer_Tick(sender, e);
        }

        private void toolTipEndtimer_Tick(object sender, EventArgs e)
        {
            this.MapView.toolTipEndtimer_Tick(sender, e);
        }

        private void mapContextMenu_Popup(object sender, EventArgs e)
        {
            this.MapView.mapContextMenu_Popup(sender, e);
        }

        private void showOwnersMenuItem_Click(object sender, System.EventArgs e)
        {
            // Each view toggle flips the map option, applies it to the map view and, where one
            // exists, keeps the matching toolbar button in step.
            if (this.MapView != null)
            {
                MapView.OptionShowOwners = !MapView.OptionShowOwners;
                this.MapView.showOwners(MapView.OptionShowOwners);
                this.showOwnersToolBarButton.Pushed = MapView.OptionShowOwners;
            }
        }

        private void viewsMenuItem_Popup(object sender, System.EventArgs e)
        {
            // Check marks are copied from the map options each time the menu opens, so they never
            // drift from the toolbar toggles.
            this.showOwnersMenuItem.Checked = MapView.OptionShowOwners;
            this.showByTeamMenuItem.Checked = MapView.OptionShowByTeam;
            this.showCometsMenuItem.Checked = MapView.OptionShowComets;
            this.showAnimationsMenuItem.Checked = MapView.OptionShowAnimations;
            this.showStarfieldMenuItem.Checked = MapView.OptionShowStarfield;
            this.resizeMooseWithWindowMenuItem.Checked = MapView.OptionResizeMooseWithWindow;
        }

        private void showByTeamMenuItem_Click(object sender, EventArgs e)
        {
            if (this.MapView != null)
            {
                MapView.OptionShowByTeam = !MapView.OptionShowByTeam;
                this.MapView.showByTeam(MapView.OptionShowByTeam);
                // Tree node colours are re-read from the map's world graphics after the colouring
                // changes.
                this.refreshListView();
                this.colorByTeamToolBarButton.Pushed = MapView.OptionShowByTeam;
            }
        }

        private void showCometsMenuItem_Click(object sender, EventArgs e)
        {
            if (this.MapView != null)
            {
                MapView.OptionShowComets = !MapView.OptionShowComets;
                this.MapView.showComets(MapView.OptionShowComets);
            }
        }

        private void GarroVex_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Each unsaved-changes prompt can cancel the close; Yes saves before closing and No
            // discards the changes.
            if (this.MapModel.isMapDirty())
            {
                DialogResult result = MessageBox.Show("You have unsaved changes to your map.  Do you wish to save them?", "Unsaved Changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (result == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    return;
                }
                else if (result == DialogResult.Yes) this.MapModel.outputMap();
            }
            if (this._editor != null && this._editor.IsDirty)
            {
                DialogResult result = MessageBox.Show("You have unsaved changes to your orders.  Do you wish to save them?", "Unsaved Changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (result == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    return;
                }
                else if (result == DialogResult.Yes) this._editor.saveOrderFileMenuItem_Click(this._editor.OrderFileName);
            }
            // A minimized window is restored first so Minimized is never saved.
            if (this.WindowState == FormWindowState.Minimized) this.WindowState = FormWindowState.Normal;
            string screenConfig = System.Windows.Forms.Screen.GetWorkingArea(this).ToString();
            Profile.Current.GlobalRegistryKey.SetValue(screenConfig + "WindowState", (int)this.WindowState);
            // A maximized state is saved first, then the window is made Normal so the saved size
            // and position are the restored bounds, not the maximized ones.
            if (this.WindowState != FormWindowState.Normal) this.WindowState = FormWindowState.Normal;
            Profile.Current.GlobalRegistryKey.SetValue(screenConfig + "Height", this.Size.Height);
            Profile.Current.GlobalRegistryKey.SetValue(screenConfig + "Width", this.Size.Width);
            Profile.Current.GlobalRegistryKey.SetValue(screenConfig + "Top", this.Top);
            Profile.Current.GlobalRegistryKey.SetValue(screenConfig + "Left", this.Left);
            Profile.Current.GlobalRegistryKey.SetValue(screenConfig + "VerticalSplit", _verticalSplit.SplitPosition);
            Profile.Current.GlobalRegistryKey.SetValue(screenConfig + "HorizontalSplit", _horizontalSplit.SplitPosition);
        }

        private void GarroVex_Load(object sender, EventArgs e)
        {
            // Does nothing until PreLoad has run.
            if (!this._Loaded) return;
            // The map model is created here, so updateControls below runs with it present.
            this.MapModel = new MapModel(this);
            this.updateControls();
            if (Profile.Current.IsExpired)
            {
                MessageBox.Show("This copy of the StarCon Analyzer has expired.  If the StarCon Analyzer is still under playtest, please get the latest copy from the website.\nThe program will now exit.", "Program Expired", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Load runs inside Show; closing there leaves Show working on a destroyed window
                // under Mono, so the close is posted to run once Show has returned.
                this.BeginInvoke(new MethodInvoker(this.Close));
            }
            // The player panel fills the map area behind the map host and is brought forward only
            // while a player is selected.
            this.PlayerPanel = new PlayerInfoPanel();
            this.mapPanel.Controls.Add(PlayerPanel);
            PlayerPanel.Dock = DockStyle.Fill;
            this.PlayerPanel.SendToBack();
        }

        private void resizeMooseWithWindowMenuItem_Click(object sender, EventArgs e)
        {
            if (this.MapView != null)
            {
                MapView.OptionResizeMooseWithWindow = !MapView.OptionResizeMooseWithWindow;
                this.MapView.resizeMooseWithWindow(MapView.OptionResizeMooseWithWindow);
            }
        }

        private void saveMapMenuItem_Click(object sender, EventArgs e)
        {
            this.MapModel.outputMap();
        }

        private void mainToolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            if (e.Button == this.clearFiltersToolBarButton)
            {
			    // Clearing each list and checking None fire their own handlers, each of which
			    // reapplies the filters.
			    this.filterListBox.SelectedItem = null;
			    this.ownerListBox.SelectedItem = null;
			    this.byOwnerFiltersListBox.SelectedItem = null;
			    this.noRingFilterRadioButton.Checked = true;
            }
            else if (e.Button == this.openOrderFileToolBarButton)
            {
                this.openOrderFileMenuItem_Click(sender, e);
            }
            else if (e.Button == this.saveOrdersToolBarButton)
            {
                this.saveOrderFileMenuItem_Click(sender, e);
            }
            else if (e.Button == this.setupWizardToolBarButton)
            {
                this.setupWizardMenuItem_Click(sender, e);
            }
            else if (e.Button == this.openGameToolBarButton)
            {
                this.openGameMenuItem_Click(sender, e);
            }
            else if (e.Button == this.cutToolBarButton)
            {
                this.cutMenuItem_Click(sender, e);
            }
            else if (e.Button == this.copyToolBarButton)
            {
                this.copyMenuItem_Click(sender, e);
            }
            else if (e.Button == this.pasteToolBarButton)
            {
                this.pasteMenuItem_Click(sender, e);
            }
            else if (e.Button == this.submitOrdersToolBarButton)
            {
                this.submitOrdersMenuItem_Click(sender, e);
            }
        }

        private void saveMapAsMenuItem_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            saveFileDialog.DefaultExt = ".map";
            saveFileDialog.InitialDirectory = Profile.Current.MapFilePath;
            saveFileDialog.FileName = Profile.Current.MapFileName;
            saveFileDialog.Filter = "Map files (*.map)|*.map|All files (*.*)|*.*";
            saveFileDialog.FilterIndex = 0;
            saveFileDialog.OverwritePrompt = true;
            DialogResult result = saveFileDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                String fName = saveFileDialog.FileName;
                FileInfo fInfo = new FileInfo(fName);
                // Directory and file name are stored separately and joined by plain concatenation,
                // so the directory is kept with a trailing backslash.
                Profile.Current.MapFilePath = fInfo.DirectoryName + @"\"; 
                Profile.Current.MapFileName = fInfo.Name;
                this.setTitle();
                // The title is updated to the new path before the map is written there.
                this.saveMapMenuItem_Click(sender, e);
            }
        }

        private void openMapMenuItem_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.OpenFileDialog openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            openFileDialog1.DefaultExt = ".map";
            openFileDialog1.InitialDirectory = Profile.Current.MapFilePath;
            openFileDialog1.FileName = Profile.Current.MapFileName;
            openFileDialog1.Filter = "Map files (*.map)|*.map|All files (*.*)|*.*";
            openFileDialog1.FilterIndex = 0;
            openFileDialog1.CheckFileExists = true;

            DialogResult result = openFileDialog1.ShowDialog();
            if (result == DialogResult.OK)
            {
                String fName = openFileDialog1.FileName;
                FileInfo fInfo = new FileInfo(fName);
                Profile.Current.MapFilePath = fInfo.DirectoryName + @"\";
                Profile.Current.MapFileName = fInfo.Name;
                // The chosen file is stored in the profile first, because inputMap reads its
                // location from there.
                this.MapModel.inputMap();
            }
        }

        private void ringFilterCheckBox_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void ringLimitNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            // The limit is always saved, but the filters are reapplied only when a ring mode is
            // active.
            Profile.Current.RingLimit = (int)this.ringLimitNumericUpDown.Value;
            if (this.lessThanRingRadioButton.Checked  || this.greaterThanRingRadioButton.Checked)
            {
                this.filterListBox_SelectedIndexChanged(sender, e);
            }
        }
        public void setRingZeroWorld(object sender, EventArgs e)
        {
            // Context-menu entry point that uses the world under the map's context menu.
            this.setRingZeroWorld(global::GarroVex.MapView.ContextWorldGraphic.World);
        }
        private void setRingZeroWorld(World ringZeroWorld)
        {
            // The old ring-zero world is kept so it can be redrawn without its marking.
            World lastRingZero = World.RingZeroWorld;
            World.RingZeroWorld = ringZeroWorld;// No dupl events
            this.ringZeroComboBox.SelectedItem = ringZeroWorld;// Dupl events
            if (lastRingZero != null)
            {
                lastRingZero.refresh();
            }
            if (ringZeroWorld != null)
            {
                ringZeroWorld.refresh();
                Profile.Current.RingWorld = (int)ringZeroWorld.Id;
                // Every ring is reset to -1, meaning unreached, before worldsByRing numbers them
                // again from the new centre.
                for (int i = 0; i < GameStore.Current.Worlds.Count; i++)
                {
                    World world = (World)GameStore.Current.Worlds.GetByIndex(i);
                    world.Ring = -1;
                }
                this.worldsByRing(ringZeroWorld);
                if (this.lessThanRingRadioButton.Checked || this.greaterThanRingRadioButton.Checked)
                {
                    this.filterListBox_SelectedIndexChanged(this, null);
                }
                // Ring-zero paths are recomputed for the selected world, because the rings they
                // follow have just changed.
                if (global::GarroVex.World.SelectedWorld != null)
                    this.pathsByRing(global::GarroVex.World.SelectedWorld, true);
                // World nodes are rebuilt so their text picks up the new rings, then re-sorted.
                this.populateWorldTreeNodeList();
                this.sortTreeView(this.worldTreeView, this.WorldListNodes);
            }
        }
        public void pathsByRing(World selectedWorld, Boolean acquired)
        {
            // Walks from the selected world toward ring 0 and sets IsRingZeroPath to "acquired" on
            // each connection followed; passing false clears an earlier marking.
            Queue queue = new Queue();
            queue.Enqueue(selectedWorld);
            int lowestRing = selectedWorld.Ring;
            while (queue.Count > 0)
            {
                World cur = (World)queue.Dequeue();
                // lowestRing tracks the lowest ring dequeued so far. Only
                // neighbours below it are followed, so the walk steps down one ring per level.
                // Example: from a ring-3 world it follows every ring-2 neighbour, then their
                // ring-1 neighbours, then ring 0.
                if (cur.Ring < lowestRing) lowestRing = cur.Ring;
                // Worlds carrying this attribute are never expanded, so paths do not lead through
                // them.
                if (cur.Attributes["B*L*A*C*K H*O*L*E"] == null)
                {
                    for (int i = 0; i < cur.Connections.Count; i++)
                    {
                        Connection conx = (Connection)cur.Connections.GetByIndex(i);
                        World newWorld = conx.World;
                        // Unreached worlds (ring -1) and the starting world are never followed.
                        if (newWorld.Ring != -1 && newWorld != selectedWorld && newWorld.Ring < lowestRing)
                        {
                            queue.Enqueue(newWorld);
                            conx.IsRingZeroPath = acquired;
                            if (newWorld.Attributes["B*L*A*C*K H*O*L*E"] == null)
                            {
                                for (int j = 0; j < newWorld.Connections.Count; j++)
                                {
                                    Connection conx2 = (Connection)newWorld.Connections.GetByIndex(j);
                                    World conxWorld = conx2.World;
                                    if (conxWorld == cur)
                                    {
                                        // The reverse connection from the new world back to this
                                        // one is marked too, so the path appears whichever end's
                                        // list is drawn.
                                        conx2.IsRingZeroPath = acquired;
                                    }
                                }
                            }
                        }
                    }
                }

            }
            this.MapView.refresh(true);
            this.MapView.Invalidate();
        }

        /// <summary>
        /// Numbers rings breadth-first from aWorld as hop counts; worlds that cannot be reached
        /// keep -1.
        /// </summary>
        private void worldsByRing(World aWorld)
        {
            Queue queue = new Queue();
            queue.Enqueue(aWorld);
            int highestValue = 0;
            aWorld.Ring = highestValue;
            while (queue.Count > 0)
            {
                World cur = (World)queue.Dequeue();
                if (cur.Ring > highestValue) highestValue = cur.Ring;
                Attribute blackhole = (Attribute)cur.Attributes["B*L*A*C*K H*O*L*E"];
                // A world carrying this attribute gets a ring number but its connections are not
                // explored.
                for (int i = 0; i < cur.Connections.Count && blackhole == null; i++)
                {
                    World newWorld = ((Connection)cur.Connections.GetByIndex(i)).World;
                    if (newWorld.Ring == -1 && newWorld != aWorld)
                    {
                        // Example: with W1 as ring zero, W1 linked to W2 and W2 linked to W3, W2
                        // becomes 1 and W3 becomes 2; each world keeps the first ring it is given.
                        newWorld.Ring = (cur.Ring == -1) ? 1 : cur.Ring + 1;
                        queue.Enqueue(newWorld);
                    }
                }

            }
        }
        private void ringFilterRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			// Switching among None, <= and > reapplies all filters.
			this.filterListBox_SelectedIndexChanged(sender, e);
		}
		private void ringZeroComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            // The reference check stops the handler from reacting when setRingZeroWorld itself
            // sets the combo.
            if (World.RingZeroWorld != this.ringZeroComboBox.SelectedItem) this.setRingZeroWorld((World)this.ringZeroComboBox.SelectedItem);
        }

		private void showStarfieldMenuItem_Click(object sender, System.EventArgs e)
		{
            if (this.MapView != null)
            {
                MapView.OptionShowStarfield = !MapView.OptionShowStarfield;
                this.MapView.showStarfield(MapView.OptionShowStarfield);
            }
		}

		private void fontDialog_Apply(object sender, System.EventArgs e)
		{
            // The font dialog's Apply button passes straight to the map view.
            this.MapView.applyMapFont(sender, e);
		}

        private void mapToolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            // Map toolbar buttons route to the same handlers as the matching menu items where one
            // exists.
            if (e.Button == this.saveMapToolBarButton)
            {
                this.saveMapMenuItem_Click(sender, e);
            }
            else if (e.Button == this.openMapToolBarButton)
            {
                this.openMapMenuItem_Click(sender, e);
            }
            else if (e.Button == this.zoomInToolBarButton)
            {
                this.zoomIn();
            }
            else if (e.Button == this.zoomOutToolBarButton)
            {
                this.zoomOut();
            }
            else if (e.Button == this.mapFontToolBarButton)
            {
                this.MapView.changeMapFont(sender, e);
            }
            else if (e.Button == this.canvasSizeToolBarButton)
            {
                this.MapView.resizeMapCanvas(sender, e);
            }
            else if (e.Button == this.colorByTeamToolBarButton)
            {
                this.showByTeamMenuItem_Click(sender, e);
            }
            else if (e.Button == this.showOwnersToolBarButton)
            {
                this.showOwnersMenuItem_Click(sender, e);
            }
            else if (e.Button == this.findOnMapToolBarButton)
            {
                this.findOnMapMenuItem_Click(sender, e);
            }
        }
        private void zoomIn()
        {
            // MapZoomFactor is treated as a percentage: 100 becomes 1.1 (110%), and the result is
            // capped at 2.0.
            double newZoom = (Profile.Current.MapZoomFactor + 10) / 100d;
            MapView.zoom(Math.Min(newZoom, 2.0));
        }
        private void zoomOut()
        {
            double newZoom = (Profile.Current.MapZoomFactor - 10) / 100d;
            // Steps down by 10 percentage points with a floor of 0.2; for example 25 becomes 0.2
            // rather than 0.15.
            MapView.zoom(Math.Max(newZoom, .2));
        }

        private void zoom75MenuItem_Click(object sender, EventArgs e)
        {
            this.MapView.zoom(0.75);
        }

        private void zoom200MenuItem_Click(object sender, EventArgs e)
        {
            this.MapView.zoom(2.0);
        }

        private void expandAllMenuItem_Click(object sender, EventArgs e)
        {
            // Updates are suspended on all four trees so they repaint only once, after every node
            // has expanded.
            this.worldTreeView.BeginUpdate();
            this.fleetTreeView.BeginUpdate();
            this.artTreeView.BeginUpdate();
            this.playersTreeView.BeginUpdate();
            this.worldTreeView.ExpandAll();
            this.fleetTreeView.ExpandAll();
            this.artTreeView.ExpandAll();
            this.playersTreeView.ExpandAll();
            this.worldTreeView.EndUpdate();
            this.fleetTreeView.EndUpdate();
            this.artTreeView.EndUpdate();
            this.playersTreeView.EndUpdate();
        }

        private void collapseAllMenuItem_Click(object sender, EventArgs e)
        {
            this.worldTreeView.BeginUpdate();
            this.fleetTreeView.BeginUpdate();
            this.artTreeView.BeginUpdate();
            this.playersTreeView.BeginUpdate();
            this.worldTreeView.CollapseAll();
            this.fleetTreeView.CollapseAll();
            this.artTreeView.CollapseAll();
            this.playersTreeView.CollapseAll();
            this.worldTreeView.EndUpdate();
            this.fleetTreeView.EndUpdate();
            this.artTreeView.EndUpdate();
            this.playersTreeView.EndUpdate();
        }

        private void filterEditorTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The draft loads the first time its tab opens; the final orders are regenerated each
            // time the Final tab opens after the draft has loaded; the previous orders load once.
            if (this._editor.IsOpenValid && filterEditorTabControl.SelectedTab == draftTabPage && !this._editor.Loaded)
            {
                this._editor.open();
            }
            else if (this._editor.IsOpenValid && this._editor.Loaded && filterEditorTabControl.SelectedTab == finalTabPage)
            {
                this._editor.generateFinalOrders();
            }
            else if (this._editor.IsOpenValid && filterEditorTabControl.SelectedTab == previousTabPage && !this._editor.PreviousLoaded)
            {
                this._editor.openPreviousOrders();
            }
            // Focusing the shown box lets the cut, copy and paste state follow it.
            if (filterEditorTabControl.SelectedTab == this.draftTabPage) this.draftRichTextBox.Focus();
            else if (filterEditorTabControl.SelectedTab == this.finalTabPage) this.finalRichTextBox.Focus();
            else if (filterEditorTabControl.SelectedTab == this.previousTabPage) this.previousRichTextBox.Focus();
            this.updateControls();
       }

        private void openOrderFileMenuItem_Click(object sender, EventArgs e)
        {
            // The order-file menu and toolbar actions are handled by the editor.
            this._editor.openDialog();
        }

        private void newOrderFileMenuItem_Click(object sender, EventArgs e)
        {
            this._editor.newOrderFileMenuItem_Click();
        }

        private void saveOrderFileMenuItem_Click(object sender, EventArgs e)
        {
            this._editor.saveOrderFileMenuItem_Click(this._editor.OrderFileName);
        }

        private void saveOrderFileAsMenuItem_Click(object sender, EventArgs e)
        {
            this._editor.saveOrderFileAsMenuItem_Click();
        }

        private void draftRichTextBox_TextChanged(object sender, EventArgs e)
        {
            this._editor.draftRichTextBox_TextChanged();
        }

        private void setupWizardMenuItem_Click(object sender, EventArgs e)
        {
            SetupWizard dialog = new SetupWizard(false);
            DialogResult result = dialog.ShowDialog(this);
            if (result == DialogResult.OK && Profile.Current.ShowEditGameProfile)
            {
                Preferences preferences = new Preferences();
                SortedList accounts = Profile.Current.AccountList;
                SortedList games = Profile.Current.GameNamesList;
                // The saved indices count from the end of each sorted list: with three accounts,
                // LastUserid 0 selects the entry at index 2.
                preferences.selectPage((string)accounts.GetByIndex(accounts.Count - 1 - Profile.Current.LastUserid));
                preferences.selectPage((string)games.GetByIndex(games.Count - 1 - Profile.Current.LastGame));
                preferences.ShowDialog(this);
                preferences.Dispose();
            }
            dialog.Dispose();
        }

        private void preferencesMenuItem_Click(object sender, System.EventArgs e)
        {
            Preferences preferences = new Preferences();
            preferences.ShowDialog(this);
            preferences.Dispose();
        }

        private void manageAccountMenuItem_Click(object sender, System.EventArgs e)
        {
            MessageBox.Show("Sorry, this function is not implemented yet.", "Not Implemented", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
		private void exportMapMenuItem_Click(object sender, System.EventArgs e)
		{
            System.Windows.Forms.SaveFileDialog saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();

			saveFileDialog1.DefaultExt = ".jpg";
			saveFileDialog1.InitialDirectory = Profile.Current.MapFilePath;
			FileInfo fileInfo1 = new FileInfo(Profile.Current.MapFileName);
			int dotIndex = fileInfo1.Name.LastIndexOf(".");
			// The suggested export name is the map file name without its extension, so "turn.map"
			// suggests "turn".
			saveFileDialog1.FileName = (dotIndex == -1) ? fileInfo1.Name : fileInfo1.Name.Substring(0,dotIndex);
			saveFileDialog1.Filter = "JPEG Compliant(*.jpg)|*.jpg|Windows or OS/2 Bitmap(*.bmp)|*.bmp|Compuserve Graphics Interchange(*.gif)|*.gif|Portable Network Graphics(*.png)|*.png";
			saveFileDialog1.FilterIndex = 0;
			saveFileDialog1.DefaultExt = "jpg";
			saveFileDialog1.OverwritePrompt = true;
			DialogResult result = saveFileDialog1.ShowDialog();
			if(result == DialogResult.OK)
			{
                String fName = saveFileDialog1.FileName;
				fileInfo1 = new FileInfo(fName);
                // The extension of the chosen name decides the image format; any extension other
                // than the four offered is refused with a message.
                switch (fileInfo1.Extension.ToUpper())
                {
                    case ".JPG": MapView._drawingCanvas.Save(fName, System.Drawing.Imaging.ImageFormat.Jpeg); break;
                    case ".BMP": MapView._drawingCanvas.Save(fName, System.Drawing.Imaging.ImageFormat.Bmp); break;
                    case ".GIF": MapView._drawingCanvas.Save(fName, System.Drawing.Imaging.ImageFormat.Gif); break;
                    case ".PNG": MapView._drawingCanvas.Save(fName, System.Drawing.Imaging.ImageFormat.Png); break;
                    default:
					    MessageBox.Show("Unknown image type.  Map not exported.  Choose one of the supported image types.", "Export Map Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                }
			}
		}

		private void exitMenuItem_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void statusBar_DrawItem(object sender, System.Windows.Forms.StatusBarDrawItemEventArgs sbdevent)
		{
            if (sbdevent.Panel == this.infoAreaPanel)
            {
			System.Drawing.Graphics g = sbdevent.Graphics;
			System.Drawing.SolidBrush b = new System.Drawing.SolidBrush(System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Control));
			// The panel is owner-drawn, so the background is filled before the text is drawn with
			// the same brush in the foreground colour.
			g.FillRectangle(b,sbdevent.Bounds);
			b.Color = sbdevent.ForeColor;
			Rectangle r = sbdevent.Bounds;
			r.Offset(0,2);
            g.DrawString(this.infoAreaPanel.Text, this.statusBar.Font, b, r);
			b.Dispose();
            }
		}

		private void aboutMenuItem_Click(object sender, System.EventArgs e)
		{
			About about = new About();
            about.DateTextBox.Text = DriverDate.ToString();
            about.VersionTextBox.Text = Version;
            about.ShowDialog(this);
            about.Dispose();
		}
        private void FindTextBox_TextChanged(object sender, EventArgs e)
        {
            // Re-evaluates whether Find is enabled as the text changes.
            this.updateControls();
        }

        private void findOnMapMenuItem_Click(object sender, EventArgs e)
        {
            this.findOnMap(this.FindTextBox.Text);
        }
        /// <summary>
        /// Passed to the tree's HScroll when selectNode reveals a match.
        /// </summary>
        static IntPtr _left = new IntPtr(0x06);
        /// <summary>
        /// Matches one to three leading digits, so "1234" yields 123 and "x5" does not match.
        /// </summary>
        private static Regex threeDigitNumber = new Regex(@"^(?<xxx>\d{1,3})", RegexOptions.Compiled);
        /// <summary>
        /// Parses a prefix letter plus number and selects the item's world on the map and in every
        /// tree. For example " w12 " becomes "W12" and finds world 12; an unknown prefix, a missing
        /// number or an unknown id does nothing.
        /// </summary>
        public void findOnMap(String s)
        {
            String trimmedS = s.Trim().ToUpper();
            if (trimmedS.StartsWith("W") || trimmedS.StartsWith("S") || trimmedS.StartsWith("F") || trimmedS.StartsWith("V") || trimmedS.StartsWith("A"))
            {
                String numStr = trimmedS.Remove(0, 1);
                int id = -1;
                Match match = threeDigitNumber.Match(numStr);
                if (match.Success) id = Convert.ToInt32(match.Groups[0].Value);
                if (id != -1)
                {
                    switch (trimmedS.Substring(0, 1))
                    {
                        case "W": 
                        {
                            World world = GameStore.Current.Worlds.find(id);
                            if (world != null)
                            {
                                world.select();
                                World.setHistoricalFleetRoute(null);
                                this.synchronizeViews(world);
                            }
                            break;
                        }
                        // S and F both look up fleets, and V and A both look up artifacts; in each
                        // case the world the item is at is what gets selected.
                        case "S":
                        case "F":
                        {
                            Fleet fleet = GameStore.Current.Fleets.find(id);
                            if (fleet != null)
                            {
                                fleet.World.select();
                                World.setHistoricalFleetRoute(null);
                                this.synchronizeViews(fleet.World);
                            }
                            break;
                        }
                        case "V":
                        case "A":
                        {
                            Artifact artifact = GameStore.Current.Artifacts.find(id);
                            if (artifact != null)
                            {
                                artifact.World.select();
                                World.setHistoricalFleetRoute(null);
                                this.synchronizeViews(artifact.World);
                            }
                            break;
                        }
                        default :
                            break;
                    }
                }
            }
        }

        private void FindTextBox_Enter(object sender, EventArgs e)
        {
            this.FindTextBox.SelectAll();
        }

        private void FindTextBox_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.FindTextBox.SelectAll();
        }
        private void FindTextBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // A slash key starts a search; it is marked handled here and in KeyUp and KeyPress so
            // the character never reaches the text box.
            if (e.KeyCode == System.Windows.Forms.Keys.OemQuestion)
            {
                e.Handled = true;
                this.findOnMapMenuItem_Click(sender, e);
                return;
            }
            else if (e.KeyCode == System.Windows.Forms.Keys.Enter || e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                this.findOnMapMenuItem_Click(sender, e);
            }
        }

        private void FindTextBox_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.OemQuestion)
            {
                e.Handled = true;
            }
        }

        private void FindTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == '/')
            {
                e.Handled = true;
            }
        }

        private void listTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Leaving the player list clears its selection and puts the map back in front.
            if (listTabControl.SelectedTab != this.playerListPage)
            {
                PlayerPanel.SendToBack();
                this.playersTreeView.SelectedNode = null;
                this.mapToolBarPanel.Show();
            }
        }

        private void showAnimationsMenuItem_Click(object sender, EventArgs e)
        {
            if (this.MapView != null)
            {
                MapView.OptionShowAnimations = !MapView.OptionShowAnimations;
                this.MapView.showAnimations(MapView.OptionShowAnimations);
            }
        }

        private void worldSortDirectionButton_TwoStateButtonEvent(object sender, EventArgs e)
        {
            // Toggling a direction button re-sorts by running the matching combo handler.
            worldListSortComboBox_SelectedIndexChanged(sender, e);
        }

        private void fleetSortDirectionButton_TwoStateButtonEvent(object sender, EventArgs e)
        {
            fleetListSortComboBox_SelectedIndexChanged(sender, e);
        }

        private void artifactSortDirectionButton_TwoStateButtonEvent(object sender, EventArgs e)
        {
            artifactListSortComboBox_SelectedIndexChanged(sender, e);
        }

        private void playerSortDirectionButton_TwoStateButtonEvent(object sender, EventArgs e)
        {
            playerListSortComboBox_SelectedIndexChanged(sender, e);
        }

        private void currentInformationCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // The choice is saved to the profile and the filters are reapplied at once.
            Profile.Current.ShowCurrentInfo = this.currentInformationCheckBox.Checked;
            this.filterListBox_SelectedIndexChanged(sender, e);
        }

        private void generateOrderTemplateMenuItem_Click(object sender, EventArgs e)
        {
            if (_editor != null)
            {
                this._editor.generateTurnTemplate();
            }
        }
        /// <summary>
        /// Sets the clipboard items for the selected order tab: cut and paste only on Draft, copy
        /// and select-all on any order tab, and each only while that tab's box has focus.
        /// </summary>
        private void updateCutCopyPasteControls()
        {
            RichTextBox rtb = null;
			editCopyMenuItem.Enabled = copyMenuItem.Enabled = true;
			editSelectAllMenuItem.Enabled = selectAllMenuItem.Enabled = true;
            if(this.filterEditorTabControl.SelectedTab == this.draftTabPage)
            {
                rtb = this.draftRichTextBox;
                editPasteMenuItem.Enabled = pasteMenuItem.Enabled = true;
                editCutMenuItem.Enabled = cutMenuItem.Enabled = true;
            }
            else if (this.filterEditorTabControl.SelectedTab == this.finalTabPage)
            {
                rtb = this.finalRichTextBox;
                editPasteMenuItem.Enabled = pasteMenuItem.Enabled = false;
                editCutMenuItem.Enabled = cutMenuItem.Enabled = false;
            }
            else if (this.filterEditorTabControl.SelectedTab == this.previousTabPage)
            {
                rtb = this.previousRichTextBox;
                editPasteMenuItem.Enabled = pasteMenuItem.Enabled = false;
                editCutMenuItem.Enabled = cutMenuItem.Enabled = false;
            }
            // A box without focus counts as none, which disables every item.
            if (rtb != null && !rtb.Focused) rtb = null;
            // In each chain the right-hand side reads the tab-based value set above, then narrows
            // it by clipboard content; the toolbar button takes the final result.
            this.pasteToolBarButton.Enabled = editPasteMenuItem.Enabled = pasteMenuItem.Enabled = pasteMenuItem.Enabled && (rtb != null && (rtb.CanPaste(DataFormats.GetFormat(DataFormats.Rtf)) || rtb.CanPaste(DataFormats.GetFormat(DataFormats.Text))));
            this.cutToolBarButton.Enabled = editCutMenuItem.Enabled = cutMenuItem.Enabled = cutMenuItem.Enabled && (rtb != null && rtb.SelectedText != "");
            this.copyToolBarButton.Enabled = editCopyMenuItem.Enabled = copyMenuItem.Enabled = copyMenuItem.Enabled && (rtb != null && rtb.SelectedText != "");
			editSelectAllMenuItem.Enabled = selectAllMenuItem.Enabled = (rtb != null);
        }
        private void editorContextMenu_Popup(object sender, EventArgs e)
        {
            RichTextBox rtb = null;
			editCopyMenuItem.Enabled = copyMenuItem.Enabled = true;
			editSelectAllMenuItem.Enabled = selectAllMenuItem.Enabled = true;
            if(this.filterEditorTabControl.SelectedTab == this.draftTabPage)
            {
                rtb = this.draftRichTextBox;
                editPasteMenuItem.Enabled = pasteMenuItem.Enabled = true;
                editCutMenuItem.Enabled = cutMenuItem.Enabled = true;
            }
            else if (this.filterEditorTabControl.SelectedTab == this.finalTabPage)
            {
                rtb = this.finalRichTextBox;
                editPasteMenuItem.Enabled = pasteMenuItem.Enabled = false;
                editCutMenuItem.Enabled = cutMenuItem.Enabled = false;
            }
            else if (this.filterEditorTabControl.SelectedTab == this.previousTabPage)
            {
                rtb = this.previousRichTextBox;
                editPasteMenuItem.Enabled = pasteMenuItem.Enabled = false;
                editCutMenuItem.Enabled = cutMenuItem.Enabled = false;
            }
            if (rtb != null && !rtb.Focused) rtb = null;
            editPasteMenuItem.Enabled = pasteMenuItem.Enabled = pasteMenuItem.Enabled && (rtb != null && (rtb.CanPaste(DataFormats.GetFormat(DataFormats.Rtf)) || rtb.CanPaste(DataFormats.GetFormat(DataFormats.Text))));
            editCutMenuItem.Enabled = cutMenuItem.Enabled = cutMenuItem.Enabled && (rtb != null && rtb.SelectedText != "");
            editCopyMenuItem.Enabled = copyMenuItem.Enabled = copyMenuItem.Enabled && (rtb != null && rtb.SelectedText != "");
			editSelectAllMenuItem.Enabled = selectAllMenuItem.Enabled = (rtb != null);
        }

        private void cutMenuItem_Click(object sender, EventArgs e)
        {
            RichTextBox rtb = null;
            if (this.filterEditorTabControl.SelectedTab == this.draftTabPage)
            {
                rtb = this.draftRichTextBox;
            }
            else if (this.filterEditorTabControl.SelectedTab == this.finalTabPage)
            {
                rtb = this.finalRichTextBox;
            }
            else if (this.filterEditorTabControl.SelectedTab == this.previousTabPage)
            {
                rtb = this.previousRichTextBox;
            }
            // Acts on the selected tab's box even when it does not have focus.
            if (rtb != null) rtb.Cut();
        }

        private void copyMenuItem_Click(object sender, EventArgs e)
        {
            RichTextBox rtb = null;
            if (this.filterEditorTabControl.SelectedTab == this.draftTabPage)
            {
                rtb = this.draftRichTextBox;
            }
            else if (this.filterEditorTabControl.SelectedTab == this.finalTabPage)
            {
                rtb = this.finalRichTextBox;
            }
            else if (this.filterEditorTabControl.SelectedTab == this.previousTabPage)
            {
                rtb = this.previousRichTextBox;
            }
            if (rtb != null) rtb.Copy();
        }

        private void pasteMenuItem_Click(object sender, EventArgs e)
        {
            RichTextBox rtb = null;
            if (this.filterEditorTabControl.SelectedTab == this.draftTabPage)
            {
                rtb = this.draftRichTextBox;
            }
            else if (this.filterEditorTabControl.SelectedTab == this.finalTabPage)
            {
                rtb = this.finalRichTextBox;
            }
            if (rtb != null)
            {
                // Only Draft and Final accept paste, and the clipboard is pasted as plain text,
                // dropping any rich formatting.
                rtb.Paste(DataFormats.GetFormat(DataFormats.Text));
            }
        }

        private void selectAllMenuItem_Click(object sender, EventArgs e)
        {
            RichTextBox rtb = null;
            if (this.filterEditorTabControl.SelectedTab == this.draftTabPage)
            {
                rtb = this.draftRichTextBox;
            }
            else if (this.filterEditorTabControl.SelectedTab == this.finalTabPage)
            {
                rtb = this.finalRichTextBox;
            }
            else if (this.filterEditorTabControl.SelectedTab == this.previousTabPage)
            {
                rtb = this.previousRichTextBox;
            }
            // Selects the whole text of the selected tab's box.
            if (rtb != null) rtb.Select(0, rtb.TextLength);
        }

        private void editUndoMenuItem_Click(object sender, EventArgs e)
        {
            RichTextBox rtb = null;
            if (this.filterEditorTabControl.SelectedTab == this.draftTabPage)
            {
                rtb = this.draftRichTextBox;
            }
            else if (this.filterEditorTabControl.SelectedTab == this.finalTabPage)
            {
                rtb = this.finalRichTextBox;
            }
            else if (this.filterEditorTabControl.SelectedTab == this.previousTabPage)
            {
                rtb = this.previousRichTextBox;
            }
            if (rtb != null)
            {
                rtb.Undo();
            }
        }

        private void editRedoMenuItem_Click(object sender, EventArgs e)
        {
            RichTextBox rtb = null;
            if (this.filterEditorTabControl.SelectedTab == this.draftTabPage)
            {
                rtb = this.draftRichTextBox;
            }
            else if (this.filterEditorTabControl.SelectedTab == this.finalTabPage)
            {
                rtb = this.finalRichTextBox;
            }
            else if (this.filterEditorTabControl.SelectedTab == this.previousTabPage)
            {
                rtb = this.previousRichTextBox;
            }
            if (rtb != null) rtb.Redo();
        }

        private void draftRichTextBox_SelectionChanged(object sender, EventArgs e)
        {
            // Selection, focus and blur events on the order boxes all re-run updateControls so the
            // cut, copy and paste state keeps up.
            this.updateControls();
        }

        private void finalRichTextBox_SelectionChanged(object sender, EventArgs e)
        {
            this.updateControls();
        }
        private void finalRichTextBox_Enter(object sender, System.EventArgs e)
        {
            this.updateControls();
        }

        private void finalRichTextBox_Leave(object sender, System.EventArgs e)
        {
            this.updateControls();
        }
        private void draftRichTextBox_Enter(object sender, System.EventArgs e)
        {
            this.updateControls();
        }

        private void draftRichTextBox_Leave(object sender, System.EventArgs e)
        {
            this.updateControls();
        }

        private void previousRichTextBox_Enter(object sender, EventArgs e)
        {
            this.updateControls();
        }

        private void previousRichTextBox_Leave(object sender, EventArgs e)
        {
            this.updateControls();
        }

        private void previousRichTextBox_SelectionChanged(object sender, EventArgs e)
        {
            this.updateControls();
        }

        private void submitOrdersMenuItem_Click(object sender, EventArgs e)
        {
            this._editor.submitOrderFileMenuItem_Click();
        }

        public void turnToDraftPage()
        {
            // Switching tabs fires filterEditorTabControl_SelectedIndexChanged, which loads the
            // draft if it has not been loaded yet.
            this.filterEditorTabControl.SelectedTab = this.draftTabPage;
        }

        private void starConRulesMenuItem_Click(object sender, EventArgs e)
        {
            // Opens a fixed rules page through HelpWindow.
            HelpWindow.showURL("http://www.rules.example/starconrulespop.aspx");
        }

    }
}
