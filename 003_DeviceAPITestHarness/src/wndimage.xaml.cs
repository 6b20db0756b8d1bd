/*
 * Shows an image file in imgControl: the file's bytes are read in full, then decoded from a memory
 * stream.
 */
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;

namespace DeviceAPITestHarness
{
    /// <summary>
    /// Interaction logic for wndImage.xaml
    /// </summary>
    public partial class wndImage : Window
    {
        public wndImage()
        {
            InitializeComponent();
        }

        public void SetImage(string fileName)
        {
            byte[] imageBytes = File.ReadAllBytes(fileName);
            using (MemoryStream ms = new MemoryStream(imageBytes))
            {
                BitmapImage b = new BitmapImage();
                b.BeginInit();
                b.StreamSource = ms;
                // OnLoad decodes the whole image during EndInit, so the bitmap stays usable after
                // the using block disposes the stream.
                b.CacheOption = BitmapCacheOption.OnLoad;
                b.EndInit();
                imgControl.Source = b;
            }
        }
    }
}
