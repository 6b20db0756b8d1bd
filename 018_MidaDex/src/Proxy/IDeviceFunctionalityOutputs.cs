using MidaDex.Devices;

namespace MidaDex.Proxy {
    /// <summary>
    /// Contract for relay outputs; the three action methods use whatever type, number and extra ID
    /// were last set.
    /// </summary>
    public interface IDeviceFunctionalityOutputs {
        /// <summary>
        /// Get the output number
        /// </summary>
        /// <returns>The output number</returns>
        int GetOutputNumber();

        /// <summary>
        /// Set the output number
        /// </summary>
        /// <param name="outputNumber">The inner value to use when the Output method is called</param>
        void SetOutputNumber(int outputNumber);

        /// <summary>
        /// Get the output extra ID
        /// </summary>
        /// <returns>The outputExtraId</returns>
        int GetOutputExtraId();

        /// <summary>
        /// Set the output extra ID
        /// </summary>
        /// <param name="extraId">The inner value to use when Output is called</param>
        void SetOutputExtraId(int extraId);

        /// <summary>
        /// Get the output state object
        /// </summary>
        /// <returns>The Output state object populated</returns>
        OutputState GetOutputState();

        /// <summary>
        /// Set the output type
        /// </summary>
        /// <param name="type">The output type</param>
        void SetOutputType(OutputType type);

        /// <summary>
        /// Toggle an output according to the outputType, outputNumber and outputExtraId members
        /// </summary>
        void OutputPulse();

        /// <summary>
        /// Turn on an output according to the outputType, outputNumber and outputExtraId members
        /// </summary>
        void OutputOn();

        /// <summary>
        /// Turn off an output according to the outputType, outputNumber and outputExtraId members
        /// </summary>
        void OutputOff();
    }
}
