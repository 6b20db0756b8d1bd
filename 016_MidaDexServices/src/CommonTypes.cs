namespace MidaDex.Services
{
    /// <summary>
    /// SMTP Request Verbs
    /// </summary>
    public enum SmtpVerb
    {
        /// <summary>
        /// <see cref="http://www.rfc-editor.org/rfc/rfc5321.txt"/>
        /// </summary>
        HELO,
        /// <summary>
        /// <see cref="http://www.rfc-editor.org/rfc/rfc5321.txt"/>
        /// </summary>
        EHLO,
        /// <summary>
        /// <see cref="http://www.rfc-editor.org/rfc/rfc5321.txt"/>
        /// </summary>
        XXXX,

        /// <summary>
        /// <see cref="http://www.rfc-editor.org/rfc/rfc4954.txt"/>
        /// </summary>
        AUTH,

        RSET,
        MAIL,

        RCPT,
        DATA,

        NOOP,
        HELP,
        QUIT,

        /// <summary>
        /// <see cref="http://www.rfc-editor.org/rfc/rfc3207.txt"/>
        /// </summary>
        STARTTLS
    }

    /// <summary>
    /// SMTP Response codes
    /// </summary>
    public enum SmtpResponse
    {
        /// <summary>
        /// None (0) means no response has been read yet. It is not an SMTP code.
        /// </summary>
        None = 0,

        /// <summary>
        /// The first digit carries the class: 2xx is success, 3xx asks for more input, 4xx is a
        /// temporary failure to retry, and 5xx is permanent.
        /// </summary>
        System_status = 211,
        Help = 214,
        Service_ready = 220,
        Service_closing_transmission_channel = 221,
        Authenticated = 235,
        OK = 250,
        RequestedMailActionOkay = 250,
        User_not_local_Will_forward = 251,
        /// <summary>
        /// 334 continues an AUTH exchange. The server expects the next base64 piece of credentials.
        /// </summary>
        Send_auth_info = 334,
        /// <summary>
        /// 354 follows DATA. The body is sent until a line holding a single dot.
        /// </summary>
        Start_mail_input = 354,

        /// <summary>
        /// 421 is sent before the server closes the channel. The client should treat the session as
        /// over.
        /// </summary>
        Service_not_available = 421,
        Mailbox_temp_unavailable = 450,
        Local_error_in_processing = 451,
        Insufficient_system_storage = 452,

        Unrecognized_command = 500,
        Unrecognized_parameter = 501,
        Command_not_implemented = 502,
        Bad_sequence_of_commands = 503,
        Command_parameter_not_implemented = 504,
        Authentication_failed = 535,

        Mailbox_unavailable_or_relaying_denied = 550,

        User_not_local = 551,
        Exceeded_storage_allocation = 552,
        Mailbox_name_not_allowed = 553,

        Transaction_failed = 554
    }

    /// <summary>
    /// SMTP authentication mechanisms.
    /// </summary>
    public enum AuthType
    {
        /// <summary>
        /// PLAIN
        /// </summary>
        Plain,

        /// <summary>
        /// LOGIN
        /// </summary>
        Login
    }
}
