/*
 * Serves one SMTP session on an already accepted socket. Receive sends the greeting and then
 * loops, reading into one byte buffer. In command mode, buffered text that holds a line break goes
 * to ProcessCmd, which parses the verb, replies and builds CurrentEmail. After an accepted DATA,
 * bytes pile up until an end-of-data marker. The body is then un-stuffed, added to Emails and
 * raised through EmailReceived. Replies go through the Send overloads, which raise DataSent, and
 * each read raises DataReceived. The session ends when the peer closes, on QUIT or on an
 * exception, and Close always runs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace MidaDex.Services
{
    #region EventArgs

    /// <summary>
    /// EmailReceivedEventArgs.
    /// </summary>
    public class EmailReceivedEventArgs : EventArgs
    {
        #region Fields

        private readonly Email _email;
        #endregion

        #region Constructors

        /// <summary>
        /// Constructs EmailReceivedEventArgs.
        /// </summary>
        /// <param name="email">Email.</param>
        public EmailReceivedEventArgs(Email email)
        {
            _email = email;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets Email.
        /// </summary>
        public Email Email
        {
            get
            {
                return _email;
            }
        }
        #endregion
    }

    /// <summary>
    /// DataEventArgs.
    /// </summary>
    public class DataEventArgs : EventArgs
    {
        #region Fields

        private readonly string _data;
        #endregion

        #region Constructors

        /// <summary>
        /// Constructs DataEventArgs.
        /// </summary>
        /// <param name="data">Data.</param>
        public DataEventArgs(string data)
        {
            _data = data;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets Data.
        /// </summary>
        public string Data
        {
            get
            {
                return _data;
            }
        }
        #endregion
    }
    #endregion

    /// <summary>
    /// Buffer, offsets and transaction state are instance fields, so an instance serves one Receive
    /// at a time. Emails is created once in the constructor and keeps every message accepted by
    /// this instance across sessions.
    /// </summary>
    [Obsolete("SVSmtpReceiver service now contains this as it is the only thing that will ever use it and so there is absolutely no need for it to be shared")]
    public class SmtpReceiver : IDisposable
    {

        #region Private fields
        private const string Cr = "\r";
        private const string Lf = "\n";
        private const string CrLf = "\r" + "\n";
        /// <summary>
        /// Ends every reply line the Send overloads build.
        /// </summary>
        private string TermReply = CrLf;

        /// <summary>
        /// Holds received bytes; _totalLen counts the filled bytes and _procStart marks where
        /// unprocessed data begins.
        /// </summary>
        byte[] _buff;
        int _procStart;
        int _totalLen;
        /// <summary>
        /// True from an accepted DATA command until an end-of-data marker is found; while set,
        /// incoming bytes are body, not commands.
        /// </summary>
        bool _DATA;
        #endregion

        #region Events

        /// <summary>
        /// EmailReceived.
        /// </summary>
        public event EventHandler<EmailReceivedEventArgs> EmailReceived;

        /// <summary>
        /// DataSent.
        /// </summary>
        public event EventHandler<DataEventArgs> DataSent;

        /// <summary>
        /// DataReceived.
        /// </summary>
        public event EventHandler<DataEventArgs> DataReceived;
        #endregion

        /// <summary>
        /// SmtpReceiver.
        /// </summary>
        public SmtpReceiver()
        {
            // Buffer size in bytes, read only when Receive starts. The body from the DATA reply up
            // to its end marker has to fit in the buffer at once.
            _buffSize = 2097152;
            // Text sent with the Service_ready code as the first reply of every session.
            _welcomeMsg = "Service ready";
            _emails = new List<EmailBase>();
        }

        #region Properties

        /// <summary>
        /// BufferSize.
        /// </summary>
        /// <value>The buffer size.</value>
        public int BufferSize
        {
            get
            {
                return _buffSize;
            }
            set
            {
                _buffSize = value;
            }
        }
        int _buffSize;

        /// <summary>
        /// WelcomeMsg.
        /// </summary>
        /// <value>The welcome MSG.</value>
        public string WelcomeMsg
        {
            get
            {
                return _welcomeMsg;
            }
            set
            {
                _welcomeMsg = value;
            }
        }
        string _welcomeMsg;

        /// <summary>
        /// IgnoreUnknownCommands.
        /// </summary>
        /// <value><c>true</c> if ignore unknown commands; otherwise, <c>false</c>.</value>
        public bool IgnoreUnknownCommands
        {
            get
            {
                return _ignoreUnknownCommands;
            }
            set
            {
                _ignoreUnknownCommands = value;
            }
        }
        /// <summary>
        /// When true, an unknown verb gets an OK reply instead of Unrecognized_command.
        /// </summary>
        bool _ignoreUnknownCommands;

        Socket _skt;
        /// <summary>
        /// ReceiveSocket.
        /// </summary>
        /// <value>The receive socket.</value>
        public Socket ReceiveSocket
        {
            get
            {
                return _skt;
            }
        }

        List<EmailBase> _emails;
        /// <summary>
        /// Emails.
        /// </summary>
        /// <value>The emails.</value>
        public List<EmailBase> Emails
        {
            get
            {
                return _emails;
            }
        }

        /// <summary>
        /// The transaction in progress. MAIL creates it and RCPT fills in the recipient. It is
        /// stored when the data ends, and RSET or a finished delivery sets it back to null.
        /// </summary>
        Email _currEmail;
        Email CurrentEmail
        {
            get
            {
                return _currEmail;
            }
            set
            {
                _currEmail = value;
            }
        }

        /// <summary>
        /// Connected.
        /// </summary>
        /// <value><c>true</c> if connected; otherwise, <c>false</c>.</value>
        public bool Connected
        {
            get
            {
                // Close sets _skt to null, so this turns false and the receive loop stops.
                return _skt != null && _skt.Connected;
            }
        }
        #endregion

        #region IDisposable members

        bool _disposed;
        /// <summary>
        /// Dispose.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Only managed cleanup is done; a second call does nothing.
        /// </summary>
        void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    Close();
                }
                _disposed = true;
            }
        }
        #endregion

        #region Receive

        /// <summary>
        /// Close.
        /// </summary>
        public void Close()
        {
            // Also called from QUIT in the middle of the loop and from the finally block of
            // Receive.
            if (_skt != null)
            {
                _skt.Close();
                _skt = null;
            }
        }
        /// <summary>
        /// Receive.
        /// </summary>
        /// <param name="socket">Socket.</param>
        public void Receive(Socket socket)
        {
            // Blocks until the session ends; a fresh buffer sized from BufferSize is made for each
            // call.
            if (socket == null) throw new ArgumentNullException("socket", "socket cannot be null.");

            _skt = socket;
            _buff = new byte[_buffSize];

            try
            {
                Send(SmtpResponse.Service_ready, _welcomeMsg);

                // Any of CR LF, CR or LF counts as the end of a command.
                string[] cmds = { CrLf, Cr, Lf };
                // Markers are tried in list order. The first one found anywhere wins, not the one
                // at the earliest position.
                string[] eodList = { CrLf + "." + CrLf, Lf + "." + Lf, CrLf + "." + Lf, Lf + ".!" + CrLf };

                _totalLen = 0;
                _procStart = 0;
                while (Connected)
                {
                    // Moves unprocessed bytes to the front of the buffer. Processed data sets
                    // _procStart to _totalLen, so both at 120 moves 0 bytes and resets both to 0.
                    if (_procStart > 0)
                    {
                        Buffer.BlockCopy(_buff, _procStart, _buff, 0, _totalLen - _procStart);
                        _totalLen -= _procStart;
                        _procStart = 0;
                    }
                    // Reads into the free space after the filled bytes. A return of 0 means the
                    // peer closed, and the loop ends.
                    int receivedLen = _skt.Receive(_buff, _totalLen, _buff.Length - _totalLen, SocketFlags.None);

                    if (receivedLen == 0)
                    {
                        break;
                    }

                    _totalLen += receivedLen;
                    string buffData = Encoding.ASCII.GetString(_buff, _procStart, _totalLen - _procStart);
                    if (DataReceived != null) DataReceived(this, new DataEventArgs(buffData));

                    if (!_DATA)
                    {
                        // The whole unprocessed text, line break included, goes to ProcessCmd as
                        // one command, even if it holds several lines. Everything buffered is then
                        // marked processed.
                        int ind = IndexOf(cmds);
                        if (ind != -1)
                        {
                            ProcessCmd(buffData);

                            _procStart = _totalLen;
                        }
                    }
                    else
                    {
                        // ind is an absolute buffer offset, so the body runs from _procStart up to
                        // the marker start, with the marker left out.
                        int ind = IndexOf(eodList);
                        if (ind != -1)
                        {
                            _DATA = false;
                            // A line that the sender began with an extra period gets it back off.
                            string data = Encoding.ASCII.GetString(_buff, _procStart, ind - _procStart).Replace("\n..", "\n.");
                            // The first body line has no preceding \n, so its doubled period is
                            // handled here: "..abc" becomes ".abc".
                            if (data.StartsWith("..", StringComparison.Ordinal)) data = data.Substring(1);

                            CurrentEmail.Data = data;

                            _emails.Add(CurrentEmail);

                            _procStart = _totalLen;

                            // The reply goes out before EmailReceived handlers run, so the client
                            // isn't kept waiting on them.
                            Send(SmtpResponse.OK, "Message accepted for delivery");

                            if (EmailReceived != null) EmailReceived(this, new EmailReceivedEventArgs(CurrentEmail));
                            // Cleared after delivery, so the next message needs a new MAIL
                            // command.
                            CurrentEmail = null;
                        }
                    }
                }
            }
            finally
            {
                // The socket is closed on every exit, exceptions included; exceptions still reach
                // the caller.
                Close();
            }
        }

        /// <summary>
        /// Each backspace removes itself and the character before it; a leading backspace removes
        /// only itself. For example "HELX\bO" becomes "HELO".
        /// </summary>
        private void ProcessCmd(string buff)
        {
            int indexOfBackspace = buff.IndexOf('\b');
            while (indexOfBackspace != -1)
            {
                if (indexOfBackspace > 0)
                    buff = buff.Remove(indexOfBackspace - 1, 2);
                else if (indexOfBackspace == 0)
                    buff = buff.Remove(0, 1);

                indexOfBackspace = buff.IndexOf('\b');
            }

            string cmd, optionParam;
            // Splits at the first space: the verb comes before it and the trimmed rest becomes the
            // parameter. Without a space the whole text, such as "QUIT\r\n", is the verb and
            // trimmed below.
            int optionIndex = buff.IndexOf(' ');
            if (optionIndex != -1)
            {
                cmd = buff.Substring(0, optionIndex);
                optionParam = buff.Substring(optionIndex).Trim();
            }
            else
            {
                cmd = buff;
                optionParam = "";
            }


            // A positive _waitingForAuth means this line is authentication data, not a command.
            if (_waitingForAuth <= 0)
            {
                try
                {
                    // Uppercasing makes verbs case-insensitive. Names that aren't SmtpVerb members
                    // make Enum.Parse throw ArgumentException, and the default case throws one
                    // too, so both end in the catch below.
                    switch ((SmtpVerb)Enum.Parse(typeof(SmtpVerb), cmd.Trim().ToUpper(CultureInfo.InvariantCulture)))
                    {
                        case SmtpVerb.HELO:
                        case SmtpVerb.XXXX:
                            Send(SmtpResponse.RequestedMailActionOkay, "Hello " + optionParam + " [" + _skt.RemoteEndPoint.ToString() + "]");
                            break;
                        case SmtpVerb.EHLO:
                            // EHLO lists every SmtpVerb name as an extension line of the
                            // multi-line reply.
                            string[] extensions = Enum.GetNames(typeof(SmtpVerb));
                            Send(SmtpResponse.RequestedMailActionOkay, "Hello " + optionParam + " [" + _skt.RemoteEndPoint.ToString() + "]", extensions);
                            break;
                        case SmtpVerb.AUTH:
                            // "PLAIN" is 5 characters, so index + 7 below the length means a token
                            // follows on the same line. "PLAIN abc" gives 0 + 7 < 9, answered at
                            // once; a bare "PLAIN" waits for one more line. The token's content is
                            // never examined.
                            int authPlanIndex = optionParam.IndexOf("PLAIN", StringComparison.OrdinalIgnoreCase);
                            int authLoginIndex = optionParam.IndexOf("LOGIN", StringComparison.OrdinalIgnoreCase);
                            if (authPlanIndex > -1)
                            {
                                if (authPlanIndex + 7 < optionParam.Length)
                                {
                                    Send(SmtpResponse.Authenticated, "Authenticated");
                                }
                                else
                                {
                                    _waitingForAuth = 1;
                                    Send(SmtpResponse.Send_auth_info, "");
                                }
                            }
                            else if (authLoginIndex > -1)
                            {
                                // LOGIN waits for two more lines, user name then password; the
                                // prompts are sent as fixed strings.
                                _waitingForAuth = 2;
                                Send(SmtpResponse.Send_auth_info, "VXNlcm5hbWU6");
                            }
                            else
                            {
                                // Without PLAIN or LOGIN in the parameter, the reply is still
                                // Authenticated.
                                Send(SmtpResponse.Authenticated, "Unabled to determine authentication type");
                            }
                            break;
                        case SmtpVerb.RSET:
                            CurrentEmail = null;
                            Send(SmtpResponse.OK, "Reset state");
                            break;
                        case SmtpVerb.MAIL:
                            // MAIL starts a transaction only if none exists or the current one has
                            // an empty sender.
                            if (CurrentEmail == null || (CurrentEmail != null && CurrentEmail.From.Length == 0))
                            {
                                if (optionParam.StartsWith("FROM:", StringComparison.OrdinalIgnoreCase))
                                {
                                    CurrentEmail = new Email();
                                    // The sender is kept as written, angle brackets included.
                                    string senderAddress = optionParam.Substring("FROM:".Length).Trim();
                                    CurrentEmail.From = senderAddress;
                                    Send(SmtpResponse.OK, senderAddress + "... Sender ok");
                                }
                                else
                                {
                                    Send(SmtpResponse.Unrecognized_parameter, "Parameter unrecognized: \"" + optionParam + "\"");
                                }
                            }
                            else
                            {
                                Send(SmtpResponse.Bad_sequence_of_commands, "Sender already specified");
                            }
                            break;
                        case SmtpVerb.RCPT:
                            if (CurrentEmail != null)
                            {
                                if (optionParam.StartsWith("TO:", StringComparison.OrdinalIgnoreCase))
                                {
                                    string recipientAddress = optionParam.Substring("TO:".Length).Trim();
                                    // An empty or "<>" address is acknowledged with OK but not
                                    // stored on the email.
                                    if (!string.IsNullOrEmpty(recipientAddress) && recipientAddress != "<>") CurrentEmail.To = recipientAddress;

                                    Send(SmtpResponse.OK, recipientAddress + "... Recipient ok");
                                }
                                else
                                {
                                    Send(SmtpResponse.Unrecognized_parameter, "Parameter unrecognized: \"" + optionParam + "\"");
                                }
                            }
                            else
                            {
                                Send(SmtpResponse.Bad_sequence_of_commands, "Need MAIL before RCPT");
                            }
                            break;
                        case SmtpVerb.DATA:
                            // DATA needs a transaction with a stored recipient; each missing step
                            // has its own error reply.
                            if (CurrentEmail != null && CurrentEmail.To.Length > 0)
                            {
                                _DATA = true;
                                Send(SmtpResponse.Start_mail_input, "Start mail input; end with <CRLF>.<CRLF>");
                            }
                            else if (CurrentEmail != null && CurrentEmail.To.Length == 0)
                            {
                                Send(SmtpResponse.Bad_sequence_of_commands, "Need RCPT (recipient)");
                            }
                            else
                            {
                                Send(SmtpResponse.Bad_sequence_of_commands, "Need MAIL command");
                            }
                            break;
                        case SmtpVerb.NOOP:
                            Send(SmtpResponse.OK);
                            break;
                        case SmtpVerb.HELP:
                            string[] verbs = Enum.GetNames(typeof(SmtpVerb));
                            Send(SmtpResponse.Help, "Supported commands:", verbs);
                            break;
                        case SmtpVerb.QUIT:
                            Send(SmtpResponse.Service_closing_transmission_channel, "Service closing transmission channel");
                            // The reply is sent first, then Close ends the loop because Connected
                            // turns false.
                            Close();
                            break;
                        default:
                            throw new ArgumentException("Unhandled command");
                    }
                }
                catch (ArgumentException)
                {
                    // Reached for unknown verbs and for any ArgumentException thrown while
                    // handling a known one.
                    if (!_ignoreUnknownCommands)
                        Send(SmtpResponse.Unrecognized_command, "Command unrecognized: \"" + cmd + "\"");
                    else
                        Send(SmtpResponse.OK, "Unrecognized command ignored");
                }
            }
            else if (_waitingForAuth == 1)
            {
                // The last expected auth line: whatever it holds, the client is answered
                // Authenticated.
                _waitingForAuth = 0;
                Send(SmtpResponse.Authenticated, "Authenticated");
            }
            else
            {
                // After the LOGIN user name, the count drops from 2 to 1 and the password prompt
                // goes out. The next line then reaches the branch above.
                _waitingForAuth--;
                Send(SmtpResponse.Send_auth_info, "UGFzc3dvcmQ6");
            }
        }

        /// <summary>
        /// Indexes of.
        /// </summary>
        /// <param name="find">The find.</param>
        /// <param name="start">The start.</param>
        /// <param name="count">The count.</param>
        /// <returns></returns>
        private int IndexOf(byte[] find, int start, int count)
        {
            // Byte-by-byte search of _buff between start and start + count; it returns an absolute
            // buffer index or -1.
            for (int i = start; i <= (start + count - find.Length); i++)
            {
                bool ok = true;

                for (int j = 0; j <= (find.Length - 1); j++)
                {
                    byte bytBuffData = _buff[i + j];
                    int bytFind = find[j];

                    if (bytFind != bytBuffData)
                    {
                        ok = false;
                        break;
                    }
                }

                if (ok) return i;
            }

            return -1;
        }
        private int IndexOf(string find)
        {
            // The search is limited to the unprocessed part of the buffer.
            return IndexOf(Encoding.ASCII.GetBytes(find), _procStart, _totalLen - _procStart);
        }
        /// <summary>
        /// Returns the position of the first pattern in list order that occurs at all, or -1 if
        /// none does.
        /// </summary>
        private int IndexOf(params string[] find)
        {
            int ind = -1;

            foreach (string s in find)
            {
                ind = IndexOf(s);

                if (ind != -1) return ind;
            }

            return ind;
        }

        /// <summary>
        /// 0 means command mode, 1 expects the final auth line, 2 expects the LOGIN user name.
        /// </summary>
        int _waitingForAuth;
        /// <summary>
        /// Send.
        /// </summary>
        /// <param name="response">The response.</param>
        private void Send(SmtpResponse response)
        {
            Send(response, "");
        }
        /// <summary>
        /// Send.
        /// </summary>
        /// <param name="response">The response.</param>
        /// <param name="comment">The comment.</param>
        private void Send(SmtpResponse response, string comment)
        {
            // The enum's numeric value is the reply code, followed by a space and the comment only
            // when the comment isn't empty.
            string data = ((int)response).ToString(CultureInfo.InvariantCulture);
            if (comment.Length > 0) data += " " + comment;
            data += TermReply;

            Send(data);
        }
        /// <summary>
        /// Send.
        /// </summary>
        /// <param name="response">The response.</param>
        /// <param name="comment">The comment.</param>
        /// <param name="comments">The comments.</param>
        private void Send(SmtpResponse response, string comment, params string[] comments)
        {
            // Multi-line reply: every line but the last has "-" after the code, and the last has a
            // space. With code 250, comment "Hi" and items A and B, the lines are "250-Hi",
            // "250-A" and "250 B". An empty comment drops the first line.
            string data = ((int)response).ToString(CultureInfo.InvariantCulture);
            string allData = "";
            if (comment.Length > 0) allData = data + "-" + comment + TermReply;

            for (int i = 0; i < comments.Length; i++)
            {
                if (i != comments.Length - 1)
                    allData += data + "-" + comments[i];
                else
                    allData += data + " " + comments[i];
                allData += TermReply;
            }

            Send(allData);
        }
        /// <summary>
        /// Send.
        /// </summary>
        /// <param name="text">The text.</param>
        private void Send(string text)
        {
            // Replies can't be sent once Close has run; in that case InvalidOperationException is
            // thrown. DataSent fires only after a successful send.
            if (Connected)
            {
                byte[] buff = Encoding.ASCII.GetBytes(text);

                _skt.Send(buff);

                if (DataSent != null) DataSent(this, new DataEventArgs(text));
            }
            else
            {
                throw new InvalidOperationException("Not connected.");
            }
        }
        #endregion

    }
}
