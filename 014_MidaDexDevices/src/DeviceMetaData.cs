/*
 * Keeps a device's named features and, for relays, a default state and output type that can be
 * saved to and loaded from a small XML string. ToXML writes a Relay root holding DefaultState, an
 * optional RelayType and an optional Features element. FromXML reads that same shape back, turning
 * each child element's name and text into a feature's name and value. Both methods catch every
 * exception, so a failure gives a partial result instead of an error.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Security;

namespace MidaDex.Devices {
    public class DeviceMetaData {
        /// <summary>
        /// This array is replaced rather than grown in place by AddFeature and FromXML. A caller
        /// still holding the old array does not see later additions.
        /// </summary>
        private DeviceFeature[] _features;

        public DeviceFeature[] Features {
            get { return this._features; }
            set { this._features = value; }
        }

        /// <summary>
        /// Appends feature unless one with the same Name already exists, compared with ordinal,
        /// case-sensitive ==. A duplicate is dropped and the existing feature's value is kept. The
        /// list is rebuilt into a new array each time. When features already exist, feature must
        /// not be null, because its Name is read.
        /// </summary>
        public void AddFeature(DeviceFeature feature) {
            bool exists;
            List<DeviceFeature> temp;
            if (this.Features != null && this.Features.Length > 0) {
                exists = false;
                temp = new List<DeviceFeature>(this.Features);
                foreach (DeviceFeature df in temp) {
                    if (df.Name == feature.Name) {
                        exists = true;
                        break;
                    }
                }

                if (!exists) {
                    temp.Add(feature);
                    this.Features = temp.ToArray();
                }
            } else {
                // With no features yet, the new one is added without a duplicate check.
                temp = new List<DeviceFeature>();
                temp.Add(feature);
                this.Features = temp.ToArray();
            }
        }
    }

    public class RelayMetaData : DeviceMetaData {
        bool _defaultState;
        OutputType _outputtype;

        public bool DefaultState {
            get { return _defaultState; }
            set { _defaultState = value; }
        }

        public OutputType RelayType {
            get { return _outputtype; }
            set { _outputtype = value; }
        }

        /// <summary>
        /// Loads settings from XML shaped like ToXML's output. Only the elements present are
        /// applied, so a missing RelayType or Features element leaves the current value as it was.
        /// Empty input does nothing. Null or malformed XML, or any other exception, is swallowed
        /// and leaves whatever was set before the failure.
        /// </summary>
        public void FromXML(string data) {

            try {
                if (data != "") {
                    XmlDocument _doc = new XmlDocument();
                    // A null resolver keeps the document from fetching external DTDs or entities
                    // while loading.
                    _doc.XmlResolver = null;
                    _doc.LoadXml(data);

                    // Only the document's first child is checked. Input that begins with an XML
                    // declaration or a comment has that node as ChildNodes[0], and nothing is
                    // read.
                    if (_doc.ChildNodes[0].Name == "Relay") {
                        foreach (XmlNode x in _doc.ChildNodes[0].ChildNodes) {
                            switch (x.Name) {
                                case "DefaultState":
                                    bool tempbool = false;
                                    // Text that is not a valid boolean, such as "yes", falls back
                                    // to false.
                                    if (!bool.TryParse(x.InnerText, out tempbool))
                                        DefaultState = false;
                                    else
                                        DefaultState = tempbool;
                                    break;
                                case "RelayType":
                                    // This is an exact, case-sensitive match. "Output" selects
                                    // Output; anything else, including "output", selects Reader.
                                    if (x.InnerText == "Output")
                                        RelayType = OutputType.Output;
                                    else
                                        RelayType = OutputType.Reader;
                                    break;
                                case "Features":
                                    // The list is built from scratch and replaces Features
                                    // wholesale, bypassing AddFeature, so duplicate names in the
                                    // XML are kept.
                                    List<DeviceFeature> tempfeatures = new List<DeviceFeature>();
                                    foreach (XmlNode node in x.ChildNodes) {
                                        DeviceFeature tempfeature = new DeviceFeature();
                                        tempfeature.Name = node.Name;
                                        tempfeature.Value = node.InnerText;
                                        tempfeatures.Add(tempfeature);
                                    }

                                    this.Features = tempfeatures.ToArray();
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
            } catch {

            }
        }

        /// <summary>
        /// Counterpart of FromXML. Names are inserted without escaping, so they must already be
        /// valid XML names; values are escaped as XML text.
        /// </summary>
        public string ToXML() {
            string val = "";
            // Any exception while building is swallowed, and the string built up to that point is
            // returned.
            try {
                val += "<Relay>";
                // Lowercasing bool.ToString gives "true" or "false", which FromXML's bool.TryParse
                // accepts.
                val += "<DefaultState>" + this.DefaultState.ToString().ToLower() + "</DefaultState>";
                // RelayType is written only for Output. For Reader it is left out, and FromXML
                // then keeps the relay's current RelayType instead of setting Reader.
                if (this.RelayType == OutputType.Output) {
                    val += "<RelayType>Output</RelayType>";
                }

                // A null or empty feature list writes no Features element at all.
                if (this.Features != null && this.Features.Length > 0) {
                    val += "<Features>";
                    foreach (DeviceFeature df in this.Features) {
                        // An empty value becomes a self-closing element, which FromXML reads back
                        // as empty InnerText. For example, a feature named Beep with value ""
                        // round-trips as <Beep/>.
                        if (df.Value != "") {
                            val += "<" + df.Name + ">" + SecurityElement.Escape(df.Value) + "</" + df.Name + ">";
                        } else {
                            val +="<" + df.Name + "/>";
                        }
                    }
                    val += "</Features>";
                }
                val += "</Relay>";
            } catch {

            }
            return val;
        }
    }
}
