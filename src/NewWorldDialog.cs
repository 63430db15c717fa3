/*
 * Modal form that collects a world number, an owner name and a list of connected world numbers,
 * plus turn and completion values from controls that are created hidden. When built with an
 * existing World, Load fills the fields from it and locks the world number; without one, the
 * fields start empty. OK checks the number before closing with DialogResult.OK. The caller then
 * reads the public properties and connectionListBox, whose entries are world numbers kept as text.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace GarroVex
{
	public class NewWorldDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button OKbutton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Label worldNumberLabel;
		private System.Windows.Forms.Label ownerLabel;
		private System.Windows.Forms.ComboBox ownerComboBox;
		private System.Windows.Forms.Button applyButton;
		private System.Windows.Forms.Label turnLabel;
		private CtrlLib.NumEdit worldNumEdit;
		private System.Windows.Forms.NumericUpDown turnNumericUpDown;
		private System.Windows.Forms.Button addConnectionButton;
		private CtrlLib.NumEdit connectionNumEdit;
		public System.Windows.Forms.ListBox connectionListBox;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        private CheckBox isCompleteCheckbox;
		/// <summary>
		/// The world being edited, or null when a new one is being created; OK uses it to allow the
		/// world's own number.
		/// </summary>
		private World _world;

        /// <summary>
        /// The checkbox is created hidden, so this reports what Load set from TurnCompleted.
        /// </summary>
        public bool IsComplete
        {
            get
            {
                return isCompleteCheckbox.Checked;
            }
        }

        public int Turn 
		{
			get
			{
				return (int)turnNumericUpDown.Value;
			}
		}

		/// <summary>
		/// Throws FormatException on empty text; OK refuses an empty number, and MaxLength 3 keeps
		/// the value well inside the int range.
		/// </summary>
		public long WorldNum 
		{
			get
			{
				return Convert.ToInt32(worldNumEdit.Text);
			}
		}

		/// <summary>
		/// Returns the combo box text rather than the selected item, so a name typed by hand comes
		/// through as well.
		/// </summary>
		public string OwnerName
		{
			get
			{
                return ownerComboBox.Text;
			}
		}

		public NewWorldDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		public NewWorldDialog(World world)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			_world = world;
		}
        private GroupBox connectionsGroupBox;
        private Button removeConnectionButton;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
            this.OKbutton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.worldNumberLabel = new System.Windows.Forms.Label();
            this.addConnectionButton = new System.Windows.Forms.Button();
            this.connectionListBox = new System.Windows.Forms.ListBox();
            this.removeConnectionButton = new System.Windows.Forms.Button();
            this.ownerLabel = new System.Windows.Forms.Label();
            this.ownerComboBox = new System.Windows.Forms.ComboBox();
            this.worldNumEdit = new CtrlLib.NumEdit();
            this.connectionNumEdit = new CtrlLib.NumEdit();
            this.applyButton = new System.Windows.Forms.Button();
            this.turnLabel = new System.Windows.Forms.Label();
            this.turnNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.isCompleteCheckbox = new System.Windows.Forms.CheckBox();
            this.connectionsGroupBox = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.turnNumericUpDown)).BeginInit();
            this.connectionsGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // OKbutton
            // 
            this.OKbutton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.OKbutton.Location = new System.Drawing.Point(136, 176);
            this.OKbutton.Name = "OKbutton";
            this.OKbutton.TabIndex = 0;
            this.OKbutton.Text = "OK";
            this.OKbutton.Click += new System.EventHandler(this.OKbutton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(312, 176);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // worldNumberLabel
            // 
            this.worldNumberLabel.Location = new System.Drawing.Point(8, 8);
            this.worldNumberLabel.Name = "worldNumberLabel";
            this.worldNumberLabel.Size = new System.Drawing.Size(80, 16);
            this.worldNumberLabel.TabIndex = 2;
            this.worldNumberLabel.Text = "World Number:";
            // 
            // addConnectionButton
            // 
            this.addConnectionButton.Location = new System.Drawing.Point(112, 16);
            this.addConnectionButton.Name = "addConnectionButton";
            this.addConnectionButton.Size = new System.Drawing.Size(72, 23);
            this.addConnectionButton.TabIndex = 5;
            this.addConnectionButton.Text = "Add >>";
            this.addConnectionButton.Click += new System.EventHandler(this.addConnectionButton_Click);
            // 
            // connectionListBox
            // 
            this.connectionListBox.Location = new System.Drawing.Point(192, 16);
            this.connectionListBox.Name = "connectionListBox";
            this.connectionListBox.Size = new System.Drawing.Size(176, 95);
            this.connectionListBox.TabIndex = 6;
            // 
            // removeConnectionButton
            // 
            this.removeConnectionButton.Location = new System.Drawing.Point(112, 48);
            this.removeConnectionButton.Name = "removeConnectionButton";
            this.removeConnectionButton.Size = new System.Drawing.Size(72, 23);
            this.removeConnectionButton.TabIndex = 7;
            this.removeConnectionButton.Text = "Remove";
            this.removeConnectionButton.Click += new System.EventHandler(this.removeConnectionButton_Click);
            // 
            // ownerLabel
            // 
            this.ownerLabel.Location = new System.Drawing.Point(192, 8);
            this.ownerLabel.Name = "ownerLabel";
            this.ownerLabel.Size = new System.Drawing.Size(48, 16);
            this.ownerLabel.TabIndex = 8;
            this.ownerLabel.Text = "Owner:";
            // 
            // ownerComboBox
            // 
            this.ownerComboBox.Location = new System.Drawing.Point(240, 8);
            this.ownerComboBox.Name = "ownerComboBox";
            this.ownerComboBox.Size = new System.Drawing.Size(144, 21);
            this.ownerComboBox.TabIndex = 9;
            // 
            // worldNumEdit
            // 
            this.worldNumEdit.InputType = CtrlLib.NumEdit.NumEditType.INT;
            this.worldNumEdit.Location = new System.Drawing.Point(88, 8);
            this.worldNumEdit.MaxLength = 3;
            this.worldNumEdit.Name = "worldNumEdit";
            this.worldNumEdit.Size = new System.Drawing.Size(104, 20);
            this.worldNumEdit.TabIndex = 10;
            this.worldNumEdit.Text = "";
            // 
            // connectionNumEdit
            // 
            this.connectionNumEdit.InputType = CtrlLib.NumEdit.NumEditType.INT;
            this.connectionNumEdit.Location = new System.Drawing.Point(8, 16);
            this.connectionNumEdit.MaxLength = 3;
            this.connectionNumEdit.Name = "connectionNumEdit";
            this.connectionNumEdit.TabIndex = 11;
            this.connectionNumEdit.Text = "";
            // 
            // applyButton
            // 
            this.applyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.applyButton.Location = new System.Drawing.Point(224, 176);
            this.applyButton.Name = "applyButton";
            this.applyButton.TabIndex = 12;
            this.applyButton.Text = "Apply";
            this.applyButton.Click += new System.EventHandler(this.applyButton_Click);
            // 
            // turnLabel
            // 
            this.turnLabel.Location = new System.Drawing.Point(8, 192);
            this.turnLabel.Name = "turnLabel";
            this.turnLabel.Size = new System.Drawing.Size(72, 16);
            this.turnLabel.TabIndex = 13;
            this.turnLabel.Text = "Turn:";
            this.turnLabel.Visible = false;
            // 
            // turnNumericUpDown
            // 
            this.turnNumericUpDown.Location = new System.Drawing.Point(8, 192);
            this.turnNumericUpDown.Name = "turnNumericUpDown";
            this.turnNumericUpDown.Size = new System.Drawing.Size(104, 20);
            this.turnNumericUpDown.TabIndex = 14;
            this.turnNumericUpDown.Visible = false;
            // 
            // isCompleteCheckbox
            // 
            this.isCompleteCheckbox.Location = new System.Drawing.Point(8, 192);
            this.isCompleteCheckbox.Name = "isCompleteCheckbox";
            this.isCompleteCheckbox.TabIndex = 15;
            this.isCompleteCheckbox.Text = "Is Complete?";
            this.isCompleteCheckbox.Visible = false;
            // 
            // connectionsGroupBox
            // 
            this.connectionsGroupBox.Controls.Add(this.connectionNumEdit);
            this.connectionsGroupBox.Controls.Add(this.addConnectionButton);
            this.connectionsGroupBox.Controls.Add(this.connectionListBox);
            this.connectionsGroupBox.Controls.Add(this.removeConnectionButton);
            this.connectionsGroupBox.Location = new System.Drawing.Point(8, 40);
            this.connectionsGroupBox.Name = "connectionsGroupBox";
            this.connectionsGroupBox.Size = new System.Drawing.Size(376, 120);
            this.connectionsGroupBox.TabIndex = 16;
            this.connectionsGroupBox.TabStop = false;
            this.connectionsGroupBox.Text = "Connections";
            // 
            // NewWorldDialog
            // 
            this.AcceptButton = this.OKbutton;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(394, 208);
            this.ControlBox = false;
            this.Controls.Add(this.connectionsGroupBox);
            this.Controls.Add(this.isCompleteCheckbox);
            this.Controls.Add(this.turnNumericUpDown);
            this.Controls.Add(this.turnLabel);
            this.Controls.Add(this.applyButton);
            this.Controls.Add(this.worldNumEdit);
            this.Controls.Add(this.ownerComboBox);
            this.Controls.Add(this.ownerLabel);
            this.Controls.Add(this.worldNumberLabel);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.OKbutton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "NewWorldDialog";
            this.Text = "New World";
            this.Load += new System.EventHandler(this.NewWorldDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.turnNumericUpDown)).EndInit();
            this.connectionsGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		private void OKbutton_Click(object sender, System.EventArgs e)
		{
			if(this.worldNumEdit.Text == "")
			{
				MessageBox.Show("You must specify a world number",
					"New World Error",
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
				return;
			}
			World world = GameStore.Current.Worlds.find(this.worldNumEdit.Text);

			// A number is refused only when it belongs to another World object that has a
			// completed turn and is not dummy data. Unfinished or dummy worlds, and the world
			// being edited, pass.
			if(world != null && world != _world && world.TurnCompleted != 0&& !world.IsDummyData)
			{
				MessageBox.Show("You must specify a world that does not already exist in your turn data",
					"New World Error", 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Error);
				return;
			}
            
            this.DialogResult = DialogResult.OK;
            this.Close();
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
            this.DialogResult = DialogResult.Cancel;
            this.Close();
		}

		/// <summary>
		/// Runs before the form is shown, so the owner list and field values are in place when it
		/// first appears.
		/// </summary>
		private void NewWorldDialog_Load(object sender, System.EventArgs e)
		{
            int x = 0;
            foreach (Player player in GameStore.Current.Players.Values)
            {
                x = ownerComboBox.Items.Add(player.Name);
                if (_world != null && _world.owner() == player)
                {
                    ownerComboBox.SelectedIndex = x;
                }
                // Selects the first player by default unless the world's owner has been selected
                // at a later index; an owner at index 0 gives the same result as the default.
                if (ownerComboBox.Items.Count > 0 && ownerComboBox.SelectedIndex < 1)
                {
                    ownerComboBox.SelectedIndex = 0;
                }
            }
			
			if(_world != null)
			{
                worldNumEdit.Text = _world.Id.ToString();

				worldNumEdit.Enabled = false;

				// The owner is locked only for worlds with a completed turn from real data.
				if(_world.TurnCompleted != 0 && !_world.IsDummyData)
				{
					ownerComboBox.Enabled = false;
				}

				foreach(Connection connection in _world.Connections.Values)
				{
					connectionListBox.Items.Add(connection.World.Id.ToString());
				}

				// Raised before the value, so a turn above the default maximum of 100 fits; the
				// game's maximum is set at the end.
				turnNumericUpDown.Maximum = Math.Max(GameStore.Current.CurrentTurn, _world.lastUpdateTurn());
				turnNumericUpDown.Value = _world.lastUpdateTurn();
			    
                this.isCompleteCheckbox.Checked = (_world.TurnCompleted != 0);
            }

            // Applied last, so if the loaded turn is above the game's current turn, lowering
            // Maximum pulls Value down to CurrentTurn.
            turnNumericUpDown.Maximum = GameStore.Current.CurrentTurn;
        }

        /// <summary>
        /// Adds the typed text as it stands with no duplicate check, then clears and refocuses the
        /// box for the next number.
        /// </summary>
        private void addConnectionButton_Click(object sender, System.EventArgs e)
        {
            if(this.connectionNumEdit.Text != "")
            {
                connectionListBox.Items.Add(this.connectionNumEdit.Text);
                this.connectionNumEdit.Text = "";
                this.connectionNumEdit.Focus();
            }
        }

        /// <summary>
        /// Removes only the selected entry; with nothing selected, the list is left alone.
        /// </summary>
        private void removeConnectionButton_Click(object sender, System.EventArgs e)
        {
            if(connectionListBox.SelectedIndex != -1)
            {
                connectionListBox.Items.RemoveAt(connectionListBox.SelectedIndex);
            }
            this.connectionNumEdit.Focus();
        }

		private void applyButton_Click(object sender, System.EventArgs e)
		{
		
		}
	}
}
