/*
 * Splits pan-tilt-zoom control into small capability contracts, so a device implements only the
 * operations it supports. Move, zoom, focus and iris each have a Continuous variant that adds a
 * stop call for motion that runs until halted. Addressing, speed and the serial link are exposed
 * as settable properties rather than call arguments.
 */
namespace MidaDex.Devices
{
    /// <summary>
    /// Device that takes telemetry (PTZ)
    /// </summary>
    public interface ITelemetry : IDevice
    {
    }
    public interface ITelemetryConnectDisconnect : ITelemetry
    {
        void TelemetryConnect();
        void TelemetryDisconnect();
    }

    public interface ITelemetryFocus : ITelemetry
    {
        void TelemetryFocusNear();
        void TelemetryFocusFar();
    }
    /// <summary>
    /// Adds only a stop to the focus contract, so a continuous implementation must still provide
    /// FocusNear and FocusFar.
    /// </summary>
    public interface ITelemetryFocusContinuous : ITelemetryFocus
    {
        void TelemetryFocusStop();
    }

    public interface ITelemetryIris : ITelemetry
    {
        void TelemetryIrisOpen();
        void TelemetryIrisClose();
    }
    public interface ITelemetryIrisContinuous : ITelemetryIris
    {
        void TelemetryIrisStop();
    }

    /// <summary>
    /// Specifies the device supports serial communication
    /// </summary>
    public interface ITelemetryIsSerial : ITelemetry
    {
        /// <summary>
        /// Settable link to an ISerial device, giving the telemetry object access to SerialSend
        /// through that contract.
        /// </summary>
        ISerial TelemetrySerialDevice { get; set; }
    }

    public interface ITelemetryLampToggle : ITelemetry
    {
        void TelemetryLampToggle();
    }

    public interface ITelemetryMove : ITelemetry
    {
        void TelemetryMove(Direction direction);
    }
    public interface ITelemetryMoveContinuous : ITelemetryMove
    {
        void TelemetryMoveStop();
    }

    public interface ITelemetryMultipleNumbers : ITelemetry
    {
        /// <summary>
        /// Number of the telemetry device, used sending telemetry to the device instead of Address
        /// </summary>
        int TelemetryNumber
        {
            get;
            set;
        }
    }

    public interface ITelemetryPresetClear : ITelemetry
    {
        /// <summary>
        /// Presets are identified by a plain int and the contract sets no range, so each
        /// implementation decides which numbers are valid.
        /// </summary>
        void TelemetryPresetClear(int presetNumber);
    }
    public interface ITelemetryPresetGoTo : ITelemetry
    {
        void TelemetryPresetGoTo(int presetNumber);
    }
    public interface ITelemetryPresetSave : ITelemetry
    {
        void TelemetryPresetSave(int presetNumber);
    }

    public interface ITelemetrySpeed : ITelemetry
    {
        /// <summary>
        /// Uses Speed, which has no Default member; SpeedMeta is the variant that carries a Default
        /// value.
        /// </summary>
        Speed TelemetrySpeed
        {
            get;
            set;
        }
    }

    public interface ITelemetryStopAll : ITelemetry
    {
        void TelemetryStopAll();
    }

    public interface ITelemetryTours : ITelemetry
    {
        void TelemetryTourStart();
        void TelemetryTourStop();
    }

    public interface ITelemetryWash : ITelemetry
    {
        void TelemetryWash();
    }

    public interface ITelemetryWipe : ITelemetry
    {
        void TelemetryWipe();
    }

    public interface ITelemetryZoom : ITelemetry
    {
        void TelemetryZoomTele();
        void TelemetryZoomWide();
    }
    public interface ITelemetryZoomContinuous : ITelemetryZoom
    {
        void TelemetryZoomStop();
    }
}
