/*
 * Turns one raw incoming alarm message into this alarm's fields. FromString decodes the text three
 * ways into separate DecodedAlarm objects: as it stands, from a base64 text part of a MIME mail,
 * and from a quoted-printable text part. When any decoding succeeds, the candidate with the
 * highest AttributeCount, earlier ones winning ties, has its fields copied onto this object;
 * otherwise the mail's Subject line is read as an event type or as extra text.
 * DecodeMidaDexStandard and its Decode helpers read an Alarm XML element child by child, leaving
 * numeric, boolean and date fields unchanged when their text does not parse and capping text at
 * 500 characters.
 */
using System;
using System.Xml;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.Xml.XPath;
using System.Text;

using MidaDex.Types;
using MidaDex.Devices;

namespace DevStreamGeneric
{
    /// <summary>
    /// Parses an incoming alarm message: plain MidaDex XML, the same XML inside a base64 or
    /// quoted-printable e-mail part, or, failing those, just an e-mail Subject line.
    /// </summary>
    public class StreamEvent : IncomingAlarm
    {
        /// <summary>
        /// Character cap for event type, extra text, location, URL and source.
        /// </summary>
        private int _maxLength = 500;
        private int _versionNumber = 1;

        public override void FromString(string data)
        {
            // Stays on the plain decode unless a mail decode finds strictly more attributes.
            DecodedAlarm best = null;

            // determine device id
            if (this.Input1 == -1)  // may have been set by the alarm listener service
                this.Input1 = 1;

            // parse port anyway to get device number to send down
            bool ok;
            // Each candidate is built from the same server id, input and event number as this
            // object.
            DecodedAlarm decoded = new DecodedAlarm(ServerId, Input1, this.ServerTypeEventNum);
            ok = decoded.DecodeMidaDexStandard(data);
            best = decoded;
            #region Decode_emailData
            ////Decode emailData sent by SPT_SMTP_executable
            string mime = Base64ToText(data);
            DecodedAlarm decodedFromMail = new DecodedAlarm(ServerId, Input1, this.ServerTypeEventNum);
            // Base64ToText returns an empty string when there is no base64 text part, which skips
            // this candidate; its failure text is not empty, so it is still passed on for
            // decoding.
            if (!string.IsNullOrEmpty(mime))
            {
                // ok stays true once any decoding has succeeded.
                ok |= decodedFromMail.DecodeMidaDexStandard(mime);
                if (decodedFromMail.AttributeCount > best.AttributeCount)
                    best = decodedFromMail;
            }

            // quoted-printable
            string quoted = QuotedPrintableToText(data);
            DecodedAlarm decodedFromQuoted = new DecodedAlarm(ServerId, Input1, this.ServerTypeEventNum);
            // An empty result means no quoted-printable text part was found or its decoding came
            // out empty.
            if (!string.IsNullOrEmpty(quoted))
            {
                ok |= decodedFromQuoted.DecodeMidaDexStandard(quoted);
                if (decodedFromQuoted.AttributeCount > best.AttributeCount)
                    best = decodedFromQuoted;
            }

            ///////if not aware of emailformat, decode subject
            if (!ok)
            {
                Regex regex = new Regex(@"Subject: (?<Subject>.*?)$", RegexOptions.IgnoreCase | RegexOptions.Multiline);
                Match match = regex.Match(data);
                // Without a Subject line no field is changed apart from the Input1 default.
                if (match.Success)
                {
                    // With Multiline, $ matches before the newline, so a CRLF line keeps its
                    // carriage return in the capture; "Subject: Motion Detected\r\n" yields
                    // "Motion Detected", which DecodeEventType maps to MotionDetected.
                    string eventTypeFromSubject = match.Groups["Subject"].Value.ToString().Replace("\r", "").Replace("\n", "");
                    ////Analyse EventType  line
                    DecodeEventType(eventTypeFromSubject, false);
                    return; // we cant do much more with it, so just give what is decoded
                }
            }
            else
            {
                // The case is reversed when we have decoded the best parsed alarm as all the settings are specific
                // to this object and not the decover - it actually encapsulates anything parsed
                ServerId = best.ServerId;
                Input1 = best.Input1;
                Input2 = best.Input2;
                ServerTypeEventNum = best.ServerTypeEventNum;
                ExtraText = best.ExtraText;
                DateTimeOnServer = best.DateTimeOnServer;
                Location = best.Location;
                URL = best.URL;
                IsTrouble = best.IsTrouble;
                UserId = best.UserId;
                IsRestore = best.IsRestore;
                SourceServerID = best.SourceServerID;
                Source = best.Source;
                AutoParkMinutes = best.AutoParkMinutes;
                ExpectedAlarmFailure = best.ExpectedAlarmFailure;
                InternalAlarm = best.InternalAlarm;
            }
            #endregion Decode_emailData
        }

