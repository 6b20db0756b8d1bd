namespace MidaDex.Types.Meta
{
    using System.Diagnostics;
    using System.Xml.Serialization;
    
    /// <summary>
    /// Метаданные видеокамеры
    /// </summary>
    [XmlRoot("Camera")]
    [DebuggerStepThrough]
    public class MetaCamera : Metadata
    {
        /// <summary>
        /// Допустимые значения качества видеосигнала
        /// при регистрации
        /// </summary>
        public enum Qualities
        {
            /// <summary>
            /// Оставить по умолчанию
            /// </summary>
            Default = -1,

            /// <summary>
            /// Низкое
            /// </summary>
            Lowest = 0,
            
            
            /// <summary>
            /// Ниже среднего
            /// </summary>
            Low = 1,
            
            /// <summary>
            /// Среднее
            /// </summary>
            Medium = 2, 
            
            /// <summary>
            /// Выше среднего
            /// </summary>
            High = 3,
            
            /// <summary>
            /// Высокое
            /// </summary>
            Highest = 4,
        }

        /// <summary>
        /// Допустимые значения скорости поворота
        /// PTZ-конфигурация
        /// </summary>
        public enum Speeds
        {
            /// <summary>
            /// Оставить по умолчанию
            /// </summary>
            Default = -1,
            
            /// <summary>
            /// Самая низкая скорость
            /// </summary>
            Slowest = 0,
            
            /// <summary>
            /// Низкая скорость
            /// </summary>
            Slow,
            
            /// <summary>
            /// Средняя скорость
            /// </summary>
            Medium,

            /// <summary>
            /// Высокая скорость
            /// </summary>
            Fast,

            /// <summary>
            /// Самая высокая скорость
            /// </summary>
            Fastest
        };

        /// <summary>
        /// Both quality fields start at Default (-1), not at Lowest, which is the zero value of the
        /// enum.
        /// </summary>
        private Qualities _quality;
        /// <summary>
        /// -1 marks that no serial port is assigned, so commands have no route to the camera until
        /// this is set.
        /// </summary>
        private int _telemServerID;
        private Speeds _telemSpeed;
        private Qualities _telemQuality;
        /// <summary>
        /// Built in the constructor so the list is never null after construction, but the setter
        /// can still store null.
        /// </summary>
        private MetaPresetList _presets;

        /// <summary>
        /// Конструктор метаданных камеры
        /// </summary>
        public MetaCamera():base()
        {
            // Without these assignments every enum would start at its zero value (Lowest,
            // Slowest), which would force the lowest settings instead of leaving device defaults.
            _quality = Qualities.Default;
            _telemSpeed = Speeds.Default;
            _telemQuality = Qualities.Default;
            _telemServerID = -1;
            // XmlSerializer creates the object through this parameterless constructor, so these
            // defaults also apply to elements missing from the XML.
            _presets = new MetaPresetList();
        }

        /// <summary>
        /// Качество просмотра транслируемого видеосигнала
        /// </summary>
        [XmlElement("Qual")]
        public Qualities Quality
        {
            get
            { return _quality; }
            set
            { _quality = value; }
        }

        /// <summary>
        /// Уникальный идентификатор последовательного порта сервера,
        /// через который передается команды сервера камере.
        /// </summary>
        public int TelemServerID
        {
            get
            { return _telemServerID; }
            set
            { _telemServerID = value; }
        }

        /// <summary>
        /// Скорость управления панорамированием и наклоном
        /// </summary>
        public Speeds TelemSpeed
        {
            get
            { return _telemSpeed; }
            set
            { _telemSpeed = value; }
        }

        /// <summary>
        /// Качество просмотра системного видеосигнала
        /// </summary>
        [XmlElement("TelemQual")]
        public Qualities TelemQuality
        {
            get
            { return _telemQuality; }
            set
            { _telemQuality = value; }
        }

        /// <summary>
        /// Конфигурации
        /// </summary>
        public MetaPresetList Presets
        {
            get
            { return _presets; }
            set
            { _presets = value; }
        }
    }
}
