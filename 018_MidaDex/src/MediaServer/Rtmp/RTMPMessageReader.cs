/*
 * Reassembles RTMP messages from chunks read off a stream and parses each completed payload into a
 * typed message object. GetNextMessage drives one step. It reads a header through the header
 * reader, then ReadMessageFromHeader takes at most ReadChunkSize payload bytes for that header's
 * chunk stream. Unfinished payloads wait in a dictionary keyed by chunk stream id, so interleaved
 * chunk streams progress independently. When a payload is complete, ParseDataChunk builds the
 * message from the header's type, and a chunk-size message changes ReadChunkSize in place for
 * every later read.
 */
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;

namespace MidaDex.MediaServer.Rtmp
{
    public class RTMPMessageReader
    {
        RTMPHeaderReader headerReader;
        /// <summary>
        /// Payloads still being assembled, at most one per chunk stream id. An entry exists only
        /// between a message's first partial read and its final read.
        /// </summary>
        Dictionary<int, RTMPDataChunk> chunkList;
        System.IO.Stream stream;

        /// <summary>
        /// Payload bytes taken per chunk. It starts at 128, the RTMP default, and is replaced when
        /// a chunk-size message is parsed.
        /// </summary>
        public int ReadChunkSize { get; set; }

        public RTMPMessageReader(System.IO.Stream stream)
        {
            this.stream = stream;
            ReadChunkSize = 128;
            headerReader = new RTMPHeaderReader();
            chunkList = new Dictionary<int, RTMPDataChunk>();
        }

