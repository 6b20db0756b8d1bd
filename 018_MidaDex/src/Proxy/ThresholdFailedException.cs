/*
 * Exception type carrying only a message and an optional inner exception, with no fields of its
 * own.
 */
using System;

namespace MidaDex.Proxy
{
	public class ThresholdFailedException : Exception
	{
		public ThresholdFailedException()
		{
		}
		public ThresholdFailedException(string message)
			: base(message)
		{
		}
		public ThresholdFailedException(string message, Exception inner)
			: base(message, inner)
		{
		}

	}
}
