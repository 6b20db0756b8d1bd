using System.Linq;
using System.Xml.Serialization;

namespace MidaDex.Proxy
{
    /// <summary>
    /// Camera meta data. This is metadata received from the VMS in XML format
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [XmlRoot("Camera")]
    public class MetaCamera : Metadata
    {
        /// <summary>
        /// General quality enumeration
        /// </summary>
        public enum Qualities : int
        {            
            /// <summary>
            /// Lowest quality
            /// </summary>
            Lowest = 0,
            /// <summary>
            /// Low quality
            /// </summary>
            Low = 1,
            /// <summary>
            /// Medium quality
            /// </summary>
            Default = 2,
            /// <summary>
            /// Medium quality
            /// </summary>
            Medium = 2,
            /// <summary>
            /// High quality
            /// </summary>
            High = 3,
            /// <summary>
            /// Highest quality
            /// </summary>
            Highest = 4
        }

        /// <summary>
        /// General speed enumeration
        /// </summary>
        public enum Speeds : int
        {
            /// <summary>
            /// The slowest speed
            /// </summary>
            Slowest = 0,
            /// <summary>
            /// Low speed
            /// </summary>
            Slow = 1,
            /// <summary>
            /// Default (medium) speed
            /// </summary>
            Default = 2,
            /// <summary>
            /// Medium speed
            /// </summary>
            Medium = 2,
            /// <summary>
            /// Fast speed
            /// </summary>
            Fast = 3,
            /// <summary>
            /// Fastest speed
            /// </summary>
            Fastest = 4
        }

        #region Generics
        /// <summary>
        /// Standard constructor
        /// </summary>
        public MetaCamera()
            : base()
        {
            // Default and Medium share the value 2, so a camera starts at medium quality and
            // speed.
            _quality = Qualities.Default;
            _telemSpeed = Speeds.Default;
            _telemQuality = Qualities.Default;
            // A value of -1 is set here as the starting telem server id, before any value is read
            // from the XML.
            _telemServerID = -1;
            // Presets start as an empty list, never null, unless a null is later assigned.
            _presets = new MetaPresetList();
        }
        #endregion

        #region Instance vars
        /// <summary>
        /// Camera quality
        /// </summary>
        private Qualities _quality;
        /// <summary>
        /// The telem server id
        /// </summary>
        private int _telemServerID;
        /// <summary>
        /// Telemetry PTZ speed
        /// </summary>
        private Speeds _telemSpeed;
        /// <summary>
        /// Telemtry PTZ quality
        /// </summary>
        private Qualities _telemQuality;
        /// <summary>
        /// Preset metadata list
        /// </summary>
        private MetaPresetList _presets;
        #endregion

        #region Properties
        /// <summary>
        /// Camera quality
        /// </summary>
        [XmlElement("Qual")]
        public Qualities Quality 
        {
            // Serialized as the Qual element. Default and Medium share a value, so either name may
            // be written.
            get { return _quality; }
            set { _quality = value; }
        }
        /// <summary>
        /// The telem server id
        /// </summary>
        public int TelemServerID
        {
            get { return _telemServerID; }
            set { _telemServerID = value; }
        }
        /// <summary>
        /// Telemetry PTZ speed
        /// </summary>
        public Speeds TelemSpeed 
        {
            get { return _telemSpeed; }
            set { _telemSpeed = value; }
        }
        /// <summary>
        /// Telemetry PTZ quality
        /// </summary>
        [XmlElement("TelemQual")]
        public Qualities TelemQuality
        {
            // Serialized as the TelemQual element rather than by the property name.
            get { return _telemQuality; }
            set { _telemQuality = value; }
        }
        /// <summary>
        /// The presets collection
        /// </summary>
        public MetaPresetList Presets
        {
            get { return _presets; }
            set { _presets = value; }
        }
        #endregion
    }
}
