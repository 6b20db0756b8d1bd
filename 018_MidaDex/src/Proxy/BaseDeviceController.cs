/*
 * Controller state flags and controller kinds. Loaded is zero, so HasFlag(Loaded) is always true;
 * test it by equality instead.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using MidaDex.MediaServer.Rtmp;
using DeviceProxyIPC;
using MidaDex.Devices;
using DeviceProxyWorker;
using MidaDex.Media;

namespace MidaDex.Proxy
{
    [Flags]
    public enum ControllerState
    {
        Loaded = 0x00,
        Disposing = 0x01,
        WorkerRunning = 0x02
    }

    public enum DeviceControllerType
    {
        BASE_CONTROLLER = 0x01,
        ROUTER_CONTROLLER = 0x02
    }
}
