using System.ServiceModel;
using DeviceProxyIPC;
using System.Drawing;
using MidaDex.Devices;

namespace MidaDex.Proxy {
    /// <summary>
    /// Callback contract the remote worker uses to talk to the local worker, which is set as the
    /// CallbackContract of IRemoteProxyChannel.
    /// </summary>
    [ServiceContract(Name = "IRemoteProxyChannel")]
    public interface ILocalProxyChannel {
        /// <summary>
        /// Heart-beat from Remote worker to local worker RalroRo.exe
        /// </summary>
        [OperationContract(IsOneWay = false)]
        bool RemoteToLocalHeartbeat();

        /// <summary>
        /// Relay clients Heart-beat
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void ClientBroadcastHeartBeat(string clientGuid);

        /// <summary>
        /// Pass on data from the actual device.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void DataAvailable(byte[] data, DataType dataType);

        /// <summary>
        /// Sends a stream header tag kept apart from frame data, typed by ProxyDataType rather than
        /// DataType.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void SendHeaderTag(byte[] data, ProxyDataType dataType);

        /// <summary>
        /// Sets up the session settings.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void SetSessionParams(string dllFilename, string dllTypeName, string host, int port, string username, string password, string extraValue,
            string[] implementedInterfaces, int cameraNumber, int[] cameraNumbers, Size resolution, Quality quality, WorkerState state);

        /// <summary>
        /// Ask the local worker is this client in complete control
        /// </summary>
        /// <returns>Is the requesting client in complete control of the stream</returns>
        [OperationContract(IsOneWay = false)]
        bool IsClientInCompleteControl(string clientGuid);

        /// <summary>
        /// Pass on if the input stream getting data has died.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void InputStreamLost(bool video);
    }
}
