using System.IO;

namespace MidaDex.MediaServer.Rtmp
{
    /// <summary>
    /// The FLV file header ("FLV", version, flags, header size) and the PreviousTagSize0 after it.
    /// </summary>
    public class FLVHeader
    {
        public byte Version { get; set; }
        public bool HasAudio { get; set; }
        public bool HasVideo { get; set; }
        public int HeaderSize { get; set; }

        /// <summary>
        /// Reads a header whose first byte ('F') was already read.
        /// </summary>
        public static FLVHeader FromStream(Stream stream)
        {
            if (RTMPStreamReader.ReadByte(stream) != 'L' || RTMPStreamReader.ReadByte(stream) != 'V')
            {
                throw new InvalidDataException("Not an FLV header");
            }
            FLVHeader header = new FLVHeader();
            header.Version = (byte)RTMPStreamReader.ReadByte(stream);
            int flags = RTMPStreamReader.ReadByte(stream);
            header.HasAudio = (flags & 0x04) != 0;
            header.HasVideo = (flags & 0x01) != 0;
            header.HeaderSize = RTMPStreamReader.ReadInt32NetworkByteOrder(stream);
            RTMPStreamReader.ReadBytes(stream, header.HeaderSize - 9);
            RTMPStreamReader.ReadInt32NetworkByteOrder(stream);
            return header;
        }
    }
}
