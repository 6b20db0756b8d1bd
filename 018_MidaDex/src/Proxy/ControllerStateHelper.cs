namespace MidaDex.Proxy
{
    /// <summary>
    /// Helper functions to manage device controller status flags.
    /// </summary>
    public static class ControllerStateHelper
    {
        public static void SetState(ref ControllerState state, ControllerState setState)
        {
            state |= setState;
        }

        public static bool CheckState(ControllerState state, ControllerState checkState)
        {
            return ((state & checkState) == checkState);
        }
    }
}
