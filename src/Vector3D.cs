/*
 * Holds a three-float vector that a property grid can expand or edit through the attached editor.
 * It is stored as 12 bytes: X, Y and Z, each a big-endian float. Write and the stream constructor
 * use this same layout.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Text;

namespace TAGEditor
{
    [Editor(typeof(VectorEditor), typeof(UITypeEditor)), TypeConverter(typeof(ExpandableObjectConverter))]
    public struct Vector3D
    {
        [Description("The X co-ordinate of the vector.")]
        public float X { get; set; }

        [Description("The Y co-ordinate of the vector.")]
        public float Y { get; set; }

        [Description("The Z co-ordinate of the vector.")]
        public float Z { get; set; }

        public Vector3D(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public void Write(Stream stream)
        {
            stream.Write(ParameterConverter.GetBytes(X), 0, 4);
            stream.Write(ParameterConverter.GetBytes(Y), 0, 4);
            stream.Write(ParameterConverter.GetBytes(Z), 0, 4);
        }

        public Vector3D(Stream stream) 
        {
            // One 4-byte buffer is reused for each component, read in the order X, Y, Z that Write
            // produces.
            byte[] data = new byte[4];
            stream.Read(data, 0, 4);
            X = ParameterConverter.GetFloat(data, 0);
            stream.Read(data, 0, 4);
            Y = ParameterConverter.GetFloat(data, 0);
            stream.Read(data, 0, 4);
            Z = ParameterConverter.GetFloat(data, 0);
        }

        public override string ToString()
        {
            // Interpolation uses the current culture, so (1, 2.5, 0) may show a comma as its
            // decimal separator.
            return $"({X}, {Y}, {Z})";
        }
    }
}
