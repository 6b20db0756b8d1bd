using System;
using DeviceProxyIPC;
using System.ServiceModel;

namespace MidaDex.Proxy
{
    /// <summary>
    /// This class encapsulates a client connection to a worker. It is separate because it was envisaged that we would be handling multiple local proxy connections
    /// </summary>
    public class LocalProxyConnection
    {
        /// <summary>
        /// The host name of the local proxy channel. This can be an IP address.
        /// </summary>
        private string _host;
        /// <summary>
        /// The communication channel for the local proxy
        /// </summary>
        private ILocalProxyChannel _localProxyCommunicationChannel;
        /// <summary>
        /// A flag indicating whether we should send media data. This is set during instance creation as well as by its setter
        /// </summary>
        private bool _sendMediaData;
        /// <summary>
        /// A flag indicating whether we have sent the metadata
        /// </summary>
        private bool _metaDataSent;
        /// <summary>
        /// A flag indicating whether we have sent the audio meta data
        /// </summary>
        private bool _audioHeaderSent;
        /// <summary>
        /// A flag indicating whether we have sent the video meta data
        /// </summary>
        private bool _videoHeaderSent;

        /// <summary>
        /// Standard constructor
        /// </summary>
        public LocalProxyConnection()
        {
            // A new connection has no channel and has sent no headers, so the first header of each
            // kind must still be sent.
            _sendMediaData = false;
            _metaDataSent = false;
            _audioHeaderSent = false;
            _videoHeaderSent = false;
        }

        /// <summary>
        /// Reset the sent flags
        /// </summary>
        public void Reset()
        {
            // Only the sent flags are cleared; the channel, host and media flag stay as they are,
            // so the same channel can be sent fresh headers.
            _metaDataSent = false;
            _audioHeaderSent = false;
            _videoHeaderSent = false;
        }
        /// <summary>
        /// Called to send a header tag
        /// </summary>
        /// <param name="data">The data to send</param>
        /// <param name="type">The type of data (OBJECT, AUDIO or VIDEO)</param>
        public void SendHeaderTag(byte[] data, ProxyDataType type)
        {
            // Without a channel nothing is sent and the flags keep their values, so a header tried
            // before a channel is set will not count as sent.
            if (_localProxyCommunicationChannel != null)
            {
                try
                {
                    // The flag is set only after the call returns, so a header counts as sent only
                    // when the channel took it.
                    _localProxyCommunicationChannel.SendHeaderTag(data, type);
                    switch (type)
                    {
                        case ProxyDataType.OBJECT: _metaDataSent = true; break;
                        case ProxyDataType.VIDEO: _videoHeaderSent = true; break;
                        case ProxyDataType.AUDIO: _audioHeaderSent = true; break;
                    }
                }
                catch (Exception e)
                {
                    DeviceProxy.Log("Failed to send header tags. " + e.Message);
                    // A failed send clears just the flag for this type, so the header is sent
                    // again next time; the channel is kept, unlike in DataAvailable.
                    switch (type)
                    {
                        case ProxyDataType.OBJECT: _metaDataSent = false; break;
                        case ProxyDataType.VIDEO: _videoHeaderSent = false; break;
                        case ProxyDataType.AUDIO: _audioHeaderSent = false; break;
                    }
                }
            }
        }

        /// <summary>
        /// Called to send raw media data to the client
        /// </summary>
        /// <param name="data">The actual data</param>
        /// <param name="type">The media type (AUDIO or VIDEO)</param>
        public void DataAvailable(byte[] data, DataType type)
        {
            if (_localProxyCommunicationChannel != null)
            {
                try
                {
                    // Media data is forwarded whatever SendMediaData holds; that flag is not read
                    // here.
                    _localProxyCommunicationChannel.DataAvailable(data, type);
                }
                catch (Exception e)
                {
                    DeviceProxy.Log("Failed to forward 'DataAvailable'. " + e.Message);
                    // After one failed forward the channel is dropped, and every later header and
                    // data call does nothing until a new channel is set.
                    _localProxyCommunicationChannel = null;
                }
            }
        }

        /// <summary>
        /// Builds one Router element for a status dump. The tab depth assumes it is nested four
        /// levels deep in the caller's XML. The host is not escaped.
        /// </summary>
        public string ToXML()
        {
            string xml = "";
            xml += "\t\t\t\t<Router>\r\n";
            xml += "\t\t\t\t\t<Host>" + _host + "</Host>\r\n";
            xml += "\t\t\t\t\t<MetaDataSent>" + MetaDataSent.ToString() + "</MetaDataSent>\r\n";
            xml += "\t\t\t\t\t<AudioHeaderSent>" + AudioHeaderSent.ToString() + "</AudioHeaderSent>\r\n";
            xml += "\t\t\t\t\t<VideoHeaderSent>" + VideoHeaderSent.ToString() + "</VideoHeaderSent>\r\n";
            xml += "\t\t\t\t</Router>\r\n";
            return xml;
        }

        /// <summary>
        /// Getter/setter for the send media data flag
        /// </summary>
        public bool SendMediaData 
        { 
            get { return _sendMediaData; } 
            set 
            { 
                // Only the field is stored; nothing in this class acts on the change.
                _sendMediaData = value; 
            } 
        }

        /// <summary>
        /// Getter/setter for the host name
        /// </summary>
        public string Host
        {
            get { return _host; }
            set { _host = value; }
        }

        /// <summary>
        /// Getter for the 'MetaDataSent' flag
        /// </summary>
        public bool MetaDataSent { get { return _metaDataSent; } }
        /// <summary>
        /// Getter for the 'AudioHeaderSent' flag
        /// </summary>
        public bool AudioHeaderSent { get { return _audioHeaderSent; } }
        /// <summary>
        /// Getter for the 'VideoHeaderSent' flag'
        /// </summary>
        public bool VideoHeaderSent { get { return _videoHeaderSent; } }
        /// <summary>
        /// Getter/setter for the local proxy communication channel
        /// </summary>
        public ILocalProxyChannel LocalProxyCommunicationChannel
        {
            get { return _localProxyCommunicationChannel; }
            // Setting a new channel does not reset the sent flags; call Reset if the new channel
            // must get the headers again.
            set { _localProxyCommunicationChannel = value; }
        }
    }
}
