using System;

namespace MidaDex.MediaServer.Rtmp
{
    /// <summary>
    /// Writes RTMP and FLV integers into a buffer at an offset, moving the offset on.
    /// </summary>
    public static class RTMPStreamWriter
    {
        public static void WriteByte(byte value, ref byte[] data, ref int offset)
        {
            data[offset++] = value;
        }

        public static void WriteInt16BigEndian(short value, ref byte[] data, ref int offset)
        {
            data[offset++] = (byte)(value >> 8);
            data[offset++] = (byte)value;
        }

        public static void WriteInt24NetworkByteOrder(int value, ref byte[] data, ref int offset)
        {
            data[offset++] = (byte)(value >> 16);
            data[offset++] = (byte)(value >> 8);
            data[offset++] = (byte)value;
        }

        public static void WriteInt24NetworkByteOrder(uint value, ref byte[] data, ref int offset)
        {
            WriteInt24NetworkByteOrder((int)value, ref data, ref offset);
        }

        public static void WriteInt32BigEndian(int value, ref byte[] data, ref int offset)
        {
            data[offset++] = (byte)(value >> 24);
            data[offset++] = (byte)(value >> 16);
            data[offset++] = (byte)(value >> 8);
            data[offset++] = (byte)value;
        }

        public static void WriteInt32NetworkByteOrder(int value, ref byte[] data, ref int offset)
        {
            WriteInt32BigEndian(value, ref data, ref offset);
        }

        /// <summary>
        /// Little endian, as the message stream id of a chunk header.
        /// </summary>
        public static void WriteInt32(int value, ref byte[] data, ref int offset)
        {
            data[offset++] = (byte)value;
            data[offset++] = (byte)(value >> 8);
            data[offset++] = (byte)(value >> 16);
            data[offset++] = (byte)(value >> 24);
        }

        /// <summary>
        /// The extended byte of an FLV timestamp: bits 24 to 31.
        /// </summary>
        public static void WriteInt32UpperByteOnly(uint value, ref byte[] data, ref int offset)
        {
            data[offset++] = (byte)(value >> 24);
        }

        /// <summary>
        /// An AMF0 number: the eight bytes of the double, most significant first.
        /// </summary>
        public static void WriteInt64BigEndian(double value, ref byte[] data, ref int offset)
        {
            long bits = BitConverter.DoubleToInt64Bits(value);
            for (int shift = 56; shift >= 0; shift -= 8)
            {
                data[offset++] = (byte)(bits >> shift);
            }
        }
    }
}
