/*
 * Decides whether a camera-number or camera-quality change has to be sent to a controller. A
 * change is needed only when the client's integration supports the matching interface, and either
 * the requested value differs from the controller's current one or the worker state lacks the
 * matching settings flag.
 */
using MidaDex.Devices;
using MidaDex.Proxy.Device_Control;
using MidaDex.Proxy.RemoteProxy;

namespace MidaDex.Proxy
{
    public class Actions
    {
        public static bool NeedToPerformCameraSetAction(DeviceController controller, int cameraNumber, string clientGuid = "")
        {
            // For example, with camera 3 requested, CameraInput1 already 3 and
            // CameraSettingsSetSingle set, the result is false.
            return controller.ImplementsIntegrationFunctionality(clientGuid, Proxy.IntegrationInterfaces.ICameraMultipleNumbers) && 
                (cameraNumber != controller.CameraInput1 || (!WorkerStateHelper.CheckState(controller.WorkerState, WorkerState.CameraSettingsSetSingle)));
        }

        public static bool NeedToPerformCameraQualityAction(DeviceController controller, Quality quality, string clientGuid = "")
        {
            return controller.ImplementsIntegrationFunctionality(clientGuid, Proxy.IntegrationInterfaces.ICameraQuality) && 
                (quality != controller.CameraQuality || (!WorkerStateHelper.CheckState(controller.WorkerState, WorkerState.CameraSettingsSetQuality)));
        }
    }
}
