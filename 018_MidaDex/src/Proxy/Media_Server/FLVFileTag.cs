using System;
using System.IO;
using MidaDex.MediaServer.Rtmp;

namespace MidaDex.Proxy.Media_Server
{
    /// <summary>
    /// Marker base type for a tag body. Only FLVFileVideoData derives from it here.
    /// </summary>
    public class FLVFileTagData { }

    /// <summary>
    /// One tag: an 11-byte header (type, size, timestamp, stream id) followed by the body. ToBytes
    /// also appends the 4-byte trailing size after the body.
    /// </summary>
    public class FLVFileTag
    {
        #region Class Members

        private FLVTagType _tagType; // UI8 - Type of contents in this tag.
        private uint24 _dataSize; // UI24 - Length of the data in the Data field.
        private uint _timestampFull; // UI32 - Time in milliseconds at which the data in this tag applies
        private uint24 _streamID; // UI24 - unique id for stream e.g for audio/video.  Always 0?
        private FLVFileTagData _data;

        #endregion

        #region Creation and Destruction

        public FLVFileTag() { }

        /// <summary>
        /// Leaves Data null. For a VIDEO tag, assign Data before calling ToBytes.
        /// </summary>
        public FLVFileTag(FLVTagType tagType, uint24 dataSize, uint timeStamp, uint24 streamID)
        {
            _tagType = tagType;
            _dataSize = dataSize;
            _timestampFull = timeStamp;
            _streamID = streamID;
        }

        /// <summary>
        /// The buffer must hold at least the 11 header bytes, or the indexing below throws.
        /// </summary>
        public FLVFileTag(byte[] data)
        {
            _tagType = (FLVTagType)data[0];
            // Header bytes 1 to 3 are handed to uint24 last byte first. ToBytes writes the size
            // back with WriteUInt24.
            _dataSize = new uint24(data[3], data[2], data[1]);
            // Bytes 4 to 6 are reversed and byte 7 stays on top, because BitConverter reads the
            // array low byte first. Example: bytes 00 01 02 03 give the array 02 01 00 03, which
            // reads as 0x03000102.
            _timestampFull = BitConverter.ToUInt32(new[] { data[6], data[5], data[4], data[7] }, 0);
            _streamID = new uint24(data[10], data[9], data[8]);

            // The body starts right after the 11-byte header. If the range is invalid,
            // ArrayFromArray returns an empty array instead of throwing.
            byte[] payload = DataConversion.ArrayFromArray(data, 11, data.Length);

            // For any tag type other than VIDEO, Data stays null.
            switch (_tagType)
            {
                case FLVTagType.VIDEO:
                    _data = new FLVFileVideoData(payload);
                    break;
            }
        }

        #endregion

        #region Class Properties

        public FLVTagType TagType
        {
            get { return _tagType; }
            set { _tagType = value; }
        }

        public uint24 DataSize
        {
            get { return _dataSize; }
            set { _dataSize = value; }
        }

        public uint TimestampFull
        {
            get { return _timestampFull; }
            set { _timestampFull = value; }
        }

        public uint24 StreamID
        {
            get { return _streamID; }
            set { _streamID = value; }
        }

        public FLVFileTagData Data
        {
            get { return _data; }
            set { _data = value; }
        }

        #endregion

        #region Class Methods

        public byte[] ToBytes()
        {
            using (MidaDex.MediaServer.Rtmp.ByteStream stream = new MidaDex.MediaServer.Rtmp.ByteStream())
            {
                stream.Write((byte)_tagType);
                stream.WriteUInt24(_dataSize, ByteOrder.LITTLE_ENDIAN);

                byte[] arytimestamp = System.BitConverter.GetBytes(_timestampFull);
                // This is the inverse of the reordering in the constructor: the low three bytes go
                // out reversed and the top byte goes last.
                stream.Write(new byte[] { arytimestamp[2], arytimestamp[1], arytimestamp[0], arytimestamp[3] });

                stream.WriteUInt24(_streamID, ByteOrder.LITTLE_ENDIAN);

                // Only support video right now.
                switch (_tagType)
                {
                    case FLVTagType.VIDEO:
                        {
                            // This cast throws if Data is null or is not an FLVFileVideoData.
                            FLVFileVideoData videoData = (FLVFileVideoData)_data;
                            stream.Write(videoData.ToBytes());
                        }
                        break;
                }

                // When writing a tag to file, write the data size (+ 11) as 
                // big endian.  Little Endian causes AVCEncoder in SV3.6.x to
                // calculate length incorrectly, but it still works with FLASH/Qchat
                // because the parsing is a little more forgiving (read to size
                // of data).
                stream.WriteUInt32((_dataSize.ToUInt32) + 11, ByteOrder.BIG_ENDIAN);
                
                // Writes to a byte buffer.
                return stream.ToBytes();
            }
        }

