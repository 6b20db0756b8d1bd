/*
 * Builds AMF0 command messages and serializes them: a command name, a transaction number, then any
 * number of AMF0 values. The static factories assemble the replies sent back to clients: a connect
 * reply object, a bare stream number for a created stream, and onStatus objects for client and
 * playback events. MessageSize adds the encoded size of each part in the same order that Write
 * emits them, so a caller can size the buffer from MessageSize before calling Write. The two must
 * stay in step if the layout changes.
 */
using System.Collections.Generic;

namespace MidaDex.MediaServer.Rtmp
{
    public class RTMPMessageCommand : RTMPMessage
    {
        /// <summary>
        /// The connect reply is a "_result" carrying the caller's transaction id, so the client can
        /// match it to its connect request. It holds a null command object and an info object with
        /// level, code and the given description, plus a nested version array, fixed capability and
        /// mode numbers, and flags allowing video and audio sample access.
        /// </summary>
        public static RTMPMessageCommand CreateConnectSuccessCommand(double transactionId, string description)
        {
            Dictionary<string, AMF0Value> version = new Dictionary<string, AMF0Value>();
            version.Add("type", new AMF0String("MidaDex Immix"));
            version.Add("version", new AMF0String("4,0,0,1121"));

            Dictionary<string, AMF0Value> ret = new Dictionary<string, AMF0Value>();
            ret.Add("level", new AMF0String("status"));
            ret.Add("code", new AMF0String("NetConnection.Connect.Success"));
            ret.Add("description", new AMF0String(description));
            ret.Add("data", new AMF0AssociativeArray(version));
            ret.Add("capabilities", new AMF0Number(31));
            ret.Add("fmsVer", new AMF0String("MidaDex Immix/1,0,0,0"));
            ret.Add("mode", new AMF0Number(1));
            ret.Add("videoSampleAccess", new AMF0Boolean(true));
            ret.Add("audioSampleAccess", new AMF0Boolean(true));

            return new RTMPMessageCommand("_result", transactionId, new AMF0Null(), new AMF0Object(ret));
        }

        /// <summary>
        /// Same shape as the success reply, but the code marks the connection as failed, the
        /// message becomes the description, and the two sample-access flags are omitted.
        /// </summary>
        public static RTMPMessageCommand CreateConnectFailureCommand(double transactionId, string message)
        {
            Dictionary<string, AMF0Value> version = new Dictionary<string, AMF0Value>();
            version.Add("type", new AMF0String("MidaDex Immix"));
            version.Add("version", new AMF0String("4,0,0,1121"));

            Dictionary<string, AMF0Value> ret = new Dictionary<string, AMF0Value>();
            ret.Add("level", new AMF0String("status"));
            ret.Add("code", new AMF0String("NetConnection.Connect.Failed"));
            ret.Add("description", new AMF0String(message));
            ret.Add("data", new AMF0AssociativeArray(version));
            ret.Add("capabilities", new AMF0Number(31));
            ret.Add("fmsVer", new AMF0String("MidaDex Immix/1,0,0,0"));
            ret.Add("mode", new AMF0Number(1));

            return new RTMPMessageCommand("_result", transactionId, new AMF0Null(), new AMF0Object(ret));
        }


        /// <summary>
        /// Reply to a stream-creation request: after the null object, the payload is just the
        /// stream number as an AMF0 number.
        /// </summary>
        public static RTMPMessageCommand CreateStreamSuccessCommand(double transactionId, double streamId)
        {
            return new RTMPMessageCommand("_result", transactionId, new AMF0Null(), new AMF0Number(streamId));
        }

        /// <summary>
        /// onStatus events go out with transaction id 1 and a null command object. Here the info
        /// object's clientid is the constant 1 and the description is empty.
        /// </summary>
        public static RTMPMessageCommand CreateClientFoundCommand(int streamId, string streamName)
        {
            Dictionary<string, AMF0Value> ret = new Dictionary<string, AMF0Value>();
            ret.Add("level", new AMF0String("status"));
            ret.Add("code", new AMF0String("NetConnection.Connect.ClientFound"));
            ret.Add("description", new AMF0String(""));
            ret.Add("details", new AMF0String(streamName));
            ret.Add("clientid", new AMF0Number(1));

            return new RTMPMessageCommand("onStatus", 1, new AMF0Null(), new AMF0Object(ret));
        }

        public static RTMPMessageCommand CreateClientNotFoundCommand(int streamId, string streamName)
        {
            Dictionary<string, AMF0Value> ret = new Dictionary<string, AMF0Value>();
            ret.Add("level", new AMF0String("error"));
            ret.Add("code", new AMF0String("NetConnection.Connect.ClientNotFound"));
            ret.Add("description", new AMF0String(""));
            ret.Add("details", new AMF0String(streamName));
            ret.Add("clientid", new AMF0Number(1));

            return new RTMPMessageCommand("onStatus", 1, new AMF0Null(), new AMF0Object(ret));
        }

