/*
 * Drives a WPF panel for testing device notifications: recipients are typed in or loaded from a
 * JSON file, listed as "ID | Name" rows, and handed to subscribers through three events. UpdateUI
 * enables each group box from the interface names a device reports, and the sending area also
 * needs at least one recipient. Text notifications go to the selected rows, while radio and
 * transmit on/off actions go to every listed recipient. _users and the list box rows are appended
 * together, so each row matches a recipient by its ExternalID.
 */
using System;
using System.Web.Script.Serialization;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DeviceAPITestHarness.RalroRo;

using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;

namespace DeviceAPITestHarness
{
    /// <summary>
    /// Interaction logic for ctrlProxiedNotification.xaml
    /// </summary>
    public partial class ctrlProxiedNotification : System.Windows.Controls.UserControl
    {
        public event EventHandler<OnNoticationActionEventArgs> OnNotificationMessage;
        public event EventHandler<OnNoticationActionEventArgs> OnNotificationRadio;
        public event EventHandler<OnNoticationActionEventArgs> OnNotificationTransmit;
        

        /// <summary>
        /// Holds recipients in the order added; the list box shows the same users as text rows, and
        /// GetSelected maps them back here.
        /// </summary>
        List<MidaDex.Devices.Recipient> _users = new List<MidaDex.Devices.Recipient>();
        /// <summary>
        /// Last interface list given to UpdateUI; AddUserToInterface reuses it to re-evaluate which
        /// areas are enabled.
        /// </summary>
        List<string> _interfaces;

        public ctrlProxiedNotification()
        {
            InitializeComponent();
        }

        public void ResetUI()
        {
            // Stopping audio before clearing lets subscribers receive the radio-off event along
            // with the users still listed.
            audio_Stop(this, null);
            _users.Clear();
            userListbx.Items.Clear();

            gbNotifyUser.IsEnabled = false;
            gbSendingNotification.IsEnabled = false;
            gbTextNotify.IsEnabled = false;
            gbAudioNotify.IsEnabled = false;
        }

        public void UpdateUI(List<string> interfaces)
        {
            _interfaces = interfaces;
            // Matching is by exact, case-sensitive interface name strings.
            gbNotifyUser.IsEnabled = interfaces.Contains("MidaDex.Devices.INotify");
            // Sending needs both INotify support and a non-empty recipient list.
            gbSendingNotification.IsEnabled = EnableAreas(gbNotifyUser.IsEnabled);
            gbTextNotify.IsEnabled = interfaces.Contains("MidaDex.Devices.INotifyMessage");
            gbAudioNotify.IsEnabled = interfaces.Contains("MidaDex.Devices.INotifyRadio");
        }

        bool EnableAreas(bool defaultValue)
        {
            if (!defaultValue)
                return false;

            // With no recipients the sending area stays disabled even on a device that supports
            // INotify.
            if (_users == null || _users.Count <= 0)
                return false;

            return true;
        }

        /// <summary>
        /// Maps the selected list rows back to recipients by the text before the first " | " of
        /// each row's "ID | Name" text, so "12 | Ann" looks up ExternalID "12".
        /// </summary>
        List<MidaDex.Devices.Recipient> GetSelected()
        {
            List<MidaDex.Devices.Recipient> selectedUsers = new List<MidaDex.Devices.Recipient>();

            foreach (var user in userListbx.SelectedItems)
            {
                string id = GetRegex("^(.*?) \\| ", user.ToString(), RegexOptions.Singleline);
                // Rows without " | " give a null id and are skipped; when ExternalIDs repeat, the
                // first recipient added wins.
                MidaDex.Devices.Recipient u = _users.FirstOrDefault(r => r.ExternalID == id);
                if (u != null)
                    selectedUsers.Add(u);
            }
            return selectedUsers;
        }

        #region Mouse_Click_Events

        private void notifyBt_Click(object sender, RoutedEventArgs e)
        {
            if (OnNotificationMessage != null)
            {
                // Only Content is filled in; the recipients travel separately in the event args,
                // and RadioOn is false.
                MidaDex.Devices.NotificationMessage message = new MidaDex.Devices.NotificationMessage();

                message.Message = new MidaDex.Devices.Message();
                message.Message.Content = tbMessage.Text;

                OnNotificationMessage(this, new OnNoticationActionEventArgs(false, GetSelected().ToArray(), message));
            }
        }

        private void audio_Start(object sender, RoutedEventArgs e)
        {
            // Radio events carry every listed recipient, not just the selection, and a null
            // message.
            if (OnNotificationRadio != null)
                OnNotificationRadio(this, new OnNoticationActionEventArgs(true, _users.ToArray(), null));
            // Transmit is enabled by starting audio and disabled again by audio_Stop, so it can be
            // used only while the radio is on.
            btnNotifyTransmitOn.IsEnabled = true;
        }

        private void audio_Stop(object sender, RoutedEventArgs e)
        {
            if (OnNotificationRadio != null)
                OnNotificationRadio(this, new OnNoticationActionEventArgs(false, _users.ToArray(), null));
            btnNotifyTransmitOn.IsEnabled = false;
        }

