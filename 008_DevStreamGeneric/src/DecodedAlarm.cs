/*
 * Turns raw alarm text carrying an XML <Alarm> element into the inherited alarm fields.
 * DecodeMidaDexStandard cuts the first such element out of the data, walks its child elements and
 * passes each one's text to a private decoder picked by the lowercased element name. Each decoder
 * parses or trims its value and writes the field only when the value is usable, then bumps
 * AttributeCount. Compare uses that count to rank two decoded alarms by how fully they are
 * identified. The event-type and extra-text decoders both append to ExtraText, so their order in
 * the message shapes the final text.
 */
using System;
using MidaDex.Types;
using System.Xml;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace DevStreamGeneric
{
    public class DecodedAlarm : IncomingAlarm
    {
        /// <summary>
        /// Counts the child elements decoded successfully. Nothing here resets it, so a second
        /// decode on the same object adds to it, and an element repeated in one message counts each
        /// time.
        /// </summary>
        public int AttributeCount;

        /// <summary>
        /// Upper bound in characters for the text fields and the event-type string; longer values
        /// are cut to their first 500 characters.
        /// </summary>
        private int _maxLength = 500;
        /// <summary>
        /// Holds the number from a versioninfo element; text that fails to parse sets it to 0,
        /// since int.TryParse writes 0 on failure.
        /// </summary>
        private int _versionNumber = 1;

        /// <summary>
        /// These correspond to those defined in Event_Type table in MidaDex.
        /// </summary>
        public enum ServerTypeEventNums : int
        {
            /// <summary>
            /// Only this member is numbered; each later one is one higher, so VideoLoss is 2 and
            /// UnknownAlarm is 23, and inserting or reordering members shifts every value after
            /// that point.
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

        };

        /// <summary>
        /// Fills the fields directly without counting them, so AttributeCount starts at 0 whatever
        /// is passed.
        /// </summary>
        public DecodedAlarm(int serverId, int input1, int serverTypeEventNum)
        {
            this.ServerId = serverId;
            this.Input1 = input1;
            this.ServerTypeEventNum = serverTypeEventNum;
        }

        /// <summary>
        /// Checks how completely identified this alarm is in comparison to another
        /// Returns -ve if this alarm is less specific in how is is time,site,server identified
        /// Returns +ve if this alarm is more specific
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public int Compare(DecodedAlarm other)
        {
            // The result is the plain difference of the two counts: 5 against 3 gives 2, 3 against
            // 5 gives -2, equal counts give 0. A null other throws.
            if (this.AttributeCount == other.AttributeCount)
                return 0;

            return (this.AttributeCount - other.AttributeCount);
        }


        public bool DecodeMidaDexStandard( string data )
        {
            // Line breaks are removed first, so decoded text values never contain them; an
            // ExtraText spread over two lines arrives joined.
            data = data.Replace("\r", "").Replace("\n", "");


            // Clean the data of the outside clap trap "RECEIVE <length>\n
            
            Regex n = new Regex(@"<Alarm>.+?<\/Alarm>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            // The lazy pattern takes only the first <Alarm>...</Alarm> pair, so text before it is
            // dropped and any later alarm in the same data is ignored.
            Match m = n.Match(data);
            if (m.Success)
            {

                try
                {
                    XmlDocument _xmlDocument = new XmlDocument();
                    // With no resolver the loader does not fetch external DTDs or entities named
                    // in the message.
                    _xmlDocument.XmlResolver = null;
                    _xmlDocument.LoadXml(m.Groups[0].Value);

                    // The loaded text starts at <Alarm>, so its first child is the Alarm element
                    // itself.
                    XmlNode root = _xmlDocument.FirstChild;

                    foreach (XmlNode node in root.ChildNodes)
                    {
                        // Lowercasing lets <ServerID> and <serverid> reach the same decoder.
                        // Elements are handled in document order, which matters for ExtraText.
                        switch (node.Name.ToLower())
                        {
                            case "versioninfo":
                                int.TryParse(node.InnerText, out _versionNumber);
                                break;
                            case "serverid":
                                DecodeServerID(node.InnerText);
                                break;
                            case "input1":
                                DecodeInput1(node.InnerText);
                                break;
                            case "input2":
                                DecodeInput2(node.InnerText);
                                break;
                            case "eventtype":
                                DecodeEventType(node.InnerText, true);
                                break;
                            case "extratext":
                                DecodeExtraText(node.InnerText);
                                break;
                            case "datetime":
                                DecodeDateTime(node.InnerText);
                                break;
                            case "location":
                                DecodeLocation(node.InnerText);
                                break;
                            case "url":
                                DecodeURL(node.InnerText);
                                break;
                            case "istrouble": 
                                DecodeIsTrouble(node.InnerText);
                                break;
                            case "userid":
                                DecodeUserID(node.InnerText);
                                break;
                            case "isrestore":
                                DecodeIsRestore(node.InnerText);
                                break;
                            case "sourceserverid":
                                DecodeSourceServerID(node.InnerText);
                                break;
                            case "source":
                                DecodeSource(node.InnerText);
                                break;
                            case "autoparkminutes":
                                DecodeAutoParkMinutes(node.InnerText);
                                break;
                            case "expectedalarmfailure":
                                DecodeExpectedAlarmFailure(node.InnerText);
                                break;
                            case "internalalarm":
                                DecodeInternalAlarm(node.InnerText);
                                break;
                            default:
                                // Unknown elements are only traced and leave AttributeCount
                                // unchanged.
                                Trace.WriteLine("Unknown XML Element: " + node.Name + " - " + node.InnerText);
                                break;
                        }
                    }

                    // Each appended piece is cut separately, but the joined text can still pass
                    // the limit; two 400-character pieces give 803 characters, so the whole is cut
                    // to 500 here.
                    if (this.ExtraText.Length >= _maxLength)
                       this.ExtraText = this.ExtraText.Substring(0, _maxLength);
                        
                    return true;
                }
                catch (Exception e)
                {
                // Any failure, such as malformed XML, ends in false, but fields set by elements
                // decoded before the failure keep their new values.
                Trace.WriteLine("XML PARSE ERROR: " + e.ToString());
                }
                return false;
            }
            return false;
        }

        private void DecodeServerID(string serverID)
        {
            int result;
            // Non-numeric or out-of-range text such as 3000000000 fails to parse and leaves
            // ServerId as it was.
            if (int.TryParse(serverID, out result))
            {
                this.ServerId = result;
                AttributeCount++;
            }
        }

        private void DecodeInput1(string input1)
        {
            int result;
            if (int.TryParse(input1, out result))
            {
                this.Input1 = result;
                AttributeCount++;
            }
        }

        private void DecodeInput2(string input2)
        {
            int result;
            if (int.TryParse(input2, out result))
            {
                this.Input2 = result;
                AttributeCount++;
            }
        }

        private void DecodeEventType(string eventType, bool setUnknown)
        {
            //MidaDex uses the Alarm type name as event type while stories stored before 5.3 uses number.
            try
            {
                // Cutting before parsing means any text later appended to ExtraText is at most 500
                // characters.
                if (eventType.Length > _maxLength)
                    eventType = eventType.Substring(0, _maxLength);

                // Non-word characters are stripped and case is ignored, so "Motion Detected" and
                // "access-granted" map to 1 and 5. Enum.Parse also accepts numeric strings, so "3"
                // gives InputAlarm, and "99" is taken as 99 without an exception.
                this.ServerTypeEventNum = (int)Enum.Parse(typeof(ServerTypeEventNums), Regex.Replace( eventType, @"\W", string.Empty), true);
                AttributeCount++;
            }
            catch (Exception)
            {
                // Reached when no member matches, as with "Glass Break". The event becomes
                // UnknownAlarm (23) and the rejected text is kept in ExtraText as "Event Type:
                // Glass Break".
                if (setUnknown)
                {
                    this.ServerTypeEventNum = (int)ServerTypeEventNums.UnknownAlarm;
                    if (!string.IsNullOrEmpty(eventType))
                    {
                        if (string.IsNullOrEmpty(this.ExtraText))
                        {
                            this.ExtraText = "Event Type: " + eventType;
                        }
                        else
                        {
                            this.ExtraText += " - Event Type: " + eventType;
                        }
                    }
                    
                }
                else
                {
                    // Here the event number is left unchanged and the raw text is appended with
                    // only a " - " separator.
                    if (string.IsNullOrEmpty(this.ExtraText))
                    {
                        this.ExtraText = eventType;
                    }
                    else
                    {
                        this.ExtraText += " - " + eventType;
                    }
                }

            }

        }

        private void DecodeExtraText(string extraText)
        {

            if (extraText.Length > _maxLength)
                extraText = extraText.Substring(0, _maxLength);

            // Empty text is skipped and not counted. Otherwise it joins any existing ExtraText
            // with " - ", so an eventtype element placed before extratext yields "Event Type: X -
            // note".
            if (!string.IsNullOrEmpty(extraText))
            {
                if (string.IsNullOrEmpty(this.ExtraText))
                {
                    this.ExtraText = extraText;
                }
                else
                {
                    this.ExtraText += " - " + extraText;
                }
                AttributeCount++;
            }
        }

        private void DecodeDateTime(string dateTime)
        {
            DateTime decoded;
            // DateTime.TryParse follows the current culture, so one string can parse differently
            // on differently configured machines. On failure DateTimeOnServer is left unchanged.
            if (DateTime.TryParse(dateTime, out decoded))
            {
                this.DateTimeOnServer = decoded;
                AttributeCount++;
            }
        }

        private void DecodeLocation(string location)
        {
            if (location.Length > _maxLength)
                location = location.Substring(0, _maxLength);

            // A repeated location element overwrites the earlier value but still adds to
            // AttributeCount.
            if (!string.IsNullOrEmpty(location))
            {
                this.Location = location;
                AttributeCount++;
            }
        }

        private void DecodeURL(string url)
        {
            if (url.Length > _maxLength)
                url = url.Substring(0, _maxLength);

            if (!string.IsNullOrEmpty(url))
            {
                this.URL = url;
                AttributeCount++;
            }
        }

        private void DecodeIsTrouble(string trouble)
        {
            bool result = false;
            // bool.TryParse accepts only "true" or "false" in any case, with surrounding spaces;
            // "1" or "yes" fail and leave IsTrouble unchanged.
            if (bool.TryParse(trouble, out result))
            {
                this.IsTrouble = result;
                AttributeCount++;
            }
        }

        private void DecodeUserID(string user)
        {
            int result;
            if (int.TryParse(user, out result))
            {
                this.UserId = result;
                AttributeCount++;
            }
        }

        private void DecodeSource(string source)
        {
            if (source.Length > _maxLength)
                source = source.Substring(0, _maxLength);

            if (!string.IsNullOrEmpty(source))
            {
                this.Source = source;
                AttributeCount++;
            }
        }

        private void DecodeIsRestore(string restore)
        {
            bool result = false;
            if (bool.TryParse(restore, out result))
            {
                this.IsRestore = result;
                AttributeCount++;
            }
        }

        private void DecodeSourceServerID(string sourceserver)
        {
            int result;
            if (int.TryParse(sourceserver, out result))
            {
                this.SourceServerID = result;
                AttributeCount++;
            }
        }

        private void DecodeAutoParkMinutes(string autopark)
        {
            int result;
            if (int.TryParse(autopark, out result))
            {
                this.AutoParkMinutes = result;
                AttributeCount++;
            }

        }

        private void DecodeExpectedAlarmFailure(string expectedfail)
        {
            bool result = false;
            if (bool.TryParse(expectedfail, out result))
            {
                this.ExpectedAlarmFailure = result;
                AttributeCount++;
            }
        }

        private void DecodeInternalAlarm(string internalAlarm)
        {
            bool result = false;
            if (bool.TryParse(internalAlarm, out result))
            {
                this.InternalAlarm = result;
                AttributeCount++;
            }
        }



    }
}
