// Stand-in for the WiiHexEdit library, which no package registry serves: only the byte array
// editor that TAGObject.ExtraParam names, as a small hex dialog.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace WiiHexEdit {
	public class ByteSegmentEditor : UITypeEditor {
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
			return UITypeEditorEditStyle.Modal;
		}

		/// <summary>
		/// Shows the bytes as hex; OK gives back the bytes typed there as a new array. Without OK,
		/// or with text that is not hex bytes, the old array stays.
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
			IWindowsFormsEditorService service = (IWindowsFormsEditorService) provider.GetService(typeof(IWindowsFormsEditorService));
			using (Form form = new Form())
			using (TextBox hexBox = new TextBox())
			using (Button okButton = new Button()) {
				hexBox.Location = new Point(12, 12);
				hexBox.Size = new Size(260, 20);
				hexBox.Text = BitConverter.ToString((byte[]) value).Replace('-', ' ');
				okButton.Location = new Point(197, 40);
				okButton.Text = "OK";
				okButton.DialogResult = DialogResult.OK;
				form.ClientSize = new Size(284, 75);
				form.Controls.Add(hexBox);
				form.Controls.Add(okButton);
				form.AcceptButton = okButton;
				form.FormBorderStyle = FormBorderStyle.FixedDialog;
				form.Text = "Edit Bytes";
				if (service.ShowDialog(form) != DialogResult.OK) {
					return value;
				}

				string[] parts = hexBox.Text.Split((char[]) null, StringSplitOptions.RemoveEmptyEntries);
				byte[] bytes = new byte[parts.Length];
				for (int i = 0; i < parts.Length; i++) {
					if (!byte.TryParse(parts[i], NumberStyles.AllowHexSpecifier, null, out bytes[i])) {
						return value;
					}
				}
				return bytes;
			}
		}
	}
}
