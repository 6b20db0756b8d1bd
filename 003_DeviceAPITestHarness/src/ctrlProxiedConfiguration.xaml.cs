using System;
using System.Windows;
using System.Windows.Controls;

namespace DeviceAPITestHarness
{
    /// <summary>
    /// Interaction logic for ctrlProxiedConfiguration.xaml: asks for the device configuration and
    /// shows the XML the proxy returns as a tree.
    /// </summary>
    public partial class ctrlProxiedConfiguration : UserControl
    {
        public event EventHandler OnGetConfig;

        public ctrlProxiedConfiguration()
        {
            InitializeComponent();
        }

        /// <summary>
        /// configXML is a serialized DeviceConfiguration array.
        /// </summary>
        public void ctrlPopulateListBox(string configXML)
        {
            new TreeViewControl(configXML).PopulateTreeView(ref tvConfiguration);
        }

        private void btnGetConfig_Click(object sender, RoutedEventArgs e)
        {
            if (OnGetConfig != null)
                OnGetConfig(this, EventArgs.Empty);
        }
    }
}
