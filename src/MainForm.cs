/*
 * Lists the objects of a loaded TAG file, shows the selected one in a property grid for editing,
 * adds new or cloned objects, and writes the whole file to a chosen path. Every addition goes
 * through AddObject, so the list box and tag.Objects always gain the same object together. Errors
 * from the buttons are shown in a message box instead of leaving the handler.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace TAGEditor {
	public class MainForm : Form {
		private TAGFormat tag;

		private IContainer components = null;
		private ListBox objectList;
		private PropertyGrid propertyGrid;
		private TextBox typeBox;
		private Button addButton;
		private Button duplicateButton;
		private Button saveButton;
		private SaveFileDialog saveFileDialog;

		public MainForm(TAGFormat _tag) {
			InitializeComponent();

			tag = _tag;
			// The list holds the same object references as tag.Objects, so edits made in the grid
			// change what Write saves.
			objectList.Items.AddRange(tag.Objects.ToArray());
		}

		/// <summary>
		/// Appends an object to the file and the list, and selects it.
		/// </summary>
		private void AddObject(TAGObject obj) {
			tag.Objects.Add(obj);
			objectList.Items.Add(obj);
			// Setting SelectedItem raises SelectedIndexChanged, which puts the new object in the
			// grid.
			objectList.SelectedItem = obj;
		}

		private void objectList_SelectedIndexChanged(object sender, EventArgs e) {
			propertyGrid.SelectedObject = objectList.SelectedItem;
		}

		private void addButton_Click(object sender, EventArgs e) {
			try {
				// A type the object refuses, such as the eight-character one in the tests, ends in
				// the message box and nothing is added.
				AddObject(new TAGObject(typeBox.Text));
			} catch (Exception ex) {
				MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void duplicateButton_Click(object sender, EventArgs e) {
			try {
				if (objectList.SelectedItem != null) {
					// The clone is appended at the end of the list rather than next to its source.
					AddObject((TAGObject) ((TAGObject) objectList.SelectedItem).Clone());
				}
			} catch (Exception ex) {
				MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void saveButton_Click(object sender, EventArgs e) {
			try {
				if (saveFileDialog.ShowDialog() == DialogResult.OK) {
					using (FileStream outStream = File.Create(saveFileDialog.FileName)) {
						tag.Write(outStream);
					}
				}
			} catch (Exception ex) {
				MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			objectList = new ListBox();
			propertyGrid = new PropertyGrid();
			typeBox = new TextBox();
			addButton = new Button();
			duplicateButton = new Button();
			saveButton = new Button();
			saveFileDialog = new SaveFileDialog();
			SuspendLayout();

			// objectList
			objectList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			objectList.Location = new Point(12, 12);
			objectList.Name = "objectList";
			objectList.Size = new Size(200, 303);
			objectList.TabIndex = 0;
			objectList.SelectedIndexChanged += new EventHandler(objectList_SelectedIndexChanged);

			// propertyGrid
			propertyGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			propertyGrid.Location = new Point(218, 12);
			propertyGrid.Name = "propertyGrid";
			propertyGrid.Size = new Size(354, 303);
			propertyGrid.TabIndex = 1;

			// typeBox
			typeBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			typeBox.Location = new Point(12, 328);
			typeBox.Name = "typeBox";
			typeBox.Size = new Size(119, 20);
			typeBox.TabIndex = 2;

			// addButton
			addButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			addButton.Location = new Point(137, 326);
			addButton.Name = "addButton";
			addButton.Size = new Size(75, 23);
			addButton.TabIndex = 3;
			addButton.Text = "Add";
			addButton.UseVisualStyleBackColor = true;
			addButton.Click += new EventHandler(addButton_Click);

			// duplicateButton
			duplicateButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			duplicateButton.Location = new Point(218, 326);
			duplicateButton.Name = "duplicateButton";
			duplicateButton.Size = new Size(75, 23);
			duplicateButton.TabIndex = 4;
			duplicateButton.Text = "Duplicate";
			duplicateButton.UseVisualStyleBackColor = true;
			duplicateButton.Click += new EventHandler(duplicateButton_Click);

			// saveButton
			saveButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			saveButton.Location = new Point(497, 326);
			saveButton.Name = "saveButton";
			saveButton.Size = new Size(75, 23);
			saveButton.TabIndex = 5;
			saveButton.Text = "Save";
			saveButton.UseVisualStyleBackColor = true;
			saveButton.Click += new EventHandler(saveButton_Click);

			// MainForm
			ClientSize = new Size(584, 361);
			Controls.Add(saveButton);
			Controls.Add(duplicateButton);
			Controls.Add(addButton);
			Controls.Add(typeBox);
			Controls.Add(propertyGrid);
			Controls.Add(objectList);
			Name = "MainForm";
			Text = "TAG Editor";
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
