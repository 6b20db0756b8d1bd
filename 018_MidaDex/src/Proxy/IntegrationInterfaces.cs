/*
 * Holds one public static string per device capability, each value being the full name under
 * "MidaDex.Devices.", for code elsewhere to compare against what a device reports. There are no
 * methods, no call order and no state beyond these values. Fields can be listed in any order,
 * since callers read each one by its name and never by position.
 */
using System;

namespace MidaDex.Proxy
{
    /// <summary>
    /// Capability names that a device can advertise. Each value is the field name prefixed with
    /// "MidaDex.Devices.". Callers compare these as plain strings, so a changed value no longer
    /// matches what a device reports.
    /// </summary>
    public static class IntegrationInterfaces
    {
        /// <summary>
        /// This value is the start of every other "MidaDex.Devices.IDevice..." value below. Only an
        /// exact equality check tells it apart from names such as IDeviceStatus; a StartsWith or
        /// Contains test would match all of them.
        /// </summary>
        public static String IDevice = "MidaDex.Devices.IDevice";

        public static String ITelemetry = "MidaDex.Devices.ITelemetry";
        public static String ITelemetryControlSelf = "MidaDex.Devices.ITelemetryControlSelf";
        /// <summary>
        /// Many values here begin with the full text of another value. For example,
        /// "MidaDex.Devices.ICamera" begins "MidaDex.Devices.ICameraFrameRate", and
        /// "MidaDex.Devices.IOutput" begins "MidaDex.Devices.IOutputPulse". So a capability check
        /// must compare whole strings, or a camera-only device would seem to have every ICamera...
        /// feature.
        /// </summary>
        public static String ICamera = "MidaDex.Devices.ICamera";
        public static String ICameraFrameRate = "MidaDex.Devices.ICameraFrameRate";
        public static String ICameraIsMultiview = "MidaDex.Devices.ICameraIsMultiview";
        public static String IOutput = "MidaDex.Devices.IOutput";
        public static String IOutputPulse = "MidaDex.Devices.IOutputPulse";
        public static String ITelemetryZoom = "MidaDex.Devices.ITelemetryZoom";
        public static String ITelemetryMultipleNumbers = "MidaDex.Devices.ITelemetryMultipleNumbers";
        public static String ITelemetryLampToggle = "MidaDex.Devices.ITelemetryLampToggle";
        public static String ICameraSaveMustBeVisible = "MidaDex.Devices.ICameraSaveMustBeVisible";
        public static String ICameraSaveScreenshot = "MidaDex.Devices.ICameraSaveScreenshot";
        public static String IOutputMultipleNumbers = "MidaDex.Devices.IOutputMultipleNumbers";
        public static String ITelemetryFocus = "MidaDex.Devices.ITelemetryFocus";
        public static String ITelemetryFocusContinuous = "MidaDex.Devices.ITelemetryFocusContinuous";
        public static String ISerial = "MidaDex.Devices.ISerial";
        public static String ISerialConnectDisconnect = "MidaDex.Devices.ISerialConnectDisconnect";
        public static String IDeviceRequiresUDPPort = "MidaDex.Devices.IDeviceRequiresUDPPort";
        public static String IAudio = "MidaDex.Devices.IAudio";
        public static String IAudioTransmit = "MidaDex.Devices.IAudioTransmit";
        public static String IAudioTransmitVolume = "MidaDex.Devices.IAudioTransmitVolume";
        /// <summary>
        /// "MidaDex.Devices.IHTTPAlarm" begins the four IHTTPAlarm... values below it. It needs the
        /// same whole-string comparison to keep a basic alarm device from matching the multiple,
        /// state, result and host-server variants.
        /// </summary>
        public static String IHTTPAlarm = "MidaDex.Devices.IHTTPAlarm";
        public static String IHTTPAlarmMultiple = "MidaDex.Devices.IHTTPAlarmMultiple";
        public static String IHTTPAlarmState = "MidaDex.Devices.IHTTPAlarmState";
        public static String IHTTPAlarmResult = "MidaDex.Devices.IHTTPAlarmResult";
        public static String IHTTPRequiresFileAccess = "MidaDex.Devices.IHTTPRequiresFileAccess";
        public static String IHTTPAlarmHostServers = "MidaDex.Devices.IHTTPAlarmHostServers";
        public static String IInput = "MidaDex.Devices.IInput";
        public static String IInputState = "MidaDex.Devices.IInputState";
        public static String ICameraTakeUniqueNumber = "MidaDex.Devices.ICameraTakeUniqueNumber";
        public static String ICameraQuality = "MidaDex.Devices.ICameraQuality";
        public static String IAudioReceive = "MidaDex.Devices.IAudioReceive";
        public static String IAudioPlayWav = "MidaDex.Devices.IAudioPlayWav";
        public static String ITelemetryIsSerial = "MidaDex.Devices.ITelemetryIsSerial";
        public static String ICameraMultipleNumbers = "MidaDex.Devices.ICameraMultipleNumbers";
        public static String IAudioTransmitStatusEvent = "MidaDex.Devices.IAudioTransmitStatusEvent";
        public static String IAudioReceiveVolume = "MidaDex.Devices.IAudioReceiveVolume";
        public static String ITelemetryWash = "MidaDex.Devices.ITelemetryWash";
        public static String ITelemetryMove = "MidaDex.Devices.ITelemetryMove";
        public static String ITelemetryMoveContinuous = "MidaDex.Devices.ITelemetryMoveContinuous";
        public static String ISerialReceive = "MidaDex.Devices.ISerialReceive";
        public static String IAudioTransmitData = "MidaDex.Devices.IAudioTransmitData";
        public static String IDeviceSetPeripheralExtraValue = "MidaDex.Devices.IDeviceSetPeripheralExtraValue";
        public static String IDeviceCannotRunAsSystem = "MidaDex.Devices.IDeviceCannotRunAsSystem";
        public static String IAudioMultipleNumbers = "MidaDex.Devices.IAudioMultipleNumbers";
        public static String IOutputOnOff = "MidaDex.Devices.IOutputOnOff";
        public static String IDeviceRequestCameraInfo = "MidaDex.Devices.IDeviceRequestCameraInfo";
        public static String IDeviceEdge = "MidaDex.Devices.IDeviceEdge";
        public static String ITelemetryIris = "MidaDex.Devices.ITelemetryIris";
        public static String IOutputExtraID = "MidaDex.Devices.IOutputExtraID";
        public static String ICameraMultiple = "MidaDex.Devices.ICameraMultiple";
        public static String ICameraSaveMultiple = "MidaDex.Devices.ICameraSaveMultiple";
        public static String ICameraRequiresRefresh = "MidaDex.Devices.ICameraRequiresRefresh";
        public static String ICameraBackInTime = "MidaDex.Devices.ICameraBackInTime";
        public static String IAudioReceiveStatusEvent = "MidaDex.Devices.IAudioReceiveStatusEvent";
        public static String ITelemetryStopAll = "MidaDex.Devices.ITelemetryStopAll";
        public static String ITelemetryIrisContinuous = "MidaDex.Devices.ITelemetryIrisContinuous";
        public static String ITelemetryConnectDisconnect = "MidaDex.Devices.ITelemetryConnectDisconnect";
        public static String IInputMultipleNumbers = "MidaDex.Devices.IInputMultipleNumbers";
        public static String ITelemetrySpeed = "MidaDex.Devices.ITelemetrySpeed";
        public static String IDeviceStatus = "MidaDex.Devices.IDeviceStatus";
        public static String IDeviceConnectDisconnect = "MidaDex.Devices.IDeviceConnectDisconnect";
        public static String IDeviceConfigurationGet = "MidaDex.Devices.IDeviceConfigurationGet";
        public static String IDeviceConfigurationPeripheral = "MidaDex.Devices.IDeviceConfigurationPeripheral";
        public static String ICameraNoOverlay = "MidaDex.Devices.ICameraNoOverlay";
        public static String ICameraNewImageEvent = "MidaDex.Devices.ICameraNewImageEvent";
        public static String IAudioReceiveDataEvent = "MidaDex.Devices.IAudioReceiveDataEvent";
        public static String ITelemetryPresetClear = "MidaDex.Devices.ITelemetryPresetClear";
        public static String ICameraDataEvent = "MidaDex.Devices.ICameraDataEvent";
        public static String ICameraDataInfo = "MidaDex.Devices.ICameraDataInfo";
        public static String IDeviceConfigurationGetForSite = "MidaDex.Devices.IDeviceConfigurationGetForSite";
        public static String IOutputState = "MidaDex.Devices.IOutputState";
        public static String IOutputRaisesState = "MidaDex.Devices.IOutputRaisesState";
        public static String IDeviceRequiresPref = "MidaDex.Devices.IDeviceRequiresPref";
        public static String ITelemetryWipe = "MidaDex.Devices.ITelemetryWipe";
        public static String IDeviceRaisesErrors = "MidaDex.Devices.IDeviceRaisesErrors";
        /// <summary>
        /// "MidaDex.Devices.ICameraSave" begins the values for ICameraSaveScreenshot,
        /// ICameraSaveMustBeVisible and ICameraSaveMultiple. Adding a new ICameraSave... name keeps
        /// that relation, so prefix-based matching would wrongly report it for any device that
        /// saves.
        /// </summary>
        public static String ICameraSave = "MidaDex.Devices.ICameraSave";
        public static String ICameraIsRecorder = "MidaDex.Devices.ICameraIsRecorder";
        public static String ITelemetryTours = "MidaDex.Devices.ITelemetryTours";
        public static String ITelemetryZoomContinuous = "MidaDex.Devices.ITelemetryZoomContinuous";
        public static String ITelemetryPresetSave = "MidaDex.Devices.ITelemetryPresetSave";
        public static String ITelemetryPresetGoTo = "MidaDex.Devices.ITelemetryPresetGoTo";
        public static String IOutputType = "MidaDex.Devices.IOutputType";
        public static String ICameraVideoPosition = "MidaDex.Devices.ICameraVideoPosition";
        public static String IDeviceConnectTimeout = "MidaDex.Devices.IDeviceConnectTimeout";
        /// <summary>
        /// Default .NET string equality is ordinal and case-sensitive. The upper-case runs in names
        /// like URL, UDP and HTTP must match the reported text exactly, unless a caller asks for a
        /// case-insensitive comparison.
        /// </summary>
        public static String IDeviceURLTemplate = "MidaDex.Devices.IDeviceURLTemplate";

    }

}