        #endregion
    }

    /// <summary>
    /// The body of an H.264 video tag: the packet type, a 3-byte composition time, then the
    /// remaining data.
    /// </summary>
    public class FLVFileH264VideoPacket : FLVFileVideoPacket
    {
        private MidaDex.MediaServer.Rtmp.AVCPacketType _h264PacketType;
        private uint24 _compositionTime;

        public FLVFileH264VideoPacket(byte[] data) : base(data)
        {
            // A payload shorter than 4 bytes leaves the packet type and composition time at their
            // defaults.
            if (data.Length >= 4)
            {
                _h264PacketType = (MidaDex.MediaServer.Rtmp.AVCPacketType)data[0];
                _compositionTime = new uint24(data[3], data[2], data[1]);
            }
        }

        /// <summary>
        /// Starts from an empty payload, so ToBytes writes only the 4-byte packet header.
        /// </summary>
        public FLVFileH264VideoPacket() : base(new byte[] { }) { }

        public MidaDex.MediaServer.Rtmp.AVCPacketType H264PacketType
        {
            get { return _h264PacketType; }
            set { _h264PacketType = value; }
        }

        public uint24 CompositionTime
        {
            get { return _compositionTime; }
            set { _compositionTime = value; }
        }
        
        public override byte[] ToBytes()
        {
            MidaDex.MediaServer.Rtmp.ByteStream stream = new MidaDex.MediaServer.Rtmp.ByteStream();
            stream.Write((byte)_h264PacketType);
            stream.WriteUInt24(_compositionTime, MidaDex.MediaServer.Rtmp.ByteOrder.LITTLE_ENDIAN);
            // An empty payload is skipped, so the output is exactly 4 bytes.
            if (_data.Length > 0) 
            {
                stream.Write(_data);
            }

            return stream.ToBytes();
        }
    }

    /// <summary>
    /// The first body byte holds the frame type in the high nibble and the codec in the low nibble.
    /// </summary>
    public class FLVFileVideoData : FLVFileTagData
    {
        private MidaDex.MediaServer.Rtmp.FrameType _frameType;
        private MidaDex.MediaServer.Rtmp.CodecId _codecID;
        private FLVFileVideoPacket _videoData;

        public FLVFileVideoData(byte[] data)
        {
            // Example: 0x17 gives frame type 1 (high nibble) and codec 7 (low nibble).
            _frameType = (MidaDex.MediaServer.Rtmp.FrameType)DataConversion.GetBitsFromByte(data[0], 4, 4);
            _codecID = (MidaDex.MediaServer.Rtmp.CodecId)DataConversion.GetBitsFromByte(data[0], 0, 4);
            byte[] payload = DataConversion.ArrayFromArray(data, 1, data.Length);
            // For any codec other than H.264 AVC, VideoData stays null.
            switch (_codecID)
            {
                // NOTE: only H.264 AVC is supported
                case (MidaDex.MediaServer.Rtmp.CodecId.H264AVC):
                    _videoData = new FLVFileH264VideoPacket(payload);
                    break;
            }
        }

        /// <summary>
        /// Leaves VideoData null. For H.264 AVC, assign it before calling ToBytes, or the cast
        /// there throws.
        /// </summary>
        public FLVFileVideoData(MidaDex.MediaServer.Rtmp.FrameType type, MidaDex.MediaServer.Rtmp.CodecId codec)
        {
            this._frameType = type;
            this._codecID = codec;
        }

        public byte[] ToBytes()
        {
            MidaDex.MediaServer.Rtmp.ByteStream stream = new MidaDex.MediaServer.Rtmp.ByteStream();
            // This packs the byte back as in the constructor: frame type 1 and codec 7 give 0x17.
            // Only the low four bits of the frame type survive the cast to byte.
            stream.Write((byte)((byte)_codecID | ((byte)_frameType << 4)));
            switch (_codecID)
            {
                case (MidaDex.MediaServer.Rtmp.CodecId.H264AVC):
                    // Throws if VideoData is null or is not an FLVFileH264VideoPacket.
                    stream.Write(((FLVFileH264VideoPacket)_videoData).ToBytes());
                    break;
            }
            return stream.ToBytes();
        }

        public MidaDex.MediaServer.Rtmp.FrameType FrameType
        {
            get { return _frameType; }
            set { _frameType = value; }
        }

