/*
 * Reads integers of one to four bytes, most significant byte first unless noted. They come either
 * from a stream, where running out of input throws EndOfStreamException, or from a byte array at
 * an offset that each read moves past the bytes it used.
 */
using System.IO;

namespace MidaDex.MediaServer.Rtmp
{
    /// <summary>
    /// Reads RTMP and FLV integers from a stream or a buffer. The end of a stream throws, so that
    /// the read loops end when their input goes.
    /// </summary>
    public static class RTMPStreamReader
    {
        public static int ReadByte(Stream stream)
        {
            int value = stream.ReadByte();
            // Stream.ReadByte returns -1 at the end of the stream.
            if (value < 0)
            {
                throw new EndOfStreamException();
            }
            return value;
        }

        public static byte[] ReadBytes(Stream stream, int count)
        {
            byte[] data = new byte[count];
            int read = 0;
            // Read may return fewer bytes than asked for, so the loop keeps reading until all
            // count bytes are in.
            while (read < count)
            {
                int n = stream.Read(data, read, count - read);
                // A result of zero means the stream ended before count bytes arrived.
                if (n <= 0)
                {
                    throw new EndOfStreamException();
                }
                read += n;
            }
            return data;
        }

        public static int ReadInt24NetworkByteOrder(Stream stream)
        {
            byte[] b = ReadBytes(stream, 3);
            // For example, bytes 01 02 03 give 0x010203, which is 66051.
            return (b[0] << 16) | (b[1] << 8) | b[2];
        }

        public static int ReadInt32NetworkByteOrder(Stream stream)
        {
            byte[] b = ReadBytes(stream, 4);
            return (b[0] << 24) | (b[1] << 16) | (b[2] << 8) | b[3];
        }

        /// <summary>
        /// Little endian, as the message stream id of a chunk header.
        /// </summary>
        public static int ReadInt32(Stream stream)
        {
            byte[] b = ReadBytes(stream, 4);
            // Least significant byte first, so bytes 01 00 00 00 give 1.
            return b[0] | (b[1] << 8) | (b[2] << 16) | (b[3] << 24);
        }

        public static short ReadInt16NetworkByteOrder(byte[] data, ref int offset)
        {
            // The cast to short keeps the sign, so bytes FF FE give -2.
            short value = (short)((data[offset] << 8) | data[offset + 1]);
            offset += 2;
            return value;
        }

        public static int ReadInt24NetworkByteOrder(byte[] data, ref int offset)
        {
            int value = (data[offset] << 16) | (data[offset + 1] << 8) | data[offset + 2];
            offset += 3;
            return value;
        }

        public static int ReadInt32NetworkByteOrder(byte[] data, ref int offset)
        {
            // A first byte of 0x80 or more gives a negative int.
            int value = (data[offset] << 24) | (data[offset + 1] << 16) | (data[offset + 2] << 8) | data[offset + 3];
            offset += 4;
            return value;
        }
    }
}
