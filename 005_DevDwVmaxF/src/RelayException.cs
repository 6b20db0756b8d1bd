using System;

namespace DevDwVmaxF
{
    /// <summary>
    /// Thrown for relay output failures.
    /// </summary>
    public class RelayException : Exception
    {
        public RelayException(string message)
            : base(message)
        {
        }
    }
}
