/*
 * Wraps a video capture device from the base class oUvc together with a hidden AxKoDraw control
 * that does the image processing and measurement overlay for it, plus the settings and identity of
 * that device. SetKoWnd builds and configures the control on the device's parent window the first
 * time it runs. On later calls it only syncs the processing id shared by the control and the
 * device through oDshowEx. The VideoStatus setter calls SetKoWnd before it hands the new status to
 * the base class. IsDriverSupported picks a key list by product name and matches the device
 * against it, filling SpecifiedName and VIDPID on a match.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing;
using System.IO;
using AxKoDrawLib;
using Microsoft.Win32;

namespace Veltetec
{
    /// <summary>
    /// Only param is given a value at construction; the other fields stay null, false or zero until
    /// set from outside, by SetKoWnd or by IsDriverSupported.
    /// </summary>
    public class CamUi : oUvc
    {
        private bool selected;
        private bool removed;
        private Setting.Params param;
        private string specifiedName;
        private string sn;
        private string vidPid;
        private AxKoDraw koWnd;

        private AxKoDraw doc1;
        private AxKoDraw doc2;
        private AxKoDraw doc3;
        private AxKoDraw doc4;
        private Control parentWindow;
        private int settingIndex;
        private Font m_localFont;

        /// <summary>
        /// Opens the device by index; both constructors create a fresh Setting.Params so Param is
        /// not null right after construction.
        /// </summary>
        public CamUi(int index)
            : base(index)
        {
            this.param = new Setting.Params();
        }
        /// <summary>
        /// Opens the device from an existing device pointer instead of an index.
        /// </summary>
        public CamUi(System.IntPtr devPtr)
            : base(devPtr)
        {
            this.param = new Setting.Params();
        }

        /// <summary>
        /// True only when the base key check passes for both keys and the list entry's Name equals
        /// SpecifiedName, compared case-sensitively.
        /// </summary>
        public bool IsDevice(KeyList keyList)
        {
            if (IsDevice(keyList.Key1, keyList.Key2) && keyList.Name.Equals(this.SpecifiedName))
            {
                return true;
            }
            else
                return false;

        }

        /// <summary>
        /// Turns a Color into a Win32-style 0x00BBGGRR value and drops alpha. ToArgb gives
        /// 0xAARRGGBB, so the variable named red holds the lowest byte, which is blue, and moves it
        /// to bits 16-23. Example: Color.Blue is 0xFF0000FF, which gives 0x00FF0000.
        /// </summary>
        uint GetCustomColor(Color color)
        {
            int colorValue = color.ToArgb();
            int red = colorValue & 0xff;
            int green = (colorValue >> 8) & 0xff;
            int blue = (colorValue >> 16) & 0xff;
            return Convert.ToUInt32((red << 16) | (green << 8) | (blue << 0));
        }

        /// <summary>
        /// Does nothing when the parent handle maps to no managed Control.
        /// </summary>
        public void SetKoWnd()
        {
            Control form = Control.FromHandle(base.HwndParent);//int型handle转c#支持的类型 
            if (form != null)
            {
                // The first call builds and configures the control; the else branch further down
                // only refreshes the processing id.
                if (KoWnd == null)
                {
                    AxKoDraw item = new AxKoDraw();
                    form.Controls.Add(item);
                    // The control is added with zero size and is hidden at the end of setup, so it
                    // works off-screen.
                    item.Size = new Size(0, 0);
                    item.KoSetScaleType(1);

                    item.KoInit();
                    // Other system messages for the device are routed to the control's view
                    // window.
                    this.HwndOtherSystemMsg = (IntPtr)item.KoGetViewHWnd();

                    AssemblyTitleAttribute assemblyTitle =
                        (AssemblyTitleAttribute)Attribute.GetCustomAttribute(
                            Assembly.GetExecutingAssembly(), typeof(AssemblyTitleAttribute));
                    string applicationTitle = assemblyTitle.Title;
                    // Both this language file name and the measurement style further down are read
                    // from the ini named after the assembly title.
                    string language = oLang.oReadStringFromIni(applicationTitle, "Language", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + applicationTitle + ".ini");

                    int width = 0, height = 0;
                    // The first number of PreviewRes lands in height and goes to KoSetCanvasSize
                    // as its first argument. Example: "1280×720" gives KoSetCanvasSize(1280, 720).
                    ReadResToInt(PreviewRes, ref height, ref width);
                    item.KoSetCanvasSize(height, width);

                    if (Application.ProductName == "JCAM")
                    {
                        item.KoSetParam(72, 0, 1);
                    }
                    else
                    {
                        item.KoSetParam(72, 0, 0);
                    }
                    item.KoNewDocument("", 100);
                    item.KoSetWorkingMode(1);

                    // Because the VideoStatus setter calls this method before the base status
                    // changes, this reads the old status. A new id is taken unless the device was
                    // already previewing.
                    if (this.VideoStatus != VideoStatus.Previewing)
                    {
                        AppSetZentatoId.Variables.ZentatoId++;
                    }

                    // The same id goes to both the control and the device so oDshowEx can pair
                    // them.
                    item.KoSetId(AppSetZentatoId.Variables.ZentatoId);
                    oDshowEx.SetImageProcId(this.DevPtr, AppSetZentatoId.Variables.ZentatoId);
                    this.KoWnd = item;
                    KoWnd.KoSetLanguageFile(Path.Combine(Application.StartupPath, "setting\\Lang\\" + language));

                    // The font size depends on the product. The font is copied into a LOGFONT in
                    // unmanaged memory, and that address is passed as the value of several
                    // parameters below.
                    LOGFONT font = new LOGFONT();

                    if (Application.ProductName == "GlassQM")
                    {
                        m_localFont = new Font(SystemFonts.DefaultFont.Name, 72);
                    }
                    else
                    {
                        m_localFont = new Font(SystemFonts.DefaultFont.Name, 26);
                    }
                    m_localFont.ToLogFont(font);
                    IntPtr pfont = Marshal.AllocHGlobal(Marshal.SizeOf(font));
                    Marshal.StructureToPtr(font, pfont, false);

                    this.KoWnd.KoSetFunctionMode(6);
                    this.KoWnd.KoSetParam(1, 0, (int)this.GetCustomColor(Color.Blue));
                    this.KoWnd.KoSetParam(0, 0, (int)this.GetCustomColor(Color.Blue));
                    this.KoWnd.KoSetParam(0x34, 0, (int)this.GetCustomColor(Color.Blue));
                    this.KoWnd.KoSetParam(48, 0, (int)this.GetCustomColor(Color.Blue));
                    this.KoWnd.KoUpdateAllCalc();

                    this.KoWnd.KoSetParam(3, 0, 8);
                    this.KoWnd.KoSetParam(0x19, 3, 8);
                    this.KoWnd.KoSetParam(0x18, 3, 8);
                    this.KoWnd.KoSetParam(0x1b, 3, 8);
                    this.KoWnd.KoSetParam(0x1a, 3, 8);
                    this.KoWnd.KoSetParam(0x1c, 3, 8);
                    this.KoWnd.KoSetParam(0x31, 0, 8);
                    this.KoWnd.KoSetParam(4, 0, 0);
                    this.KoWnd.KoSetParam(0x2b, 0, (int)pfont);
                    this.KoWnd.KoSetParam(6, 0, (int)pfont);
                    this.KoWnd.KoSetParam(0x36, 0, (int)pfont);
                    this.KoWnd.KoSetParam(0x42, 0, (int)pfont);
                    this.KoWnd.KoSetParam(0x36, 0x36, (int)this.GetCustomColor(Color.Black));

                    Marshal.FreeHGlobal(pfont);

                    this.KoWnd.KoSetParam(0x33, 0x33, 0xff);
                    this.KoWnd.KoEnableMouseKey(15);
                    this.KoWnd.KoSetRotateCameraOnly(1);
                    //CaclStyle_value
                    string CaclStyle_value = oLang.oReadStringFromIni("m_meaureSettingform", "CaclStyle_value", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + applicationTitle + ".ini");
                    // Measurement style: an empty ini value or one that fails to parse falls back
                    // to 15. Example: "7" sets 7, and "abc" throws inside int.Parse, is caught and
                    // gives 15.
                    if (CaclStyle_value == "")
                    {
                        KoWnd.KoSetParam(0x54, 0, 15);
                    }
                    else
                    {
                        try
                        {
                            int ResultStyle = int.Parse(CaclStyle_value);
                            KoWnd.KoSetParam(0x54, 0, ResultStyle);
                        }
                        catch (Exception)
                        {
                            KoWnd.KoSetParam(0x54, 0, 15);
                        }
                    }


                    this.KoWnd.KoSetParam(0x39, 0, 0);
                    this.KoWnd.KoSetParam(0x38, 0, 50);
                    this.KoWnd.KoSetParam(0x4c, 0, 1);
                    this.KoWnd.KoShowMenuIcon(0);

                    if (Application.ProductName == "JinSong")
                    {
                        this.KoWnd.KoSetParam(0x40, 0, 0);
                    }

                    // The control stays hidden after setup; its view window handle is what the
                    // device uses.
                    this.KoWnd.Visible = false;
                }
                else
                {
                    // While pausing, the id already stored on the device is copied back into the
                    // shared counter and reapplied, so no new id is taken.
                    if (AppSetZentatoId.Variables.IsPausing)
                    {
                        AppSetZentatoId.Variables.ZentatoId = oDshowEx.GetImageProcId(DevPtr);
                        KoWnd.KoSetId(AppSetZentatoId.Variables.ZentatoId);
                        oDshowEx.SetImageProcId(this.DevPtr, AppSetZentatoId.Variables.ZentatoId);
                        return;
                    }
                    else
                    {
                        // A new id is taken only when the old status is not previewing and no
                        // rotation is under way; otherwise the current id is reapplied.
                        if (this.VideoStatus != VideoStatus.Previewing && !AppSetZentatoId.Variables.IsTeRotateing)
                        {
                            AppSetZentatoId.Variables.ZentatoId++;
                        }
                        KoWnd.KoSetId(AppSetZentatoId.Variables.ZentatoId);
                        oDshowEx.SetImageProcId(this.DevPtr, AppSetZentatoId.Variables.ZentatoId);
                    }
                }
                return;
            }
        }

        /// <summary>
        /// Every status change first runs SetKoWnd, so the control and the id are in place before
        /// the base class sees the new status.
        /// </summary>
        public override VideoStatus VideoStatus
        {
            get
            {
                return base.VideoStatus;
            }
            set
            {
                SetKoWnd();
                base.VideoStatus = value;
            }
        }

        /// <summary>
        /// A getter with side effects: on a match it also sets SpecifiedName and VIDPID.
        /// </summary>
        public bool IsDriverSupported
        {
            get
            {
                KeyList[] klInfo = new KeyList[500];
                if (Application.ProductName == "JCAM")
                {
                    klInfo = KeyList.JCAMcamKeyList;
                }
                else if (Application.ProductName == "KoPa Cam" || Application.ProductName == "Valmelin FILM READER")
                {
                    klInfo = KeyList.KoPaCamcamKeyList;
                }
                else if (Application.ProductName == "GR Cam")
                {
                    klInfo = KeyList.RGcamKeyList;
                }
                else if (Application.ProductName == "3R Valmelin  Microscope 03U" || Application.ProductName == "3R Valmelin SSDT Microscope")
                {
                    klInfo = KeyList.RRR_U_KeyList;
                }
                else if (Application.ProductName == "3R Valmelin  Microscope 03W")
                {
                    klInfo = KeyList.RRR_W_KeyList;
                }
                else if (Application.ProductName == "JinSong")
                {
                    klInfo = KeyList.JinSongKeyList;
                }
                else if (Application.ProductName == "GXCAM")
                {
                    klInfo = KeyList.GXCAMKeyList;
                }
                else if (Application.ProductName == "ValmelinWiFiMicroscope")
                {
                    klInfo = KeyList.ValmelinWiFiMicroscopeKeyList;
                }
                else if (Application.ProductName == "DIGIPHOT CAM")
                {
                    klInfo = KeyList.DIGIPHOTCAMKeyList;
                }
                else if (Application.ProductName == "MelbeTor-O")
                {
                    klInfo = KeyList.MELBETORKeyList;
                }
                else if (Application.ProductName == "Proscope Capture")
                {
                    klInfo = KeyList.ProscopeCaptureKeyList;
                }
                else if (Application.ProductName == "Pixit Pro")
                {
                    klInfo = KeyList.PixitProKeyList;
                }
                else if (Application.ProductName == "ISM-DM40" || Application.ProductName == "ISM-ZS60")
                {
                    klInfo = KeyList.INSIZEISMDM40CamKeyList;
                }
                else if (Application.ProductName == "Micro Capture" || Application.ProductName == "Micro Scanner"
                    || Application.ProductName == "Micro Scope" || Application.ProductName == "Micro Zoom"
                    || Application.ProductName == "LIOO光学显微镜相机" || Application.ProductName == "西格图像采集系统"
                    || Application.ProductName == "Oasis Scientific" || Application.ProductName == "ValmelinScope"
                    || Application.ProductName == "D-eyes" || Application.ProductName == "GlassQM" || Application.ProductName == "LIOO光学"
                    || Application.ProductName == "DECUT-WIFI"
                    || Application.ProductName == "PTI Micro Capture" || Application.ProductName == "鑫丽维康"
                    || Application.ProductName == "山东友谊体育" || Application.ProductName == "SKYE View"
                    || Application.ProductName == "Micro Capture SQ" || Application.ProductName == "petmed"
                    || Application.ProductName == "FenYe Micro Capture" || Application.ProductName == "SPI Microscope"
                    || Application.ProductName == "Valmelin Microscope"
                    )
                {
                    klInfo = KeyList.MicroCamKeyList;
                }
                else if (Application.ProductName == "KoPa Capture" && Application.ProductVersion == "9.9.9.9")
                {
                    klInfo = KeyList.KoPaCaptureVersionKeyList;
                }
                else
                {
                    klInfo = KeyList.camKeyList;
                }


                // The first entry whose two keys match the device wins. Its Name becomes
                // SpecifiedName, or DeviceName when that Name is null or empty, and VIDPID is set
                // to Key1 + Key2.
                foreach (KeyList keyList in klInfo)
                {
                    if (this.IsDevice(keyList.Key1, keyList.Key2))
                    {
                        if (!string.IsNullOrEmpty(keyList.Name))
                        {
                            this.SpecifiedName = keyList.Name;
                            this.VIDPID = keyList.Key1 + keyList.Key2;
                        }
                        else
                            this.SpecifiedName = this.DeviceName;
                        this.VIDPID = keyList.Key1 + keyList.Key2;
                        return true;
                    }
                }

                // With no match, SpecifiedName and VIDPID keep their earlier values.
                return false;
            }
        }
        /// <summary>
        /// These accessors store and return values as they are, with no checks, so null is
        /// accepted.
        /// </summary>
        public bool Selected
        {
            get{ return selected; }
            set{ selected = value;}
        }
        public bool Removed
        {
            get{ return removed; }
            set { removed = value;}
        }
        public Setting.Params Param
        {
            get{ return param; }
            set { param = value;}
        }
        public string SpecifiedName
        {
            get{return specifiedName; }
            set { specifiedName = value;}
        }
        public string SN
        {
            get{ return sn; }
            set { sn = value;}
        }
        public string VIDPID
        {
            get{ return vidPid; }
            set { vidPid = value;}
        }
        /// <summary>
        /// Set by SetKoWnd on first creation; while it is null, the next SetKoWnd call builds a new
        /// control.
        /// </summary>
        public AxKoDraw KoWnd
        {
            get{ return koWnd; }
            set { koWnd = value;}
        }

        public AxKoDraw pnDoc1
        {
            get { return doc1; }
            set { doc1 = value; }
        }
        public AxKoDraw pnDoc2
        {
            get { return doc2; }
            set { doc2 = value; }
        }
        public AxKoDraw pnDoc3
        {
            get { return doc3; }
            set { doc3 = value; }
        }
        public AxKoDraw pnDoc4
        {
            get { return doc4; }
            set { doc4 = value; }
        }
        public System.Windows.Forms.Control ParentWindow
        {
            get { return parentWindow; }
            set { parentWindow = value; }
        }
        public int SettingIndex
        {
            get { return settingIndex; }
            set { settingIndex = value; }
        }

        /// <summary>
        /// Splits on the multiplication sign '×', not the letter x. Example: "640×480" gives w =
        /// 640 and h = 480. A string with no separator throws IndexOutOfRangeException, and a
        /// non-numeric part throws FormatException.
        /// </summary>
        public void ReadResToInt(string res, ref int w, ref int h)
        {
            string[] wxh = res.Split(new char[] { '×' });
            w = int.Parse(wxh[0]);
            h = int.Parse(wxh[1]);
        }



    }

}
