/*
 * Drives a device's audio features from a WPF panel. UpdateUI enables each group box only when the
 * IntegrationContext device implements the matching audio interface, and each handler casts the
 * device to that interface, makes one call and logs the outcome. Talk and listen on/off go through
 * IAudioTransmit and IAudioReceive, the number spinner through IAudioMultipleNumbers, and the
 * extra-value text through IAudioMultipleNumbersExtraValue. Every handler does nothing when the
 * context, device or interface is missing, and exceptions from these calls go to Logger.Log
 * instead of being shown or rethrown.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ServiceModel;

using MidaDex.Devices;

namespace DeviceAPITestHarness
{
    /// <summary>
    /// Interaction logic for ctrlAudio.xaml
    /// </summary>
    public partial class ctrlAudio : UserControl
    {
        public ctrlAudio()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets group box enablement from the interfaces the current device implements. With no
        /// IntegrationContext the boxes keep their previous state. It reads context.Device, so it
        /// must run after the device is created.
        /// </summary>
        public void UpdateUI()
        {
            IntegrationContext context = this.DataContext as IntegrationContext;

            if (context != null)
            {
                // A device can implement several of these interfaces at once, so each box is
                // decided on its own and any mix can be enabled.
                gbAudioNumber.IsEnabled = context.Device is IAudioMultipleNumbers;
                gbtalk.IsEnabled = context.Device is IAudioTransmit;
                gbListen.IsEnabled = context.Device is IAudioReceive;
                gbAudioExtraValue.IsEnabled = context.Device is IAudioMultipleNumbersExtraValue;
            }
        }

        private void nudAudioNumber_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // A change whose old value is null is not sent to the device. This covers the control
            // receiving its first value.
            if (e.OldValue == null)
                return;

            IntegrationContext context = this.DataContext as IntegrationContext;

            if (context != null && context.Device != null)
            {
                IAudioMultipleNumbers a = context.Device as IAudioMultipleNumbers;

                if (a != null)
                {
                    try
                    {
                        // NewValue is unboxed straight to int. A value of another type throws
                        // InvalidCastException, which the catch below logs.
                        a.AudioNumber = (int)e.NewValue;
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(ex);
                    }
                }
            }
        }

        private void txOn_Click(object sender, RoutedEventArgs e)
        {
            IntegrationContext context = this.DataContext as IntegrationContext;

            if (context != null && context.Device != null)
            {
                IAudioTransmit at = context.Device as IAudioTransmit;

                if (at != null)
                {
                    try
                    {
                        at.AudioTransmitOn();
                        // The channel in the message is the spinner's current value, not one
                        // reported by the device. It is logged only after AudioTransmitOn returns
                        // without throwing.
                        Logger.Log("Audio talk started on channel " + nudAudioNumber.Value.Value);
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(ex);
                    }
                }
            }
        }

        private void txOff_Click(object sender, RoutedEventArgs e)
        {
            IntegrationContext context = this.DataContext as IntegrationContext;

            if (context != null && context.Device != null)
            {
                IAudioTransmit at = context.Device as IAudioTransmit;

                if (at != null)
                {
                    try
                    {
                        at.AudioTransmitOff();
                        // Logged only if AudioTransmitOff succeeds. A failure is logged as the
                        // exception instead.
                        Logger.Log("Audio talk ended on channel " + nudAudioNumber.Value.Value);
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(ex);
                    }
                }
            }
        }

        private void rxOn_Click(object sender, RoutedEventArgs e)
        {
            IntegrationContext context = this.DataContext as IntegrationContext;

            if (context != null && context.Device != null)
            {
                IAudioReceive ar = context.Device as IAudioReceive;

                if (ar != null)
                {
                    try
                    {
                        // Receive is independent of transmit here. Nothing stops talk and listen
                        // from both being on at once.
                        ar.AudioReceiveOn();
                        Logger.Log("Audio listen started on channel " + nudAudioNumber.Value.Value);
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(ex);
                    }
                }
            }
        }

        private void rxOff_Click(object sender, RoutedEventArgs e)
        {
            IntegrationContext context = this.DataContext as IntegrationContext;

            if (context != null && context.Device != null)
            {
                IAudioReceive ar = context.Device as IAudioReceive;

                if (ar != null)
                {
                    try
                    {
                        ar.AudioReceiveOff();
                        Logger.Log("Audio listen ended on channel " + nudAudioNumber.Value.Value);
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(ex);
                    }
                }
            }
        }

        private void btnAudioExtraValueSet_Click(object sender, RoutedEventArgs e)
        {
            IntegrationContext context = this.DataContext as IntegrationContext;
            if (context != null && context.Device != null)
            {
                IAudioMultipleNumbersExtraValue a = context.Device as IAudioMultipleNumbersExtraValue;
                if (a != null)
                {
                    try
                    {
                        // The raw text is passed unchanged, and an empty box sends an empty
                        // string. The success message below is written only when the setter does
                        // not throw.
                        a.AudioExtraValue = txtAudioExtraValue.Text;
                        Logger.Log("Audio ExtraValue set to " + txtAudioExtraValue.Text);
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(ex);
                    }
                }
            }
        }
    }
}
