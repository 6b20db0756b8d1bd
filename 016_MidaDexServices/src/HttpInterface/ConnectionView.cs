namespace MidaDex.Services.HttpInterface
{
    /// <summary>
    /// The state of a service's connections as a whole (IServiceStatus.GlobalConnectionStatus).
    /// </summary>
    public class ConnectionStatus
    {
        public Status Status { get; set; }
    }

    /// <summary>
    /// One named connection of a service and its state (IServiceStatus.Connections).
    /// </summary>
    public class ConnectionView : ConnectionStatus
    {
        public string Name { get; set; }
    }
}
