/*
 * Serializes RTMP messages onto a stream and splits payloads larger than WriteChunkSize into
 * chunks. For each message, GetHeaderType compares the header with the last one written on the
 * same chunk stream id, which the header serializer tracks. It then picks the smallest header form
 * that still carries what changed. Write sizes its buffer with CalculateHeaderSize before
 * SerializeHeader records the new header as the last one written, so both see the same previous
 * header. Each message goes out in a single stream write.
 */
using System;

namespace MidaDex.MediaServer.Rtmp
{
    public class RTMPMessageWriter
    {
        RTMPHeaderSerializer headerWriter;
        System.IO.Stream stream;

        /// <summary>
        /// Payload bytes per chunk, 128 by default. Write splits any larger message at this size.
        /// </summary>
        public int WriteChunkSize { get; set; }

        public RTMPMessageWriter(System.IO.Stream stream)
        {
            this.stream = stream;
            WriteChunkSize = 128;
            headerWriter = new RTMPHeaderSerializer();
        }

        /// <summary>
        /// Candidates are tried from largest to smallest: new, same source, timer change, continue.
        /// Suppose the delta helper gives current minus previous, and the last header and the last
        /// full timestamp are both at 0 with delta 40. Then timestamp 40 with the same stream id,
        /// size and type gives continue. Timestamp 50 gives timer change, and 260 forces a new
        /// header because it is at least 250 past the last full timestamp.
        /// </summary>
        private HeaderType GetHeaderType(RTMPHeader currentHeader, RTMPHeader lastHeader)
        {
            // if we've never sent one, we must send one
            if (lastHeader == null) return HeaderType.HeaderNew;

            // if no full timestamp has been written on this channel yet...
            if (!headerWriter.FullTimeStampsWritten.ContainsKey(currentHeader.ChunkStreamId))
            {
                return HeaderType.HeaderNew;
            }

            int lastFullTimestampSentForChannel = headerWriter.FullTimeStampsWritten[currentHeader.ChunkStreamId];
            int deltaFromLastSentFullTimestamp = (int)RTMPTools.CalculateTimeStampDelta(currentHeader.TimeStamp, lastFullTimestampSentForChannel);
            int deltaFromLastWriteHeader = (int)RTMPTools.CalculateTimeStampDelta(currentHeader.TimeStamp, lastHeader.TimeStamp);

            // if our stream source changes, or the timestamp goes backwards, or at least 250 has passed since the last full timestamp,
            // then we send a new header
            if (currentHeader.MessageStreamId != lastHeader.MessageStreamId || deltaFromLastWriteHeader < 0 || deltaFromLastSentFullTimestamp >= 250)
            {
                return HeaderType.HeaderNew;
            }

            // if only the data size changes, or the data type
            if (currentHeader.MessageSize != lastHeader.MessageSize || currentHeader.MessageType != lastHeader.MessageType)
            {
                return HeaderType.HeaderSameSource;
            }

            // if the timer changes
            if (currentHeader.TimeStamp != (lastHeader.TimeStamp + lastHeader.TimeStampDelta))
            {
                return HeaderType.HeaderTimerChange;
            }

            // if none of these change, then it's a continue header
            return HeaderType.HeaderContinue;
        }

        /// <summary>
        /// The result must match what SerializeHeader writes, because Write allocates the buffer
        /// from it. Sizes are 12, 8, 4 or 1 bytes, plus 4 for an extended timestamp of 0xFFFFFF or
        /// more. For example, a new header with timestamp 0x1000000 takes 16 bytes.
        /// </summary>
        private int CalculateHeaderSize(RTMPHeader header)
        {
            RTMPHeader last = headerWriter.GetLastWriteHeader(header.ChunkStreamId);
            HeaderType type = GetHeaderType(header, last);
            int size = 0;
            switch (type)
            {
                case HeaderType.HeaderNew:
                    size = 12;
                    break;
                case HeaderType.HeaderSameSource:
                    size = 8;
                    break;
                case HeaderType.HeaderTimerChange:
                    size = 4;
                    break;
                case HeaderType.HeaderContinue:
                    size = 1;
                    break;
            }
            if (header.TimeStamp >= 0xFFFFFF) size += 4;     // this is the extended timestamp size
            return size;
        }

        /// <summary>
        /// Allocates a standalone buffer from the adjusted header's own HeaderSize, writes the
        /// header into it and records it as the last one written on its chunk stream.
        /// </summary>
        private byte[] EncodeHeader(RTMPHeader header)
        {
            RTMPHeader last = headerWriter.GetLastWriteHeader(header.ChunkStreamId);
            HeaderType type = GetHeaderType(header, last);

            // try to optimize!
            RTMPHeader adjustedHeader = new RTMPHeader(type, header.ChunkStreamId, header.TimeStamp, header.MessageSize, header.MessageType, header.MessageStreamId);
            byte[] buffer = new byte[adjustedHeader.HeaderSize];
            int offset = 0;
            headerWriter.SerializeHeader(adjustedHeader, ref buffer, ref offset);

            headerWriter.SetLastWriteHeader(adjustedHeader);
            return buffer;
        }

