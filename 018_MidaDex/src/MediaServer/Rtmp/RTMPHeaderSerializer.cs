/*
 * Writes RTMP chunk headers into a byte buffer, encoding the chunk stream id in one, two or three
 * bytes and writing only the fields the header's type carries. The shorter types write their
 * timestamp as a difference from the header last recorded for the same chunk stream through
 * SetLastWriteHeader. SerializeHeader reads that record but never updates it, so the caller must
 * record each header after writing it. Any delta type needs a record to exist for its id. Each
 * write also fills the header's TimeStampBase and TimeStampDelta.
 */
using System.Collections.Generic;
using System.Net.Sockets;

namespace MidaDex.MediaServer.Rtmp
{
    public class RTMPHeaderSerializer
    {
        /// <summary>
        /// Last header recorded for each chunk stream id by SetLastWriteHeader; recording the same
        /// id again replaces the earlier entry.
        /// </summary>
        private Dictionary<int, RTMPHeader> _writeHeaders;

        public RTMPHeaderSerializer()
        {
            _writeHeaders = new Dictionary<int, RTMPHeader>();
            FullTimeStampsWritten = new Dictionary<int, int>();
        }

        /// <summary>
        /// Absolute timestamp of the latest full HeaderNew header written on each chunk stream id.
        /// </summary>
        public Dictionary<int, int> FullTimeStampsWritten { get; set; }

        public void SetLastWriteHeader(RTMPHeader header)
        {
            if (_writeHeaders.ContainsKey(header.ChunkStreamId))
            {
                _writeHeaders[header.ChunkStreamId] = header;
            }
            else
            {
                _writeHeaders.Add(header.ChunkStreamId, header);
            }
        }

        public RTMPHeader GetLastWriteHeader(int channel)
        {
            if (_writeHeaders.ContainsKey(channel))
            {
                return _writeHeaders[channel];
            }

            return null;
        }

