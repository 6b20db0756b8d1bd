using System.Windows;

namespace DeviceAPITestHarness
{
    /// <summary>
    /// Interaction logic for App.xaml: the harness starts with MainWindow.
    /// </summary>
    public partial class App : Application
    {
    }
}