        /// <summary>
        /// Like EncodeHeader, but writes into the caller's buffer at offset. Recording the adjusted
        /// header means the next message on this chunk stream is compared against it.
        /// </summary>
        private void SerializeHeader(RTMPHeader header, ref byte[] buffer, ref int offset)
        {
            RTMPHeader last = headerWriter.GetLastWriteHeader(header.ChunkStreamId);
            HeaderType type = GetHeaderType(header, last);

            // try to optimize!
            RTMPHeader adjustedHeader = new RTMPHeader(type, header.ChunkStreamId, header.TimeStamp, header.MessageSize, header.MessageType, header.MessageStreamId);
            headerWriter.SerializeHeader(adjustedHeader, ref buffer, ref offset);

            headerWriter.SetLastWriteHeader(adjustedHeader);
        }

        /// <summary>
        /// Writes the continuation header placed between chunks of one message. It carries the
        /// chunk stream id with zeroed timestamp, size and stream id, and it is not recorded as a
        /// last written header, so header choice for the next message is unaffected.
        /// </summary>
        private void SerializeChunkHeader(RTMPHeader header, ref byte[] buffer, ref int offset)
        {
            RTMPHeader chunkHeader = new RTMPHeader(HeaderType.HeaderContinue, header.ChunkStreamId, 0, 0, header.MessageType, 0);
            headerWriter.SerializeHeader(chunkHeader, ref buffer, ref offset);
        }

        private void SerializeMessage(RTMPMessage message, ref byte[] buffer, ref int offset)
        {
            message.Write(ref buffer, ref offset);
        }

        /// <summary>
        /// A message up to WriteChunkSize goes out as header plus payload. A larger one is
        /// serialized once into its own buffer, then copied chunk by chunk with a continuation
        /// header between chunks.
        /// </summary>
        public void Write(RTMPHeader header, RTMPMessage message)
        {
            // calculate header size
            int headerSize = CalculateHeaderSize(header);
            int messageSize = message.MessageSize;

            if (messageSize <= WriteChunkSize)
            {
                byte[] wholeBuffer = new byte[headerSize + messageSize];
                int wholeOffset = 0;

                SerializeHeader(header, ref wholeBuffer, ref wholeOffset);
                SerializeMessage(message, ref wholeBuffer, ref wholeOffset);
                stream.Write(wholeBuffer, 0, wholeBuffer.Length);
            }
            else
            {
                // Built only to learn the continuation header's size. SerializeChunkHeader builds
                // an identical header at each chunk boundary.
                RTMPHeader chunkHeader = new RTMPHeader(HeaderType.HeaderContinue, header.ChunkStreamId, 0, 0, header.MessageType, 0);
                int chunkHeaderSize = chunkHeader.HeaderSize;

                // Example: a 300-byte message with a chunk size of 128 needs ceil(300/128) = 3
                // chunks and so 2 continuation headers. The total size is then headerSize + 300 +
                // 2 × chunkHeaderSize.
                int limitTimes = (int)Math.Ceiling((double)message.MessageSize / (double)WriteChunkSize);
                int limitHeadersRequired = limitTimes - 1;
                int limitHeadersTotalSize = limitHeadersRequired * chunkHeaderSize;

                byte[] messageBuffer = new byte[message.MessageSize];
                int messageBufferOffset = 0;
                message.Write(ref messageBuffer, ref messageBufferOffset);

                int wholeSize = headerSize + messageSize + limitHeadersTotalSize;
                byte[] wholeBuffer = new byte[wholeSize];

                int wholeOffest = 0;
                int readMessageBufferOffset = 0;

                SerializeHeader(header, ref wholeBuffer, ref wholeOffest);
                while (readMessageBufferOffset < messageSize)
                {
                    int messageBytesNeeded = messageSize - readMessageBufferOffset;
                    // In the 300-byte example this copies 128, then 128, then the 44-byte
                    // remainder.
                    int byteCountToCopy = messageBytesNeeded < WriteChunkSize ? messageBytesNeeded : WriteChunkSize;

                    // buffer copy for the chunk
                    Buffer.BlockCopy(messageBuffer, readMessageBufferOffset, wholeBuffer, wholeOffest, byteCountToCopy);
                    readMessageBufferOffset += byteCountToCopy;
                    wholeOffest += byteCountToCopy;

                    // if we still have info we need to write, we need to make chunk headers
                    if (readMessageBufferOffset < messageSize)
                    {
                        // No header follows the final chunk, which is why only limitTimes - 1
                        // headers were counted.
                        SerializeChunkHeader(header, ref wholeBuffer, ref wholeOffest);
                    }
                }

                // The first header, all chunks and the continuation headers leave in one Write
                // call.
                stream.Write(wholeBuffer, 0, wholeBuffer.Length);
            }
        }
    }
}
