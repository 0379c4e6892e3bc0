/*
 * Switches the user interface to one fixed language file and routes device hot-plug window
 * messages for the camera views. The language handler stores the file name in the per-product
 * settings INI, loads it through oLang, and then copies text and the new font onto many child
 * controls by hand. Device messages come into OnDeviceHotPlug, which asks oDshowEx to classify
 * each change and fill in the device path. It then hands off to OnDevicePlugIn or OnDevicePlugOut
 * for path-based arrivals and removals, or to OnOpenDevicePlugOut for message 0x408. All of these
 * read and update the shared this.frame state: listCams, openCams, SelectedCam, LastRemovedCam and
 * RemovedCamDevicePath. The file also holds memory-trimming helpers and the preview-page setup,
 * which changes toolbar visibility and the snapshot clip mode when frame.IsDocToVideo is set.
 */
namespace Veltetec
{
    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using Veltetec.oComponent;

    public partial class MainForm : KoPaLayoutForm, IMessageFilter
    {
        /// <summary>
        /// The order of steps matters here. CurFont is set first because oInitUILang receives it
        /// and every later Font assignment reuses it. LangFileName is then saved to the INI and
        /// replaced by whatever oInitUILang returns.
        /// </summary>
        private void tsmnCzech_Click(object sender, EventArgs e)
        {
            // The new font keeps the form's current size and style and only changes the face to
            // Arial.
            this.frame.CurFont = new Font("Arial", this.Font.Size, this.Font.Style);
            this.frame.LangFileName = "0x0405.ini";
            // The file name goes under the section named by AppProductName, key "Language", in the
            // INI named after AppProductName inside the settings folder.
            oLang.WritePrivateProfileString(this.frame.AppProductName, "Language", this.frame.LangFileName, AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + this.frame.AppProductName + ".ini");
            // The return value replaces LangFileName, so later code sees the name oInitUILang
            // settled on rather than the literal set two lines above. The language folder is
            // resolved from Application.StartupPath.
            this.frame.LangFileName = oLang.oInitUILang(Path.Combine(Application.StartupPath, @"setting\Lang\"), this.frame.LangFileName, this, this.frame.CurFont);
            // oInitUILang only receives the form, so every drawing window in wnds.KoWindows must
            // be pointed at the same language file here.
            foreach (AxKoDrawLib.AxKoDraw draw in this.wnds.KoWindows)
            {
                draw.KoSetLanguageFile(Path.Combine(Application.StartupPath, @"setting\Lang\0x0405.ini"));
            }
            // The selected camera's own drawing window is updated as well. The two null checks
            // cover the cases where no camera is selected or the selected camera has no window.
            if (this.frame.SelectedCam != null)
            {
                if (this.frame.SelectedCam.KoWnd != null)
                {
                    this.frame.SelectedCam.KoWnd.KoSetLanguageFile(Path.Combine(Application.StartupPath, @"setting\Lang\0x0405.ini"));
                }
            }
            // Each language change starts OcrStart on a new thread. IsBackground stops that thread
            // from keeping the process alive at exit, and the earlier oThread reference is simply
            // overwritten.
            this.oThread = new Thread(new ThreadStart(this.OcrStart));
            this.oThread.IsBackground = true;
            this.oThread.Start();
            // Texts that oInitUILang does not set are read one by one from the MainForm section,
            // by key.
            this.G3_fw_mode_GBox.Text = oLang.oReadLangFromIni("MainForm", "Text_G3_fw_mode_GBox");
            this.RdShenWu.Text = oLang.oReadLangFromIni("MainForm", "Text_RdShenWu");
            this.RdGongYe.Text = oLang.oReadLangFromIni("MainForm", "Text_RdGongYe");
            this.ck_hdr.Text = oLang.oReadLangFromIni("MainForm", "Text_ck_hdr");
            this.G3_WBfanWeiBox.Text = oLang.oReadLangFromIni("MainForm", "Text_G3_WBfanWeiBox");
            this.rd4000.Text = oLang.oReadLangFromIni("MainForm", "Text_rd4000");
            this.rd7500.Text = oLang.oReadLangFromIni("MainForm", "Text_rd7500");
            this.rdlowlight.Text = oLang.oReadLangFromIni("MainForm", "Text_rdlowlight");
            this.TopMsgText.Text = oLang.oReadLangFromIni("MainForm", "Text_TopMsgText");
            this.G3_Hdr_sanpshot_Msg.Text = oLang.oReadLangFromIni("MainForm", "Text_G3_Hdr_sanpshot_Msg");
            this.videoAdj.Ck_ImageAdd_4K_3840.Text = oLang.oReadLangFromIni("MainForm", "Text_Ck_ImageAdd_4K_3840");
            this.ReadIniFile();
            // The handler is detached while SelectedIndex is forced to 0 and the items are
            // renamed, so those changes do not fire cbFileTypeFilter_SelectedIndexChanged. It is
            // attached again once the renaming is done.
            this.cbFileTypeFilter.SelectedIndexChanged -= new EventHandler(this.cbFileTypeFilter_SelectedIndexChanged);
            this.cbFileTypeFilter.Font = this.frame.CurFont;
            this.cbFileTypeFilter.SelectedIndex = 0;
            // Each guard renames an item only if it exists. For example, with three items only the
            // All, Pic and Pdf entries are renamed, and the Video and Ocr keys are never read.
            if (this.cbFileTypeFilter.Items.Count > 0)
            {
                this.cbFileTypeFilter.Items[0] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterAll");
            }
            if (this.cbFileTypeFilter.Items.Count > 1)
            {
                this.cbFileTypeFilter.Items[1] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterPic");
            }
            if (this.cbFileTypeFilter.Items.Count > 2)
            {
                this.cbFileTypeFilter.Items[2] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterPdf");
            }
            if (this.cbFileTypeFilter.Items.Count > 3)
            {
                this.cbFileTypeFilter.Items[3] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterVideo");
            }
            if (this.cbFileTypeFilter.Items.Count > 4)
            {
                this.cbFileTypeFilter.Items[4] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterOcr");
            }
            this.cbFileTypeFilter.SelectedIndexChanged += new EventHandler(this.cbFileTypeFilter_SelectedIndexChanged);
            this.IPCam_BtSpeedMode.Text = oLang.oReadLangFromIni("MainForm", "Text_IPCam_BtSpeedMode");
            this.IPCam_BtHeightMode.Text = oLang.oReadLangFromIni("MainForm", "Text_IPCam_BtHeightMode");
            this.ckHeightSnapShot.Text = oLang.oReadLangFromIni("MainForm", "Text_ckHeightSnapShot");
            // A chained assignment evaluates right to left, so all seven controls end up sharing
            // the same CurFont instance.
            this.videoAdj.TzColorCurves.Font = this.drawset.TeLineParent.Font = this.measureset.TeLineParent.Font = this.DocvideoAdj.TzColorCurves.Font = this.Docdrawset.TeLineParent.Font = this.Docmeasureset.TeLineParent.Font = this.lvDoc.Font = this.frame.CurFont;
            // The list view column headers read their text from the ListViewDoc section rather
            // than MainForm.
            this.Header1.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_Name");
            this.Header2.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_Type");
            this.Header3.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_LastEditTime");
            this.Header4.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_Size");
            this.Header5.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_Resolution");
            this.mnAdVancedSetting.Font = this.Font = this.tbResult.Font = this.tabBar.Font = this.frame.CurFont;
            this.tabBar.Text = oLang.oReadLangFromIni("MainForm", "Text_tabbar");
            this.SkinFormLangSetting.Font = this.frame.CurFont;
            this.SkinFormLangSetting.Text = oLang.oReadLangFromIni("MainForm", "Text_SkinFormLangSetting");
            this.drawset.ccColor.Font = this.frame.CurFont;
            // Each colour picker has its own INI section but uses the shared keys Text_ColorTiltle
            // and Text_ColorText, assigned to its Tiltle and Text properties.
            this.drawset.ccColor.Tiltle = oLang.oReadLangFromIni("drawset", "Text_ColorTiltle");
            this.drawset.ccColor.Text = oLang.oReadLangFromIni("drawset", "Text_ColorText");
            this.measureset.ccColor.Tiltle = oLang.oReadLangFromIni("measureset", "Text_ColorTiltle");
            this.measureset.ccColor.Text = oLang.oReadLangFromIni("measureset", "Text_ColorText");
            this.insertFontPic.FontColorset.Font = this.frame.CurFont;
            this.insertFontPic.FontColorset.Tiltle = oLang.oReadLangFromIni("insertFontPic", "Text_ColorTiltle");
            this.insertFontPic.FontColorset.Text = oLang.oReadLangFromIni("insertFontPic", "Text_ColorText");
            this.Docdrawset.ccColor.Font = this.frame.CurFont;
            this.Docdrawset.ccColor.Tiltle = oLang.oReadLangFromIni("Docdrawset", "Text_ColorTiltle");
            this.Docdrawset.ccColor.Text = oLang.oReadLangFromIni("Docdrawset", "Text_ColorText");
            this.Docmeasureset.ccColor.Font = this.frame.CurFont;
            this.Docmeasureset.ccColor.Tiltle = oLang.oReadLangFromIni("Docmeasureset", "Text_ColorTiltle");
            this.Docmeasureset.ccColor.Text = oLang.oReadLangFromIni("Docmeasureset", "Text_ColorText");
            this.DocinsertFontPic.FontColorset.Font = this.frame.CurFont;
            this.DocinsertFontPic.FontColorset.Tiltle = oLang.oReadLangFromIni("DocinsertFontPic", "Text_ColorTiltle");
            this.DocinsertFontPic.FontColorset.Text = oLang.oReadLangFromIni("DocinsertFontPic", "Text_ColorText");
            this.crossRulesetting.ccColor.Font = this.frame.CurFont;
            this.crossRulesetting.ccColor.Tiltle = oLang.oReadLangFromIni("crossRulesetting", "Text_ColorTiltle");
            this.crossRulesetting.ccColor.Text = oLang.oReadLangFromIni("crossRulesetting", "Text_ColorText");
            this.DoccrossRulesetting.ccColor.Font = this.frame.CurFont;
            this.DoccrossRulesetting.ccColor.Tiltle = oLang.oReadLangFromIni("DoccrossRulesetting", "Text_ColorTiltle");
            this.DoccrossRulesetting.ccColor.Text = oLang.oReadLangFromIni("DoccrossRulesetting", "Text_ColorText");
            this.videoTool.Font = this.frame.CurFont;
            // The caption label takes the text of the button matching videoTool.SelectedIndex. An
            // index outside 0 to 10, such as -1, leaves the label unchanged. Case 5 sets only the
            // text and keeps whatever font the label already has.
            switch (this.videoTool.SelectedIndex)
            {
                case 0:
                    this.lbVideoToolsText.Font = this.frame.CurFont;
                    this.lbVideoToolsText.Text = this.videoTool.Bt0.Text;
                    break;

                case 1:
                    this.lbVideoToolsText.Font = this.frame.CurFont;
                    this.lbVideoToolsText.Text = this.videoTool.Bt1.Text;
                    break;

                case 2:
                    this.lbVideoToolsText.Font = this.frame.CurFont;
                    this.lbVideoToolsText.Text = this.videoTool.Bt2.Text;
                    break;

                case 3:
                    this.lbVideoToolsText.Font = this.frame.CurFont;
                    this.lbVideoToolsText.Text = this.videoTool.Bt3.Text;
                    break;

                case 4:
                    this.lbVideoToolsText.Font = this.frame.CurFont;
                    this.lbVideoToolsText.Text = this.videoTool.Bt4.Text;
                    break;

                case 5:
                    this.lbVideoToolsText.Text = this.videoTool.Bt5.Text;
                    break;

                case 6:
                    this.lbVideoToolsText.Font = this.frame.CurFont;
                    this.lbVideoToolsText.Text = this.videoTool.Bt6.Text;
                    break;

                case 7:
                    this.lbVideoToolsText.Font = this.frame.CurFont;
                    this.lbVideoToolsText.Text = this.videoTool.Bt7.Text;
                    break;

                case 8:
                    this.lbVideoToolsText.Font = this.frame.CurFont;
                    this.lbVideoToolsText.Text = this.videoTool.Bt8.Text;
                    break;

                case 9:
                    this.lbVideoToolsText.Font = this.frame.CurFont;
                    this.lbVideoToolsText.Text = this.videoTool.Bt9.Text;
                    break;

                case 10:
                    this.lbVideoToolsText.Font = this.frame.CurFont;
                    this.lbVideoToolsText.Text = this.videoTool.Bt10.Text;
                    break;
            }
            this.docVideoTool.Font = this.frame.CurFont;
            // The same lbVideoToolsText label is then overwritten from docVideoTool, so the doc
            // toolbar wins when both have a selection. For example, videoTool at index 2 and
            // docVideoTool at index 4 leave the label showing docVideoTool.Bt4.Text.
            switch (this.docVideoTool.SelectedIndex)
            {
                case 0:
                    this.lbVideoToolsText.Font = this.frame.CurFont;
                    this.lbVideoToolsText.Text = this.docVideoTool.Bt0.Text;
                    break;

                case 1:
                    this.lbVideoToolsText.Font = this.frame.CurFont;
                    this.lbVideoToolsText.Text = this.docVideoTool.Bt1.Text;
                    break;

                case 2:
                    this.lbVideoToolsText.Font = this.frame.CurFont;
                    this.lbVideoToolsText.Text = this.docVideoTool.Bt2.Text;
                    break;

                case 3:
                    this.lbVideoToolsText.Font = this.frame.CurFont;
                    this.lbVideoToolsText.Text = this.docVideoTool.Bt3.Text;
                    break;

                case 4:
                    this.lbVideoToolsText.Font = this.frame.CurFont;
                    this.lbVideoToolsText.Text = this.docVideoTool.Bt4.Text;
                    break;

                case 5:
                    this.lbVideoToolsText.Font = this.frame.CurFont;
                    this.lbVideoToolsText.Text = this.docVideoTool.Bt5.Text;
                    break;

                case 6:
                    this.lbVideoToolsText.Font = this.frame.CurFont;
                    this.lbVideoToolsText.Text = this.docVideoTool.Bt6.Text;
                    break;

                case 7:
                    this.lbVideoToolsText.Font = this.frame.CurFont;
                    this.lbVideoToolsText.Text = this.docVideoTool.Bt7.Text;
                    break;

                case 8:
                    this.lbVideoToolsText.Font = this.frame.CurFont;
                    this.lbVideoToolsText.Text = this.docVideoTool.Bt8.Text;
                    break;

                case 9:
                    this.lbVideoToolsText.Font = this.frame.CurFont;
                    this.lbVideoToolsText.Text = this.docVideoTool.Bt9.Text;
                    break;

                case 10:
                    this.lbVideoToolsText.Font = this.frame.CurFont;
                    this.lbVideoToolsText.Text = this.docVideoTool.Bt10.Text;
                    break;
            }
            // These IP-camera captions are copied from the videoParam controls instead of being
            // read from the INI, so they take whatever text those controls hold at this point.
            this.IPCam_ckExp.Text = this.videoParam.CkExposure.Text;
            this.IPCam_ckAwb.Text = this.videoParam.CkWb.Text;
            this.IPCam_lbBrightness.Text = this.videoParam.Label4.Text;
            this.IPCam_lbContrast.Text = this.videoParam.Label6.Text;
            this.IPCam_lbSaturation.Text = this.videoParam.Label7.Text;
            this.IPCam_btDefaultPam.Text = this.videoParam.btDefaultVideoParma.Text;
        }

        /// <summary>
        /// Walks the control tree depth first and clears Selected on each TipButton it finds. The
        /// exact type comparison means subclasses of TipButton are skipped. The walk recurses into
        /// any control that has children, including TipButtons themselves.
        /// </summary>
        public static void FindControl(Control fControl)
        {
            foreach (Control control in fControl.Controls)
            {
                if (control.GetType() == typeof(TipButton))
                {
                    TipButton button = control as TipButton;
                    button.Selected = false;
                }
                if (control.Controls.Count > 0)
                {
                    FindControl(control);
                }
            }
        }

        /// <summary>
        /// Forces a full garbage collection and waits for finalizers to run. On NT-family Windows
        /// it then calls SetProcessWorkingSetSize with -1 and -1, which asks the OS to trim the
        /// process working set as far as it can.
        /// </summary>
        public static void ClearMemory()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                SetProcessWorkingSetSize(Process.GetCurrentProcess().Handle, -1, -1);
            }
        }

