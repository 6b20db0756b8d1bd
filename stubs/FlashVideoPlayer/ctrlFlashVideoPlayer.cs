// Stand-in for the harness's Flash RTMP player control (a Flash movie that played the proxy's RTMP stream inside
// the proxied tab). Flash is not to be had here: this Windows Forms control plays the stream with Debian's ffplay
// (package ffmpeg), in a window of its own, and shows the address it plays. Compiled into DeviceAPITestHarness.
using System.Diagnostics;
using System.Windows.Forms;

namespace DeviceAPITestHarness
{
    public class ctrlFlashVideoPlayer : UserControl
    {
        private readonly Label address = new Label { Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter };
        private Process player;

        public ctrlFlashVideoPlayer()
        {
            Controls.Add(address);
        }

        /// <summary>
        /// Plays the session's video of the RTMP application at url: the proxy's media server names
        /// it "video:" and the session id.
        /// </summary>
        public void ConnectFlashRTMP(string url, string clientId)
        {
            DisconnectFlashRTMP();
            string stream = url.TrimEnd('/') + "/video:" + clientId;
            address.Text = stream;
            player = Process.Start(new ProcessStartInfo("ffplay", "-loglevel error -window_title \"" + clientId + "\" \"" + stream + "\"") { UseShellExecute = false });
        }

        public void DisconnectFlashRTMP()
        {
            address.Text = "";
            if (player == null)
                return;
            if (!player.HasExited)
                player.Kill();
            player.Dispose();
            player = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                DisconnectFlashRTMP();
            base.Dispose(disposing);
        }
    }
}
