/*
 * A WCF duplex pair: IProxyChannel is the service contract and names IWorkerChannel as its
 * callback contract, so any client that opens an IProxyChannel session must implement
 * IWorkerChannel. Within one session the client calls OpenChannel, sends HeartBeat and pushes byte
 * payloads tagged by DataType through DataAvailable. Over the same session the service calls the
 * IWorkerChannel operations back on that client. Only the two heartbeats are one-way; every other
 * operation is request-reply and blocks its caller until the other side returns or faults.
 */
using System.ServiceModel;
using MidaDex.Devices;
using System;
using System.Drawing;

namespace DeviceProxyIPC
{
    [ServiceContract(CallbackContract = typeof(IWorkerChannel))]
    public interface IProxyChannel
    {
        /// <summary>
        /// Request-reply: the call returns only after the service has run it, and a fault there
        /// reaches the caller as an exception.
        /// </summary>
        [OperationContract(IsOneWay = false)]
        void OpenChannel();

        /// <summary>
        /// One-way: the call returns once the message is sent, without waiting for the service to
        /// handle it, and errors in that handling are not reported back.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void HeartBeat();

        /// <summary>
        /// Request-reply, so each payload blocks the sender until the service has finished with it;
        /// a slow handler slows the sender by the same amount.
        /// </summary>
        [OperationContract(IsOneWay = false)]
        void DataAvailable(byte[] data, DataType dataType);
    }

    /// <summary>
    /// The callback contract is published under the name IProxyChannel, the same name the service
    /// contract carries.
    /// </summary>
    [ServiceContract(Name = "IProxyChannel")]
    public interface IWorkerChannel
    {
        [OperationContract]
        void LoadDllAndType(string dll, string type);

        /// <summary>
        /// The service receives the answer as the reply to its callback, so the client must return
        /// before the service can go on.
        /// </summary>
        [OperationContract]
        bool ImplementsDeviceFunctionality(string interfaceName);

        [OperationContract]
        void CloseWorker();

        /// <summary>
        /// One-way like HeartBeat: the service does not wait for the client to handle it.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void WorkerHeartBeat();

        /************************************************** Device Functions **************************************************/

        #region Device

        [OperationContract]
        void SetServerDetails(string host, int port, string user, string password, string extraValue);

        [OperationContract]
        void DeviceConnect();

        [OperationContract]
        void DeviceDisconnect();

        [OperationContract]
        void SetDeviceConnectionTimeout(int timeout);

        [OperationContract]
        int GetDeviceConnectionTimeout();

        [OperationContract]
        string DeviceConfigurationGet();

        #endregion

        /************************************************** Camera Functions **************************************************/

        #region Camera

        [OperationContract]
        void CameraStartLive(Size resolution);

        [OperationContract]
        void CameraStop();

        [OperationContract]
        void SetCameraNumber(int cameraNumber, Size resolution, string extraValue = "");

        [OperationContract]
        void SetCameraMultiple(int[] cameraNumbers, Size resolution, string[] extraValues = null);

        /// <summary>
        /// The whole snapshot travels as one byte array inside the reply message.
        /// </summary>
        [OperationContract]
        byte[] CurrentCameraGetSnapshot();

        [OperationContract]
        void CameraStartPlayback(DateTime start, Size resolution);

        [OperationContract]
        void SetCameraQuality(Quality quality);

        [OperationContract]
        int GetPrefId();

        [OperationContract]
        void SetPrefValue(string prefValue);

        #endregion

        /************************************************** Output Functions **************************************************/

        #region Output

        [OperationContract]
        int GetOutputNumber();

        [OperationContract]
        void SetOutputNumber(int outputNumber, string extraValue = "");

        [OperationContract]
        int GetOutputExtraId();

        [OperationContract]
        void SetOutputExtraId(int extraId);

        [OperationContract]
        OutputState GetOutputState();

        [OperationContract]
        void SetOutputType(OutputType type);

        [OperationContract]
        void OutputPulse();

        [OperationContract]
        void OutputOn();

        [OperationContract]
        void OutputOff();

        #endregion

        /************************************************** Telemetry Functions **************************************************/

        #region Telemetry

        [OperationContract]
        void SetTelemetrySpeed(Speed speed);

        [OperationContract]
        Speed GetTelemetrySpeed();

        [OperationContract]
        void TelemetryMove(Direction direction);

        [OperationContract]
        void TelemetryMoveStop();

        [OperationContract]
        void TelemetryZoomWide();

        [OperationContract]
        void TelemetryZoomTele();

        [OperationContract]
        void TelemetryZoomStop();

        [OperationContract]
        void PresetSave(int presetNumber);

        [OperationContract]
        void PresetGoTo(int presetNumber);

        #endregion

        /************************************************** Audio Input Functions **************************************************/

        #region Audio Input

        [OperationContract]
        void SetAudioNumber(int audioNumber, string extraValue = "");

        [OperationContract]
        int GetAudioNumber();

        [OperationContract]
        void AudioTransmitOn(int channel, string extraValue);

        [OperationContract]
        void AudioTransmitOff();

        [OperationContract]
        void TransmitAudioToDevice(byte[] data);

        [OperationContract]
        void AudioReceiveOn(int channel, string extraValue);

        [OperationContract]
        void AudioReceiveOff();

        [OperationContract]
        void SetURLTemplate(string template);

        #endregion

        /************************************************** Notification Functions **************************************************/

        [OperationContract]
        bool SendMessage(NotificationMessage Message);
    }
}
