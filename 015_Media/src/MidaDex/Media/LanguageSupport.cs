/*
 * Converts 8-bit audio samples, u-law or unsigned PCM, to and from signed 16-bit PCM, and supplies
 * callbacks that native FFmpeg code calls with raw pointers. The read and write callbacks recover
 * a CircularStream or OutputWrapper from a GCHandle passed as the opaque pointer, so that handle
 * must stay allocated while native code may call them. timeout_cb reads a TimeoutStruct through
 * its context pointer to decide whether a blocking call should stop.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace MidaDex.Media
{
    #region Audio Conversion methods
        internal partial class LanguageSupport
        {

            #region U-Law (SIP) conversion logic
            /// <summary>
            /// Inverts all bits, rebuilds the magnitude from the four mantissa bits plus bias 0x84
            /// shifted by the three exponent bits, then removes the bias and applies the sign; 0xFF
            /// decodes to 0, and 0x00 to 132 - ((15*8 + 132) &lt;&lt; 7) = -32124.
            /// </summary>
            internal static short ulaw_to_s16(byte u_val)
            {
                /* u-law inverse */
                u_val = (byte)~u_val;

                short t =(short)(((u_val & 0xf) << 3) + 0x84);
                t = (short)(t << ((u_val & 0x70) >> 4));
                short pcmVal = (short)((u_val & 0x80) != 0 ? (0x84 - t) :  (t - 0x84));

                return pcmVal;
            }

            internal static byte s16_to_ulaw(short pcm_val)
            {
                byte IMAX;
                int index;
                byte c;

                // The biased magnitude is kept positive, and the sign is folded into IMAX, which
                // is XORed into the result so the stored byte is bit-inverted as u-law requires.
                if (pcm_val < 0)
                { /* Sign (7th) bit = 1 */
                    pcm_val = (short)(0x84 - pcm_val);
                    IMAX = 0x7F;
                }
                else
                { /* Sign (7th) bit = 0 */
                    pcm_val = (short)(pcm_val + 0x84);
                    IMAX = 0xFF;
                }
                // An index of 8 or more from calcSegment gives the largest magnitude: 0x00 for
                // negative input and 0x80 otherwise, which ulaw_to_s16 decodes to -32124 and
                // 32124.
                index = calcSegment(pcm_val);
                //process mu law data
                if (index >= 8)
                {
                    c = (byte)(IMAX ^ 0x7F); //Highest value
                }
                else
                {
                    unchecked
                    {
                        // Segment goes into bits 4-6, the next four bits of the biased value into
                        // bits 0-3; with index 0, a zero sample's biased value 132 gives (132 >>
                        // 3) & 0xF = 0, and 0 ^ 0xFF = 0xFF, which decodes back to 0.
                        var ms = (byte)((index << 4 ) | ((pcm_val >> (index +3)) & 0xf));
                        c = (byte) (ms ^ IMAX);                        
                    }
                }
                return c;
            }
        #endregion



            #region PCM U8 conversion logic
            /// <summary>
            /// Keeps the high byte and flips its sign bit: -32768 becomes 0x00, 0 becomes 0x80 and
            /// 32767 becomes 0xFF; the low byte is dropped, not rounded.
            /// </summary>
            internal static byte s16_to_pcm8(short pcm_val)
            {
                /* bias the s16 value from [-32768,32767] to [0, 65535], 
                   and then shift it down to [0, 255]
                */
                byte s = (byte) ((pcm_val >> 8) ^ 0x80); /* 0-255        */
                return s; /* Bias by 128  */
            }
            internal static short pcm8_to_s16(byte u_val)
            {
                unchecked
                {
                    // Reverses s16_to_pcm8: 0x00 gives -32768, 0x80 gives 0 and 0xFF gives 32512.
                    short v = (short)((u_val ^ 0x80) << 8);
                    return v;
                }
            }
            #endregion


            /// <summary>
            /// Expands samples input bytes into samples 16-bit values, so the output needs 2 *
            /// samples bytes; type 1 is unsigned 8-bit PCM and type 7 is u-law. Any other type runs
            /// the loop samples times without moving either pointer or writing.
            /// </summary>
            internal static unsafe void cvtBuffer(void* outputBuffer, void* inputBuffer, int samples, int type)
            {
                //It's easiest to work with this as a byte
                var outputSamples = (short*)outputBuffer;
                var inputSamples = (byte*)inputBuffer;
                while (samples-- != 0)
                {
                    //Only understand U8 + U-Law for input types
                    if (type == 1)
                    {
                        var s8v = *inputSamples;
                        *outputSamples = pcm8_to_s16(s8v);
                        outputSamples++;
                        inputSamples++;
                    }
                    else if (type == 7)
                    {
                        var ulawV = *inputSamples;
                        *outputSamples = ulaw_to_s16(ulawV);
                        outputSamples++;
                        inputSamples++;
                    }
                }
            }

            #region Delegate RW functions that take CircularBuffer <class> as input source
            /// <summary>
            /// Returns -1 when the handle's target is not a CircularStream or the stream is closed;
            /// otherwise it always returns buf_size after copying that many bytes into the native
            /// buffer through a temporary managed array.
            /// </summary>
            public static unsafe int read_packet( void* opaque, byte* buf, int buf_size)
            {
                CircularStream buffer = null;
                byte[] rawdata = null;
                IntPtr handle = new IntPtr(opaque);
                var ht = GCHandle.FromIntPtr(handle);
                buffer = ht.Target as CircularStream;
                if (buffer == null || buffer.IsClosed)
                    return -1;
                //We need at least buf_size bytes available. 
                int count = 0;
                // Waits until buf_size bytes are buffered or the stream closes, sleeping 10 ms
                // only while nothing is buffered and checking again at once when some but too few
                // bytes are there.
                do
                {
                    count = (int) buffer.Length;
                    if (count == 0)
                        System.Threading.Thread.Sleep(10);
                } while (count < buf_size && !buffer.IsClosed);
                if (buffer.IsClosed)
                    return -1;
                rawdata = new byte[buf_size];
                buffer.Read(rawdata, 0, rawdata.Length);
                IntPtr data = new IntPtr(buf);
                Marshal.Copy(rawdata, 0, data, rawdata.Length);
                return buf_size;
            }


            //Timeout Call BACK!!!
            internal static unsafe int timeout_cb(void * ctx)
            {
                TimeoutStruct timeoutObject = *((TimeoutStruct*)ctx);
                // A zero hasTimedOut disables the check; otherwise 1 is returned only once
                // TickCount passes the stored deadline, so deadline 5000 gives 0 at 5000 and 1 at
                // 5001.
                if (timeoutObject.hasTimedOut ==  0  )
                    return 0;
                if ( Environment.TickCount <= timeoutObject.timeout)
                    return 0; //Nope... we haven't timed out yet.
                return 1; //We have timed out
            }

            internal static unsafe void packet_queue_init(PacketQueue* q)
            {
                // Zeroes 16 bytes starting at q, so the queue must be at least that large.
                memset(q, 0, 16);
            }

            /// <summary>
            /// Copies the native buffer into a new managed array for each output stream; a stream
            /// that throws is traced and skipped, and buf_size is returned even when nothing was
            /// written.
            /// </summary>
            internal static unsafe int write_packet(void* opaque, byte* buf, int buf_size)
            {
                OutputWrapper buffer = null;
                
                byte[] rawdata = null;
                IntPtr handle = new IntPtr(opaque);
                var ht = GCHandle.FromIntPtr(handle);
                buffer = ht.Target as OutputWrapper;
                if (buffer != null && buffer.outputStreams != null)
                {
                    foreach (var destinationStream in buffer.outputStreams)
                    {
                        try
                        {
                            rawdata = new byte[buf_size];
                            IntPtr data = new IntPtr(buf);
                            Marshal.Copy(data, rawdata, 0, buf_size); //copy into rawdata at index 0 
                            destinationStream.Write(rawdata, 0, rawdata.Length); // Write entire buffer
                        }
                        catch (Exception ex)
                        {
                            Trace.WriteLine("Error writing to output stream. " + ex);
                        }
                    }
                }
                return buf_size;
            }

            // used when destination stream are a type of CircularStream
            internal static unsafe int writer_packet_cs(void* opaque, byte* buf, int buf_size)
            {
                OutputWrapper buffer = null;

                byte[] rawdata = null;
                IntPtr handle = new IntPtr(opaque);
                var ht = GCHandle.FromIntPtr(handle);
                buffer = ht.Target as OutputWrapper;
                if (buffer != null && buffer.outputStreams != null)
                {
                    foreach (var destinationStream in buffer.outputStreams)
                    {
                        try
                        {
                            rawdata = new byte[buf_size];
                            IntPtr data = new IntPtr(buf);
                            Marshal.Copy(data, rawdata, 0, buf_size); //copy into rawdata at index 0 
                            destinationStream.Write(rawdata, 0, rawdata.Length); // Write entire buffer
                            // Differs from write_packet only by this Flush after each write.
                            destinationStream.Flush();
                        }
                        catch (Exception ex)
                        {
                            Trace.WriteLine("Error writing to output stream. " + ex);
                        }
                    }
                }
                return buf_size;
            }
            #endregion
        }
    #endregion

}
