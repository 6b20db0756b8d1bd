namespace MidaDex.Proxy
{
    /// <summary>
    /// Response action types (ResponseActionTypeID of a response action) that the proxy tells apart.
    /// </summary>
    public enum ResponseActionTypeEnum
    {
        SendNotification = 9,
    }
}
