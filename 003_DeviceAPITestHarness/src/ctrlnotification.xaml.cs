/*
 * Test panel for a device's notification features. It keeps a recipient list, built by hand or
 * loaded from a JSON file and savable to one, and sends text messages to selected recipients
 * through INotifyMessage. It also runs two-way radio audio through INotifyRadio. UpdateUI enables
 * each group box by which interfaces the device implements. audio_Start starts playback, a
 * NotifyAudioBuffer for incoming radio data, the radio itself and microphone capture. Captured
 * buffers reach the device only while transmit_Start has set the transmit flag, and audio_Stop
 * tears this down again. _users and the list box are filled together, and list entries are mapped
 * back to recipients through their "ExternalID | Fullname" text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using MidaDex.Devices;
using System.Text.RegularExpressions;
using System.IO;


namespace DeviceAPITestHarness
{
    /// <summary>
    /// Interaction logic for ctrlNotification.xaml
    /// </summary>
    public partial class ctrlNotification : UserControl
    {
        /// <summary>
        /// Holds recipients in the order they were added to userListbx; GetSelected finds them
        /// again by the external ID in each entry's text.
        /// </summary>
        private List<Recipient> _users = new List<Recipient>();
        /// <summary>
        /// Buffer size in bytes used for capture, for playback and for the NotifyAudioBuffer that
        /// collects received radio data.
        /// </summary>
        private const int BUFFERSIZE = 2048;

        /// <summary>
        /// A single format shared by every WaveAudio instance, so captured and played audio use the
        /// same layout.
        /// </summary>
        private WaveFormat _waveFormat = new WaveFormat((short)WaveCodec.Pcm, 1, 8000, 16);
        private WaveAudio _waveReceive;
        private WaveAudio _waveAudio;

        private NotifyAudioBuffer audioOutBuffer;
        /// <summary>
        /// Gates _waveAudio_BufferFull: capture keeps running while this is false, but its buffers
        /// are dropped instead of sent.
        /// </summary>
        private bool _audioTransmitting;

        public ctrlNotification()
        {
            InitializeComponent();

            _audioTransmitting = false;
        }

        public void ResetUI()
        {
            // Passing null arguments is fine here, because audio_Stop reads only DataContext and
            // acts only when a context with a device is still set.
            audio_Stop(this, null);

            _users.Clear();
            userListbx.Items.Clear();

            gbNotifyUser.IsEnabled = false;
            gbSendingNotification.IsEnabled = false;
            gbTextNotify.IsEnabled = false;
            gbAudioNotify.IsEnabled = false;
        }

        public void UpdateUI()
        {
            IntegrationContext config = DataContext as IntegrationContext;
            if (config != null)
            {
                gbNotifyUser.IsEnabled = config.Device is INotify;
                // The sending group needs both INotify and at least one recipient, so UpdateUI has
                // to run again after recipients are added, as AddUserToInterface does.
                gbSendingNotification.IsEnabled = EnableAreas(config.Device is INotify);
                gbTextNotify.IsEnabled = config.Device is INotifyMessage;
                gbAudioNotify.IsEnabled = config.Device is INotifyRadio;
            }
        }

        /// <summary>
        /// Returns true only when defaultValue is true and at least one recipient is listed.
        /// </summary>
        private bool EnableAreas(bool defaultValue)
        {
            // Validate user listbx.
            if (defaultValue && _users != null && _users.Count > 0)
                return true;

            return false;
        }

        /// <summary>
        /// Maps selected list entries back to recipients by the text before the first " | "
        /// separator of each entry, i.e. the external ID. With duplicate IDs only the first
        /// recipient with that ID is returned.
        /// </summary>
        private List<Recipient> GetSelected()
        {
            List<Recipient> users = new List<Recipient>();
            foreach (var item in userListbx.SelectedItems)
            {
                //this gets the text before the separator of the entry, i.e. the external id
                string extID = GetRegex("^(.*?) \\| ", item.ToString(), RegexOptions.Singleline);

                Recipient user = _users.FirstOrDefault(u => u.ExternalID == extID);
                if (user != null)
                    users.Add(user);
            }
            return users;
        }

        private void notifyBt_Click(object sender, RoutedEventArgs e)
        {
            IntegrationContext config = DataContext as IntegrationContext;

            if (config != null && config.Device != null)
            {
                INotifyMessage dev = config.Device as INotifyMessage;
                List<Recipient> list = GetSelected();

                // GetSelected never returns null, so the message box appears only when the device
                // lacks INotifyMessage. An empty selection still sends with an empty recipient
                // array.
                if (list != null && dev != null)
                {
                    try
                    {
                        NotificationMessage msg = new NotificationMessage();
                        msg.Message = new Message();
                        msg.Message.Content = tbMessage.Text;
                        msg.Recipients = list.ToArray();
                        dev.SendMessage(msg);

                        // Logged only after SendMessage returns; a send failure goes to the catch
                        // and is logged instead.
                        Logger.Log(string.Format("Sent message: {0}", tbMessage.Text));
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(ex);
                    }
                }
                else
                    System.Windows.Forms.MessageBox.Show("Email addresses can not be blank!");
            }
        }

        private void audio_Start(object sender, RoutedEventArgs e)
        {
            IntegrationContext config = DataContext as IntegrationContext;

            if (config != null && config.Device != null)
            {
                INotifyRadio dev = config.Device as INotifyRadio;
                if (dev != null)
                {
                    //create an audio object to receive data we will play back
                    _waveReceive = new WaveAudio(-1, _waveFormat, false);
                    _waveReceive.Start(20, BUFFERSIZE);

                    //buffer data to ensure we get a good sample
                    audioOutBuffer = new NotifyAudioBuffer(BUFFERSIZE);
                    // Received radio data is written into audioOutBuffer, which raises BufferReady
                    // with chunks that buf_BufferReady plays on _waveReceive. That is why playback
                    // is started first.
                    audioOutBuffer.BufferReady += new BufferReadyEvent(buf_BufferReady);

                    //subceribe to audio received event
                    dev.NotifyRadioAudioReceived += new EventHandler<DeviceDataEventArgs>(radio_AudioReceived);
                    // The handler is attached before the radio starts, so early audio isn't
                    // missed. Every recipient in _users is passed, not only the selected ones.
                    dev.StartNotifyRadio(_users.ToArray());
                    Logger.Log("Began listening for remote audio");

                    //create an audio object to send to the radio
                    _waveAudio = new WaveAudio(0, _waveFormat, true);
                    _waveAudio.BufferFull += new EventHandler<WaveBufferEventArgs>(_waveAudio_BufferFull);
                    _waveAudio.BufferEmpty += new EventHandler<WaveBufferEventArgs>(_waveAudio_BufferEmpty);
                    _waveAudio.Start(20, BUFFERSIZE);
                    Logger.Log("Began capturing microphone audio");

                    btnNotifyTransmitOn.IsEnabled = true;

                    Logger.Log("Notification Radio Started");
                }
            }

            btnNotifyTransmitOn.IsEnabled = true;
        }

        /// <summary>
        /// Any failure in this handler is logged. For example, audio arriving after audio_Stop has
        /// cleared audioOutBuffer gives a NullReferenceException that lands in the catch.
        /// </summary>
        private void radio_AudioReceived(object sender, DeviceDataEventArgs e)
        {
            try
            {
                byte[] buf = e.GetData();
                audioOutBuffer.Write(buf);
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        private void buf_BufferReady(byte[] data)
        {
            try
            {
                // Playback errors, including a _waveReceive already cleared by audio_Stop, are
                // swallowed, so that chunk is simply dropped.
                _waveReceive.Play(data, data.Length);
            }
            catch (Exception)
            {
            }
        }

        private void audio_Stop(object sender, RoutedEventArgs e)
        {
            IntegrationContext config = DataContext as IntegrationContext;

            if (config != null && config.Device != null)
            {
                INotifyRadio dev = config.Device as INotifyRadio;

                if (dev != null) //we want to turn off audio
                {
                    // A new delegate for the same method and target compares equal to the one
                    // added in audio_Start, so this removes that subscription.
                    dev.NotifyRadioAudioReceived -= new EventHandler<DeviceDataEventArgs>(radio_AudioReceived);
                    dev.StopNotifyRadio();
                }

                //stop transmitting audio
                if (_waveAudio != null)
                {
                    // Detaching BufferFull before Stop means no further captured buffers are
                    // forwarded to the device.
                    _waveAudio.BufferFull -= new EventHandler<WaveBufferEventArgs>(_waveAudio_BufferFull);
                    _waveAudio.Stop();
                }

                //stop playing received audio
                if (audioOutBuffer != null)
                {
                    audioOutBuffer.BufferReady -= new BufferReadyEvent(buf_BufferReady);
                    // Each audio_Start builds a new buffer, so this one is dropped along with its
                    // handler.
                    audioOutBuffer = null;
                }
                if (_waveReceive != null)
                {
                    _waveReceive.Dispose();
                    _waveReceive = null;
                }

                // The transmit button is disabled only when a device is present; otherwise nothing
                // in this method runs.
                btnNotifyTransmitOn.IsEnabled = false;
                Logger.Log("Notification Radio Stopped");
            }
        }

        private void transmit_Start(object sender, RoutedEventArgs e)
        {
            //enable the pipe
            if (_waveAudio == null)
            {
                Logger.Log("SETTING FROM TRANSMIT");
                //start transmitting audio
                _waveAudio = new WaveAudio(-1, _waveFormat, true);
                _waveAudio.BufferFull += new EventHandler<WaveBufferEventArgs>(_waveAudio_BufferFull);
                _waveAudio.BufferEmpty += new EventHandler<WaveBufferEventArgs>(_waveAudio_BufferEmpty);
                _waveAudio.Start(20, BUFFERSIZE);
            }

            // Setting the flag is all it takes for _waveAudio_BufferFull to begin forwarding
            // captured data.
            _audioTransmitting = true;
            Logger.Log("Start Transmit");
        }

        private void _waveAudio_BufferEmpty(object sender, WaveBufferEventArgs e)
        {
            Logger.Log("EMPTY BUFFER");
        }

        private void _waveAudio_BufferFull(object sender, WaveBufferEventArgs e)
        {
            try
            {
                Logger.Log(string.Format("Transmit Buffer full: {0}", e.Length));
                byte[] data = new byte[e.Length];
                // The captured bytes are copied into a managed array before the flag check, so the
                // queued action below has its own copy after this handler returns. The copy is
                // made even when nothing is transmitted.
                Marshal.Copy(e.Data, data, 0, data.Length);
                if (!_audioTransmitting)
                    return;

                // The device is read on the UI thread that owns DataContext.
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    IntegrationContext config = DataContext as IntegrationContext;
                    INotifyRadio dev = config == null ? null : config.Device as INotifyRadio;
                    try
                    {
                        if (dev != null)
                            dev.TransmitNotifyAudio(data);
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(ex.Message);
                    }
                }));
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        private void transmit_Stop(object sender, RoutedEventArgs e)
        {
            // Only clears the flag; capture keeps running and each full buffer is discarded at the
            // flag check.
            _audioTransmitting = false;
            Logger.Log("Stopped Talking.");
        }

        /// <summary>
        /// Appends to _users and the list box in the same order, in the "ExternalID | Fullname"
        /// form GetSelected parses. It then reruns UpdateUI so sending can be enabled. A null list
        /// adds nothing.
        /// </summary>
        private void AddUserToInterface(List<Recipient> usersIn)
        {
            if (usersIn == null)
                return;

            foreach (Recipient r in usersIn)
            {
                _users.Add(r);
                userListbx.Items.Add(string.Format("{0} | {1}", r.ExternalID, r.Fullname));
            }

            UpdateUI();
        }

        #region Audio User List

        private void addUserBt_Click(object sender, RoutedEventArgs e)
        {
            Recipient rec = new Recipient();
            rec.Fullname = txtUserName.Text;
            rec.Telephone = txtPhoneNo.Text;
            rec.Email = txtEmail.Text;

            // If user does not select an extern id. Get the count of the users already listed or start at one. 
            string extId = txtExtID.Text;
            // With two users already listed and no ID typed, the new ID is "3". An ID typed
            // earlier can coincide with this, and GetSelected then returns only the first
            // recipient with that ID.
            if (string.IsNullOrEmpty(extId))
                extId = (_users.Count + 1).ToString();

            rec.ExternalID = extId;

            AddUserToInterface(new List<Recipient>() { rec });
        }

        private void loadUserBt_Click(object sender, RoutedEventArgs e)
        {
            //Open a file dialog and read the JSON string
            System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog();
            ofd.Title = "Select JSON Recipient List";
            ofd.Filter = "User JSON file (*.json)|*.json" +
                         "| Text Files (*.txt)|*.txt";

            System.Windows.Forms.DialogResult result = ofd.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                // The comparison is case-sensitive, so a file ending in ".JSON" is rejected.
                if (Path.GetExtension(ofd.FileName) != ".txt" && Path.GetExtension(ofd.FileName) != ".json")
                {
                    System.Windows.Forms.MessageBox.Show("Not a valid file");
                    return;
                }
                try
                {
                    string filename = ofd.FileName;
                    string rawRecipientsJSON = File.ReadAllText(filename);

                    System.Web.Script.Serialization.JavaScriptSerializer json = new System.Web.Script.Serialization.JavaScriptSerializer();
                    // The JSON array's objects are mapped onto Recipient properties by name.
                    // Loaded users are appended to any already listed, and read or parse errors
                    // are shown in the message box below.
                    List<Recipient> users = json.Deserialize<List<Recipient>>(rawRecipientsJSON);

                    AddUserToInterface(users);
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(string.Format("Error reading file: {0}", ex.Message));
                }
            }
        }

        private void saveUserBt_Click(object sender, RoutedEventArgs e)
        {
            // With no recipients there is nothing to save, so no dialog opens.
            if (_users == null || _users.Count < 1)
                return;

            System.Web.Script.Serialization.JavaScriptSerializer json = new System.Web.Script.Serialization.JavaScriptSerializer();
            string rawRecipientsJSON = json.Serialize(_users);

            System.Windows.Forms.SaveFileDialog sf = new System.Windows.Forms.SaveFileDialog();
            sf.FileName = "TestHarnessUserList.json";
            sf.Filter = "User JSON file (*.json)|*.json" +
                         "| Text Files (*.txt)|*.txt";
            System.Windows.Forms.DialogResult result = sf.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    using (StreamWriter writer = new StreamWriter(sf.OpenFile()))
                    {
                        // The whole list is one serialized JSON string, followed by a line break.
                        writer.WriteLine(rawRecipientsJSON);
                    }
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(string.Format("Error saving file: {0}", ex.Message));
                }
            }
        }

        #endregion

        /// <summary>
        /// Returns the text of group selectGroup from the first match, or null when nothing
        /// matches, when the group is empty, or when the pattern is invalid. Errors are logged with
        /// the data and the pattern.
        /// </summary>
        public static string GetRegex(string command, string data, RegexOptions regOpt = RegexOptions.None, int selectGroup = 1)
        {
            try
            {
                Regex regex = new Regex(command, regOpt);
                Match match = regex.Match(data);
                if (match.Success)
                {
                    string value = match.Groups[selectGroup].Value;
                    if (value != null && !string.IsNullOrEmpty(value))
                        return value;
                }
                return null;
            }
            catch (Exception ex)
            {
                Logger.Log(string.Format("Error getting data from {0} using command {1}: {2}", data, command, ex.Message));
            }
            return null;
        }
    }
}
