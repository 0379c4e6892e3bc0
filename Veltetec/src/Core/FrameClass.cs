using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Veltetec.oComponent;

namespace Veltetec
{
    /// <summary>
    /// The program's state: the settings read from the product's ini file, the cameras (listed,
    /// opened, selected), what the assembly says about the product, and the tool panels MainForm
    /// hands on.
    /// </summary>
    public class FrameClass
    {
        /// <summary>
        /// Reads the save folders and recording/Wi-Fi choices from section [AdsetForm] of iniFile
        /// (where the settings dialog writes them). A folder that was never set is the program's
        /// default under the public documents; one set to "" stays empty. Off Windows a folder is
        /// made a full path of this machine ("C:\Users\..." is not rooted there), so that
        /// Path.Combine, the file dialogs' answers and the folder comparisons meet as on Windows.
        /// WiFiCamAddress is the WiFi camera's "address:port" (10.10.1.1:8196 when not set).
        /// </summary>
        public FrameClass(string iniFile)
        {
            PictureSavePath = ReadFolder(iniFile, "PictureSavePath", @"C:\Users\Public\Documents\picture");
            VideoSavePath = ReadFolder(iniFile, "VideoSavePath", @"C:\Users\Public\Documents\video");
            PDFSavePath = ReadFolder(iniFile, "PDFSavePath", @"C:\Users\Public\Documents\pdf");
            OCRSavePath = ReadFolder(iniFile, "OCRSavePath", @"C:\Users\Public\Documents\ocr");
            IsRecordAudio = string.Equals(oLang.oReadStringFromIni("AdsetForm", "IsRecordAudio", iniFile), "true", StringComparison.OrdinalIgnoreCase);
            IsWiFi = string.Equals(oLang.oReadStringFromIni("AdsetForm", "IsWiFi", iniFile), "true", StringComparison.OrdinalIgnoreCase);
            string wifiCam = oLang.oReadStringFromIni("AdsetForm", "WiFiCamAddress", iniFile);
            string[] address = (wifiCam == "99999" ? "10.10.1.1:8196" : wifiCam).Split(':');
            WiFiCam = new IPEndPoint(IPAddress.Parse(address[0]), int.Parse(address[1]));

            camUiCtl = new CamUiCtl();
            listCams = new ListCams(this);
            openCams = new OpenCams();
        }

        private static string ReadFolder(string iniFile, string key, string fallback)
        {
            string value = oLang.oReadStringFromIni("AdsetForm", key, iniFile);
            if (value == "99999") value = fallback;
            return Path.DirectorySeparatorChar == '\\' || value == "" ? value : Path.GetFullPath(oLang.ToLocalPath(value));
        }

        #region product (MainForm.InitAsemblyInformation)

        public string AppProductName;
        public string AppMainTilte;
        public string VerMajor;
        public string VerMinor;
        public string VerSub1 = "";
        public string VerSub2 = "";
        public string VerExt = "";
        public string CompanyName;
        public string CompanyNameFull;
        public string CompanyLogoPath;
        public string AppIconPath;
        public string AppLogoPath;
        public string WebSite;
        public string AppCopyRight;
        public string LimitedPasswordSW;

        #endregion

        #region settings

        public string PictureSavePath;
        public string VideoSavePath;
        public string PDFSavePath;
        public string OCRSavePath;
        public bool IsRecordAudio;
        public bool IsWiFi;
        /// <summary>The WiFi camera's address: its LED (UDP) and parameter (HTTP) service.</summary>
        public IPEndPoint WiFiCam;
        public bool IsSaveVideoParam;
        public bool IsSameVIDPID;

        /// <summary>Language file in use (setting\Lang\0x&lt;LCID&gt;.ini), as oLang.oInitUILang returned it.</summary>
        public string LangFileName;
        public Font CurFont = SystemFonts.DefaultFont;

        #endregion

        #region program state

        /// <summary>The page shown (tab index).</summary>
        public AppMode AppMode = AppMode.Preview;
        public VideoToolType VideoToolType = VideoToolType.VideoParam;
        /// <summary>Window that gets the camera library's messages (MainForm).</summary>
        public IntPtr UserMsgWnd;
        public bool IsFirstRunSoftware = true;
        public bool IsDocToVideo;
        public bool IsWindowNoShowOpenFail;
        public bool IsTrySelsetDev;
        public bool IsResLock;
        public bool IsVideoPrint;
        public bool IsVideoPdf;
        public bool IsVideoSendEmail;
        public bool EncroachmentChoice;
        public string SnapEncroachmentRatio;
        /// <summary>Preview resolutions whose snapshots are merged with a cut (see MainForm.WindowEvents.cs).</summary>
        public string[] NewAddTransformCount = new string[0];
        public string PreviewRes;
        public string BeforeSnapFilePath;
        public int Before_spEx3_Panel1MinSize;
        public int Before_spEx3_SplitterDistance;
        public int CurrentLEDValue;
        public int videoDegree;

        #endregion

        #region cameras

        /// <summary>The camera combo box of the preview page.</summary>
        public CamUiCtl camUiCtl;
        /// <summary>Supported cameras found by the last listCams.Refresh().</summary>
        public ListCams listCams;
        /// <summary>The panel showing the opened cameras, one screen each.</summary>
        public OpenCams openCams;
        /// <summary>Number of cameras from the last refresh.</summary>
        public int vCount;
        /// <summary>How many cameras are shown (the split mode of openCams).</summary>
        public SplitMode CamMode = SplitMode.OneScreen;
        public CamUi SelectedCam;
        public CamUi LastRemovedCam;
        public string RemovedCamDevicePath;
        public string DefaultCam1Path;
        public string DefaultCam1Key;
        public string DefaultCam2Key;
        /// <summary>Preview resolution kept for the Wi-Fi camera.</summary>
        public string WiFiPreRs;

        #endregion

        #region per screen (4 canvases)

        /// <summary>File shown in each document window; null = never filled, "" = empty.</summary>
        public string[] CurFilePath = new string[4];
        public bool[] bShowCrossRule = new bool[4];
        public bool[] Doc_bShowCrossRule = new bool[4];
        public int[] DocZoomValue = new int[4];
        public int[] rotateDegree = new int[4];
        public int[] VideoRotateDegree = new int[4];
        public int[] drawsetTeLineType = new int[4];
        public int[] drawsetTeLineWidthVaule = new int[4];
        public int[] drawsetTeLineParentVaule = new int[4];
        public int[] MeasuresetTeLineType = new int[4];
        public int[] MeasuresetTeLineWidthVaule = new int[4];
        public int[] MeasuresetTeLineParentVaule = new int[4];
        public string VideoSaveMeasuringData;
        public string DocSaveMeasuringData;
        public string DocSaveMeasuringDataPic;

        #endregion

        #region tool panels (set by MainForm)

        public oTool.VideoTool VideoTool;
        public oTool.VideoParam VideoParam;
        public oTool.DocVideoTool DocVideoTool;
        public oTool.InsertFontPic InsertFontPic;
        public oTool.drawsetting drawsetting;
        public oTool.SplitVideoScreen BtSplitVideo;
        public oTool.DrawTool drawTool;
        public oTool.TheLowerToolbar.LowerToolbar TheLowerToolbar;

        #endregion
    }

    /// <summary>
    /// The controls that show the camera list (FrameClass.camUiCtl).
    /// </summary>
    public class CamUiCtl
    {
        /// <summary>The camera combo box; ListCams binds it to its list.</summary>
        public ComboBox cbUvcEnum;
    }
}
