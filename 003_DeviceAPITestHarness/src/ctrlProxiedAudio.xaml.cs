/*
 * Turns the audio buttons into listen and talk events, each carrying on or off, an audio number
 * and an extra value. The owner calls UpdateUI with the full names of the interfaces the device
 * implements, which enables each group only for the interface it needs. ResetUI disables them all.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace DeviceAPITestHarness
{
    /// <summary>
    /// Interaction logic for ctrlProxiedAudio.xaml: raises listen and talk on or off for the chosen
    /// audio number and extra value.
    /// </summary>
    public partial class ctrlProxiedAudio : UserControl
    {
        public event EventHandler<OnAudioActionEventArgs> OnAudioListen;
        public event EventHandler<OnAudioActionEventArgs> OnAudioTalk;

        public ctrlProxiedAudio()
        {
            InitializeComponent();
        }

        public void UpdateUI(List<string> interfaces)
        {
            // Matching is exact and by full type-name string, so any other spelling or namespace
            // leaves the group disabled.
            gbAudioNumber.IsEnabled = interfaces.Contains("MidaDex.Devices.IAudioMultipleNumbers");
            gbAudioExtraValue.IsEnabled = interfaces.Contains("MidaDex.Devices.IAudioMultipleNumbersExtraValue");
            gbTalk.IsEnabled = interfaces.Contains("MidaDex.Devices.IAudioTransmit");
            gbListen.IsEnabled = interfaces.Contains("MidaDex.Devices.IAudioReceive");
        }

        public void ResetUI()
        {
            gbAudioNumber.IsEnabled = false;
            gbAudioExtraValue.IsEnabled = false;
            gbTalk.IsEnabled = false;
            gbListen.IsEnabled = false;
        }

        /// <summary>
        /// An empty audio number box gives 1. The extra value text is passed as typed and may be
        /// empty.
        /// </summary>
        private OnAudioActionEventArgs GetAction(bool turnOn)
        {
            return new OnAudioActionEventArgs(turnOn, nudAudioNumber.Value ?? 1, txtAudioExtraValue.Text);
        }

        /// <summary>
        /// The Tx buttons raise OnAudioTalk and the Rx buttons OnAudioListen. Nothing is raised
        /// when no handler is attached, and handler exceptions are not caught here.
        /// </summary>
        private void btnTxOn_Click(object sender, RoutedEventArgs e)
        {
            if (OnAudioTalk != null)
                OnAudioTalk(this, GetAction(true));
        }

        private void btnTxOff_Click(object sender, RoutedEventArgs e)
        {
            if (OnAudioTalk != null)
                OnAudioTalk(this, GetAction(false));
        }

        private void btnRxOn_Click(object sender, RoutedEventArgs e)
        {
            if (OnAudioListen != null)
                OnAudioListen(this, GetAction(true));
        }

        private void btnRxOff_Click(object sender, RoutedEventArgs e)
        {
            if (OnAudioListen != null)
                OnAudioListen(this, GetAction(false));
        }
    }

    /// <summary>
    /// A snapshot of the inputs taken at click time, so later edits to the boxes do not change an
    /// event already raised.
    /// </summary>
    public class OnAudioActionEventArgs : EventArgs
    {
        public bool TurnOn { get; set; }
        public int AudioNumber { get; set; }
        public string AudioExtraValue { get; set; }

        public OnAudioActionEventArgs(bool turnOn, int audioNumber, string audioExtraValue)
        {
            TurnOn = turnOn;
            AudioNumber = audioNumber;
            AudioExtraValue = audioExtraValue;
        }
    }
}
