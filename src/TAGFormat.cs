using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace TAGEditor {
	/// <summary>
	/// Represents a TAG file.
	/// </summary>
	public class TAGFormat {
		/// <summary>
		/// The magic that identifies all TAG files.
		/// </summary>
		private static readonly byte[] FileMagic = {0x42, 0x4F, 0x42, 0x4A};

		/// <summary>
		/// The padding at the end of the file.
		/// </summary>
		private static readonly byte[] Padding = {
			0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF,
			0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF,
			0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF
		};


		/// <summary>
		/// The TAG objects within the file.
		/// </summary>
		public List<TAGObject> Objects { get; set; } = new List<TAGObject>();


		/// <summary>
		/// Creates a new default TAG file.
		/// </summary>
		public TAGFormat() { }

		/// <summary>
		/// Reads TAG data from a stream.
		/// </summary>
		/// <param name="stream">The stream containing binary TAG data.
		/// Can be inside another file as long as it is positioned where the TAG starts.</param>
		public TAGFormat(Stream stream) {
			// Rejects anything shorter than 32 bytes: an empty file is 4 magic, 4 count and 24
			// padding bytes.
			if (stream.Length < 32) {
				throw new Exception("The file is too short to be a valid TAG file.");
			}

			byte[] byteBuffer = new byte[4];

			// Check even further that this is a TAG file.
			stream.Read(byteBuffer, 0, 4);
			if (!FileMagic.SequenceEqual(byteBuffer)) {
				throw new Exception("The file magic is invalid.");
			}


			// The count is decoded by ParameterConverter.GetUInt, not the host byte order, so
			// endianness follows that helper.
			stream.Read(byteBuffer, 0, 4);
			uint objects = ParameterConverter.GetUInt(byteBuffer, 0);
			// Each object is 0x30 bytes after the 8-byte header; e.g. 3 objects need 3*0x30+8 =
			// 152 bytes. The check uses total stream length, not bytes remaining after the start
			// position.
			if((long) objects * TAGObject.OBJECT_SIZE + 8 > stream.Length) {
				throw new Exception("The file's header is invalid.");
			}

			// Each TAGObject consumes exactly 48 bytes, so objects must be read in file order.
			for (int i = 0; i < objects; i++) {
				Objects.Add(new TAGObject(stream));
			}
		}

		/// <summary>
		/// Writes the data of the TAG format to a given stream.
		/// </summary>
		/// <param name="stream">The stream to write data to.</param>
		public void Write(Stream stream) {
			// The magic of the file.
			stream.Write(FileMagic, 0, 4);

			// The number of objects in this file.
			stream.Write(ParameterConverter.GetBytes(Objects.Count), 0, 4);

			// The contents of each object in this file.
			foreach (TAGObject obj in Objects) {
				obj.Write(stream);
			}

			// Write padding required to align the file to 32.
			stream.Write(Padding, 0, Objects.Count % 2 == 0 ? 24 : 8);
		}
	}
}
