/*
 * Code-behind for a WPF panel that drives a device's outputs through whichever output interfaces
 * the device in the panel's IntegrationContext (taken from DataContext) implements. UpdateUI
 * enables each group box by interface test, and each handler re-reads the context, casts the
 * device to the one interface it needs and does nothing if the context, device or cast is missing.
 * Every action writes a line through Logger; on, off and pulse calls also catch any exception and
 * log it instead of letting it reach the UI.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using MidaDex.Devices;

namespace DeviceAPITestHarness
{
    /// <summary>
    /// Interaction logic for ctrlOutput.xaml
    /// </summary>
    public partial class ctrlOutput
    {
        public ctrlOutput()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Enabled states are computed only when this runs, so they reflect the device at the time
        /// of the call; with no IntegrationContext the group boxes keep whatever state they had.
        /// </summary>
        public void UpdateUI()
        {
            IntegrationContext context = this.DataContext as IntegrationContext;
            if (context != null)
            {
                // Each group box is enabled independently, so a device implementing several
                // interfaces, or none, gets several, or no, groups enabled.
                gbOutputExtraValue.IsEnabled = context.Device is IOutputMultipleNumbersExtraValue;
                gbOutputNumber.IsEnabled = context.Device is IOutputMultipleNumbers;
                gbOutputNumberExtra.IsEnabled = context.Device is IOutputExtraID;
                gbOnOff.IsEnabled = context.Device is IOutputOnOff;
                gbPulse.IsEnabled = context.Device is IOutputPulse;
            }
        }

        private void nudOutputNumber_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // A change from or to null is ignored, so the first value the control takes from an
            // empty state is never sent to the device; only a change between two set values
            // reaches it.
            if (e.OldValue == null || e.NewValue == null)
            {
                return;
            }

            IntegrationContext context = this.DataContext as IntegrationContext;
            if ((context != null) && (context.Device != null))
            {
                IOutputMultipleNumbers output = context.Device as IOutputMultipleNumbers;
                if (output != null)
                {
                    // The new value is unboxed straight to int, so the control must report an int
                    // here.
                    output.OutputNumber = (int)e.NewValue;
                    Logger.Log("Output number set to " + e.NewValue);
                }
            }
        }

        private void btnOn_Click(object sender, RoutedEventArgs e)
        {
            IntegrationContext context = this.DataContext as IntegrationContext;
            if ((context != null) && (context.Device != null))
            {
                IOutputOnOff output = context.Device as IOutputOnOff;
                if (output != null)
                {
                    // The log line is written only after OutputOn returns; a failure logs the
                    // exception instead of "Output on".
                    try
                    {
                        output.OutputOn();
                        Logger.Log("Output on");
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(ex);
                    }
                }
            }
        }

        private void btnOff_Click(object sender, RoutedEventArgs e)
        {
            IntegrationContext context = this.DataContext as IntegrationContext;
            if ((context != null) && (context.Device != null))
            {
                IOutputOnOff output = context.Device as IOutputOnOff;
                if (output != null)
                {
                    try
                    {
                        output.OutputOff();
                        Logger.Log("Output off");
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(ex);
                    }
                }
            }
        }

        private void btnPulse_Click(object sender, RoutedEventArgs e)
        {
            IntegrationContext context = this.DataContext as IntegrationContext;
            if ((context != null) && (context.Device != null))
            {
                IOutputPulse output = context.Device as IOutputPulse;
                if (output != null)
                {
                    try
                    {
                        output.OutputPulse();
                        Logger.Log("Output pulsed");
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(ex);
                    }
                }
            }
        }

        private void nudOutputNumberExtra_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Same null guard as the output number control: only changes between two set values
            // are applied.
            if (e.OldValue == null || e.NewValue == null)
            {
                return;
            }

            IntegrationContext context = this.DataContext as IntegrationContext;
            if ((context != null) && (context.Device != null))
            {
                IOutputExtraID output = context.Device as IOutputExtraID;
                if (output != null)
                {
                    // Sets the device's additional ID from the control's new value, unboxed to
                    // int.
                    output.OutputAdditionalID = (int)e.NewValue;
                    Logger.Log("Output ExtraID set to " + e.NewValue);
                }
            }
        }

        private void btnExtraOutput_Click(object sender, RoutedEventArgs e)
        {
            IntegrationContext context = this.DataContext as IntegrationContext;
            if ((context != null) && (context.Device != null))
            {
                IOutputMultipleNumbersExtraValue output = context.Device as IOutputMultipleNumbersExtraValue;
                if (output != null)
                {
                    // The text box content is sent unchanged, including an empty string; unlike
                    // on, off and pulse, no exception from the setter is caught here.
                    output.OutputExtraValue = txtOutputExtraValue.Text;
                    Logger.Log("Output ExtraValue set to " + txtOutputExtraValue.Text);
                }
            }
        }
    }
}
