using System;
using System.Net.Sockets;
using System.Timers;

namespace MidaDex.Proxy
{
    /// <summary>
    /// Packet of an audio stream. This class is used to
    /// handle incoming packets
    /// </summary>
    public class AudioStreamPacket : IDisposable
    {
        /// <summary>
        /// Size of packet
        /// </summary>
        protected int _size;
        public int Size
        {
            get { return _size; }
            set { _size = value; }
        }

        /// <summary>
        /// Packet type
        /// </summary>
        protected byte _type;
        public byte Type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Raw data of packet
        /// </summary>
        protected System.Collections.Generic.List<byte> _rawData;
        public byte[] RawData
        {
            get { return _rawData.ToArray(); }
            set { _rawData = new System.Collections.Generic.List<byte>(value); }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public AudioStreamPacket()
        {
            _type = 0;
            _rawData = new System.Collections.Generic.List<byte>();
        }

        /// <summary>
        /// Read data on network stream
        /// </summary>
        /// <param name="stream">Network stream</param>
        public virtual void Read(NetworkStream stream)
        {
            // The type byte is set by the caller before Read and is stored first, so the raw data
            // keeps the wire layout: type byte, then four length bytes.
            _rawData.Add(_type);
            byte[] dataSize = TCPAudioStream.ReadData(stream, 4);
            _rawData.AddRange(dataSize);
            // Stop-session packets send their length in the machine's own byte order, so the bytes
            // are taken as they are.
            if (_type == (byte)FrameTypes.StopSession)
            {
                _size = BitConverter.ToInt32(new byte[] { dataSize[0], dataSize[1], dataSize[2], dataSize[3] }, 0);
            }
            else
            {
                // Other packets send their length in the opposite byte order. On a little-endian
                // machine the bytes 00 00 01 00 give 256.
                _size = BitConverter.ToInt32(new byte[] { dataSize[3], dataSize[2], dataSize[1], dataSize[0] }, 0);
            }
        }

        /// <summary>
        /// Dispose function
        /// </summary>
        public virtual void Dispose()
        {
            // After Dispose, RawData and Read throw, because the list is set to null.
            if (_rawData != null)
            {
                _rawData.Clear();
                _rawData = null;
            }
        }
    }
}
