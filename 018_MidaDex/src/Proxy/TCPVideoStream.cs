/*
 * Handles one client's video connection on a background thread. A type-1 request names a worker,
 * and its controller decides the route: a router gets a new TCP link to its remote proxy's host,
 * any other controller is written locally. Type-3 video packets then go to WriteVideo or are
 * relayed as raw bytes, and type 2 is a bare heartbeat. End of stream, a disconnected client, a
 * bad request or an unknown type byte ends the thread. Stop closes the sockets and waits up to two
 * seconds for the thread.
 */
using System.Net.Sockets;
using System.Threading;
using MidaDex.Proxy.RemoteProxy;

namespace MidaDex.Proxy
{
    public class TCPVideoStream
    {
        NetworkStream _stream;
        TcpClient _client;
        string _workerGuid;
        DeviceController _controller;
        Thread _readThread;

        /// <summary>
        /// Set only when the worker's controller is a DeviceControllerRouter; video is then relayed
        /// here and not written locally.
        /// </summary>
        TcpClient _remoteClient = null;
        NetworkStream _remoteStream = null;
        bool _remote = false;

        /// <summary>
        /// Checked once per packet. Clearing it does not wake a blocked ReadByte, so Stop also
        /// closes the stream.
        /// </summary>
        bool _running;

        /// <summary>
        /// The client must already be connected, because GetStream is called at once and the read
        /// thread begins immediately.
        /// </summary>
        public void Start(TcpClient client)
        {
            _running = true;
            _stream = client.GetStream();
            _client = client;
            _remote = false;

            _readThread = new Thread(ReadThread, DeviceProxy.MAX_THREAD_HEAP_SIZE)
            {
                IsBackground = true,
                Name = "Read Thread"
            };
            _readThread.Start();
        }

        public void Stop()
        {
            // The flag is cleared first, so the loop ends once the closed stream makes the pending
            // read return or throw.
            _running = false;

            try
            {
                if (_stream != null)
                {
                    _stream.Close();
                    _stream = null;
                }
            }
            catch { }

            try
            {
                if (_client != null)
                {
                    _client.Close();
                    _client = null;
                }
            }
            catch { }

            try
            {
                if (_remoteClient != null)
                {
                    _remoteClient.Close();
                    _remoteClient = null;
                }
            }
            catch { }

            try
            {
                if (_readThread != null)
                {
                    // Waits at most 2000 ms. A thread still running after that is not waited on
                    // further, and because it is a background thread it does not keep the process
                    // alive.
                    _readThread.Join(2000);
                    _readThread = null;
                }
            }
            catch { }
        }

