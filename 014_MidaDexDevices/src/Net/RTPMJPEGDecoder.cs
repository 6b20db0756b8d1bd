using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Diagnostics;
using System.Threading;
using System.IO;

namespace MidaDex.Devices.Net
{
    /// <summary>
    /// Used to turn RTP/JPEG packets into a full JPEG image
    /// </summary>
    public class RTPMJPEGDecoder : IDisposable
    {
        public delegate void FrameAssembledHandler(byte[] frame);
        public event FrameAssembledHandler FrameAssembled;

        public delegate void FrameDroppedHandler();
        public event FrameDroppedHandler FrameDropped;

        public delegate void PacketReceivedHandler();
        public event PacketReceivedHandler PacketReceived;

        private readonly int _defaultBufferSize = 1024;
        private int _timeOut;
        private List<RTPJPEGImageBuffer> _buffers;
        public int TimeOut { get { return _timeOut; } }
        public int FramesPerSecond { get { return _fps; } }
        public Object TraceLocker = new Object();
        private int _fps;
        private bool _running = true;

        /// <summary>
        /// Initialize the decoder with a desired buffer expiration time
        /// </summary>
        /// <param name="timeOut">Length of buffer expiration in milliseconds</param>
        public RTPMJPEGDecoder(int timeOut)
        {
            _timeOut = timeOut;
            _buffers = new List<RTPJPEGImageBuffer>();

            FrameAssembled += new FrameAssembledHandler(RTPMJPEGDecoder_FrameAssembled);
            FrameDropped += new FrameDroppedHandler(RTPMJPEGDecoder_FrameDropped);

            new Thread((ThreadStart)delegate { this.CheckForExpiredBuffersThread(50); }).Start();
        }

        /// <summary>
        /// Takes a raw packet and decodes it into an RtpPacket object.  The object is then handed to the MJPEG decoder.
        /// </summary>
        /// <param name="packet">Raw packet to decode</param>
        public void newPacket(byte[] packet)
        {
#if DEBUG
            System.Diagnostics.Debug.Write("."); // show some progress without filling debug window
#endif

            newPacket(new RtpPacket(packet));
        }

        /// <summary>
        /// Creates a new image buffer with the RTP packet as the first element
        /// </summary>
        /// <param name="packet"></param>
        private void NewBuffer(RtpPacket packet)
        {
            RTPJPEGImageBuffer buff = new RTPJPEGImageBuffer(_defaultBufferSize);
            buff.Add(packet);
            _buffers.Add(buff);
            TraceWriteLine("Buffer created for packet.");
        }

        /// <summary>
        /// Accept an RTP packet for decoding
        /// </summary>
        /// <param name="packet">Packet to decode</param>
        /// 
        [Obsolete]
        public void newPacketOld(RtpPacket packet)
        {
            TraceWriteLine("New packet received.");

            File.AppendAllText("C:\\CYVITIXOutput.txt",
                               packet.TimeStamp.ToString() + " " +
                               packet.SequenceNumber.ToString() + " " +
                               packet.SSRCSource.ToString() + " " +
                               packet.HasSpecialRelevance.ToString() + "\n");

            lock (this)
            {
                CheckForExpiredBuffers();

                // if this is the first packet create a new buffer
                if (_buffers.Count == 0)
                {
                    NewBuffer(packet);
                    return;
                }

                // if this is not the first packet, look for a buffer with the same timestamp may be multiple buffers with same time stamp
                for (int i = _buffers.Count-1; i >= 0; i--)
                {
                    // if the timestamp is the same as an existing buffer, add it to that buffer
                    if (_buffers[i].TimeStamp == packet.TimeStamp)
                    {
                        _buffers[i].Add(packet);

                        TraceWriteLine("Packet added to buffer " + i);

                        // if this is the last packet then assemble the frame
                        if (_buffers[i].LastPacketReceived)
                        {
                            if (_buffers[i].IsMonotonic == true)
                            {                                
                                // remove the buffer from the buffer list and pass it the the consolidate JPEGs method
                                RTPJPEGImageBuffer imageBuffer = _buffers[i];
                                _buffers.RemoveAt(i);

                                new Thread((ThreadStart)delegate { ConsolidatePayloads(imageBuffer); }).Start();                                

                                TraceWriteLine("Final packet for buffer " + i + " received. " +
                                    "Consolidation has begun.");
                            }
                        }
                        return;
                    }
                }

                // else, create a new buffer and populate it
                NewBuffer(packet);
            }
        }

