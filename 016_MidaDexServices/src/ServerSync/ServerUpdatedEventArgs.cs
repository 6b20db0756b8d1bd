/*
 * Event argument types that report the steps of a server synchronization: a server whose fields
 * changed, with its previous and current state; a server that was removed; the start of a sync; a
 * sync error; and the final counts. The generic types take K, which must implement
 * IExtraValueDecoder and have a public parameterless constructor. Each constructor stores its
 * values through the properties. All properties except Changes have private setters, so after
 * construction they can only be read.
 */
using System;

namespace MidaDex.Services.ServerSync
{
    /// <summary>
    /// Notifies the UI that a server has been updated.
    /// </summary>
    public class ServerUpdatedEventArgs<K> : EventArgs where K : IExtraValueDecoder,new()
    {
        private ChangedFields m_Changes;
        private Server<K> m_Previous;
        private Server<K> m_Current;

        /// <summary>
        /// Previous and Current hold the server before and after the update, so a handler can
        /// compare any field named in Changes.
        /// </summary>
        public ServerUpdatedEventArgs(ChangedFields Changes, Server<K> Previous, Server<K> Current)
        {
            this.Changes = Changes;
            this.Previous = Previous;
            this.Current = Current;
        }

        /// <summary>
        /// Unlike the other properties, Changes has a public setter, so a handler can replace it
        /// after the event is created.
        /// </summary>
        public ChangedFields Changes { get { return m_Changes; } set { m_Changes = value; } }
  
		public Server<K> Previous
		{
			get { return m_Previous; }
			private set { m_Previous = value; }
		}

		public Server<K> Current
		{
			get { return m_Current; }
			private set { m_Current = value; }
		}

       
    }
    

    /// <summary>
    /// Notifies the UI that a server has been removed.
    /// </summary>
    public class ServerRemovedEventArgs<K> : EventArgs where K : IExtraValueDecoder,new()
    {
        private Server<K> removedServer;

        public ServerRemovedEventArgs(Server<K> RemovedServer)
        {
            this.RemovedServer = RemovedServer;
        }

        public Server<K> RemovedServer
        {
            get { return removedServer; }
            private set { removedServer = value; }
        }
    }

    /// <summary>
    /// Notifies the UI that a synchronization event has begun
    /// </summary>
    public class SyncStartedEventArgs : EventArgs
    {
        /// <summary>
        /// Carries no data; raising the event is the whole signal that a sync has begun.
        /// </summary>
        public SyncStartedEventArgs()
        {
           
        }
    }
    /// <summary>
    /// Notifies the UI that a synchronization error has occurred
    /// </summary>
    public class SyncErrorEventArgs : EventArgs
    {
        private Exception error;

        /// <summary>
        /// Holds the exception that ended or interrupted the sync, unchanged, so handlers can
        /// inspect its type and message.
        /// </summary>
        public SyncErrorEventArgs(Exception Error)
        {
            this.Error = Error;
        }

        public Exception Error
        {
            get { return error; }
            private set { error = value; }
        }
    }

    /// <summary>
    /// Notifies the UI that a synchronization event has completed
    /// </summary>
    public class SyncCompleteEventArgs : EventArgs
    {
        private int m_addedCount;
        private int m_updatedCount;
        private int m_removedCount;
        private int m_currentCount;

        public SyncCompleteEventArgs(int Added, int Updated, int Removed, int Current)
        {
            this.Added = Added;
            this.Updated = Updated;
            this.Removed = Removed;
            this.Current = Current;
        }

        public int Added
        {
            get { return m_addedCount; }
            private set { m_addedCount = value; }
        }

        public int Updated
        {
            get { return m_updatedCount; }
            private set { m_updatedCount = value; }
        }

        public int Removed
        {
            get { return m_removedCount; }
            private set { m_removedCount = value; }
        }

        public int Current
        {
            get { return m_currentCount; }
            private set { m_currentCount = value; }
        }

        /// <summary>
        /// For counts 2, 1, 0 and 5 this gives "Sync completed : Added 2, Updated 1, Removed 0,
        /// Current 5", in the constructor's argument order.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Sync completed : Added {0}, Updated {1}, Removed {2}, Current {3}",Added,Updated,Removed,Current);
        }  
    }
}
