/*
 * Connects over TCP to a service that sends lines of text, checks its first line as a greeting,
 * and then reads every later line on a background thread, raising Received for each one. Connect
 * first closes any earlier connection. It accepts the greeting only if it starts with "220" and
 * contains "TcpTraceListener", ignoring case, and takes the listener name from the text between
 * them. The reading thread and Close share _stream. The thread stops once _stream is no longer the
 * stream it started with, so Close or a new Connect ends it. Received handlers run on that
 * background thread.
 */
using System;
using System.Net.Sockets;
using System.IO;

namespace MidaDex.Services
{
    public class TcpTraceClient : IDisposable
    {
        private TcpClient _client;
        private NetworkStream _stream;
        private StreamReader _reader;
        public event EventHandler<TraceReceivedEventArgs> Received;
        private string _listenerName;
        private bool _disposed;

        [System.Diagnostics.DebuggerStepThrough]
        public TcpTraceClient()
        {
            _listenerName = "";
        }

        /// <summary>
        /// True from the moment Connect opens the stream until Close runs, including the Close done
        /// when the reading loop sees the connection end.
        /// </summary>
        public bool Connected
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _stream != null; }
        }

        public string ListenerName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _listenerName; }
        }

        public string Connect(string host, int port)
        {
            this.Close();
            _client = new TcpClient();
            _client.Connect(host, port);
            _stream = _client.GetStream();
            // Receive creates _reader here, and the reading thread reuses it, so text the
            // StreamReader buffered past the greeting is not lost.
            string welcome = this.Receive();
            if (welcome == null) welcome = "";
            const string key = "TcpTraceListener";
            int i = welcome.IndexOf(key, StringComparison.OrdinalIgnoreCase);
            if (i != -1 && welcome.StartsWith("220", StringComparison.OrdinalIgnoreCase))
            {
                // For "220 Alpha TcpTraceListener", i is 10, and Substring(4, 5) gives "Alpha",
                // dropping the separator before the key. When i is 4 or less, the name stays
                // empty.
                if (i > (3 + 1))
                {
                    _listenerName = welcome.Substring(4, i - 4 - 1);
                }
                System.Threading.Thread th = new System.Threading.Thread(new System.Threading.ThreadStart(this.ReceiveProc));
                th.IsBackground = true;
                th.Start();
                return welcome;
            }
            else
            {
                // The socket is closed before throwing, so Connected is false after a rejected
                // greeting.
                this.Close();
                throw new InvalidOperationException("Remote host is not a TcpTraceListener service. Response was '" + welcome + "'");
            }
        }

        public void Close()
        {
            _listenerName = "";
            _reader = null;
            if (_stream != null)
            {
                _stream.Close();
                _stream = null;
            }
            if (_client != null)
            {
                _client.Close();
                _client = null;
            }
        }

        private void ReceiveProc()
        {
            // Keeping the starting stream lets the loop notice when Close or a new Connect
            // replaces _stream.
            NetworkStream own = _stream;
            while (own != null && _stream == own)
            {
                string msg = this.Receive();
                if (msg != null)
                {
                    if (Received != null) Received(this, new TraceReceivedEventArgs(msg));
                }
                else
                {
                    // A null means the stream ended or a read failed. Closing only when _stream is
                    // still this thread's stream keeps a newer connection open.
                    if (_stream == own) this.Close();
                }
            }
        }
        
        private string Receive()
        {
            // Copies _stream to a local, so a concurrent Close that sets the field to null cannot
            // change the stream during this call.
            NetworkStream stream = _stream;
            if (stream != null)
            {
                try
                {
                    System.IO.StreamReader reader = _reader;
                    if (reader == null)
                    {
                        reader = new StreamReader(stream);
                        _reader = reader;
                    }
                    return reader.ReadLine();
                }
                catch
                {
                    // Any read exception becomes null, which callers treat as the connection
                    // ending.
                    return null;
                }
            }
            else return null;
        }

        #region IDisposable Members

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the first call closes the connection; later calls do nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    this.Close();
                }
                _disposed = true;
            }
        }

        #endregion
    }

    [System.Diagnostics.DebuggerStepThrough]
    public class TraceReceivedEventArgs : EventArgs
    {
        /// <summary>
        /// Holds one received line, without its line terminator.
        /// </summary>
        private string _message;

        public TraceReceivedEventArgs(string message)
        {
            _message = message;
        }

        public string Message
        {
            get { return _message; }
        }
    }
}
