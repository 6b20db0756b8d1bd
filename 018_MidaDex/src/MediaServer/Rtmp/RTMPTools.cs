/*
 * Subtracts two timestamps as unsigned 32-bit values and returns a long, so -1 counts as
 * 4294967295 and a smaller first value gives a negative result.
 */
using System;
using System.Net.Sockets;

namespace MidaDex.MediaServer.Rtmp
{
    public static class RTMPTools
    {
        public static long CalculateTimeStampDelta(int timeStampA, int timeStampB)
        {
            long unsigned_a = (long)timeStampA & UInt32.MaxValue;
            long unsigned_b = (long)timeStampB & UInt32.MaxValue;

            return unsigned_a - unsigned_b;
        }
    }
}
