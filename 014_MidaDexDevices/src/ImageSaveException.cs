using System;

namespace MidaDex.Devices
{
	/// <summary>
	/// Summary description for ImageSaveException.
	/// </summary>
	public class ImageSaveException : Exception
	{
		/// <summary>
		/// The camera throws this from CameraSaveImage to skip a frame quietly, without raising
		/// SaveError.
		/// </summary>
		public ImageSaveException()
		{
		}
		public ImageSaveException(string ExceptionMessage)
			: base(ExceptionMessage)
		{
		}
	}
}
