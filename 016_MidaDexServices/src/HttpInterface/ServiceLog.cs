/*
 * Sends log entries to registered trace hooks, each a bounded message queue that a listener polls
 * and that expires if left unpolled. Initialize must run first: it creates the shared hook list,
 * sets the per-hook cap to 30 and starts a timer that sweeps expired hooks every 10 seconds. Log
 * writes entries at or below HighestLevel to System.Diagnostics.Trace and offers every entry to
 * each hook. GetMessages drains a hook's queue and moves its expiry 60 seconds ahead, so a hook
 * stays alive while it is polled. HookRemoved is raised with a null sender for removals by ID and
 * by the sweep.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;

namespace MidaDex.Services.HttpInterface
{
    public class ServiceLog
    {
        static bool Running;
        static bool Initialized;
        static Timer ClearanceTimer;

        public static event EventHandler<TraceHookRemovedEventArgs> HookRemoved;

        /// <summary>
        /// Only the first call sets up the state, and later calls just change HighestLevel. With
        /// the default Off (0), only entries logged at Off itself pass the Trace check.
        /// </summary>
        public static void Initialize(TraceLevel HighestTraceLevel = TraceLevel.Off)
        {
            if (Initialized == false)
            {
                Initialized = true;
                MaximumKeptMessagesPerHook = 30;
                TraceHooks = new List<TraceHook>();
                Running = true;
                // A due time of 0 runs the first sweep at once, and later sweeps follow every
                // 10000 ms.
                ClearanceTimer = new Timer(HookClearance, null, 0, 10000);
            }
            HighestLevel = HighestTraceLevel;
        }

        public static int MaximumKeptMessagesPerHook { get; set; }

        public static void Close()
        {
            if (ClearanceTimer != null)
                ClearanceTimer.Dispose();
            Running = false;
        }

        public static bool Finished { get; set; }
        public static TraceLevel HighestLevel { get; set; }
        public static List<TraceHook> TraceHooks { get; set; }

        public static void AddHook(TraceHook Hook)
        {
            if (TraceHooks == null)
                throw new InvalidOperationException("Service log has not been initialized");

            // The list itself is the lock object shared by Log, RemoveHook and GetMessages.
            lock (TraceHooks)
            {
                TraceHooks.Add(Hook);
            }
        }

        public static void RemoveHook(Guid HookID)
        {
            if (TraceHooks != null)
            {
                // The lookup runs under the lock; the event may carry null when no hook
                // matched, and is raised even then.
                TraceHook h;
                lock (TraceHooks)
                {
                    h = TraceHooks.FirstOrDefault(t => t.HookID == HookID);
                    TraceHooks.RemoveAll(t => t.HookID == HookID);
                }
                if (HookRemoved != null)
                    HookRemoved(null, new TraceHookRemovedEventArgs(h));
            }
        }

        public static void Log(TraceLevel Level, string MessageID, string Message)
        {
            Log(Level, MessageID, Message, DateTime.Now);
        }

        public static void Log(TraceLevel Level, string MessageID, string Message, DateTime MessageTime)
        {
            // TraceLevel runs from Off (0) to Verbose (4). For example, a HighestLevel of Info (3)
            // passes Error, Warning and Info but not Verbose.
            if (Level <= ServiceLog.HighestLevel)
            {
                // Trace
                Trace.WriteLine(string.Format("{0}\t{1}\t{2}", MessageTime, MessageID == null ? "SERVICE" : MessageID, Message));
            }

            if (TraceHooks != null)
            {
                lock (TraceHooks)
                {
                    foreach (var t in TraceHooks)
                    {
                        // Each hook is offered every entry whatever HighestLevel is, and the
                        // hook's own level and ID decide whether it keeps the entry.
                        t.AddMessage(Level, MessageTime, MessageID, Message);
                    }
                }
            }
        }

        public static LogMessage[] GetMessages(Guid HookID)
        {
            if (TraceHooks == null)
                return new LogMessage[0];

            TraceHook h;
            lock (TraceHooks)
            {
                h = TraceHooks.Where(t => t.HookID == HookID).FirstOrDefault();
            }
            if (h != null)
            {
                h.Expire = DateTime.Now.AddSeconds(60);
                // Taking the lock on the hook, the same lock AddMessage takes, means no entry can
                // be enqueued between the copy and the clear.
                lock (h)
                {
                    // Read all the messages from the queue
                    var Messages = h.Messages.ToArray();
                    h.Messages.Clear();
                    return Messages;
                }
            }
            else
            {
                return new LogMessage[0];
            }
        }

        /// <summary>
        /// This is the timer callback. Exceptions are swallowed, so a sweep that fails simply waits
        /// for the next tick.
        /// </summary>
        private static void HookClearance(object TimerState)
        {
            try
            {
                List<TraceHook> RemovedHooks = TraceHooks.Where(h => h.Expire < DateTime.Now).ToList();

                lock (TraceHooks)
                {
                    TraceHooks.RemoveAll(h => h.Expire < DateTime.Now);
                }
                if (HookRemoved != null)
                {
                    foreach (var h in RemovedHooks)
                    {
                        HookRemoved(null, new TraceHookRemovedEventArgs(h));
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
