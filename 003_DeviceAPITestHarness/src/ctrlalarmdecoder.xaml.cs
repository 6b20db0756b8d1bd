/*
 * Finds each concrete subclass of IncomingAlarm in the DLL named by the IntegrationContext in
 * DataContext and offers them as decoders. It then runs the chosen decoder over pasted email text
 * and shows the result in the property grid. UpdateUI fills the combo and restores the saved text.
 * btnDecode_Click loads the assembly again through the same AssemblyLoader and resolves the
 * selected type by name. The text box content is written to application settings on every edit,
 * which is how UpdateUI can restore it later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using MidaDex.Types;

namespace DeviceAPITestHarness
{
    /// <summary>
    /// Interaction logic for ctrlAlarmDecoder.xaml
    /// </summary>
    public partial class ctrlAlarmDecoder : UserControl
    {
        public ctrlAlarmDecoder()
        {
            InitializeComponent();
        }

        public void UpdateUI()
        {
            // Clear list
            comboEventDecoders.Items.Clear();
            // Clearing first means a missing context, or a DLL with no matching types, leaves an
            // empty combo rather than decoders left over from an earlier DLL.
            comboEventDecoders.Text = string.Empty;

            IntegrationContext config = DataContext as IntegrationContext;
            if (config != null)
            {
                Assembly loadedAssembly = config.AssemblyLoader.LoadAssembly(config.Dll);

                try
                {
                    // GetTypes throws when some type in the DLL can't be loaded; that failure is
                    // rethrown below carrying only the original message text.
                    List<Type> types = loadedAssembly.GetTypes().Where(t => t.IsSubclassOf(typeof(IncomingAlarm)) && !t.IsAbstract).ToList();
                    if (types.Count > 0)
                    {
                        types.ForEach(d => comboEventDecoders.Items.Add(d));
                        comboEventDecoders.SelectedIndex = 0;// selects the first index down from the top.
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("Couldn't load the event decoder dll.  Error: " + ex.Message);
                }
            }

            // An empty stored value leaves whatever text the box already holds.
            string decoderTestData = DeviceAPITestHarness.Properties.Settings.Default["EmailContent"].ToString();
            if (!string.IsNullOrEmpty(decoderTestData))
            {
                tbEmailContent.Text = decoderTestData;
            }
        }

        void btnDecode_Click(object sender, RoutedEventArgs e)
        {
            IntegrationContext config = DataContext as IntegrationContext;
            if (config != null && comboEventDecoders.SelectedValue != null)
            {
                //We get our assembly like this so it will always be the most recent version that's loaded 
                Assembly loadedAssembly = config.AssemblyLoader.LoadAssembly(config.Dll);

                // Nothing is decoded while no decoder is selected; the throwOnError argument makes
                // a missing type throw.
                string decoder = comboEventDecoders.SelectedValue.ToString();
                // The combo items are Type objects, so ToString gives the namespace-qualified
                // name, which is looked up again in the freshly loaded assembly.
                Type t = loadedAssembly.GetType(decoder, true);

                // CreateInstance needs a public parameterless constructor; if the type isn't an
                // IncomingAlarm, the as cast yields null and nothing is decoded.
                IncomingAlarm eventMessage = Activator.CreateInstance(t) as IncomingAlarm;
                if (eventMessage != null)
                {
                    try
                    {
                        // Because '.' stops at line breaks, the To label, the S, the digits, the @
                        // and the .com must all sit on one line. For example, a To line whose
                        // address begins S17@ and ends in .com gives ServerId 17. With no match,
                        // ServerId keeps the value the new instance set.
                        Match m = Regex.Match(tbEmailContent.Text, @"To:.*?S(?<serverid>\d+)@.*?\.com", RegexOptions.IgnoreCase | RegexOptions.Multiline);
                        if (m.Success)
                        {
                            int serverId = -1;
                            if (int.TryParse(m.Groups["serverid"].Value, out serverId))
                            {
                                eventMessage.ServerId = serverId;
                            }
                        }
                        // A parse exception is logged, and pgDecoded keeps showing the previously
                        // decoded object.
                        eventMessage.FromString(tbEmailContent.Text);

                        pgDecoded.SelectedObject = eventMessage;
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(ex);
                    }
                }
            }
        }

        private void tbEmailContent_TextChanged(object sender, TextChangedEventArgs e)
        {
            DeviceAPITestHarness.Properties.Settings.Default["EmailContent"] = tbEmailContent.Text;
            DeviceAPITestHarness.Properties.Settings.Default.Save();
        }
    }
}
