/*
 * Treats WorkerState as bit flags. SetState ORs flags in, ClearState masks them out, and
 * CheckState is true only when every requested flag is set.
 */
namespace MidaDex.Proxy.Device_Control
{
    public static class WorkerStateHelper
    {
        public static void SetState(ref WorkerState state, WorkerState setState)
        {
            state = state | setState;
        }

        public static void ClearState(ref WorkerState state, WorkerState clearState)
        {
            state = state & ~clearState;
        }

        public static bool CheckState(WorkerState state, WorkerState checkState)
        {
            return (state & checkState) == checkState;
        }
    }
}
