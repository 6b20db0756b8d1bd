using System;
using System.Collections.Specialized;
using System.Net;
using System.Runtime.Serialization.Json;

namespace MidaDex.Services.HttpInterface
{
    /// <summary>
    /// Event data for a request the interface does not recognise. Listeners may set ReturnValue
    /// with a matching ReturnValueSerializer, or set Handled to stop the default response.
    /// </summary>
    public class UnknownRequestEventArgs : EventArgs
    {
        /// <summary>
        /// The arguments are stored as given with no null checks, so a listener may receive null
        /// values.
        /// </summary>
        public UnknownRequestEventArgs(HttpListenerRequest HttpRequest, string Request, HttpListenerResponse OutputStream)
        {
            this.HttpRequest = HttpRequest;
            this.Request = Request;
            // The response object is kept under the name OutputStream, so listeners write through
            // this response.
            this.OutputStream = OutputStream;
        }

        /// <summary>
        /// The URI of the request
        /// </summary>
        public string Request { get; private set; }

        /// <summary>
        /// The HttpListenerRequest object from the classlibrary
        /// </summary>
        public HttpListenerRequest HttpRequest { get; private set; }

        /// <summary>
        /// The OutputStream from the pageRequest
        /// </summary>
        public HttpListenerResponse OutputStream { get; private set; }

        /// <summary>
        /// The returnvalue of the method (requestedObject) from the webapplication
        /// Must be a DataContract
        /// </summary>
        public object ReturnValue { get; set; }

        /// <summary>
        /// The ReuturnValue serializer
        /// </summary>
        public DataContractJsonSerializer ReturnValueSerializer { get; set; }

        /// <summary>
        /// The querystring in the request
        /// </summary>
        public NameValueCollection QueryString { get; set; }

        /// <summary>
        /// If true, the webapplication does not write any responsecode etc to the outputstream
        /// </summary>
        public bool Handled { get; set; }

    }
}
