/*
 * A bounded FIFO of RTMP dispatch items shared by producer and consumer threads and guarded by one
 * monitor. When the queue is full, Enqueue either waits for a Dequeue or, with blocking on enqueue
 * off, purges every audio and video message that is not an AVC or AAC sequence header and then
 * appends. Dequeue can wait on an empty queue. Dispose wakes all waiters so both calls return
 * without touching the queue. Each successful Enqueue and Dequeue pulses the monitor so waiters on
 * the other side recheck their condition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MidaDex.MediaServer.Rtmp;

namespace MidaDex.Proxy
{
    public class BlockingDispatchQueue : IDisposable
    {
        private readonly Queue<RTMPMessageDispatchItem> queue;
        private object syncLock;
        private readonly int maxSize;
        private bool disposing;
        private bool blockOnEnqueue;
        private bool blockOnDequeue;

        private readonly Object _QUEUE_LOCK = new Object();

        /// <summary>
        /// maxSize is both the initial capacity and the hard limit checked by Enqueue.
        /// </summary>
        public BlockingDispatchQueue(int maxSize, bool blockOnEnqueue, bool blockOnDequeue)
        {
            queue = new Queue<RTMPMessageDispatchItem>(maxSize);
            this.maxSize = maxSize;
            syncLock = new object();
            this.blockOnEnqueue = blockOnEnqueue;
            this.blockOnDequeue = blockOnDequeue;
        }

        public void Enqueue(RTMPMessageDispatchItem item)
        {
            if (disposing)
                return;

            lock (syncLock)
            {
                // The loop rechecks after every wake-up, since PulseAll also wakes other enqueuers
                // that may refill the queue first.
                while (!disposing && queue.Count == maxSize)
                {
                   
                    // Waits until a Dequeue or Dispose pulses the monitor.
                    if (blockOnEnqueue)
                        System.Threading.Monitor.Wait(syncLock);
                    else
                    {
                        // Purges in place, keeping order: sequence headers and non-media messages
                        // survive, and all other audio and video are dropped. Example: maxSize 3
                        // holding [AVC header, AVC NALU, AAC raw] leaves [AVC header], count 1,
                        // and the new item is appended.
                        List<RTMPMessageDispatchItem> checkqueue = queue.ToList();
                        queue.Clear();

                        foreach (RTMPMessageDispatchItem dispatchItem in checkqueue)
                        {
                            RTMPMessage rtmpMessage = dispatchItem.Message;

                            RTMPMessageVideo ourVideo = rtmpMessage as RTMPMessageVideo;
                            RTMPMessageAudio ourAudio = rtmpMessage as RTMPMessageAudio;

                            if (ourVideo != null)
                            {   // is it a video packet?
                                FLVTagVideoData tag = ourVideo.Tag.TagContent as FLVTagVideoData;
                                if (tag != null && tag.Packet.PacketType == AVCPacketType.AVCSequenceHeader)
                                {
                                    queue.Enqueue(dispatchItem);
                                }
                            }
                            else if (ourAudio != null)
                            {   // is it an audio packet?
                                FLVTagAudioData tag = ourAudio.Tag.TagContent as FLVTagAudioData;
                                if (tag != null && tag.AACPacketType == AACPacketType.AACSequenceHeader)
                                {
                                    queue.Enqueue(dispatchItem);
                                }
                            }
                            else
                            {
                                queue.Enqueue(dispatchItem);
                            }
                        }

                        // If nothing could be dropped, the new item is dropped instead.
                        if (queue.Count == maxSize)
                            return;
                    }
                }

                // Dispose may have run while this thread waited, so the item is discarded rather
                // than enqueued.
                if (disposing)
                    return;

                queue.Enqueue(item);

                System.Threading.Monitor.PulseAll(syncLock);
            }
        }

        /// <summary>
        /// Returns false with a null item once disposing is set; otherwise returns true with the
        /// oldest item.
        /// </summary>
        public bool Dequeue(out RTMPMessageDispatchItem item)
        {
            if (disposing)
            {
                item = null;
                return false;
            }

            lock (syncLock)
            {
                // With blockOnDequeue false, callers must not dequeue from an empty queue, because
                // Queue.Dequeue throws InvalidOperationException then.
                while (!disposing && queue.Count == 0 && blockOnDequeue)
                {
                    System.Threading.Monitor.Wait(syncLock);
                }

                if (disposing)
                {
                    item = null;
                    return false;
                }

                RTMPMessageDispatchItem dequeued = queue.Dequeue();
                // Wakes enqueuers blocked on a full queue now that a slot is free.
                System.Threading.Monitor.PulseAll(syncLock);
                item = dequeued;
            }

            return true;
        }

        /// <summary>
        /// Sets disposing under the lock and wakes every waiter. From then on, Enqueue drops items
        /// and Dequeue returns false.
        /// </summary>
        public void Dispose()
        {
            lock (syncLock)
            {
                disposing = true;
                System.Threading.Monitor.PulseAll(syncLock);
            }
        }
    }
}
