/*
 * Displays one Player in a user control. Assigning the Player property refills every text box, the
 * four list boxes, the scoring list view and the communications tabs from that object, in that
 * order. fillListBox is the shared step for the four player lists. The controls are public so
 * other code can reach them, and the designer makes every text box read-only.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GarroVex
{
	/// <summary>
	/// Shows the player selected in the Players list: race picture, name, race, real name, e-mail,
	/// rating, score, notes, the allies, loaders, encountered and vendetta lists, this turn's
	/// scoring and one BeaconTabPage per communication.
	/// </summary>
	public class PlayerInfoPanel : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.PictureBox racePictureBox;
		private System.Windows.Forms.Label nameLabel;
		private System.Windows.Forms.Label raceLabel;
		private System.Windows.Forms.Label realNameLabel;
		private System.Windows.Forms.Label emailLabel;
		private System.Windows.Forms.Label ratingLabel;
		private System.Windows.Forms.Label scoreLabel;
		private System.Windows.Forms.Label notesLabel;
		private System.Windows.Forms.Label alliesLabel;
		private System.Windows.Forms.Label loadersLabel;
		private System.Windows.Forms.Label encounteredLabel;
		private System.Windows.Forms.Label vendettaLabel;
		public System.Windows.Forms.TextBox NameTextBox;
		public System.Windows.Forms.TextBox RaceTextBox;
		public System.Windows.Forms.TextBox RealNameTextBox;
		public System.Windows.Forms.TextBox EmailTextBox;
		public System.Windows.Forms.TextBox RatingTextBox;
		public System.Windows.Forms.TextBox ScoreTextBox;
		public System.Windows.Forms.TextBox NotesTextBox;
		public System.Windows.Forms.ListBox AlliesListBox;
		public System.Windows.Forms.ListBox LoadersListBox;
		public System.Windows.Forms.ListBox EncounteredListBox;
		public System.Windows.Forms.ListBox VendettaListBox;
		public System.Windows.Forms.ListView ScoringListView;
		private System.Windows.Forms.ColumnHeader itemColumnHeader;
		private System.Windows.Forms.ColumnHeader pointsColumnHeader;
		public System.Windows.Forms.TabControl CommunicationsTabControl;
		private Player _player;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public PlayerInfoPanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Setting a player fills every control from it. Scoring rows are the player's own
		/// ScoringDetail items, so they move to this list and leave it again on the next player.
		/// </summary>
		public Player Player
		{
			get
			{
				return _player;
			}
			set
			{
				// The field is replaced before it is read, so assigning null throws at the next
				// line with _player already null and every control still showing the previous
				// player.
				_player = value;
				this.racePictureBox.Image = _player.Image;
				this.NameTextBox.Text = _player.Name;
				this.RaceTextBox.Text = _player.Type;
				this.RealNameTextBox.Text = _player.RealName;
				this.EmailTextBox.Text = _player.EmailAddress;
				// -1 means no rating was reported.
				this.RatingTextBox.Text = (_player.Rating != -1) ? _player.Rating.ToString() : "";
				this.ScoreTextBox.Text = _player.Score;
				this.NotesTextBox.Text = _player.Notes;
				fillListBox(this.AlliesListBox, _player.Allies);
				fillListBox(this.LoadersListBox, _player.Loaders);
				fillListBox(this.EncounteredListBox, _player.Encountered);
				fillListBox(this.VendettaListBox, _player.Vendetta);
				this.ScoringListView.Items.Clear();
				// The typed ToArray needs every element of ScoringDetails to be a ListViewItem;
				// any other element throws InvalidCastException before a row is added.
				this.ScoringListView.Items.AddRange((ListViewItem[])_player.ScoringDetails.ToArray(typeof(ListViewItem)));
				// Tabs are rebuilt from nothing each time, one per communication in collection
				// order; with no communications the control is left without tabs.
				this.CommunicationsTabControl.TabPages.Clear();
				foreach (Communication communication in _player.Communications)
				{
					BeaconTabPage page = new BeaconTabPage();
					// The caption joins the type and sender around " from ", so type "Beacon" and
					// sender "Tern" give "Beacon from Tern".
					page.Text = communication.CommunicationType + " from " + communication.FromPlayer;
					page.Message.Text = communication.Content;
					this.CommunicationsTabControl.TabPages.Add(page);
				}
			}
		}

		/// <summary>
		/// Empties the list box first, so one player's entries never pile onto another's; an empty
		/// PlayerList leaves it blank.
		/// </summary>
		private void fillListBox(ListBox listBox, PlayerList players)
		{
			listBox.Items.Clear();
			// Only the Values are added, never the keys, and each entry shows as its ToString
			// text, in the PlayerList's enumeration order.
			foreach (Player player in players.Values)
			{
				listBox.Items.Add(player);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are disposed only on an explicit Dispose, while the base call runs
			// in both cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.racePictureBox = new System.Windows.Forms.PictureBox();
			this.nameLabel = new System.Windows.Forms.Label();
			this.raceLabel = new System.Windows.Forms.Label();
			this.realNameLabel = new System.Windows.Forms.Label();
			this.emailLabel = new System.Windows.Forms.Label();
			this.ratingLabel = new System.Windows.Forms.Label();
			this.scoreLabel = new System.Windows.Forms.Label();
			this.notesLabel = new System.Windows.Forms.Label();
			this.alliesLabel = new System.Windows.Forms.Label();
			this.loadersLabel = new System.Windows.Forms.Label();
			this.encounteredLabel = new System.Windows.Forms.Label();
			this.vendettaLabel = new System.Windows.Forms.Label();
			this.NameTextBox = new System.Windows.Forms.TextBox();
			this.RaceTextBox = new System.Windows.Forms.TextBox();
			this.RealNameTextBox = new System.Windows.Forms.TextBox();
			this.EmailTextBox = new System.Windows.Forms.TextBox();
			this.RatingTextBox = new System.Windows.Forms.TextBox();
			this.ScoreTextBox = new System.Windows.Forms.TextBox();
			this.NotesTextBox = new System.Windows.Forms.TextBox();
			this.AlliesListBox = new System.Windows.Forms.ListBox();
			this.LoadersListBox = new System.Windows.Forms.ListBox();
			this.EncounteredListBox = new System.Windows.Forms.ListBox();
			this.VendettaListBox = new System.Windows.Forms.ListBox();
			this.ScoringListView = new System.Windows.Forms.ListView();
			this.itemColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.pointsColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.CommunicationsTabControl = new System.Windows.Forms.TabControl();
			((System.ComponentModel.ISupportInitialize)(this.racePictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// racePictureBox
			// 
			this.racePictureBox.Location = new System.Drawing.Point(8, 8);
			this.racePictureBox.Name = "racePictureBox";
			this.racePictureBox.Size = new System.Drawing.Size(96, 96);
			this.racePictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.racePictureBox.TabIndex = 0;
			this.racePictureBox.TabStop = false;
			// 
			// nameLabel
			// 
			this.nameLabel.Location = new System.Drawing.Point(112, 8);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.Size = new System.Drawing.Size(64, 20);
			this.nameLabel.TabIndex = 1;
			this.nameLabel.Text = "Name:";
			// 
			// NameTextBox
			// 
			this.NameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.NameTextBox.Location = new System.Drawing.Point(176, 8);
			this.NameTextBox.Name = "NameTextBox";
			this.NameTextBox.ReadOnly = true;
			this.NameTextBox.Size = new System.Drawing.Size(208, 20);
			this.NameTextBox.TabIndex = 2;
			this.NameTextBox.Text = "";
			// 
			// raceLabel
			// 
			this.raceLabel.Location = new System.Drawing.Point(112, 32);
			this.raceLabel.Name = "raceLabel";
			this.raceLabel.Size = new System.Drawing.Size(64, 20);
			this.raceLabel.TabIndex = 3;
			this.raceLabel.Text = "Race:";
			// 
			// RaceTextBox
			// 
			this.RaceTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.RaceTextBox.Location = new System.Drawing.Point(176, 32);
			this.RaceTextBox.Name = "RaceTextBox";
			this.RaceTextBox.ReadOnly = true;
			this.RaceTextBox.Size = new System.Drawing.Size(208, 20);
			this.RaceTextBox.TabIndex = 4;
			this.RaceTextBox.Text = "";
			// 
			// realNameLabel
			// 
			this.realNameLabel.Location = new System.Drawing.Point(112, 56);
			this.realNameLabel.Name = "realNameLabel";
			this.realNameLabel.Size = new System.Drawing.Size(64, 20);
			this.realNameLabel.TabIndex = 5;
			this.realNameLabel.Text = "Real Name:";
			// 
			// RealNameTextBox
			// 
			this.RealNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.RealNameTextBox.Location = new System.Drawing.Point(176, 56);
			this.RealNameTextBox.Name = "RealNameTextBox";
			this.RealNameTextBox.ReadOnly = true;
			this.RealNameTextBox.Size = new System.Drawing.Size(208, 20);
			this.RealNameTextBox.TabIndex = 6;
			this.RealNameTextBox.Text = "";
			// 
			// emailLabel
			// 
			this.emailLabel.Location = new System.Drawing.Point(112, 80);
			this.emailLabel.Name = "emailLabel";
			this.emailLabel.Size = new System.Drawing.Size(64, 20);
			this.emailLabel.TabIndex = 7;
			this.emailLabel.Text = "E-mail:";
			// 
			// EmailTextBox
			// 
			this.EmailTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.EmailTextBox.Location = new System.Drawing.Point(176, 80);
			this.EmailTextBox.Name = "EmailTextBox";
			this.EmailTextBox.ReadOnly = true;
			this.EmailTextBox.Size = new System.Drawing.Size(208, 20);
			this.EmailTextBox.TabIndex = 8;
			this.EmailTextBox.Text = "";
			// 
			// ratingLabel
			// 
			this.ratingLabel.Location = new System.Drawing.Point(8, 112);
			this.ratingLabel.Name = "ratingLabel";
			this.ratingLabel.Size = new System.Drawing.Size(48, 20);
			this.ratingLabel.TabIndex = 9;
			this.ratingLabel.Text = "Rating:";
			// 
			// RatingTextBox
			// 
			this.RatingTextBox.Location = new System.Drawing.Point(56, 112);
			this.RatingTextBox.Name = "RatingTextBox";
			this.RatingTextBox.ReadOnly = true;
			this.RatingTextBox.Size = new System.Drawing.Size(112, 20);
			this.RatingTextBox.TabIndex = 10;
			this.RatingTextBox.Text = "";
			// 
			// scoreLabel
			// 
			this.scoreLabel.Location = new System.Drawing.Point(176, 112);
			this.scoreLabel.Name = "scoreLabel";
			this.scoreLabel.Size = new System.Drawing.Size(48, 20);
			this.scoreLabel.TabIndex = 11;
			this.scoreLabel.Text = "Score:";
			// 
			// ScoreTextBox
			// 
			this.ScoreTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ScoreTextBox.Location = new System.Drawing.Point(224, 112);
			this.ScoreTextBox.Name = "ScoreTextBox";
			this.ScoreTextBox.ReadOnly = true;
			this.ScoreTextBox.Size = new System.Drawing.Size(160, 20);
			this.ScoreTextBox.TabIndex = 12;
			this.ScoreTextBox.Text = "";
			// 
			// notesLabel
			// 
			this.notesLabel.Location = new System.Drawing.Point(8, 136);
			this.notesLabel.Name = "notesLabel";
			this.notesLabel.Size = new System.Drawing.Size(48, 20);
			this.notesLabel.TabIndex = 13;
			this.notesLabel.Text = "Notes:";
			// 
			// NotesTextBox
			// 
			this.NotesTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.NotesTextBox.Location = new System.Drawing.Point(56, 136);
			this.NotesTextBox.Multiline = true;
			this.NotesTextBox.Name = "NotesTextBox";
			this.NotesTextBox.ReadOnly = true;
			this.NotesTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.NotesTextBox.Size = new System.Drawing.Size(328, 48);
			this.NotesTextBox.TabIndex = 14;
			this.NotesTextBox.Text = "";
			// 
			// alliesLabel
			// 
			this.alliesLabel.Location = new System.Drawing.Point(8, 192);
			this.alliesLabel.Name = "alliesLabel";
			this.alliesLabel.Size = new System.Drawing.Size(88, 16);
			this.alliesLabel.TabIndex = 15;
			this.alliesLabel.Text = "Allies";
			// 
			// AlliesListBox
			// 
			this.AlliesListBox.Location = new System.Drawing.Point(8, 208);
			this.AlliesListBox.Name = "AlliesListBox";
			this.AlliesListBox.Size = new System.Drawing.Size(88, 82);
			this.AlliesListBox.TabIndex = 16;
			// 
			// loadersLabel
			// 
			this.loadersLabel.Location = new System.Drawing.Point(104, 192);
			this.loadersLabel.Name = "loadersLabel";
			this.loadersLabel.Size = new System.Drawing.Size(88, 16);
			this.loadersLabel.TabIndex = 17;
			this.loadersLabel.Text = "Loaders";
			// 
			// LoadersListBox
			// 
			this.LoadersListBox.Location = new System.Drawing.Point(104, 208);
			this.LoadersListBox.Name = "LoadersListBox";
			this.LoadersListBox.Size = new System.Drawing.Size(88, 82);
			this.LoadersListBox.TabIndex = 18;
			// 
			// encounteredLabel
			// 
			this.encounteredLabel.Location = new System.Drawing.Point(200, 192);
			this.encounteredLabel.Name = "encounteredLabel";
			this.encounteredLabel.Size = new System.Drawing.Size(88, 16);
			this.encounteredLabel.TabIndex = 19;
			this.encounteredLabel.Text = "Encountered";
			// 
			// EncounteredListBox
			// 
			this.EncounteredListBox.Location = new System.Drawing.Point(200, 208);
			this.EncounteredListBox.Name = "EncounteredListBox";
			this.EncounteredListBox.Size = new System.Drawing.Size(88, 82);
			this.EncounteredListBox.TabIndex = 20;
			// 
			// vendettaLabel
			// 
			this.vendettaLabel.Location = new System.Drawing.Point(296, 192);
			this.vendettaLabel.Name = "vendettaLabel";
			this.vendettaLabel.Size = new System.Drawing.Size(88, 16);
			this.vendettaLabel.TabIndex = 21;
			this.vendettaLabel.Text = "Vendetta";
			// 
			// VendettaListBox
			// 
			this.VendettaListBox.Location = new System.Drawing.Point(296, 208);
			this.VendettaListBox.Name = "VendettaListBox";
			this.VendettaListBox.Size = new System.Drawing.Size(88, 82);
			this.VendettaListBox.TabIndex = 22;
			// 
			// ScoringListView
			// 
			this.ScoringListView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ScoringListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.itemColumnHeader,
																						this.pointsColumnHeader});
			this.ScoringListView.FullRowSelect = true;
			this.ScoringListView.Location = new System.Drawing.Point(8, 296);
			this.ScoringListView.Name = "ScoringListView";
			this.ScoringListView.Size = new System.Drawing.Size(376, 120);
			this.ScoringListView.TabIndex = 23;
			this.ScoringListView.View = System.Windows.Forms.View.Details;
			// 
			// itemColumnHeader
			// 
			this.itemColumnHeader.Text = "This turn\'s scoring";
			this.itemColumnHeader.Width = 300;
			// 
			// pointsColumnHeader
			// 
			this.pointsColumnHeader.Text = "Points";
			this.pointsColumnHeader.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.pointsColumnHeader.Width = 56;
			// 
			// CommunicationsTabControl
			// 
			this.CommunicationsTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.CommunicationsTabControl.Location = new System.Drawing.Point(8, 424);
			this.CommunicationsTabControl.Name = "CommunicationsTabControl";
			this.CommunicationsTabControl.SelectedIndex = 0;
			this.CommunicationsTabControl.Size = new System.Drawing.Size(376, 120);
			this.CommunicationsTabControl.TabIndex = 24;
			// 
			// PlayerInfoPanel
			// 
			this.AutoScroll = true;
			this.Controls.Add(this.CommunicationsTabControl);
			this.Controls.Add(this.ScoringListView);
			this.Controls.Add(this.VendettaListBox);
			this.Controls.Add(this.vendettaLabel);
			this.Controls.Add(this.EncounteredListBox);
			this.Controls.Add(this.encounteredLabel);
			this.Controls.Add(this.LoadersListBox);
			this.Controls.Add(this.loadersLabel);
			this.Controls.Add(this.AlliesListBox);
			this.Controls.Add(this.alliesLabel);
			this.Controls.Add(this.NotesTextBox);
			this.Controls.Add(this.notesLabel);
			this.Controls.Add(this.ScoreTextBox);
			this.Controls.Add(this.scoreLabel);
			this.Controls.Add(this.RatingTextBox);
			this.Controls.Add(this.ratingLabel);
			this.Controls.Add(this.EmailTextBox);
			this.Controls.Add(this.emailLabel);
			this.Controls.Add(this.RealNameTextBox);
			this.Controls.Add(this.realNameLabel);
			this.Controls.Add(this.RaceTextBox);
			this.Controls.Add(this.raceLabel);
			this.Controls.Add(this.NameTextBox);
			this.Controls.Add(this.nameLabel);
			this.Controls.Add(this.racePictureBox);
			this.Name = "PlayerInfoPanel";
			this.Size = new System.Drawing.Size(392, 550);
			((System.ComponentModel.ISupportInitialize)(this.racePictureBox)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
