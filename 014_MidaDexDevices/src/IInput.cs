namespace MidaDex.Devices
{
    /// <summary>
    /// Device with inputs
    /// </summary>
    public interface IInput : IDevice
    {
    }
    public interface IInputMultipleNumbers : IInput
    {
        /// <summary>
        /// Number of the input, used sending telemetry to the device
        /// </summary>
        int InputNumber
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Input whose current level can be polled on demand rather than waited for.
    /// </summary>
    public interface IInputState : IInput
    {
        bool InputGetState();
    }
}
