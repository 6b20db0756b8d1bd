using System;

namespace MidaDex.Devices
{
    /// <summary>
    /// Data event arguments
    /// </summary>
    public sealed class DeviceDataEventArgs: System.EventArgs
    {
        /// <summary>
        /// Holds a reference to the caller's array; Start and Count select the relevant slice
        /// within it.
        /// </summary>
        private byte[] _data;
        private int _start;
        private int _count;
        private DeviceDataFormat _format;
        private int _source;

        /// <summary>
        /// Zero unless the seven-argument constructor or the setter supplies it.
        /// </summary>
        private int _width;
        /// <summary>
        /// Used when placing the data directly onto the screen, (not used elsewhere) this is the width of the YUV image
        /// placed in the data blob.
        /// </summary>
        public int Width
        {
            get { return this._width; }
            set { this._width = value; }
        }

        private int _height;
        /// <summary>
        /// Used when placing the data directly onto the screen, (not used elsewhere) this is the height of the YUV image
        /// placed in the data blob.
        /// </summary>
        public int Height
        {
            get { return this._height; }
            set { this._height = value; }
        }
        

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">Data</param>
        /// <param name="format">Format</param>
        /// <param name="source">Source</param>
        public DeviceDataEventArgs(byte[] data, DeviceDataFormat format, int source)
            : this(data, format, source, 0, data.Length)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">Data</param>
        /// <param name="format">Format</param>
        /// <param name="source">Source</param>
        /// <param name="start">Start</param>
        /// <param name="count">Count</param>
        public DeviceDataEventArgs(byte[] data, DeviceDataFormat format, int source, int start, int count)
        {
            // Start and Count are stored as given, with no check against the array length.
            this._data = data;
            this._format = format;
            this._source = source;
            this._start = start;
            this._count = count;
        }
        
        /// <summary>
        /// Adds image dimensions to the slice constructor for data drawn straight to the screen.
        /// </summary>
        public DeviceDataEventArgs(byte[] data, DeviceDataFormat format, int source, int start, int count, int width, int height)
            : this(data, format, source, start, count)
        {
            this.Width = width;
            this.Height = height;
        }

        /// <summary>
        /// Retrieve the data
        /// </summary>
        /// <returns>Data</returns>
        public byte[] GetData()
        {
            // Returns the same array, not a copy, so changes by a handler are seen by others.
            return _data;
        }

        /// <summary>
        /// Start index
        /// </summary>
        public int Start
        {
            get { return _start; }
        }

        /// <summary>
        /// Number of bytes
        /// </summary>
        public int Count
        {
            get { return _count; }
        }

        /// <summary>
        /// Format
        /// </summary>
        public DeviceDataFormat Format
        {
            get { return _format; }
        }

        /// <summary>
        /// Source ID
        /// </summary>
        public int Source
        {
            get { return _source; }
        }
    }

}
