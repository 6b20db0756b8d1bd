/*
 * Holds a message string together with a list of user external id strings.
 */
using System.Collections.Generic;

namespace MidaDex.Proxy
{
    public class NotificationMessageTemplateAndUsers
    {
        public string Message { get; set; }
        public List<string> UserExternalIds { get; set; }
    }
}
