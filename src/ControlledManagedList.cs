using System;
using System.Windows.Forms;
using System.ComponentModel;
 
namespace GarroVex
{
    /// <summary>
    /// Set ControlledList and PreferencesModel before typing.
    /// </summary>
    public class ControlledManagedList : global::GarroVex.ManagedList  
    {
        public ControlledManagedList()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        private IContainer components;

        private ManagedList _controlledList;

        public ManagedList ControlledList
        {
            set { _controlledList = value; }
        }

        private PreferencesModel _model;

        public PreferencesModel PreferencesModel
        {
            set { _model = value; }
        }


        protected override void TextBox_TextChanged(object sender, EventArgs e)
        {
            base.TextBox_TextChanged(sender, e);
            
            // Both ControlledList and PreferencesModel must be set before any text change; this
            // handler dereferences them without a check. An unmatched name is expected to give a
            // null team.
            _model.CurrentTeam = (PreferencesModel.Team)_model.CurrentGame.TeamList[TextBox.Text];
            //Update TeamMembersList if the team in question has been matched.
            //This has to be in an event triggered by the UI since the only way
            // in which update to the TeamMembersList should come.
            loadTeamMembersList();
            //Disable TeamMembersList if there is no currently selected team.
            _controlledList.Enabled = !(_model.CurrentTeam == null);
        }

        private void loadTeamMembersList()
        {
            // Clearing the linked list's text also raises its own TextChanged, so it runs before
            // the items are refilled.
            _controlledList.ListBox.Items.Clear();
            _controlledList.TextBox.Text = "";
            // The null check in the loop condition makes an unmatched team leave the linked list
            // empty.
            for (int i = 0;(_model.CurrentTeam != null) && (i < _model.CurrentTeam.TeamMembers.Count); i++)
            {
                _controlledList.ListBox.Items.Add(_model.CurrentTeam.TeamMembers.GetByIndex(i).ToString());
            }
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
