/*
 * Carries the hook removed from ServiceLog. Removed is null when RemoveHook matched no hook.
 */
using System;

namespace MidaDex.Services.HttpInterface
{
    public class TraceHookRemovedEventArgs : EventArgs
    {
        public TraceHookRemovedEventArgs(TraceHook RemovedHook)
        {
            Removed = RemovedHook;
        }

        public TraceHook Removed { get; private set; }
    }
}
