/*
 * Converts a device's feature list to and from a small XML document whose root is Audio and whose
 * Features element holds one child element per feature, named after the feature with its value as
 * text. FromXML fills Features from such text and ToXML builds that text back from Features; both
 * swallow every exception.
 */
using System.Xml;
using System.Collections.Generic;

namespace MidaDex.Devices
{
	public class AudioMetaData : DeviceMetaData
	{
		public void FromXML(string data)
		{
			try
			{
				if(data != "")
				{
					XmlDocument doc = new XmlDocument();
					// With the resolver cleared, LoadXml does not fetch any external resources the
					// text refers to.
					doc.XmlResolver = null;
					doc.LoadXml(data);
					if(doc.ChildNodes[0].Name == "Audio")
					{
						foreach(XmlNode node in doc.ChildNodes[0].ChildNodes) // process each directive
						{
								switch(node.Name)
								{
								case "Features":
									List<DeviceFeature> features = new List<DeviceFeature>();
									foreach(XmlNode f in node.ChildNodes)
									{
										DeviceFeature feat = new DeviceFeature();
										feat.Name = f.Name;
										feat.Value = f.InnerText;
										features.Add(feat);
									}
									// Features is replaced only once a whole Features element has
									// been read, so text that fails to load leaves the earlier
									// array as it was.
									this.Features = features.ToArray();
									break;
								}
						}
					}
				}
			}
			catch{}
		}


		public string ToXML()
		{
			string xml = "";
			try
			{
				// With no features the result is an empty string, which FromXML in turn skips.
				if(this.Features!= null && this.Features.Length > 0)
				{
					xml += "<Audio>";
					xml += "<Features>";
					foreach(DeviceFeature feat in this.Features)
					{
						if(feat.Value != "")
							xml += "<" + feat.Name + ">" + System.Security.SecurityElement.Escape(feat.Value) + "</" + feat.Name + ">";
						else xml += "<" + feat.Name + "/>";
					}
					xml += "</Features>";
					xml += "</Audio>";
				}
			}
			catch{}
			return xml;
		}
	}
}
