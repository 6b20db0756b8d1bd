using System;
using System.Net.Mail;

namespace MidaDex.Services.Mail.Extensions
{
    public static class MailMessageExtensions
    {
        /// <summary>
        /// Generate a plain-text representation of this email..
        /// </summary>
        /// <param name="message">The email to translate.</param>
        /// <returns>The converted email.</returns>
        public static string ToPlainText(this MailMessage message)
        {
            // Date is the time of conversion, not when the message was sent. From must be set,
            // because it is dereferenced.
            string text = "";
            text += "Date: " + DateTime.Now.ToString() + "\r\n";
            text += "From: " + message.From.ToString() + "\r\n";
            text += "To: " + message.To.ToString() + "\r\n";
            text += "Subject: " + message.Subject + "\r\n";
            // The blank line separates the headers from the body, as in an RFC 5322 message.
            text += "\r\n";
            text += message.Body + "\r\n";
            return text;
        }
    }
}
