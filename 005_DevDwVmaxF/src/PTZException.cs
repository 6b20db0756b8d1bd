using System;

namespace DevDwVmaxF
{
    /// <summary>
    /// Thrown for pan, tilt and zoom failures.
    /// </summary>
    public class PTZException : Exception
    {
        public PTZException(string message)
            : base(message)
        {
        }
    }
}
