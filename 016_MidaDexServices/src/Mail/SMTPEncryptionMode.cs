using System.Net.Sockets;
using System.Net.Mail;


namespace MidaDex.Services.Mail
{
    /// <summary>
    /// The environment which an SMTP server/client should operate in.
    /// </summary>
    public enum SMTPEncryptionMode
    {
        /// <summary>
        /// No encryption, will allow the client to upgrade using TLS if supported.
        /// </summary>
        NONE,

        /// <summary>
        /// TLS only encryption.
        /// </summary>
        TLS,

        /// <summary>
        /// SSL only encryption.
        /// </summary>
        SSL
    }
}
