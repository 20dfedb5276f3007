/*
 * Starts the editor: it builds a TAGFormat from the file named by the first argument, or an empty
 * one, and runs the main form on it. If opening or parsing throws, the form still opens on an
 * empty TAGFormat after the error message is shown.
 */
using System;

using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace TAGEditor {
	static class Program {
		[STAThread]
		static void Main(string[] args) {
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			// Supplies WiiHexEdit from an embedded resource when it is not found on disk, loaded
			// once.
			AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);

			MainForm mainForm;
			try {
				// A missing, empty or whitespace first argument starts a new file; later arguments
				// are ignored.
				if(args == null || args.Length == 0 || String.IsNullOrWhiteSpace(args[0])) {
					mainForm = new MainForm(new TAGFormat());
				} else {
					// The stream is closed as soon as the constructor returns, which works because
					// TAGFormat reads every object there.
					using (FileStream inStream = File.OpenRead(args[0])) {
						mainForm = new MainForm(new TAGFormat(inStream));
					}
				}
			} catch (Exception e) {
				mainForm = new MainForm(new TAGFormat());
				MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			Application.Run(mainForm);
		}


		private static Assembly wiiHexEdit;

		private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args) {
			if (new AssemblyName(args.Name).Name != "WiiHexEdit") {
				return null;
			}
			if (wiiHexEdit != null) {
				return wiiHexEdit;
			}
			using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("TAGEditor.WiiHexEdit.dll")) {
				Byte[] assemblyData = new Byte[stream.Length];
				stream.Read(assemblyData, 0, assemblyData.Length);
				return wiiHexEdit = Assembly.Load(assemblyData);
			}
		}
	}
}
