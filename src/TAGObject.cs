using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;

namespace TAGEditor {
	/// <summary>
	/// Represents a single object within a TAG file.
	/// </summary>
	public class TAGObject : ICloneable {
		/// <summary>
		/// Always 48 bytes (0x30).
		/// </summary>
		public const int OBJECT_SIZE = 0x30;

		/// <summary>
		/// The maximum length in bytes of an object's type.
		/// </summary>
		public const int MAX_STR_LEN = 8;

		byte[] extraParam = new byte[4];
		string type = "";

		/// <summary>
		/// The object's specific type.
		/// </summary>
		[Browsable(false)]
		public string Type {
			get { return type; }
			set {
				// Type must stay under 8 characters so the ASCII copy fits the 8-byte field on
				// write; a null value throws here.
				if (value.Length >= MAX_STR_LEN) {
					throw new Exception("The object specific parameters are invalid.");
				}
				type = value;
			}
		}

		/// <summary>
		/// The object's position.
		/// </summary>
		[Description("The object's position")]
		public Vector3D Position { get; set; }

		/// <summary>
		/// Defines the object's rotation along each axis.
		/// </summary>
		[Description("Defines in degrees the object's rotation along each axis.")]
		public Vector3D Rotation { get; set; }

		/// <summary>
		/// The object's scale.
		/// </summary>
		[Description("Defines the object's scale on each axis.")]
		public Vector3D Scale { get; set; }

		/// <summary>
		/// Extra parameters specific to each object.
		/// </summary>
		[Editor(typeof(WiiHexEdit.ByteSegmentEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[DisplayName("Additional Parameters"), Description("The additional parameters' use depends on the object's type.")]
		public byte[] ExtraParam {
			get { return extraParam; }
			set {
				// The file field is exactly 4 bytes, so any other length is rejected before it can
				// shift later objects.
				if(value.Length != 0x04) {
					throw new Exception("The object specific parameters are invalid.");
				}

				extraParam = value;
			} 
		}


		/// <summary>
		/// Creates a new TAG object with a given name.
		/// </summary>
		/// <param name="name">The new name of the object</param>
		public TAGObject(string name) {
			// Going through the property applies the length check, unlike the stream constructor.
			Type = name;
			// Scale defaults to 1 on each axis; Position and Rotation stay null until assigned,
			// and writing needs all three.
			Scale = new Vector3D(1, 1, 1);
		}

		/// <summary>
		/// Creates a new TAG object from binary data.
		/// </summary>
		/// <param name="stream">The stream containing binary TAG data.
		/// Can be inside another file as long as it is positioned where the TAG starts.</param>
		public TAGObject(Stream stream) {
			byte[] byteBuffer = new byte[MAX_STR_LEN];

			stream.Read(byteBuffer, 0, MAX_STR_LEN);
			// Assigned to the field directly, so the length check is skipped; the zero bytes that
			// pad a shorter name end it, and writing pads it back.
			type = Encoding.ASCII.GetString(byteBuffer).TrimEnd('\0');

			// Field order is fixed: 8-byte type, position, rotation, scale, then 4 extra bytes,
			// totalling OBJECT_SIZE.
			Position = new Vector3D(stream);
			Rotation = new Vector3D(stream);
			Scale = new Vector3D(stream);

			stream.Read(extraParam, 0, 4);
		}

		/// <summary>
		/// Writes the data of the TAG object to a given stream.
		/// </summary>
		/// <param name="stream">The stream to write data to.</param>
		public void Write(Stream stream) {
			// Name of this object.
			byte[] byteBuf = new byte[MAX_STR_LEN];
			// The buffer starts zeroed, so shorter names are zero-padded to 8 bytes; a non-ASCII
			// character becomes one substituted byte.
			Encoding.ASCII.GetBytes(Type).CopyTo(byteBuf, 0);
			stream.Write(byteBuf, 0, MAX_STR_LEN);

			Position.Write(stream);
			Rotation.Write(stream);
			Scale.Write(stream);

			// Object specific parameters.
			stream.Write(extraParam, 0, 4);
		}

		/// <summary>
		/// Makes a new copy of the object.
		/// </summary>
		/// <returns>A copy of the object.</returns>
		public object Clone() {
			// MemberwiseClone copies the type field as it is, so a type read from a file that fills
			// all 8 bytes is kept, and the Vector3D values, which are structs; only the extra bytes
			// need their own copy.
			TAGObject other = (TAGObject) MemberwiseClone();
			other.ExtraParam = (byte[]) ExtraParam.Clone();
			return other;
		}

		public override string ToString() {
			return type;
		}
	}
}
