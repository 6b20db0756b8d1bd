namespace DeviceAPITestHarness
{
    using System;
    using System.Diagnostics;
    using System.Windows;
    using Xceed.Wpf.Toolkit;

    /// <summary>
    /// Static class to handle event logging
    /// Log - to be used by the harness
    /// </summary>
    public static class Logger
    {
        /// <summary>
        /// Static Method to handle an exception of any type 
        /// </summary>
        /// <param name="exception"></param>
        public static void Log(Exception exception)
        {
            Trace.WriteLine(exception.Message);
            // Shown modally, so this call does not return until the user dismisses the box. Only
            // the top-level message appears; inner exceptions and stack traces are not shown.
            Xceed.Wpf.Toolkit.MessageBox.Show(exception.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
        }

        /// <summary>
        /// Static method to handle writing messages to the trace log
        /// </summary>
        /// <param name="obj"></param>
        public static void Log(object obj)
        {
            // Null is dropped silently rather than calling ToString on it.
            if (obj == null)
                return;

            Trace.WriteLine(obj.ToString());
        }
      

    }
}
