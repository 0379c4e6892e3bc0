/*
 * Drives camera setup for the main form's video page. A choice on the lower toolbar's split
 * control becomes frame.CamMode. OnSetCamSplitMode then rebuilds the split window and configures
 * each open camera in order: preview, snapshot and recording settings, which depend on device
 * identifier pairs and the product name, then serial checks, then preview start.
 * SetCamPreviewRegion sizes the one or two screens and the selected camera's preview rectangle
 * whenever the mode or screen size changes. InitCam counts the listed cameras and calls ChooseCams
 * only when too few are open. All of this shares state on the frame: CamMode, openCams,
 * SelectedCam and vCount.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using MSWord = Microsoft.Office.Interop.Word;
using System.Threading;
using System.Net.Sockets;
using System.Net;
using System.Text.RegularExpressions;
using Veltetec.oComponent;
using Veltetec.oTool;
using Veltetec.oComponent.Utility.Enum;
using SplitMode = Veltetec.oComponent.SplitMode;
using Veltetec.oTool.DoclistView;
using Veltetec.oTool.TheLowerToolbar;
using UvcCam;
using Veltetec.oTool.TheUpperToolbar;
using Veltetec.oTool.toolsBox;
using Veltetec.oTool.DocUpperbarbox;
using AppSetZentatoId;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter
    {
        #region 视频摄影机

        /// <summary>
        /// Keeps the video tool as wide as the left panel of spEx2 after each splitter drag.
        /// </summary>
        public void spEx2_SplitterMoved(object sender, SplitterEventArgs e)
        {
            videoTool.Width = spEx2.Panel1.Width;
        }

        /// <summary>
        /// The order matters. The split button is synced and the cameras decided first, and only if
        /// at least one is open do the later steps run: the split window is built, every open
        /// camera is initialized, the selected camera's UI is refreshed, and then each open camera
        /// is reset, serial-checked and previewed. With no open cameras, nothing after
        /// DecideOpenCams happens.
        /// </summary>
        private void OnSetCamSplitMode(FrameClass frame)
        {
            InitCamSplitButton(frame);
            DecideOpenCams(frame);
            if (frame.openCams.Count > 0)
            {
                this.frame.openCams.Refresh();
                InitVideoSplitWindow(frame);
                // Only cameras in the Open state are initialized. InitDevice also skips any camera
                // that is already previewing.
                foreach (CamUi camA in frame.openCams)
                {
                    CamUi camUi = camA;
                    if (camUi.OpenStatus == OpenStatus.Open)
                    {
                        InitCamUi(frame, camUi);                        
                    }
                }

                OnRefreshSelectedCamUI(frame);
                foreach (CamUi camUi in frame.openCams)
                {
                    if (camUi.OpenStatus == OpenStatus.Open)
                    {
                        // Each open camera returns to normal screen mode and fit-to-size zoom, and
                        // the shared toolbar rotation goes back to 0.
                        camUi.ScreenMode = ScreenMode.Normal;

                        camUi.WndMode = ZoomMode.FitSizeScale;
                        if (theLowerToolbar.TeRotate.Value != 0)
                        {
                            theLowerToolbar.TeRotate.Value = 0;
                        }

                        // Cameras in this list, listed product builds, or IsG3_FW get a single
                        // SetCheckSN call with the fixed flag value and no serial. Other cameras
                        // have their hardware serial read into a 260-character buffer and
                        // compared, case-insensitively as a substring, with every SNList.DevSN
                        // entry. Each match calls SetCheckSN with 0x1 and the serial, so two
                        // matching entries make two calls and no match makes none.
                        if (camUi.IsDevice("1bcf", "8101")
                            || camUi.IsDevice("0603", "8612")
                            || camUi.IsDevice("19ab", "1050")
                            || camUi.IsDevice("wireless", "cam")
                            || Application.ProductName == "KoPa Cam"
                            || Application.ProductName == "Anyty FILM READER"
                            || Application.ProductName == "3R Anyty  Microscope 03U"
                            || Application.ProductName == "3R Anyty  Microscope 03W"
                            || Application.ProductName == "GR Cam"
                            || Application.ProductName == "3R Anyty SSDT Microscope"
                            || Application.ProductName == "Proscope Capture"
                            || Application.ProductName == "GXCapture-O"
                            || IsG3_FW
                            || camUi.IsDevice("0603", "4050")
                            || camUi.IsDevice("0603", "4052")
                            || camUi.IsDevice("0603", "4060")
                            || camUi.IsDevice("0603", "4061")
                            || camUi.IsDevice("0603", "4062")
                             || camUi.IsDevice("0603", "4063")
                             || camUi.IsDevice("0603", "4064")
                              || camUi.IsDevice("0603", "4065")
                              || camUi.IsDevice("0603", "4090"))
                        {
                            oDshowEx.SetCheckSN(camUi.DevPtr, (int)(0x20000000 | 0x00110423), null);
                        }
                        else
                        {
                            StringBuilder hardwareSN = new StringBuilder(260);
                            oDshowEx.GetReadHardWareSN(camUi.DevPtr, hardwareSN);
                            foreach (SNList sn in SNList.DevSN)
                            {
                                if (hardwareSN.ToString().ToLower().Contains(sn.SN.ToString().ToLower()))
                                {
                                    oDshowEx.SetCheckSN(camUi.DevPtr, 0x1, hardwareSN.ToString());
                                }
                            }
                        }
                        if (camUi != null)
                        {
                            oDshowEx.SetSnapDpi(camUi.DevPtr, 1, new System.Drawing.Size(0, 0));
                        }
                        //打开后继续预览
                        if (camUi != null)
                        {
                            // Preview starts only when this is not the first run, so on a first
                            // run the camera is configured but left stopped.
                            if (!this.frame.IsFirstRunSoftware)
                            {
                                StartPreview(camUi);
                            }

                            // In this product build a distortion dialog is built for each open
                            // camera, so the last camera wins. The cast requires the camera to be
                            // an oUvc, or it throws InvalidCastException.
                            if (Application.ProductName == "KoPa Cam")
                            {
                                distortionDialog = new DistortionDialog((oUvc)camUi);
                                btDistortionSetting.Visible = true;

                            }
                        }
                    }
                }

                RunCamSplitScreenWindow(frame);
                // Except in the one product build named here, the two-camera box in the adjustment
                // panel shows only in two-screen mode. All nine video tool buttons are deselected
                // in both branches. The lock button and picture box are placed relative to the
                // preview-resolution combo: a combo at (10, 50) puts the lock at (137, 80) and the
                // picture box at (118, 64).
                if (Application.ProductName != "KoPa Cam")
                {
                    if (this.frame.CamMode == SplitMode.TwoScreen)
                    {
                        videoAdj.twoCamBox.Visible = true;
                        videoTool.SelectedIndex = 0;
                        tabPage.SelectedIndex = 0;
                        this.videoTool.Bt1.Selected = false;
                        this.videoTool.Bt2.Selected = false;
                        this.videoTool.Bt3.Selected = false;
                        this.videoTool.Bt4.Selected = false;
                        this.videoTool.Bt5.Selected = false;
                        this.videoTool.Bt6.Selected = false;
                        this.videoTool.Bt7.Selected = false;
                        this.videoTool.Bt8.Selected = false;
                        this.videoTool.Bt9.Selected = false;
                        btResLock.Location = new Point(videoAdj.CbPreviewRes.Location.X + 127, videoAdj.CbPreviewRes.Location.Y + 30);
                        pictureBox2.Location = new Point(videoAdj.CbPreviewRes.Location.X + 108, videoAdj.CbPreviewRes.Location.Y + 14);
                    }
                    else
                    {
                        videoAdj.twoCamBox.Visible = false;
                        // Outside two-screen mode the tool and page tabs return to the first page
                        // only while the app is in Preview mode.
                        if (this.frame.AppMode == AppMode.Preview)
                        {
                            videoTool.SelectedIndex = 0;
                            tabPage.SelectedIndex = 0;
                        }
                        this.videoTool.Bt1.Selected = false;
                        this.videoTool.Bt2.Selected = false;
                        this.videoTool.Bt3.Selected = false;
                        this.videoTool.Bt4.Selected = false;
                        this.videoTool.Bt5.Selected = false;
                        this.videoTool.Bt6.Selected = false;
                        this.videoTool.Bt7.Selected = false;
                        this.videoTool.Bt8.Selected = false;
                        this.videoTool.Bt9.Selected = false;
                        btResLock.Location = new Point(videoAdj.CbPreviewRes.Location.X + 127, videoAdj.CbPreviewRes.Location.Y + 30);
                        pictureBox2.Location = new Point(videoAdj.CbPreviewRes.Location.X + 108, videoAdj.CbPreviewRes.Location.Y + 14);
                    }
                }
            }
        }

        private void OnSetVideoWindowSplitMode(FrameClass frame)
        {
            InitVideoSplitWindow(frame);
        }

        /// <summary>
        /// The split-mode handler is detached while SplitMode is assigned, so
        /// openCams_SplitModeChanged does not run for this change. SetCamPreviewRegion is called
        /// once at the end instead.
        /// </summary>
        private void InitVideoSplitWindow(FrameClass frame)
        {
            frame.openCams.SplitModeChanged -= new EventHandler(openCams_SplitModeChanged);
            this.frame.openCams.SplitMode = frame.CamMode;
            frame.openCams.SplitModeChanged += new EventHandler(openCams_SplitModeChanged);
            // The openCams control is added to the panel only once, however often the split window
            // is rebuilt.
            if (!this.spEx3.Panel1.Controls.Contains(frame.openCams))
            {
                this.spEx3.Panel1.Controls.Add(frame.openCams);
            }
            // Removing before adding leaves exactly one subscription even when this method runs
            // repeatedly.
            frame.openCams.SelectedSplitScreenIndexChanged -= new EventHandler(VideoWnd_SelectedSplitRectIndexChanged);
            frame.openCams.SelectedSplitScreenIndexChanged += new EventHandler(VideoWnd_SelectedSplitRectIndexChanged);

            SetCamPreviewRegion();
        }

        private void RunCamSplitScreenWindow(FrameClass frame)
        {
            // A mode outside these three cases runs nothing.
            switch (frame.CamMode)
            {
                case SplitMode.OneScreen: RunCamOneScreen(frame);
                    break;
                case SplitMode.TwoScreen: RunCamTwoScreen(frame);
                    break;
                case SplitMode.TwoScreenAdd: RunCamTwoScreenAdd(frame);
                    break;
            }
        }

        /// <summary>
        /// Creates a split button on the frame if it has none. The toolbar index is then set from
        /// CamMode with the change handler detached. Otherwise the handler would call
        /// OnSetCamSplitMode, which calls this method again. The enum value and the combo index
        /// must stay in the same order, because BtSplitVideo_SelectedIndexChanged casts the index
        /// straight back to SplitMode.
        /// </summary>
        private void InitCamSplitButton(FrameClass frame)
        {
            if (null == frame.BtSplitVideo)
            {
                frame.BtSplitVideo = new Veltetec.oTool.SplitVideoScreen();
            }
            if (null != frame.BtSplitVideo)
            {
                theLowerToolbar.SplitVideoScreen.SelectedIndexChanged -= new EventHandler(BtSplitVideo_SelectedIndexChanged);
                theLowerToolbar.SplitVideoScreen.SelectedIndex = (int)frame.CamMode;
                theLowerToolbar.SplitVideoScreen.SelectedIndexChanged += new EventHandler(BtSplitVideo_SelectedIndexChanged);
            }
        }

        /// <summary>
        /// In one-screen mode both screens take the whole container size. In two-screen mode each
        /// screen gets half the width by integer division (1001 pixels gives 500 each) and the full
        /// height. In both modes the selected camera's preview region is screen 0's client
        /// rectangle. TwoScreenAdd resizes nothing. The loop body ignores i, so it repeats once per
        /// open camera, and with none open only Refresh runs.
        /// </summary>
        public void SetCamPreviewRegion()
        {
            for (int i = 0; i < frame.openCams.Count; i++)
            {
                if (SplitMode.OneScreen == frame.CamMode)
                {
                    frame.openCams.Screens[0].Size = frame.openCams.Size;
                    frame.openCams.Screens[1].Size = frame.openCams.Size;
                    if (frame.SelectedCam != null)
                        frame.SelectedCam.PreRegion = frame.openCams.Screens[0].ClientRectangle;
                }
                else if (SplitMode.TwoScreen == frame.CamMode)
                {

                    frame.openCams.Screens[0].Width = frame.openCams.Width / 2;
                    frame.openCams.Screens[0].Height = frame.openCams.Height;
                    if (frame.SelectedCam != null)
                        frame.SelectedCam.PreRegion = frame.openCams.Screens[0].ClientRectangle;
                     
                    frame.openCams.Screens[1].Width = frame.openCams.Width / 2;
                    frame.openCams.Screens[1].Height = frame.openCams.Height;

                }
                // In one-screen mode the region is taken again from the selected screen, but only
                // when that screen is the camera's parent window.
                if (frame.CamMode == SplitMode.OneScreen)
                {
                    if (frame.SelectedCam != null)
                    {
                        if (frame.openCams.SelectedScreens[0] == frame.SelectedCam.ParentWindow)
                        {
                            frame.SelectedCam.PreRegion = frame.openCams.SelectedScreens[0].ClientRectangle;
                        }
                    }
                }
            }

            frame.openCams.Refresh();
        }

        /// <summary>
        /// Both the split-mode and the screen-size events recompute the preview layout.
        /// </summary>
        private void openCams_SplitModeChanged(object sender, EventArgs e)
        {
            SetCamPreviewRegion();
        }

        private void OpenCams_SplitRectSizeChanged(object sender, EventArgs e)
        {
            SetCamPreviewRegion();
        }

        /// <summary>
        /// A new toolbar choice becomes CamMode, and DrawOneScreenFlag is false only for one
        /// screen. The cameras are then rebuilt and the four video measurement collections for both
        /// screens are emptied, so no old measurements carry into the new layout.
        /// </summary>
        private void BtSplitVideo_SelectedIndexChanged(object sender, EventArgs e)
        {
            frame.CamMode = (SplitMode)theLowerToolbar.SplitVideoScreen.SelectedIndex;
            if (frame != null)
            {
                if (frame.CamMode == SplitMode.OneScreen)
                    frame.openCams.DrawOneScreenFlag = false;
                else
                    frame.openCams.DrawOneScreenFlag = true;
            }
            OnSetCamSplitMode(frame);

            VideoMeasured_output1.Clear();
            VideoMeasured_delSave1.Clear();
            VideoMeasured_output2.Clear();
            VideoMeasured_delSave2.Clear();

            // Only when switching into two-screen mode with three or more listed cameras (vCount
            // from InitCam) is a second camera chosen automatically.
            if (frame.CamMode == SplitMode.TwoScreen)//二分屏
            {
                //当摄影机列表超过三个摄影机且切换到双分屏
                if (frame.vCount > 2)
                {
                    //清除全部框框
                    foreach (PanelEx tempscreen in frame.openCams.DispalyScreens)
                    {
                        tempscreen.Selected = false;
                    }
                    // Every screen except the first selected one is marked selected and sent a
                    // simulated left-button press at client point (0, 0). The current screen is
                    // instead shown in yellow and left unselected.
                    foreach (PanelEx screen in frame.openCams.DispalyScreens)
                    {
                        if (screen != frame.openCams.SelectedScreens[0])
                        {
                            screen.Selected = true;
                            SendMessage(screen.Handle, WM_LBUTTONDOWN, 0, 0);
                        }
                        else
                        {
                            screen.ForeColor = Color.Yellow;
                            screen.Selected = false;
                        }
                    }
                    //框选结束
                    foreach (CamUi temp in frame.camUiCtl.cbUvcEnum.Items)
                    {
                        if (frame.SelectedCam != temp)
                        {
                            if (!temp.IsDevice("wireless", "cam"))//wifi 不选取到其它摄影机
                            {
                                frame.camUiCtl.cbUvcEnum.SelectedItem = temp;
                                break;
                            }

                        }
                    }
                    IsOpenTwoCamera = true;
                    // SelectedCam is cleared before ChooseCams, so choosing starts without a
                    // current camera.
                    frame.SelectedCam = null;
                    ChooseCams(frame);
                }
            }
        }

        private void RunCamOneScreen(FrameClass frame)
        {
        }

        private void RunCamTwoScreen(FrameClass frame)
        {
        }

        private void RunCamTwoScreenAdd(FrameClass frame)
        {
        }

        private void VideoWnd_SelectedSplitRectIndexChanged(
            object sender,
            EventArgs e)
        {
            // Changing the selected split screen only refreshes the UI for the camera that is now
            // selected.
            OnRefreshSelectedCamUI(frame);
        }

        private void CaptureCamControlStatus(FrameClass frame)
        {
        }

        private void ReleaseCamControlStatus(CamUi camUi)
        {
        }
        //设置摄影机的通讯
        private bool InitCam(FrameClass frame)
        {
            // Returns false only when the camera list refresh reports zero or fewer devices, and
            // true in every other case. One-screen mode needs one open camera and any other mode
            // needs two. When there are enough, ChooseCams is skipped. In one-screen mode the
            // selected camera is first moved onto screen 0.
            CaptureCamControlStatus(frame);
            frame.vCount = frame.listCams.Refresh();
            if (frame.vCount <= 0)
            {
                return false;
            }

            // 单分屏只需要保证一个可用的摄像头
            if (frame.CamMode == SplitMode.OneScreen)
            {
                if (frame.SelectedCam != null)
                {
                    frame.SelectedCam.HwndParent = frame.openCams.Screens[0].Handle;
                    frame.SelectedCam.ParentWindow = frame.openCams.Screens[0];
                }
                if (frame.openCams.Count >= 1)
                {
                    return true;
                }
            }

            // 其它分屏只需要保证二个可用的摄像头
            else
            {
                if (frame.openCams.Count >= 2)
                {
                    return true;
                }
            }

            ChooseCams(frame);
            return true;
        }

        /// <summary>
        /// Configuration goes straight to InitDevice, which decides whether the camera is eligible.
        /// </summary>
        private void InitCamUi(FrameClass frame, CamUi camUi)
        {
            this.InitDevice(frame, camUi);
        }

        private void CloseDevice(CamUi camUi)
        {
            camUi.OpenStatus = OpenStatus.Close;
        }

        /// <summary>
        /// Cameras that are not open, or are already previewing, are left untouched so a running
        /// preview is not reconfigured. Preview settings must come before snapshot settings,
        /// because a wireless camera's snapshot resolution is copied from its preview resolution.
        /// </summary>
        private void InitDevice(FrameClass frame, CamUi camUi)
        {
            if (camUi.OpenStatus != OpenStatus.Open)
            {
                return;
            }

            if (camUi.VideoStatus == VideoStatus.Previewing)
            {
                return;
            }

            this.InitDeivcePreview(frame, camUi);

            this.InitDeviceSnap(frame, camUi);

            this.InitDeviceRecord(frame, camUi);

            this.ReleaseCamControlStatus(camUi);
        }

        /// <summary>
        /// Sets everything a camera needs before preview: its message window, host screen and
        /// region, full-screen form, formats, preview resolution, graph type, pipeline and hardware
        /// flags, and cursor. It also shows or hides the LED and snapshot controls to suit the
        /// device.
        /// </summary>
        private void InitDeivcePreview(FrameClass frame, CamUi camUi)
        {
            //设置相机的消息接受窗口参数

            camUi.HwndUserMsg = frame.UserMsgWnd;
            int i = 0;
            // The host screen is the Index of the last selected display screen, or 0 when none is
            // selected. That index must be valid in Screens.
            foreach (PanelEx screen in this.frame.openCams.DispalyScreens)
            {
                if (screen.Selected == true)
                {
                    i = screen.Index;
                }
            }

            if (this.frame != null)
            {
                if (this.frame.CamMode == SplitMode.OneScreen)
                    frame.openCams.DrawOneScreenFlag = false;
                else
                    frame.openCams.DrawOneScreenFlag = true;
            }
            //镜头的正确显示窗口
            camUi.HwndParent = frame.openCams.Screens[i].Handle;
            camUi.ParentWindow = frame.openCams.Screens[i];
            camUi.PreRegion = frame.openCams.Screens[i].ClientRectangle;

            camUi.WndMode = camUi.WndMode;
                camUi.CallbackUserWndProc = new CallbackDelegateUserWndProc(CallbackDelegateUserWndProc);
            // A new full-screen form is created only when the camera has none or its old one was
            // disposed.
            if (camUi.FullScreenForm == null || camUi.FullScreenForm.IsDisposed)
            {
                camUi.FullScreenForm = new FullScreenForm();
            }

            if (!camUi.IsDevice(camUi.Param.UvcPath))
            {
            }

            camUi.PreviewFormat = "MJPG";
            camUi.SnapFormat = "MJPG";

            // Wired cameras get fixed resolutions for two identifier pairs each, and for one
            // product build. Otherwise the width and height are read from the DefaultCam section
            // of the product's ini file under the settings path and joined with "×": width "1280"
            // and height "720" give "1280×720". On any exception the current resolution is kept.
            if (!camUi.IsDevice("wireless", "cam"))
            {
                try
                {
                    if ((camUi.IsDevice("04f2", "a003")) || (camUi.IsDevice("04f2", "a002")))
                    {
                        camUi.PreviewRes = "2592 × 1944";
                    }
                    else if ( (camUi.IsDevice("0c45", "6366")) || (camUi.IsDevice("0ac8", "c453")))
                    {
                        camUi.PreviewRes = "3264 × 2448";
                    }
                    else if (Application.ProductName == "GlassQM")
                    {
                        camUi.PreviewRes = "2592 × 1944";
                    }
                    else
                    {

                        string temph = oLang.oReadStringFromIni("DefaultCam", "DefaultCamPreviewResH", @Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        string tempw = oLang.oReadStringFromIni("DefaultCam", "DefaultCamPreviewResW", @Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        camUi.PreviewRes = tempw + "×" + temph;
                    }
                }
                catch (Exception)
                {
                    camUi.PreviewRes = camUi.PreviewRes;
                }
                // Wired cameras show the LED controls. The snapshot resolution combo is hidden for
                // the listed devices and shown for all others, and the snapshot file type is
                // always shown.
                videoParam.CkLed.Visible = videoParam.TeLed.Visible = true;
                if (camUi.IsDevice("0603", "8612")
                    || camUi.IsDevice("19ab", "1000")
                    || camUi.IsDevice("19ab", "1010")
                    || camUi.IsDevice("19ab", "1015")
                    || camUi.IsDevice("19ab", "1020")
                    || camUi.IsDevice("04f2", "9507")
                    || camUi.IsDevice("04f2", "3500")
                    || camUi.IsDevice("04f2", "3501")
                    || camUi.IsDevice("04f2", "3502")
                    || camUi.IsDevice("04f2", "3503")
                    || camUi.IsDevice("0603", "4054")
                    || camUi.IsDevice("0603", "4050")
                    || camUi.IsDevice("19ab", "2000")
                    || camUi.IsDevice("19ab", "2010")
                    || camUi.IsDevice("0603", "4052")
                    || camUi.IsDevice("0603", "4060")
                    || camUi.IsDevice("0603", "4061")
                    || camUi.IsDevice("0603", "4062")
                    || camUi.IsDevice("0603", "4063")
                    || camUi.IsDevice("0603", "4064")
                      || camUi.IsDevice("0603", "4065")
                      || camUi.IsDevice("0603", "4090"))
                {
                    videoAdj.CbSnapRes.Visible = videoAdj.Label2.Visible = false;
                }
                else
                {
                    videoAdj.CbSnapRes.Visible = videoAdj.Label2.Visible = true;
                }
                videoAdj.CbSnapFileType.Visible =videoAdj.Label3.Visible = true;
                
            }
            else
            {
                // The wireless camera uses the frame's saved WiFi resolution when one exists, else
                // its own; one product build forces a fixed value. The result is saved back to
                // frame.WiFiPreRs, so the next wireless initialization reuses it. LED and
                // snapshot-resolution controls are hidden.
                if (frame.WiFiPreRs == null)//wifi模式 预览与输出需要保持一致
                {
                    camUi.PreviewRes = camUi.PreviewRes;
                }
                else
                {
                    camUi.PreviewRes = frame.WiFiPreRs;
                }
                if (Application.ProductName == "GlassQM")
                {
                    camUi.PreviewRes = "2592 × 1944";
                }
                frame.WiFiPreRs = camUi.PreviewRes;
                videoParam.CkLed.Visible = videoParam.TeLed.Visible = false;
                videoAdj.CbSnapRes.Visible = videoAdj.Label2.Visible = false;
                videoAdj.CbSnapFileType.Visible = videoAdj.Label3.Visible = true;
            }
            // For the identifier pair in the empty branch, PreGraphType keeps whatever value it
            // already had.
            if ((camUi.IsDevice("04f2", "a003")) || (camUi.IsDevice("04f2", "a002")))
            {
                camUi.PreGraphType = PreGraphType.DynamicEditClip_F1;
            }
            else if ((camUi.IsDevice("0c45", "64ab")))
            {

            }
            else if ((camUi.IsDevice("0c45", "6366")) || (camUi.IsDevice("0ac8", "c453")))
            {
                camUi.PreGraphType = PreGraphType.FrameDynamicEditClip;
            }
            else
            {
                if (Application.ProductName == "KoPa Cam")
                {
                    camUi.PreGraphType = PreGraphType.EditClipDistortion;
                }
                else
                {
                    camUi.PreGraphType = PreGraphType.FrameDynamicEditClip;
                }
            }

            // Pipeline flags: the wireless camera gets None. Devices in the second list, including
            // a VIDPID of "deviceusb", keep their current flags. The third list sets both the
            // pipeline and the hardware flags to None. Every other device gets the four ISP flags
            // combined with bitwise OR.
            if (camUi.IsDevice("wireless", "cam"))
            {
                camUi.ExternalPipeFunction = ExternalPipeFunction.None;
            }

            else if ((camUi.VIDPID == "deviceusb")
                || (camUi.IsDevice("0603", "8612"))
                || (camUi.IsDevice("04f2", "9507")
                || (camUi.IsDevice("04f2", "3500"))
                || (camUi.IsDevice("04f2", "3501"))
                || (camUi.IsDevice("04f2", "3502"))
                || (camUi.IsDevice("04f2", "3503"))
                || (camUi.IsDevice("0603", "4054"))
                || (camUi.IsDevice("0603", "4050"))
                || (camUi.IsDevice("0603", "4052"))
                || (camUi.IsDevice("0603", "4060"))
                || (camUi.IsDevice("0603", "4061"))
                || (camUi.IsDevice("0603", "4062"))
                || (camUi.IsDevice("0603", "4063"))
                || (camUi.IsDevice("0603", "4064"))
                  || (camUi.IsDevice("0603", "4065"))
                  || (camUi.IsDevice("0603", "4090"))
                ))
            {
            }
            else if ((camUi.IsDevice("0ac8", "c453"))
                || (camUi.IsDevice("0c45", "6366"))
                 || (camUi.IsDevice("19ab", "1000"))
                || (camUi.IsDevice("19ab", "1010"))
                || (camUi.IsDevice("19ab", "1015"))
                || (camUi.IsDevice("19ab", "1020"))
                )
            {
                camUi.ExternalPipeFunction = ExternalPipeFunction.None;
                camUi.HardwareFunction = HardwareFunction.None;
            }
            else
            {
                camUi.ExternalPipeFunction = (ExternalPipeFunction.IspDpc | ExternalPipeFunction.IspGamma | ExternalPipeFunction.IspLS | ExternalPipeFunction.IspWhiteBlance);
            }

            // Hardware flags: two identifier pairs get the frame-rate, invert and mirror set. The
            // wireless camera gets the LED set in the listed product builds and the frame-rate set
            // otherwise. Every other device gets the LED set.
            if (camUi.IsDevice("04f2", "300a")
                    || camUi.IsDevice("04f2", "aa01")
                )
            {
                camUi.HardwareFunction = (HardwareFunction.FrameRateFixed | HardwareFunction.ImageSensorInvert | HardwareFunction.ImageSensorMirror);
            }
            else if (camUi.IsDevice("wireless", "cam"))
            {
                if ((Application.ProductName == "Micro Capture")
                    || (Application.ProductName == "KoPa Capture")
                    || (Application.ProductName == "SKYE View")
                    || (Application.ProductName == "JCAM")
                    || (Application.ProductName == "Anyty Microscope")
                    || (Application.ProductName == "petmed")
                    || (Application.ProductName == "FenYe Micro Capture")
                    || (Application.ProductName == "SPI Microscope")
                    || (Application.ProductName == "鑫丽维康"))
                {
                    camUi.HardwareFunction = (HardwareFunction.Led1BrightnessHard | HardwareFunction.Led1FanHard | HardwareFunction.LedOn);
                }
                else
                {
                    camUi.HardwareFunction = (HardwareFunction.FrameRateFixed | HardwareFunction.ImageSensorInvert | HardwareFunction.ImageSensorMirror);
                }
            }
            else
            {
                camUi.HardwareFunction = (HardwareFunction.Led1BrightnessHard | HardwareFunction.Led1FanHard | HardwareFunction.LedOn);
            }

            camUi.CursorFunction = CursorFunction.Hand;
        }

        /// <summary>
        /// Uses the same resolution rules as preview, but reads the snapshot ini keys. The wireless
        /// camera copies PreviewRes, so InitDeivcePreview must run first.
        /// </summary>
        private void InitDeviceSnap(FrameClass frame, CamUi camUi)
        {
            if (!camUi.IsDevice("wireless", "cam"))
            {
                try
                {
                    if ((camUi.IsDevice("04f2", "a003")) || (camUi.IsDevice("04f2", "a002")))
                    {
                        camUi.SnapRes = "2592 × 1944";
                    }
                    else if ((camUi.IsDevice("0c45", "6366")) || (camUi.IsDevice("0ac8", "c453")))
                    {
                        camUi.SnapRes = "3264 × 2448";
                    }
                    else if (Application.ProductName == "GlassQM")
                    {
                        camUi.SnapRes = "2592 × 1944";
                    }
                    else
                    {
                        string tempH = oLang.oReadStringFromIni("DefaultCam", "DefaultCamSnapResH", @Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        string tempW = oLang.oReadStringFromIni("DefaultCam", "DefaultCamSnapResW", @Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        camUi.SnapRes = tempW + "×" + tempH;
                    }
                }
                catch (Exception)
                {
                    camUi.SnapRes = camUi.SnapRes;
                }
            }
            else
            {
                camUi.SnapRes = camUi.PreviewRes;
            }
        }

        #region wifiMSG
        /// <summary>
        /// Sends "led" by UDP to the WiFi camera (frame.WiFiCam) and blocks until a reply arrives;
        /// the success flag is set only after a reply, so with no reply the flag stays false and
        /// the thread waits.
        /// </summary>
        public void Tread_WifiMsgChcek()
        {
            IsWifiMsgChcekOK = false;
            UdpClient udpClientSend = new UdpClient();
            IPAddress broadcast = frame.WiFiCam.Address;
            IPEndPoint ep = new IPEndPoint(broadcast, frame.WiFiCam.Port);
            string ComStatus = "led";
            Byte[] sendBytes = Encoding.ASCII.GetBytes(ComStatus);
            int Status = udpClientSend.Send(sendBytes, sendBytes.Length, ep);
            Thread.Sleep(100);
            // Receive replaces ep with the endpoint that answered. A socket exception from Send or
            // Receive propagates with IsWifiMsgChcekOK still false.
            byte[] remoteData = udpClientSend.Receive(ref ep);
            IsWifiMsgChcekOK = true;
            string recStatus = Encoding.ASCII.GetString(remoteData);
            udpClientSend.Close();
        }
        #endregion
        /// <summary>
        /// The record graph depends only on the device: the wireless camera gets AviNoCom, the two
        /// listed identifier pairs get AviF1, and every other camera gets Avi.
        /// </summary>
        private void InitDeviceRecord(FrameClass frame, CamUi camUi)
        {
            if (camUi.IsDevice("wireless", "cam"))
            {
                camUi.RecordGraphType = RecordGraphType.AviNoCom; //这里只是WiFi录像
            }
            else if ((camUi.IsDevice("04f2", "a003")) || (camUi.IsDevice("04f2", "a002")))
            {//经过编辑的f1暂不支持
                camUi.RecordGraphType = RecordGraphType.AviF1;
            }
            else
            {
                camUi.RecordGraphType = RecordGraphType.Avi;
            }
        }

        #endregion
    }

}
