/*
 * Converts between big-endian byte sequences and float, ushort, uint and int values, whatever the
 * host's byte order. The readers slice bytes from a buffer and reverse them on little-endian hosts
 * before BitConverter decodes them. The writers reverse BitConverter output the same way. Also
 * supplies a code page 932 encoding.
 */
using System;
using System.Linq;
using System.Text;

namespace TAGEditor
{
    public static class ParameterConverter
    {
        private static byte[] FromBigEndian(byte[] buffer, int index, int size)
        {
            // Copies size bytes from index and reverses them, e.g. 3F 80 00 00 becomes 00 00 80
            // 3F, which ToSingle reads as 1.0f on a little-endian host.
            return buffer.Skip(index).Take(size).Reverse().ToArray();
        }

        public static float GetFloat(byte[] buffer, int index)
        {
            if(!BitConverter.IsLittleEndian)
                return BitConverter.ToSingle(buffer, index);
            // If the system is little endian we need to convert from big endian.
            else
                return BitConverter.ToSingle(FromBigEndian(buffer, index, 4), 0);
        }


        public static ushort GetUShort(byte[] buffer, int index)
        {
            if (!BitConverter.IsLittleEndian)
                return BitConverter.ToUInt16(buffer, index);
            // If the system is little endian we need to convert from big endian.
            else
                return BitConverter.ToUInt16(FromBigEndian(buffer, index, 2), 0);
        }

        public static uint GetUInt(byte[] buffer, int index)
        {
            if (!BitConverter.IsLittleEndian)
                return BitConverter.ToUInt32(buffer, index);
            // If the system is little endian we need to convert from big endian.
            else
                return BitConverter.ToUInt32(FromBigEndian(buffer, index, 4), 0);
        }

        /// <summary>
        /// Reverses BitConverter's host-order bytes on little-endian hosts so output is big-endian,
        /// e.g. GetBytes((ushort)0x1234) yields 12 34, matching what GetUShort reads back.
        /// </summary>
        private static byte[] Normalize(byte[] value)
        {
            if (!BitConverter.IsLittleEndian)
                return value;
            return value.Reverse().ToArray();
        }
        public static byte[] GetBytes(UInt16 value)
        {
            return Normalize(BitConverter.GetBytes(value));
        }

        public static byte[] GetBytes(Int32 value)
        {
            return Normalize(BitConverter.GetBytes(value));
        }

        public static byte[] GetBytes(float value)
        {
            return Normalize(BitConverter.GetBytes(value));
        }

        /// <summary>
        /// The exception fallbacks make encoding or decoding throw on unmappable characters or
        /// bytes instead of silently substituting a replacement character.
        /// </summary>
        public static readonly Encoding JPN_ENCODING = Encoding.GetEncoding(932,
                                                          new EncoderExceptionFallback(),
                                                          new DecoderExceptionFallback());
    }
}