        public MidaDex.MediaServer.Rtmp.CodecId CodecID
        {
            get { return _codecID; }
            set { _codecID = value; }
        }

        public FLVFileVideoPacket VideoData
        {
            get { return _videoData; }
            set { _videoData = value; }
        }
    }

    public static class DataConversion
    {
        #region Convert bytes sync safe

        /// <summary>
        /// Decodes a sync-safe value: each byte of the value carries 7 bits, giving 28 bits in all.
        /// Example: 0x0101 becomes 0x81, which is 129.
        /// </summary>
        public static UInt32 SyncUnsafe(UInt32 val)
        {
            byte[] ret = BitConverter.GetBytes(val);

            return BitConverter.ToUInt32(new byte[]
            {
                (byte)((ret[0] & 0x7F) | ((ret[1] & 0x01) << 7)),
                (byte)((ret[1] >> 1 & 0x3F) | ((ret[2] & 0x03) << 6)),
                (byte)((ret[2] >> 2 & 0x1F) | ((ret[3] & 0x07) << 5)),
                (byte)((ret[3] >> 3 & 0x0F))
            }, 0);
        }

        /// <summary>
        /// Encodes a value into 7 bits per byte, so the high bit of every byte stays clear.
        /// Example: 129 becomes 0x0101. Values above 268435456 throw an OverflowException.
        /// </summary>
        public static UInt32 SyncSafe(UInt32 val)
        {
            if (val > 268435456)
            {
                throw new OverflowException("value is too large for a sync-safe integer");
            }
            byte[] ret = BitConverter.GetBytes(val);
            return BitConverter.ToUInt32(new byte[]
            {
                (byte)((ret[0] & 0x7F)),
                (byte)((ret[0] >> 7 & 0x01) | ((ret[1] << 1) & 0x7F)),
                (byte)((ret[1] >> 6 & 0x03) | ((ret[2] << 2) & 0x7F)),
                (byte)((ret[2] >> 5 & 0x07) | ((ret[3] << 3) & 0x7F))
            }, 0);
        }

        /// <summary>
        /// Same as SyncUnsafe, but takes ret[3] as the lowest 7-bit group and ret[0] as the
        /// highest.
        /// </summary>
        public static UInt32 SyncUnsafeBigEndian(UInt32 val)
        {
            byte[] ret = BitConverter.GetBytes(val);

            byte[] buffer = new byte[4];
            buffer[3] = (byte)((ret[3] & 0x7F) | ((ret[2] & 0x01) << 7));
            buffer[2] = (byte)((ret[2] >> 1 & 0x3F) | ((ret[1] & 0x03) << 6));
            buffer[1] = (byte)((ret[1] >> 2 & 0x1F) | ((ret[0] & 0x07) << 5));
            buffer[0] = (byte)((ret[0] >> 3 & 0x0F));

            return BitConverter.ToUInt32(buffer, 0);
        }

        /// <summary>
        /// Same as SyncSafe, with the byte positions mirrored as in SyncUnsafeBigEndian.
        /// </summary>
        public static UInt32 SyncSafeBigEndian(UInt32 val)
        {
            if (val > 268435456)
            {
                throw new OverflowException("value is too large for a sync-safe integer");
            }
            byte[] ret = BitConverter.GetBytes(val);
            byte[] buffer = new byte[4];
            buffer[3] = (byte)((ret[3] & 0x7F));
            buffer[2] = (byte)((ret[3] >> 7 & 0x01) | ((ret[2] << 1) & 0x7F));
            buffer[1] = (byte)((ret[2] >> 6 & 0x03) | ((ret[1] << 2) & 0x7F));
            buffer[0] = (byte)((ret[1] >> 5 & 0x07) | ((ret[0] << 3) & 0x7F));

            return BitConverter.ToUInt32(buffer, 0);
        }

