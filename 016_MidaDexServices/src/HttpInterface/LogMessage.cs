/*
 * A data-contract log record with a level, a message and a time string that defaults to the local
 * clock when the record is created.
 */
using System.Diagnostics;
using System.Runtime.Serialization;

namespace MidaDex.Services.HttpInterface
{
    [DataContract]
    public class LogMessage
    {
        public LogMessage()
        {
            Time = System.DateTime.Now.ToString();
        }
        [DataMember]
        public string Time { get; set; }
        [DataMember]
        public TraceLevel Level { get; set; }
        [DataMember]
        public string Message { get; set; }
    }
}