        /// <summary>
        /// This signature fits a System.Timers.Timer Elapsed handler, so it runs on the timer's
        /// thread-pool thread and simply calls the static overload.
        /// </summary>
        public void ClearMemory(object source, System.Timers.ElapsedEventArgs e)
        {
            MainForm.ClearMemory();
        }

        /// <summary>
        /// Returns whatever listCams.Refresh returns. OnOpenDevicePlugOut calls this and discards
        /// the result.
        /// </summary>
        private int EnumVideoDevice(FrameClass frame)
        {
            return frame.listCams.Refresh();
        }

        /// <summary>
        /// Message 0x219 is classified by oDshowEx.OnFilterDeviceChange, which also writes the
        /// device path into a buffer with capacity 260. Message 0x408 goes to OnOpenDevicePlugOut.
        /// Any other message is ignored.
        /// </summary>
        public void OnDeviceHotPlug(Message m)
        {
            if (m.Msg == 0x219)
            {
                StringBuilder devicePath = new StringBuilder(260);
                HotPlugMsg msg = (HotPlugMsg)oDshowEx.OnFilterDeviceChange(m.WParam, m.LParam, devicePath);
                if ((msg == HotPlugMsg.CaptureVideoDeviceArrival) || (msg == HotPlugMsg.CaptureAudioDeviceArrival))
                {
                    // Arrivals are dropped while spEx3.Panel1MinSize is below 20. A value of 0
                    // drops every arrival, while 20 lets them through. The path is lowercased
                    // before the key matching in OnDevicePlugIn.
                    if (this.spEx3.Panel1MinSize < 20)
                    {
                        return;
                    }
                    this.OnDevicePlugIn(m, msg, devicePath.ToString().ToLower());
                }
                else if ((msg == HotPlugMsg.CaptureVideoDeviceRemove) || (msg == HotPlugMsg.CaptureAudioDeviceRemove))
                {
                    this.OnDevicePlugOut(m, msg, devicePath.ToString().ToLower());
                    // After a removal, video parameters are saved only if no camera is left
                    // selected. If a camera is still selected, nothing is saved here.
                    if (this.frame.SelectedCam == null)
                    {
                        this.HotOutSaveVideoParameters();
                    }
                }
            }
            else if (m.Msg == 0x408)
            {
                // For this message the device is identified by WParam rather than by a path
                // string.
                this.OnOpenDevicePlugOut(m);
            }
        }

