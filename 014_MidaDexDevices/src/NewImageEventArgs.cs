/*
 * Carries an optional data object for a new-image event; it is null after the parameterless
 * constructor.
 */
using System;

namespace MidaDex.Devices
{
	[System.Diagnostics.DebuggerStepThrough]
	public class NewImageEventArgs : EventArgs
	{
		public NewImageEventArgs()
		{
		}
		public NewImageEventArgs(object data)
		{
			_data = data;
		}
		object _data;
		public object Data
		{
			get { return _data; }
		}
	}
}
