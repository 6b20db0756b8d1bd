/*
 * Parses RTMP chunk headers from a stream and rebuilds each one in full, even when its wire form
 * is compressed. Every parsed header is stored under its chunk stream id. The shorter header types
 * copy their missing fields from that stored header. So one instance must read every chunk header
 * of a connection, in arrival order. The first header seen on any chunk stream id must be of the
 * full HeaderNew type.
 */
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;

namespace MidaDex.MediaServer.Rtmp
{
    public class RTMPHeaderReader
    {
        /// <summary>
        /// Last header read on each chunk stream id. Later compressed headers on that id are
        /// expanded from it.
        /// </summary>
        private Dictionary<int, RTMPHeader> _readHeaders;

        public RTMPHeaderReader()
        {
            _readHeaders = new Dictionary<int, RTMPHeader>();
        }
        public RTMPHeader Read(Stream stream)
        {
            RTMPHeader lastHeader = null;
            int len = -1;
            // The low six bits of this byte hold either the chunk stream id or an escape value,
            // and the top two bits hold the header type.
            int byte0 = RTMPStreamReader.ReadByte(stream);
            if ((byte0 & 0x3f) == 0)
            {
                int idLowBits = RTMPStreamReader.ReadByte(stream);
                // Escape value 0: one more byte follows, and the id is that byte plus 64, giving
                // ids 64 to 319.
                len = (idLowBits & 0xff) + 64;
            }
            else if ((byte0 & 0x3f) == 1)
            {
                int idLowBits = RTMPStreamReader.ReadByte(stream);
                int idHighBits = RTMPStreamReader.ReadByte(stream);
                // Escape value 1: two more bytes follow, low byte first. For example, bytes 168
                // and 3 give 3 * 256 + 168 + 64 = 1000.
                len = ((idHighBits & 0xff) << 8) + (idLowBits & 0xff) + 64;
            }
            else
            {
                // Values 2 to 63 are the id itself.
                len = byte0 & 0x3f;
            }

            if (_readHeaders.ContainsKey(len))
            {
                lastHeader = _readHeaders[len];
            }

            RTMPHeader header = new RTMPHeader();

            header.HeaderType = (HeaderType)(byte0 >> 6);
            header.ChunkStreamId = len;

            if (lastHeader == null && header.HeaderType != HeaderType.HeaderNew)
            {
                throw new InvalidDataException("Chunk header refers to a chunk stream with no previous header.");
            }

            int timeStamp;
            switch (header.HeaderType)
            {
                case HeaderType.HeaderNew:
                    // Full header: a 24-bit timestamp, a 24-bit message size, one type byte and a
                    // four-byte message stream id. A 32-bit timestamp follows when the 24-bit
                    // field holds the 0xFFFFFF marker.
                    timeStamp = RTMPStreamReader.ReadInt24NetworkByteOrder(stream);
                    header.MessageSize = RTMPStreamReader.ReadInt24NetworkByteOrder(stream);
                    header.MessageType = (RTMPMessageType)(stream.ReadByte() & 0xFF);
                    header.MessageStreamId = RTMPStreamReader.ReadInt32(stream);
                    if (timeStamp == 0xFFFFFF)
                    {
                        timeStamp = RTMPStreamReader.ReadInt32(stream);
                    }

                    header.TimeStampBase = timeStamp;
                    header.TimeStampDelta = 0;
                    break;
                case HeaderType.HeaderSameSource:
                    timeStamp = RTMPStreamReader.ReadInt24NetworkByteOrder(stream);
                    header.MessageSize = RTMPStreamReader.ReadInt24NetworkByteOrder(stream);
                    header.MessageType = (RTMPMessageType)(stream.ReadByte() & 0xFF);
                    header.MessageStreamId = lastHeader.MessageStreamId;
                    if (timeStamp == 0xFFFFFF)
                    {
                        timeStamp = RTMPStreamReader.ReadInt32(stream);
                    }

                    // Delta types take the previous absolute time as their base and store their own
                    // delta, so the absolute time is TimeStampBase + TimeStampDelta.
                    header.TimeStampBase = lastHeader.TimeStampBase + lastHeader.TimeStampDelta;
                    header.TimeStampDelta = timeStamp;
                    break;
                case HeaderType.HeaderTimerChange:
                    // Only a timestamp delta is on the wire; the size, type and message stream id
                    // come from the previous header.
                    timeStamp = RTMPStreamReader.ReadInt24NetworkByteOrder(stream);
                    header.MessageSize = lastHeader.MessageSize;
                    header.MessageType = lastHeader.MessageType;
                    header.MessageStreamId = lastHeader.MessageStreamId;
                    if (timeStamp == 0xFFFFFF)
                    {
                        timeStamp = RTMPStreamReader.ReadInt32(stream);
                    }

                    // For example, a previous base of 1000 with delta 40 gives a base of 1040, and
                    // a delta of 40 read here makes the absolute time 1080.
                    header.TimeStampBase = lastHeader.TimeStampBase + lastHeader.TimeStampDelta;
                    header.TimeStampDelta = timeStamp;
                    break;
                case HeaderType.HeaderContinue:
                    // No message header bytes follow this type. Every field is copied, including
                    // the delta, so repeated continuation chunks keep the same time.
                    header.MessageSize = lastHeader.MessageSize;
                    header.MessageType = lastHeader.MessageType;
                    header.MessageStreamId = lastHeader.MessageStreamId;
                    header.TimeStampBase = lastHeader.TimeStampBase;
                    header.TimeStampDelta = lastHeader.TimeStampDelta;
                    break;

            }

            // Stored even for continuation headers, so the next compressed header on this id
            // builds on the newest values.
            if (_readHeaders.ContainsKey(len))
            {
                _readHeaders[len] = header;
            }
            else
            {
                _readHeaders.Add(len, header);
            }

            return header;
        }
    }
}
