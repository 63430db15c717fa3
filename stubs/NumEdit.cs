// Stand-in for CtrlLib.NumEdit, a numeric text box from outside the program: with InputType INT
// it takes digits only, so its text is a whole number or empty.
namespace CtrlLib
{
	using System.Windows.Forms;

	/// <summary>
	/// A text box that accepts only the kind of number InputType names.
	/// </summary>
	public class NumEdit : TextBox
	{
		public enum NumEditType
		{
			INT
		}

		public NumEditType InputType = NumEditType.INT;

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
			{
				e.Handled = true;
			}
			base.OnKeyPress(e);
		}

		protected override void OnTextChanged(System.EventArgs e)
		{
			// Pasted text keeps only its digits.
			string digits = System.Text.RegularExpressions.Regex.Replace(Text, @"\D", "");
			if (digits != Text)
			{
				Text = digits;
				return;
			}
			base.OnTextChanged(e);
		}
	}
}
