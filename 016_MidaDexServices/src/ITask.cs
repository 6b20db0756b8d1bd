using System;

namespace MidaDex.Services
{
    /// <summary>
    /// A unit of work run in repeated steps. The caller keeps calling Execute until it returns 0.
    /// </summary>
    public interface ITask
    {
        /// <summary>
        /// Executes this task. 
        /// 
        /// After this step is complete, *ONLY* if there are itmes left, call again
        /// </summary>
        /// <returns>Items left to process</returns>
        int Execute();

        /// <summary>
        /// Cancels the currently running task
        /// </summary>
        void Cancel();

        /// <summary>
        /// Where the task reads its work from. It must be set before Execute.
        /// </summary>
        MidaDex.Types.IDataSource DataSource { get; set; }

        /// <summary>
        /// Triggered when the work has retrieved the items it needs.
        /// </summary>
        event EventHandler<ItemsRetrievedEventArgs> ItemsRetrieved;

        /// <summary>
        /// Triggered when an item has been processed.
        /// </summary>
        event EventHandler<ItemProcessedEventArgs> ItemProcessed;

        /// <summary>
        /// Triggered when there is an error processing the work. This should never prevent retrieving 
        /// further work though.
        /// </summary>
        event EventHandler<ItemProcessedEventArgs> ItemProcessError;
    }
}
