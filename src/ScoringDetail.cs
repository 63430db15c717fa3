/*
 * Turns one scoring line of text into a list-view row, with the item text as its label and the
 * points as a sub-item.
 */
namespace GarroVex {
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Text.RegularExpressions;

	public class ScoringDetail : ListViewItem {

		public string Item {
			set{
				// Clearing sub-items means Item must be set before Value, as the constructor does;
				// each later Value set appends another column.
				SubItems.Clear();
				_item = value;
				if (_item.StartsWith("Total this turn")) {
					this.Font = new Font(this.Font, FontStyle.Bold);
				}
				this.Text = _item;
			}

			get {
				return _item;
			}
		}

		public int Value {
			get {
				return _value;
			}
			set {
				_value = value;
				SubItems.Add(_value.ToString());
			}
		}
		private string _item = "";
		private int _value;

		private ScoringDetail( string item, int itemValue ) {
			this.Item = item;
			this.Value = itemValue;
		}

		// create a ScoringDetail object out of a string from the SWAP protocol
		public static ScoringDetail parseScoringDetail(string s) {
			#region Regular Expressions
			// Tried first: "Captured X for 12 points" gives item "Captured X " and 12.
			Regex reCapture = new Regex(@"(?<item>.*)for (?<points>\d{1,7}) points.*");
			
			// Tried second, allowing a sign: "Self destruct (-3 points)" gives -3.
			Regex reSelfDestruct = new Regex(@"(?<item>.*)\((?<points>\-?\d{1,7}) points\)");
			#endregion

			// parse accordingly
			Match m = reCapture.Match(s);
			if (m.Success) {
				return new ScoringDetail(m.Groups["item"].Value, Convert.ToInt32(m.Groups["points"].Value));
			}
			m = reSelfDestruct.Match(s);
			if (m.Success) { // (-3 points)
				return new ScoringDetail(m.Groups["item"].Value, Convert.ToInt32(m.Groups["points"].Value));
			}
			// Unmatched lines still yield a row worth 0 holding the raw text.
			return new ScoringDetail("Bad Parse (Please report to BRIDALIA): "+s, 0);
		}
	}


}
