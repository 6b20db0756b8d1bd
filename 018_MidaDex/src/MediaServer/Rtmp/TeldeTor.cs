/*
 * Defines the user control event codes and the message that encodes one of them. The body is a
 * two-byte big-endian event code followed by a payload chosen by event type: the stream id, the
 * stream id plus a second 32-bit value, or a timestamp alone. MessageSize and Write switch on the
 * same groups of events, so the reported size matches the bytes written.
 */
using System;
using System.Net.Sockets;
using MidaDex.MediaServer.Rtmp;

namespace MidaDex.MediaServer.Rtmp
{
    /// <summary>
    /// These numeric values are what Write puts on the wire as the 16-bit event code.
    /// </summary>
    public enum RTMPMessageUserControlEventType
    {
        /// <summary>
        /// Clear stream (stream ID)
        /// </summary>
        STREAM_BEGIN = 0,
        /// <summary>
        /// Stream end (stream ID)
        /// </summary>
        STREAM_EOF = 1,
        /// <summary>
        /// Stream is empty (stream ID)
        /// </summary>
        STREAM_DRY = 2,
        /// <summary>
        /// Set buffer length in ms (stream ID, buffer length in ms)
        /// </summary>
        SET_BUFFER_LENGTH = 3,
        /// <summary>
        /// Info that stream is a recording (stream ID).
        /// </summary>
        STREAM_IS_RECORDED = 4,
        /// <summary>
        /// Ping Request (timestamp)
        /// </summary>
        PING_REQUEST = 6,
        /// <summary>
        /// Response to ping request (timestamp)
        /// </summary>
        PING_RESPONSE = 7,
        /// <summary>
        /// Stream buffer ready (stream ID)
        /// </summary>
        STREAM_BUFFER_READY = 31
    }

    public class RtmpMessageUserControl : RTMPMessage
    {
        public RTMPMessageUserControlEventType EventType { get; set; }
        public int StreamId { get; set; }
        /// <summary>
        /// For SET_BUFFER_LENGTH this holds the buffer length written after the stream id; for the
        /// ping events it is the only payload field.
        /// </summary>
        public int TimeStamp { get; set; }

        public RtmpMessageUserControl(RTMPMessageUserControlEventType eventType, int streamId, int timestamp)
            : base(RTMPMessageType.MESSAGE_USER_CONTROL)
        {
            this.EventType = eventType;
            this.StreamId = streamId;
            this.TimeStamp = timestamp;
        }

        /// <summary>
        /// TimeStamp defaults to -1. Only the SET_BUFFER_LENGTH and ping cases write it, so this
        /// overload fits the stream-only events.
        /// </summary>
        public RtmpMessageUserControl(RTMPMessageUserControlEventType eventType, int streamId)
            : this(eventType, streamId, -1)
        {

        }

        public override int MessageSize
        {
            get
            {
                int ret = 2; // 2 Bytes for Event Type

                // Example: SET_BUFFER_LENGTH gives 2 + 8 = 10 bytes, while STREAM_BEGIN and
                // PING_REQUEST each give 2 + 4 = 6. A code outside the listed cases adds nothing,
                // which matches Write emitting only the event code for it.
                switch (this.EventType)
                {
                    case RTMPMessageUserControlEventType.STREAM_BEGIN:
                    case RTMPMessageUserControlEventType.STREAM_EOF:
                    case RTMPMessageUserControlEventType.STREAM_DRY:
                    case RTMPMessageUserControlEventType.STREAM_IS_RECORDED:
                    case RTMPMessageUserControlEventType.STREAM_BUFFER_READY:
                        ret += 4;
                        break;
                    case RTMPMessageUserControlEventType.SET_BUFFER_LENGTH:
                        ret += 8;
                        break;
                    case RTMPMessageUserControlEventType.PING_REQUEST:
                    case RTMPMessageUserControlEventType.PING_RESPONSE:
                        ret += 4;
                        break;
                }

                return ret;
            }
        }

        public override void Write(ref byte[] data, ref int offset)
        {
            // The enum is cast to Int16, so the event code always goes out as two big-endian bytes
            // before any payload.
            RTMPStreamWriter.WriteInt16BigEndian((Int16)this.EventType, ref data, ref offset);

            switch (this.EventType)
            {
                case RTMPMessageUserControlEventType.STREAM_BEGIN:
                case RTMPMessageUserControlEventType.STREAM_EOF:
                case RTMPMessageUserControlEventType.STREAM_DRY:
                case RTMPMessageUserControlEventType.STREAM_IS_RECORDED:
                case RTMPMessageUserControlEventType.STREAM_BUFFER_READY:
                    RTMPStreamWriter.WriteInt32BigEndian((Int32)this.StreamId, ref data, ref offset);
                    break;
                case RTMPMessageUserControlEventType.SET_BUFFER_LENGTH:
                    // Stream id first, then TimeStamp as the buffer length, giving the eight
                    // payload bytes counted in MessageSize.
                    RTMPStreamWriter.WriteInt32BigEndian((Int32)this.StreamId, ref data, ref offset);
                    RTMPStreamWriter.WriteInt32BigEndian((Int32)this.TimeStamp, ref data, ref offset);
                    break;
                case RTMPMessageUserControlEventType.PING_REQUEST:
                case RTMPMessageUserControlEventType.PING_RESPONSE:
                    RTMPStreamWriter.WriteInt32BigEndian((Int32)this.TimeStamp, ref data, ref offset);
                    break;
            }
        }
    }
}