        /// <summary>
        /// Accept an RTP packet for decoding
        /// </summary>
        /// <param name="packet">Packet to decode</param>
        public void newPacket(RtpPacket packet)
        {
            // Fire the delegate "PacketReceived"
            if (PacketReceived != null)
                PacketReceived();

            lock (this)
            {
                CheckForExpiredBuffers();

                // if this is the first packet create a new buffer
                if (_buffers.Count == 0)
                {
                    NewBuffer(packet);
                    return;
                }

                // if this is not the first packet, look for a buffer with the same timestamp
                if (_buffers[0].TimeStamp != packet.TimeStamp) return;
                    _buffers[0].Add(packet);

                    TraceWriteLine("Packet added to buffer " + 0);

                // if this is the last packet then assemble the frame
                if (_buffers[0].LastPacketReceived)
                {
                    if (_buffers[0].IsMonotonic == true)
                    {
                        // remove the buffer from the buffer list and pass it the the consolidate JPEGs method
                        RTPJPEGImageBuffer imageBuffer = _buffers[0];
                        _buffers.RemoveAt(0);


                        new Thread((ThreadStart)delegate { ConsolidatePayloads(imageBuffer); }).Start();

                        TraceWriteLine("Final packet for buffer " + 0 + " received. " +
                            "Consolidation has begun.");
                    }
                }
            }
        }

        /// <summary>
        /// Build a complete JEPG image from an image buffer and raise FrameAssembled with it
        /// </summary>
        /// <param name="buffer">Buffer to use to build the image</param>
        private void ConsolidatePayloads(RTPJPEGImageBuffer buffer)
        {

            byte[] payload = new byte[0];

            for (int i = 0; i <= buffer.LastElementIndex; i++)
            {
                if (buffer.Get(i) == null)
                    continue;

                byte[] packet = buffer.Get(i).Payload;
                byte[] tempArray = payload;

                payload = new byte[payload.Length + packet.Length];

                for (int j = 0, k = 0; j < payload.Length; j++)
                {
                    if (j < tempArray.Length)
                        payload[j] = tempArray[j];
                    else
                        payload[j] = packet[k++];
                }
            }
            if(FrameAssembled != null)
                FrameAssembled(payload);
        }

        /// <summary>
        /// Check all of the buffers to see if they have timed out, then remove them
        /// and trim them as necessary
        /// </summary>
        private void CheckForExpiredBuffers()
        {
            lock (this)
            {
                if (_buffers.Count == 0)
                    return;

                for (int i = 0; i < _buffers.Count; i++)
                {
                    if ((DateTime.Now - _buffers[i].Created).TotalMilliseconds > _timeOut)
                    {
                        _buffers.RemoveAt(i);
                        _buffers.TrimExcess();
                        if (FrameDropped != null)
                            FrameDropped();
                    }
                }
            }
        }

        private void CheckForExpiredBuffersThread(int interval)
        {
            while (_running == true)
            {
                Thread.Sleep(interval);
                CheckForExpiredBuffers();
            }
        }

        public void Dispose()
        {
                _running = false;
        }

        private void RTPMJPEGDecoder_FrameDropped()
        {
            TraceWriteLine("Frame dropped.");
        }

        private void RTPMJPEGDecoder_FrameAssembled(byte[] frame)
        {
            TraceWriteLine("Frame assembled.");
        }

        private void TraceWriteLine(string message)
        {
        }
    }
}
