/*
 * Relays an audio session from one TCP client to a device controller. Start stores the connection
 * and launches a background thread that reads type-tagged records. A control record naming a
 * client id selects the controller; for a router controller it also opens a connection to that
 * controller's remote host and forwards the record there. Sample records that follow go to the
 * local controller or are copied raw to the remote stream. Stop clears the running flag, closes
 * the sockets and waits briefly for the thread.
 */
using System;
using System.Linq;
using System.Net.Sockets;
using System.Threading;

namespace MidaDex.Proxy
{
    public class TCPAudioStream
    {
        private NetworkStream _stream;
        private TcpClient _client;
        private string _clientGuid;
        /// <summary>
        /// _controller and _remote are set by the control record and read by every later sample, so
        /// a control record has to arrive first.
        /// </summary>
        private DeviceController _controller;
        private Thread _readThread;
        private TcpClient _remoteClient;
        private NetworkStream _remoteStream;
        private bool _remote;
        /// <summary>
        /// Written by Start and Stop on the caller's thread and read in the ReadThread loop. It is
        /// checked only between records, so a read that is already blocked ends when the stream is
        /// closed, not when this flag changes.
        /// </summary>
        private bool _running;

        public void Start(TcpClient client)
        {
            _running = true;

            _stream = client.GetStream();
            _client = client;
            _remote = false;

            // The second argument is the thread's maximum stack size; IsBackground keeps this
            // thread from holding the process open.
            _readThread = new Thread(new ThreadStart(ReadThread), DeviceProxy.MAX_THREAD_HEAP_SIZE);
            _readThread.IsBackground = true;
            _readThread.Name = "Read Thread";
            _readThread.Start();
        }

        public void Stop()
        {
            // Each close sits in its own try, so a failure on one resource does not skip the rest.
            // Closing the stream also unblocks a ReadByte waiting in ReadThread.
            _running = false;
            try
            {
                if (_stream != null)
                {
                    _stream.Close();
                    _stream = null;
                }
            }
            catch
            {
            }
            try
            {
                if (_client != null)
                {
                    _client.Close();
                    _client = null;
                }
            }
            catch
            {
            }
            try
            {
                if (_remoteClient != null)
                {
                    _remoteClient.Close();
                    _remoteClient = null;
                }
            }
            catch
            {
            }

            try
            {
                if (_readThread != null)
                {
                    // Waits at most two seconds for the read thread, then drops the reference
                    // whether or not it has finished.
                    _readThread.Join(2000);
                    _readThread = null;
                }
            }
            catch
            {
            }
        }
        public void ReadThread()
        {
            try
            {
                while (_running)
                {
                    if (_client.Connected)
                    {
                        // One byte selects the record type. ReadByte returns -1 when the peer
                        // closes, and both the UNKNOWN and default branches end the thread.
                        int type = _stream.ReadByte();
                        switch (type)
                        {
                            case (int)AudioStreamHeader.TYPE.AUDIO_CONTROL:
                                try
                                {
                                    AudioStreamClientRequest request = new AudioStreamClientRequest();
                                    request.Read(_stream);
                                    this._clientGuid = request.Data;

                                    // A missing or empty id, or one with no matching controller,
                                    // ends the thread through return.
                                    if (this._clientGuid != null && this._clientGuid != "")
                                    {
                                        Log("Audio transmit session started");

                                        _controller = DeviceControllers.Instance.GetControllerFromClientId(_clientGuid);
                                        if (_controller != null)
                                        {
                                            if (_controller is DeviceControllerRouter)
                                            {
                                                Log("Creating remote connection: " + this._clientGuid);
                                                _remote = true;
                                                _remoteClient = new TcpClient();

                                                // The remote side receives two 0x80 bytes followed
                                                // by the control record's raw bytes.
                                                _remoteClient.Connect(((DeviceControllerRouter)_controller).RemoteProxyCommunicationChannel.Host, DeviceProxy.DEFAULT_RTMP_PORT);
                                                _remoteStream = _remoteClient.GetStream();
                                                _remoteStream.WriteByte((byte)0x80);
                                                _remoteStream.WriteByte((byte)0x80);
                                                _remoteStream.Write(request.RawData, 0, request.RawData.Length);
                                            }
                                            else
                                            {
                                                Log("Creating local connection: " + this._clientGuid);
                                                _remote = false;
                                            }
                                        }
                                        else
                                        {
                                            Log("No controller found, invalid session");
                                            return;
                                        }
                                    }
                                    else
                                    {
                                        Log("Unknown client guid, invalid session");
                                        return;
                                    }

                                    request.Dispose();
                                    request = null;
                                }
                                catch (Exception ex)
                                {
                                    // Errors inside one record are logged, and reading continues
                                    // with the next type byte.
                                    Log(ex.Message);
                                }
                                break;
                            case (int)AudioStreamHeader.TYPE.AUDIO_SAMPLE:
                                try
                                {
                                    AudioStreamSample sample = new AudioStreamSample();
                                    sample.Read(_stream);
                                    if (sample.Data != null)
                                    {
                                        // Local sessions hand the parsed sample to the controller
                                        // along with the session's client id; remote sessions copy
                                        // its raw bytes unchanged.
                                        if (!_remote)
                                        {
                                            _controller.TransmitAudioToDevice(_clientGuid, sample);
                                        }
                                        else
                                        {
                                            _remoteStream.Write(sample.RawData, 0, sample.RawData.Length);
                                            sample.Dispose();
                                            sample = null;
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Log(ex.Message);
                                }
                                break;
                            case (int)AudioStreamHeader.TYPE.UNKNOWN:
                                Log("End of stream");
                                return;
                            default:
                                Log("Unknown data: " + type.ToString());
                                return;

                        }
                    }
                    else
                    {
                        Log("End of stream");
                        return;
                    }

                }
            }
            catch (Exception ex)
            {
                // Any exception outside the per-record handlers, such as a read on a stream closed
                // by Stop, is logged and ends the thread.
                Log(ex.Message.ToString());

            }

        }
        private void Log(Object obj)
        {
            // Only an object whose runtime type is exactly System.Exception goes to LogError.
            // Derived exceptions and strings, which are all this class passes, go to Log.
            if (obj.GetType().IsEquivalentTo(typeof(System.Exception)))
            {
                DeviceProxy.LogError(String.Format("[CLIENT][{0}]-[TCPAudioStream]-[{1}]",
                    this._clientGuid,
                    obj));
            }
            else
            {
                DeviceProxy.Log(String.Format("[CLIENT][{0}]-[TCPAudioStream]-[{1}]",
                    this._clientGuid,
                    obj));
            }
        }

        /// <summary>
        /// Loops because a single Read may return fewer bytes than asked for; for example, size 10
        /// with reads of 4 then 6 advances offset to 4 and then to 10. Returns null if size is zero
        /// or negative, or if the stream ends before size bytes arrive.
        /// </summary>
        public static byte[] ReadData(NetworkStream stream, int size)
        {
            if (size > 0)
            {
                byte[] data = new byte[size];
                int offset = 0;
                while (offset < size)
                {
                    int read = stream.Read(data, offset, size - offset);
                    if (read <= 0)
                    {
                        return null;
                    }
                    offset += read;
                }

                return data;
            }

            return null;
        }
    }
}