        private void OnDevicePlugIn(Message m, HotPlugMsg msg, string sysPath)
        {
            // Only video arrivals with a non-empty path are acted on, so audio arrivals do
            // nothing. The method also returns early when the selected camera matches
            // IsDevice("wireless", "cam") or when pb_SSKDK0 is visible.
            if (!string.IsNullOrEmpty(sysPath) && (msg == HotPlugMsg.CaptureVideoDeviceArrival))
            {
                if ((this.frame.SelectedCam != null) && this.frame.SelectedCam.IsDevice("wireless", "cam"))
                {
                    return;
                }
                else if (this.pb_SSKDK0.Visible)
                {
                    return;
                }
                KeyList[] camKeyList;
                if (Application.ProductName == "JCAM")
                {
                    camKeyList = KeyList.JCAMcamKeyList;
                }
                else if ((Application.ProductName == "KoPa Cam") || (Application.ProductName == "Anyty FILM READER"))
                {
                    camKeyList = KeyList.KoPaCamcamKeyList;
                }
                else if (Application.ProductName == "GR Cam")
                {
                    camKeyList = KeyList.RGcamKeyList;
                }
                else if ((Application.ProductName == "3R Anyty  Microscope 03U") || (Application.ProductName == "3R Anyty SSDT Microscope"))
                {
                    camKeyList = KeyList.RRR_U_KeyList;
                }
                else if (Application.ProductName == "3R Anyty  Microscope 03W")
                {
                    camKeyList = KeyList.RRR_W_KeyList;
                }
                else if (Application.ProductName == "JinSong")
                {
                    camKeyList = KeyList.JinSongKeyList;
                }
                else if (Application.ProductName == "GXCAM")
                {
                    camKeyList = KeyList.GXCAMKeyList;
                }
                else if (Application.ProductName == "AnytyWiFiMicroscope")
                {
                    camKeyList = KeyList.AnytyWiFiMicroscopeKeyList;
                }
                else if (Application.ProductName == "DIGIPHOT CAM")
                {
                    camKeyList = KeyList.DIGIPHOTCAMKeyList;
                }
                else if (Application.ProductName == "MelbeTor-O")
                {
                    camKeyList = KeyList.MELBETORKeyList;
                }
                else if (Application.ProductName == "Proscope Capture")
                {
                    camKeyList = KeyList.ProscopeCaptureKeyList;
                }
                else if (Application.ProductName == "Pixit Pro")
                {
                    camKeyList = KeyList.PixitProKeyList;
                }
                else if ((Application.ProductName == "ISM-DM40") || (Application.ProductName == "ISM-ZS60"))
                {
                    camKeyList = KeyList.INSIZEISMDM40CamKeyList;
                }
                else if (((((((((((((((((((((Application.ProductName == "Micro Capture") || (Application.ProductName == "Micro Scanner")) || (Application.ProductName == "Micro Scope")) || (Application.ProductName == "Micro Zoom")) || (Application.ProductName == "LIOO光学显微镜相机")) || (Application.ProductName == "西格图像采集系统")) || (Application.ProductName == "Oasis Scientific")) || (Application.ProductName == "AnytyScope")) || (Application.ProductName == "D-eyes")) || (Application.ProductName == "GlassQM")) || (Application.ProductName == "LIOO光学")) || (Application.ProductName == "DECUT-WIFI")) || (Application.ProductName == "PTI Micro Capture")) || (Application.ProductName == "鑫丽维康")) || (Application.ProductName == "山东友谊体育")) || (Application.ProductName == "SKYE View")) || (Application.ProductName == "Micro Capture SQ")) || (Application.ProductName == "petmed")) || (Application.ProductName == "FenYe Micro Capture")) || (Application.ProductName == "SPI Microscope")) || (Application.ProductName == "Anyty Microscope"))
                {
                    camKeyList = KeyList.MicroCamKeyList;
                }
                else if ((Application.ProductName == "KoPa Capture") && (Application.ProductVersion == "9.9.9.9"))
                {
                    camKeyList = KeyList.KoPaCaptureVersionKeyList;
                }
                else
                {
                    camKeyList = KeyList.camKeyList;
                }
                // A pair matches when the lowercased path contains both Key1 and Key2 anywhere in
                // it. The loop does not stop at the first match, so each matching pair makes its
                // own InitCam call; two matching pairs mean InitCam runs twice.
                foreach (KeyList list2 in camKeyList)
                {
                    if (sysPath.Contains(list2.Key1) && sysPath.Contains(list2.Key2))
                    {
                        FrameClass frame = this.frame;
                        this.InitCam(frame);
                    }
                }
                // On tab 1 the preview button is enabled and unchecked whether or not any key pair
                // matched.
                if (this.tabBar.SelectedIndex == 1)
                {
                    this.t_Preview.Enabled = true;
                    this.t_Preview.Checked = false;
                }
            }
        }