        /// <summary>
        /// Error-level playback status whose description embeds the stream name; for example,
        /// stream "cam1" gives "Failed to play cam1: Stream not found."
        /// </summary>
        public static RTMPMessageCommand CreateStreamNotFoundCommand(int streamId, string streamName)
        {
            Dictionary<string, AMF0Value> ret = new Dictionary<string, AMF0Value>();
            ret.Add("level", new AMF0String("error"));
            ret.Add("code", new AMF0String("NetStream.Play.StreamNotFound"));
            ret.Add("description", new AMF0String("Failed to play " + streamName + ": Stream not found."));
            ret.Add("details", new AMF0String(streamName));
            ret.Add("clientid", new AMF0Number(1));

            return new RTMPMessageCommand("onStatus", 1, new AMF0Null(), new AMF0Object(ret));
        }

        /// <summary>
        /// Error-level playback status that passes the caller's message through as the description.
        /// </summary>
        public static RTMPMessageCommand CreateNetStreamPlayFailCommand(int streamId, string streamName, string message)
        {
            Dictionary<string, AMF0Value> ret = new Dictionary<string, AMF0Value>();
            ret.Add("level", new AMF0String("error"));
            ret.Add("code", new AMF0String("NetStream.Play.Failed"));
            ret.Add("description", new AMF0String(message));
            ret.Add("details", new AMF0String(streamName));
            ret.Add("clientid", new AMF0Number(1));

            return new RTMPMessageCommand("onStatus", 1, new AMF0Null(), new AMF0Object(ret));
        }

        /// <summary>
        /// Status-level playback start; unlike the not-found and failure variants, clientid carries
        /// the streamId argument.
        /// </summary>
        public static RTMPMessageCommand CreateNetStreamPlaySuccessCommand(int streamId, string streamName)
        {
            Dictionary<string, AMF0Value> ret = new Dictionary<string, AMF0Value>();
            ret.Add("level", new AMF0String("status"));
            ret.Add("code", new AMF0String("NetStream.Play.Start"));
            ret.Add("description", new AMF0String("Started playing " + streamName + "."));
            ret.Add("details", new AMF0String(streamName));
            ret.Add("clientid", new AMF0Number(streamId));

            return new RTMPMessageCommand("onStatus", 1, new AMF0Null(), new AMF0Object(ret));
        }

        /// <summary>
        /// Same fields as the start event, with the reset code and a "Reset &lt;name&gt;."
        /// description.
        /// </summary>
        public static RTMPMessageCommand CreateNetStreamPlayResetCommand(int streamId, string streamName)
        {
            Dictionary<string, AMF0Value> ret = new Dictionary<string, AMF0Value>();
            ret.Add("level", new AMF0String("status"));
            ret.Add("code", new AMF0String("NetStream.Play.Reset"));
            ret.Add("description", new AMF0String("Reset " + streamName + "."));
            ret.Add("details", new AMF0String(streamName));
            ret.Add("clientid", new AMF0Number(streamId));

            return new RTMPMessageCommand("onStatus", 1, new AMF0Null(), new AMF0Object(ret));
        }

        /// <summary>
        /// Takes no stream name: the description and details are fixed strings, and clientid is the
        /// streamId argument.
        /// </summary>
        public static RTMPMessageCommand CreateNetStreamPlayCompleteCommand(int streamId)
        {
            Dictionary<string, AMF0Value> ret = new Dictionary<string, AMF0Value>();
            ret.Add("level", new AMF0String("status"));
            ret.Add("code", new AMF0String("NetStream.Play.Complete"));
            ret.Add("description", new AMF0String("Started playing hello."));
            ret.Add("details", new AMF0String("hello"));
            ret.Add("clientid", new AMF0Number(streamId));


            return new RTMPMessageCommand("onStatus", 1, new AMF0Null(), new AMF0Object(ret));
        }


        public string CommandName { get; set; }
        public double TransactionId { get; set; }
        /// <summary>
        /// AMF0 values written after the transaction id; the factories pass a null command object
        /// first, then the info object or number.
        /// </summary>
        public AMF0Value[] ObjectArgs { get; set; }

        public RTMPMessageCommand(string commandName, double transactionId, params AMF0Value[] objectArgs)
            : base(RTMPMessageType.MESSAGE_AMF0_COMMAND)
        {
            this.CommandName = commandName;
            this.TransactionId = transactionId;
            this.ObjectArgs = objectArgs;
        }

        /// <summary>
        /// Example: a stream-creation reply sums the encoded "_result" string, one AMF0 number for
        /// the transaction id, the null value's size, and one more number for the stream.
        /// </summary>
        public override int MessageSize
        {
            get
            {
                int ret = 0;

                ret += AMF0String.GetSize(this.CommandName);
                ret += AMF0Number.GetSize();            // TransactionId

                foreach (AMF0Value value in this.ObjectArgs)
                {
                    ret += value.Size;
                }

                return ret;
            }
        }

        /// <summary>
        /// Order must match MessageSize: name, transaction id, then ObjectArgs in array order, with
        /// each writer advancing the shared offset.
        /// </summary>
        public override void Write(ref byte[] data, ref int offset)
        {
            new AMF0String(this.CommandName).Write(ref data, ref offset);
            new AMF0Number(this.TransactionId).Write(ref data, ref offset);

            foreach (AMF0Value value in this.ObjectArgs)
            {
                value.Write(ref data, ref offset);
            }
        }
    }
}