        /// <summary>
        /// Copies exactly size bytes and drops every 0x00 that directly follows 0xFF. If the source
        /// holds fewer than size bytes, ReadByte throws EndOfStream. The readers and writers are
        /// never disposed, so both streams stay open.
        /// </summary>
        public static UInt32 SyncUnsafe(Stream src, Stream dst, UInt32 size)
        {
            // Create an output stream for writing.
            BinaryWriter d = new BinaryWriter(dst);

            // Create an input stream for reding.
            BinaryReader s = new BinaryReader(src);

            // Last item in array.
            byte prev = 0;

            // Number of synchsafe errors.
            UInt32 sync = 0;

            // prev is updated even when a byte is dropped, so in FF 00 00 only the first 00 is
            // removed.
            for (UInt32 i = 0; i < size; i++)
            {
                // Read next byte in stream.
                byte cur = s.ReadByte();

                // Check for escape sequence 0xff00.
                if ((prev == 0xFF) && (cur == 0x00))
                {
                    sync++;
                }
                else
                {
                    d.Write(cur);
                }
                prev = cur;
            }

            // Check the escape sequence at the end.
            if (prev == 0xFF)
            {
                d.Write((byte)0x00);
                sync++;
            }

            // Seek to beginning of parsable data in the output buffer.
            dst.Seek(0, SeekOrigin.Begin);

            // Return the number of bytes added.
            return sync;
        }

        /// <summary>
        /// Inserts a 0x00 after 0xFF whenever the next byte is 0x00 or 0xE0 and above. Example: FF
        /// E0 becomes FF 00 E0. Returns the number of bytes inserted. Unlike the other overload, it
        /// leaves dst positioned at its end.
        /// </summary>
        public static UInt32 SyncSafe(Stream src, Stream dst, UInt32 count)
        {
            // Create an output stream for writing.
            BinaryWriter d = new BinaryWriter(dst);

            // Create an input stream for reding.
            BinaryReader s = new BinaryReader(src);

            // Last item in array.
            byte prev = 0;

            // Number of synchsafe errors
            UInt32 sync = 0;

            while (count-- > 0)
            {
                // Read next byte in stream
                byte cur = s.ReadByte();

                // Check if illegal escape sequence ff XX
                // where XX >= 0E0h OR XX == 0x00
                if ((prev == 0xFF))
                {
                    if ((cur >= 0xE0) || (cur == 0x00))
                    {
                        d.Write((byte)0x00);
                        sync++;
                    }
                }

                // Update the last item.
                prev = cur;

                // Write this byte.
                d.Write(cur);
            }

            // (tag data may end with 0xFF)
            if (prev == 0xFF)
            {
                d.Write((byte)0x00);
                sync++;
            }

            return sync;
        }

        #endregion

        #region Unsigned Swap methods

        /// <summary>
        /// Reverses the byte order through the unsigned version. The casts keep the bit pattern, so
        /// negative values pass through.
        /// </summary>
        public static Int32 SwapInt32(Int32 val)
        {
            return (Int32)DataConversion.SwapUInt32((UInt32)val);
        }

        /// <summary>
        /// Example: 0x11223344 becomes 0x44332211.
        /// </summary>
        public static UInt32 SwapUInt32(UInt32 val)
        {
            UInt32 ret = (val & 0xFF) << 24;
            ret |= (val & 0xFF00) << 8;
            ret |= (val & 0xFF0000) >> 8;
            ret |= (val & 0xFF000000) >> 24;
            return ret;
        }

        public static Int16 SwapInt16(Int16 val)
        {
            return (Int16)DataConversion.SwapUInt16((UInt16)val);
        }

        /// <summary>
        /// Example: 0x1122 becomes 0x2211.
        /// </summary>
        public static UInt16 SwapUInt16(UInt16 val)
        {
            UInt32 ret = (val & 0xFFu) << 8;
            ret |= (val & 0xFF00u) >> 8;
            return (UInt16)ret;
        }

        #endregion

        #region Array methods

        /// <summary>
        /// Converts an array of 32 bit integers into a 8 bit array.
        /// </summary>
        /// <param name="input">Int32 array to convert.</param>
        /// <returns>Byte array that represents the data in the Int32 array.</returns>
        public static byte[] ConvertIntArrayToByteArray(Int32[] input)
        {
            // BlockCopy keeps the machine's byte order, so each Int32 comes out as four bytes in
            // that order.
            byte[] bTemp = new byte[input.Length * 4];
            Buffer.BlockCopy(input, 0, bTemp, 0, bTemp.Length);
            return bTemp;
        }

        /// <summary>
        /// end is exclusive, so the result holds end minus start bytes. A null array or an
        /// out-of-range start or end returns an empty array instead of throwing.
        /// </summary>
        public static byte[] ArrayFromArray(byte[] data, int start, int end)
        {
            try
            {
                MemoryStream output = new MemoryStream();
                BinaryWriter writer = new BinaryWriter(output);
                writer.Write(data, start, end - start);
                writer.Close();
                byte[] tmp = output.ToArray();
                output.Close();
                return tmp;
            }
            catch
            {
                return new byte[] { };
            }
        }

        #endregion

        #region Conversion methods

