using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

namespace Veltetec
{
    /// <summary>
    /// A video capture device of the camera library oDshowEx.dll (the base of CamUi). The device is
    /// the library's handle DevPtr; every property reads or sets it through the library's entry
    /// points (oDshowEx.cs). Resolutions are strings "W×H" ('×' is the multiplication sign).
    /// </summary>
    public class oUvc : IDisposable
    {
        // DirectShow pin categories: the capture pin carries the preview, the still pin the snapshots.
        private static readonly Guid PinCapture = new Guid("fb6c4281-0353-11d1-905f-0000c0cc16ba");
        private static readonly Guid PinStill = new Guid("fb6c428a-0353-11d1-905f-0000c0cc16ba");

        // Property sets of oDSEX_GetDeviceProperty, numbered as DirectShow's: VideoProcAmp and
        // CameraControl; the LED is the library's own item of the first set.
        private const int ProcAmp = 0;
        private const int CameraControl = 1;

        private readonly IntPtr devPtr;
        private readonly string deviceName;
        private readonly string displayName;
        private readonly string devicePath;
        private readonly string devPathName;
        private readonly string devName;

        private IntPtr hwndParent;
        private IntPtr hwndUserMsg;
        private IntPtr hwndSystemMsg;
        private IntPtr hwndOtherSystemMsg;
        private CallbackDelegateUserWndProc callbackUserWndProc;
        private oUac bindedAudio;
        private ExternalPipeFunction externalPipeFunction;
        private HardwareFunction hardwareFunction;
        private bool handleVideoEvent;
        private string previewFormat = "MJPG";
        private string snapFormat = "MJPG";
        private Form fullScreenForm;
        private ZentatoType.EDrawArgument eBrushColor;
        private bool disposed;

        /// <summary>The device at index in the library's last oDshowEx.EnumVideos().</summary>
        public oUvc(int index)
            : this(oDshowEx.GetVideoDevice(index))
        {
        }

        public oUvc(IntPtr devPtr)
        {
            this.devPtr = devPtr;
            StringBuilder sb = new StringBuilder(1024);
            deviceName = devPtr != IntPtr.Zero && oDshowEx.GetFriendlyName(devPtr, sb) ? sb.ToString() : "";
            sb = new StringBuilder(1024);
            displayName = devPtr != IntPtr.Zero && oDshowEx.GetDisplayName(devPtr, sb) ? sb.ToString() : "";
            sb = new StringBuilder(1024);
            devicePath = devPtr != IntPtr.Zero && oDshowEx.GetDevicePath(devPtr, sb) ? sb.ToString() : "";
            SplitDevicePath(devicePath, out devPathName, out devName);

            Brightness = new DeviceProperty(this, ProcAmp, 0);
            Contrast = new DeviceProperty(this, ProcAmp, 1);
            Hue = new DeviceProperty(this, ProcAmp, 2);
            Saturation = new DeviceProperty(this, ProcAmp, 3);
            Sharpness = new DeviceProperty(this, ProcAmp, 4);
            Gamma = new DeviceProperty(this, ProcAmp, 5);
            WhiteBalance = new DeviceProperty(this, ProcAmp, 7);
            BacklightCompensation = new DeviceProperty(this, ProcAmp, 8);
            Gain = new DeviceProperty(this, ProcAmp, 9);
            Powerline = new DeviceProperty(this, ProcAmp, 13);
            LedValue = new DeviceProperty(this, ProcAmp, 100);
            Pan = new DeviceProperty(this, CameraControl, 0);
            Tilt = new DeviceProperty(this, CameraControl, 1);
            Roll = new DeviceProperty(this, CameraControl, 2);
            Zoom = new DeviceProperty(this, CameraControl, 3);
            Exposure = new DeviceProperty(this, CameraControl, 4);
            Aperture = new DeviceProperty(this, CameraControl, 5);
            Focus = new DeviceProperty(this, CameraControl, 6);
        }

