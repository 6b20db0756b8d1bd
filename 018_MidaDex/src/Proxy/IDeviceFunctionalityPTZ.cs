using MidaDex.Devices;

namespace MidaDex.Proxy {
    /// <summary>
    /// Contract for pan, tilt, zoom and presets; each move or zoom keeps going until its stop call,
    /// so every start needs a matching stop.
    /// </summary>
    public interface IDeviceFunctionalityPTZ {
        /// <summary>
        /// Change the telemetry speed
        /// </summary>
        void SetTelemetrySpeed(Speed speed);

        /// <summary>
        /// Get the telemetry speed
        /// </summary>
        Speed GetTelemetrySpeed();

        /// <summary>
        /// Callled first to move a camera
        /// and should be accompanied by a call to TelemetryMovestop
        /// </summary>
        void TelemetryMove(Direction direction);

        /// <summary>
        /// Stop a camera moving
        /// and should follow a call to TelemetryMove
        /// </summary>
        void TelemetryMoveStop();

        /// <summary>
        /// Zoom out
        /// and should be accompanied by a call to TelemetryZoomStop
        /// </summary>
        void TelemetryZoomWide();

        /// <summary>
        /// Zoom in
        /// and should be accompanied by a call to TelemetryZoomStop
        /// </summary>
        void TelemetryZoomTele();

        /// <summary>
        /// Stop zooming
        /// and should follow a call to either TelemetryZoomWide or TelemetryZoomTele
        /// </summary>
        void TelemetryZoomStop();

        /// <summary>
        /// Set a camera's position to the current one
        /// </summary>
        void PresetSave(int presetNumber);

        /// <summary>
        /// Move the camera to the specified preset
        /// </summary>
        void PresetGoTo(int presetNumber);
    }
}
