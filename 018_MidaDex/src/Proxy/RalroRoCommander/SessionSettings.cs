/*
 * Data contract whose only serialized member is the client's usage type.
 */
using System.Runtime.Serialization;

namespace MidaDex.Proxy.RalroRoCommander
{
    [DataContract]
    public class SessionSettings
    {
        [DataMember]
        public ClientUsageType ClientUsage { get; set; }
    }
}
