namespace MidaDex.Proxy
{
    /// <summary>
    /// Helper functions to manage device worker status.
    /// </summary>
    public static class WorkerStateHelper
    {
        /// <summary>
        /// Set the specifed state.
        /// </summary>
        /// <param name="state">The modified state.</param>
        /// <param name="setState">The state to be set.</param>
        public static void SetState(ref WorkerState state, WorkerState setState)
        {
            // Bitwise OR sets the given flags and leaves all others as they were. Setting a flag
            // that is already set changes nothing.
            state |= setState;
        }

        /// <summary>
        /// Clear the specifed state.
        /// </summary>
        /// <param name="state">The modified state.</param>
        /// <param name="clearState">The state to clear.</param>
        public static void ClearState(ref WorkerState state, WorkerState clearState)
        {
            // ANDing with the complement clears only the given flags. Clearing flags that are not
            // set changes nothing.
            state &= ~clearState;
        }

        /// <summary>
        /// Check the specified state.
        /// </summary>
        /// <param name="state">The current state.</param>
        /// <param name="checkState">The state to be verified.</param>
        /// <returns>Whether the state is set for the specified state verifier.</returns>
        public static bool CheckState(WorkerState state, WorkerState checkState)
        {
            // True only if every flag in checkState is set. Passing a zero value for checkState
            // always returns true.
            return ((state & checkState) == checkState);
        }
    }
}
