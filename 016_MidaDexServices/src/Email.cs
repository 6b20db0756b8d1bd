using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Net;
using System.Text;
using System.IO;
using System.Diagnostics;

namespace MidaDex.Services
{
    /// <summary>
    /// Represents a Mime Email message, including attachments
    /// </summary>
    public class Email : EmailBase
    {
        const char CrC = '\r';
        const char LfC = '\n';

        const string Cr = "\r";
        const string Lf = "\n";
        const string CrLf = "\r\n";

        /// <summary>
        /// Constructor
        /// </summary>
        [DebuggerStepThrough]
        public Email() : this("", "", "")
        {            
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="from">From header</param>
        /// <param name="to">To header</param>
        [DebuggerStepThrough]
        public Email(string from, string to)
            : this(from, to, "")
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="from">From header</param>
        /// <param name="to">To header</param>
        /// <param name="data">The Email body to decode</param>
        [DebuggerStepThrough]
        public Email(string from, string to, string data)
        {
            _headers = new EmailHeaderCollection();
            _parts = new List<EmailPart>();

            Clear();
            // Data is set before From and To, because parsing clears all headers; the passed
            // addresses then overwrite whatever the data held.
            Data = data;
            From = from;
            To = to;
        }

        private EmailHeaderCollection _headers;
        /// <summary>
        /// Email header fields
        /// </summary>
        public EmailHeaderCollection Headers
        {
            [DebuggerStepThrough]
            get { return _headers; }
        }

        private List<EmailPart> _parts;
        /// <summary>
        /// Email content. The first part is always the body. Other parts exist only for multipart emails. The content type of the body defines the Email type.
        /// </summary>
        public List<EmailPart> Parts
        {
            [DebuggerStepThrough]
            get { return _parts; }
        }

        /// <summary>
        /// The Email body content part. This is maintained for compatability but should no longer be used.
        /// </summary>
        public EmailPart Body
        {
            [DebuggerStepThrough]
            get
            {
                // Recreates a body part if Parts was emptied from outside, so index 0 is always
                // valid here; the setter does no such check.
                if (_parts.Count == 0) _parts.Add(new EmailPart());
                return _parts[0];
            }
            [DebuggerStepThrough]
            set { _parts[0] = value; }
        }

        /// <summary>
        /// A combined text value for the entire email message
        /// </summary>
        /// <remarks>
        /// The setter populates individual values based on what it finds in the passed data and adds headers as required. However, the returned value uses the formating runs described above.
        /// </remarks>
        public override string Data
        {
            [DebuggerStepThrough]
            get { return ToData(); }
            [DebuggerStepThrough]
            set { FromData(value); }
        }

        /// <summary>
        /// The multipart boundary, if this is a multipart email message
        /// </summary>
        public string MultipartBoundary
        {
            [DebuggerStepThrough]
            get
            {
                string s = "";

                string ctype = Headers.ContentType;
                if (ctype == null) ctype = "";
                if (ctype.IndexOf(ContentTypeMultipart, StringComparison.OrdinalIgnoreCase) > -1)
                {
                    // We must have mime headers to handle multipart and the boundary
                    int pos = ctype.IndexOf(BoundaryDefinition, StringComparison.OrdinalIgnoreCase);
                    if (pos != -1)
                    {
                        // For a header such as multipart/mixed; boundary="abc"; x=1 the slice runs
                        // from after the definition to the next ';', giving "abc" once quotes are
                        // trimmed.
                        pos += BoundaryDefinition.Length;
                        int end = ctype.IndexOf(';', pos);
                        if (end == -1) end = ctype.Length;

                        s = ctype.Substring(pos, end - pos);

                        s = s.TrimStart(new char[] { '"', '\'' });
                        s = s.TrimEnd(new char[] { ';' });
                        s = s.TrimEnd(new char[] { '"', '\'' });
                    }
                }
                return s;
            }
            [DebuggerStepThrough]
            set { Headers.ContentType = "multipart/; boundary=" + value; }
        }

        /// <summary>
        /// Empty all email values
        /// </summary>
        [DebuggerStepThrough]
        public void Clear()
        {
            _headers.Clear();
            _parts.Clear();
            _parts.Add(new EmailPart());
        }

        private string ToData()
        {            
            string data = "";
            
            // If there is only one part in the email just add the headers and the body
            if (Parts.Count == 1)
            {
                // Additional headers if supplied
                data = Headers.ToData();

                // The separator is added only when top-level and body headers both exist, so an
                // empty header set does not yield a blank line.
                if (data.Length > 0 && Body.Headers.Count > 0) data += CrLf;
                data += Body.Headers.ToData();
                data += "\r\n\r\n";
                data += Body.Content;
            }
            else // Handle multiple body parts
            {
                string boundary = MultipartBoundary;
                if (boundary.Length == 0)
                {
                    // The boundary is built from the local time to the second, and is stored back
                    // into Content-Type so the written headers name it.
                    boundary = "------" + DateTime.Now.ToString("ddMMyyyyhhmmss", DateTimeFormatInfo.InvariantInfo);
                    MultipartBoundary = boundary;
                }

                // Overall Multipart email requires headers
                data += Headers.ToData();

                foreach (EmailPart part in Parts)
                {
                    // Parts with null or empty content are left out of the output entirely.
                    if (part.Content != null && part.Content.Length > 0)
                    {
                        data += "\r\n\r\n--" + boundary + CrLf;
                        data += part.Headers.ToData();

                        data += "\r\n\r\n";
                        data += part.Content;
                    }
                }
                // The closing delimiter has no trailing line break.
                data += "\r\n\r\n" + "--" + boundary + "--"; // NOT CrLf!                      
            }
            return data;
        }

        private void FromData(string data)
        {
            // Parsing always starts from an empty message, so setting Data replaces every header
            // and part.
            Clear();
            if (string.IsNullOrEmpty(data)) return;

            // Returns the offset just past the blank line ending the headers, or 0 when no blank
            // line exists, so data without headers becomes the body in full.
            int pos = Headers.FromData(data);
            // The whole remainder after the top-level headers is kept as the body first; for
            // multipart data it is replaced by the first section below.
            Body.Content = data.Substring(pos);
            // Handle multiple boundary segments
            string boundary = MultipartBoundary;
            if (boundary.Length > 0)
            {
                // The search starts after the top-level headers, so a boundary value quoted in the
                // Content-Type header is not taken as a part separator.
                int v = data.IndexOf(boundary, pos, StringComparison.OrdinalIgnoreCase);
                if (v != -1)
                {
                    // Splitting on the bare boundary leaves each section starting with the
                    // remainder of its delimiter line; "--" (with the line break after it) is the tail of the closing
                    // delimiter and is skipped below.
                    string[] sections = data.Substring(v).Split(new string[] { boundary }, StringSplitOptions.RemoveEmptyEntries);

                    for (int i = 0; i < sections.Length; i++)
                    {
                        string section = sections[i];

                        if (section.Length > 0 && section.TrimEnd() != "--")
                        {
                            EmailPart part;

                            // The first section reuses the existing body part, so Parts[0] ends up
                            // holding the first multipart section rather than the raw text stored
                            // above.
                            if (i == 0)
                            {
                                // We can safely assume the main body has already been populated by the Headers.FromData call above, so we'll just use it here
                                part = Body;
                            }
                            else // If we have more than one part, create additional parts as required
                            {
                                part = new EmailPart();
                                Parts.Add(part);
                            }

                            int spos = part.Headers.FromData(section);
                            string str = section.Substring(spos);

                            // Need to catch CrLf-- because some MimeHeaders have returns built in!
                            // Added original check for the original boundary signature in case there are no headers attached to the MimePart that follows
                            str = str.Replace(CrLf + "--", "");
                            // This only matches if the replacement above left such a sequence,
                            // because CrLf + "--" has already been stripped.
                            str = str.Replace(CrLf + CrLf + "--", "");

                            part.Content = str;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Represents a Mime content part, including headers and Content 
    /// </summary>
    [DebuggerStepThrough, TypeConverter(typeof(ExpandableObjectConverter))]
    public class EmailPart
    {       
        const string CrLf = "\r\n";

        /// <summary>
        /// Constructor
        /// </summary>
        public EmailPart()
        {
            _headers = new MimeHeaderCollection();
            _content = "";
        }

        private MimeHeaderCollection _headers;
        /// <summary>
        /// Part headers
        /// </summary>
        public MimeHeaderCollection Headers
        {
            get { return _headers; }
        }

        private string _content;
        /// <summary>
        /// Part content. This is encoded based on the enontent type and content encoding values
        /// </summary>
        public string Content
        {
            get { return _content; }
            set { _content = value; }
        }



        /// <summary>
        /// Returns a string representation of the part
        /// </summary>
        /// <returns></returns>
        public string ToData()
        {
            string s = Headers.ToData();

            // The blank line separating headers from content is written only when headers exist;
            // otherwise the result is the content alone.
            if (s.Length > 0) s = s + CrLf + CrLf;
            s += Content;

            return s;
        }

        public override string ToString()
        {
            return ToData();
        }

        /// <summary>
        /// Returns the content filename, if this is a file attachment
        /// </summary>
        public string FileName
        {
            get
            {
                string s = Headers.ContentDisposition;
                if (s != null)
                {
                    int pos = s.IndexOf("name=", StringComparison.OrdinalIgnoreCase);
                    // Returns everything after "name=" with quotes removed, so any parameters that
                    // follow are kept in the result. A "filename=" parameter also matches here.
                    if (pos != -1) return s.Substring(pos + "name=".Length).Replace("\"", "").Replace("'", "");
                }

                s = Headers.ContentType;
                if (s != null)
                {
                    int pos = s.IndexOf("name=", StringComparison.OrdinalIgnoreCase);
                    if (pos != -1) return s.Substring(pos + "name=".Length).Replace("\"", "").Replace("'", "");
                }

                return null;
            }
        }

        /// <summary>
        /// Save content to a file
        /// </summary>
        /// <param name="fileName">The filename to save to</param>
        public void Save(string fileName)
        {
            // Make sure we have the required decoding information
            string s = Headers.ContentTransferEncoding;

            // Nothing is written, and no file is created, when the part has no
            // Content-Transfer-Encoding header.
            if (s != null)
            {
                // Recreate the binary file
                using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    if (s.StartsWith("base64", StringComparison.OrdinalIgnoreCase))
                    {
                        // Whitespace and line breaks are removed because base64 content is usually
                        // wrapped over several lines.
                        string c = Content.Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace(" ", "");
                        // An odd-length string loses its last character before decoding;
                        // FromBase64String still throws when the length is not a multiple of four.
                        if (c.Length % 2 != 0) c = c.Substring(0, c.Length - 1);

                        byte[] data = System.Convert.FromBase64String(c);
                        stream.Write(data, 0, data.Length);
                    }
                    else
                    {
                        // Treat anything else as plain text
                        using (StreamWriter writer = new StreamWriter(stream))
                        {
                            writer.Write(Content);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Implements additional header support for MIME (multipart internet mail)
    /// </summary>
    [DebuggerStepThrough, TypeConverter(typeof(ExpandableObjectConverter))]
    public class MimeHeaderCollection : WebHeaderCollection
    {
        const char CrC = '\r';
        const char LfC = '\n';
        const string CrLf = "\r\n";

        const string HdrMimeVer = "MIME-Version";
        const string HdrContentType = "Content-Type";
        const string HdrEncoding = "Content-Transfer-Encoding";
        const string HdrContentDisp = "Content-Disposition";

        /// <summary>
        /// MIME version header
        /// </summary>
        public string MimeVersion
        {
            get { return this[HdrMimeVer]; }
            set { this[HdrMimeVer] = value; }
        }

        /// <summary>
        /// Content-Type header
        /// </summary>
        public string ContentType
        {
            get { return this[HdrContentType]; }
            set { this[HdrContentType] = value; }
        }


        /// <summary>
        /// Content-Transfer-Encoding
        /// </summary>
        public string ContentTransferEncoding
        {
            get { return this[HdrEncoding]; }
            set { this[HdrEncoding] = value; }
        }

        /// <summary>
        /// Content-Disposition
        /// </summary>
        public string ContentDisposition
        {
            get { return this[HdrContentDisp]; }
            set { this[HdrContentDisp] = value; }
        }

        /// <summary>
        /// Returns a string representation of the smtp headers as a text block. Line delimiters are Cr/Lf.
        /// </summary>
        /// <returns></returns>
        public string ToData()
        {
            string s = "";

            for (int i = 0; i < Count; i++)
            {
                if (i != 0) s += CrLf;
                // Headers are written in insertion order as "Key: value", one per line, with no
                // trailing line break.
                s += GetKey(i) + ": " + this[i];
            }

            return s;
        }

        /// <summary>
        /// Decodes a text block of smtp header data
        /// </summary>
        /// <param name="data">The data to decode</param>
        /// <returns>The character position in the referenced data after the headers</returns>
        /// <remarks>
        /// This method attempts to resolve broken lines, such as pop3 lines longer than the specified standard
        /// </remarks>
        public int FromData(string data)
        {
            Clear();

            // Only a CrLf pair ends the header block; data using bare Lf line breaks is treated as
            // having no headers and is returned whole as content.
            int pos = data.IndexOf(CrLf + CrLf, StringComparison.OrdinalIgnoreCase);
            if (pos != -1)
            {
                // We have headers
            string headers = data.Substring(0, pos);
            // Splitting on both Cr and Lf yields an empty entry between them, which the blank-line
            // check below skips.
            string[] lines = headers.Split(new char[] { CrC, LfC });
            string prev = "";
            string header;
            int v;

                foreach (string h in lines)
                {
                    header = h;
                    try
                    {
                    if (h.Trim().Length > 0)
                    {
                        v = h.IndexOf(':');

                        if (v != -1)
                        {
                            // Add(string) takes the text before the first colon as the name; a
                            // repeated name is appended to the existing value instead of replacing
                            // it.
                            this.Add(h); // just use the default header split
                            prev = h.Substring(0, v);
                        }
                        else if (prev.Length > 0) // handle a broken header
                        {
                                // A line without a colon is joined to the previous header; prev is
                                // reset afterwards, so only one continuation line per header is
                                // merged and later ones are dropped.
                                this[prev] = this[prev] + CrLf + header;

                            prev = "";
                        }
                    }
                    }
                    catch (Exception ex)
                    {
                        // A header the base collection rejects is logged and skipped, so a single
                        // bad line does not stop parsing.
                        Trace.WriteLine(ex.ToString() + ". Header='" + header + "'", "Error");
                    }
                }
            }

            // Skips the four characters of the blank line so the returned offset points at the
            // first content character.
            if (pos != -1) pos += 4; else pos = 0;
            return pos;
        }

    }

    /// <summary>
    /// Implements additional headers for email
    /// </summary>
    [DebuggerStepThrough]
    public class EmailHeaderCollection : MimeHeaderCollection
    {
        const string HdrTo = "To";
        const string HdrFrom = "From";
        const string HdrSubject = "Subject";
        const string HdrCC = "CC";
        const string HdrReplyTo = "Reply-To";
        const string HdrDate = "Date";
        const string HdrUserAgent = "User-Agent";
        const string HdrMessageID = "Message-ID";
        const string HdrSender = "Sender";
        const string HdrReceived = "Received";
        const string HdrReturnPath = "Return-Path";
        const string HdrPriority = "X-Priority";
        /// <summary>
        /// This name is used exactly as written, with no hyphens.
        /// </summary>
        const string HdrReceipt = "DispositionNotificationTo";

        /// <summary>
        /// Message Recipent header
        /// </summary>
        public string To
        {
            get { return this[HdrTo]; }
            set { this[HdrTo] = value; }
        }

        /// <summary>
        /// Message Sender header
        /// </summary>
        public string From
        {
            get { return this[HdrFrom]; }
            set { this[HdrFrom] = value; }
        }

        /// <summary>
        /// Message Subject header
        /// </summary>
        public string Subject
        {
            get { return this[HdrSubject]; }
            set { this[HdrSubject] = value; }
        }

        /// <summary>
        /// Message CC (CarbonCopy) header
        /// </summary>
        public string CC
        {
            get { return this[HdrCC]; }
            set { this[HdrCC] = value; }
        }

        /// <summary>
        /// Message ReplyTo header
        /// </summary>
        public string ReplyTo
        {
            get { return this[HdrReplyTo]; }
            set { this[HdrReplyTo] = value; }
        }

        /// <summary>
        /// Message Date header
        /// </summary>
        public string Date
        {
            get { return this[HdrDate]; }
            set { this[HdrDate] = value; }
        }

        /// <summary>
        /// Message UserAgent header
        /// </summary>
        public string UserAgent
        {
            get { return this[HdrUserAgent]; }
            set { this[HdrUserAgent] = value; }
        }

        /// <summary>
        /// Message MessageId header
        /// </summary>
        public string MessageId
        {
            get { return this[HdrMessageID]; }
            set { this[HdrMessageID] = value; }
        }

        /// <summary>
        /// Message Sender header
        /// </summary>
        public string Sender
        {
            get { return this[HdrSender]; }
            set { this[HdrSender] = value; }
        }


        /// <summary>
        /// Message Received header
        /// </summary>
        public string Received
        {
            get { return this[HdrReceived]; }
            set { this[HdrReceived] = value; }
        }

        /// <summary>
        /// Message ReturnPath header
        /// </summary>
        public string ReturnPath
        {
            get { return this[HdrReturnPath]; }
            set { this[HdrReturnPath] = value; }
        }

        /// <summary>
        /// Message XPriority header
        /// </summary>
        public string XPriority
        {
            get { return this[HdrPriority]; }
            set { this[HdrPriority] = value; }
        }

        /// <summary>
        /// Message Receipt Header
        /// </summary>
        public string DispositionNotificationTo
        {
            get { return this[HdrReceipt]; }
            set { this[HdrReceipt] = value; }
        }


    }
}
