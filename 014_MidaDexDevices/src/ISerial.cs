/*
 * Declares serial contracts: sending a byte buffer with an explicit size, receiving into a
 * caller-supplied buffer that returns an int, and explicit connect and disconnect.
 */
using System;

namespace MidaDex.Devices
{
    public interface ISerial : IDevice
    {
        void SerialSend(Byte[] buffer, int size);
    }

    public interface ISerialReceive : ISerial
    {
        int SerialReceive(Byte[] buffer);
    }

    public interface ISerialConnectDisconnect : ISerial
    {
        void SerialConnect();
        void SerialDisconnect();
    }
}