        /// <summary>
        /// The Convert methods below check the range: for example, INT8_TO_UINT8(-1) throws an
        /// OverflowException instead of wrapping.
        /// </summary>
        public static byte INT8_TO_UINT8(sbyte input)
        {
            return Convert.ToByte(input);
        }

        public static Int32 INT8_TO_INT32(sbyte input)
        {
            return Convert.ToInt32(input);
        }

        public static UInt16 INT16_TO_UINT16(Int16 input)
        {
            return Convert.ToUInt16(input);
        }

        public static UInt32 INT32_TO_UINT32(Int32 input)
        {
            return Convert.ToUInt32(input);
        }

        public static sbyte UINT8_TO_INT8(byte input)
        {
            return Convert.ToSByte(input);
        }

        public static Int16 UINT16_TO_INT16(UInt16 input)
        {
            return Convert.ToInt16(input);
        }

        public static Int32 UINT32_TO_INT32(UInt32 input)
        {
            return Convert.ToInt32(input);
        }

        /// <summary>
        /// BitConverter reads s1 as the low byte on little-endian machines.
        /// </summary>
        public static UInt16 GetUINT16(byte s1, byte s2)
        {
            return BitConverter.ToUInt16(new byte[] { s1, s2 }, 0);
        }

        public static Int16 GetINT16(byte s1, byte s2)
        {
            return BitConverter.ToInt16(new byte[] { s1, s2 }, 0);
        }

        public static UInt32 GetUINT32(byte s1, byte s2, byte s3, byte s4)
        {
            return BitConverter.ToUInt32(new byte[] { s1, s2, s3, s4 }, 0);
        }

        public static Int32 GetINT32(byte s1, byte s2, byte s3, byte s4)
        {
            return BitConverter.ToInt32(new byte[] { s1, s2, s3, s4 }, 0);
        }

        #endregion

        #region Bit shifting methods

        /// <summary>
        /// Gets a mask of the N lowest bits (2 to the power of N, minus 1).
        /// </summary>
        /// <param name="bits">N</param>
        /// <returns>The mask of the N lowest bits, or 0 for N outside 1 to 16.</returns>
        private static int GetPower(int bits)
        {
            switch (bits)
            {
                case 1:
                    return 1;
                case 2:
                    return 3;
                case 3:
                    return 7;
                case 4:
                    return 15;
                case 5:
                    return 31;
                case 6:
                    return 63;
                case 7:
                    return 127;
                case 8:
                    return 255;
                case 9:
                    return 511;
                case 10:
                    return 1023;
                case 11:
                    return 2047;
                case 12:
                    return 4095;
                case 13:
                    return 8191;
                case 14:
                    return 16383;
                case 15:
                    return 32767;
                case 16:
                    return 65535;
            }
            return 0;
        }

        /// <summary>
        /// Gets N number of bits from a byte.
        /// </summary>
        /// <param name="data">Byte to extract bits from.</param>
        /// <param name="offset">Offset where to begin taking bits.</param>
        /// <param name="bits">Count of bits to take.</param>
        /// <returns>Value of first N bits after offset in byte.</returns>
        public static byte GetBitsFromByte(byte data, int offset, int bits)
        {
            return (byte)((data >> offset) & DataConversion.GetPower(bits));
        }

        /// <summary>
        /// Gets N number of bits from first byte and M number from second byte and combines.
        /// </summary>
        /// <param name="data">Two element array of length 2 of type byte that contains two 16 values
        /// seperated by 8 bits.</param>
        /// <param name="offset">Offset where to begin taking bits.</param>
        /// <param name="bits">Count of bits to take.</param>
        /// <returns>Value of N bits after offset in first element in array in byte combined 
        /// with M bits from second element.</returns>
        public static UInt16 GetBitsFromBytes(byte[] data, int offset, int bits)
        {
            UInt16 retVal = 0;
            ushort iter = 1;
            ushort val = (UInt16)(data[0] | (data[1] << 8));
            val = (ushort)(val >> offset);
            for (int i = 0; i < (bits); i++)
            {
                if ((1 & (val)) == 1) retVal += (iter);
                val = (ushort)(val >> 1);
                iter = (ushort)(iter * 2);
            }
            return retVal;
        }

        /// <summary>
        /// Throws InvalidDataException when a marker byte does not match. The message includes both
        /// values.
        /// </summary>
        public static void CheckIntegrity(byte value, byte expected)
        {
            if (value != expected)
            {
                throw new InvalidDataException("Invalid data detected! Expected '" + expected + "' for value '" + value + "'");
            }
        }

        #endregion
    }
}
