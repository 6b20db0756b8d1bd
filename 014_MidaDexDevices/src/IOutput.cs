using System;

namespace MidaDex.Devices
{
    /// <summary>
    /// Device with outputs
    /// </summary>
    public interface IOutput : IDevice
    {
    }
    /// <summary>
    /// For devices that address an output by an extra ID besides its number.
    /// </summary>
    public interface IOutputExtraID : IOutput
    {
        /// <summary>
        /// Additional ID of the output, used sending telemetry to the device
        /// </summary>
        int OutputAdditionalID
        {
            get;
            set;
        }
    }
    public interface IOutputMultipleNumbers : IOutput
    {
        /// <summary>
        /// Number of the output, used sending telemetry to the device
        /// </summary>
        int OutputNumber
        {
            get;
            set;
        }
    }
    /// <summary>
    /// Adds an optional text value sent along with the output number.
    /// </summary>
    public interface IOutputMultipleNumbersExtraValue : IOutputMultipleNumbers
    {
        /// <summary>
        /// Extra optional value, used sending telemetry to the device
        /// </summary>
        string OutputExtraValue
        {
            get;
            set;
        }
    }
    /// <summary>
    /// Output that holds its state until told otherwise, unlike a pulse.
    /// </summary>
    public interface IOutputOnOff : IOutput
    {
        void OutputOn();
        void OutputOff();
    }
    public interface IOutputPulse : IOutput
    {
        /// <summary>
        /// Switches the output briefly and lets it return by itself; the device decides the length.
        /// </summary>
        void OutputPulse();
    }
    /// <summary>
    /// Pushes state changes through the event, so callers need not poll OutputGetState.
    /// </summary>
    public interface IOutputRaisesState : IOutputState
    {
        event EventHandler<OutputStatusEventArgs> OutputStateChanged;
    }
    public interface IOutputState : IOutput
    {
        /// <summary>
        /// May return OutputState.Unknown when the device cannot report its state.
        /// </summary>
        OutputState OutputGetState();
    }
    /// <summary>
    /// Specifies this output can be set to a type, such as Output or Reader
    /// </summary>
    public interface IOutputType : IOutput
    {
        OutputType OutputType
        {
            get;
            set;
        }

    }
}
