/*
 * Shows all process-wide Trace output in this control's text box by registering a
 * TextBoxTraceListener on construction.
 */
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;

namespace DeviceAPITestHarness
{
    /// <summary>
    /// Interaction logic for ctrlTrace.xaml
    /// </summary>
    public partial class ctrlTrace : UserControl
    {
        private TextBoxTraceListener listener;
        public ctrlTrace()
        {
            InitializeComponent();

            listener = new TextBoxTraceListener(tbTrace);
            // Trace.Listeners is global, so each constructed instance adds another listener.
            Trace.Listeners.Add(listener);
            
        }
    }

   
}
