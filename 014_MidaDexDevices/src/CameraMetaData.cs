/*
 * Converts camera settings (image quality, whether PTZ is present, PTZ speed and a list of named
 * features) to and from an XML string whose root is a Camera element. FromXML overwrites only the
 * values whose elements are present, so the constructor's defaults survive for missing ones. ToXML
 * builds the string by concatenation. Both methods swallow every exception.
 */
using System;
using System.Xml;
using System.Collections.Generic;

namespace MidaDex.Devices
{
	/// <summary>
	/// Summary description for CameraMetaData.
	/// </summary>
	public class CameraMetaData : DeviceMetaData
	{
		private QualityMeta _quality;
		public QualityMeta Quality
		{
			get { return _quality; }
			set { _quality = value; }
		}

		private bool _hasPTZ;
		public bool HasPTZ
		{
			get { return _hasPTZ; }
			set { _hasPTZ = value; }
		}

		private SpeedMeta _speed;
		public SpeedMeta PTZSpeed
		{
			get { return _speed; }
			set { _speed = value; }
		}

		public CameraMetaData()
		{
			// Defaults here remain in effect when FromXML finds no Qual or TelemSpeed element.
			this.Quality = QualityMeta.Default;
			this.PTZSpeed = SpeedMeta.Default;
		}

		public void FromXML(string data)
		{
			try
			{
				if (data != "")
				{
					XmlDocument xmlDoc = new XmlDocument();
					xmlDoc.LoadXml(data);
					// The Camera element must be the document's first node; otherwise nothing is
					// read.
					if (xmlDoc.ChildNodes[0].Name == "Camera")
					{
						foreach (XmlNode node in xmlDoc.ChildNodes[0].ChildNodes)
						{
							switch (node.Name)
							{
								case "TelemServerID":
									// TelemServerID "0" means PTZ is present and any other text
									// means none, matching the 0 and -1 that ToXML writes.
									HasPTZ = false;
									if (node.InnerText == "0")
										HasPTZ = true;
									break;
								case "Qual":
									// Enum.Parse throws on an unknown name, which ends the loop
									// with earlier elements already applied.
									this.Quality = (QualityMeta)Enum.Parse(typeof(QualityMeta), node.InnerText);
									break;
								case "TelemSpeed":
									this.PTZSpeed = (SpeedMeta)Enum.Parse(typeof(SpeedMeta), node.InnerText);
									break;
								case "Features":
									// The whole Features array is replaced, taking each child's
									// element name as Name and its text as Value.
									List<DeviceFeature> deviceFeatures = new List<DeviceFeature>();
									foreach (XmlNode featureNode in node.ChildNodes)
									{
										DeviceFeature deviceFeature = new DeviceFeature();
										deviceFeature.Name = featureNode.Name;
										deviceFeature.Value = featureNode.InnerText;
										deviceFeatures.Add(deviceFeature);
									}
									this.Features = deviceFeatures.ToArray();
									break;
							}
						}
					}
				}
			}
			catch
			{
			}
		}

		public string ToXML()
		{
			string xml = "";
			try
			{
				xml = xml + "<Camera>";
				xml = xml + "<Qual>" + this.Quality.ToString() + "</Qual>";
				if (this.HasPTZ == true)
				{
					xml = xml + "<TelemServerID>0</TelemServerID>";
				}
				else
				{
					xml = xml + "<TelemServerID>-1</TelemServerID>";
				}
				xml = xml + "<TelemSpeed>" + this.PTZSpeed.ToString() + "</TelemSpeed>";
				xml = xml + "<TelemQual>Default</TelemQual><Presets />";
				// With null or no features no Features element is written, so FromXML keeps its
				// existing Features.
				if (this.Features != null)
				{
					if (this.Features.Length > 0)
					{
						xml = xml + "<Features>";
						foreach (DeviceFeature feature in this.Features)
						{
							if (feature.Value != "")
							{
								// Feature names become element names and are not escaped,
								// so they can produce invalid XML.
								xml = xml + "<" + feature.Name + ">" + System.Security.SecurityElement.Escape(feature.Value) + "</" + feature.Name + ">";
							}
							else
							{
								// An empty value is written as a self-closing element, which
								// FromXML reads back as "".
								xml = xml + "<" + feature.Name + "/>";
							}
						}
						xml = xml + "</Features>";
					}
				}
				xml = xml + "</Camera>";
			}
			catch
			{
			}
			return xml;
		}
	}
}
