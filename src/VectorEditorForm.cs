/*
 * Dialog that shows a Vector3D as three single-precision fields between large bracket labels. A
 * caller fills it through SetVector or the constructor and should read GetVector only when
 * confirmed is true; only the OK button sets it, so closing the dialog any other way leaves it
 * false.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TAGEditor {
	public class VectorEditorForm : Form {
		public bool confirmed = false;

		private IContainer components = null;
		private Label openBrk;
		private Label closeBrk;
		private TableLayoutPanel tableLayoutPanel1;
		private SinglePrecisionControl spc00;
		private SinglePrecisionControl spc01;
		private SinglePrecisionControl spc02;
		private Button okButton;

		public void SetVector(Vector3D vector) {
			spc00.SingleValue = vector.X;
			spc01.SingleValue = vector.Y;
			spc02.SingleValue = vector.Z;
		}

		/// <summary>
		/// Reads the three fields at call time, in X, Y, Z order.
		/// </summary>
		public Vector3D GetVector() {
			return new Vector3D(spc00.SingleValue, spc01.SingleValue, spc02.SingleValue);
		}

		public VectorEditorForm() {
			InitializeComponent();
		}

		public VectorEditorForm(Vector3D _vector) {
			InitializeComponent();

			SetVector(_vector);
		}

		private void okButton_Click(object sender, EventArgs e) {
			confirmed = true;
			Close();
		}

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			openBrk = new Label();
			closeBrk = new Label();
			tableLayoutPanel1 = new TableLayoutPanel();
			spc00 = new SinglePrecisionControl();
			spc01 = new SinglePrecisionControl();
			spc02 = new SinglePrecisionControl();
			okButton = new Button();
			tableLayoutPanel1.SuspendLayout();
			SuspendLayout();

			// openBrk
			openBrk.AutoSize = true;
			openBrk.Font = new Font("Microsoft Sans Serif", 128.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
			openBrk.Location = new Point(12, 16);
			openBrk.Name = "openBrk";
			openBrk.Size = new Size(130, 193);
			openBrk.TabIndex = 0;
			openBrk.Text = "[";

			// closeBrk
			closeBrk.AutoSize = true;
			closeBrk.Font = new Font("Microsoft Sans Serif", 128.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
			closeBrk.Location = new Point(239, 16);
			closeBrk.Name = "closeBrk";
			closeBrk.Size = new Size(130, 193);
			closeBrk.TabIndex = 1;
			closeBrk.Text = "]";

			// tableLayoutPanel1
			tableLayoutPanel1.ColumnCount = 1;
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
			tableLayoutPanel1.Controls.Add(spc00, 0, 0);
			tableLayoutPanel1.Controls.Add(spc01, 0, 1);
			tableLayoutPanel1.Controls.Add(spc02, 0, 2);
			tableLayoutPanel1.Location = new Point(148, 50);
			tableLayoutPanel1.Name = "tableLayoutPanel1";
			tableLayoutPanel1.RowCount = 3;
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33333F));
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33333F));
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33333F));
			tableLayoutPanel1.Size = new Size(71, 159);
			tableLayoutPanel1.TabIndex = 2;

			// spc00
			spc00.Dock = DockStyle.Fill;
			spc00.Location = new Point(3, 3);
			spc00.Name = "spc00";
			spc00.SingleValue = 0F;
			spc00.Size = new Size(65, 47);
			spc00.TabIndex = 0;

			// spc01
			spc01.Dock = DockStyle.Fill;
			spc01.Location = new Point(3, 56);
			spc01.Name = "spc01";
			spc01.SingleValue = 0F;
			spc01.Size = new Size(65, 47);
			spc01.TabIndex = 1;

			// spc02
			spc02.Dock = DockStyle.Fill;
			spc02.Location = new Point(3, 109);
			spc02.Name = "spc02";
			spc02.SingleValue = 0F;
			spc02.Size = new Size(65, 47);
			spc02.TabIndex = 2;

			// okButton
			okButton.Location = new Point(294, 240);
			okButton.Name = "okButton";
			okButton.Size = new Size(75, 23);
			okButton.TabIndex = 3;
			okButton.Text = "OK";
			okButton.UseVisualStyleBackColor = true;
			okButton.Click += new EventHandler(okButton_Click);

			// VectorEditorForm
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(381, 275);
			Controls.Add(okButton);
			Controls.Add(tableLayoutPanel1);
			Controls.Add(closeBrk);
			Controls.Add(openBrk);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "VectorEditorForm";
			ShowIcon = false;
			ShowInTaskbar = false;
			Text = "Edit Vector";
			tableLayoutPanel1.ResumeLayout(false);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
