using System;
using System.Windows.Forms;

namespace TAGEditor {
	/// <summary>
	/// A box for one float. Typed text that is not a number is not taken: the last good value
	/// stays, and is shown again when the box loses focus.
	/// </summary>
	public class SinglePrecisionControl : TextBox {
		private float singleValue;

		public float SingleValue {
			get { return singleValue; }
			set {
				singleValue = value;
				Text = value.ToString();
			}
		}

		protected override void OnTextChanged(EventArgs e) {
			float value;
			if (float.TryParse(Text, out value)) {
				singleValue = value;
			}
			base.OnTextChanged(e);
		}

		protected override void OnLeave(EventArgs e) {
			Text = singleValue.ToString();
			base.OnLeave(e);
		}
	}
}
