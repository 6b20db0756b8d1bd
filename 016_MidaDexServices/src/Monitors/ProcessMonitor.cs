/*
 * Samples CPU usage of running Windows processes. Each Check pass lists the processes, creates one
 * ProcessCPU per new id in a dictionary, adds each entry's CheckCPU result to a machine total,
 * then disposes and removes entries whose processes have exited. ProcessCPU keeps the kernel time,
 * user time and wall-clock time of its last successful GetProcessTimes sample, and turns the next
 * sample's difference into a share of all processors, so the first sample of a process only fills
 * these caches. Owner, description and command line are read once through WMI when an entry is
 * created. Check and the Processes snapshot lock the dictionary.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;

namespace MidaDex.Services.Monitors
{
    public class OLDProcessMonitor : Monitor
    {
        /// <summary>
        /// Keyed by process id; each entry holds the sampling state for that process between Check
        /// passes.
        /// </summary>
        Dictionary<int, ProcessCPU> ProcessPerformance;
        DateTime StartTime;
        bool finishedFirstRun;
        double totalCpu;

        public OLDProcessMonitor()
        {
            this.ProcessPerformance = new Dictionary<int, ProcessCPU>();
            this.Hidden = true;
            this.Name = "Process Monitor";
            StartTime = DateTime.Now;
        }

        public override void Dispose()
        {
            // Disposes each tracked Process, then empties and drops the dictionary before the base
            // class is disposed.
            foreach (KeyValuePair<int, ProcessCPU> p in ProcessPerformance)
                p.Value.RunningProcess.Dispose();

            ProcessPerformance.Clear();
            ProcessPerformance = null;

            base.Dispose();
        }

        public List<ProcessCPU> Processes
        {
            get
            {
                // Returns a copy taken under the lock, so callers can enumerate it while Check
                // changes the dictionary.
                lock (this.ProcessPerformance)
                    return ProcessPerformance.Values.ToList();
            }
        }

        public bool FinishedFirstRun { get { return finishedFirstRun; } private set { finishedFirstRun = value; } }

        public double CPUForProcess(int ProcessId)
        {
            // Returns the last computed CPU percentage for the id, or 0.0 when the id is not
            // tracked.
            if (ProcessPerformance.ContainsKey(ProcessId))
                return ProcessPerformance[ProcessId].CPU;
            else
                return 0.0;
        }

        public double TotalCPUForMachine { get { return totalCpu; } set { totalCpu = value; } }

        /// <summary>
        /// Every path returns null, including the early exits taken when _running turns false
        /// mid-pass; the results live in the dictionary and TotalCPUForMachine, and an early exit
        /// leaves FinishedFirstRun unchanged.
        /// </summary>
        protected override CheckResult Check()
        {
            Process[] Processes = Process.GetProcesses(); 
            double newTotalCpu = 0;

            lock (this.ProcessPerformance)
            {
                foreach (Process p in Processes)
                {
                    #region Skip Idle and system
                    // Ids of zero or below and the processes named System and audiodg are never
                    // tracked or counted.
                    if (p.Id <= 0 ||
                        p.ProcessName == "System" || 
                        p.ProcessName == "audiodg")
                        continue;
                    #endregion

                    #region Add new processes to list
                    if (!ProcessPerformance.ContainsKey(p.Id))
                    {
                        ProcessPerformance.Add(p.Id, new ProcessCPU(p));
                    }
                    #endregion

                    // A newly added entry contributes 0 on this call because it has no previous
                    // sample yet.
                    newTotalCpu += ProcessPerformance[p.Id].CheckCPU();
                    if (!_running) return null;
                }

                #region Fix totalCPU if over 100
                // The total is only published once a full pass has completed, because the first
                // pass sums mostly first samples of 0; the sum is capped, e.g. entries adding up
                // to 103.2 give 100.
                if (FinishedFirstRun)
                {
                    TotalCPUForMachine = Math.Min(newTotalCpu, 100);
                }
                #endregion

                // Exited ids are collected first and removed afterwards because a Dictionary
                // cannot be changed while it is being enumerated.
                List<int> processesToRemove = new List<int>();

                #region Find processes to delete
                foreach (KeyValuePair<int, ProcessCPU> p in ProcessPerformance)
                {
                    try
                    {
                        if (p.Value.RunningProcess.HasExited)
                        {
                            #region Prepare to remove the process
                            processesToRemove.Add(p.Key);
                            #endregion
                        }
                    }
                    catch (System.ComponentModel.Win32Exception)
                    {
                        // A protected process's exit status cannot be read, so it counts as exited
                        // once its id is missing from the current process list.
                        if (!Processes.Any(x => x.Id == p.Key)) processesToRemove.Add(p.Key);
                    }
                    if (!_running) return null;
                }
                #endregion

                #region Remove Old Processes
                foreach (int p in processesToRemove)
                {
                    ProcessCPU processToRemove = ProcessPerformance[p];
                    processToRemove.Dispose();
                    // The entry's ProcessId equals its dictionary key, so this removes the id
                    // collected above.
                    ProcessPerformance.Remove(processToRemove.ProcessId);
                    if (!_running) return null;
                }
                #endregion

                // Set only after a pass finishes without an early exit.
                FinishedFirstRun = true;
            }
            return null;
        }

        /// <summary>
        /// Kills a process by the specified process id
        /// </summary>
        /// <param name="ProcessId"></param>
        public void KillProcess(int ProcessId)
        {
            // Does nothing for an id that is not tracked.
            if (ProcessPerformance.ContainsKey(ProcessId))
            {
                ProcessPerformance[ProcessId].RunningProcess.Kill();
            }
        }
    }

    /// <summary>
    /// Sampling state for one process: the Process object, display details from WMI, and the cached
    /// times that CheckCPU compares on each call. Dispose releases only the Process.
    /// </summary>
    public class ProcessCPU : IDisposable
    {
        #region C++/C# Interop
        /// <summary>
        /// Fills four FILETIME values; kernel and user times are cumulative durations in
        /// 100-nanosecond units, which CheckCPU compares between calls.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern bool GetProcessTimes(IntPtr ProcessHandle, out System.Runtime.InteropServices.ComTypes.FILETIME CreationTime, out System.Runtime.InteropServices.ComTypes.FILETIME ExitTime, out System.Runtime.InteropServices.ComTypes.FILETIME KernelTime, out System.Runtime.InteropServices.ComTypes.FILETIME UserTime);
        public const uint PROCESS_ALL_ACCESS = 0x1F0FFF;
        public const uint PROCESS_QUERY_LIMITED_INFORMATION = 0x1000;
        public const uint PROCESS_QUERY_INFORMATION = 0x0400;
        [DllImport("kernel32.dll")]
        public static extern IntPtr OpenProcess(
            uint DesiredAccess, bool InheritHandle, uint ProcessId);

        [DllImport("kernel32.dll")]
        public static extern bool CloseHandle(IntPtr hObject);
        #endregion

        public ProcessCPU(Process RunningProcess)
        {
            this.RunningProcess = RunningProcess;

            #region Get ProcessorTime of Process attached
            // Id 0 is skipped; for a protected process reading HasExited throws Win32Exception,
            // which is traced while construction continues.
            if (RunningProcess.Id != 0)
            {
                try
                {
                    bool HasExited = RunningProcess.HasExited;
                    if (!HasExited)
                    {
                        //clicking a process will mess this up
                        OldProcessorTime = RunningProcess.TotalProcessorTime.TotalMilliseconds;

                    }
                }
                catch (System.ComponentModel.Win32Exception ex)
                {
                    Trace.WriteLine("Unable to access Exit Status of " + RunningProcess.ProcessName + ". This is usually because this is a Protected Process. " + ex.Message);
                }
            }
            #endregion

            ProcessId = RunningProcess.Id;

            try
            {
                #region WMI Calls
                // Looks the process up by id through WMI; GetOwner fills the two-element array
                // with user name and domain, and null values become empty strings. If anything
                // here throws, Username, Domain, Description and CommandLine stay null.
                string query = String.Format("select * from Win32_Process where ProcessId='{0}'", ProcessId);
                System.Management.ManagementObjectSearcher searcher = new System.Management.ManagementObjectSearcher(query);
                System.Management.ManagementObjectCollection processList = searcher.Get();
                foreach (System.Management.ManagementObject mo in processList)
                {
                    string[] argList = new string[2];
                    mo.InvokeMethod("GetOwner", (object[])argList);
                    Username = argList[0] == null ? "" : argList[0];
                    Domain = argList[1] == null ? "" : argList[1];
                    if (mo["Description"] != null) Description = mo["Description"].ToString();
                    if (mo["CommandLine"] != null) CommandLine = mo["CommandLine"].ToString();
                }
                #endregion
            }
            #region WMI Call Failed
            catch { } //wmi call is only for display, not to worry too much if has to fail
            #endregion
        }
        #region Properties
        //////////////////////////////////////////////////////////////////////////
        //User that is running this process, if available
        public string Username { get; set; }

        //////////////////////////////////////////////////////////////////////////
        //Domain that owns this process instance
        public string Domain { get; set; }

        //////////////////////////////////////////////////////////////////////////
        //Attach to raw Process
        public Process RunningProcess { get; set; }
        //////////////////////////////////////////////////////////////////////////
        //Description of the process if available
        public string Description { get; set; }

        //////////////////////////////////////////////////////////////////////////
        //ProcessID of the process attached to this object
        public int ProcessId { get; set; }

        //////////////////////////////////////////////////////////////////////////
        //Command line string to start this process
        public string CommandLine { get; set; }

        //////////////////////////////////////////////////////////////////////////
        //Processor load for this process currently
        public double CPU { get; set; }

        //////////////////////////////////////////////////////////////////////////
        //Additional information about the process running
        public double ProcessorUsage { get; set; }

        //////////////////////////////////////////////////////////////////////////
        //Process name running, which is attached to this object
        public string ProcessName { get; set; }
        #endregion

        /// <summary>
        /// Check the CPU usage of this process
        /// </summary>
        /// <returns>Current CPU usage</returns>
        public double CheckCPU()
        {
            // An exited process reports 0.0 without opening a handle, and ProcessName is refreshed
            // on each call. If the exit status cannot be read, sampling continues anyway.
            bool HasExited = false;
            try
            {
                HasExited = RunningProcess.HasExited;
                ProcessName = RunningProcess.ProcessName;
                if (RunningProcess.HasExited) return 0.0;
            }
            catch (System.ComponentModel.Win32Exception)
            {
                Trace.WriteLine("Unable to access Exit Status of " + RunningProcess.ProcessName + ". This is usually because this is a Protected Process");
            } //access exception, thrown from .exited. this is a system process, not our problem

            #region Get Process Handle
            // The finally block closes this handle on every path below. If OpenProcess fails it
            // returns a zero handle, GetProcessTimes then fails, and the previous CPU value is
            // returned.
            IntPtr hProc = OpenProcess(ProcessCPU.PROCESS_QUERY_LIMITED_INFORMATION, false, (uint)ProcessId);
            #endregion

            try
            {
                #region Obtain Core process times
                ProcessTimes ProcessTime = new ProcessTimes();
                // On failure the caches stay untouched, so the next successful call still measures
                // from the last good sample.
                if (!GetProcessTimes(hProc, out ProcessTime.RawCreationTime, out ProcessTime.RawExitTime, out ProcessTime.RawKernelTime, out ProcessTime.RawUserTime))
                    return CPU;
 
                #endregion

                #region Calculate CPU from "now" time compared to "last" time
                // With no previous sample, only the caches below are filled and CPU keeps its
                // value, which is 0 for a new entry.
                if (OldUpdate != null)
                {
                    // Both differences are in 100-nanosecond units, the same unit as TimeSpan
                    // ticks used for elapsed time below.
                    ulong userTimeDiff = SubtractTimes(ProcessTime.RawUserTime, OldUserTime);           //Amount of "Work" that has been done in User Time increments since last time
                    ulong kernelTimeDfff = SubtractTimes(ProcessTime.RawKernelTime, OldKernelTime);     //Amount of "Work" that has been done in Kernel Time increments since last time

                    #region Check for negative time
                    // If a new time is below the old one, the unsigned difference wraps and the
                    // cast to long is negative. A zero difference also fails, so a sample with no
                    // new CPU time takes this branch: it logs, resets the time caches, sleeps 100
                    // ms and reports 0.0 without changing CPU or OldUpdate.
                    if (!ValidDiff((long)userTimeDiff) || !ValidDiff((long)kernelTimeDfff))
                    {
                        MonitorManager.Instance.Log("UserTime: " + userTimeDiff.ToString() + " KernelTime: " + kernelTimeDfff.ToString());

                        negativeTime = true;

                        //set the timing stuff right for the next check
                        OldKernelTime = ProcessTime.RawKernelTime;
                        OldUserTime = ProcessTime.RawUserTime;

                        //wait a little to try and allow the next check to be more accurate.
                        System.Threading.Thread.Sleep(100);

                        return 0.0;
                    }
                    #endregion

                    TimeSpan deltaWork = System.DateTime.Now - OldUpdate.Value;

                    // After a rejected sample, this computed interval is discarded and CPU keeps
                    // the figure from before the rejection; the flag is then cleared.
                    OldCPUValue = CPU;

                    if (negativeTime)
                    {
                        CPU = OldCPUValue;
                        negativeTime = false;
                    }
                    else
                    {
                        double totalWork = (userTimeDiff + kernelTimeDfff);

                        // Example: 5,000,000 ticks of user plus kernel time over 10,000,000
                        // elapsed ticks gives 50% of one processor, and with 4 processors CPU
                        // becomes 12.5.
                        double processorPercentage = totalWork * 100 / deltaWork.Ticks; //work against elapsed time, as percentage of one processor
                        CPU = processorPercentage / Environment.ProcessorCount; //to percentage of all processors
                    }
                }
                #endregion

                //update the caches to be more accurate next time
                OldUserTime = ProcessTime.RawUserTime;
                OldKernelTime = ProcessTime.RawKernelTime;
                OldUpdate = System.DateTime.Now;
            }
            catch (Exception ex)
            {
                // Any other failure is logged and swallowed; CPU keeps its last value and is
                // returned.
                MonitorManager.Instance.Log("Exception: " + ex.Message.ToString());
            }

            finally
            {
                // Each call sleeps at least 1 ms, so a Check pass over N processes holds the
                // dictionary lock for at least N ms.
                System.Threading.Thread.Sleep(1);
                CloseHandle(hProc); //close the handle
            }

            return CPU;
        }


        #region Private Helper Methods
        System.Runtime.InteropServices.ComTypes.FILETIME OldUserTime;
        System.Runtime.InteropServices.ComTypes.FILETIME OldKernelTime;

        /// <summary>
        /// Null until the first successful sample; a value here is what enables the percentage
        /// calculation.
        /// </summary>
        System.Nullable<System.DateTime> OldUpdate;
        double OldProcessorTime = 0.0;
        double OldCPUValue;
        /// <summary>
        /// Set when a sample is rejected, so that the following sample keeps the earlier CPU
        /// figure.
        /// </summary>
        bool negativeTime = false;

        bool ValidDiff(long ticks)
        {
            // TotalMilliseconds is a double, so any positive tick count passes, while zero or
            // negative fails.
            return TimeSpan.FromTicks(ticks).TotalMilliseconds > 0;
        }
        /// <summary>
        /// Subtract two FILETIME stuctures
        /// </summary>
        /// <param name="a">The time to subtract from.</param>
        /// <param name="b">The time to subtract.</param>
        /// <returns>The difference in 100-nanosecond intervals.</returns>

        static ulong SubtractTimes(System.Runtime.InteropServices.ComTypes.FILETIME a, System.Runtime.InteropServices.ComTypes.FILETIME b)
        {
            // Joins the high and low 32-bit halves into one 64-bit count; casting through uint
            // keeps a negative low half from sign-extending, e.g. high 1 and low 0 give
            // 4,294,967,296.
            ulong aInt = ((ulong)(uint)a.dwHighDateTime << 32) | (uint)a.dwLowDateTime;
            ulong bInt = ((ulong)(uint)b.dwHighDateTime << 32) | (uint)b.dwLowDateTime;
            // Unsigned subtraction wraps when b exceeds a, which ValidDiff detects after the cast
            // to long.
            return aInt - bInt;
        }
        #endregion
        public void Dispose()
        {
            try
            {
                // Exceptions from disposing the Process are swallowed.
                RunningProcess.Dispose();
            }
            catch { }
        }
    }
}
