using System;

namespace MidaDex.MediaServer.Rtmp
{
	// <summary>
	// Exception would be thrown when can not handshake properly.
	// </summary>
	public class HandshakeException : Exception
	{
		// <summary>
		// Construct an instance
		// </summary>
		// <param name="message">Details</param>
		public HandshakeException(String message)
			: base(message)
		{
		}
	}
}
