/*
 * Samples physical memory use, grades it against three nested percentage thresholds, and raises
 * events when use stays high or recovers. Each Check refreshes AvailablePhysical from WMI, or from
 * PerformanceInfo where WMI is missing, then compares UsedPercent with the thresholds. A reading
 * above the lowest threshold starts a timer in MaximumExceededStartTime. Only once
 * FailStateThresholdTime has passed does a check list up to five of the largest processes, raise
 * MemoryLimitExceeded and return a failing CheckResult. A later low reading clears the timer and,
 * if an alert was raised, raises MemoryLimitRestored once.
 */
using System;
using System.Linq;

namespace MidaDex.Services.Monitors
{
	public class MemoryMonitor : Monitor
	{
		public event MemoryLimitExceeded MemoryLimitExceeded;
		public event MemoryLimitRestored MemoryLimitRestored;
		protected virtual void LimitExceeded(MemoryLimitEventArgs e)
		{
			if (MemoryLimitExceeded != null | false)
			{
				MemoryLimitExceeded(this, e);
			}
		}

		protected virtual void LimitRestored(MemoryLimitEventArgs e)
		{
			if (MemoryLimitRestored != null | false)
			{
				MemoryLimitRestored(this, e);
			}
		}

		/// <summary>
		/// Set when an alert is raised and cleared when the restored event fires, so
		/// MemoryLimitRestored fires once per episode and never without an earlier alert.
		/// </summary>
		private bool _failThresholdBroken = false;

		private int _maximumThreshold = 90;
		private int _videowallThreshold = 80;
		private int _endUserThreshold = 70;
		/// <summary>
		/// Highest band reached on the latest high check; low checks leave it unchanged, and it
		/// only labels the alert.
		/// </summary>
		private Status _currentStatus ;

		public MemoryMonitor()
		{
			this.Initialize();
		}

		public MemoryMonitor(int MaximumThreshold)
		{
			this.MaximumThreshold = MaximumThreshold;
			this.Initialize();
		}

		private void Initialize()
		{
			Int64 totalPhysical = PerformanceInfo.TotalMemory();

			// Read once here, so UsedPercent uses this total for the monitor's whole lifetime.
			TotalPhysicalMb = totalPhysical;
			FailStateThresholdTime = new TimeSpan(0, 0, 10);
			Name = "Memory Monitor";
		}

		public int MaximumThreshold
		{
			get { return _maximumThreshold; }
			set { _maximumThreshold = value; }
		}

		/// <summary>
		/// Kept strictly below MaximumThreshold when stored and again when read, so lowering
		/// MaximumThreshold later still clamps it: with a maximum of 90, setting 95 stores 89.
		/// </summary>
		public int VideowallThreshold
		{
			get
			{
				return _videowallThreshold < MaximumThreshold ? _videowallThreshold :
					MaximumThreshold - 1;
			}
			set
			{
				_videowallThreshold = value >= MaximumThreshold ? MaximumThreshold - 1 : value;
			}
		}
		/// <summary>
		/// Clamped below VideowallThreshold in the same way, so the three thresholds always read in
		/// strictly ascending order (defaults 70, 80, 90).
		/// </summary>
		public int EndUserThreshold
		{
			get
			{
				return _endUserThreshold < VideowallThreshold ? _endUserThreshold :
					VideowallThreshold - 1;
			}
			set
			{
				_endUserThreshold = value >= VideowallThreshold ? VideowallThreshold - 1 : value;
			}
		}

		public Int64 TotalPhysicalMb { get; set; }

		public Int64 PageFileSize { get; set; }

		public Int64 AvailablePhysical { get; set; }

		/// <summary>
		/// Truncated, not rounded: with 16000 total and 4000 available, 12000 / 16000 = 0.75 gives
		/// 75, and 0.759 would also give 75.
		/// </summary>
		public int UsedPercent
		{
			get
			{
				double used = TotalPhysicalMb - AvailablePhysical;
				double pct = (double)used / (double)TotalPhysicalMb;
				return (int)(pct * 100);
			}
		}
		private DateTime? MaximumExceededStartTime { get; set; }

