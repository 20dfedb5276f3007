using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace TAGEditor {
	/// <summary>
	/// Opens a vector in VectorEditorForm; the typed vector is given back only when OK was pressed.
	/// </summary>
	public class VectorEditor : UITypeEditor {
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
			IWindowsFormsEditorService service = (IWindowsFormsEditorService) provider.GetService(typeof(IWindowsFormsEditorService));
			using (VectorEditorForm form = new VectorEditorForm((Vector3D) value)) {
				service.ShowDialog(form);
				return form.confirmed ? form.GetVector() : value;
			}
		}
	}
}
