/*
 * Decodes one AMF0 value per call to Read. Read consumes a type byte and then dispatches on it.
 * Every helper moves the same ref offset past the bytes it reads, so the next read starts where
 * the last one ended. Objects and associative arrays call Read for each property value, so nested
 * values are decoded recursively.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace MidaDex.MediaServer.Rtmp
{
    /// <summary>
    /// Reads one AMF0 value from a buffer at an offset, moving the offset past it.
    /// </summary>
    public static class AMF0BufferReader
    {
        public static AMF0Value Read(byte[] data, ref int offset)
        {
            // The type byte is consumed here, so each case starts at its payload.
            AMF0Type type = (AMF0Type)data[offset++];
            switch (type)
            {
                case AMF0Type.AMF_NUMBER:
                    {
                        long bits = 0;
                        for (int i = 0; i < 8; i++)
                        {
                            // Eight bytes are gathered big-endian into a long and then
                            // reinterpreted as an IEEE double: 3F F0 00 00 00 00 00 00 gives 1.0.
                            bits = (bits << 8) | data[offset++];
                        }
                        return new AMF0Number(BitConverter.Int64BitsToDouble(bits));
                    }
                case AMF0Type.AMF_BOOLEAN:
                    return new AMF0Boolean(data[offset++] != 0);
                case AMF0Type.AMF_STRING:
                    // The length call runs before ReadString's body, so the text starts right
                    // after its two length bytes. The mask reads the length as unsigned, from 0 to
                    // 65535.
                    return new AMF0String(ReadString(data, ref offset, RTMPStreamReader.ReadInt16NetworkByteOrder(data, ref offset) & 0xFFFF));
                case AMF0Type.AMF_LONG_STRING:
                    return new AMF0String(ReadString(data, ref offset, RTMPStreamReader.ReadInt32NetworkByteOrder(data, ref offset)));
                case AMF0Type.AMF_OBJECT:
                    return new AMF0Object(ReadProperties(data, ref offset));
                case AMF0Type.AMF_ASSOCIATIVE_ARRAY:
                    // The 32-bit count is read and dropped; properties are read until the end
                    // marker instead.
                    RTMPStreamReader.ReadInt32NetworkByteOrder(data, ref offset);
                    return new AMF0AssociativeArray(ReadProperties(data, ref offset));
                case AMF0Type.AMF_NULL:
                case AMF0Type.AMF_UNDEFINED:
                    return new AMF0Null();
                case AMF0Type.AMF_END_OF_OBJECT:
                    return new AMF0EndOfObject();
                default:
                    throw new NotSupportedException("AMF0 type " + type + " is not supported");
            }
        }

        private static string ReadString(byte[] data, ref int offset, int length)
        {
            // Encoding.ASCII decodes each byte above 0x7F as '?'.
            string value = Encoding.ASCII.GetString(data, offset, length);
            offset += length;
            return value;
        }

        private static Dictionary<string, AMF0Value> ReadProperties(byte[] data, ref int offset)
        {
            Dictionary<string, AMF0Value> properties = new Dictionary<string, AMF0Value>();
            while (offset < data.Length)
            {
                string key = ReadString(data, ref offset, RTMPStreamReader.ReadInt16NetworkByteOrder(data, ref offset) & 0xFFFF);
                // An empty key followed by the end-of-object type byte closes the object, and that
                // marker byte is consumed. Running out of data also ends the loop.
                if (key.Length == 0 && data[offset] == (byte)AMF0Type.AMF_END_OF_OBJECT)
                {
                    offset++;
                    break;
                }
                properties[key] = Read(data, ref offset);
            }
            return properties;
        }
    }
}
