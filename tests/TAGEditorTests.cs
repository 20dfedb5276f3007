/*
 * Tests read a one-object file and write it back byte for byte, check that broken files and bad
 * object values are refused, drive the main form's buttons, and fill the vector editor's dialog
 * through a test editor service. The last test calls the program's assembly resolve handler by
 * reflection to load the library that holds the byte editor.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using TAGEditor;
using Xunit;

namespace TAGEditor.Tests {
	public class TAGEditorTests {
		// Magic, a count of 1, one object "ABC" at (1, 2, 3), rotation (0, 90, 0), scale (1, 1, 1),
		// extra bytes 01 02 03 04, then the 8 padding bytes that an odd count takes.
		private static readonly byte[] OneObjectFile = new byte[] {
			0x42, 0x4F, 0x42, 0x4A, 0, 0, 0, 1,
			0x41, 0x42, 0x43, 0, 0, 0, 0, 0,
			0x3F, 0x80, 0, 0, 0x40, 0, 0, 0, 0x40, 0x40, 0, 0,
			0, 0, 0, 0, 0x42, 0xB4, 0, 0, 0, 0, 0, 0,
			0x3F, 0x80, 0, 0, 0x3F, 0x80, 0, 0, 0x3F, 0x80, 0, 0,
			1, 2, 3, 4,
			0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF
		};

		[Fact]
		public void FileLoadsClonesAndWritesBackTheSameBytes() {
			TAGFormat tag = new TAGFormat(new MemoryStream(OneObjectFile));

			TAGObject obj = Assert.Single(tag.Objects);
			Assert.Equal("ABC", obj.Type);
			Assert.Equal(new Vector3D(1, 2, 3), obj.Position);
			Assert.Equal(new Vector3D(0, 90, 0), obj.Rotation);
			Assert.Equal(new byte[] { 1, 2, 3, 4 }, obj.ExtraParam);
			// Cloning keeps the type both for a short name and for one that fills all eight bytes
			// of the type field, which fullType makes by overwriting the field starting at offset
			// 8.
			Assert.Equal("ABC", ((TAGObject) obj.Clone()).Type);
			byte[] fullType = (byte[]) OneObjectFile.Clone();
			Encoding.ASCII.GetBytes("ABCDEFGH").CopyTo(fullType, 8);
			TAGObject full = new TAGFormat(new MemoryStream(fullType)).Objects[0];
			Assert.Equal("ABCDEFGH", ((TAGObject) full.Clone()).Type);

			MemoryStream written = new MemoryStream();
			tag.Write(written);
			// Writing must give back the same bytes, the padding after the odd object count
			// included.
			Assert.Equal(OneObjectFile, written.ToArray());
		}

		[Theory]
		[InlineData(31, 0, "The file is too short to be a valid TAG file.")]
		[InlineData(32, 0, "The file magic is invalid.")]
		[InlineData(56, 2, "The file's header is invalid.")]
		public void BrokenFilesAreRefused(int length, int count, string message) {
			byte[] data = new byte[length];
			// With a count, the data starts with the real magic and claims two objects but holds
			// only 56 bytes, fewer than the 64 that the one-object file already takes.
			if (count > 0) {
				OneObjectFile.Take(7).ToArray().CopyTo(data, 0);
				data[7] = (byte) count;
			}

			Exception e = Assert.Throws<Exception>(() => new TAGFormat(new MemoryStream(data)));
			Assert.Equal(message, e.Message);
		}

		[Fact]
		public void ObjectRefusesLongTypesAndExtraBytesThatAreNot4() {
			Assert.Throws<Exception>(() => new TAGObject("ABCDEFGH"));
			TAGObject obj = new TAGObject("ABCDEFG");
			Assert.Throws<Exception>(() => obj.ExtraParam = new byte[3]);
			// The refused set leaves the default of four zero bytes in place.
			Assert.Equal(new byte[4], obj.ExtraParam);
		}

		[Fact]
		public void AddAndDuplicateAppendToTheFile() {
			TAGFormat tag = new TAGFormat();
			using (MainForm form = new MainForm(tag)) {
				// The form is shown because PerformClick raises Click only on a button that can be
				// selected, which needs it to be visible.
				form.Show();
				form.Controls.Find("typeBox", true)[0].Text = "Star";
				((Button) form.Controls.Find("addButton", true)[0]).PerformClick();
				((Button) form.Controls.Find("duplicateButton", true)[0]).PerformClick();

				Assert.Equal(2, tag.Objects.Count);
				Assert.Equal("Star", tag.Objects[1].Type);
				// A new object's scale of (1, 1, 1) carries over to its duplicate.
				Assert.Equal(new Vector3D(1, 1, 1), tag.Objects[1].Scale);
				// The duplicate gets its own extra byte array, so editing one object's bytes does
				// not change the other's.
				Assert.NotSame(tag.Objects[0].ExtraParam, tag.Objects[1].ExtraParam);
				// AddObject selects what it adds, so the duplicate is the list's selection.
				Assert.Same(tag.Objects[1], ((ListBox) form.Controls.Find("objectList", true)[0]).SelectedItem);
			}
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void VectorEditorGivesBackTheTypedVectorOnlyOnOK(bool ok) {
			DialogService service = new DialogService(form => {
				// The boxes are taken as X, Y, Z in the order of the form's single table layout
				// panel.
				Control[] boxes = form.Controls.OfType<TableLayoutPanel>().Single().Controls.Cast<Control>().ToArray();
				boxes[0].Text = 1.5f.ToString();
				// Text that is not a number is not taken, so Y keeps its starting value of 8.
				boxes[1].Text = "not a number";
				boxes[2].Text = (-3f).ToString();
				if (ok) {
					// The form's only button is clicked just in the OK case, and only then does
					// the editor return the typed vector.
					form.Controls.OfType<Button>().Single().PerformClick();
				}
			});

			object result = new VectorEditor().EditValue(null, service, new Vector3D(7, 8, 9));

			Assert.Equal(ok ? new Vector3D(1.5f, 8, -3) : new Vector3D(7, 8, 9), result);
		}

		[Fact]
		public void ByteEditorComesFromTheEmbeddedLibrary() {
			MethodInfo resolve = typeof(MainForm).Assembly.GetType("TAGEditor.Program")
				.GetMethod("CurrentDomain_AssemblyResolve", BindingFlags.NonPublic | BindingFlags.Static);
			// The handler is called with a null sender and the library's name, and it returns the
			// assembly it loads.
			Assembly library = (Assembly) resolve.Invoke(null, new object[] { null, new ResolveEventArgs("WiiHexEdit") });

			Assert.NotNull(library.GetType("WiiHexEdit.ByteSegmentEditor"));
		}

		/// <summary>
		/// Shows an editor's dialog without blocking and lets the test fill it.
		/// </summary>
		private class DialogService : IServiceProvider, IWindowsFormsEditorService {
			private readonly Action<Form> fill;

			public DialogService(Action<Form> fill) {
				this.fill = fill;
			}

			public object GetService(Type serviceType) {
				// Any service type gets this object back, which is how the editors find their
				// IWindowsFormsEditorService.
				return this;
			}

			public DialogResult ShowDialog(Form dialog) {
				// Show instead of ShowDialog runs no modal loop, so fill can set the boxes and
				// click at once, and the result is whatever DialogResult fill left.
				dialog.Show();
				fill(dialog);
				return dialog.DialogResult;
			}

			public void DropDownControl(Control control) { }

			public void CloseDropDown() { }
		}
	}
}
