/*
 * An audio packet of type 2 that carries a packet index and a payload. Read takes the base header,
 * then a four-byte index and _size payload bytes from the stream, and adds the index and payload
 * bytes to _rawData. Dispose resets the index and drops the payload.
 */
namespace MidaDex.Proxy
{
    public class AudioStreamSample : AudioStreamPacket
    {
        private byte[] _data = null;

        protected int _packetIndex = 0;

        public AudioStreamSample()
            : base()
        {
            _type = 2;
            _packetIndex = 0;
        }

        public AudioStreamSample(int packetIndex, byte[] data)
            : base()
        {
            _type = 2;
            _packetIndex = packetIndex;
            _data = data;
        }

        public byte[] Data
        {
            get => _data;
            set => _data = value;
        }

        public int PacketIndex => _packetIndex;

        public override void Read(System.Net.Sockets.NetworkStream stream)
        {
            base.Read(stream);

            byte[] index = TCPAudioStream.ReadData(stream, sizeof(int));
            _rawData.AddRange(index);

            // The index arrives most significant byte first, so the bytes are reversed before
            // BitConverter reads them on a little-endian machine; for example, bytes 00 00 01 02
            // give 258.
            _packetIndex = System.BitConverter.ToInt32(new byte[]
                {
                    index[3],
                    index[2],
                    index[1],
                    index[0]
                },
                0);

            // The payload length is the base class's _size field, so it has to be set before this
            // point.
            _data = TCPAudioStream.ReadData(stream, _size);
            _rawData.AddRange(_data);

        }

        public override void Dispose()
        {
            base.Dispose();
            _packetIndex = 0;
            _data = null;
        }
    }
}
