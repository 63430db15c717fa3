using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace GarroVex
{
	/// <summary>
	/// Sort-direction button beside a list's sort combo box. State false keeps the natural order
	/// (shown as an up arrow), State true reverses it (a down arrow). A click flips State and
	/// raises TwoStateButtonEvent so the list is sorted again.
	/// </summary>
	public class TwoStateButton : System.Windows.Forms.Button
	{
		public delegate void TwoStateButtonEventHandler(object sender, EventArgs e);
		public event TwoStateButtonEventHandler TwoStateButtonEvent;
		private bool _state = false;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public TwoStateButton()
		{
			InitializeComponent();
		}

		public bool State
		{
			get
			{
				return _state;
			}
			set
			{
				_state = value;
				this.Text = _state ? "\u25BC" : "\u25B2";
			}
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			this.State = !this.State;
			if (TwoStateButtonEvent != null) TwoStateButtonEvent(this, e);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null ) components.Dispose();
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Name = "TwoStateButton";
			this.Size = new System.Drawing.Size(20, 20);
			this.Text = "\u25B2";
		}
		#endregion
	}
}
