/*
 * Sets up and runs the main form's advanced settings dialog (save folders, audio recording, wired
 * or wireless choice), the document video-tool selector and the continuous-snapshot window.
 * InitAdvancedSetting styles and localizes the dialog through oLang, wires its buttons and fills
 * it from frame. The browse and slider handlers then enable or disable Apply by comparing control
 * values against stored fields. OK and Apply call ExecuteAdSetting, which writes changed values to
 * the app ini file and to frame. InitContinueSnap wires the snapshot window's timer and boxes, and
 * fmSnapShot_SelectedIndexChanged starts, pauses or stops runs through the shared AllPic count.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using AxKoDrawLib;
using Veltetec.oTool;
using Veltetec.oTool.TheUpperToolbar;

using System.Drawing.Drawing2D;
using Veltetec.oComponent;
namespace Veltetec
{
    /// <summary>
    /// 應用程序主窗口類。
    /// </summary>
    public partial class MainForm : KoPaLayoutForm, IMessageFilter
    {
        /// <summary>
        /// 初始化進階屬性
        /// </summary>
        public void InitAdvancedSetting()
        {
            // Only the dialog's direct children are visited here; the explicit Font assignments
            // further down cover the named controls wherever they sit.
            foreach (Control c in this.fmCamAdSet.Controls)
            {
                c.Font = this.frame.CurFont;
            }
            AdSetForm fm = this.fmCamAdSet;
            TabPage tb1 = this.fmCamAdSet.tabpPreviewAdSet;

            // Both tab pages and the dialog itself take the main form's background colour, so the
            // dialog matches the main window.
            tb1.BackColor = this.fmCamAdSet.tabpRecordAdSet.BackColor = fm.BackColor = this.BackColor;

            this.fmCamAdSet.gbSelectDevice.ForeColor = System.Drawing.Color.White;

            this.fmCamAdSet.lbAdRecordPath.ForeColor = this.ForeColor;
            this.fmCamAdSet.lbAdSnapOcrPath.ForeColor = this.ForeColor;
            this.fmCamAdSet.lbAdSnapPdfPath.ForeColor = this.ForeColor;
            this.fmCamAdSet.lbAdSnapPicPath.ForeColor = this.ForeColor;

            this.fmCamAdSet.btAdSnapPicDirBrowse.ForeColor = this.ForeColor;
            this.fmCamAdSet.btAdSnapPdfDirBrowse.ForeColor = this.ForeColor;
            this.fmCamAdSet.btAdSnapOcrDirBrowse.ForeColor = this.ForeColor;
            this.fmCamAdSet.btAdRecordDirBrowse.ForeColor = this.ForeColor;
            this.fmCamAdSet.ckAdIsRecordAudio.ForeColor = this.ForeColor;

            this.fmCamAdSet.btAdSetOK.ForeColor = System.Drawing.Color.Black;
            this.fmCamAdSet.btAdSetCancel.ForeColor = System.Drawing.Color.Black;
            // Prefix for the resource names below; all four browse buttons get the same pair of
            // images, "dakai_default" for the default and disabled states and "dakai_over" for
            // hover and selected.
            string resPath1 = "oTool.Resources.ToolEdit.";

            this.fmCamAdSet.btAdSnapPicDirBrowse.ImageDefault = Rs.GetEmbeddedResourceImage(resPath1 + "dakai_default.png");
            this.fmCamAdSet.btAdSnapPicDirBrowse.ImageOver = Rs.GetEmbeddedResourceImage(resPath1 + "dakai_over.png");
            this.fmCamAdSet.btAdSnapPicDirBrowse.ImageSelect = Rs.GetEmbeddedResourceImage(resPath1 + "dakai_over.png");
            this.fmCamAdSet.btAdSnapPicDirBrowse.ImageDisable = Rs.GetEmbeddedResourceImage(resPath1 + "dakai_default.png");

            this.fmCamAdSet.btAdSnapPdfDirBrowse.ImageDefault = Rs.GetEmbeddedResourceImage(resPath1 + "dakai_default.png");
            this.fmCamAdSet.btAdSnapPdfDirBrowse.ImageOver = Rs.GetEmbeddedResourceImage(resPath1 + "dakai_over.png");
            this.fmCamAdSet.btAdSnapPdfDirBrowse.ImageSelect = Rs.GetEmbeddedResourceImage(resPath1 + "dakai_over.png");
            this.fmCamAdSet.btAdSnapPdfDirBrowse.ImageDisable = Rs.GetEmbeddedResourceImage(resPath1 + "dakai_default.png");

            this.fmCamAdSet.btAdSnapOcrDirBrowse.ImageDefault = Rs.GetEmbeddedResourceImage(resPath1 + "dakai_default.png");
            this.fmCamAdSet.btAdSnapOcrDirBrowse.ImageOver = Rs.GetEmbeddedResourceImage(resPath1 + "dakai_over.png");
            this.fmCamAdSet.btAdSnapOcrDirBrowse.ImageSelect = Rs.GetEmbeddedResourceImage(resPath1 + "dakai_over.png");
            this.fmCamAdSet.btAdSnapOcrDirBrowse.ImageDisable = Rs.GetEmbeddedResourceImage(resPath1 + "dakai_default.png");

            this.fmCamAdSet.btAdRecordDirBrowse.ImageDefault = Rs.GetEmbeddedResourceImage(resPath1 + "dakai_default.png");
            this.fmCamAdSet.btAdRecordDirBrowse.ImageOver = Rs.GetEmbeddedResourceImage(resPath1 + "dakai_over.png");
            this.fmCamAdSet.btAdRecordDirBrowse.ImageSelect = Rs.GetEmbeddedResourceImage(resPath1 + "dakai_over.png");
            this.fmCamAdSet.btAdRecordDirBrowse.ImageDisable = Rs.GetEmbeddedResourceImage(resPath1 + "dakai_default.png");

            // The caption is blanked; every button, tab and label text below comes from the
            // "AdSetForm" section of the language ini, keyed "Text_" plus the control name.
            this.fmCamAdSet.Text = "";
            this.fmCamAdSet.btAdSetOK.Font = this.frame.CurFont;
            this.fmCamAdSet.btAdSetOK.Text = oLang.oReadLangFromIni("AdSetForm", "Text_btAdSetOK");
            this.fmCamAdSet.btAdSetApply.Font = this.frame.CurFont;
            this.fmCamAdSet.btAdSetApply.Text = oLang.oReadLangFromIni("AdSetForm", "Text_btAdSetApply");
            this.fmCamAdSet.btAdSetCancel.Font = this.frame.CurFont;
            this.fmCamAdSet.btAdSetCancel.Text = oLang.oReadLangFromIni("AdSetForm", "Text_btAdSetCancel");

            this.fmCamAdSet.tabpPreviewAdSet.Font = this.frame.CurFont;
            this.fmCamAdSet.tabpPreviewAdSet.Text = oLang.oReadLangFromIni("AdSetForm", "Text_tabpPreviewAdSet");

            this.fmCamAdSet.lbAdSnapPicPath.Font = this.frame.CurFont;
            this.fmCamAdSet.lbAdSnapPicPath.Text = oLang.oReadLangFromIni("AdSetForm", "Text_lbAdSnapPicPath");

            this.fmCamAdSet.lbAdSnapPdfPath.Font = this.frame.CurFont;
            this.fmCamAdSet.lbAdSnapPdfPath.Text = oLang.oReadLangFromIni("AdSetForm", "Text_lbAdSnapPdfPath");

            this.fmCamAdSet.lbAdSnapOcrPath.Font = this.frame.CurFont;
            this.fmCamAdSet.lbAdSnapOcrPath.Text = oLang.oReadLangFromIni("AdSetForm", "Text_lbAdSnapOcrPath");


            this.fmCamAdSet.lbAdRecordPath.Font = this.frame.CurFont;
            this.fmCamAdSet.lbAdRecordPath.Text = oLang.oReadLangFromIni("AdSetForm", "Text_lbAdRecordPath");

            this.fmCamAdSet.btAdSnapPicDirBrowse.Font = this.frame.CurFont;
            this.fmCamAdSet.btAdSnapPicDirBrowse.Text = oLang.oReadLangFromIni("AdSetForm", "Text_btAdSnapPicDirBrowse");

            this.fmCamAdSet.btAdSnapPdfDirBrowse.Font = this.frame.CurFont;
            this.fmCamAdSet.btAdSnapPdfDirBrowse.Text = oLang.oReadLangFromIni("AdSetForm", "Text_btAdSnapPdfDirBrowse");

            this.fmCamAdSet.btAdSnapOcrDirBrowse.Font = this.frame.CurFont;
            this.fmCamAdSet.btAdSnapOcrDirBrowse.Text = oLang.oReadLangFromIni("AdSetForm", "Text_btAdSnapOcrDirBrowse");

            this.fmCamAdSet.btAdRecordDirBrowse.Font = this.frame.CurFont;
            this.fmCamAdSet.btAdRecordDirBrowse.Text = oLang.oReadLangFromIni("AdSetForm", "Text_btAdRecordDirBrowse");

            this.fmCamAdSet.ckAdIsRecordAudio.Font = this.frame.CurFont;
            this.fmCamAdSet.ckAdIsRecordAudio.Text = oLang.oReadLangFromIni("AdSetForm", "Text_ckAdIsRecordAudio");

            // The OCR folder row (label, text box, browse button) is hidden when the active
            // toolbar's Bt9 is hidden: DoctoolEdit when pnDoc1 is visible, otherwise ToolEdit.
            // Nothing in this method sets the row visible again.
            if (this.pnDoc1.Visible && !this.DoctoolEdit.Bt9.Visible)
            {
                this.fmCamAdSet.lbAdSnapOcrPath.Visible = this.fmCamAdSet.txtAdSnapOcrDir.Visible = this.fmCamAdSet.btAdSnapOcrDirBrowse.Visible = false;
            }
            else if (!this.pnDoc1.Visible && !this.ToolEdit.Bt9.Visible)
            {
                this.fmCamAdSet.lbAdSnapOcrPath.Visible = this.fmCamAdSet.txtAdSnapOcrDir.Visible = this.fmCamAdSet.btAdSnapOcrDirBrowse.Visible = false;
            }
            try
            {
                // This block only ever switches the audio checkbox on, never off, so otherwise it
                // keeps its earlier visibility. Cameras matching IsDevice("wireless","cam") or any
                // of the three listed ids skip the probe entirely, and an exception anywhere
                // inside is swallowed so the rest of the method still runs.
                if (frame.SelectedCam != null)
                {
                    if (!this.frame.SelectedCam.IsDevice("wireless", "cam"))
                    {
                            if (!this.frame.SelectedCam.IsDevice("04f2", "a002") && !this.frame.SelectedCam.IsDevice("04f2", "a003") && !this.frame.SelectedCam.IsDevice("04f2", "a007"))
                            {
                                // Blocks the calling thread for one second before audio inputs are
                                // enumerated, each time the dialog is initialised for a camera
                                // that is not excluded.
                                System.Threading.Thread.Sleep(1000);
                                // The result is used as a count: devices 0 to aIndex-1 are probed,
                                // and zero or a negative value skips both passes. Example: aIndex
                                // = 2 probes indices 0 and 1.
                                int aIndex = oDshowEx.EnumAudios();
                                if (aIndex > 0)
                                {
                                    for (int i = 0; i < aIndex; i++)
                                    {
                                        // First pass matches through oUac.IsDevice; each instance
                                        // is disposed inside the loop, so none outlives its
                                        // iteration.
                                        oUac _myUac1 = new oUac(i);
                                        if (_myUac1.IsDevice("usb", "audio") || _myUac1.IsDevice("usb", "microphone"))
                                        {
                                            this.fmCamAdSet.ckAdIsRecordAudio.Visible = true;
                                        }
                                        _myUac1.Dispose();
                                        _myUac1 = null;
                                    }
                                    // The second pass runs only if the first found nothing, and
                                    // matches raw DeviceName substrings instead. string.Contains
                                    // is ordinal and case-sensitive, so a name such as "USB
                                    // Microphone" would match neither "usb" nor "microphone".
                                    if (!this.fmCamAdSet.ckAdIsRecordAudio.Visible)
                                    {
                                        for (int i = 0; i < aIndex; i++)
                                        {
                                            oUac _myUac2 = new oUac(i);
                                            if ((_myUac2.DeviceName.Contains("usb") && _myUac2.DeviceName.Contains("microphone")) || (_myUac2.DeviceName.Contains("usb") && _myUac2.DeviceName.Contains("camera")))
                                            {
                                                this.fmCamAdSet.ckAdIsRecordAudio.Visible = true;
                                            }
                                            _myUac2.Dispose();
                                            _myUac2 = null;
                                        }
                                    }

                                }
                            }
                    }
                }



            }
            catch (Exception ex)
            {
            }
            // Each handler is removed before it is added, so repeated calls leave one subscription
            // each. Removing a handler that is not attached does nothing, and delegates for the
            // same method and target compare equal, so -= with a new EventHandler still finds the
            // old one.
            this.fmCamAdSet.btAdSetOK.Click -= new EventHandler(btAdSetOK_Click);
            this.fmCamAdSet.btAdSetOK.Click += new EventHandler(btAdSetOK_Click);
            this.fmCamAdSet.btAdSetCancel.Click -= new EventHandler(btAdSetCancel_Click);
            this.fmCamAdSet.btAdSetCancel.Click += new EventHandler(btAdSetCancel_Click);
            this.fmCamAdSet.btAdSetApply.Click -= new EventHandler(btAdSetApply_Click);
            this.fmCamAdSet.btAdSetApply.Click += new EventHandler(btAdSetApply_Click);

            // All four browse buttons share OnBtDirBrowse, which tells them apart by sender.
            this.fmCamAdSet.btAdSnapPicDirBrowse.Click -= new EventHandler(this.OnBtDirBrowse);
            this.fmCamAdSet.btAdSnapPicDirBrowse.Click += new EventHandler(this.OnBtDirBrowse);

            this.fmCamAdSet.btAdSnapPdfDirBrowse.Click -= new EventHandler(this.OnBtDirBrowse);
            this.fmCamAdSet.btAdSnapPdfDirBrowse.Click += new EventHandler(this.OnBtDirBrowse);

            this.fmCamAdSet.btAdSnapOcrDirBrowse.Click -= new EventHandler(this.OnBtDirBrowse);
            this.fmCamAdSet.btAdSnapOcrDirBrowse.Click += new EventHandler(this.OnBtDirBrowse);

            this.fmCamAdSet.btAdRecordDirBrowse.Click -= new EventHandler(this.OnBtDirBrowse);
            this.fmCamAdSet.btAdRecordDirBrowse.Click += new EventHandler(this.OnBtDirBrowse);

            //數據更新
            this.fmCamAdSet.txtAdSnapPicDir.Text = this.frame.PictureSavePath;
            // The boxes start from frame's current paths; ExecuteAdSetting later compares them
            // with the same properties to decide whether anything must be saved.
            this.fmCamAdSet.txtAdSnapPdfDir.Text = this.frame.PDFSavePath;
            this.fmCamAdSet.txtAdRecordFileDir.Text = this.frame.VideoSavePath;
            this.fmCamAdSet.txtAdSnapOcrDir.Text = this.frame.OCRSavePath;
            this.fmCamAdSet.ckAdIsRecordAudio.Checked = this.frame.IsRecordAudio;

            // Both radio buttons are set explicitly from frame.IsWiFi. ExecuteAdSetting does not
            // read them.
            if (this.frame.IsWiFi)
            {
                this.fmCamAdSet.rbConnectWiredDevice.Checked = false;
                this.fmCamAdSet.rbConnectWirelessDevice.Checked = true;
            }
            else
            {
                this.fmCamAdSet.rbConnectWiredDevice.Checked = true;
                this.fmCamAdSet.rbConnectWirelessDevice.Checked = false;
            }


            // Index 2 is removed before index 1 so the first removal does not shift the page still
            // to be removed. A dialog that starts with three pages ends with only the first.
            if (this.fmCamAdSet.tabAdSet.TabPages[2] != null)
            {
                this.fmCamAdSet.tabAdSet.TabPages.Remove(this.fmCamAdSet.tabAdSet.TabPages[2]);
            }
            if (this.fmCamAdSet.tabAdSet.TabPages[1] != null)
            {
                this.fmCamAdSet.tabAdSet.TabPages.Remove(this.fmCamAdSet.tabAdSet.TabPages[1]);
            }
        }

       
        /// <summary>
        /// Before accepting a folder, this checks that it can be written to: it creates a
        /// "tempSavePic" subfolder, waits 500 ms and then deletes it. If creation fails,
        /// MsgFromIni2(72) is shown and no text box changes.
        /// </summary>
        private void OnBtDirBrowse(object sender, EventArgs e)
        {
            oComponent.TipButton btn = sender as oComponent.TipButton;
            FolderBrowserDialog dg1 = new FolderBrowserDialog();
            dg1.RootFolder = Environment.SpecialFolder.Desktop;
            if (dg1.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    Directory.CreateDirectory(dg1.SelectedPath + @"\tempSavePic");
                    Thread.Sleep(500);
                }
                catch (Exception ex)
                {
                    this.MsgFromIni2(72);
                    return;
                }
                try
                {
                    // The recursive delete removes the probe folder with any content; a failure
                    // here is ignored and the chosen path is still accepted.
                    Directory.Delete(dg1.SelectedPath + @"\tempSavePic", true);
                }
                catch (Exception ex)
                {
                }
                // The sender is matched by reference. A sender that is none of the four buttons,
                // or not a TipButton (btn is null), changes no box but still re-evaluates Apply.
                if (btn == this.fmCamAdSet.btAdSnapPdfDirBrowse)
                {
                    this.fmCamAdSet.txtAdSnapPdfDir.Text = dg1.SelectedPath;
                }
                else if (btn == this.fmCamAdSet.btAdSnapPicDirBrowse)
                {
                    this.fmCamAdSet.txtAdSnapPicDir.Text = dg1.SelectedPath;
                }
                else if (btn == this.fmCamAdSet.btAdRecordDirBrowse)
                {
                    this.fmCamAdSet.txtAdRecordFileDir.Text = dg1.SelectedPath;
                }
                else if (btn == this.fmCamAdSet.btAdSnapOcrDirBrowse)
                {
                    this.fmCamAdSet.txtAdSnapOcrDir.Text = dg1.SelectedPath;
                }
                // Apply is enabled when any of the four boxes differs from pdfDir, pidDir,
                // recordDir or ocrDir. Example: picking the folder already held in pdfDir, with
                // the other three unchanged, disables Apply.
                if (this.pdfDir != this.fmCamAdSet.txtAdSnapPdfDir.Text || this.pidDir != this.fmCamAdSet.txtAdSnapPicDir.Text || this.recordDir != this.fmCamAdSet.txtAdRecordFileDir.Text || this.ocrDir != this.fmCamAdSet.txtAdSnapOcrDir.Text)
                {
                    this.fmCamAdSet.btAdSetApply.Enabled = true;
                }
                else
                {
                    this.fmCamAdSet.btAdSetApply.Enabled = false;
                }
            }
            dg1.Dispose();
        }



        /// <summary>
        /// 相机设置界面取值设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbAdBackLight_Scroll(object sender, EventArgs e)
        {
            System.Windows.Forms.TrackBar tbar = sender as System.Windows.Forms.TrackBar;

            // Apply is enabled only while the slider value differs from backLight; dragging back
            // to the stored value disables it again.
            if (this.backLight != this.fmCamAdSet.tbAdBackLight.Value)
            {
                this.fmCamAdSet.btAdSetApply.Enabled = true;
            }
            else
                this.fmCamAdSet.btAdSetApply.Enabled = false;
        }

        private void tbAdGain_Scroll(object sender, EventArgs e)
        {
            System.Windows.Forms.TrackBar tbar = sender as System.Windows.Forms.TrackBar;

            // Same rule as the backlight slider, measured against targetLight.
            if (this.targetLight != this.fmCamAdSet.tbAdGain.Value)
            {
                this.fmCamAdSet.btAdSetApply.Enabled = true;
            }
            else
                this.fmCamAdSet.btAdSetApply.Enabled = false;
        }

        private void cbAdPowerline_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        private void btAdDefaultBackLight_Click(object sender, EventArgs e)
        {
        }
        private void btAdDefaultGain_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// OK saves through ExecuteAdSetting before closing; Cancel (below) closes without calling
        /// it, so frame keeps its previous paths and audio flag.
        /// </summary>
        public void btAdSetOK_Click(object sender, EventArgs e)
        {
            this.ExecuteAdSetting();
            this.fmCamAdSet.Close();
        }
        public void btAdSetCancel_Click(object sender, EventArgs e)
        {
            this.fmCamAdSet.Close();
        }
        public void btAdSetApply_Click(object sender, EventArgs e)
        {
            this.ExecuteAdSetting();
            // Flips Apply's enabled state. After a normal click on an enabled Apply it ends
            // disabled, until a browse or slider change enables it again.
            this.fmCamAdSet.btAdSetApply.Enabled = !this.fmCamAdSet.btAdSetApply.Enabled;
        }


       

        /// <summary>
        /// Commits the dialog's values to frame and the app ini file. If at least one folder
        /// differs from frame, all four keys are rewritten: changing only the PDF folder still
        /// rewrites PictureSavePath, VideoSavePath and OCRSavePath with their unchanged values. The
        /// audio flag is written on every call, whether or not a path changed.
        /// </summary>
        public void ExecuteAdSetting()
        {

            if (this.fmCamAdSet.txtAdSnapPicDir.Text != this.frame.PictureSavePath || this.fmCamAdSet.txtAdRecordFileDir.Text != this.frame.VideoSavePath || this.fmCamAdSet.txtAdSnapPdfDir.Text != this.frame.PDFSavePath || this.fmCamAdSet.txtAdSnapOcrDir.Text != this.frame.OCRSavePath)
            {
                // Every write here uses the same file, SettingIniFilePath + @".\setting\app\" +
                // AppProductName + ".ini", and the same section, sectionName. Each key is written
                // before the matching frame property is updated.
                oComponent.Util.WriteIniString(AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini", this.sectionName, "PictureSavePath", this.fmCamAdSet.txtAdSnapPicDir.Text);
                this.frame.PictureSavePath = this.fmCamAdSet.txtAdSnapPicDir.Text;

                oComponent.Util.WriteIniString(AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini", this.sectionName, "VideoSavePath", this.fmCamAdSet.txtAdRecordFileDir.Text);
                this.frame.VideoSavePath = this.fmCamAdSet.txtAdRecordFileDir.Text;

                oComponent.Util.WriteIniString(AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini", this.sectionName, "PDFSavePath", this.fmCamAdSet.txtAdSnapPdfDir.Text);
                this.frame.PDFSavePath = this.fmCamAdSet.txtAdSnapPdfDir.Text;

                oComponent.Util.WriteIniString(AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini", this.sectionName, "OCRSavePath", this.fmCamAdSet.txtAdSnapOcrDir.Text);
                this.frame.OCRSavePath = this.fmCamAdSet.txtAdSnapOcrDir.Text;

                // Only the snapshot and recording folders are passed to the selected camera; the
                // PDF and OCR folders are held only on frame.
                CamUi cc = frame.SelectedCam;
                if (cc != null)
                {
                    cc.SnapDir = this.frame.PictureSavePath;
                    cc.RecordFileDir = this.frame.VideoSavePath;
                }
                // Switches off WinForms cross-thread checking for the whole process, not only for
                // this thread.
                Control.CheckForIllegalCrossThreadCalls = false;
                // Tread_LoadDoc starts on a new thread after frame holds the new paths. The thread
                // is not joined, so this method returns, and OK may close the dialog, while it is
                // still running.
                Thread td = new Thread(new ThreadStart(Tread_LoadDoc));
                td.Start();
            }

            if (this.fmCamAdSet.ckAdIsRecordAudio.Checked)
            {
                oComponent.Util.WriteIniString(AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini", this.sectionName, "IsRecordAudio", "true");
                this.frame.IsRecordAudio = true;
            }
            else
            {
                oComponent.Util.WriteIniString(AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini", this.sectionName, "IsRecordAudio", "false");
                this.frame.IsRecordAudio = false;
                // Unchecking clears the camera's BindedAudio and curAudio, but only when a camera
                // is selected; checking binds nothing here.
                if (frame.SelectedCam != null)
                {
                    frame.SelectedCam.BindedAudio = null;
                    curAudio = null;
                }
            }
        }
        /// <summary>
        /// 无标注状态视频工具选择时
        /// </summary>
        /// <param name="frame"></param>
        private void DocOnSetVideoTool(FrameClass frame)
        {

            // The handler is detached while SelectedIndex is set, so this programmatic change does
            // not run DocVideoTool_SelectedIndexChanged, and is then reattached. The enum's
            // numeric value is used directly as the index.
            if (frame.VideoTool != null)
            {
                frame.VideoTool.SelectedIndexChanged -= new EventHandler(DocVideoTool_SelectedIndexChanged);
                frame.VideoTool.SelectedIndex = (int)frame.VideoToolType;
                frame.VideoTool.SelectedIndexChanged += new EventHandler(DocVideoTool_SelectedIndexChanged);
            }
            // Only VideoParam changes tabTool, copying videoTool's current index; every other tool
            // type leaves tabTool as it is.
            switch (frame.VideoToolType)
            {
                case VideoToolType.VideoParam: this.tabTool.SelectedIndex = videoTool.SelectedIndex; break;
            }
        }
        private void DocVideoTool_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Tool index n selects tabPage page n + 10; for example, index 3 shows page 13. If
            // that page does not exist, the collection indexer throws before anything below runs.
            this.tabPage.SelectedTab = this.tabPage.TabPages[frame.DocVideoTool.SelectedIndex + 10];

            // The label takes the text of the button matching the index (Bt0 to Bt10). TabPicMes
            // shows its second page only for index 3 and its first page otherwise, and an index
            // outside 0 to 10 changes neither.
            switch (frame.DocVideoTool.SelectedIndex)
            {
                case 0:
                    lbVideoToolsText.Text = frame.DocVideoTool.Bt0.Text;
                    this.TabPicMes.SelectedIndex = 0;
                    break;
                case 1:
                    lbVideoToolsText.Text = frame.DocVideoTool.Bt1.Text;
                    this.TabPicMes.SelectedIndex = 0;
                    break;
                case 2:
                    lbVideoToolsText.Text = frame.DocVideoTool.Bt2.Text;
                    this.TabPicMes.SelectedIndex = 0;
                    break;
                case 3:
                    lbVideoToolsText.Text = frame.DocVideoTool.Bt3.Text;
                    this.TabPicMes.SelectedIndex = 1;
                    break;
                case 4:
                    lbVideoToolsText.Text = frame.DocVideoTool.Bt4.Text;
                    this.TabPicMes.SelectedIndex = 0;
                    break;
                case 5:
                    lbVideoToolsText.Text = frame.DocVideoTool.Bt5.Text;
                    this.TabPicMes.SelectedIndex = 0;
                    break;
                case 6:
                    lbVideoToolsText.Text = frame.DocVideoTool.Bt6.Text;
                    this.TabPicMes.SelectedIndex = 0;
                    break;
                case 7:
                    lbVideoToolsText.Text = frame.DocVideoTool.Bt7.Text;
                    this.TabPicMes.SelectedIndex = 0;
                    break;
                case 8:
                    lbVideoToolsText.Text = frame.DocVideoTool.Bt8.Text;
                    this.TabPicMes.SelectedIndex = 0;
                    break;
                case 9:
                    lbVideoToolsText.Text = frame.DocVideoTool.Bt9.Text;
                    this.TabPicMes.SelectedIndex = 0;
                    break;
                case 10:
                    lbVideoToolsText.Text = frame.DocVideoTool.Bt10.Text;
                    this.TabPicMes.SelectedIndex = 0;
                    break;
            }
            // An open iss window is closed before the switch; a disposed one is skipped, because
            // calling Close on a disposed form throws.
            if (iss != null)
            {
                if (!iss.IsDisposed) iss.Close();
            }

            FindControl(objectTool);
            FindControl(DocobjectTool);
            FindControl(tabPage);


            // Every window in wnds.KoWindows, not only the active one, is set to function mode 6
            // after the tool change.
            foreach (AxKoDraw axkd in wnds.KoWindows)
            {
                axkd.KoSetFunctionMode(6);
            }
        }


        /// <summary>
        /// Handlers are removed before they are added, so repeated calls subscribe each one once. A
        /// single KeyPress handler, txtSetAllPic_KeyPress, serves both the count box and the
        /// interval box, while each box keeps its own TextChanged handler.
        /// </summary>
        public void InitContinueSnap()
        {
            this.csf.FormClosed -= new FormClosedEventHandler(csf_FormClosed);
            this.csf.FormClosed += new FormClosedEventHandler(csf_FormClosed);
            this.csf.txtSetAllPic.KeyPress -= new KeyPressEventHandler(txtSetAllPic_KeyPress);
            this.csf.txtSetAllPic.KeyPress += new KeyPressEventHandler(txtSetAllPic_KeyPress);
            this.csf.txtSetTime.KeyPress -= new KeyPressEventHandler(txtSetAllPic_KeyPress);
            this.csf.txtSetTime.KeyPress += new KeyPressEventHandler(txtSetAllPic_KeyPress);
            this.csf.txtSetAllPic.TextChanged -= new EventHandler(txtSetAllPic_TextChanged);
            this.csf.txtSetTime.TextChanged -= new EventHandler(txtSetTime_TextChanged);
            this.csf.txtSetAllPic.TextChanged += new EventHandler(txtSetAllPic_TextChanged);
            this.csf.txtSetTime.TextChanged += new EventHandler(txtSetTime_TextChanged);
            this.csf.fmSnapShot.SelectedIndexChanged -= new EventHandler(fmSnapShot_SelectedIndexChanged);
            this.csf.fmSnapShot.SelectedIndexChanged += new EventHandler(fmSnapShot_SelectedIndexChanged);
            this.csf.BackColor = this.BackColor;
            foreach (Control c in this.csf.Controls)
            {
                c.Font = this.frame.CurFont;
            }
            // At setup, label2 shows the interval box's text in the current font family at 33 pt,
            // underlined; stopping a run (case 2 below) restores it from the same box.
            this.csf.label2.Text = this.csf.txtSetTime.Text;
            this.csf.label2.Font = new System.Drawing.Font(this.frame.CurFont.Name, 33, System.Drawing.FontStyle.Underline);
            this.csf.BackColor = this.BackColor;
            this.csf.ForeColor = this.ForeColor;
            // Timestart is a System.Timers.Timer. With AutoReset true, Timerun fires after every
            // interval until Stop or Enabled = false, not just once, and it is raised on a
            // thread-pool thread unless a SynchronizingObject is set.
            this.csf.Timestart.Elapsed -= new System.Timers.ElapsedEventHandler(Timerun);
            this.csf.Timestart.Elapsed += new System.Timers.ElapsedEventHandler(Timerun);
            this.csf.Timestart.AutoReset = true;

            this.csf.Font = this.frame.CurFont;
            this.csf.Text = oLang.oReadLangFromIni("ContinueSnapForm", "Text_ContinueSnapForm");
            this.csf.label5.Font = this.frame.CurFont;
            this.csf.label5.Text = oLang.oReadLangFromIni("ContinueSnapForm", "Text_label5");
            this.csf.label3.Font = this.frame.CurFont;
            this.csf.label3.Text = oLang.oReadLangFromIni("ContinueSnapForm", "Text_label3");
            this.csf.label1.Font = this.frame.CurFont;
            this.csf.label1.Text = oLang.oReadLangFromIni("ContinueSnapForm", "Text_label1");
            this.csf.fmSnapShot.Bt0.Font = this.frame.CurFont;
            this.csf.fmSnapShot.Bt0.Text = oLang.oReadLangFromIni("ContinueSnapForm", "Text_Bt0");
            this.csf.fmSnapShot.Bt1.Font = this.frame.CurFont;
            this.csf.fmSnapShot.Bt1.Text = oLang.oReadLangFromIni("ContinueSnapForm", "Text_Bt1");
            this.csf.fmSnapShot.Bt2.Font = this.frame.CurFont;
            this.csf.fmSnapShot.Bt2.Text = oLang.oReadLangFromIni("ContinueSnapForm", "Text_Bt2");
        }

        /// <summary>
        /// Disposing the timer ends further Timerun calls once the window has closed.
        /// </summary>
        private void csf_FormClosed(object sender, FormClosedEventArgs e)
        {

            this.csf.Timestart.Dispose();
            this.csf.Close();
        }
        /// <summary>
        /// Handles the three fmSnapShot buttons: 0 starts or resumes a run, 1 pauses it, 2 stops
        /// and resets it. Between pause and resume, AllPic carries the count over.
        /// </summary>
        private void fmSnapShot_SelectedIndexChanged(object sender, EventArgs e)
        {
            Veltetec.oTool.fmSnapShot fm = sender as Veltetec.oTool.fmSnapShot;
            switch (fm.SelectedIndex)
            {
                case 0:
                    // 999 marks that no run is in progress. The picture count is read from the
                    // text box only at the start of a run, so resuming after a pause keeps the
                    // remaining count. An empty or non-numeric box leaves the run unstarted.
                    if (this.AllPic == 999)
                    {
                        int allPic;
                        if (!int.TryParse(this.csf.txtSetAllPic.Text, out allPic))
                        {
                            break;
                        }
                        this.AllPic = allPic;
                    }
                    // Starting does not disable the two text boxes here; pause and stop (cases 1
                    // and 2) re-enable them.
                    this.csf.Timestart.Enabled = true;
                    this.csf.Timestart.Start();
                    break;
                case 1:
                    // Pausing stops the timer but keeps AllPic and label2, so case 0 resumes with
                    // the count already held instead of reading the box again.
                    this.csf.txtSetAllPic.Enabled = this.csf.txtSetTime.Enabled = true;
                    this.csf.Timestart.Stop();
                    break;
                case 2:
                    // Stopping disables the timer, restores label2 from the interval box and sets
                    // AllPic back to 999, so the next start reads txtSetAllPic again.
                    this.csf.txtSetAllPic.Enabled = this.csf.txtSetTime.Enabled = true;
                    this.csf.Timestart.Enabled = false;
                    this.csf.label2.Text = this.csf.txtSetTime.Text;
                    this.AllPic = 999;
                    break;
            }
        }
    }
}
