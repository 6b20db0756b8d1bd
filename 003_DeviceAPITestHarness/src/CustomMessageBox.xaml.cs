/*
 * Shows a modal dialog with a title, message text and an optional glyph picked by the icon enum.
 * The static Show method builds a fresh window, fills its named controls, attaches it to the main
 * window when one exists, wires OK to close it, then blocks until it closes.
 */
using System.Windows;
using System.Windows.Controls;

namespace DeviceAPITestHarness
{
    public enum CustomMessageDisplayIcon
    {
        NoIcon = 0,
        Default = 1,
        Success = 2,
        Failure = 3
    }
}

namespace DeviceAPITestHarness
{
    /// <summary>
    /// Interaction logic for CustomMessageBox.xaml: a message with a success or failure mark.
    /// </summary>
    public partial class CustomMessageBox : Window
    {
        public CustomMessageBox()
        {
            InitializeComponent();
        }

        public static void Show(string title, string message, CustomMessageDisplayIcon icon)
        {
            CustomMessageBox box = new CustomMessageBox();
            box.Title = title;
            box.tbMessage.Text = message;
            // Success and Failure get distinct glyphs, Default a plain letter, and NoIcon or any
            // undefined value empty text.
            box.tbIcon.Text = icon == CustomMessageDisplayIcon.Success ? "\u2714" : icon == CustomMessageDisplayIcon.Failure ? "\u2716" : icon == CustomMessageDisplayIcon.Default ? "i" : "";
            // Only Success and Failure are coloured; every other value draws in black.
            box.tbIcon.Foreground = icon == CustomMessageDisplayIcon.Success ? System.Windows.Media.Brushes.Green : icon == CustomMessageDisplayIcon.Failure ? System.Windows.Media.Brushes.Red : System.Windows.Media.Brushes.Black;
            // Without a running Application the dialog has no owner.
            box.Owner = Application.Current == null ? null : Application.Current.MainWindow;
            box.btnOk.Click += (s, e) => box.Close();
            box.ShowDialog();
        }
    }
}