        public void SerializeHeader(RTMPHeader header, ref byte[] data, ref int offset)
        {
            RTMPHeader lastWrite = GetLastWriteHeader(header.ChunkStreamId);
            byte headerType = (byte)header.HeaderType;
            if (header.ChunkStreamId <= 63)
            {
                // The id sits beside the type bits, so id 3 becomes the single byte (type << 6) +
                // 3.
                RTMPStreamWriter.WriteByte((byte)((headerType << 6) + header.ChunkStreamId), ref data, ref offset);
            }
            else if (header.ChunkStreamId <= 320)
            {
                // These forms also put HeaderType in the top two bits.
                RTMPStreamWriter.WriteByte((byte)(headerType << 6), ref data, ref offset);
                // Two-byte form: escape 0 in the low bits, then the id minus 64, so id 100 is
                // written as 36.
                RTMPStreamWriter.WriteByte((byte)(header.ChunkStreamId - 64), ref data, ref offset);
            }
            else
            {
                // Three-byte form: escape 1, then the id minus 64 with the low byte first. Id 1000
                // gives 936, written as 168 then 3, which the reader turns back into 1000.
                RTMPStreamWriter.WriteByte((byte)((headerType << 6) | 0x01), ref data, ref offset);
                RTMPStreamWriter.WriteByte((byte)((header.ChunkStreamId - 64) & 0xFF), ref data, ref offset);
                RTMPStreamWriter.WriteByte((byte)((header.ChunkStreamId - 64) >> 8), ref data, ref offset);
            }

            int timeStamp;
            switch (header.HeaderType)
            {
                case HeaderType.HeaderNew:
                    timeStamp = header.TimeStamp;
                    // Negative values and values that don't fit in 24 bits are sent as the
                    // 0xFFFFFF marker, with the full 32-bit value after the message stream id.
                    if (timeStamp < 0 || timeStamp >= 0xFFFFFF)
                    {
                        RTMPStreamWriter.WriteInt24NetworkByteOrder(0xFFFFFF, ref data, ref offset);
                    }
                    else
                    {
                        RTMPStreamWriter.WriteInt24NetworkByteOrder(timeStamp, ref data, ref offset);
                    }
                    RTMPStreamWriter.WriteInt24NetworkByteOrder(header.MessageSize, ref data, ref offset);
                    RTMPStreamWriter.WriteByte((byte)header.MessageType, ref data, ref offset);
                    RTMPStreamWriter.WriteInt32(header.MessageStreamId, ref data, ref offset);
                    if (timeStamp < 0 || timeStamp >= 0xFFFFFF)
                    {
                        RTMPStreamWriter.WriteInt32(timeStamp, ref data, ref offset);
                    }

                    header.TimeStampBase = timeStamp;
                    header.TimeStampDelta = 0;

                    if (FullTimeStampsWritten.ContainsKey(header.ChunkStreamId))
                    {
                        FullTimeStampsWritten[header.ChunkStreamId] = timeStamp;
                    }
                    else
                    {
                        FullTimeStampsWritten.Add(header.ChunkStreamId, timeStamp);
                    }
                    break;
                case HeaderType.HeaderSameSource:
                    // The delta is taken against the recorded header's TimeStamp, with both read
                    // as unsigned 32-bit values. A time earlier than the recorded one gives a
                    // negative delta, which takes the extended form.
                    timeStamp = (int)RTMPTools.CalculateTimeStampDelta(header.TimeStamp, lastWrite.TimeStamp);
                    if (timeStamp < 0 || timeStamp >= 0xFFFFFF)
                    {
                        RTMPStreamWriter.WriteInt24NetworkByteOrder(0xFFFFFF, ref data, ref offset);
                    }
                    else
                    {
                        RTMPStreamWriter.WriteInt24NetworkByteOrder(timeStamp, ref data, ref offset);
                    }
                    RTMPStreamWriter.WriteInt24NetworkByteOrder(header.MessageSize, ref data, ref offset);
                    RTMPStreamWriter.WriteByte((byte)header.MessageType, ref data, ref offset);
                    // Here the extended timestamp follows the type byte, because this header type
                    // carries no message stream id.
                    if (timeStamp < 0 || timeStamp >= 0xFFFFFF)
                    {
                        RTMPStreamWriter.WriteInt32(timeStamp, ref data, ref offset);
                    }

                    // The base is the time minus the delta, so base plus delta gives back the
                    // TimeStamp. For example, time 1080 after 1040 yields base 1040 and delta 40.
                    header.TimeStampBase = header.TimeStamp - timeStamp;
                    header.TimeStampDelta = timeStamp;
                    break;
                case HeaderType.HeaderTimerChange:
                    timeStamp = (int)RTMPTools.CalculateTimeStampDelta(header.TimeStamp, lastWrite.TimeStamp);
                    // Only the timestamp is written; in the extended form the 32-bit value
                    // directly follows the marker.
                    if (timeStamp < 0 || timeStamp >= 0xFFFFFF)
                    {
                        RTMPStreamWriter.WriteInt24NetworkByteOrder(0xFFFFFF, ref data, ref offset);
                        RTMPStreamWriter.WriteInt32(timeStamp, ref data, ref offset);
                    }
                    else
                    {
                        RTMPStreamWriter.WriteInt24NetworkByteOrder(timeStamp, ref data, ref offset);
                    }

                    header.TimeStampBase = header.TimeStamp - timeStamp;
                    header.TimeStampDelta = timeStamp;
                    break;
                case HeaderType.HeaderContinue:
                    // Nothing follows the basic header, but the delta against the recorded header
                    // is still stored in the base and delta fields.
                    timeStamp = (int)RTMPTools.CalculateTimeStampDelta(header.TimeStamp, lastWrite.TimeStamp);
                    header.TimeStampBase = header.TimeStamp - timeStamp;
                    header.TimeStampDelta = timeStamp;
                    break;
            }
        }

    }
}
