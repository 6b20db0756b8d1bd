using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Text;

namespace MidaDex.Types.Meta
{
	/// <summary>
	/// Base for settings objects that round-trip through XmlSerializer; derived types need a public
	/// parameterless constructor for that to work.
	/// </summary>
	public class Metadata
	{
		public string Export() { return Export(false); }
		public string Export(bool keepHeader)
		{
			XmlSerializer x = new XmlSerializer(this.GetType());
			StringBuilder sb = new StringBuilder();
			StringWriter sw = new StringWriter(sb);
			XmlTextWriter xw = new XmlTextWriter(sw);
			// No indentation, so the whole document comes out on one line and the string trimming
			// below works on a single root tag.
			xw.Formatting = Formatting.None;
			x.Serialize(xw, this);
			xw.Close(); sw.Close();

			string str = sb.ToString();
			if(!keepHeader)
			{
				//get rid of xml header
				int i = str.IndexOf("?>");
				if(i > -1) str = str.Substring(i+2).Trim();

				//get rid of all namespace declarations
				i = str.IndexOf("xmlns");
				// All xmlns declarations sit on the root tag and run up to its first ">", so one
				// Remove clears them all. Starting at i-1 also drops the space before them, e.g.
				// "<IO xmlns:a=\"..\">" becomes "<IO>".
				if(i > -1)
				{
					int j = str.IndexOf(">");
					str = str.Remove(i-1, (j-i)+1);
				}
			}
			return str;
		}

		/// <summary>
		/// Throws InvalidOperationException on malformed XML, and InvalidCastException if type does
		/// not derive from Metadata.
		/// </summary>
		public static Metadata Import(string xmlData, Type type)
		{
			XmlSerializer x = new XmlSerializer(type);
			StringReader sr = new StringReader(xmlData);
			object obj = x.Deserialize(sr);
			sr.Close();
			return (Metadata)obj;
		}

		/// <summary>
		/// Metadata attribute.  Used to designate text box requires
		/// multiple lines when drawing the group control.
		/// </summary>
		[AttributeUsage(AttributeTargets.Property)]
		public sealed class MultilineAttribute : Attribute
		{
			private int _lines;

			public MultilineAttribute() : base() {}
			public MultilineAttribute(int lines) : base()
			{
				_lines = lines;
			}

			public int Lines { get { return _lines; } }
		}

		/// <summary>
		/// Metadata attribute.  Used to designate restrictions of numeric
		/// holding properties
		/// </summary>
		[AttributeUsage(AttributeTargets.Property)]
		public sealed class IntRangeAttribute : Attribute
		{
			private int _min, _max;

			public IntRangeAttribute(int min, int max) : base()
			{
				_min = min;
				_max = max;
			}

			public int Min { get { return _min; } }
			public int Max { get { return _max; } }
		}

		/// <summary>
		/// Metadata attribute (holds "no value").  Used to designate
		/// "no value" in the event of numeric range values being returned.
		/// </summary>
		[AttributeUsage(AttributeTargets.Property)]
		public sealed class NoValueAttribute : Attribute
		{
			private object _noVal;

			public NoValueAttribute(object noValue) : base()
			{
				_noVal = noValue;
			}
			public object NoValue { get { return _noVal; } }
		}
	}
}
