/*
 * Buffers log messages for one listener, keeping only entries at or below its Level whose source
 * ID matches ID exactly. Each new hook gets a fresh GUID and an expiry 60 seconds ahead, which
 * ServiceLog's sweep checks and GetMessages renews. The queue holds at most
 * ServiceLog.MaximumKeptMessagesPerHook entries and drops the oldest when it is full.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
namespace MidaDex.Services.HttpInterface {
    public class TraceHook {
        private Guid hookIDField;

        private TraceLevel levelField;

        private string iDField;

        private System.DateTime expireField;

        private System.Collections.Generic.Queue<LogMessage> messagesField;
        public Guid HookID {
            get => this.hookIDField;
            set => this.hookIDField = value;
        }
        
        public TraceHook() {
            this.HookID = Guid.NewGuid();
            this.Messages = new System.Collections.Generic.Queue<LogMessage>();
            this.Expire = System.DateTime.Now.AddSeconds(60);
        }
        
        public TraceLevel Level {
            get => this.levelField;
            set => this.levelField = value;
        }

        public string ID {
            get => this.iDField;
            set => this.iDField = value;
        }

        public System.DateTime Expire
        {
            get => this.expireField;
            set => this.expireField = value;
        }

        public void AddMessage(TraceLevel Level, DateTime MessageTime, string MessageID, string Message)
        {
            // ID must equal MessageID exactly, so a hook whose ID is null receives only entries
            // logged with a null MessageID.
            if (Level <= this.Level && ID == MessageID)
            {
                lock (this)
                {
                    // Remove one message first
                    if (this.Messages.Count >= ServiceLog.MaximumKeptMessagesPerHook)
                        Messages.Dequeue();

                    this.Messages.Enqueue(new LogMessage { Time = MessageTime.ToString(), Level = Level, Message = Message });
                }
            }
        }

        public System.Collections.Generic.Queue<LogMessage> Messages
        {
            get => this.messagesField;
            set => this.messagesField = value;
        }
    }
}