        /// <summary>
        /// Vendor and product id from a path "\\?\usb#vid_04f2&amp;pid_a003&amp;...#...", else the
        /// first two parts of the path ("\\?\wireless#cam#..." gives "wireless" and "cam").
        /// </summary>
        private static void SplitDevicePath(string path, out string first, out string second)
        {
            first = second = "";
            string p = path.ToLowerInvariant();
            int vid = p.IndexOf("vid_", StringComparison.Ordinal);
            int pid = p.IndexOf("pid_", StringComparison.Ordinal);
            if (vid >= 0 && pid >= 0)
            {
                first = IdAt(p, vid + 4);
                second = IdAt(p, pid + 4);
                return;
            }
            if (p.StartsWith(@"\\?\", StringComparison.Ordinal)) p = p.Substring(4);
            string[] parts = p.Split('#');
            if (parts.Length >= 2)
            {
                first = parts[0];
                second = parts[1];
            }
        }

        private static string IdAt(string s, int start)
        {
            int end = start;
            while (end < s.Length && Uri.IsHexDigit(s[end])) end++;
            return s.Substring(start, end - start);
        }

        #region device

        public IntPtr DevPtr { get { return devPtr; } }

        /// <summary>The device's friendly name.</summary>
        public string DeviceName { get { return deviceName; } }

        /// <summary>The device's moniker display name.</summary>
        public string DisplayName { get { return displayName; } }

        /// <summary>The device's system path.</summary>
        public string DevicePath { get { return devicePath; } }

        /// <summary>First part of the device id: the vendor id ("04f2"), or "wireless".</summary>
        public string DevPathName { get { return devPathName; } }

        /// <summary>Second part of the device id: the product id ("a003"), or "cam".</summary>
        public string DevName { get { return devName; } }

        /// <summary>True when the device id is key1 (vendor) and key2 (product), ignoring case.</summary>
        public bool IsDevice(string key1, string key2)
        {
            return !string.IsNullOrEmpty(devPathName)
                && string.Equals(devPathName, key1, StringComparison.OrdinalIgnoreCase)
                && string.Equals(devName, key2, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>True when name is this device's path or display name (not for "" or null).</summary>
        public bool IsDevice(string name)
        {
            if (string.IsNullOrEmpty(name)) return false;
            return string.Equals(name, devicePath, StringComparison.OrdinalIgnoreCase)
                || string.Equals(name, displayName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>True when other is the same device (also across re-enumeration); false for null.</summary>
        public bool IsDevice(oUvc other)
        {
            if (other == null) return false;
            if (ReferenceEquals(other, this)) return true;
            return !string.IsNullOrEmpty(devicePath) && string.Equals(devicePath, other.devicePath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>True when ptr is the library's handle of this device (message WParam).</summary>
        public bool IsDevice(IntPtr ptr)
        {
            if (ptr == IntPtr.Zero) return false;
            return ptr == devPtr || oDshowEx.IsSameDevice(devPtr, ptr);
        }

        /// <summary>
        /// True when a WM_DEVICECHANGE path names this device: the paths are compared without their
        /// interface class (the last "#{...}" part), which differs between the notification and
        /// the capture device.
        /// </summary>
        public bool IsDeviceEx(string sysPath)
        {
            if (string.IsNullOrEmpty(sysPath) || string.IsNullOrEmpty(devicePath)) return false;
            return string.Equals(InstancePart(sysPath), InstancePart(devicePath), StringComparison.OrdinalIgnoreCase);
        }

        private static string InstancePart(string path)
        {
            string p = path;
            if (p.StartsWith(@"\\?\", StringComparison.Ordinal)) p = p.Substring(4);
            int brace = p.LastIndexOf("#{", StringComparison.Ordinal);
            return brace >= 0 ? p.Substring(0, brace) : p;
        }

        /// <summary>True when the device's vendor id is vid (the DM210 family).</summary>
        public bool IsDevice_DM210(string vid)
        {
            return !string.IsNullOrEmpty(devPathName) && string.Equals(devPathName, vid, StringComparison.OrdinalIgnoreCase);
        }

        public OpenStatus OpenStatus
        {
            get { return oDshowEx.GetOpenStatus(devPtr) != 0 ? OpenStatus.Open : OpenStatus.Close; }
            set
            {
                if (value == OpenStatus)
                {
                    return;
                }
                if (value == OpenStatus.Open)
                {
                    oDshowEx.OpenVideoDevice(devPtr);
                }
                else
                {
                    oDshowEx.CloseDevice(devPtr);
                }
            }
        }

        /// <summary>Tells the library that the device was unplugged.</summary>
        public void RemoveDevice()
        {
            oDshowEx.RevmoveDevice(devPtr);
        }

        public void Dispose()
        {
            if (disposed) return;
            disposed = true;
            if (devPtr != IntPtr.Zero && oDshowEx.GetOpenStatus(devPtr) != 0)
            {
                oDshowEx.CloseDevice(devPtr);
            }
            GC.SuppressFinalize(this);
        }

        #endregion

        #region video

        /// <summary>
        /// The library's state of the video. Setting it: Previewing starts (or resumes) the
        /// preview in HwndParent, also after a recording; Pausing holds the picture; Recording
        /// records into RecordFileDir; Stoping ends recording and preview.
        /// </summary>
        public virtual VideoStatus VideoStatus
        {
            get { return (VideoStatus)oDshowEx.GetVideoStatus(devPtr); }
            set
            {
                VideoStatus current = (VideoStatus)oDshowEx.GetVideoStatus(devPtr);
                switch (value)
                {
                    case VideoStatus.Previewing:
                        if (current == VideoStatus.Recording) oDshowEx.StopRecord(devPtr);
                        if ((VideoStatus)oDshowEx.GetVideoStatus(devPtr) != VideoStatus.Previewing)
                            oDshowEx.StartPreview(devPtr, hwndParent);
                        break;
                    case VideoStatus.Pausing:
                        if (current != VideoStatus.Pausing) oDshowEx.PausePreview(devPtr);
                        break;
                    case VideoStatus.Recording:
                        if (current != VideoStatus.Recording) oDshowEx.StartRecord(devPtr, hwndUserMsg);
                        break;
                    case VideoStatus.Stoping:
                        if (current == VideoStatus.Recording) oDshowEx.StopRecord(devPtr);
                        if (current != VideoStatus.Stoping) oDshowEx.StopPreview(devPtr);
                        break;
                }
            }
        }

        /// <summary>Dismantles the preview graph; the preview has to be started again.</summary>
        public bool TearDownGraph()
        {
            return oDshowEx.TearDownGraph(devPtr);
        }

        public PreGraphType PreGraphType
        {
            get { return (PreGraphType)oDshowEx.GetPreviewGraphType(devPtr); }
            set { oDshowEx.SetPreviewGraphType(devPtr, (int)value); }
        }

        public RecordGraphType RecordGraphType
        {
            get { return (RecordGraphType)oDshowEx.GetCaptureGraphType(devPtr); }
            set { oDshowEx.SetCaptureGraphType(devPtr, (int)value); }
        }

        public ExternalPipeFunction ExternalPipeFunction
        {
            get { return externalPipeFunction; }
            set
            {
                externalPipeFunction = value;
                oDshowEx.SetExternalPipeFunc(devPtr, (int)value);
            }
        }

        public HardwareFunction HardwareFunction
        {
            get { return hardwareFunction; }
            set
            {
                hardwareFunction = value;
                oDshowEx.SetExternalHardFunc(devPtr, (int)value);
            }
        }

        /// <summary>Whether the library handles the graph's events itself.</summary>
        public bool HandleVideoEvent
        {
            get { return handleVideoEvent; }
            set
            {
                handleVideoEvent = value;
                oDshowEx.HandleVideoEvent(devPtr, value);
            }
        }

        /// <summary>Media subtype (FourCC) preferred for the preview, e.g. "MJPG".</summary>
        public string PreviewFormat
        {
            get { return previewFormat; }
            set { previewFormat = value; }
        }

        /// <summary>Media subtype (FourCC) preferred for snapshots.</summary>
        public string SnapFormat
        {
            get { return snapFormat; }
            set { snapFormat = value; }
        }

        /// <summary>
        /// The preview resolution "W×H". Setting one the camera does not offer throws
        /// ArgumentException.
        /// </summary>
        public string PreviewRes
        {
            get { return GetRes(PinCapture); }
            set { SetRes(PinCapture, previewFormat, value); }
        }

        /// <summary>The snapshot resolution "W×H" (the still pin); see PreviewRes.</summary>
        public string SnapRes
        {
            get { return GetRes(PinStill); }
            set { SetRes(PinStill, snapFormat, value); }
        }

        /// <summary>Fills cbRes with the preview resolutions (cbFormat, if given, with the subtypes).</summary>
        public void EnumPreviewMediaTypeToComBox(ComboBox cbFormat, ComboBox cbRes)
        {
            EnumMediaTypes(PinCapture, cbFormat, cbRes, PreviewRes);
        }

        /// <summary>Fills cbRes with the snapshot resolutions (cbFormat, if given, with the subtypes).</summary>
        public void EnumSnapMediaTypeToComBox(ComboBox cbFormat, ComboBox cbRes)
        {
            EnumMediaTypes(PinStill, cbFormat, cbRes, SnapRes);
        }

        /// <summary>Size the preview is rendered at (the canvas size after rotating).</summary>
        public Size PreviewSourceRenderSize
        {
            get { return new Size(oDshowEx.GetWidthRenderPreview(devPtr), oDshowEx.GetHeightRenderPreview(devPtr)); }
            set { SetPreviewSourceRenderSize(value.Width, value.Height); }
        }

        public bool SetPreviewSourceRenderSize(int width, int height)
        {
            return oDshowEx.SetSourceRenderSize(devPtr, PinCapture, width, height);
        }

        private string GetRes(Guid pin)
        {
            Guid format = Guid.Empty;
            int width = 0, height = 0;
            if (!oDshowEx.GetMediaType(devPtr, pin, ref format, ref width, ref height)) return "";
            return width + "×" + height;
        }

        private void SetRes(Guid pin, string fourCC, string res)
        {
            int width, height;
            if (!ParseRes(res, out width, out height))
            {
                throw new ArgumentException("Not a resolution: " + res);
            }
            // The wanted subtype at that size, else any subtype at that size.
            Guid preferred = FourCCToGuid(fourCC);
            Guid found = Guid.Empty;
            bool any = false;
            int count = oDshowEx.GetMediaTypeCount(devPtr, pin);
            for (int i = 0; i < count; i++)
            {
                Guid format = Guid.Empty;
                int w = 0, h = 0;
                if (!oDshowEx.GetIndexMediaType(devPtr, pin, i, ref format, ref w, ref h)) continue;
                if (w != width || h != height) continue;
                if (!any || format == preferred)
                {
                    found = format;
                    any = true;
                }
            }
            if (!any)
            {
                throw new ArgumentException("The camera has no resolution " + res);
            }
            oDshowEx.SetMediaType(devPtr, pin, found, width, height, VideoStatus == VideoStatus.Previewing);
        }

        private void EnumMediaTypes(Guid pin, ComboBox cbFormat, ComboBox cbRes, string current)
        {
            List<string> formats = new List<string>();
            List<string> sizes = new List<string>();
            int count = oDshowEx.GetMediaTypeCount(devPtr, pin);
            for (int i = 0; i < count; i++)
            {
                Guid format = Guid.Empty;
                int w = 0, h = 0;
                if (!oDshowEx.GetIndexMediaType(devPtr, pin, i, ref format, ref w, ref h)) continue;
                string name = GuidToFourCC(format);
                if (!formats.Contains(name)) formats.Add(name);
                string size = w + "×" + h;
                if (!sizes.Contains(size)) sizes.Add(size);
            }
            if (cbFormat != null)
            {
                cbFormat.Items.Clear();
                cbFormat.Items.AddRange(formats.ToArray());
            }
            if (cbRes != null)
            {
                cbRes.Items.Clear();
                cbRes.Items.AddRange(sizes.ToArray());
                if (sizes.Contains(current)) cbRes.SelectedItem = current;
            }
        }

        /// <summary>"1280×720" or "2592 × 1944" into its two numbers.</summary>
        private static bool ParseRes(string res, out int width, out int height)
        {
            width = height = 0;
            if (res == null) return false;
            string[] parts = res.Split('×');
            return parts.Length == 2
                && int.TryParse(parts[0].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out width)
                && int.TryParse(parts[1].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out height)
                && width > 0 && height > 0;
        }

        // A FourCC media subtype is {XXXXXXXX-0000-0010-8000-00AA00389B71} with the four characters
        // as the first number (little endian).
        private static Guid FourCCToGuid(string fourCC)
        {
            if (string.IsNullOrEmpty(fourCC) || fourCC.Length != 4) return Guid.Empty;
            int code = fourCC[0] | (fourCC[1] << 8) | (fourCC[2] << 16) | (fourCC[3] << 24);
            return new Guid(code, 0x0000, 0x0010, 0x80, 0x00, 0x00, 0xAA, 0x00, 0x38, 0x9B, 0x71);
        }

        private static string GuidToFourCC(Guid guid)
        {
            byte[] b = guid.ToByteArray();
            StringBuilder sb = new StringBuilder(4);
            for (int i = 0; i < 4; i++) sb.Append(b[i] >= 0x20 && b[i] < 0x7F ? (char)b[i] : '?');
            return sb.ToString();
        }

        #endregion

        #region windows

        /// <summary>The window the video is shown in.</summary>
        public IntPtr HwndParent
        {
            get { return hwndParent; }
            set
            {
                hwndParent = value;
                oDshowEx.SetVideoWindowParent(devPtr, value, VideoStatus == VideoStatus.Previewing);
            }
        }

        /// <summary>The library's video window (zero before the preview was built).</summary>
        public IntPtr HwndVideo
        {
            get { return oDshowEx.GetVideoWindow(devPtr); }
        }

        /// <summary>The window that gets the library's messages (snapshot done, keys, ...).</summary>
        public IntPtr HwndUserMsg
        {
            get { return hwndUserMsg; }
            set
            {
                hwndUserMsg = value;
                oDshowEx.SetUserMsgWindow(devPtr, value);
            }
        }

        /// <summary>The window that gets the video window's mouse and key messages.</summary>
        public IntPtr HwndSystemMsg
        {
            get { return hwndSystemMsg; }
            set
            {
                hwndSystemMsg = value;
                oDshowEx.SetSystemMsgWindow(devPtr, value);
            }
        }

        /// <summary>A second window for those messages (the camera's hidden canvas).</summary>
        public IntPtr HwndOtherSystemMsg
        {
            get { return hwndOtherSystemMsg; }
            set
            {
                hwndOtherSystemMsg = value;
                oDshowEx.SetOtherSystemMsgWindow(devPtr, value);
            }
        }

        /// <summary>Called by the library for the video window's messages; kept here so it lives as long as the device.</summary>
        public CallbackDelegateUserWndProc CallbackUserWndProc
        {
            get { return callbackUserWndProc; }
            set
            {
                callbackUserWndProc = value;
                oDshowEx.SetUserWndProc(devPtr, value);
            }
        }

        /// <summary>The part of HwndParent the video fills.</summary>
        public Rectangle PreRegion
        {
            get
            {
                int x = 0, y = 0, cx = 0, cy = 0;
                oDshowEx.GetWindowRegion(devPtr, ref x, ref y, ref cx, ref cy);
                return new Rectangle(x, y, cx, cy);
            }
            set { oDshowEx.SetWindowRegion(devPtr, value.X, value.Y, value.Width, value.Height, VideoStatus == VideoStatus.Previewing); }
        }

        /// <summary>The parent's rectangle saved before full screen.</summary>
        public Rectangle ParentBeforeFullRect
        {
            get { return oDshowEx.GetParentBeforeFullRect(devPtr); }
        }

        public ScreenMode ScreenMode
        {
            get { return (ScreenMode)oDshowEx.GetScreenMode(devPtr); }
            set { oDshowEx.SetWindowMode(devPtr, (int)value, (int)WndMode, VideoStatus == VideoStatus.Previewing); }
        }

        public ZoomMode WndMode
        {
            get { return (ZoomMode)oDshowEx.GetWindowMode(devPtr); }
            set { oDshowEx.SetWindowMode(devPtr, (int)ScreenMode, (int)value, VideoStatus == VideoStatus.Previewing); }
        }

        /// <summary>The zoom rate in percent the canvas has to follow.</summary>
        public int GetZoomRateToKodraw
        {
            get { return oDshowEx.GetZoomRateToKodraw(devPtr); }
        }

        public CursorFunction CursorFunction
        {
            get { return (CursorFunction)oDshowEx.GetCursorFunction(devPtr); }
            set { oDshowEx.SetCursorFunction(devPtr, (int)value); }
        }

        /// <summary>The form the video moves to in full screen (MainForm creates it).</summary>
        public Form FullScreenForm
        {
            get { return fullScreenForm; }
            set { fullScreenForm = value; }
        }

        /// <summary>The text colour argument the canvas gets for this camera (KoSetArgument).</summary>
        public ZentatoType.EDrawArgument EBrushColor
        {
            get { return eBrushColor; }
            set { eBrushColor = value; }
        }

        #endregion

        #region snapshot and record

        /// <summary>
        /// Folder of the next snapshots. The library names each file by the time; its path is
        /// "SnapDir\*SnapFileType".
        /// </summary>
        public string SnapDir
        {
            get { return LibraryText(oDshowEx.GetSnapFileDir); }
            set { oDshowEx.SetSnapFilePath(devPtr, value + "\\*" + SnapFileType); }
        }

        /// <summary>Extension of the next snapshots, with its dot (".jpg", ".pdf", ...).</summary>
        public string SnapFileType
        {
            get { return LibraryText(oDshowEx.GetSnapFileType); }
            set { oDshowEx.SetSnapFilePath(devPtr, SnapDir + "\\*" + value); }
        }

        /// <summary>The file of the last snapshot.</summary>
        public string SnapFilePath
        {
            get { return LibraryText(oDshowEx.GetSnapFilePath); }
        }

        public bool SnapShot()
        {
            return oDshowEx.SnapShot(devPtr);
        }

        public SnapShotRegion SnapShotRegion
        {
            get { return (SnapShotRegion)oDshowEx.GetSnapShotRegion(devPtr); }
            set { oDshowEx.SetSnapShotRegion(devPtr, (int)value); }
        }

        /// <summary>None stops the edge detection, Auto and Manual start it.</summary>
        public EdgeCheckStatus EdgeCheckStatus
        {
            get { return (EdgeCheckStatus)oDshowEx.GetEdgeCheckStatus(devPtr); }
            set
            {
                if (value == EdgeCheckStatus.None)
                    oDshowEx.StopImageEdgeCheck(devPtr, false);
                else
                    oDshowEx.StartImageEdgeCheck(devPtr, value == EdgeCheckStatus.Auto);
            }
        }

        /// <summary>Folder of the next recordings (.avi files named by the time).</summary>
        public string RecordFileDir
        {
            get { return LibraryText(oDshowEx.GetRecordFileDir); }
            set { oDshowEx.SetRecordFilePath(devPtr, value + "\\*.avi"); }
        }

        private string LibraryText(Func<IntPtr, StringBuilder, bool> get)
        {
            StringBuilder sb = new StringBuilder(1024);
            return get(devPtr, sb) ? sb.ToString() : "";
        }

        /// <summary>The microphone recorded with the video (null = none).</summary>
        public oUac BindedAudio
        {
            get { return bindedAudio; }
            set
            {
                bindedAudio = value;
                oDshowEx.BindAudioToVideo(devPtr, value == null ? IntPtr.Zero : value.DevPtr);
            }
        }

        #endregion

        #region image

        public UserExp_Mode UserExp_Mode
        {
            get { return (UserExp_Mode)oDshowEx.GetUserExp_Mode(devPtr); }
            set { oDshowEx.SetUserExp_Mode(devPtr, (int)value); }
        }

        public UserWB_Mode UserWB_Mode
        {
            get { return (UserWB_Mode)oDshowEx.GetUserWB_Mode(devPtr); }
            set { oDshowEx.SetUserWB_Mode(devPtr, (int)value); }
        }

        public UserExp_WB_Draw_Refish_Mode UserExp_WB_Draw_Refish_Mode
        {
            get { return (UserExp_WB_Draw_Refish_Mode)oDshowEx.GetUserExp_WB_Draw_Refish_Mode(devPtr); }
            set { oDshowEx.SetUserExp_WB_Draw_Refish_Mode(devPtr, (int)value); }
        }

        /// <summary>Starts one autofocus run.</summary>
        public bool TrigAF()
        {
            return oDshowEx.TrigAF(devPtr);
        }

        public DeviceProperty Brightness { get; private set; }
        public DeviceProperty Contrast { get; private set; }
        public DeviceProperty Hue { get; private set; }
        public DeviceProperty Saturation { get; private set; }
        public DeviceProperty Sharpness { get; private set; }
        public DeviceProperty Gamma { get; private set; }
        public DeviceProperty WhiteBalance { get; private set; }
        public DeviceProperty BacklightCompensation { get; private set; }
        public DeviceProperty Gain { get; private set; }
        public DeviceProperty Powerline { get; private set; }
        public DeviceProperty LedValue { get; private set; }
        public DeviceProperty Pan { get; private set; }
        public DeviceProperty Tilt { get; private set; }
        public DeviceProperty Roll { get; private set; }
        public DeviceProperty Zoom { get; private set; }
        public DeviceProperty Exposure { get; private set; }
        public DeviceProperty Aperture { get; private set; }
        public DeviceProperty Focus { get; private set; }

        /// <summary>
        /// One image property of the camera (item index of property set type). Flag 1 = automatic,
        /// 2 = manual; Support is 1 when the camera has the property. Min and Max can be narrowed
        /// or widened by the program (a G3 camera's Pan/Tilt carry area coordinates).
        /// </summary>
        public class DeviceProperty
        {
            private readonly oUvc owner;
            private readonly int type;
            private readonly int index;
            private int? min;
            private int? max;

            public DeviceProperty(oUvc owner, int type, int index)
            {
                this.owner = owner;
                this.type = type;
                this.index = index;
            }

            public int Support
            {
                get
                {
                    int min = 0, max = 0, def = 0, flag = 0;
                    return oDshowEx.GetDeviceDefaultPropty(owner.devPtr, type, index, ref min, ref max, ref def, ref flag) ? 1 : 0;
                }
            }

            /// <summary>The lowest value: the device's, or the one the program set for the camera's own use of the property.</summary>
            public int Min
            {
                get { return min ?? Range()[0]; }
                set { min = value; }
            }

            /// <summary>The highest value: the device's, or the one the program set.</summary>
            public int Max
            {
                get { return max ?? Range()[1]; }
                set { max = value; }
            }

            public int DefalutVal { get { return Range()[2]; } }

            public int Val
            {
                get { return Read()[0]; }
                set { oDshowEx.SetDeviceProperty(owner.devPtr, type, index, value, ManualIfNone(Read()[1])); }
            }

            public int Flag
            {
                get { return Read()[1]; }
                set { oDshowEx.SetDeviceProperty(owner.devPtr, type, index, Read()[0], value); }
            }

            private static int ManualIfNone(int flag)
            {
                return flag == 0 ? 2 : flag;
            }

            private int[] Read()
            {
                int val = 0, flag = 0;
                oDshowEx.GetDeviceProperty(owner.devPtr, type, index, ref val, ref flag);
                return new int[] { val, flag };
            }

            private int[] Range()
            {
                int min = 0, max = 0, def = 0, flag = 0;
                oDshowEx.GetDeviceDefaultPropty(owner.devPtr, type, index, ref min, ref max, ref def, ref flag);
                return new int[] { min, max, def };
            }
        }

        #endregion
    }
}
