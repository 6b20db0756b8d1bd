namespace MidaDex.Services.Alarms
{
    /// <summary>
    /// Turns a raw channel string into the alarms it encodes. One string can yield several alarms.
    /// </summary>
    public interface ISignalParser
    {
        /// <summary>
        /// Parses the string of alarm associated channels into a 
        /// unhandled alarm.
        /// </summary>
        /// <param name="channels">The string of alarm values.</param>
        /// <returns>The array of decoded alarms.</returns>
        PanelAlarm[] Parse(string channels);
    }
}
