namespace MidaDex.MediaServer.Rtmp
{
    using System;
    using System.Threading;
    using MidaDex.Proxy;

    public class RTMPMessageDispatcher
    {
        /// <summary>
        /// The message writer
        /// </summary>
        private RTMPMessageWriter writer;
        /// <summary>
        /// The processing thread
        /// </summary>
        private Thread dispatchThread;
        /// <summary>
        /// Running flag
        /// </summary>
        private volatile bool running = false;

        /// <summary>
        /// The constructor
        /// </summary>
        public RTMPMessageDispatcher(RTMPMessageWriter writer)
        {
            this.writer = writer;
        }

        /// <summary>
        /// Start message processing
        /// </summary>
        public void Start()
        {
            // Any running thread is stopped first, so Start can be called again without leaving
            // two threads running.
            Stop();
            running = true;
            // The stack is capped at MAX_THREAD_HEAP_SIZE bytes; the thread is a background
            // thread, so it does not keep the process alive.
            dispatchThread = new Thread(DispatchThread, DeviceProxy.MAX_THREAD_HEAP_SIZE);
            dispatchThread.Name = "Message dispatch thread";
            dispatchThread.IsBackground = true;
            dispatchThread.Start();
        }

        /// <summary>
        /// Stop the dispatcher
        /// </summary>
        public void Stop()
        {
            running = false;
            if (dispatchThread != null)
            {
                // Waits up to three seconds and then drops the reference even if the thread has
                // not ended.
                dispatchThread.Join(TimeSpan.FromSeconds(3));
                dispatchThread = null;
            }
        }

        /// <summary>
        /// The dispatch thread
        /// </summary>
        private void DispatchThread()
        {
            // The loop does nothing but poll the running flag. The field is volatile, so the
            // thread sees Stop clear it.
            do
            {
            }
            while (running);
        }
    }
}
