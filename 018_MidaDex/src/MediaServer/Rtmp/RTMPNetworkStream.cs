/*
 * Serves one accepted TCP connection. Start reads the first byte to choose the protocol: an RTMP
 * handshake, a two-byte marker that hands the socket to an audio or video stream, or a Flash
 * policy request. After an RTMP handshake two background threads run. ReadThread parses incoming
 * messages and raises NewMessageReceived, while MessageDispatchThread drains the queue that
 * DispatchMessage fills and writes each message out, so sends from any thread go through one
 * writer. Failures surface through ClientConnectionLostEvent or InputStreamLost, and Stop tears
 * down the socket, queue and media streams.
 */
using System;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using MidaDex.Proxy;

namespace MidaDex.MediaServer.Rtmp
{
    // RTMP network stream
    public class RTMPNetworkStream
    {
        #region ivars
        TcpClient client;
        NetworkStream stream;

        RTMPMessageReader messageReader;
        RTMPMessageWriter messageWriter;

        Thread readThread;
        TCPAudioStream audioStream;
        TCPVideoStream videoStream;
        /// <summary>
        /// Holds outgoing messages for the dispatch thread. It is created in the constructor, so
        /// DispatchMessage can enqueue even before Start.
        /// </summary>
        BlockingDispatchQueue dispatchQueue;
        Thread dispatchThread;
        /// <summary>
        /// Read-loop flag. Stop clears it, and ReadThread also uses it to tell a deliberate stop
        /// from a dropped client.
        /// </summary>
        bool running;
        #endregion

        #region events
        public string ClientGuid { get; set; }
        public event EventHandler<EventArgs> ClientConnectionLostEvent;        
        public event EventHandler<MessageEventArgs> NewMessageReceived;
        public event EventHandler<EventArgs> InputStreamLost;
        #endregion

        #region constructors
        public RTMPNetworkStream(TcpClient client, string clientGuid)
        {
            dispatchQueue = new BlockingDispatchQueue(100, false, true);
            this.ClientGuid = clientGuid;
            this.client = client;
            // Reader and writer share this one NetworkStream; reads happen on ReadThread and
            // writes on the dispatch thread.
            this.stream = client.GetStream();
            this.messageReader = new RTMPMessageReader(this.stream);
            this.messageWriter = new RTMPMessageWriter(this.stream);
        }
        #endregion

        /// <summary>
        /// Sets the chunk size for both directions at once, so incoming and outgoing chunking
        /// always use the same value.
        /// </summary>
        public void SetChunkSize(int size)
        {
            this.messageReader.ReadChunkSize = size;
            this.messageWriter.WriteChunkSize = size;
        }

        /// <summary>
        /// Runs on the caller's thread and blocks on the first socket reads.
        /// </summary>
        public void Start()
        {
            running = true;
            try
            {
                int welcome = this.stream.ReadByte();
                // 0x03 is the RTMP protocol version byte that opens a client handshake.
                if (welcome == 0x03)
                {
                    try
                    {
                        RTMPHandshake.ShakeMyHand(stream);
                        // Threads start only after a successful handshake; if ShakeMyHand throws,
                        // the failure is logged and no threads run.
                        dispatchThread = new Thread(this.MessageDispatchThread, DeviceProxy.MAX_THREAD_HEAP_SIZE);
                        dispatchThread.Name = "RTMP Media Server: Dispatch message thread";
                        dispatchThread.IsBackground = true;
                        dispatchThread.Start();
                        readThread = new Thread(this.ReadThread, DeviceProxy.MAX_THREAD_HEAP_SIZE);
                        readThread.Name = "RTMP Media Server: Read message thread";
                        readThread.IsBackground = true;
                        readThread.Start();
                    } 
                    catch(Exception ex)
                    {
                        this.Log("RTMP handshake failed. " + ex.Message);
                    }                    
                }
                else if (welcome == 0x80)
                {
                    // Audio needs two 0x80 bytes in a row; a 0x80 followed by anything else starts
                    // nothing. Video follows the same pattern with 0x40 below.
                    if (this.stream.ReadByte() == 0x80)
                    {
                        this.audioStream = new TCPAudioStream();
                        this.audioStream.Start(client);
                    }
                }
                else if (welcome == 0x40)
                {
                    if (this.stream.ReadByte() == 0x40)
                    {
                        this.videoStream = new TCPVideoStream();
                        this.videoStream.Start(client);
                    }
                }
                else if (welcome == (int)'<')
                {
                    // this must be a request for the flash policy file, give it and end
                    FlashPolicyProviderServer.HandleFlashPolicyRequest(client);
                }
                else
                {
                    this.Log("RTMP handshake failed. Invalid welcome message from client. " +  welcome);
                    // Logs and consumes the bytes already buffered on the socket.
                    while (this.stream.DataAvailable)
                    {
                        this.Log("Data: " + this.stream.ReadByte());
                    }
                }
            }
            catch (Exception ex)
            {
                this.Log("RTMP handshake failed. " + ex.Message);
            }
        }

