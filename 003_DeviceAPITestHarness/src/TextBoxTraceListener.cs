/*
 * Routes Trace output into a WPF TextBox, each message timestamped and ended with a newline.
 */
using System;
using System.Windows.Controls;
using System.Windows.Threading;

namespace DeviceAPITestHarness
{
    public class TextBoxTraceListener : System.Diagnostics.TraceListener
    {
        private TextBox output;
        public TextBoxTraceListener(TextBox output)
        {
            Name = "ListBoxTraceListener";
            this.output = output;
        }

        public override void Write(string message)
        {
            if (output.Dispatcher.CheckAccess())
            {           
                // hh is a 12-hour clock with no AM/PM, so 14:05:09 shows as 02:05:09.
                output.AppendText(DateTime.Now.ToString("hh:mm:ss") + ": " + message + Environment.NewLine);
            }
            else
            {
                // Off the UI thread, the message is queued to the dispatcher without waiting and
                // re-enters Write there, where CheckAccess succeeds.
                output.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                {
                    Write(message);
                }));
            }
        }

        public override void WriteLine(string message)
        {
            Write(message);
        }
    }
}
