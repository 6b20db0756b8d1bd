/*
 * Turns an object of any class derived from Metadata into an XML string and back, using
 * XmlSerializer keyed to the runtime type so the derived class's own properties and root name are
 * written. Export with no argument drops the XML declaration and the namespace attributes on the
 * root, giving a shorter string; Export(true) keeps them. Import needs the concrete type supplied
 * by the caller and casts the result back to Metadata. The nested attribute classes only store a
 * line count, an integer range or a no-value object for properties they are placed on.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using System.Xml;
using System.IO;
using MidaDex.Proxy;


namespace MidaDex.Proxy
{
    #region Metadata

    public class Metadata
    {
        // Attrubutes
        [AttributeUsage(AttributeTargets.Property)]
        public sealed class MultilineAttribute : Attribute
        {
            private int _lines;
            public MultilineAttribute() { }
            public MultilineAttribute(int lines) { _lines = lines; }
            public int Lines { get { return _lines; } }
        }
        [AttributeUsage(AttributeTargets.Property)]
        public sealed class IntRangeAttribute : Attribute
        {
            private int _min;
            private int _max;
            public IntRangeAttribute(int min, int max) { _min = min; _max = max; }
            public int Min { get { return _min; } }
            public int Max { get { return _max; } }
        }
        [AttributeUsage(AttributeTargets.Property)]
        public sealed class NoValueAttribute : Attribute
        {
            private Object _noVal;
            public NoValueAttribute(Object noValue) { _noVal = noValue; }
            public Object NoValue { get { return _noVal; } }
        }


        // XML Serialization
        public string Export()
        {
            return Export(false);
        }



        public string Export(bool keepHeader)
        {
            // GetType() gives the derived type, so a MetaPreset serializes under its own root
            // element "Pre".
            XmlSerializer serial = new XmlSerializer(this.GetType());

            // Generate the XML string with standard format

            StringBuilder buf = new StringBuilder();
            StringWriter wr = new StringWriter(buf);
            XmlTextWriter xw = new XmlTextWriter(wr);

            // No indentation keeps the output on one line, so the text searches below see the root
            // tag as one compact run.
            xw.Formatting = Formatting.None;
            serial.Serialize(xw, this);

            // Closing the writers flushes them; buf is read only after that.
            xw.Close();
            wr.Close();

            string xmlStr = buf.ToString();
            if (!keepHeader)
            {
                int pos = xmlStr.IndexOf("?>");
                if (pos > -1)
                {
                    xmlStr = xmlStr.Substring(pos + 2).Trim();
                }

                // Get rid of namespace tags, to reduce sending size and to avoid method issue in SOAP parsing
                int begPos = xmlStr.IndexOf("xmlns");
                if (begPos > -1)
                {
                    // For "<Pre xmlns:xsi=.. xmlns:xsd=..>", removal starts at the space before
                    // "xmlns" and stops just before the first ">", leaving "<Pre>".
                    int endPos = xmlStr.IndexOf(">");
                    xmlStr = xmlStr.Remove(begPos - 1, endPos - begPos + 1);
                }
            }
            return xmlStr;
        }



        // XML Deserialization
        public static Metadata Import(string xmlData, Type type)
        {
            // The type must be Metadata or derived from it, or the cast below throws
            // InvalidCastException.
            XmlSerializer serial = new XmlSerializer(type);
            StringReader rdr = new StringReader(xmlData);
            object obj = serial.Deserialize(rdr);
            rdr.Close();

            return (Metadata)obj;
        }
    }
    #endregion
}
