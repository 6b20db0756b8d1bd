/*
 * Declares notification contracts: one sends a NotificationMessage and returns a bool, another
 * starts and stops radio sessions for recipients, transmits audio bytes and raises audio events.
 */
using System;

namespace MidaDex.Devices
{
    /// <summary>
    /// Device that sends notifications
    /// </summary>
    public interface INotify : IDevice
    {
    }
    public interface INotifyMessage : INotify
    {
        bool SendMessage(NotificationMessage Message);
    }
    public interface INotifyRadio : INotify
    {
        void StartNotifyRadio(Recipient[] users);
        void StopNotifyRadio();
        event EventHandler<DeviceDataEventArgs> NotifyRadioAudioReceived;
        void TransmitNotifyAudio(byte[] data);
    }
}
