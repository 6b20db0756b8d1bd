/*
 * Holds the three parts of an SMTP exchange (sender, recipient and message data) as settable
 * virtual properties, plus shared MIME content-type and encoding constants. Every constructor
 * chains into the three-argument one, so each field is set in one place. The Category and
 * Description attributes label the properties for property browsers.
 */
using System.ComponentModel;

namespace MidaDex.Services
{
    public class EmailBase
    {
        private const string Category = "Base";

        /// <summary>
        /// Missing parts default to empty strings, so From, To and Data start as "" rather than
        /// null.
        /// </summary>
        public EmailBase() :
            this("", "", "")
        {
        }
        public const string ContentTypePlain = "text/plain";
        public const string ContentTypeHtml = "text/html";
        /// <summary>
        /// This ends with a slash, so it names the multipart family rather than one full content
        /// type.
        /// </summary>
        public const string ContentTypeMultipart = "multipart/";
        public const string BoundaryDefinition = "boundary=";
        public const string ContentEncoding7Bit = "7bit";
        public const string ContentEncodingQuoted = "quoted-printable";
        public const string ContentEncodingBase64 = "base64";

        public EmailBase(string from, string to) :
            this(from, to, "")
        {
        }

        public EmailBase(string from, string to, string data)
        {
            _mailFrom = from;
            _rcptTo = to;
            _data = data;
        }

        private string _mailFrom;

        [Category(Category), Description("MAIL FROM Smtp command")]
        public virtual string From
        {
            get => _mailFrom;
            set => _mailFrom = value;
        }

        private string _rcptTo;

        [Category(Category), Description("RCPT TO Smtp command")]
        public virtual string To
        {
            get => _rcptTo;
            set => _rcptTo = value;
        }

        private string _data;

        [Category(Category), Description("DATA Smtp command")]
        public virtual string Data
        {
            get => _data;
            set => _data = value;
        }

        /// <summary>
        /// For From "a@x", To "b@y" and Data "", this returns {From=a@x, To=b@y, Data=}.
        /// </summary>
        public override string ToString()
        {
            return "{From=" + From + ", To=" + To +
                ", Data=" + Data + "}";
        }
    }
}
