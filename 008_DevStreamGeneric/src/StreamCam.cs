/*
 * Hosts an RTSP stream decoder inside a Windows Forms control and either paints each decoded frame
 * onto the control or forwards raw frames to CameraDataReceived subscribers. CameraStartLive
 * builds the stream URL from a template or from the server's extra value, merges in credentials,
 * port and host from Server, and starts the decoder with the option collection, which name:value
 * pairs in the extra value can extend. The first read of CameraDecoder wires exactly one frame
 * handler: YUV when CameraDataReceived has a subscriber, RGB otherwise, so subscriptions must be
 * in place before starting. Both frame handlers raise CameraNewImage and set IsLive, and assigning
 * CameraNumber restarts a live stream. YUVFrame and YUVToRGBConverter turn planar YUV 4:2:0 data
 * into packed 24-bit pixels for local display.
 */
using System;
using System.Drawing;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

using UriDecoder_001;
using MidaDex.Devices;



namespace DevStreamGeneric
{
    /// <summary>
    /// Implements the listed device interfaces over one decoder created in the constructor; Server
    /// must be assigned before CameraStartLive, which reads its properties directly.
    /// </summary>
    public class StreamCam : System.Windows.Forms.UserControl, IDeviceConnectDisconnect, IDeviceConnectTimeout, IDeviceURLTemplate, ICameraDataInfo, ICameraDataEvent, ICameraNewImageEvent, ICameraMultipleNumbers, ICameraSave
    {
        #region Designer auto generated indicators
        private System.ComponentModel.IContainer components = null;
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unhooks both frame handlers whichever one was wired, since removing a delegate
                // that was never added to an event does nothing, and stops the decoder only while
                // a stream is running.
                if (_cameraDecoder != null)
                {
                    _cameraDecoder.YUVFrameAvailable -= new YUVFrameEventHandler(YUVFrameAvailable);
                    _cameraDecoder.RGBFrameAvailable -= new RGBFrameEventHandler(RGBFrameAvailable);
                    if (IsLive)
                    {
                        _cameraDecoder.Stop();
                    }
                    IsLive = false;
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion
        #endregion
        #region Member Variables
        //// Declarations
        private UriDecoder _cameraDecoder = null;
        /// <summary>
        /// Options passed to the decoder on every Start; pairs parsed from the extra value are
        /// merged into this same collection and stay there for later starts unless StreamingOptions
        /// replaces it.
        /// </summary>
        private NameValueCollection _options = null;
        private bool _live = false;
        /// <summary>
        /// Set once the CameraDecoder getter has attached a frame handler, so the choice between
        /// YUV and RGB is made only on the first access.
        /// </summary>
        private bool _hookUpOnce = false;
        private ServerDetails _svr = null;
        /// <summary>
        /// URL text left by ExtractExtraValue, before server credentials, port and host are merged
        /// in.
        /// </summary>
        private string _rtspUrl = string.Empty;
        #endregion

        # region Constructor
        public StreamCam()
        {
            InitializeComponent();
            //// create camera decoder
            _cameraDecoder = new UriDecoder();

            _options = new NameValueCollection();
            _options.Add("rtsp_transport","tcp"); //or udp
            _options.Add("probe_size","1024");  //or what ever value you want
            // The value is captured once, here: the field initializer has already set the timeout
            // to 10000, and later changes to DeviceConnectTimeout are not copied into this
            // collection.
            _options.Add("connection_timeout", DeviceConnectTimeout.ToString());
        }
        #endregion

        #region Public Properties

        #region Camera Decoder
        public UriDecoder CameraDecoder
        {
            get
            {
                // The path depends on whether CameraDataReceived has any subscriber at the first
                // access; subscribers added afterward do not switch the path to YUV, and
                // CameraDataFormat holds its default until this runs.
                if (_hookUpOnce == false)
                {
                    if (IsProxiedVideo)
                    {
                        _cameraDecoder.YUVFrameAvailable += new YUVFrameEventHandler(YUVFrameAvailable);
                        _format = DeviceDataFormat.YUV_12;
                        Trace.WriteLine("Using YUV frames");
                    }
                    else
                    {
                        _cameraDecoder.RGBFrameAvailable += new RGBFrameEventHandler(RGBFrameAvailable);
                        _format = DeviceDataFormat.BITMAP;
                        Trace.WriteLine("Using RGB frames");
                    }
                        _hookUpOnce = true;
                }
                return _cameraDecoder;
            }
        }
        #endregion

        #region Stream Started
        public bool IsLive
        {
            get
            {
                return _live;
            }
            set
            {
                _live = value;
            }
        }
        #endregion

        #region Stream Started
        /// <summary>
        /// Read by the CameraNumber setter to decide whether to try a start while no stream is
        /// live; CameraStop clears it.
        /// </summary>
        public bool IsConnectionFailed
        {
            get;
            set;
        }
        #endregion
        
        #region Streaming Options
        public NameValueCollection StreamingOptions
        {
            get
            {
                return _options;
            }

            set
            {
                _options = value;
            }
        }
        #endregion

        #region Local Image

        /// <summary>
        /// Copy of the latest RGB frame for CameraSaveImage; only RGBFrameAvailable fills it, so
        /// the YUV path never updates it.
        /// </summary>
        RGBFrame rgbFrame = new RGBFrame();

        #endregion

        #region Is Proxied Video
        public bool IsProxiedVideo
        {
            get { return CameraDataReceived != null; }
        }
        #endregion
        
        #endregion
        
        #region Frame Available

        #region YUV Frame
        public virtual void YUVFrameAvailable(object sender, FrameEventArgs e)
        {
            // do something now that we have a new YUV frame
            byte [] yuvdata = new byte[e.Length];
            // Copies the decoder's unmanaged buffer into a managed array, so subscribers receive
            // bytes they can keep and the converter can index them.
            Marshal.Copy(e.Data, yuvdata, 0, e.Length);

            if (CameraDataReceived != null)  // proxied video
            {
                // Passes the YUV bytes unchanged with offset 0 and the full copied length; the
                // control paints nothing on this path.
                CameraDataReceived(this, new DeviceDataEventArgs(yuvdata, DeviceDataFormat.YUV_12, CameraNumber, 0, yuvdata.Length, e.Width, e.Height));
            }
            else  // local video
            {
                YUVFrame yuvFrame = new YUVFrame();
                yuvFrame.SetYUVData(yuvdata, e.Width, e.Height);
                // Packed 24-bit output, three bytes per pixel: a 640x480 frame gives 921600 bytes.
                byte[] rgbdata = yuvFrame.GetRGBData();
            
                // Pins the converted array so its address stays fixed while the bitmap built on
                // that pointer is drawn; the handle is freed only after the bitmap has been
                // disposed.
                GCHandle handle = GCHandle.Alloc(rgbdata, GCHandleType.Pinned);

                // Stride is width times 3 because the converter writes rows with no padding.
                using (Bitmap rgbImage = WindowsUI.Bitmap24(handle.AddrOfPinnedObject(), e.Width, e.Height, e.Width * 3))
                {
                    using (Graphics gImg = this.CreateGraphics())
                    {
                        // Any drawing exception is swallowed, so a frame that cannot be painted
                        // still lets the handler raise CameraNewImage and set IsLive.
                        try
                        {
                            gImg.DrawImage(rgbImage, 0, 0, this.Width, this.Height);
                        }
                        catch { }
                    }
                }

                handle.Free();
            }

            // Fire of the new image available notification
            if (CameraNewImage != null)
                CameraNewImage(this, new NewImageEventArgs());


            IsLive = true;
        }
        #endregion
        
        #region RGB Bitmap

        /// <summary>
        /// Raises CameraNewImage and sets IsLive before the frame is stored and painted, so
        /// listeners hear of a frame before rgbFrame holds it.
        /// </summary>
        public virtual void RGBFrameAvailable(object sender, FrameEventArgs e)
        {
            // do something now that we have a new RGB frame
            byte [] rgbdata = new byte[e.Length];
            Marshal.Copy(e.Data, rgbdata, 0, e.Length);

            // Fire of the new image available notification
            if (CameraNewImage != null)
                CameraNewImage(this, new NewImageEventArgs());

            IsLive = true;

            // deal with the scan lines being upside down...
            rgbFrame.SetRGBData(rgbdata, e.Width, e.Height);

            // Draws straight from the decoder's buffer with its own stride rather than from the
            // managed copy, so this must run inside the callback while e.Data is valid.
            using (Bitmap rgbImage = WindowsUI.Bitmap24(e.Data, e.Width, e.Height, e.Stride))
            {
                using (Graphics gImg = this.CreateGraphics())
                {
                    // Unlike the YUV path there is no try here, so a drawing exception leaves the
                    // handler.
                    gImg.DrawImage(rgbImage, 0, 0, this.Width, this.Height);
                }
            }
        }
        #endregion

        #endregion

        #region Control functions

        public virtual void CameraStartLive()
        {
            //// extract values from server string if needed
            string templateCreatedURL = string.Empty;
            // Without a template the server's extra value is used and each {#} is replaced by the
            // camera number; template output is used as it comes.
            if (string.IsNullOrEmpty(DeviceURLTemplate))
            {
                ExtractExtraValue(Server.ExtraValue.ToString(), true);
            }
            else
            {
                templateCreatedURL = GetRTSPURLFromTemplate(DeviceURLTemplate);
                ExtractExtraValue(templateCreatedURL, false);
            }

            //// merge in parameters from server
            UriBuilder url = new UriBuilder(_rtspUrl);
            // Credentials are set only when a user name is given; the password is copied with it
            // even if empty.
            if (!string.IsNullOrEmpty(Server.UserName))
            {
                url.UserName = Server.UserName;
                url.Password = Server.Password;
            }

            if (Server.Port == 0)
            {
                if (url.Port == -1)
                    url.Port = 554;
            }
            else
            {
                url.Port = Server.Port;
            }

            if (!string.IsNullOrEmpty(Server.Host))
                url.Host = Server.Host;

            //// start the camera
            if (url != null)
            {
                try
                {
                    // Logs scheme, host, port and path only, leaving the credentials out of this
                    // line.
                    Trace.WriteLine(url.Scheme + "://" + url.Host + ":" + url.Port + url.Path);
                    Trace.WriteLine(Server.ExtraValue);
                    // Reading CameraDecoder here wires the frame handler on the first start; the
                    // options include any pairs merged by ExtractExtraValue.
                    CameraDecoder.Start(url.ToString(), _options);
                }
                catch (Exception e)
                {
                    // Clears the live state and rethrows as InvalidOperationException carrying
                    // only the original message, so callers do not see the original exception type
                    // or stack.
                    IsConnectionFailed = true;
                    IsLive = false;
                    try
                    {
                        CameraStop();
                    }
                    catch { }
                    throw new System.InvalidOperationException(e.Message);
                }
            }
            // Reached only when Start did not throw.
            IsLive = true;
        }
        
        private void ExtractExtraValue(string value, bool replaceHash)
        {
            // do regex match
            string NameValues = "";
            Regex addedOptions = new Regex(@"(?<url>.*?) (?<nvc>.*?)$", RegexOptions.Multiline);
            Match extraValues = addedOptions.Match(value);
            if (extraValues.Success)
            {
                _rtspUrl = extraValues.Groups["url"].Value.ToString();
                NameValues = extraValues.Groups["nvc"].Value.ToString();
            }
            else
            {
                _rtspUrl = value;
            }

            if (replaceHash)
            {
                //- Fix url
                _rtspUrl = Regex.Replace(_rtspUrl, "{#}", CameraNumber.ToString());
            }

            if (!string.IsNullOrEmpty(NameValues))
            {
                // A name runs up to the first colon and its value up to the next semicolon, so a
                // final pair without a closing semicolon is not matched.
                Regex keyvalue = new Regex(@"((?<name>.*?):(?<value>.*?);)");

                MatchCollection keyMatch = keyvalue.Matches(NameValues);
                if (keyMatch.Count > 0)
                {
                    // put the extra properties into the stream options
                    foreach (Match key in keyMatch)
                    {
                        // Keys already present are overwritten and new ones appended, so pairs
                        // from earlier starts stay in the collection.
                        if (_options.AllKeys.Contains(key.Groups["name"].Value.ToString()))
                        {
                            // replace it
                            _options.Set(key.Groups["name"].Value.ToString(), key.Groups["value"].Value.ToString());
                        }
                        else
                        {
                            // add it
                            _options.Add(key.Groups["name"].Value.ToString(), key.Groups["value"].Value.ToString());
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Stops the decoder only while live, then clears both the live and failed flags; reading
        /// CameraDecoder here also wires a frame handler if no start has done so yet.
        /// </summary>
        public virtual void CameraStop()
        {
            if (IsLive)
            {
                CameraDecoder.Stop();
            }
            IsLive = false;
            IsConnectionFailed = false;
        }
        #region Server
        /// <summary>
        /// Read by CameraStartLive for ExtraValue, credentials, Port and Host.
        /// </summary>
        public ServerDetails Server
        {
            get
            {
                return _svr;
            }
            set
            {
                _svr = value;
            }
        }
        #endregion
        #endregion

        #region Implementation

        #region IDeviceConnectTimeout Members
        private int _connectTimeout = 10000;

        public int DeviceConnectTimeout
        {
            get
            {
                return _connectTimeout;
            }
            set
            {
                _connectTimeout = value;
            }
        }

        #endregion

        #region ICameraDataInfo Members
        #region Camera Data Received Event

        public event EventHandler<DeviceDataEventArgs> CameraDataReceived;

        /// <summary>
        /// Raises CameraDataReceived for the whole array, with offset 0 and length data.Length; the
        /// frame handlers in this class raise the event directly instead of calling this.
        /// </summary>
        protected virtual void OnCameraDataReceived(object sender, byte[] data, DeviceDataFormat format, int cameraNumber,int width, int height)
        {
            if (CameraDataReceived != null)
            {
                CameraDataReceived(sender, new DeviceDataEventArgs(data, format, cameraNumber, 0, data.Length, width, height));
            }
        }
        #endregion
        #region Camera Data Format
        private DeviceDataFormat _format;
        public DeviceDataFormat CameraDataFormat
        {
            get
            {
                return _format;
            }
        }

        #endregion
        #region Camera Data Start Code
        /// <summary>
        /// Always returns null, so callers get no start code from this control.
        /// </summary>
        public byte[] CameraDataGetStartCode()
        {
            return null;
        }
        #endregion
        #endregion

        #region ICameraNewImageEvent Members

        public event EventHandler<NewImageEventArgs> CameraNewImage;

        protected virtual void OnCameraNewImage(object sender, NewImageEventArgs e)
        {
            if (CameraNewImage != null)
            {
                CameraNewImage(sender, e);
            }
        }
        #endregion

        #region ICameraMultipleNumbers Members
        private int _camNum = 1;
        /// <summary>
        /// Camera number before the latest assignment; it tags the placeholder frames sent when a
        /// restart fails.
        /// </summary>
        private int _lastCam = 0;

        public virtual int CameraNumber
        {
            get
            {
                return _camNum;
            }
            // Assigning a number restarts a live stream so the URL is rebuilt with it; if the
            // stream is not live but the last start failed, a new start is tried; otherwise only
            // the number is stored.
            set
            {
                _lastCam = _camNum;
                _camNum = value;

                if (IsLive)
                {
                    CameraStop();
                    try
                    {
                        CameraStartLive();
                    }
                    catch (Exception e)
                    {
                        // fake out canvas size...
                        if (CameraDataReceived != null)
                        {
                            // On a failed restart, subscribers receive six all-zero 640x480 BITMAP
                            // frames of 921600 bytes each, tagged with the previous camera number,
                            // before the error is rethrown.
                            Int32 w = 640, h = 480;
                            for (int idx = 0; idx < 6; ++idx)
                            {
                                byte[] dummyimage = new byte[w * h * 3];
                                CameraDataReceived(this, new DeviceDataEventArgs(dummyimage, DeviceDataFormat.BITMAP, _lastCam, 0, w * h * 3, w, h));
                            }
                        }

                        throw new System.InvalidOperationException(e.Message);
                    }
                }
                else if (IsConnectionFailed)
                {
                    // Exceptions from this retry reach the caller unwrapped.
                    CameraStartLive();
                }
            }
        }
        #endregion

        #region ICameraSave Members

        public virtual void CameraSaveImage(string fileName)
        {
            rgbFrame.SaveImage(fileName);
        }

        #endregion
        #region Connect and Disconnect Members

        /// <summary>
        /// No work is done here; the stream is opened by CameraStartLive.
        /// </summary>
        public virtual void DeviceConnect()
        {
        }

        public virtual void DeviceDisconnect()
        {
        }
        #endregion
        #region Device URL Template
        private string _deviceURLTemplate = null;

        public string DeviceURLTemplate
        {
            get
            {
                return _deviceURLTemplate;
            }
            // Null or empty values are ignored, so once a template is set CameraStartLive keeps
            // using it and never falls back to Server.ExtraValue.
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    _deviceURLTemplate = value;
                }
            }
        }

        public string GetRTSPURLFromTemplate(string template)
        {
            URLTemplate tmpl = new URLTemplate(template, this);
            return tmpl.getURL();
        }
        #endregion
        #endregion
    }


    #region YUV Frame and Converter stuff
    /// <summary>
    /// Holds one planar YUV frame and its size; SetYUVData and GetYUVData take the same lock, and a
    /// width or height of -1, set by Clear, marks the frame empty.
    /// </summary>
    public class YUVFrame
    {
        private byte[] data;

        private YUVToRGBConverter yuvToRgb = new YUVToRGBConverter();
        public int Width { get; set; }
        public int Height { get; set; }
        private object syncLock = new object();

        public void SetYUVData(byte[] data, int width, int height)
        {
            lock (syncLock)
            {
                // Stores a reference to the caller's array; later writes to that array show
                // through here.
                this.data = data;
                this.Height = height;
                this.Width = width;
            }
        }

        public bool GetYUVData(out byte[] data, out int width, out int height)
        {
            lock (syncLock)
            {
                data = this.data;
                width = this.Width;
                height = this.Height;

                // A frame that has never been set has null data and size 0, so the null check is
                // what rejects it.
                if (data == null || width == -1 || height == -1)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        public byte[] GetRGBData()
        {
            if (data == null || Width == -1 || Height == -1)
            {
                throw new ArgumentNullException("YUV data");
            }
            // For example, width 4 and height 2 give a 24-byte buffer, filled by the converter.
            byte[] outData = new byte[this.Width * this.Height * 3];
            yuvToRgb.ConvertYUV2RGB(data, outData, Width, Height);
            return outData;
        }

        public void Clear()
        {
            data = null;
            Width = -1;
            Height = -1;
        }
    }

    /// <summary>
    /// Converts planar YUV to 24-bit pixels using integer lookup tables built once per instance;
    /// each channel is a sum of table entries shifted right by 16.
    /// </summary>
    public class YUVToRGBConverter
    {
        private int[] tab_76309 = new int[256];
        private byte[] clp = new byte[1024];
        private int[] crv_tab = new int[256];
        private int[] cbu_tab = new int[256];
        private int[] cgu_tab = new int[256];
        private int[] cgv_tab = new int[256];

        public YUVToRGBConverter()
        {
            InitConvertTable();
        }

        /// <summary>
        /// Each chroma table holds (value - 128) times its coefficient and the luma table holds
        /// (value - 16) times 76309, all at a scale that the right shift by 16 undoes.
        /// </summary>
        private void InitConvertTable()
        {
            int i;

            int ITUR_BT_601_CRV = 104597;
            int ITUR_BT_601_CBU = 132201;
            int ITUR_BT_601_CGU = 25675;
            int ITUR_BT_601_CGV = 53279;

            for (i = 0; i < 256; i++)
            {
                crv_tab[i] = (i - 128) * ITUR_BT_601_CRV;
                cbu_tab[i] = (i - 128) * ITUR_BT_601_CBU;
                cgu_tab[i] = (i - 128) * ITUR_BT_601_CGU;
                cgv_tab[i] = (i - 128) * ITUR_BT_601_CGV;
                tab_76309[i] = 76309 * (i - 16);
            }

            // clp is a clamp table: indexes 0 to 383 hold 0, 384 to 639 hold 0 to 255, and 640 to
            // 1023 hold 255, so clp[384 + x] clamps x for x from -384 to 639; x = -20 reads index
            // 364 and gives 0, and x = 300 reads index 684 and gives 255.
            for (i = 0; i < 384; i++)
                clp[i] =0;
            int off = 384;
            for (i = 0; i < 256; i++)
                clp[off++] = (byte)i;
            off = 640;
            for (i = 0; i < 384; i++)
                clp[off++] = 255;
        }

        /// <summary>
        /// Expects the full luma plane, then a quarter-size V plane, then a quarter-size U plane,
        /// and walks two rows at a time so each V and U pair colours a 2x2 block; for width 4 and
        /// height 2, V starts at byte 8, U at byte 10, and the 24-byte output holds both rows.
        /// </summary>
        public void ConvertYUV2RGB(byte[] origData, byte[] destArray, int width, int height)
        {
            int y1, y2, u, v;
            int i;
            int outOffset1;
            int outOffset2;

            int yoff1 = 0;
            // yoff2 and outOffset2 track the second row of each pair, one row ahead of yoff1 and
            // outOffset1.
            int yoff2 = width;
            int voff = width * height;
            int uoff = width * height + (width >> 1) * (height >> 1);
            int rts0, guts0, guts1, buts0;
            outOffset1 = 0;
            outOffset2 = 3 * width;
            for (int j = 0; j < height; j += 2)
            {
                for (i = 0; i < width; i += 2)
                {
                    v = origData[voff++];
                    u = origData[uoff++];

                    rts0 = crv_tab[v];
                    guts0 = cgu_tab[u];
                    guts1 = cgv_tab[v];
                    buts0 = cbu_tab[u];

                    y1 = tab_76309[origData[yoff1++]];
                    // Per pixel, the first byte adds the V term to luma, the second subtracts both
                    // cg terms, and the third adds the U term.
                    destArray[outOffset1++] = this.clp[384 + ((y1 + rts0) >> 16)];
                    destArray[outOffset1++] = this.clp[384 + ((y1 - guts0 - guts1) >> 16)];
                    destArray[outOffset1++] = this.clp[384 + ((y1 + buts0) >> 16)];
                    y2 = tab_76309[origData[yoff2++]];
                    destArray[outOffset2++] = this.clp[384 + ((y2 + rts0) >> 16)];
                    destArray[outOffset2++] = this.clp[384 + ((y2 - guts0 - guts1) >> 16)];
                    destArray[outOffset2++] = this.clp[384 + ((y2 + buts0) >> 16)];

                    y1 = tab_76309[origData[yoff1++]];
                    destArray[outOffset1++] = this.clp[384 + ((y1 + rts0) >> 16)];
                    destArray[outOffset1++] = this.clp[384 + ((y1 - guts0 - guts1) >> 16)];
                    destArray[outOffset1++] = this.clp[384 + ((y1 + buts0) >> 16)];
                    y2 = tab_76309[origData[yoff2++]];
                    destArray[outOffset2++] = this.clp[384 + ((y2 + rts0) >> 16)];
                    destArray[outOffset2++] = this.clp[384 + ((y2 - guts0 - guts1) >> 16)];
                    destArray[outOffset2++] = this.clp[384 + ((y2 + buts0) >> 16)];

                }
                // Each row pass wrote one row through each offset, so both skip past the row the
                // other wrote.
                outOffset1 += 3 * width;
                outOffset2 += 3 * width;
                yoff1 += width;
                yoff2 += width;

            }
        }
    }
    #endregion
}