		// The fail state threshold time dictates how long the system must remain in
		// a FAIL state before triggering notifications.
		public TimeSpan FailStateThresholdTime { get; set; }

		protected override CheckResult Check()
		{
			try
			{
			System.Management.ObjectQuery oq;
			oq = new System.Management.ObjectQuery("SELECT * FROM Win32_OperatingSystem");

			System.Management.ManagementObjectSearcher query;
			query = new System.Management.ManagementObjectSearcher(oq);
			System.Management.ManagementObjectCollection moc;
			moc = query.Get();

			foreach (System.Management.ManagementObject mo in moc)
			{
				// FreePhysicalMemory is in kilobytes, so dividing by 1024 gives megabytes; if WMI
				// returns several objects, the last one wins.
				this.AvailablePhysical = Convert.ToInt32(mo["FreePhysicalMemory"]) / 1024;
			}
			}
			catch (NotImplementedException)
			{
				// No WMI (Mono): the memory available to programs, in megabytes, from /proc/meminfo.
				this.AvailablePhysical = PerformanceInfo.AvailableMemory();
			}


			// Comparisons are strict, so a reading exactly at a threshold counts as the band below
			// it; with the defaults, 70% takes the restored path.
			if (this.UsedPercent > EndUserThreshold)
			{
					   _currentStatus = Status.EndUser;
                if (this.UsedPercent > VideowallThreshold)
                {
					_currentStatus = Status.Videowall;
					if (this.UsedPercent > MaximumThreshold)
					{
						_currentStatus = Status.Maximum;
					}
                }
				// The timer starts only on the first high reading, so later readings measure the
				// whole time spent above the threshold.
				if ((!this.MaximumExceededStartTime.HasValue))
				{
					this.MaximumExceededStartTime = DateTime.Now;
				}
				TimeSpan ts = DateTime.Now.Subtract(this.MaximumExceededStartTime.Value);
				if (ts < this.FailStateThresholdTime)
				{
					return new CheckResult();
				}
				
				string details = "Immix has detected high memory use on " + Environment.MachineName + "." + Environment.NewLine +
					"Memory at " + this.UsedPercent + "%" + Environment.NewLine;

				details += "High memory processes : " + Environment.NewLine;
				var highProcesses = (from p in System.Diagnostics.Process.GetProcesses()
									 orderby p.WorkingSet64 descending
									 select p).Take(5);

				foreach (var proc in highProcesses)
				{
					// When _running is false, the check stops and returns null instead of a
					// result.
					if (! _running)
						return null; // Shutdown requested

					long workingSet = proc.WorkingSet64 / 1024;
					details += proc.ProcessName + " (" + workingSet + "K)" + Environment.NewLine;
				}

				string s = "";
				switch (_currentStatus)
				{
					case Status.EndUser:
						s = EndUserThreshold.ToString();
						break;
					case Status.Videowall:
						s = VideowallThreshold.ToString();
						break;
						case Status.Maximum:
					s = MaximumThreshold.ToString();
						break;
				}
									details += Environment.NewLine + "Alert triggered due to settings monitoring memory use at the " +
										_currentStatus + " threshold of " +
										 s + "%";
				string message = "High memory use on " + Environment.MachineName + " : Current use at " + UsedPercent + "%";
				// After the wait has passed, every further high check raises the event again until
				// use drops.
				_failThresholdBroken = true;
				LimitExceeded(new MemoryLimitEventArgs(message, details, true, _currentStatus));
				return new CheckResult(message, details);
			}
			else
			{
				// Any low reading restarts the timing, so even a brief dip resets the 10-second
				// wait.
				this.MaximumExceededStartTime = null;
				string message = "Memory use on " + Environment.MachineName + " restored to below fail threshold : Current Memory usage at " + UsedPercent + "%";
				if (_failThresholdBroken)
				{
					LimitRestored(new MemoryLimitEventArgs(message, "", false, Status.Normal));
					_failThresholdBroken = false;
				}
				return new CheckResult();
			}

		}
	}
}
