/*
 * Encodes values in AMF0, the serialization format used by RTMP, into byte arrays. Each concrete
 * type reports its encoded length through Size, which delegates to a static GetSize. Write puts
 * the type marker and payload into a caller's buffer at a shared offset and moves that offset
 * forward. ToBytes allocates Size bytes and calls Write, except for null and end-of-object, which
 * build their bytes directly. Object and associative-array encodings are built from key strings
 * without their marker byte and the nested values' own bytes, and end with the 00 00 09
 * end-of-object sequence.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace MidaDex.MediaServer.Rtmp
{
	/// <summary>
	/// Base contract: Size must equal the number of bytes Write emits, because every ToBytes here
	/// allocates exactly Size bytes before calling Write.
	/// </summary>
	public abstract class AMF0Value
	{
		public abstract byte[] ToBytes();

		public abstract int Size { get; }
		/// <summary>
		/// Writes starting at offset and leaves offset just past the written bytes, so several
		/// values can be written one after another into one buffer. None of the shown
		/// implementations grow or replace the array, so the caller must leave at least Size bytes
		/// free from offset.
		/// </summary>
		public abstract void Write(ref byte[] data, ref int offset);
	}

    public class AMF0Number : AMF0Value
    {
		#region properties
		public double Value { get; set; }
		#endregion

		#region constructors
		public AMF0Number(double value)
		{
			this.Value = value;
		}
		#endregion

		#region methods
		/// <summary>
		/// Allocating Size bytes and writing from offset 0 fills the array exactly, giving the
		/// marker followed by the 8 value bytes.
		/// </summary>
		public override byte[] ToBytes()
        {
            byte[] result = new byte[this.Size];
            int offset = 0;
            this.Write(ref result, ref offset);
            return result;
        }

		public override string ToString()
		{
			return "AMF0Number: " + this.Value.ToString();
		}
		#endregion

		#region implementation
		public override int Size
		{
			get { return AMF0Number.GetSize(); }
		}

		public static int GetSize()
		{
			// 1 marker byte plus the 8 bytes that WriteInt64BigEndian writes for the double.
			return 9;
		}

		public override void Write(ref byte[] data, ref int offset)
		{
			// 0x00 is the AMF0 number marker.
			data[offset++] = 0x00;
			RTMPStreamWriter.WriteInt64BigEndian(this.Value, ref data, ref offset);
		}
		#endregion
	}

    public class AMF0Boolean : AMF0Value
    {
		#region properties
		public bool Value { get; set; }
		#endregion

		#region constructors
		public AMF0Boolean(bool value)
		{
			this.Value = value;
		}
		#endregion

		#region methods
		public override byte[] ToBytes()
        {
            // The fixed length of 2 matches GetSize: one marker byte and one value byte.
            byte[] result = new byte[2];
            int offset = 0;
            this.Write(ref result, ref offset);
            return result;
        }

		public override string ToString()
		{
			return "AMF0Boolean: " + this.Value.ToString();
		}
		#endregion

		#region implementation
		public override int Size
		{
			get { return AMF0Boolean.GetSize(); }
		}

		public static int GetSize()
		{
			return 2;
		}

		public override void Write(ref byte[] data, ref int offset)
		{
			data[offset++] = 0x01;
			// For example, true encodes as 01 01 and false as 01 00.
			data[offset++] = this.Value ? (byte)0x01 : (byte)0x00;
		}
        #endregion
    }

	public class AMF0String : AMF0Value
	{
		#region properties
		public string Value { get; set; }
		#endregion
		
		#region constructors
		public AMF0String(string value)
		{
			this.Value = value;
		}
		#endregion
		
		#region methods
		public override byte[] ToBytes()
        {
            byte[] result = new byte[Size];
            int offset = 0;
            this.Write(ref result, ref offset);
            return result;
        }

		public override string ToString()
		{
			return "AMF0String: " + this.Value;
		}
		#endregion
		
		#region implementation
		public override int Size
		{
			get { return AMF0String.GetSize(this.Value); }
		}

        /// <summary>
        /// The header is 3 bytes (marker plus a 16-bit length) for up to 65535 characters, and 5
        /// bytes (marker plus a 32-bit length) above that, plus one byte per character. For
        /// example, "abc" gives 3 + 3 = 6, and a 70000-character string gives 70005. A null value
        /// throws at value.Length.
        /// </summary>
        public static int GetSize(string value)
        {
            int result = 0;
            if (value.Length <= 65535)
            {
                result += 3;
            }
            else
            {
                result += 5;
            }
            result += value.Length;
            return result;
        }
        public override void Write(ref byte[] data, ref int offset)
        {
            byte[] dataBytes;
            // This threshold must stay the same as the one in GetSize, or Write would emit a
            // different byte count than Size promised.
            if (this.Value.Length <= 65535)
            {
                data[offset++] = 0x02;
                RTMPStreamWriter.WriteInt16BigEndian((short)this.Value.Length, ref data, ref offset);
            }
            else
            {
                // 0x0c is the AMF0 long-string marker, followed by a 4-byte length.
                data[offset++] = 0x0c;
                RTMPStreamWriter.WriteInt32BigEndian(this.Value.Length, ref data, ref offset);
            }
            // Encoding.ASCII produces one byte per character and replaces non-ASCII characters
            // with '?', so the byte count equals Value.Length, as GetSize assumes.
            dataBytes = System.Text.Encoding.ASCII.GetBytes(this.Value);
            Buffer.BlockCopy(dataBytes, 0, data, offset, dataBytes.Length);
            offset += dataBytes.Length;
        }
        #endregion
    }

	public class AMF0Object : AMF0Value
	{
		#region properties
		/// <summary>
		/// GetSize and Write each walk this dictionary separately, so it must not change between
		/// sizing the buffer and writing into it.
		/// </summary>
		public Dictionary<string, AMF0Value> Value { get; set; }
		#endregion
		
		#region constructors
		public AMF0Object(Dictionary<string, AMF0Value> value)
		{
			this.Value = value;
		}
		#endregion
		
		#region methods
		public override byte[] ToBytes()
		{
			byte[] result = new byte[this.Size];
			int offset = 0;
			this.Write(ref result, ref offset);
			return result;
		}

		public override string ToString()
		{
			// Writes one line per entry using the value's own ToString, so a nested object expands
			// across several lines between its own Start and End lines.
			StringBuilder sb = new StringBuilder();
			sb.AppendLine("AMF0Object Start");
			foreach (string key in Value.Keys)
			{
				sb.AppendLine("Key: " + key + "    Value: " + Value[key].ToString());
			}
			sb.AppendLine("AMF0Object End");
			return sb.ToString();
		}
		#endregion
		
		#region implementation
		public override int Size
		{
            get { return GetSize(this); }
		}

		/// <summary>
		/// The 1 counts the 0x03 marker. For example, {"a": AMF0Number} gives 1 + (4 - 1) + 9 + 3 =
		/// 16.
		/// </summary>
		public static int GetSize(AMF0Object value)
        {
            int result = 1;
            foreach (string key in value.Value.Keys)
            {
                // Keys are written as AMF0 strings without their marker byte, hence the minus one.
                // A key longer than 65535 characters gets a 4-byte length, just as in AMF0String.
                result += new AMF0String(key).Size - 1;
                result += value.Value[key].Size;
            }
            result += new AMF0EndOfObject().Size;
            return result;
        }

		public override void Write(ref byte[] data, ref int offset)
		{
            byte[] internalBytes;
            byte[] keyBytes;
            byte[] valueBytes;

			data[offset++] = 0x03;

            foreach (string key in this.Value.Keys)
            {
                // Copying from index 1 drops the string marker, leaving only the length and the
                // characters.
                keyBytes = new AMF0String(key).ToBytes();
                Buffer.BlockCopy(keyBytes, 1, data, offset, keyBytes.Length - 1);
                offset += keyBytes.Length - 1;
                // Each value is serialized into its own array and then copied, so nested objects
                // recurse through their own ToBytes.
                valueBytes = this.Value[key].ToBytes();
                Buffer.BlockCopy(valueBytes, 0, data, offset, valueBytes.Length);
                offset += valueBytes.Length;
            }

            {
                // The end-of-object sequence closes the property list. It is included in GetSize,
                // so the buffer has room for it.
                internalBytes = (new AMF0EndOfObject()).ToBytes();
                Buffer.BlockCopy(internalBytes, 0, data, offset, internalBytes.Length);
                offset += internalBytes.Length;
            }
		}
		#endregion
	}




	public class AMF0Null : AMF0Value
	{
		#region constructors
        public AMF0Null() 
        {
        }
		#endregion
		
		#region methods
		public override byte[] ToBytes()
        {
            // Returns the single 0x05 marker directly, the same byte that Write emits.
            return new byte[] { 0x05 };
        }

		public override string ToString()
		{
			return "AMF0Null";
		}
		#endregion
		
		#region implementation
		public override int Size
		{
            get { return 1; }
		}

        public static int GetSize()
		{
            return 1;
		}

		public override void Write(ref byte[] data, ref int offset)
		{
			data[offset++] = 0x05;
		}
		#endregion
	}

    /// <summary>
    /// Encoded like AMF0Object, but with marker 0x08 followed by a 4-byte entry count before the
    /// key/value pairs.
    /// </summary>
    public class AMF0AssociativeArray : AMF0Value
    {
		#region properties
        public int ArrayLength { get; set; }
		public Dictionary<string, AMF0Value> ArrayContent { get; set; }
		#endregion

		#region constructors
        public AMF0AssociativeArray(Dictionary<string, AMF0Value> arrayContent)
		{
            // ArrayLength is taken from the dictionary's count only here. Later changes to
            // ArrayContent do not update it, so the count written can differ from the number of
            // entries written.
            this.ArrayLength = arrayContent.Count;
            this.ArrayContent = arrayContent;
            
            {
                int offset = 0;
                byte[] temp = new byte[this.Size];
                this.Write(ref temp, ref offset);
            }
        }
		#endregion
		
		#region methods
		public override byte[] ToBytes()
        {
            byte[] result = new byte[Size];
            int offset = 0;
            this.Write(ref result, ref offset);
            return result;
        }
		#endregion
		
		#region implementation
		public override int Size
		{
            get { return GetSize(this); }
		}

        public static int GetSize(AMF0AssociativeArray value)
        {
            // 5 covers the marker plus the 4-byte count. For example, an empty dictionary gives 5
            // + 3 = 8 bytes.
            int result = 5;
            foreach (string key in value.ArrayContent.Keys)
            {
                result += new AMF0String(key).Size - 1;
                result += value.ArrayContent[key].Size;
            }
            result += new AMF0EndOfObject().Size;
            return result;
        }

        public override void Write(ref byte[] data, ref int offset)
		{
            byte[] internalBytes;
            byte[] keyBytes;
            byte[] valueBytes;

			data[offset++] = 0x08;
            RTMPStreamWriter.WriteInt32NetworkByteOrder(this.ArrayLength, ref data, ref offset);
            
            foreach (string key in this.ArrayContent.Keys)
            {
                keyBytes = new AMF0String(key).ToBytes();
                Buffer.BlockCopy(keyBytes, 1, data, offset, keyBytes.Length - 1);
                offset += keyBytes.Length - 1;
                valueBytes = this.ArrayContent[key].ToBytes();
                Buffer.BlockCopy(valueBytes, 0, data, offset, valueBytes.Length);
                offset += valueBytes.Length;
            }

            {
                internalBytes = (new AMF0EndOfObject()).ToBytes();
                Buffer.BlockCopy(internalBytes, 0, data, offset, internalBytes.Length);
                offset += internalBytes.Length;
            }
		}
    #endregion
	}

    public class AMF0EndOfObject : AMF0Value
    {
        #region constructors
        public AMF0EndOfObject()
        {
        }
        #endregion

        #region methods
        public override byte[] ToBytes()
        {
            // A new array is zero-filled, so setting only the last byte yields 00 00 09, the same
            // as Write.
            byte[] result = new byte[3];
            result[2] = (byte)0x09;
            return result;
        }

        public override string ToString()
        {
            return "AMF0EndOfObject";
        }
        #endregion

        #region implementation
        public override int Size
        {
            get { return AMF0EndOfObject.GetSize(); }
        }

        public static int GetSize()
        {
            // Two zero bytes, which read as an empty key length, followed by the 0x09 object-end
            // marker.
            return 3;
        }

        public override void Write(ref byte[] data, ref int offset)
        {
            data[offset++] = 0x00;
            data[offset++] = 0x00;
            data[offset++] = 0x09;
        }
        #endregion
    }

	/// <summary>
	/// The abstract types below carry at most a value and a constructor. A concrete subclass must
	/// supply ToBytes, Size and Write before any of them can be encoded.
	/// </summary>
	public abstract class AMF0Undefined : AMF0Value
	{
	}

	public abstract class AMF0Reference : AMF0Value
	{
	}

	public abstract class AMF0StrictArray : AMF0Value
	{
		#region properties
		public List<AMF0Value> Value { get; set; }
		#endregion
		
		#region constructors
		public AMF0StrictArray(List<AMF0Value> value)
		{
			this.Value = value;
		}
		#endregion
	}

	public abstract class AMF0DateTime : AMF0Value
	{
		#region properties
		public DateTime Value { get; set; }
		#endregion
		
		#region constructors
		public AMF0DateTime(DateTime value)
		{
			this.Value = value;
		}
		#endregion
	}

	public abstract class AMF0LongString : AMF0Value
	{
		#region properties
		public string Value { get; set; }
		#endregion
		
		#region constructors
		public AMF0LongString(string value)
		{
			this.Value = value;
		}
		#endregion
	}

	public abstract class AMF0Xml : AMF0Value
	{
		#region properties
		public string Value { get; set; }
		#endregion
		
		#region constructors
		public AMF0Xml(string value)
		{
			this.Value = value;
		}
		#endregion
	}

	public abstract class AMF0CustomClass : AMF0Value
	{
	}

	public abstract class AMF0Amf3Tag : AMF0Value
	{
	}
}
