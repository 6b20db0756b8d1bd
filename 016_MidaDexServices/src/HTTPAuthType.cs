namespace MidaDex.Services
{
    /// <summary>
    /// HTTP authentication schemes.
    /// </summary>
    public enum HTTPAuthType
    {
        /// <summary>
        /// Both accepts either scheme. The numeric values are fixed.
        /// </summary>
        Basic = 0,
        Digest = 1,
        Both = 2
    }
}
