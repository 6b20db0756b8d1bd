using System;
using System.IO;

namespace MidaDex.MediaServer.Rtmp
{
    /// <summary>
    /// The server side of the plain RTMP handshake, after the client's version byte (C0) was read:
    /// reads C1, sends S0, S1 and S2 (the echo of C1), then reads C2.
    /// </summary>
    public static class RTMPHandshake
    {
        private const int HANDSHAKE_SIZE = 1536;

        public static void ShakeMyHand(Stream stream)
        {
            byte[] c1 = ReadBlock(stream);

            byte[] reply = new byte[1 + HANDSHAKE_SIZE * 2];
            reply[0] = 0x03;
            // S1: time, four zero bytes (no digest), then random bytes
            int time = Environment.TickCount;
            int offset = 1;
            RTMPStreamWriter.WriteInt32BigEndian(time, ref reply, ref offset);
            byte[] random = new byte[HANDSHAKE_SIZE - 8];
            new Random().NextBytes(random);
            Buffer.BlockCopy(random, 0, reply, 9, random.Length);
            Buffer.BlockCopy(c1, 0, reply, 1 + HANDSHAKE_SIZE, HANDSHAKE_SIZE);
            stream.Write(reply, 0, reply.Length);
            stream.Flush();

            ReadBlock(stream);
        }

        private static byte[] ReadBlock(Stream stream)
        {
            try
            {
                return RTMPStreamReader.ReadBytes(stream, HANDSHAKE_SIZE);
            }
            catch (EndOfStreamException)
            {
                throw new HandshakeException("The client closed the connection during the handshake");
            }
        }
    }
}
