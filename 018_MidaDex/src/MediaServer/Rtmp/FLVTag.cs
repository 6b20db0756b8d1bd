/*
 * Parses and writes FLV tags. Each tag is a 1-byte type, a 24-bit payload length, a 24-bit
 * timestamp, an extended byte holding timestamp bits 24-31, a 24-bit stream id, the payload, and a
 * trailing 32-bit size. FromStream reads from a stream whose type byte the caller has already
 * consumed. FromArray takes a whole tag in a byte array and first checks the declared length
 * against the bytes left. Both pass the payload to a content class chosen by the tag type. ToArray
 * writes the same layout back, and AdjustTimeStamp rewrites only the timestamp inside an already
 * serialized tag.
 */
namespace MidaDex.MediaServer.Rtmp
{
    public class FLVTag
    {
        /// <summary>
        /// flv tag header size (11 bytes)
        /// + PreviousTagSize (4 bytes)
        /// </summary>
        public const int FLV_TAG_BASE_LENGTH = (11 + 4); 

        /// <summary>
        /// size of previous tag including header
        /// </summary>
        public int PreviousTagSize { get; private set; }

        /// <summary>
        /// Tag type
        /// </summary>
        public FLVTagType Type { get; private set; }

        /// <summary>
        /// Followed data length. 
        /// </summary>
        public int DataLength { get; private set; }

        /// <summary>
        /// Timestamp of the tag in ms
        /// </summary>
        public uint TimeStamp { get; set; }

        /// <summary>
        /// StreamId is always 0
        /// </summary>
        public int StreamId { get; private set; }

        public FLVTagContent TagContent { get; private set; }

        /// <summary>
        /// Reads no type byte, so the stream must sit just past it, with the type passed in as
        /// tagType. It then reads length, timestamp, extended byte, stream id, payload and trailing
        /// size, in that order.
        /// </summary>
        public static FLVTag FromStream(FLVTagType tagType, System.IO.Stream stream)
        {
            var tag = new FLVTag();
            tag.Type = tagType;
            tag.DataLength = RTMPStreamReader.ReadInt24NetworkByteOrder(stream);
            tag.TimeStamp = (uint)RTMPStreamReader.ReadInt24NetworkByteOrder(stream);

            var extentedTimeStamp = (uint)stream.ReadByte();
            // The extended byte supplies bits 24-31. For example, a 24-bit value 0x000010 with
            // extended byte 0x01 gives 0x01000010 ms.
            tag.TimeStamp |= ((extentedTimeStamp & 0xFF) << 24);
            tag.StreamId = RTMPStreamReader.ReadInt24NetworkByteOrder(stream);

            var data = RTMPStreamReader.ReadBytes(stream, tag.DataLength);
            // Any other type leaves TagContent null, but the payload bytes have already been read,
            // so the trailing size is still read from the right position.
            switch (tag.Type)
            {
                case FLVTagType.VIDEO:
                    tag.TagContent = new FLVTagVideoData(data);
                    break;

                case FLVTagType.AUDIO:
                    tag.TagContent = new FLVTagAudioData(data);
                    break;

                case FLVTagType.SCRIPTDATAOBJECT:
                    tag.TagContent = new FLVTagScriptData(data);
                    break;
            }

            tag.PreviousTagSize = RTMPStreamReader.ReadInt32NetworkByteOrder(stream);

            return tag;
        }

        /// <summary>
        /// Unlike FromStream, the array starts at the type byte, so the type is read here.
        /// </summary>
        public static FLVTag FromArray(byte[] data)
        {
            FLVTag tag = new FLVTag();
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
            {
                stream.Write(data, 0, data.Length);
                stream.Position = 0;

                tag.Type = (FLVTagType)stream.ReadByte();
                tag.DataLength = RTMPStreamReader.ReadInt24NetworkByteOrder(stream);
                tag.TimeStamp = (uint)RTMPStreamReader.ReadInt24NetworkByteOrder(stream);

                uint extentedTimeStamp = (uint)stream.ReadByte();
                tag.TimeStamp |= ((extentedTimeStamp & 0xFF) << 24);
                tag.StreamId = RTMPStreamReader.ReadInt24NetworkByteOrder(stream);

                // Rejects a declared length larger than what remains after the 11-byte header. For
                // example, a 20-byte array can carry at most 9 payload bytes.
                if (tag.DataLength < 0 || tag.DataLength > stream.Length - stream.Position)
                {
                    throw new System.IO.InvalidDataException("FLV tag data length exceeds the available data.");
                }

                var tagData = RTMPStreamReader.ReadBytes(stream, tag.DataLength);
                switch (tag.Type)
                {
                    case FLVTagType.VIDEO:
                        tag.TagContent = new FLVTagVideoData(tagData);
                        break;

                    case FLVTagType.AUDIO:
                        tag.TagContent = new FLVTagAudioData(tagData);
                        break;

                    case FLVTagType.SCRIPTDATAOBJECT:
                        tag.TagContent = new FLVTagScriptData(tagData);
                        break;
                }

                tag.PreviousTagSize = RTMPStreamReader.ReadInt32NetworkByteOrder(stream);
            }
            return tag;
        }

        /// <summary>
        /// Dumps the FLV TAG as an array of bytes
        /// </summary>
        /// <returns></returns>
        public byte[] ToArray()
        {
            // Needs TagContent to be set. The size is header plus payload plus the trailing 4
            // bytes, so a 20-byte payload gives 35 bytes; the length field itself is written from
            // DataLength, not from the payload array.
            byte[] data = new byte[11 + TagContent.Data.Length + 4];

            int ptr = 0;
            data[ptr++] = (byte)this.Type;
            RTMPStreamWriter.WriteInt24NetworkByteOrder(this.DataLength, ref data, ref ptr);
            RTMPStreamWriter.WriteInt24NetworkByteOrder(this.TimeStamp, ref data, ref ptr);
            // Writes bits 24-31 into the extended byte, which is the inverse of the OR done by the
            // two readers.
            RTMPStreamWriter.WriteInt32UpperByteOnly(this.TimeStamp, ref data, ref ptr);
            RTMPStreamWriter.WriteInt24NetworkByteOrder(this.StreamId, ref data, ref ptr);
            System.Buffer.BlockCopy(this.TagContent.Data, 0, data, ptr, this.TagContent.Data.Length);
            ptr += this.TagContent.Data.Length;
            RTMPStreamWriter.WriteInt32NetworkByteOrder(this.PreviousTagSize, ref data, ref ptr);
            return data;
        }

        /// <summary>
        /// Adjust the timestamp in the already created array to avoid recycling of headerNode code
        /// </summary>
        public static void AdjustTimeStamp(ref byte[] tagData, uint timeStamp)
        {
            if (tagData == null)
            {
                throw new System.ArgumentNullException("tagData");
            }
            //Adjust the timestamp
            int ptr = 4;
            // Offset 4 skips the type byte and the 24-bit length and lands on the timestamp; the
            // extended byte follows at offset 7.
            RTMPStreamWriter.WriteInt24NetworkByteOrder(timeStamp, ref tagData, ref ptr);
            RTMPStreamWriter.WriteInt32UpperByteOnly(timeStamp, ref tagData, ref ptr);
        }
    }
}
