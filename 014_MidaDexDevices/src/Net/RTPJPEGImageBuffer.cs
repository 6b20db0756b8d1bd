using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;

namespace MidaDex.Devices.Net
{
    /// <summary>
    /// Used to store the raw JPEG RTP packets as a full JEPG image
    /// </summary>
    public class RTPJPEGImageBuffer : IDisposable
    {

        /// <summary>
        /// Slots are indexed from the first sequence number; null slots mark packets not yet received.
        /// </summary>
        private List<RtpPacket> _buffer;
        private bool _isMonotonic;
        private int _bufferSize;
        private int _lastElementIndex;
        private ushort _firstSequenceNumber;
        private uint _timeStamp;
        private bool _lastPacketReceived;
        private DateTime _created = DateTime.Now;

        public bool IsMonotonic { get { return _isMonotonic; } }
        public bool LastPacketReceived { get { return _lastPacketReceived; } }
        public int Size { get { return _buffer.Count; } }
        public uint TimeStamp { get { return _timeStamp; } }
        public int LastElementIndex { get { return _lastElementIndex; } }
        public DateTime Created { get { return _created; } }

        /// <summary>
        /// Construct an RTPJPEGImageBuffer object with a desired size
        /// </summary>
        /// <param name="bufferSize">The desired size of the buffer</param>
        public RTPJPEGImageBuffer(int bufferSize)
        {
            _bufferSize = bufferSize;
            _lastElementIndex = 0;
            _buffer = new List<RtpPacket>();
            _isMonotonic = true;
            _timeStamp = 0;
            _lastPacketReceived = false;
        }

        /// <summary>
        /// Add a packet to the buffer at the proper location
        /// </summary>
        /// <param name="packet">Packet to add</param>
        public void Add(RtpPacket packet)
        {
            if (packet == null)
                return;

            // Slots count from the lowest sequence number seen, wrapping after 65535; a packet
            // before it moves the others up.
            if (_buffer.Count == 0)
                _firstSequenceNumber = packet.SequenceNumber;
            int position = (short)(packet.SequenceNumber - _firstSequenceNumber);
            if (position < 0)
            {
                _buffer.InsertRange(0, new RtpPacket[-position]);
                _lastElementIndex -= position;
                _firstSequenceNumber = packet.SequenceNumber;
                position = 0;
            }

            // Packets at or beyond the buffer size from the first are dropped.
            if (position >= _bufferSize || _buffer.Count > _bufferSize)
                return;

            // The first packet fixes the buffer timestamp; a real timestamp of 0 is
            // indistinguishable from unset and is replaced by the next packet.
            if (_timeStamp == 0)
                _timeStamp = packet.TimeStamp;

            // A marker bit on any packet marks the frame as complete, even if earlier packets are
            // still missing.
            if (packet.HasSpecialRelevance)
                _lastPacketReceived = true;

            // Pads with nulls so that index position exists before inserting.
            while (position > _buffer.Count - 1)
            {
                _buffer.Add(null);
            }

            // The packet takes the place of its null placeholder, so packets may arrive in any order.
            _buffer[position] = packet;

            // Tracks the highest sequence number seen; consolidation walks up to this index.
            if (position >= _lastElementIndex)
                _lastElementIndex = position;

            bool isMono = true;

            // Only slots below the highest index are checked, so gaps after it do not count.
            for (int i = 0; i < _lastElementIndex; i++)
            {
                if (_buffer[i] == null)
                {
                    isMono = false;
                    break;
                }
            }

            _isMonotonic = isMono;
        }

        /// <summary>
        /// Get a packet from the specified index location
        /// </summary>
        /// <param name="index">Index to return packet from</param>
        /// <returns>Packet at index location</returns>
        public RtpPacket Get(int index)
        {
            // Out-of-range indexes return null instead of throwing; a negative index is not caught
            // here.
            if (_buffer.Count < index + 1)
                return null;

            return _buffer[index];
        }

        public void Dispose()
        {
            // After Dispose, Size, Add and Get throw because the list is gone.
            _buffer = null;
        }
    }
}