        private void OnDevicePlugOut(Message m, HotPlugMsg msg, string sysPath)
        {
            // An empty path does nothing at all. Any audio removal clears curAudio without
            // checking which audio device was removed. A video removal is ignored while the
            // selected camera matches IsDevice("wireless", "cam").
            if (!string.IsNullOrEmpty(sysPath))
            {
                if (msg == HotPlugMsg.CaptureAudioDeviceRemove)
                {
                    this.curAudio = null;
                }
                if (msg == HotPlugMsg.CaptureVideoDeviceRemove)
                {
                    if ((this.frame.SelectedCam != null) && this.frame.SelectedCam.IsDevice("wireless", "cam"))
                    {
                        return;
                    }
                    FrameClass frame = this.frame;
                    // The first listed camera whose path matches through IsDeviceEx is handled.
                    // The break afterwards means at most one camera is removed per message.
                    foreach (CamUi ui in frame.listCams)
                    {
                        int num;
                        Form form;
                        if (ui.IsDeviceEx(sysPath))
                        {
                            // For a full-screen camera, the openCams container is moved back into
                            // spEx3.Panel1 using the rectangle saved before full screen. Focus
                            // goes to the video window, and only then are the window modes reset.
                            if (ui.ScreenMode == ScreenMode.FullScreen)
                            {
                                this.frame.openCams.Parent = this.spEx3.Panel1;
                                this.frame.openCams.Location = ui.ParentBeforeFullRect.Location;
                                this.frame.openCams.Size = ui.ParentBeforeFullRect.Size;
                                this.SetFocus(ui.HwndVideo);
                                // In a multi-window split, every open camera leaves full screen.
                                // In single mode only this camera does. Assigning WndMode to
                                // itself runs its setter again with the current value.
                                if (this.frame.CamMode != Veltetec.oComponent.SplitMode.One)
                                {
                                    for (num = 0; num < frame.openCams.Count; num++)
                                    {
                                        frame.openCams[num].ScreenMode = ScreenMode.Normal;
                                        frame.openCams[num].WndMode = frame.openCams[num].WndMode;
                                        frame.openCams[num].FullScreenForm.Visible = false;
                                    }
                                }
                                else
                                {
                                    ui.ScreenMode = ScreenMode.Normal;
                                    ui.WndMode = ui.WndMode;
                                    if (ui.FullScreenForm != null)
                                    {
                                        ui.FullScreenForm.Visible = false;
                                    }
                                    else
                                    {
                                        // If this camera has no FullScreenForm, any open form
                                        // named "FullScreenForm" found in Application.OpenForms is
                                        // closed instead.
                                        form = Application.OpenForms["FullScreenForm"];
                                        if (form != null)
                                        {
                                            form.Close();
                                        }
                                    }
                                }
                                // The full-screen context menu and the handlers for its four items
                                // are detached, so they no longer respond once the view has left
                                // full screen.
                                this.frame.openCams.ContextMenuStrip = null;
                                this.mnRightFullScreenFitWidthScale.Click -= new EventHandler(this.mnRightFullScreenFitWidthScale_Click);
                                this.mnRightFullScreenActual.Click -= new EventHandler(this.mnRightFullScreenActual_Click);
                                this.mnRightFullScreenFitSizeScale.Click -= new EventHandler(this.mnRightFullScreenFitSizeScale_Click);
                                this.mnRightFullScreenQuit.Click -= new EventHandler(this.mnRightFullScreenQuit_Click);
                            }
                            // The removed camera and its DevicePath are recorded on frame before
                            // RemoveDevice is called, so the values are read while ui still holds
                            // them.
                            frame.LastRemovedCam = ui;
                            frame.RemovedCamDevicePath = ui.DevicePath;
                            ui.RemoveDevice();
                            // Out of the open list, so that plugging it in again opens it as the start does.
                            frame.openCams.Remove(ui);
                            // The camera list is re-enumerated before OnRefreshSelectedCamUI runs,
                            // so the UI refresh sees the list without the removed device. The
                            // video settings are cleared afterwards.
                            frame.listCams.Refresh();
                            this.OnRefreshSelectedCamUI(frame);
                            this.VideoSettingsCleared();
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The first open camera for which IsDevice(wParam) is true is recorded as the last removed
        /// camera. Unlike OnDevicePlugOut, this does not call RemoveDevice or remove the camera
        /// from openCams; it only re-enumerates and refreshes the UI. If no camera matches, nothing
        /// changes.
        /// </summary>
        private void OnOpenDevicePlugOut(Message m)
        {
            IntPtr wParam = m.WParam;
            FrameClass frame = this.frame;
            CamUi lastRemovedCam = null;
            foreach (CamUi ui2 in this.frame.openCams)
            {
                if (ui2.IsDevice(wParam))
                {
                    lastRemovedCam = ui2;
                    break;
                }
            }
            if (lastRemovedCam != null)
            {
                this.frame.LastRemovedCam = lastRemovedCam;
                this.frame.RemovedCamDevicePath = lastRemovedCam.DevicePath;
                this.EnumVideoDevice(this.frame);
                this.OnRefreshSelectedCamUI(this.frame);
            }
        }

        /// <summary>
        /// Sets HandleVideoEvent to true on every camera in openCams.
        /// </summary>
        private void OnHandleVideoEvent(FrameClass frame)
        {
            for (int i = 0; i < frame.openCams.Count; i++)
            {
                frame.openCams[i].HandleVideoEvent = true;
            }
        }

        /// <summary>
        /// Closes cf if it is still undisposed, builds the preview UI, and opens cameras unless the
        /// mode is doc-to-video. The first test reads the frame parameter and the second reads
        /// this.frame; they agree when the caller passes this.frame.
        /// </summary>
        private void OnRunPreviewPage(FrameClass frame)
        {
            if (this.cf != null)
            {
                if (!this.cf.IsDisposed)
                    this.cf.Close();
            }
            this.InitPreviewPageUI(frame);
            if (!frame.IsDocToVideo)
            {
                this.InitCam(frame);
            }
            // In doc-to-video mode toolbar 4 is disabled. In non-IP-camera mode on tab 0, the
            // rotation, preview and stop controls, the resolution combos, the parameter buttons
            // and the device combo are hidden, the capture controls are enabled, and preview is
            // checked.
            if (this.frame.IsDocToVideo)
            {
                this.myToolStrip4.Enabled = false;
                if (IsIPCAM_mode == 0 && tabBar.SelectedIndex == 0)
                {
                    view_counterclockwise.Visible = t_leftRota.Visible = false;
                    view_clockwise.Visible = t_rightRota.Visible = false;
                    acquire_Preview.Visible = false;
                    t_StopPreview.Visible = false;
                    acquire_.Visible = false;
                    btInputVideoParam.Visible = false;
                    btoutputVideoParam.Visible = false;
                    acquire_capture.Enabled = true;
                    acquire_timecapture.Enabled = true;
                    videoAdj.CbPreviewRes.Visible = false;
                    videoAdj.pllbcbPreviewRes.Visible = false;
                    videoAdj.CbSnapRes.Visible = false;
                    videoAdj.pllbcbSnapRes.Visible = false;
                    videoAdj.CbSnapFileType.Visible = true;
                    t_Preview.Enabled = t_record.Enabled = t_Snapshot.Enabled = t_timerSnapshot.Enabled = true;
                    t_Preview.Checked = true;
                    plcb_image.Visible = false;
                    cbVideoDevice.Visible = false;
                }
                if (this.frame.SelectedCam != null)
                {
                    // The checkboxes are tested in the order NoClip, SingleClip, MutilClip,
                    // ManualSingleClip, and the first checked one wins. NoClip sets edge checking
                    // to None and the region to Full. SingleClip and MutilClip set Auto and their
                    // own region, writing each property only when its value differs.
                    if( videoAdj.CkNoClip.Checked ==true )
                    {
                        this.frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.None;
                        this.frame.SelectedCam.SnapShotRegion = SnapShotRegion.Full;
                    }
                    else if (videoAdj.CkSingleClip.Checked == true)
                    {
                        if (this.frame.SelectedCam.EdgeCheckStatus != EdgeCheckStatus.Auto)
                            this.frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.Auto;
                        if (this.frame.SelectedCam.SnapShotRegion != SnapShotRegion.SingleClip)
                            this.frame.SelectedCam.SnapShotRegion = SnapShotRegion.SingleClip;
                    }
                    else if (videoAdj.CkMutilClip.Checked == true)
                    {
                        if (this.frame.SelectedCam.EdgeCheckStatus != EdgeCheckStatus.Auto)
                            this.frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.Auto;
                        if (this.frame.SelectedCam.SnapShotRegion != SnapShotRegion.MutilClip)
                            this.frame.SelectedCam.SnapShotRegion = SnapShotRegion.MutilClip;
                    }
                    else if (videoAdj.CkManualSingleClip.Checked == true)
                    {
                        // Manual single clip sends system messages to the video window and uses
                        // the hand cursor. Traced through the steps: from None, the status goes to
                        // Auto and then to Manual. From Auto, it goes straight to Manual. From
                        // Manual, it is set to Auto and then back to Manual. In every case it ends
                        // as Manual.
                        this.frame.SelectedCam.HwndSystemMsg = this.frame.SelectedCam.HwndVideo;
                        this.frame.SelectedCam.CursorFunction = CursorFunction.Hand;

                        if (this.frame.SelectedCam.EdgeCheckStatus != EdgeCheckStatus.Auto)
                            this.frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.Auto;
                        if (this.frame.SelectedCam.EdgeCheckStatus != EdgeCheckStatus.Manual)
                            this.frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.Manual;
                        if (this.frame.SelectedCam.SnapShotRegion != SnapShotRegion.SingleClip)
                            this.frame.SelectedCam.SnapShotRegion = SnapShotRegion.SingleClip;
                    }
                }
                // KoShowCalcTool(0) is called on each drawing window whose index is listed in
                // VisibleWindowIndex.
                foreach (int index in this.wnds.VisibleWindowIndex)
                {
                    this.wnds.KoWindows[index].KoShowCalcTool(0);
                }
            }
            // The lock button and pictureBox2 are placed relative to the preview-resolution combo
            // on every call. The lock button sits 127 px right and 30 down, and the picture 108 px
            // right and 14 down. For example, a combo at (10, 40) puts the lock button at (137,
            // 70) and the picture at (118, 54).
            this.btResLock.Location = new Point(this.videoAdj.CbPreviewRes.Location.X + 0x7f, this.videoAdj.CbPreviewRes.Location.Y + 30);
            this.pictureBox2.Location = new Point(this.videoAdj.CbPreviewRes.Location.X + 0x6c, this.videoAdj.CbPreviewRes.Location.Y + 14);
            this.SetZoomControlDisplay();
        }
    }
}