        /// <summary>
        /// Both refs carry state across calls. A true return leaves header and message set, and the
        /// next call sees both non-null and starts fresh. False means no header was read, or the
        /// message is not complete or could not be parsed; in that case header is cleared so the
        /// next call reads a new one.
        /// </summary>
        public bool GetNextMessage(ref RTMPHeader header, ref RTMPMessage message)
        {
            if (header != null && message != null)
            {
                // if we're in this block, then we don't need the header for the next read, so we can clear this call stack's variables
                header = null;
                message = null;
            }

            // A header passed in without a message is reused here instead of reading another one.
            if (header == null)
            {
                // try to read one
                header = headerReader.Read(stream);
            }

            if (header != null && message == null)
            {
                message = ReadMessageFromHeader(stream, header);
                if (message != null)
                {
                    // the caller can maintain the header, since we did not read the data needed to change it
                    return true;
                }
                else
                {
                    // if we did not get any data, we need to clear the header and restart
                    header = null;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the parsed message only on the call that finishes its payload, otherwise null.
        /// Each call consumes at most ReadChunkSize payload bytes. For example, with a chunk size
        /// of 128, a 300-byte message is read as 128, 128 and 44 bytes across three headers,
        /// provided AmountRemaining falls by what was read.
        /// </summary>
        private RTMPMessage ReadMessageFromHeader(System.IO.Stream stream, RTMPHeader header)
        {
            RTMPDataChunk chunk = null;

            if (chunkList.ContainsKey(header.ChunkStreamId))
            {
                chunk = chunkList[header.ChunkStreamId];

                // intent to read the rest of us
                if (chunk.AmountRemaining <= ReadChunkSize)
                {
                    chunk.Read(stream, chunk.AmountRemaining);
                    // Removed before parsing so the next header on this chunk stream id starts a
                    // new payload, even when parsing returns null.
                    chunkList.Remove(header.ChunkStreamId);
                    RTMPMessage parsedChunk = ParseDataChunk(chunk);
                    return parsedChunk;
                }
                else
                {
                    chunk.Read(stream, ReadChunkSize);
                }
            }
            else
            {
                chunk = new RTMPDataChunk(header);

                // intent to read the rest of us
                if (chunk.AmountRemaining <= ReadChunkSize)
                {
                    chunk.Read(stream, chunk.AmountRemaining);
                    RTMPMessage parsedChunk = ParseDataChunk(chunk);
                    // Only the path where the whole message fits in one chunk passes through this
                    // trace.
                    DebugAudio(parsedChunk);

                    return parsedChunk;
                }
                else
                {
                    chunk.Read(stream, ReadChunkSize);
                    // Add cannot collide here, because this branch runs only when the id is not in
                    // the dictionary.
                    chunkList.Add(header.ChunkStreamId, chunk);
                }
            }

            return null;
        }        

        /// <summary>
        /// Traces command messages named audioTransmitData together with their size. The returned
        /// message is not changed.
        /// </summary>
        private void DebugAudio(RTMPMessage message)
        {
            if (message is RTMPMessageCommand && ((RTMPMessageCommand)message).CommandName == "audioTransmitData")
            {
                Trace.WriteLine("SUCCESS!!");
                Trace.WriteLine("MessageSize: " + ((RTMPMessageCommand)message).MessageSize.ToString());
            }
        }

        /// <summary>
        /// Builds a message from a complete payload, reading big-endian values from offset 0.
        /// Unhandled types and malformed commands return null, which GetNextMessage treats the same
        /// as an incomplete message.
        /// </summary>
        private RTMPMessage ParseDataChunk(RTMPDataChunk chunk)
        {
            RTMPMessageType msgType = chunk.Header.MessageType;
            int offset = 0;

            switch (msgType)
            {
                case RTMPMessageType.MESSAGE_USER_CONTROL:
                    {
                        // The first two bytes give the event type, and that type decides how many
                        // 4-byte arguments follow. Ping events put their single value in arg2, not
                        // arg1. Event types not listed leave both arguments at -1.
                        RTMPMessageUserControlEventType eventType = (RTMPMessageUserControlEventType)RTMPStreamReader.ReadInt16NetworkByteOrder(chunk.ChunkData, ref offset);
                        int arg1 = -1;
                        int arg2 = -1;

                        switch (eventType)
                        {
                            case RTMPMessageUserControlEventType.STREAM_BEGIN:
                            case RTMPMessageUserControlEventType.STREAM_EOF:
                            case RTMPMessageUserControlEventType.STREAM_DRY:
                            case RTMPMessageUserControlEventType.STREAM_IS_RECORDED:
                                {
                                    arg1 = RTMPStreamReader.ReadInt32NetworkByteOrder(chunk.ChunkData, ref offset);
                                    break;
                                }

                            case RTMPMessageUserControlEventType.SET_BUFFER_LENGTH:
                                {
                                    arg1 = RTMPStreamReader.ReadInt32NetworkByteOrder(chunk.ChunkData, ref offset);
                                    arg2 = RTMPStreamReader.ReadInt32NetworkByteOrder(chunk.ChunkData, ref offset);
                                    break;
                                }

                            case RTMPMessageUserControlEventType.PING_REQUEST:
                            case RTMPMessageUserControlEventType.PING_RESPONSE:
                                {
                                    arg2 = RTMPStreamReader.ReadInt32NetworkByteOrder(chunk.ChunkData, ref offset);
                                    break;
                                }
                        }

                        return new RtmpMessageUserControl(eventType, arg1, arg2);
                    }


                case RTMPMessageType.MESSAGE_AMF0_COMMAND:
                    {
                        // A command must begin with a name string and a numeric transaction id. If
                        // either has another AMF0 type, the as-cast yields null and the switch
                        // falls through to return null.
                        AMF0String commandName = AMF0BufferReader.Read(chunk.ChunkData, ref offset) as AMF0String;
                        AMF0Number transactionID = AMF0BufferReader.Read(chunk.ChunkData, ref offset) as AMF0Number;
                        if (commandName == null || transactionID == null)
                        {
                            break;
                        }

                        List<AMF0Value> values = new List<AMF0Value>();
                        // Every remaining AMF0 value up to the end of the payload becomes part of
                        // the argument array.
                        while (offset < chunk.ChunkData.Length)
                        {
                            AMF0Value value = AMF0BufferReader.Read(chunk.ChunkData, ref offset);
                            values.Add(value);
                        }

                        return new RTMPMessageCommand(commandName.Value, transactionID.Value, values.ToArray());
                    }

                case RTMPMessageType.MESSAGE_ACK:
                    {
                        // Ack and window-ack-size payloads are each a single 4-byte big-endian
                        // integer.
                        int sequenceNumber = RTMPStreamReader.ReadInt32NetworkByteOrder(chunk.ChunkData, ref offset);
                        return new RTMPMessageAck(sequenceNumber);
                    }

                case RTMPMessageType.MESSAGE_WINDOW_ACK_SIZE:
                    {
                        int windowAckSize = RTMPStreamReader.ReadInt32NetworkByteOrder(chunk.ChunkData, ref offset);
                        return new RTMPMessageWindowAckSize(windowAckSize);
                    }

                case RTMPMessageType.MESSAGE_CHUNK_SIZE:
                    {
                        // The mask clears the top bit, so 0x80001000 becomes 4096. The new size
                        // applies from the next payload read onward.
                        ReadChunkSize = RTMPStreamReader.ReadInt32NetworkByteOrder(chunk.ChunkData, ref offset) & 0x7FFFFFFF;
                        return new RTMPMessageChunkSize(ReadChunkSize);
                    }

                case RTMPMessageType.MESSAGE_UNKNOWN:
                    {
                        return new RTMPMessageUnknown(1, chunk.ChunkData);
                    }

                default:
                    break;
            }

            return null;
        }

    }
}
