/*
 * Inspects and patches the tail of an FLV stream, and provides a three-byte unsigned integer. The
 * two readers assume the stream sits just past the final previous-tag-size field: they read that
 * big-endian size, seek back over it and the tag, parse the tag, then seek forward again.
 * WriteSequenceHeader writes an H.264 end-of-sequence video tag at the current position. uint24
 * and UInt24 keep a value in three bytes, low byte first.
 */
using System;
using System.IO;

namespace MidaDex.Proxy.Media_Server
{
    public class FLVUtilities
    {
        /// <summary>
        /// Returns the tag when it is an H.264 keyframe end-of-sequence packet, a blank placeholder
        /// tag when the last tag is not video, and null for any other video tag. Only the null path
        /// restores the original position; the other two leave it four bytes short.
        /// </summary>
        public static FLVFileTag EndOfSequenceTag(Stream stream)
        {
            // FLV file format specifies that the previous tag size is written to
            // the last four bytes of the file.
            //
            // By reading that size first, we can easily jump to beginning
            // of the last tag
            //
            // By reading back the last tag, we can check if the client has
            // already sent End of Sequence tag, so that we can make sure not
            // to send duplicate End of Sequence tag at reconnect
            //
            stream.Position -= 4;
            byte[] sizeBytes = ByteStream.ReadBytes(stream, 4);
            uint offset = (uint)sizeBytes[0] << 24 | (uint)sizeBytes[1] << 16 | (uint)sizeBytes[2] << 8 | sizeBytes[3];
            // Example: starting at position 1000 with a stored size of 20, reading the size leaves
            // the position at 1000. This line moves it to 976, reading the tag brings it to 996,
            // and the later += 4 returns it to 1000.
            stream.Position -= 4 + offset;
            byte[] data = ByteStream.ReadBytes(stream, (int)offset);
            FLVFileTag tag = new FLVFileTag(data);

            if (tag.TagType == MidaDex.MediaServer.Rtmp.FLVTagType.VIDEO)
            {
                if (tag.Data != null && tag.Data is FLVFileVideoData)
                {
                    FLVFileVideoData video = (FLVFileVideoData)tag.Data;
                    if (video.CodecID == MidaDex.MediaServer.Rtmp.CodecId.H264AVC && video.FrameType == MidaDex.MediaServer.Rtmp.FrameType.KeyFrame)
                    {
                        if (video.VideoData != null && video.VideoData is FLVFileH264VideoPacket)
                        {
                            FLVFileH264VideoPacket packet = (FLVFileH264VideoPacket)video.VideoData;
                            if (packet.H264PacketType == MidaDex.MediaServer.Rtmp.AVCPacketType.AVCEndOfSequence)
                            {
                                return tag;
                            }
                        }
                    }
                }
            }
            else
            {
                // The last tag was not video, so return a place holder
                return new FLVFileTag();
            }

            stream.Position += 4;
            return null;
        }

        public static UInt32 FindLastTimestamp(Stream stream)
        {
            // Same seek-back read as EndOfSequenceTag, but here the position is always restored
            // before the tag's full timestamp is returned.
            stream.Position -= 4;
            byte[] sizeBytes = ByteStream.ReadBytes(stream, 4);
            uint offset = (uint)sizeBytes[0] << 24 | (uint)sizeBytes[1] << 16 | (uint)sizeBytes[2] << 8 | sizeBytes[3];
            stream.Position -= 4 + offset;
            byte[] data = ByteStream.ReadBytes(stream, (int)offset);
            FLVFileTag tag = new FLVFileTag(data);
            stream.Position += 4;

            return tag.TimestampFull;
        }

        public static void WriteSequenceHeader(Stream stream, UInt32 timestamp)
        {

            FLVFileTag tag = new FLVFileTag(
                MidaDex.MediaServer.Rtmp.FLVTagType.VIDEO,     // tag type VIDEO
                new uint24(5),                                  // header + versions + composite time
                timestamp,                                      // Starting time stamp
                new uint24(0)                                   // Stream ID always 0                
                );

            // Compose dataframe
            FLVFileVideoData videoData = new FLVFileVideoData(
                MidaDex.MediaServer.Rtmp.FrameType.KeyFrame,   // Frame Type: Key = 1
                MidaDex.MediaServer.Rtmp.CodecId.H264AVC       // Codec ID: AVC = 7
                );

            FLVFileH264VideoPacket h264 = new FLVFileH264VideoPacket();
            h264.CompositionTime = new uint24(0);
            h264.H264PacketType = MidaDex.MediaServer.Rtmp.AVCPacketType.AVCEndOfSequence;
            videoData.VideoData = h264;

            tag.Data = videoData;
            // The tag is written wherever the stream currently stands, so the caller must position
            // it first.
            byte[] tmp = tag.ToBytes();

            stream.Write(tmp, 0, tmp.Length);
        }
    }

    /// <summary>
    /// Stores the low byte in _one. For example, 0x123456 gives _one 0x56, _two 0x34 and _three
    /// 0x12, and ToBytes returns them in that low-first order. Bits above 24 are dropped, so
    /// 0x01000005 reads back as 5.
    /// </summary>
    public struct uint24
    {
        private byte _one;
        private byte _two;
        private byte _three;

        public uint24(uint value)
        {
            _one = (byte)(value & 0x000000ff);
            _two = (byte)(value >> 8);
            _three = (byte)(value >> 16);
        }

        public uint24(byte one, byte two, byte three)
        {
            _one = one;
            _two = two;
            _three = three;
        }

        public uint ToUInt32
        {
            get
            {
                // Reassembles the three bytes low byte first, so ToUInt32 round-trips any value
                // below 2^24.
                return _one | (uint)_two << 8 | (uint)_three << 16;
            }
        }

        public byte[] ToBytes()
        {
            return new byte[] { _one, _two, _three };
        }

        public override string ToString()
        {
            return ToUInt32.ToString();
        }
    }

    /// <summary>
    /// Same three-byte layout and conversions as uint24.
    /// </summary>
    public struct UInt24
    {
        private byte _one;
        private byte _two;
        private byte _three;

        public UInt24(uint value)
        {
            _one = (byte)(value & 0x000000ff);
            _two = (byte)(value >> 8);
            _three = (byte)(value >> 16);
        }

        public UInt24(byte one, byte two, byte three)
        {
            _one = one;
            _two = two;
            _three = three;
        }

        public uint ToUInt32
        {
            get
            {
                return _one | (uint)_two << 8 | (uint)_three << 16;
            }
        }

        public byte[] ToBytes()
        {
            return new byte[] { _one, _two, _three };
        }

        public override string ToString()
        {
            return ToUInt32.ToString();
        }
    }



}
