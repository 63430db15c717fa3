/*
 * Combines a text box and a sorted list box with Add, Edit and Remove buttons. The buttons never
 * change the list themselves; each click raises ManagedListEvent with a value and an action, and
 * the subscriber makes the change. updateControls runs after each text or selection change to
 * decide which buttons are enabled and which one the host form's Enter key presses.
 * initializeManagedList must run before any such change, because updateControls writes to the
 * form's AcceptButton.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GarroVex
{
	#region ManagedList
	public class ManagedList : System.Windows.Forms.UserControl
	{
		#region Delegates
		public delegate void ManagedListEventHandler(object sender, ManagedListEventArgs e);
		/// <summary>
		/// Raised by each button click. With no subscriber, a click does nothing.
		/// </summary>
		public event ManagedListEventHandler ManagedListEvent;
		#endregion

    #region Form Designer Fields

		private System.Windows.Forms.GroupBox titleGroupBox;
		public System.Windows.Forms.TextBox TextBox;
		public System.Windows.Forms.ListBox ListBox;
    private System.Windows.Forms.Button addButton;
    private System.Windows.Forms.Button editButton;
    private System.Windows.Forms.Button removeButton;
    private System.ComponentModel.Container components = null;
    #endregion

    #region Other Fields

		/// <summary>
		/// Form whose AcceptButton is switched by updateControls; set only by
		/// initializeManagedList.
		/// </summary>
		private System.Windows.Forms.Form _form;
    #endregion

    #region Constructor, Dispose

    public ManagedList()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Runs updateControls once at the end, so the buttons match the starting text and list.
    /// </summary>
    public void initializeManagedList(System.Windows.Forms.Form form, string title)
    {
      _form = form;
      titleGroupBox.Text = title;
      updateControls();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
        if (components != null) components.Dispose();

      base.Dispose(disposing);
    }
    #endregion

    #region Methods
		public void updateControls()
		{
			addButton.Enabled = false;

			// Add stays enabled only while the cleaned text is non-empty and differs from the item
			// compared; the first match disables it and ends the loop. With items "ALPHA" and
			// "BETA" and text " alpha ", the cleaned text "ALPHA" matches the first item, so Add
			// is disabled.
			for(int i=0; i<ListBox.Items.Count; i++)
			{
				// The duplicate check compares the text as Add sends it, upper-cased and trimmed.
				addButton.Enabled = (TextBox.Text.Trim().ToUpper() != "" && ListBox.Items[i].ToString() != TextBox.Text.Trim().ToUpper());

				if (!addButton.Enabled)
					break;
			}
    
			// With no items the loop never runs, so only the non-empty check applies.
			if (ListBox.Items.Count == 0)
				addButton.Enabled = (TextBox.Text.Trim().ToUpper() != "");

			editButton.Enabled = (ListBox.SelectedIndex != -1);

			// Enter presses Add when it is enabled, otherwise Edit when an item is selected,
			// otherwise nothing.
			if (addButton.Enabled)
				_form.AcceptButton = addButton;
			else if (editButton.Enabled)
				_form.AcceptButton = editButton;
			else
				_form.AcceptButton = null;
        
			// Remove and Edit both need a selected item.
			removeButton.Enabled = editButton.Enabled;
		}
		#endregion

    #region Form Designer
    private void InitializeComponent()
		{
			this.titleGroupBox = new System.Windows.Forms.GroupBox();
			this.TextBox = new System.Windows.Forms.TextBox();
			this.addButton = new System.Windows.Forms.Button();
			this.ListBox = new System.Windows.Forms.ListBox();
			this.editButton = new System.Windows.Forms.Button();
			this.removeButton = new System.Windows.Forms.Button();
			this.titleGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// titleGroupBox
			// 
			this.titleGroupBox.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.removeButton,
																					this.editButton,
																					this.addButton,
																					this.ListBox,
																					this.TextBox});
			this.titleGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.titleGroupBox.Name = "titleGroupBox";
			this.titleGroupBox.Size = new System.Drawing.Size(264, 152);
			this.titleGroupBox.TabIndex = 0;
			this.titleGroupBox.TabStop = false;
			this.titleGroupBox.Text = "groupBox1";
			// 
			// TextBox
			// 
			this.TextBox.Location = new System.Drawing.Point(16, 24);
			this.TextBox.Name = "TextBox";
			this.TextBox.Size = new System.Drawing.Size(144, 20);
			this.TextBox.TabIndex = 0;
			this.TextBox.Text = "";
			this.TextBox.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
			// 
			// addButton
			// 
			this.addButton.Location = new System.Drawing.Point(176, 24);
			this.addButton.Name = "addButton";
			this.addButton.TabIndex = 2;
			this.addButton.Text = "Add";
			this.addButton.Click += new System.EventHandler(this.addButton_Click);
			// 
			// ListBox
			// 
			this.ListBox.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left);
			this.ListBox.Location = new System.Drawing.Point(16, 48);
			this.ListBox.Name = "ListBox";
			this.ListBox.Size = new System.Drawing.Size(144, 95);
			this.ListBox.Sorted = true;
			this.ListBox.TabIndex = 1;
			this.ListBox.SelectedIndexChanged += new System.EventHandler(this.ListBox_SelectedIndexChanged);
			// 
			// editButton
			// 
			this.editButton.Location = new System.Drawing.Point(176, 48);
			this.editButton.Name = "editButton";
			this.editButton.TabIndex = 3;
			this.editButton.Text = "Edit";
			this.editButton.Click += new System.EventHandler(this.editButton_Click);
			// 
			// removeButton
			// 
			this.removeButton.Location = new System.Drawing.Point(176, 72);
			this.removeButton.Name = "removeButton";
			this.removeButton.TabIndex = 4;
			this.removeButton.Text = "Remove";
			this.removeButton.Click += new System.EventHandler(this.removeButton_Click);
			// 
			// ManagedList
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.titleGroupBox});
			this.Name = "ManagedList";
			this.Size = new System.Drawing.Size(264, 152);
			this.titleGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
    #region Event Handlers
    /// <summary>
    /// Overriding this without calling the base skips updateControls on typing.
    /// </summary>
    protected virtual void TextBox_TextChanged(object sender, System.EventArgs e)
    {
      updateControls();
    }

    private void ListBox_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      // Selecting an item copies it into TextBox. TextChanged does not fire when the text is
      // already there, so updateControls is run here as well.
      TextBox.Text = (ListBox.SelectedItem != null ? ListBox.SelectedItem.ToString() : "");
      updateControls();
    }

    private void addButton_Click(object sender, System.EventArgs e)
    {
      if (ManagedListEvent != null)
      {
        // Sends the text trimmed and upper-cased, the same form updateControls compares against.
        ManagedListEventArgs me = new ManagedListEventArgs(TextBox.Text.ToUpper().Trim(), ManagedListEventArgs.Functions.Add);
        ManagedListEvent(this, me);
      }
    }

    private void editButton_Click(object sender, System.EventArgs e)
    {
      if (ManagedListEvent != null)
      {
        // Sends the selected item rather than the text box contents. Indexing needs a selection,
        // which the enabled state of this button requires.
        ManagedListEventArgs me = new ManagedListEventArgs(ListBox.Items[ListBox.SelectedIndex], ManagedListEventArgs.Functions.Edit);
        ManagedListEvent(this, me);
      }
    }

    private void removeButton_Click(object sender, System.EventArgs e)
    {
      // The selected item is read before the event is raised, so the subscriber gets the item that
      // was selected at the click.
      object o = ListBox.SelectedItem;

      if (ManagedListEvent != null)
      {
        ManagedListEventArgs me = new ManagedListEventArgs(o, ManagedListEventArgs.Functions.Remove);
        ManagedListEvent(this, me);
      }
    }
    #endregion
  }
	#endregion
}
