/*
 * Turns output clicks into on, off and pulse events that all carry the same snapshot: two output
 * numbers, an output type and an extra value. UpdateUI enables each group from the full interface
 * names the device implements, and ResetUI disables them all. Nothing is validated here, so the
 * receiving handler decides which values its device uses.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using DeviceAPITestHarness.RalroRo;

namespace DeviceAPITestHarness
{
    /// <summary>
    /// Interaction logic for ctrlProxiedOutput.xaml: raises output on, off and pulse with the
    /// chosen output numbers, type and extra value.
    /// </summary>
    public partial class ctrlProxiedOutput : UserControl
    {
        public event EventHandler<OutputNumberEventArgs> OnOutputOn;
        public event EventHandler<OutputNumberEventArgs> OnOutputOff;
        public event EventHandler<OutputNumberEventArgs> OnOutputPulse;

        public ctrlProxiedOutput()
        {
            InitializeComponent();
        }

        public void UpdateUI(List<string> interfaces)
        {
            gbOutputNumber.IsEnabled = interfaces.Contains("MidaDex.Devices.IOutputMultipleNumbers");
            gbOutputNumberExtra.IsEnabled = interfaces.Contains("MidaDex.Devices.IOutputExtraID");
            gbOutputExtraValue.IsEnabled = interfaces.Contains("MidaDex.Devices.IOutputMultipleNumbersExtraValue");
            gbOutputType.IsEnabled = interfaces.Contains("MidaDex.Devices.IOutputType");
            // On/off and pulse are enabled separately, so a device can offer pulse without on/off,
            // or the reverse.
            gbOnOff.IsEnabled = interfaces.Contains("MidaDex.Devices.IOutputOnOff");
            gbPulse.IsEnabled = interfaces.Contains("MidaDex.Devices.IOutputPulse");
        }

        public void ResetUI()
        {
            gbOutputNumber.IsEnabled = false;
            gbOutputNumberExtra.IsEnabled = false;
            gbOutputExtraValue.IsEnabled = false;
            gbOutputType.IsEnabled = false;
            gbOnOff.IsEnabled = false;
            gbPulse.IsEnabled = false;
        }

        private OutputNumberEventArgs GetOutput()
        {
            // Empty boxes give 1 for the first number and 0 for the second. The combo's index is
            // cast to OutputType, so its items have to be listed in enum order.
            return new OutputNumberEventArgs(nudOutputNumber.Value ?? 1, nudOutputNumberExtra.Value ?? 0,
                (OutputType)comboOutputType.SelectedIndex, txtOutputExtraValue.Text);
        }

        /// <summary>
        /// All three buttons read the inputs at click time and raise nothing when no handler is
        /// attached. Handler exceptions are not caught here.
        /// </summary>
        private void btnOn_Click(object sender, RoutedEventArgs e)
        {
            if (OnOutputOn != null)
                OnOutputOn(this, GetOutput());
        }

        private void btnOff_Click(object sender, RoutedEventArgs e)
        {
            if (OnOutputOff != null)
                OnOutputOff(this, GetOutput());
        }

        private void btnPulse_Click(object sender, RoutedEventArgs e)
        {
            if (OnOutputPulse != null)
                OnOutputPulse(this, GetOutput());
        }
    }

    /// <summary>
    /// OutputNumber1 comes from the output number box and OutputNumber2 from the extra number box.
    /// A new instance is built for every click.
    /// </summary>
    public class OutputNumberEventArgs : EventArgs
    {
        public int OutputNumber1 { get; set; }
        public int OutputNumber2 { get; set; }
        public OutputType OutputType { get; set; }
        public string OutputExtraValue { get; set; }

        public OutputNumberEventArgs(int outputNumber1, int outputNumber2, OutputType outputType, string outputExtraValue)
        {
            OutputNumber1 = outputNumber1;
            OutputNumber2 = outputNumber2;
            OutputType = outputType;
            OutputExtraValue = outputExtraValue;
        }
    }
}
