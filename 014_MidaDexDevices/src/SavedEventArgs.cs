using System;

namespace MidaDex.Devices
{
	/// <summary>
	/// Summary description for SavedEventArgs.
	/// </summary>
	public class SavedEventArgs : EventArgs
	{
		/// <summary>
		/// The full path of the saved file, already combined with Directory.
		/// </summary>
		public SavedEventArgs(string fileName)
		{
			_fileName = fileName;
		}

		string _fileName;

		public string FileName
		{
			get { return _fileName; }
		}
	}
}
