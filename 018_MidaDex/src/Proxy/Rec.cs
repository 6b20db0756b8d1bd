using System.Xml.Serialization;

namespace MidaDex.Proxy
{
    /// <summary>
    /// Recorder settings of a response action, kept as metadata XML ("Rec") in the database.
    /// </summary>
    [XmlRoot("Rec")]
    public class Rec : Metadata
    {
        public string Quality { get; set; }
        public int NumImages { get; set; }
        public int Preset { get; set; }
        public bool RecordPrealarm { get; set; }

        public Rec()
        {
            Quality = "Default";
        }
    }
}
