/*
 * Carries a new Status, and optionally a details object, to status event handlers; Details stays
 * null with the one-argument constructor, and neither can change afterwards.
 */
using System;

namespace MidaDex.Devices
{
	/// <summary>
	/// Summary description for StatusEventArgs.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	public class StatusEventArgs : EventArgs
	{
		public StatusEventArgs(Status newStatus)
		{
			_newStatus = newStatus;
		}
		public StatusEventArgs(Status newStatus, object details)
		{
			_newStatus = newStatus;
			_details = details;
		}
		Status _newStatus;
		public Status NewStatus
		{
			get { return _newStatus; }
		}
		object _details;
		public object Details
		{
			get { return _details; }
		}
	}
}
