#!/usr/bin/python3
# Stand-in for an RTSP camera, used by the DevStreamGeneric plug-in when tried here: GStreamer's RTSP
# server (Debian's gst-rtsp-server through python3-gi) streams a test picture as H.264 on
# rtsp://127.0.0.1:PORT/camera1 .. /camera4 (colour bars, then other test patterns), 320x240 at 10 fps.
# Usage: /usr/bin/python3 rtsp_camera.py [port]   (default 8554)
import sys
import gi
gi.require_version('Gst', '1.0')
gi.require_version('GstRtspServer', '1.0')
from gi.repository import Gst, GstRtspServer, GLib

Gst.init(None)
port = sys.argv[1] if len(sys.argv) > 1 else '8554'
server = GstRtspServer.RTSPServer()
server.set_address('127.0.0.1')
server.set_service(port)
for number, pattern in enumerate(['smpte', 'ball', 'snow', 'checkers-8'], 1):
    factory = GstRtspServer.RTSPMediaFactory()
    factory.set_launch('( videotestsrc is-live=true pattern=%s ! video/x-raw,width=320,height=240,framerate=10/1 '
                       '! x264enc tune=zerolatency speed-preset=ultrafast key-int-max=10 ! rtph264pay name=pay0 pt=96 )' % pattern)
    factory.set_shared(True)
    server.get_mount_points().add_factory('/camera%d' % number, factory)
server.attach(None)
print('rtsp://127.0.0.1:%s/camera1' % port, flush=True)
GLib.MainLoop().run()
