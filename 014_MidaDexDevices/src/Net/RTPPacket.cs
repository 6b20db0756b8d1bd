using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace MidaDex.Devices.Net
{
    /// <summary>
    /// Used to read the information contained within RTP packets conforming to RFC 3550
    /// </summary>
    public class RtpPacket
    {

        /// <summary>
        /// Defaults stay in place when Parse fails, so a rejected packet reads as version 2,
        /// sequence 0, timestamp 0 and an empty payload.
        /// </summary>
        private ushort _version = 2;
        private bool _hasPaddingBytes = false;
        private ushort _sequenceNumber = 0;
        private bool _hasExtensions = false;
        private ushort _CSRCIdentifiersCount = 0;
        private bool _hasSpecialRelevance = false;
        private ushort _payloadFormat = 0;
        private uint _timeStamp = 0;
        private uint _SSRCSource = 0;
        private UInt32[] _contributingSourceIds = new uint[0];
        private uint _extensionHeaderLength = 0;
        private byte[] _payload = new byte[0];
        private DateTime _timeReceived = DateTime.Now;

        /// <summary>
        /// Current version of the RTP podocol used in the packet
        /// </summary>
        public ushort Version { get { return _version; } }

        /// <summary>
        /// Was the packet truncated with padding bytes?
        /// </summary>
        public bool HasPaddingBytes { get { return _hasPaddingBytes; } }

        /// <summary>
        /// Current squence number for the packet flow
        /// </summary>
        public ushort SequenceNumber { get { return _sequenceNumber; } }

        /// <summary>
        /// Does the packet use the extended RTP protocol header?
        /// </summary>
        public bool HasExtensions { get { return _hasExtensions; } }

        /// <summary>
        /// Number of contributing source IDs for the packet
        /// </summary>
        public ushort CSRCIdentifiersCount { get { return _CSRCIdentifiersCount; } }

        /// <summary>
        /// Has special relevance beyond basic payload format?
        /// </summary>
        public bool HasSpecialRelevance { get { return _hasSpecialRelevance; } }

        /// <summary>
        /// Current specified payload format
        /// </summary>
        public ushort PayloadFormat { get { return _payloadFormat; } }

        /// <summary>
        /// Current time stamp of the packet assigned by the sender
        /// </summary>
        public uint TimeStamp { get { return _timeStamp; } }

        /// <summary>
        /// Unique source identifier for the packet flow
        /// </summary>
        public uint SSRCSource { get { return _SSRCSource; } }

        /// <summary>
        /// List of contributing source IDs that combine to create the packet flow
        /// </summary>
        public uint[] ContributingSourceIds { get { return _contributingSourceIds; } }

        /// <summary>
        /// Length of the RTP protocol extension header
        /// </summary>
        public uint ExtensionHeaderLength { get { return _extensionHeaderLength; } }

        /// <summary>
        /// The actual packet data
        /// </summary>
        public byte[] Payload { get { return _payload; } }

        /// <summary>
        /// Time that the packet was received by the application
        /// </summary>
        public DateTime TimeReceived { get { return _timeReceived; } }

        #region Constructor

        /// <summary>
        /// Construct an RtpPacket object using the raw packet received over the network
        /// </summary>
        /// <param name="rawPacket">Byte array containing the raw packet</param>
        public RtpPacket(byte[] rawPacket)
        {
            // Parse failures are swallowed here; callers only notice through the default field
            // values, and the constructor never throws on bad input.
            bool success = Parse(rawPacket);

            // The message is built but never written anywhere, so it has no effect.
            string output = "[" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "] Packet was ";
            if(!success)
                output += "not ";
            output += "successfully parsed.";
        }
        #endregion

        #region Private Functions

        /// <summary>
        /// Parse the raw packet and fill class members with the data provided
        /// </summary>
        /// <param name="packet">Packet to parse</param>
        /// <returns>True, if success</returns>
        private bool Parse(byte[] packet)
        {
            try
            {
                // 12 bytes is the fixed header size; anything shorter leaves every field at its
                // default.
                if (packet.Length < 12)
                    return false;

                // Each header byte is expanded into a string of eight characters, most significant
                // bit first, so Substring offsets match the bit positions of the header.
                string bits = ByteToBits(packet[0]);

                // Top two bits of byte 0 are the version, then padding, extension, and a 4-bit
                // contributing source count (0 to 15).
                _version = (ushort)BitsToInt(bits.Substring(0, 2));
                _hasPaddingBytes = BitToBool(bits.Substring(2, 1));
                _hasExtensions = BitToBool(bits.Substring(3, 1));
                _CSRCIdentifiersCount = (ushort)BitsToInt(bits.Substring(4, 4));

                bits = ByteToBits(packet[1]);

                // The top bit of byte 1 is the marker bit; the JPEG buffer treats it as the end of
                // a frame.
                _hasSpecialRelevance = BitToBool(bits.Substring(0, 1));
                // The remaining 7 bits give a payload type from 0 to 127.
                _payloadFormat = (ushort)BitsToInt(bits.Substring(1, 7));


                bits = ByteToBits(packet[2]);
                string temp = bits;
                bits = ByteToBits(packet[3]);
                temp += bits;

                // Bytes 2 and 3 read big-endian: 0x01 0x02 gives 258.
                _sequenceNumber = (ushort)BitsToInt(temp);

                bits = ByteToBits(packet[4]);
                temp = bits;
                bits = ByteToBits(packet[5]);
                temp += bits;
                bits = ByteToBits(packet[6]);
                temp += bits;
                bits = ByteToBits(packet[7]);
                temp += bits;

                // Bytes 4 to 7 are read big-endian as a 32-bit timestamp; packets of one frame
                // share it.
                _timeStamp = BitsToInt(temp);

                bits = ByteToBits(packet[8]);
                string temp2 = bits;
                bits = ByteToBits(packet[9]);
                temp2 += bits;
                bits = ByteToBits(packet[10]);
                temp2 += bits;
                bits = ByteToBits(packet[11]);
                temp2 += bits;

                _SSRCSource = BitsToInt(temp2);

                // Each contributing source id takes 4 bytes after the fixed header; with count 2
                // the payload starts at byte 20.
                _contributingSourceIds = new uint[_CSRCIdentifiersCount];
                int index = 12;
                string temp3 = "";

                for (int i = 0; i < _CSRCIdentifiersCount; i++)
                {

                    for (int j = 0; j < 4; j++)
                    {
                        // A count larger than the packet supports throws here, which the catch
                        // turns into a failed parse.
                        temp3 = temp3 + ByteToBits(packet[index + j]);
                    }
                    _contributingSourceIds[i] = BitsToInt(temp3);
                    temp3 = "";
                    index += 4;
                }

                // The extension header (4 bytes plus its length in 32-bit words) and any trailing
                // padding are skipped; the rest after the source ids is payload.
                if (_hasExtensions)
                {
                    _extensionHeaderLength = BitsToInt(ByteToBits(packet[index + 2]) + ByteToBits(packet[index + 3]));
                    index += 4 + (int)_extensionHeaderLength * 4;
                }
                int end = packet.Length;
                if (_hasPaddingBytes)
                    end -= packet[packet.Length - 1];
                _payload = new byte[end - index];
                int start = 0;
                for (; index < end; index++)
                {
                    _payload[start++] = packet[index];
                }
            }
            catch (Exception ex)
            {
                // Any parsing exception is logged and reported as failure rather than propagated.
                Trace.WriteLine(ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Convert a byte into a string of 1s and 0s
        /// </summary>
        /// <param name="b">Byte to convert</param>
        /// <returns>The string containing 1s and 0s</returns>
        private string ByteToBits(byte b)
        {
            string output = "";

            // The mask walks 128, 64, ..., 1, giving the most significant bit first; 5 becomes
            // "00000101".
            for (int i = 128; i > 0; i /= 2)
            {
                if ((b & i) != 0)
                    output += "1";
                if ((b & i) == 0)
                    output += "0";
            }

            return output;
        }

        /// <summary>
        /// Convert binary bits to an unsigned integer value
        /// </summary>
        /// <param name="bits">String containing the 1s and 0s</param>
        /// <returns>Unsigned integer value</returns>
        private UInt32 BitsToInt(string bits)
        {
            // i is the place value of the current bit, doubling from the rightmost character;
            // "101" gives 1 + 4 = 5.
            UInt32 value = 0, i = 1, placeValue = 0;

            try
            {
                for (int j = bits.Length - 1; j >= 0; j--)
                {
                    // Any character other than 0 or 1 aborts the conversion.
                    if (bits.Substring(j, 1).Equals("0"))
                        placeValue = 0;
                    else if (bits.Substring(j, 1).Equals("1"))
                        placeValue = i;
                    else
                        throw new FormatException("Bad binary string format.");

                    value += placeValue;
                    i *= 2;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
                // A malformed string yields 0 rather than an exception, which is indistinguishable
                // from a real zero.
                return 0;
            }

            return value;
        }

        /// <summary>
        /// Converts a single bit into a boolean
        /// </summary>
        /// <param name="bit">Input bit string</param>
        /// <returns>Boolean of the bit</returns>
        private bool BitToBool(string bit)
        {
            // Accepts only a single "1" or "0"; anything else throws and fails the whole parse.
            if (bit.Equals("1"))
                return true;
            else if (bit.Equals("0"))
                return false;
            else
                throw new FormatException("Bad bit string: " + bit);
        }

        #endregion

        #region Public Functions
        public override string ToString()
        {
            return "Headers = " +
                   "{Contributing source Id count = " + _CSRCIdentifiersCount.ToString() +
                   ", Extension header length = " + _extensionHeaderLength.ToString() +
                   ", Has extensions = " + _hasExtensions.ToString() +
                   ", Has padding bytes = " + _hasPaddingBytes.ToString() +
                   ", Has special relevance = " + _hasSpecialRelevance.ToString() +
                   ", Payload format = " + _payloadFormat.ToString() +
                   ", Sequence number = " + _sequenceNumber.ToString() +
                   ", SSRC Source = " + _SSRCSource.ToString() +
                   ", Timestamp = " + _timeStamp.ToString() +
                   ", Version = " + _version.ToString() +
                   "}" +
                   "\nContributing Source IDs = " + ListContributingSourceIds() +
                   "\nPayload = " + ListPayload();
        }

        /// <summary>
        /// Return a string containing all of the contributing source IDs
        /// </summary>
        /// <returns>List of contributing source IDs</returns>
        public string ListContributingSourceIds()
        {
            string output = "{ ";
            // Ids are cast to int, so values above int.MaxValue print as negative numbers.
            foreach (int num in _contributingSourceIds)
            {
                output += num + " ";
            }
            return output + "}";
        }

        /// <summary>
        /// Return a string containing all of the payload data bytes
        /// </summary>
        /// <returns>List of the payload bytes</returns>
        public string ListPayload()
        {
            string output = "{ ";
            // Bytes are printed as decimal values separated by commas.
            foreach (int num in _payload)
            {
                output += num + ", ";
            }
            return output + "}";
        }
        #endregion

    }
}
