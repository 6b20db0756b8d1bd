/*
 * Accepts RTMP clients on a TCP listener from one background thread and hands each accepted socket
 * to a new RTMPServerConnection on the thread pool. Start opens the listener and begins the loop.
 * Stop clears the running flag and stops the listener, which makes the blocked accept throw so the
 * loop can end.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using MidaDex.Proxy;

namespace MidaDex.MediaServer.Rtmp
{
    /// <summary>
    /// Listens for RTMP clients; each accepted client is served by an RTMPServerConnection started
    /// off the accept thread.
    /// </summary>
    public class RTMPMediaServer : IMediaServer
    {
        private TcpListener listener;
        private Thread acceptThread;
        /// <summary>
        /// It is volatile so the accept thread sees the change when Stop clears it from another
        /// thread.
        /// </summary>
        private volatile bool running;

        public void Start(IPAddress localAddress, int port)
        {
            listener = new TcpListener(localAddress, port);
            listener.Start();
            running = true;
            acceptThread = new Thread(AcceptThread);
            acceptThread.Name = "RTMP Media Server: Accept thread";
            // As a background thread, it does not keep the process alive on its own.
            acceptThread.IsBackground = true;
            acceptThread.Start();
        }

        public void Stop()
        {
            running = false;
            if (listener != null)
            {
                listener.Stop();
                listener = null;
            }
        }

        private void AcceptThread()
        {
            while (running)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception ex)
                {
                    // Once Stop has cleared the flag, the failure from the stopped listener is
                    // expected and not logged, and the loop test then ends the thread.
                    if (running)
                    {
                        DeviceProxy.Log("RTMP Media Server: accept failed. " + ex.Message);
                    }
                    continue;
                }
                RTMPServerConnection connection = new RTMPServerConnection();
                // Each connection runs on a pool thread, so a slow client does not hold up the
                // next accept.
                ThreadPool.QueueUserWorkItem(state => connection.Start(client));
            }
        }
    }
}
