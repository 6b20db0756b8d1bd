/*
 * Holds a video recorder's settings, which serialize to XML under the root element "Rec":
 * recording quality (reusing the camera's quality enum), an image count, a preset number and a
 * pre-alarm recording flag.
 */
namespace MidaDex.Types.Meta
{
    using System.Diagnostics;
    using System.Xml.Serialization;

    /// <summary>
    /// Метаданные видеорегистратора
    /// </summary>
    [DebuggerStepThrough]
    [XmlRoot("Rec")]
    public class MetaRecorder : Metadata
    {
        private MetaCamera.Qualities _qual;
        /// <summary>
        /// Has no initializer, so the image count is 0 until it is set.
        /// </summary>
        private int _numImages;
        private int _preset = 0;
        private bool _recordPrealarm = false;

        public MetaRecorder():base()
        {
            // Default (-1) means the recorder's own quality setting is left as it is.
            _qual = MetaCamera.Qualities.Default;
        }

        /// <summary>
        /// Has no XmlElement attribute, so XmlSerializer writes it under the element name Quality,
        /// not "Qual" as MetaCamera does.
        /// </summary>
        public MetaCamera.Qualities Quality
        {
            get
            { return _qual; }
            set
            { _qual = value; }
        }

        public int NumImages
        {
            get
            { return _numImages; }
            set
            { _numImages = value; }
        }

        public int Preset
        {
            get
            { return _preset; }
            set
            { _preset = value; }
        }

        public bool RecordPrealarm
        {
            get { return _recordPrealarm; }
            set { _recordPrealarm = value; }
        }
    }
}