        public void Stop()
        {
            // Clearing running first means an exception raised in ReadThread after this point
            // takes the input-lost branch rather than the connection-lost one.
            this.running = false;
            if (this.dispatchQueue != null)
            {
                this.dispatchQueue.Dispose();
            }
            if (this.client != null)
            {
                this.client.Close();
                this.client = null;
            }
            if (this.stream != null)
            {
                this.stream.Dispose();
            }                      
            if (this.audioStream != null)
            {
                this.audioStream.Stop();
                this.audioStream = null;
            }
            if (this.videoStream != null)
            {
                this.videoStream.Stop();
                this.videoStream = null;
            }
        }

        private bool ReadMessage(ref RTMPHeader header, ref RTMPMessage message)
        {
            return this.messageReader.GetNextMessage(ref header, ref message);
        }

        public void DispatchMessage(int chunkStreamId, int messageStreamId, uint timeStamp, RTMPMessage message)
        {
            // The message size and type come from the message itself, and the uint timestamp is
            // cast to int for TimeStampBase.
            RTMPHeader header = new RTMPHeader() { ChunkStreamId = chunkStreamId, MessageStreamId = messageStreamId, TimeStampBase = (int)timeStamp, MessageType = message.Type, MessageSize = message.MessageSize};

            RTMPMessageDispatchItem dispatchItem = new RTMPMessageDispatchItem();
            dispatchItem.Header = header;
            dispatchItem.Message = message;

            // Enqueue only hands the item over; the socket write happens later on
            // MessageDispatchThread, in queue order.
            this.dispatchQueue.Enqueue(dispatchItem);
        }

        private void MessageDispatchThread()
        {
            try
            {
                RTMPMessageDispatchItem dispatchItem = null;
                // Loops until Dequeue returns false, then the thread ends.
                while (this.dispatchQueue.Dequeue(out dispatchItem))
                {
                    // All outgoing writes go through this single thread, so messages from
                    // different callers are never interleaved on the socket.
                    this.messageWriter.Write(dispatchItem.Header, dispatchItem.Message);
                }
            }            
            catch (Exception ex)
            {
                // Any write failure is treated as a disconnect: the queue is disposed and the
                // thread ends.
                this.dispatchQueue.Dispose();
                this.Log("Detected a client disconnection. Disposing client message queue. " + ex.Message);
            }
        }

        public void TriggerInputLostEvent() 
        { 
            this.Log("Input lost, notifying clients...");
            if (this.InputStreamLost != null) this.InputStreamLost(this, new EventArgs());
        }

        private void ReadThread()
        {
            RTMPHeader header = null;
            RTMPMessage message = null;

            try
            {
                // running is checked before and after each read, so a Stop during a blocking read
                // ends the loop as soon as that read returns.
                while (running)
                {
                    bool hasMessage = this.ReadMessage(ref header, ref message);
                    // A read that yields no complete message is not an error; the loop simply
                    // continues.
                    if (hasMessage && this.NewMessageReceived != null)
                    {
                        this.NewMessageReceived(this, new MessageEventArgs(header, message));
                    }

                    if (!running)
                    {
                        this.Log("Stopping read thread");
                        break;
                    }
                }
            }
            catch (Exception ex) 
            {
                 
                this.Log(ex.Message);
                try
                {
                    // If still running, the failure is reported as a lost client connection; after
                    // Stop, the same kind of failure goes through TriggerInputLostEvent instead.
                    if (running)
                    {
                        if (this.ClientConnectionLostEvent != null) this.ClientConnectionLostEvent(this, new EventArgs());
                    }
                    else
                    {
                        this.TriggerInputLostEvent();
                    }
                }
                catch (Exception inner)
                {
                    // Exceptions thrown by the event handlers land here and are only logged, so
                    // they do not escape the thread.
                    this.Log(inner.Message);
                }
            }
        }

        private void Log(object obj)
        {
            // The type test matches Exception exactly, not derived types. Every call in this class
            // passes a string, so all of them go to DeviceProxy.Log.
            if (obj.GetType().IsEquivalentTo(typeof(Exception)))
            {
                DeviceProxy.LogError(string.Format("[RTMPNetworkStream][CLIENT]-[{0}]-[{1}] ", this.ClientGuid, obj));
            }
            else
            {
                DeviceProxy.Log(string.Format("[RTMPNetworkStream][CLIENT]-[{0}]-[{1}]", this.ClientGuid, obj));
            }
        }             
    }

    /// <summary>
    /// Pairs a header with its message so both travel through the dispatch queue as one item.
    /// </summary>
    public class RTMPMessageDispatchItem
    {
        public RTMPHeader Header { get; set; }
        public RTMPMessage Message { get; set; }
    }

    public class MessageEventArgs : EventArgs
    {
        public RTMPHeader Header { get; set; }
        public RTMPMessage Message { get; set; }

        public MessageEventArgs(RTMPHeader header, RTMPMessage message)
        {
            this.Header = header;
            this.Message = message;
        }
    }
}