        private void transmit_Start(object sender, RoutedEventArgs e)
        {
            if (OnNotificationTransmit != null)
                OnNotificationTransmit(this, new OnNoticationActionEventArgs(true, _users.ToArray(), null));
        }

        private void transmit_Stop(object sender, RoutedEventArgs e)
        {
            if (OnNotificationTransmit != null)
                OnNotificationTransmit(this, new OnNoticationActionEventArgs(false, _users.ToArray(), null));
        }

        private void AddUserToInterface(List<MidaDex.Devices.Recipient> usersIn)
        {
            if (usersIn == null)
                return;

            foreach (var user in usersIn)
            {
                // Adding to _users and to the list box in the same step keeps each row paired with
                // its recipient.
                _users.Add(user);
                userListbx.Items.Add(string.Format("{0} | {1}", user.ExternalID, user.Fullname));
            }
            // Re-running UpdateUI enables the sending area once the first recipient arrives.
            UpdateUI(_interfaces);
        }
        
        private void addUserBt_Click(object sender, RoutedEventArgs e)
        {
            MidaDex.Devices.Recipient user = new MidaDex.Devices.Recipient();
            user.Fullname = txtUserName.Text;
            user.Telephone = txtPhoneNo.Text;
            user.Email = txtEmail.Text;

            string extId = txtExtID.Text;
            if (string.IsNullOrEmpty(extId))
                extId = (_users.Count + 1).ToString();
            user.ExternalID = extId;

            AddUserToInterface(new List<MidaDex.Devices.Recipient>() { user });
        }

        private void loadUserBt_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Title = "Select JSON Recipient List";
            dlg.Filter = "User JSON file (*.json)|*.json| Text Files (*.txt)|*.txt";

            DialogResult res = dlg.ShowDialog();

            if (res == System.Windows.Forms.DialogResult.OK)
            {
                // Compares the extension exactly, so only lowercase ".txt" or ".json" passes
                // whichever filter was chosen.
                if (Path.GetExtension(dlg.FileName) != ".txt" && Path.GetExtension(dlg.FileName) != ".json")
                {
                    System.Windows.Forms.MessageBox.Show("Not a valid file");
                    return;
                }

                try
                {
                    var fileLocation = dlg.FileName;
                    var jsonData = System.IO.File.ReadAllText(fileLocation);

                    var ser = new JavaScriptSerializer();
                    // The file must hold a JSON array of recipients, the same form that
                    // saveUserBt_Click writes; loaded users are appended to those already listed.
                    var users = ser.Deserialize<List<MidaDex.Devices.Recipient>>(jsonData);

                    AddUserToInterface(users);
                    
                }
                catch (Exception ex)
                {
                    // Read or parse errors are shown in a message box, and the current list is
                    // left unchanged.
                    System.Windows.Forms.MessageBox.Show(string.Format("Error reading file: {0}", ex.Message));
                }
            }
        }

        private void saveUserBt_Click(object sender, RoutedEventArgs e)
        {
            // An empty list opens no dialog and writes nothing.
            if (_users == null || _users.Count < 1)
                return;
            
            var ser = new JavaScriptSerializer();
            string userStr = ser.Serialize(_users);

            SaveFileDialog dlg = new SaveFileDialog();
            dlg.FileName = "TestHarnessUserList.json";
            dlg.Filter = "User JSON file (*.json)|*.json| Text Files (*.txt)|*.txt";

            DialogResult res = dlg.ShowDialog();

            if (res == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    // OpenFile opens the file chosen in the dialog, and the using block closes it
                    // once the single JSON line is written.
                    using (StreamWriter w = new StreamWriter(dlg.OpenFile()))
                    {
                        w.WriteLine(userStr);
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
        /// Helper method to grab regex pattern from data
        /// </summary>
        public static string GetRegex(string command, string data, RegexOptions regOpt = RegexOptions.None, int selectGroup = 1)
        {
            try
            {
                Regex reg = new Regex(command, regOpt);
                Match match = reg.Match(data);

                if (match.Success)
                {
                    // Works like ToolBox.GetRegexByGroupNo: a match with an empty group, or no
                    // match at all, returns null.
                    var result = match.Groups[selectGroup].Value;

                    if (result != null && !string.IsNullOrEmpty(result))
                        return result;
                }
            }
            catch (Exception ex)
            {
                // Errors go to Logger.Log, and the caller gets null.
                Logger.Log(string.Format("Error getting data from {0} using command {1}: {2}", data, command, ex.Message));
            }
            return null;
        }
    }

    /// <summary>
    /// One argument type serves all three events: RadioOn holds the on/off state for radio and
    /// transmit and is false for text messages, and Message is set only for text notifications.
    /// </summary>
    public class OnNoticationActionEventArgs : EventArgs
    {
        public bool RadioOn { get; set; }
        public MidaDex.Devices.Recipient[] Users { get; set; }
        public MidaDex.Devices.NotificationMessage Message { get; set; }

        public OnNoticationActionEventArgs(bool turnOn, MidaDex.Devices.Recipient[] users, MidaDex.Devices.NotificationMessage message)
        {
            RadioOn = turnOn;
            Users = users;
            Message = message;
        }
    }
}