        #region decode_mail_coding
        /// <summary>
        /// Decode quoted-printable text from SPT_SMTP_email
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static string QuotedPrintableToText(string data)
        {
            // Captures the body after a text part's quoted-printable header up to the first "--"
            // (the MIME boundary); single hyphens, as in dates, belong to the body.
            Regex regex = new Regex(@"Content-Type: text.*\nContent-Transfer-Encoding:\s*quoted-printable\s?\n((?:[^\-]|-(?!-))+\n?)+(\n--)?", RegexOptions.IgnoreCase);
            // Needs a "Content-Type: text" line followed at once by a quoted-printable
            // transfer-encoding line; any other layout gives an empty string.
            Match match = regex.Match(data);
            if (match.Success)
            {
                string result = string.Empty;
                // decode quoted-printable text stream
                result = DecodeQuotedPrintable(match.Groups[1].Value);

                // if decoded text landed in good order return it
                if (!string.IsNullOrEmpty(result))
                    return result;

                return string.Empty;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <parameters>input is quoted-printable encoded</parameters>
        /// <returns> decoded string </returns>
        /// <parameters> Note: For equal sign you must use =3D </parameters>
        public static string DecodeQuotedPrintable(string input)
        {
            // Soft line breaks, = followed by CRLF, CR or LF, are removed first so wrapped lines
            // join: "lin=\r\ne" becomes "line".
            string output = Regex.Replace(input, "=\r\n?" + "|=\n", string.Empty);
            // Escapes are found after that join; each decodes through ASCII, which turns bytes
            // above 0x7F into '?', and every copy of the same escape is replaced at once, so
            // "a=3Db" becomes "a=b".
            MatchCollection matches = Regex.Matches(output, "=([0-9a-fA-F]{2})");

            foreach (Match m in matches)
            {
                ///decode input individually
                try
                {
                    ASCIIEncoding encoding = new ASCIIEncoding();
                    byte[] bytes = { byte.Parse(m.Groups[1].Value, System.Globalization.NumberStyles.AllowHexSpecifier) };
                    char[] values = encoding.GetChars(bytes);
                    output = output.Replace(m.Groups[0].Value, values[0].ToString());
                }
                catch (Exception ex)
                {
                    // An escape that fails to decode is traced and left in the text.
                    Trace.WriteLine(string.Format("Problem decoding {0} character from quoted printable to ascii: {1}",
                        m.Groups[0].Value, ex.Message));
                }
            }
            Trace.WriteLine(string.Format("Decoded the quoted printable text {{{0}}} to the ascii {{{1}}}", input, output));
            return output;
        }

        /// <summary>
        /// Decode base64 text from SPT_SMTP_email
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static string Base64ToText(string data)
        {
            // The body runs from the base64 encoding line to the first hyphen, a character base64
            // never uses; Convert.FromBase64String skips the line breaks inside it.
            Regex regex = new Regex(@"Content-Type: text.*\nContent-Transfer-Encoding:\s*base64\s?\n([^\-]+\n?)+(\n--)?", RegexOptions.IgnoreCase);
            Match match = regex.Match(data);
            if (match.Success)
            {
                try
                {
                    // decode base64 text stream
                    byte[] result = Convert.FromBase64String(match.Groups[1].Value);

                    // convert to ANSI character set
                    string b64_decoded_from_malformed_input = System.Text.Encoding.ASCII.GetString(result);
                    // The bytes are read as ASCII, so any byte above 0x7F becomes '?'.
                    if (!string.IsNullOrEmpty(b64_decoded_from_malformed_input))
                    {
                        Trace.WriteLine(string.Format("Decoded {{{0}}} from the base64 email.", b64_decoded_from_malformed_input));
                        return b64_decoded_from_malformed_input;
                    }

                    return "";
                }
                catch (Exception)
                {
                    // A malformed body returns this fixed text rather than an empty string.
                    return "Unable to decode base64 email";
                }
            }
            else
            {
                return "";
            }
        }
        #endregion

        #region XML Event decode
        /// <summary>
        /// Takes the text from the first &lt;Alarm&gt; to the last &lt;/Alarm&gt;, matched
        /// case-insensitively across the whole string after every CR and LF is removed, which also
        /// joins multi-line element text. It then loads that span as XML and dispatches each child
        /// by its lower-cased name, returning false when there is no span or when loading or
        /// decoding throws; fields already set before an exception stay set.
        /// </summary>
        private bool DecodeMidaDexStandard(string data)
        {
            // data comes as a base64 encoded string with added \r and \n after each char - remove them
            data = data.Replace("\r", "").Replace("\n", "");

            Regex xml = new Regex(@"<Alarm>.+<\/Alarm>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            Match match = xml.Match(data);
            if (match.Success)
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    // With no resolver, external resources referenced by the document are not
                    // fetched.
                    doc.XmlResolver = null;
                    doc.LoadXml(match.Groups[0].Value);
                    // The matched text starts with the Alarm element, so it is the document's
                    // first child.
                    XmlNode n = doc.FirstChild; // alarm

                    foreach (XmlNode child in n.ChildNodes)
                    {
                        switch (child.Name.ToLower())
                        {
                            case "versioninfo":
                                // Text that is not a number leaves 0 in _versionNumber.
                                int.TryParse(child.InnerText, out _versionNumber);
                                // ignore until some use is found for this attribute...
                                break;
                            case "serverid":
                                DecodeServerID(child.InnerText);
                                break;
                            case "input1":
                                DecodeInput1(child.InnerText);
                                break;
                            case "input2":
                                DecodeInput2(child.InnerText);
                                break;
                            case "eventtype":
                                DecodeEventType(child.InnerText, true);
                                break;
                            case "extratext":
                                DecodeExtraText(child.InnerText);
                                break;
                            case "datetime":
                                DecodeDateTime(child.InnerText);
                                break;
                            case "location":
                                DecodeLocation(child.InnerText);
                                break;
                            case "url":
                                DecodeURL(child.InnerText);
                                break;
                            case "istrouble":
                                DecodeIsTrouble(child.InnerText);
                                break;
                            case "userid":
                                DecodeUserID(child.InnerText);
                                break;
                            case "isrestore":
                                DecodeIsRestore(child.InnerText);
                                break;
                            case "sourceserverid":
                                DecodeSourceServerID(child.InnerText);
                                break;
                            case "source":
                                DecodeSource(child.InnerText);
                                break;
                            case "autoparkminutes":
                                DecodeAutoParkMinutes(child.InnerText);
                                break;
                            case "expectedalarmfailure":
                                DecodeExpectedAlarmFailure(child.InnerText);
                                break;
                            case "internalalarm":
                                DecodeInternalAlarm(child.InnerText);
                                break;
                            default:
                                Trace.WriteLine("Unknown XML Element: " + child.Name + " - " + child.InnerText);
                                break;
                        }
                    }

                    // The cap is applied after all pieces are joined, since both the event type
                    // and the extra text append to ExtraText.
                    if (this.ExtraText.Length >= _maxLength)
                        this.ExtraText = this.ExtraText.Substring(0, _maxLength);

                    return true;
                }
                catch (Exception e)
                {
                    Trace.WriteLine("XML PARSE ERROR: " + e.ToString());
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Each numeric decoder assigns only when int.TryParse succeeds, so an empty or malformed
        /// element keeps the earlier value.
        /// </summary>
        private void DecodeServerID(string serverID)
        {
            int sID;
            if (int.TryParse(serverID, out sID))
                ServerId = sID;
        }

        private void DecodeInput1(string input1)
        {
            int i1;
            if (int.TryParse(input1, out i1))
                Input1 = i1;
        }

        private void DecodeInput2(string input2)
        {
            int i2;
            if (int.TryParse(input2, out i2))
                Input2 = i2;
        }

        // This enum must be kept in sync with the enum in the XSetEvent objects c++ class 'serverTypeEventNum '
        public enum ServerTypeEventNums
        {
            /// <summary>
            /// Members count up from 1 with no gaps, so each value is its position: UnknownAlarm is
            /// 23 and IntruderDetected is 40.
            /// </summary>
            MotionDetected = 1,
            VideoLoss,
            InputAlarm,
            SensorAlarm,
            AccessGranted,
            AccessDenied,
            DoorForced,
            FireAlarm,
            PanicAlarm,
            Duress,
            DeviceArm,
            DeviceDisarm,
            TamperAlarm,
            HDDFull,
            DeviceShutdown,
            DevicePowerup,
            DeviceInvalidLogin,
            SystemEvent,
            TestAlarm,
            PersonDetected,
            VehicleDetected,
            ObjectDetected,
            UnknownAlarm,
            ObjectEntered,
            ObjectExited,
            ObjectAppeared,
            ObjectDisappeared,
            ObjectStopped,
            ObjectDwell,
            ObjectDirection,
            ObjectSpeed,
            ObjectAbandoned,
            ObjectRemoved,
            ObjectColour,
            Tailgaiting,
            LineCounter,
            LogicalEvent,
            ConfigChanged,
            CounterChanged,
            IntruderDetected
        }
        /// <summary>
        /// Strips every non-word character and parses the rest against ServerTypeEventNums,
        /// ignoring case, so "Motion Detected" and "motion-detected" both give 1; Enum.Parse also
        /// accepts a plain number, so "5" gives 5.
        /// </summary>
        private void DecodeEventType(string eventType, bool setUnknown)
        {
            try
            {
                if (eventType.Length > _maxLength)
                    eventType = eventType.Substring(0, _maxLength);

                this.ServerTypeEventNum = (int)Enum.Parse(typeof(ServerTypeEventNums), Regex.Replace(eventType, @"\W", ""), true); // be sure to remove any spaces!
            }
            catch (Exception)
            {
                // From XML (setUnknown true), an unrecognised type becomes 23 and is noted in
                // ExtraText as "Event Type: ..."; from the Subject line, the event number stays as
                // it was and the raw text is appended.
                if (setUnknown)
                {
                    // 23 is UnknownAlarm's position in the enum, so inserting members before it
                    // changes which member this value names.
                    this.ServerTypeEventNum = 23; // unknown alarm
                    if (!string.IsNullOrEmpty(eventType))
                    {
                        if (string.IsNullOrEmpty(this.ExtraText))
                            this.ExtraText = "Event Type: " + eventType;
                        else
                            this.ExtraText += " - Event Type: " + eventType;
                    }
                }
                else
                {
                    if (string.IsNullOrEmpty(this.ExtraText))
                        this.ExtraText = eventType;
                    else
                        this.ExtraText += " - " + eventType;
                }
            }
        }

        /// <summary>
        /// Each piece is cut to 500 characters before it is joined with " - "; empty text adds
        /// nothing.
        /// </summary>
        private void DecodeExtraText(string extraText)
        {
            if (extraText.Length > _maxLength)
                extraText = extraText.Substring(0, _maxLength);

            if (!string.IsNullOrEmpty(extraText))
            {
                if (string.IsNullOrEmpty(this.ExtraText))
                    this.ExtraText = extraText;
                else
                    this.ExtraText += " - " + extraText;
            }
        }

        /// <summary>
        /// DateTime.TryParse uses the current culture, so the same text can parse differently under
        /// other regional settings; a failed parse leaves DateTimeOnServer unchanged.
        /// </summary>
        private void DecodeDateTime(string dateTime)
        {
            DateTime dt;
            if (DateTime.TryParse(dateTime, out dt))
                DateTimeOnServer = dt;
        }

        /// <summary>
        /// Location, URL and Source follow one rule: text is cut to 500 characters, and empty text
        /// leaves the field as it was.
        /// </summary>
        private void DecodeLocation(string location)
        {
            if (location.Length > _maxLength)
                location = location.Substring(0, _maxLength);

            if (!string.IsNullOrEmpty(location))
                Location = location;
        }

        private void DecodeURL(string url)
        {
            if (url.Length > _maxLength)
                url = url.Substring(0, _maxLength);

            if (!string.IsNullOrEmpty(url))
                URL = url;
        }

        /// <summary>
        /// bool.TryParse accepts only true or false, in any letter case and with surrounding
        /// spaces, so values such as 1 or yes leave the field unchanged.
        /// </summary>
        private void DecodeIsTrouble(string trouble)
        {
            bool t = false;
            if (bool.TryParse(trouble, out t))
                IsTrouble = t;
        }
        private void DecodeUserID(string user)
        {
            int u;
            if (int.TryParse(user, out u))
                UserId = u;
        }

        private void DecodeSource(string source)
        {
            if (source.Length > _maxLength)
                source = source.Substring(0, _maxLength);

            if (!string.IsNullOrEmpty(source))
                Source = source;
        }

        private void DecodeIsRestore(string restore)
        {
            bool r = false;
            if (bool.TryParse(restore, out r))
                IsRestore = r;
        }

        private void DecodeSourceServerID(string sourceserver)
        {
            int ssid;
            if (int.TryParse(sourceserver, out ssid))
                SourceServerID = ssid;
        }

        private void DecodeAutoParkMinutes(string autopark)
        {
            int apark;
            if (int.TryParse(autopark, out apark))
                AutoParkMinutes = apark;
        }

        private void DecodeExpectedAlarmFailure(string expectedfail)
        {
            bool r = false;
            if (bool.TryParse(expectedfail, out r))
                ExpectedAlarmFailure = r;
        }

        private void DecodeInternalAlarm(string internalAlarm)
        {
            bool r = false;
            if (bool.TryParse(internalAlarm, out r))
                InternalAlarm = r;
        }
        #endregion
    }
}