        public void ReadThread()
        {
            try
            {
                while (_running)
                {
                    // Connected reflects the last socket operation, so a peer close is usually
                    // seen as -1 from ReadByte instead.
                    if (_client.Connected)
                    {
                        // ReadByte returns -1 at end of stream, otherwise a value from 0 to 255
                        // that selects the packet type.
                        var type = _stream.ReadByte();

                        switch (type)
                        {
                            case -1:
                                {
                                    Log("End of stream");
                                    return;
                                }
                            case 2: //Heartbeat
                                {
                                    // A heartbeat is only the type byte, with no body to read.
                                    continue;
                                }
                            case 1: //Request
                                {
                                    try
                                    {
                                        AudioStreamClientRequest request = new AudioStreamClientRequest();
                                        request.Read(_stream);

                                        _workerGuid = request.Data;

                                        // A null or empty worker id ends the session and the
                                        // thread.
                                        if (_workerGuid != null && _workerGuid != "")
                                        {
                                            Log("Video session started");

                                            _controller = DeviceControllers.Instance.GetControllerFromWorkerGuid(_workerGuid);

                                            if (_controller != null)
                                            {
                                                if (_controller is DeviceControllerRouter)
                                                {
                                                    Log("Creating remote connection: " + _workerGuid);
                                                    _remote = true;

                                                    _remoteClient = new TcpClient();
                                                    // Connects to the router's remote host on
                                                    // DEFAULT_RTMP_PORT, not on the inter-proxy service
                                                    // port.
                                                    _remoteClient.Connect(((DeviceControllerRouter)_controller).RemoteProxyCommunicationChannel.Host, DeviceProxy.DEFAULT_RTMP_PORT);

                                                    _remoteStream = _remoteClient.GetStream();

                                                    _remoteStream.WriteByte(64);
                                                    _remoteStream.WriteByte(64);

                                                    // Forwards the request bytes exactly as they were
                                                    // read, so the remote reader gets the same worker
                                                    // id.
                                                    _remoteStream.Write(request.RawData, 0, request.RawData.Length);
                                                }
                                                else
                                                {
                                                    Log("Creating local connection: " + _workerGuid);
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
                                            Log("Unknown worker guid, invalid session");
                                            return;
                                        }

                                        // Reached only on success; the error paths return or
                                        // continue before the request is disposed.
                                        request.Dispose();
                                        request = null;
                                        continue;
                                    }
                                    catch (System.Exception ex)
                                    {
                                        // A failed request, such as a refused remote connect, is
                                        // logged and reading goes on with the next type byte.
                                        Log(ex.Message);
                                        continue;
                                    }
                                }
                            case 3: //Video
                                {
                                    try
                                    {
                                        VideoStreamSample data = new VideoStreamSample();
                                        data.Read(_stream);
                                        
                                        // A packet with null Data is read but not passed on.
                                        if (data.Data != null)
                                        {
                                            if (!_remote)
                                            {
                                                // Video that arrives before a valid request has no
                                                // controller; the resulting exception is logged by
                                                // the catch below and reading continues.
                                                _controller.WriteVideo(data.Data);
                                            }
                                            else
                                            {
                                                // RawData holds the header and payload as read, so
                                                // the remote side receives the packet unchanged.
                                                _remoteStream.Write(data.RawData, 0, data.RawData.Length);

                                                data.Dispose();
                                                data = null;
                                            }
                                        }
                                        continue;
                                    }
                                    catch (System.Exception ex)
                                    {
                                        Log(ex.Message);
                                        continue;
                                    }
                                }
                            default:
                                {
                                    // An unknown type byte leaves the stream position unknown, so
                                    // the session ends instead of guessing where the next packet
                                    // starts.
                                    Log("Unknown data: " + type);
                                    return;
                                }
                        }

                    }
                    else
                    {
                        Log("End of stream");
                        return;
                    }
                }
            }
            catch (System.Exception ex)
            {
                Log(ex.Message);
            }
        }

        private void Log(object obj)
        {
            // Only an object whose type is exactly System.Exception goes to LogError; strings and
            // derived exception types go to Log.
            if (obj.GetType().IsEquivalentTo(typeof(System.Exception)))
            {
                DeviceProxy.LogError(string.Format("[CLIENT][{0}]-[TCPVideoStream]-[{1}]", _workerGuid, obj));
            }
            else
            {
                DeviceProxy.Log(string.Format("[CLIENT][{0}]-[TCPVideoStream]-[{1}]", _workerGuid, obj));
            }
        }

        /// <summary>
        /// Loops because NetworkStream.Read may return fewer bytes than asked for; for example, a
        /// size of 1000 arriving as 600 and then 400 takes two reads. A zero read means the peer
        /// closed the connection and throws EndOfStreamException, and a size of zero or less
        /// returns null.
        /// </summary>
        public static byte[] ReadData(NetworkStream stream, int size)
        {
            if (size > 0)
            {
                byte[] buffer = new byte[size];
                int total = 0;

                while (total < size)
                {
                    int read = stream.Read(buffer, total, size - total);
                    if (read <= 0)
                        throw new System.IO.EndOfStreamException();
                    total += read;
                }

                return buffer;
            }
            else
            {
                return null;
            }
        }
    }
}
