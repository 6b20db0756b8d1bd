/*
 * Holds one proxy server's row as plain mutable fields: host, port, CPU, RAM, load, a worker GUID
 * string and a last-updated time. Each property reads or writes its field directly with no checks,
 * so any value is stored as given.
 */
using System;

namespace MidaDex.Proxy.Database
{
	public class ProxyServerRecord
	{
		private long _id;
		private string _host;
		private int _port;
		private int _cpu;
		private int _ram;
		private int _load;
		private DateTime _lastUpdated;
		private string _workerGuid;

		/// <summary>
		/// Numbers start at zero, host empty and the time at local now, but WorkerGuid stays null
		/// until set.
		/// </summary>
		public ProxyServerRecord()
		{
			_id = 0;		
			_host = "";
			_port = 0;
			_cpu = 0;
			_ram = 0;
			_load = 0;
			_lastUpdated = DateTime.Now;
		}

		public long ID
		{
			get { return _id; }
			set { _id = value; }
		}

		public string Host
		{
			get { return _host; }
			set { _host = value; }
		}

		public int Port
		{
			get { return _port; }
			set { _port = value; }
		}

		public int CPU
		{
			get { return _cpu; }
			set { _cpu = value; }
		}

		public int RAM
		{
			get { return _ram; }
			set { _ram = value; }
		}

		public DateTime LastUpdated
		{
			get { return _lastUpdated; }
			set { _lastUpdated = value; }
		}

		public int Load
		{
			get { return _load; }
			set { _load = value; }
		}

		public string WorkerGuid
		{
			get { return _workerGuid; }
			set { _workerGuid = value; }
		}
		public string Endpoint
		{
			get
			{
				// Joins host and port with a colon: host "a" with port 8080 gives "a:8080", and a
				// fresh record gives ":0".
				return _host + ":" + _port;
			}
		}
		public override string ToString()
		{
			return _host;
		}
	}
}
