/*
 * Sends trace text to every connected TCP client. The constructor starts listening on all
 * interfaces and launches a background thread that accepts connections. Each accepted socket gets
 * a greeting line and joins a shared list, and Write sends each message to every socket on that
 * list. Every access to the list holds a lock on the list itself. Close stops the listener, which
 * ends the accept loop, and then closes and drops every client.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace MidaDex.Services
{
    /// <summary>
    /// Serves trace output to TCP clients (the other end of TcpTraceClient). Each client is greeted
    /// with "220 &lt;Name&gt; TcpTraceListener" and then gets every traced message, a line each.
    /// </summary>
    public class TcpTraceListener : TraceListener
    {
        private TcpListener _listener;
        private readonly List<Socket> _clients = new List<Socket>();

        public TcpTraceListener(int port)
        {
            _listener = new TcpListener(IPAddress.Any, port);
            _listener.Start();
            Thread th = new Thread(AcceptProc) { IsBackground = true, Name = "TcpTraceListener" };
            th.Start();
        }

        private void AcceptProc()
        {
            try
            {
                // Close sets this field to null and stops the listener. The blocked AcceptSocket
                // then throws, and the catch below ends the thread.
                while (_listener != null)
                {
                    Socket client = _listener.AcceptSocket();
                    lock (_clients)
                    {
                        client.Send(Encoding.ASCII.GetBytes("220 " + Name + " TcpTraceListener\r\n"));
                        _clients.Add(client);
                    }
                }
            }
            catch (Exception)
            {
                // The listener was closed.
            }
        }

        public override void Write(string message)
        {
            byte[] data = Encoding.UTF8.GetBytes(message);
            lock (_clients)
            {
                // Loops over a copy so that a failed client can be removed from the list mid-loop.
                // A send error closes and drops only that client, and the others still get the
                // message.
                foreach (Socket client in _clients.ToArray())
                {
                    try
                    {
                        client.Send(data);
                    }
                    catch (Exception)
                    {
                        client.Close();
                        _clients.Remove(client);
                    }
                }
            }
        }

        public override void WriteLine(string message)
        {
            Write(message + "\r\n");
        }

        public override void Close()
        {
            TcpListener listener = _listener;
            _listener = null;
            if (listener != null) listener.Stop();
            lock (_clients)
            {
                foreach (Socket client in _clients) client.Close();
                _clients.Clear();
            }
            base.Close();
        }
    }
}
