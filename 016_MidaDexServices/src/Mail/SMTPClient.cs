/*
 * Sends mail over SMTP on a raw TCP socket, with optional encryption either from the first byte or
 * after STARTTLS. Connect must run first: it opens the socket within TimeoutConnect and reads the
 * 220 greeting. It then sends EHLO (HELO on failure), re-greets after a TLS upgrade, logs in when
 * a user name is given, and returns the server's capability reply. Every command goes through
 * SendCommand and ReceiveResponse, which use the SSL stream once it exists and the plain stream
 * otherwise. SendEmail runs MAIL FROM, RCPT TO and DATA on that session, and Disconnect or Dispose
 * sends QUIT and releases the streams and socket.
 */
using MidaDex.Services.Mail.Extensions;
using System;
using System.Linq;
using System.Net.Mail;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace MidaDex.Services.Mail
{
    /// <summary>
    /// Dispose only calls Disconnect, so a using block ends the SMTP session.
    /// </summary>
    public sealed class SMTPClient : IDisposable
    {
        // Private Data
        private TcpClient _client;
        private NetworkStream _stream;
        /// <summary>
        /// Set by Encrypt; once it is non-null, every read and write goes through it instead of
        /// _stream.
        /// </summary>
        private SslStream _streamSSL;
        /// <summary>
        /// Kept so Encrypt can check the server certificate against the connected host name.
        /// </summary>
        private string _host;
        private bool _connected;

        // Properties
        public string DomainName { get; set; }
        public int TimeoutConnect { get; set; }
        public int TimeoutData { get; set; }
        public bool IsConnected { get; set; }
        public X509CertificateCollection ClientCertificates { get; private set; }
        /// <summary>
        /// Static, so it is shared by every instance; it is handed to each SslStream that Encrypt
        /// creates.
        /// </summary>
        public static RemoteCertificateValidationCallback RemoteCertificateValidation { get; set; }
        public static Func<MailAddress, string> FnEncodeMailAddress { get; set; }

        // Public methods

        public SMTPClient()
        {
            DomainName = Environment.UserDomainName;
            // Both timeouts are in milliseconds: 15 s to connect, and 30 s for each send or
            // receive.
            TimeoutConnect = 15 * 1000;
            TimeoutData = 30 * 1000;
            ClientCertificates = new X509CertificateCollection();
        }

        public string Connect(string host, int port, string userName, string password, SMTPEncryptionMode encryption = SMTPEncryptionMode.NONE)
        {
            _client = new TcpClient();

            _client.SendTimeout = TimeoutData;
            _client.ReceiveTimeout = TimeoutData;

            // The asynchronous connect plus wait handle bounds the wait by TimeoutConnect; on
            // timeout the socket is closed and TimeoutException thrown.
            IAsyncResult ar = _client.BeginConnect(host, port, null, null);
            // wait for connection
            if (!ar.AsyncWaitHandle.WaitOne(TimeoutConnect, false))
            {
                _client.Close();
                throw new TimeoutException();
            }

            // EndConnect rethrows any connection error, such as a refused port.
            _client.EndConnect(ar);

            _connected = true;

            _stream = _client.GetStream();
            _host = host;

            // In SSL mode the handshake comes before any SMTP bytes, so even the 220 greeting is
            // read encrypted.
            if (encryption == SMTPEncryptionMode.SSL)
            {
                Encrypt();
            }

            ReceiveResponse("220");
            string capabilities = Hello();

            if (encryption == SMTPEncryptionMode.TLS)
            {
                // After STARTTLS the handshake runs on the same stream, and EHLO is sent again
                // because the capabilities must be taken from the encrypted session.
                SendCommand("STARTTLS", "220");
                Encrypt();
                capabilities = Hello();
            }

            // A null or empty user name skips authentication entirely.
            if (!String.IsNullOrEmpty(userName))
            {
                Authenticate(userName, password);
            }

            return capabilities;
        }

        private void Encrypt()
        {
            // With leaveInnerStreamOpen false, disposing this stream also closes _stream.
            _streamSSL = new SslStream(_stream, false, RemoteCertificateValidation, null);

            if (ClientCertificates == null || ClientCertificates.Count == 0)
            {
                _streamSSL.AuthenticateAsClient(_host);
            }
            else
            {
                // With client certificates the protocol is pinned to TLS 1.2 and revocation is not
                // checked.
                _streamSSL.AuthenticateAsClient(_host, ClientCertificates, SslProtocols.Tls12, false);
            }
        }

        public void Disconnect()
        {
            // QUIT failures are swallowed so cleanup still runs when the link is broken or was
            // never opened.
            try
            {
                SendCommand("QUIT", "221");
            }
            catch
            {
                ;
            }

            _host = null;
            _connected = false;

            if (_streamSSL != null)
            {
                _streamSSL.Close();
                _streamSSL.Dispose();
                _streamSSL = null;
            }

            if (_stream != null)
            {
                _stream.Close();
                _stream.Dispose();
                _stream = null;
            }

            if (_client != null)
            {
                _client.Close();
                _client = null;
            }
        }

        public void Dispose()
        {
            Disconnect();
        }

        // Private methods

        #region Commands
        
        private static string ToBase64(string plain)
        {
            // Null is treated as empty, so the result is an empty Base64 string.
            if (plain == null)
            {
                plain = String.Empty;
            }
            byte[] buff = Encoding.UTF8.GetBytes(plain);
            return Convert.ToBase64String(buff);
        }

        private string ReceiveResponse(string expectedResponseCode)
        {
            // One read takes up to 10000 bytes; the loop below keeps reading until the reply is
            // complete.
            byte[] buff = new byte[10000];
            int len = 0;

            if (_streamSSL != null)
            {
                len = _streamSSL.Read(buff, 0, buff.Length);
            }
            else if (_stream != null)
            {
                len = _stream.Read(buff, 0, buff.Length);
            }
            else
            {
                throw new InvalidOperationException("Not connected");
            }

            if (len > 0)
            {
                string data = Encoding.ASCII.GetString(buff, 0, len);
                // A reply may come in pieces: more is read until its last line has arrived.
                while (len > 0 && !SmtpClient.IsCompleteReply(data))
                {
                    len = _streamSSL != null ? _streamSSL.Read(buff, 0, buff.Length) : _stream.Read(buff, 0, buff.Length);
                    data += Encoding.ASCII.GetString(buff, 0, len);
                }

                if (!String.IsNullOrEmpty(expectedResponseCode) && expectedResponseCode.Length > 0)
                {
                    // Only the first characters are compared, so an expected code of "25" accepts
                    // both "250 OK" and "251 User not local".
                    string responseCode = data.Substring(0, expectedResponseCode.Length);
                    if (responseCode.Equals(expectedResponseCode, StringComparison.OrdinalIgnoreCase))
                    {
                        return data;
                    }

                    switch (responseCode.ToUpperInvariant())
                    {
                        // A 535 reply becomes an AuthenticationException, which the two-argument
                        // Authenticate rethrows without trying PLAIN.
                        case "535":
                            throw new AuthenticationException("Authentication failed: " + data);
                    }

                    throw new InvalidOperationException("Unexpected response. Expected: " + expectedResponseCode + ". Received: " + data);
                }

                // When no expected code is given, any reply is returned unchecked.
                return data;
            }

            // A read of zero bytes means the server closed the connection.
            throw new InvalidOperationException("No response received");
        }

        private string SendCommand(string command, string expectedResponseCode)
        {
            // SMTP lines end in CRLF, so the terminator is appended here rather than by the
            // callers.
            command += "\r\n";

            byte[] buff = Encoding.ASCII.GetBytes(command);

            if (_streamSSL != null)
            {
                _streamSSL.Write(buff, 0, buff.Length);
                _streamSSL.Flush();
            }
            else if (_stream != null)
            {
                _stream.Write(buff, 0, buff.Length);
                _stream.Flush();
            }
            else
            {
                throw new InvalidOperationException("Not connected");
            }

            return ReceiveResponse(expectedResponseCode);
        }

        #endregion

        #region Protocol methods

        private string Hello()
        {
            string capabilities;

            try
            {
                // This yields "EHLO corp" when DomainName is "corp", and a bare "EHLO" when it is
                // empty.
                string ehlo = "EHLO" + (!String.IsNullOrEmpty(DomainName) ? " " + DomainName : string.Empty);
                capabilities = SendCommand(ehlo, "250");
            }
            catch (Exception ex1)
            {
                try
                {
                    // HELO is tried for servers that reject EHLO; if both fail, both messages are
                    // reported together.
                    capabilities = SendCommand("HELO", "250");
                }
                catch (Exception ex2)
                {
                    throw new InvalidOperationException("Failed to say hello.\r\nEHLO error: " + ex1.Message + ".\r\nHELO error: " + ex2.Message);
                }
            }

            return capabilities;
        }

        private string Authenticate(string userName, string password)
        {
            try
            {
                // LOGIN is tried first; a rejected password ends the attempt, while any other
                // failure, such as an unsupported mechanism, falls back to PLAIN.
                Authenticate(userName, password, "LOGIN");
                return "LOGIN";
            }
            catch (AuthenticationException)
            {
                throw;
            }
            catch (Exception exLogin)
            {
                try
                {
                    Authenticate(userName, password, "PLAIN");
                    return "PLAIN";
                }
                catch (Exception exPlain)
                {
                    throw new InvalidOperationException("Failed to authenticate.\r\nLOGIN error: " + exLogin.Message + "\r\nPLAIN error: " + exPlain.Message);
                }
            }
        }

        private void Authenticate(string userName, string password, string mechanism)
        {
            switch (mechanism.ToUpperInvariant())
            {
                case "LOGIN":
                    SendCommand("AUTH LOGIN", "334");
                    SendCommand(ToBase64(userName), "334");
                    SendCommand(ToBase64(password), "235");
                    break;
                case "PLAIN":
                    // The token is identity NUL user NUL password, with userName used for both
                    // identities; "u" and "p" give Base64 of "u\0u\0p".
                    string token = ToBase64(userName + "\0" + userName + "\0" + password);
                    SendCommand("AUTH PLAIN " + token, "235");
                    break;
                default:
                    throw new ArgumentOutOfRangeException("mechanism");
            }
        }

        // Methods for sending emails

        public void SendEmail(string from, string[] recipients, byte[] data, int start, int length)
        {
            // MAIL FROM
            SendCommand("MAIL FROM:<" + from + ">", "250");

            // RCPT TO
            foreach (var recipient in recipients)
            {
                // "25" accepts both 250 and 251 replies for each recipient.
                SendCommand("RCPT TO:<" + recipient + ">", "25");
            }

            // DATA
            SendCommand("DATA", "354");

            // The bytes after the 354 reply are written unchanged; this overload leaves
            // dot-stuffing to the caller.
            if (_streamSSL != null)
            {
                _streamSSL.Write(data, start, length);
                _streamSSL.Flush();
            }
            else if (_stream != null)
            {
                _stream.Write(data, start, length);
                _stream.Flush();
            }
            else
            {
                _connected = false;
                throw new InvalidOperationException("Not connected");
            }

            // SendCommand appends CRLF, so "\r\n.\r\n" goes out as the end-of-data marker, and the
            // server answers 250 once it accepts the message.
            SendCommand("\r\n.", "250");
        }

        public void SendEmail(MailMessage message)
        {
            // To, CC and Bcc addresses together form the envelope recipients, each sent as its own
            // RCPT TO.
            var recipients = (from r in message.To.Concat(message.CC).Concat(message.Bcc) select r.Address).ToArray();

            // A line that begins with a period gets a second one, which the server takes off again.
            var data = Encoding.ASCII.GetBytes(message.ToPlainText().Replace("\n.", "\n.."));

            // The sender's bare address becomes the MAIL FROM path, and the whole encoded message
            // is sent from offset 0.
            SendEmail(message.From.Address, recipients, data, 0, data.Length);
        }

        #endregion
    }
}
