namespace MidaDex.MediaServer.Rtmp
{
    /// <summary>
    /// A chunk header. The absolute time of a message is TimeStampBase + TimeStampDelta.
    /// </summary>
    public class RTMPHeader
    {
        public HeaderType HeaderType { get; set; }
        public int ChunkStreamId { get; set; }
        public int TimeStampBase { get; set; }
        public int TimeStampDelta { get; set; }
        public int MessageSize { get; set; }
        public RTMPMessageType MessageType { get; set; }
        public int MessageStreamId { get; set; }

        public RTMPHeader()
        {
        }

        public RTMPHeader(HeaderType headerType, int chunkStreamId, int timeStamp, int messageSize, RTMPMessageType messageType, int messageStreamId)
        {
            this.HeaderType = headerType;
            this.ChunkStreamId = chunkStreamId;
            this.TimeStampBase = timeStamp;
            this.MessageSize = messageSize;
            this.MessageType = messageType;
            this.MessageStreamId = messageStreamId;
        }

        public int TimeStamp
        {
            get { return this.TimeStampBase + this.TimeStampDelta; }
        }

        /// <summary>
        /// Bytes of the header for its type, basic header of one byte included.
        /// </summary>
        public int HeaderLength
        {
            get
            {
                switch (this.HeaderType)
                {
                    case HeaderType.HeaderNew: return 12;
                    case HeaderType.HeaderSameSource: return 8;
                    case HeaderType.HeaderTimerChange: return 4;
                    default: return 1;
                }
            }
        }

        /// <summary>
        /// Bytes the serializer writes for this header: the longer basic header of large chunk stream
        /// ids and the extended timestamp included.
        /// </summary>
        public int HeaderSize
        {
            get
            {
                int size = this.HeaderLength;
                if (this.ChunkStreamId > 320) size += 2;
                else if (this.ChunkStreamId > 63) size += 1;
                if (this.HeaderType != HeaderType.HeaderContinue && (this.TimeStamp < 0 || this.TimeStamp >= 0xFFFFFF)) size += 4;
                return size;
            }
        }
    }
}
