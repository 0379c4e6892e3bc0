/*
 * Handles the lower-toolbar actions for the selected camera: snapshot, continuous snap and
 * pause/resume from the scan control, zoom steps, rotation by slider, buttons and 90-degree flips,
 * mirror/flip mapping onto the camera's Roll value, and starting and watching an external OCR
 * process. When IsIPCAM_mode is 0, the scan and zoom handlers hand off to IP-camera paths instead.
 * Every rotation change runs in the same order: stop the preview, tear down the graph, rotate and
 * resize the KoWnd canvas, restore the parent window handle, then preview again. Several handlers
 * detach their own change handler while they set a control value in code, then reattach it, so the
 * set does not run the handler again. OCR polling uses a System.Timers.Timer whose callback runs
 * off the UI thread and posts UI changes back through BeginInvoke.
 */
using Microsoft.Win32;
using Veltetec.oComponent;
using Veltetec.oTool;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Media;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using System.Timers;
using System.Windows.Forms;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter
    {

        #region 事件:
        /// <summary>
        /// Chooses an action from the scan control's selected index: 0 takes a snapshot, 1 opens
        /// the continuous-snap dialog, 2 toggles between pausing and resuming the preview. Any
        /// other index does nothing.
        /// </summary>
        private void scanOcr_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With IsIPCAM_mode equal to 0 the IP-camera handler does the work, and none of the
            // local-camera logic below runs.
            if (IsIPCAM_mode == 0)
            {
                IPCam_scanOcr_SelectedIndexChanged();
                return;
            }

            CamUi gCam = frame.SelectedCam;

            if (gCam == null) return;
            ScanOcr sOcr = sender as ScanOcr;
            switch (sOcr.SelectedIndex)
            {
                case 0:

                    // On G3 firmware with HDR checked, EDF_Extue replaces the normal snapshot, so
                    // the folder choice, the sound and the delay below are all skipped.
                    if (IsG3_FW && ck_hdr.Checked)
                    {
                        EDF_Extue();
                    }
                    else
                    {
                        // The folder is chosen by the selected file-type text: ".pdf" goes to the
                        // PDF folder and every other type goes to the picture folder. It must be
                        // set before SnapShot for the capture to land there.
                        if (videoAdj.CbSnapFileType.SelectedItem.ToString() == ".pdf")
                        {
                            gCam.SnapDir = frame.PDFSavePath;
                        }
                        else
                        {
                            gCam.SnapDir = frame.PictureSavePath;
                        }

                        // The shutter sound plays before the shot at every resolution except
                        // 3200×2400. PlaySync blocks the UI thread until the sound ends.
                        if (gCam.SnapRes != "3200×2400")
                        {
                            SoundPlayer simpleSound2 = new SoundPlayer(Application.StartupPath + "\\Res\\SnapVoice.wav");
                            simpleSound2.PlaySync();
                        }

                        gCam.SnapShot();
                        // After a 3200×2400 snapshot the UI thread is held for one more second
                        // before the handler returns.
                        if (gCam.SnapRes == "3200×2400")
                        {
                            System.Threading.Thread.Sleep(1000);
                        }

                    }

                    break;
                case 1:

                    //连拍状态
                    csf = new ContinueSnapForm();
                    // csf is assigned before InitContinueSnap runs, and ShowDialog is modal, so
                    // this handler waits until the continuous-snap dialog closes.
                    InitContinueSnap();
                    csf.ShowDialog();

                    break;
                case 2:

                    // Prefix for the embedded image resource names; each button image below is
                    // loaded by appending a file name to it.
                    string resxmlpath = "oTool.Resources.ScanOcr.";

                    // Previewing leads to a pause and Pausing leads to a resume. Any other status,
                    // such as stopped, leaves everything unchanged.
                    if (gCam.VideoStatus == VideoStatus.Previewing)
                    {
                        // If the preview and snap resolutions differ, the snap resolution is made
                        // equal to the preview's first. The combo box is updated with its change
                        // handler detached so CbSnapRes_SelectedIndexChanged does not fire.
                        // Previewing is then set again, followed by a one-second wait before the
                        // pause.
                        if (gCam.PreviewRes != gCam.SnapRes)
                        {

                            gCam.SnapRes = gCam.PreviewRes;
                            videoAdj.CbSnapRes.SelectedIndexChanged -= new System.EventHandler(this.CbSnapRes_SelectedIndexChanged);
                            videoAdj.CbSnapRes.SelectedItem = gCam.PreviewRes;
                            videoAdj.CbSnapRes.SelectedIndexChanged += new System.EventHandler(this.CbSnapRes_SelectedIndexChanged);
                            gCam.VideoStatus = VideoStatus.Previewing;
                            System.Threading.Thread.Sleep(1000);
                        }

                        gCam.EdgeCheckStatus = EdgeCheckStatus.None;
                        // IsPausing is true only while the VideoStatus assignment runs and is
                        // reset right after it; the resume branch below uses the same bracket.
                        AppSetZentatoId.Variables.IsPausing = true;
                        gCam.VideoStatus = VideoStatus.Pausing;
                        AppSetZentatoId.Variables.IsPausing = false;
                        ((Control)this.theLowerToolbar.ScanOcr.Bt2).Text = oLang.oReadLangFromIni("ScanOcr", "ToolTipText_StartPre");
                        ((oButton)this.theLowerToolbar.ScanOcr.Bt2).ImageDefault = Rs.GetEmbeddedResourceImage(resxmlpath + "startPre_down.png");
                        ((oButton)this.theLowerToolbar.ScanOcr.Bt2).ImageOver = Rs.GetEmbeddedResourceImage(resxmlpath + "startPre_over.png");
                        ((oButton)this.theLowerToolbar.ScanOcr.Bt2).ImageSelect = Rs.GetEmbeddedResourceImage(resxmlpath + "startPre_down.png");
                        ((oButton)this.theLowerToolbar.ScanOcr.Bt2).ImageDisable = Rs.GetEmbeddedResourceImage(resxmlpath + "startPre_disable.png");
                        if (objectTool.Visible) objectTool.Enabled = false;

                        // If a KoWnd exists, its view handle becomes the target for system
                        // messages and it is put in mode 1, which per its own note has no
                        // function, so zoom, drag and rotate are off while paused.
                        if (gCam.KoWnd != null)
                        {
                            gCam.HwndSystemMsg = (IntPtr)gCam.KoWnd.KoGetViewHWnd(); //获取kowin的句柄
                            gCam.KoWnd.KoSetFunctionMode(1);// 1是无功能 0是缩放 2拖动 3旋转
                        }

                        stopPreview_Enabled_Falsh();
                    }
                    else if (gCam.VideoStatus == VideoStatus.Pausing)
                    {
                        // Resume branch: objectTool is re-enabled when it is visible, undoing the
                        // disable done in the pause branch.
                        if (objectTool.Visible) objectTool.Enabled = true;

                        AppSetZentatoId.Variables.IsPausing = true;
                        gCam.VideoStatus = VideoStatus.Previewing;
                        AppSetZentatoId.Variables.IsPausing = false;

                        ((Control)this.theLowerToolbar.ScanOcr.Bt2).Text = oLang.oReadLangFromIni("ScanOcr", "ToolTipText_bt2");
                        ((oButton)this.theLowerToolbar.ScanOcr.Bt2).ImageDefault = Rs.GetEmbeddedResourceImage(resxmlpath + "pauhpre_default.png");
                        ((oButton)this.theLowerToolbar.ScanOcr.Bt2).ImageOver = Rs.GetEmbeddedResourceImage(resxmlpath + "pauhpre_over.png");
                        ((oButton)this.theLowerToolbar.ScanOcr.Bt2).ImageSelect = Rs.GetEmbeddedResourceImage(resxmlpath + "pauhpre_down.png");
                        ((oButton)this.theLowerToolbar.ScanOcr.Bt2).ImageDisable = Rs.GetEmbeddedResourceImage(resxmlpath + "pauhpre_disable.png");

                        // The edge-check status and snapshot region are set again from the first
                        // checked clip option, in this order: no clip, single, multiple, manual
                        // single. If none is checked, the status stays None as the pause branch
                        // left it.
                        if (videoAdj.CkNoClip.Checked)
                        {
                            if (frame.SelectedCam.EdgeCheckStatus != EdgeCheckStatus.None) frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.None;
                            if (frame.SelectedCam.SnapShotRegion != SnapShotRegion.Full) frame.SelectedCam.SnapShotRegion = SnapShotRegion.Full;//全画面
                        }
                        else if (videoAdj.CkSingleClip.Checked)
                        {
                            if (frame.SelectedCam.EdgeCheckStatus != EdgeCheckStatus.Auto) frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.Auto;
                            if (frame.SelectedCam.SnapShotRegion != SnapShotRegion.SingleClip) frame.SelectedCam.SnapShotRegion = SnapShotRegion.SingleClip;//单个图像
                        }
                        else if (videoAdj.CkMutilClip.Checked)
                        {
                            if (frame.SelectedCam.EdgeCheckStatus != EdgeCheckStatus.Auto) frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.Auto;
                            if (frame.SelectedCam.SnapShotRegion != SnapShotRegion.MutilClip) frame.SelectedCam.SnapShotRegion = SnapShotRegion.MutilClip;//多个图像
                        }
                        else if (videoAdj.CkManualSingleClip.Checked)
                        {
                            // In manual single-clip mode, messages go to the video window and the
                            // cursor becomes Hand. The status ends as Manual whatever it was
                            // before.
                            frame.SelectedCam.HwndSystemMsg = frame.SelectedCam.HwndVideo;
                            frame.SelectedCam.CursorFunction = CursorFunction.Hand;
                            if (frame.SelectedCam.EdgeCheckStatus != EdgeCheckStatus.Auto) frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.Auto;
                            if (frame.SelectedCam.EdgeCheckStatus != EdgeCheckStatus.Manual) frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.Manual;//手动图像
                            if (frame.SelectedCam.SnapShotRegion != SnapShotRegion.SingleClip) frame.SelectedCam.SnapShotRegion = SnapShotRegion.SingleClip;//单个图像

                        }

                        RePreview_Enabled_true();
                    }
                    break;
            }
        }

        /// <summary>
        /// A PDF file type is refused with message 35. Otherwise the OpenOcr flag is set, a
        /// snapshot is taken, the wait indicator is shown, and a one-second repeating timer starts
        /// to watch for the OCR process.
        /// </summary>
        private void RunOneOCR()
        {
            if (videoAdj.CbSnapFileType.Text == ".pdf")
            {
                MsgFromIni2(35); //套打OCR不支持PDF文档！
            }
            else
            {
                OpenOcr = true;
                frame.SelectedCam.SnapShot();
                pbOCRwait.Visible = true;
                // A new timer is created on each call, so the removal finds no handler on it and
                // only the += attaches CheckOCRprocess. With AutoReset true it fires every second
                // until CheckOCRprocess disables it.
                CheckOCR = new System.Timers.Timer(1000);
                CheckOCR.Elapsed -= new System.Timers.ElapsedEventHandler(CheckOCRprocess);
                CheckOCR.Elapsed += new ElapsedEventHandler(CheckOCRprocess);
                CheckOCR.AutoReset = true;
                CheckOCR.Enabled = true;
            }
        }

        /// <summary>
        /// Runs on a timer thread. It scans all processes for one named "OCR". If one is found, it
        /// blocks, checking HasExited each second until that process ends, then disables the timer.
        /// If none is found, the timer stays enabled and the next tick scans again. In both cases
        /// the wait indicator is hidden afterwards.
        /// </summary>
        private void CheckOCRprocess(object source, ElapsedEventArgs e)
        {
            Process[] p = Process.GetProcesses();
            foreach (Process i in p)
            {
                if (i.ProcessName == "OCR")
                {

                    while (!i.HasExited)
                    {
                        Thread.Sleep(1000);
                    }
                    CheckOCR.Enabled = false;
                    break;
                }
            }
            // BeginInvoke moves the visibility change onto the UI thread that owns pbOCRwait,
            // because this callback runs on a timer thread.
            this.BeginInvoke((MethodInvoker)delegate { pbOCRwait.Visible = false; });

        }

        /// <summary>
        /// 隐藏一次走OCR
        /// </summary>
        public void OcrStart()
        {
            // Runs OCR once without showing it. If OCR.EXE is missing it returns at once.
            // Otherwise it sets HiddenOCR, registers the component DLL silently, starts OCR
            // through RunCmd with the bundled image and the current language file name, waits five
            // seconds, then kills the first process named "OCR". Any exception is swallowed, so a
            // failure leaves no visible trace.
            try
            {
                if (!File.Exists(Application.StartupPath + "\\OCR\\OCR.EXE"))
                {
                    return;
                }

                HiddenOCR = true;

                // regsvr32 /s registers the DLL without dialogs, and the quotes keep a startup
                // path containing spaces as one argument. Process.Start does not wait for it to
                // finish, so the fixed one-second sleep is the only gap before OCR starts.
                Process.Start("regsvr32.exe", "/s " + "\"" + Application.StartupPath + "\\OCR\\VisualComponentsX.dll\"");
                System.Threading.Thread.Sleep(1000);
                string imgurl = Application.StartupPath + "\\Res\\ocr.jpg";
                string langmode = frame.LangFileName;
                // The arguments go to RunCmd in this order: a fixed first token, the image path,
                // two "NO" values and the language file name.
                string[] cmd = new string[] { "bjdcbxl33-#3", imgurl, "NO", "NO", langmode };
                RunCmd(cmd);

                // The five-second sleep is the whole time OCR gets. After it, the first process
                // named "OCR" is killed whether or not it has finished; the break means only one
                // such process is stopped.
                System.Threading.Thread.Sleep(5000);
                //等待OCR处理完毕
                Process[] p = Process.GetProcesses();
                string pname = "OCR";
                foreach (Process i in p)
                {
                    if (i.ProcessName == pname)
                    {
                        i.Kill();
                        break;
                    }
                }
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Zooms an IP camera in steps of 5, clamped to the range 5 to 600. For example, 8 minus 5
        /// gives 3, which clamps to 5, and 598 plus 5 gives 603, which clamps to 600. Each step
        /// sends the value through IPCamZoomValue to pb_SSKDK0, stores it in old_IPCam_ZoomValue
        /// and shows it as a percentage.
        /// </summary>
        private void IPCam_ZoomControl()
        {
            ZoomControl zc = theLowerToolbar.ZoomControl;

            // sharddata stays 0 and is passed unchanged as the second argument in both branches.
            int sharddata = 0;

            switch (zc.SelectedIndex)
            {
                case 0://-
                    videoInfo[0].ZoomValue = videoInfo[0].ZoomValue - 5;

                    if (videoInfo[0].ZoomValue < 5) { videoInfo[0].ZoomValue = 5; }

                    IPCamZoomValue(videoInfo[0].ZoomValue, sharddata, pb_SSKDK0);

                    old_IPCam_ZoomValue = videoInfo[0].ZoomValue;

                    // The zoom label is hidden, restyled in the current font face at 35 points and
                    // brought to the front. It is shown again only after its text is updated, so
                    // the new percentage appears on top.
                    this.spEx3.Panel1.Controls.Add(IPCam_lbZoom);
                    this.IPCam_lbZoom.Visible = false;
                    this.IPCam_lbZoom.Text = videoInfo[0].ZoomValue.ToString() + "%";
                    this.IPCam_lbZoom.Font = new System.Drawing.Font(frame.CurFont.Name, 35F);
                    this.IPCam_lbZoom.BringToFront();
                    this.t_zoomdisp.Text = videoInfo[0].ZoomValue.ToString() + "%";
                    this.IPCam_lbZoom.Visible = true;

                    break;

                case 1://+
                    videoInfo[0].ZoomValue = videoInfo[0].ZoomValue + 5;

                    if (videoInfo[0].ZoomValue > 600) { videoInfo[0].ZoomValue = 600; }

                    IPCamZoomValue(videoInfo[0].ZoomValue, sharddata, pb_SSKDK0);

                    old_IPCam_ZoomValue = videoInfo[0].ZoomValue;

                    this.spEx3.Panel1.Controls.Add(IPCam_lbZoom);
                    this.IPCam_lbZoom.Visible = false;
                    this.IPCam_lbZoom.Text = videoInfo[0].ZoomValue.ToString() + "%";
                    this.IPCam_lbZoom.Font = new System.Drawing.Font(frame.CurFont.Name, 35F);
                    this.IPCam_lbZoom.BringToFront();
                    this.t_zoomdisp.Text = videoInfo[0].ZoomValue.ToString() + "%";
                    this.IPCam_lbZoom.Visible = true;
                    break;
            }
        }

        /// <summary>
        /// Zooms a local camera and does nothing while paused. Index 0 asks for the current rate
        /// minus 1 when the rate is above 5; index 1 asks for plus 1 when it is below 600. Both are
        /// anchored at (0,0). At 5 zoom-out stops, and at 599 zoom-in reaches 600 and then stops.
        /// </summary>
        private void ZoomControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (IsIPCAM_mode == 0)
            {
                IPCam_ZoomControl();
                return;
            }

            CamUi camUi = frame.SelectedCam;
            if (camUi == null) return;

            if (camUi.VideoStatus == VideoStatus.Pausing) return;

            ZoomControl zc = sender as ZoomControl;

            switch (zc.SelectedIndex)
            {
                case 0:
                    //缩小
                    if (camUi == null) return;
                    if (frame.SelectedCam.GetZoomRateToKodraw > 5)
                    {
                        System.Drawing.Point p = new System.Drawing.Point(0, 0);
                        oDshowEx.ZoomToAnyRate(camUi.DevPtr, p, frame.SelectedCam.GetZoomRateToKodraw - 1);
                    }
                    break;
                case 1:
                    //放大
                    if (camUi == null) return;
                    if (frame.SelectedCam.GetZoomRateToKodraw < 600)
                    {
                        System.Drawing.Point p = new System.Drawing.Point(0, 0);
                        oDshowEx.ZoomToAnyRate(camUi.DevPtr, p, frame.SelectedCam.GetZoomRateToKodraw + 1);
                    }
                    break;
            }
        }

        /// <summary>
        /// Copies the Tezoom slider value straight into the camera's Zoom.Val; no range check is
        /// done here.
        /// </summary>
        private void Tezoom_ValueChaned(object sender, EventArgs e)
        {

            CamUi camUi = frame.SelectedCam;
            if (camUi == null) return;
            camUi.Zoom.Val = theLowerToolbar.Tezoom.Value;
        }

        /// <summary>
        /// Keeps at most one move form open: it returns while an existing one is not disposed.
        /// Otherwise it builds a new form, runs VideoImageMoveFormInit before showing it, and shows
        /// it without blocking.
        /// </summary>
        private void btVideoImageMove_MouseDown(object sender, EventArgs e)
        {
            CamUi gCam = frame.SelectedCam;
            if (gCam == null) return;
            if (VideoImageMoveform != null)
                if (!VideoImageMoveform.IsDisposed)
                    return;

            VideoImageMoveform = new VideoImageMoveForm();
            VideoImageMoveFormInit();
            VideoImageMoveform.Show();

        }
        #region ViedoRotate
        /// <summary>
        /// Lowers the rotation by 30 degrees and rebuilds the preview at the rotated canvas size.
        /// It assumes SelectedCam and its KoWnd are set. The slider is updated with
        /// teRotate_ValueChaned detached, so this rebuild is not repeated by that handler.
        /// </summary>
        private void BtRotateLess_Click(object sender, EventArgs e)
        {
            frame.SelectedCam.VideoStatus = VideoStatus.Stoping;
            frame.SelectedCam.TearDownGraph();

            // The angle is not wrapped here: for example, −170 becomes −200 and is given to the
            // slider and to KoWnd as it is.
            int valueint = theLowerToolbar.TeRotate.Value - 30;
            theLowerToolbar.TeRotate.TrackValueChaned -= new System.EventHandler(teRotate_ValueChaned);
            theLowerToolbar.TeRotate.Value = valueint;
            theLowerToolbar.BtVideoRotate.BtRotateValueTxt.Text = valueint.ToString();
            theLowerToolbar.TeRotate.TrackValueChaned += new System.EventHandler(teRotate_ValueChaned);

            // KoGetRotateSize returns text in the form "width,height", for example "800,600",
            // which parses to 800 and 600. int.Parse throws if either part is not an integer, and
            // a missing comma makes canvas[1] throw.
            string canvassize = frame.SelectedCam.KoWnd.KoGetRotateSize(valueint);
            string[] canvas = canvassize.Split(',');

            int canvaswidth;
            canvaswidth = int.Parse(canvas[0].ToString());

            int canvasheight;
            canvasheight = int.Parse(canvas[1].ToString());

            frame.SelectedCam.KoWnd.KoCanvasRotate(valueint);
            frame.SelectedCam.KoWnd.KoSetCanvasSize(canvaswidth, canvasheight);
            // The parent handle is set to the handle of whichever of the first two screens hosts
            // the camera. A camera hosted anywhere else keeps its current HwndParent.
            if (frame.SelectedCam.ParentWindow == frame.openCams.Screens[0])
            {
                frame.SelectedCam.HwndParent = frame.openCams.Screens[0].Handle;
            }
            else if (frame.SelectedCam.ParentWindow == frame.openCams.Screens[1])
            {
                frame.SelectedCam.HwndParent = frame.openCams.Screens[1].Handle;
            }

            frame.SelectedCam.SetPreviewSourceRenderSize(canvaswidth, canvasheight);
            frame.SelectedCam.VideoStatus = VideoStatus.Previewing;
        }

        /// <summary>
        /// Same steps as the minus button, but raises the angle by 30 degrees, for example from 160
        /// to 190, with no wrapping.
        /// </summary>
        private void BtRotateAdd_Click(object sender, EventArgs e)
        {
            frame.SelectedCam.VideoStatus = VideoStatus.Stoping;
            frame.SelectedCam.TearDownGraph();

            int valueint = theLowerToolbar.TeRotate.Value + 30;

            theLowerToolbar.TeRotate.TrackValueChaned -= new System.EventHandler(teRotate_ValueChaned);
            theLowerToolbar.TeRotate.Value = valueint;
            theLowerToolbar.BtVideoRotate.BtRotateValueTxt.Text = valueint.ToString();
            theLowerToolbar.TeRotate.TrackValueChaned += new System.EventHandler(teRotate_ValueChaned);

            string canvassize = frame.SelectedCam.KoWnd.KoGetRotateSize(valueint);
            string[] canvas = canvassize.Split(',');

            int canvaswidth;
            canvaswidth = int.Parse(canvas[0].ToString());

            int canvasheight;
            canvasheight = int.Parse(canvas[1].ToString());


            frame.SelectedCam.KoWnd.KoCanvasRotate(valueint);
            frame.SelectedCam.KoWnd.KoSetCanvasSize(canvaswidth, canvasheight);
            if (frame.SelectedCam.ParentWindow == frame.openCams.Screens[0])
            {
                frame.SelectedCam.HwndParent = frame.openCams.Screens[0].Handle;
            }
            else if (frame.SelectedCam.ParentWindow == frame.openCams.Screens[1])
            {
                frame.SelectedCam.HwndParent = frame.openCams.Screens[1].Handle;
            }

            frame.SelectedCam.SetPreviewSourceRenderSize(canvaswidth, canvasheight);
            frame.SelectedCam.VideoStatus = VideoStatus.Previewing;
        }

        private void ViedoTeRotate_ValueChaned(object sender, EventArgs e)
        {
            CamUi gCam = frame.SelectedCam;
            if (gCam == null) return;

            // Copies the video track bar's value onto TeRotate. teRotate_ValueChaned detaches this
            // handler while it copies the value back, so the two bars do not update each other in
            // a loop.
            theLowerToolbar.TeRotate.Value = theLowerToolbar.VideoTeRotate.TrackEditBarEx1.Value;
        }

        /// <summary>
        /// Main rotation handler. It sets IsTeRotateing for the rebuild and stores the angle per
        /// selected display panel. It rebuilds the preview at the rotated canvas size, realigns
        /// KoWnd with the video window, resets and then reapplies edge checking, and refreshes
        /// which controls can be used. It also syncs the second track bar and re-enables flip and
        /// mirror.
        /// </summary>
        private void teRotate_ValueChaned(object sender, EventArgs e)
        {
            CamUi gCam = frame.SelectedCam;
            if (gCam == null) return;
            if (frame.SelectedCam.KoWnd == null) return;
            AppSetZentatoId.Variables.IsTeRotateing = true;
            // For LED-capable devices outside the two excluded IDs, the current LED value is saved
            // before the rebuild. The same condition starts the Tread_LedSetting thread at the
            // end.
            if (frame.SelectedCam.LedValue.Support == 1 && !frame.SelectedCam.IsDevice("04f2", "a007") && !frame.SelectedCam.IsDevice("04f2", "a011"))
                frame.CurrentLEDValue = gCam.LedValue.Val;
            bool isOpenAdj = false;//如果是全开才设置为640X480
            //如果是全开模式，将其设置成640X480
            if (gCam.SnapRes == "3200×2400")
            {
                isOpenAdj = true;
                gCam.SnapRes = videoAdj.CbSnapRes.Items[0].ToString();
                System.Threading.Thread.Sleep(200);
            }
            Flip flip = this.theLowerToolbar.Flip;
            FitMirror fitMirror = this.theLowerToolbar.FitMirror;


            // 0 > 0 is false, so flip and mirror are disabled during the rebuild; later 1 > 0
            // enables them again.
            Boolean hasFlip = 0 > 0;


            fitMirror.Enabled = flip.Enabled = hasFlip;

            int target = 0;

            // target becomes the Index of the last selected panel in the list. If no panel is
            // selected it stays 0.
            foreach (PanelEx panel in frame.openCams.DispalyScreens)
            {
                if (panel.Selected == true)
                {
                    target = panel.Index;
                }
            }
            frame.VideoRotateDegree[target] = theLowerToolbar.TeRotate.Value;

            string canvassize = frame.SelectedCam.KoWnd.KoGetRotateSize(frame.VideoRotateDegree[target]);
            string[] canvas = canvassize.Split(',');

            int canvaswidth;
            canvaswidth = int.Parse(canvas[0].ToString());

            int canvasheight;
            canvasheight = int.Parse(canvas[1].ToString());

            // ZentatoId is read from the device's image-processing id before the graph is stopped
            // and torn down.
            AppSetZentatoId.Variables.ZentatoId = oDshowEx.GetImageProcId(gCam.DevPtr);
            frame.SelectedCam.VideoStatus = VideoStatus.Stoping;
            frame.SelectedCam.TearDownGraph();
            frame.SelectedCam.KoWnd.KoCanvasRotate(frame.VideoRotateDegree[target]);
            frame.SelectedCam.KoWnd.KoSetCanvasSize(canvaswidth, canvasheight);
            frame.SelectedCam.PreviewSourceRenderSize = new Size(canvaswidth, canvasheight);

            if (gCam.ParentWindow == frame.openCams.Screens[0])
            {
                frame.SelectedCam.HwndParent = frame.openCams.Screens[0].Handle;
            }
            else if (gCam.ParentWindow == frame.openCams.Screens[1])
            {
                frame.SelectedCam.HwndParent = frame.openCams.Screens[1].Handle;
            }
            frame.SelectedCam.VideoStatus = VideoStatus.Previewing;
            AppSetZentatoId.Variables.IsTeRotateing = false;

            //修正调整角度并预览时 对内容边缘标线引起边缘检查黑框位置错误的问题
            IntPtr CurPtr;
            Rectangle CurWinRect = new Rectangle();
            Point LocationPoint;
            Point CurSetPoint;

            // Places the KoWnd overlay at the video window's top-left corner, converted to client
            // coordinates of the first selected screen and moved one pixel up and left. For
            // example, screen (300,200) with a client origin at (100,50) gives (200,150), and then
            // (199,149). Only the rectangle's location is used.
            CurPtr = frame.SelectedCam.HwndVideo;
            CurWinRect = new Rectangle(0, 0, 0, 0);
            GetWindowRect(CurPtr, ref CurWinRect);
            CurSetPoint = frame.openCams.SelectedScreens[0].PointToClient(CurWinRect.Location);
            CurSetPoint.X = CurSetPoint.X - 1;
            CurSetPoint.Y = CurSetPoint.Y - 1;
            frame.SelectedCam.KoWnd.Location = CurSetPoint;

            //将边框检测置为全画面
            frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.None;
            frame.SelectedCam.SnapShotRegion = SnapShotRegion.Full;//全画面

            //调整角度后 将边框检查设置成之前状态
            #region[边框检查代码]
            if (videoAdj.CkNoClip.Checked)
            {
                if (frame.SelectedCam.EdgeCheckStatus != EdgeCheckStatus.None) frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.None;
                if (frame.SelectedCam.SnapShotRegion != SnapShotRegion.Full) frame.SelectedCam.SnapShotRegion = SnapShotRegion.Full;//全画面
            }
            else if (videoAdj.CkSingleClip.Checked)
            {
                if (frame.SelectedCam.EdgeCheckStatus != EdgeCheckStatus.Auto) frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.Auto;
                if (frame.SelectedCam.SnapShotRegion != SnapShotRegion.SingleClip) frame.SelectedCam.SnapShotRegion = SnapShotRegion.SingleClip;//单个图像
            }
            else if (videoAdj.CkMutilClip.Checked)
            {
                if (frame.SelectedCam.EdgeCheckStatus != EdgeCheckStatus.Auto) frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.Auto;
                if (frame.SelectedCam.SnapShotRegion != SnapShotRegion.MutilClip) frame.SelectedCam.SnapShotRegion = SnapShotRegion.MutilClip;//多个图像
            }
            else if (videoAdj.CkManualSingleClip.Checked)
            {
                frame.SelectedCam.HwndSystemMsg = frame.SelectedCam.HwndVideo;
                frame.SelectedCam.CursorFunction = CursorFunction.Hand;
                if (frame.SelectedCam.EdgeCheckStatus != EdgeCheckStatus.Auto) frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.Auto;
                if (frame.SelectedCam.EdgeCheckStatus != EdgeCheckStatus.Manual) frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.Manual;//手动图像
                if (frame.SelectedCam.SnapShotRegion != SnapShotRegion.SingleClip) frame.SelectedCam.SnapShotRegion = SnapShotRegion.SingleClip;//单个图像
            }
            #endregion
            // FindControl runs over three containers: the object tool, the document object tool
            // and the tab page.
            FindControl(objectTool);//根据转动角度不同逐个设置整体控件的可操作性
            FindControl(DocobjectTool);
            FindControl(tabPage);
            // The cursor is set to Arrow after the checkbox block, so it replaces the Hand cursor
            // that the manual single-clip branch sets.
            gCam.CursorFunction = CursorFunction.Arrow;
            // The second track bar is updated with ViedoTeRotate_ValueChaned detached, so setting
            // it does not write back into TeRotate.
            theLowerToolbar.VideoTeRotate.TrackEditBarEx1.TrackValueChaned -= new System.EventHandler(ViedoTeRotate_ValueChaned);
            theLowerToolbar.VideoTeRotate.TrackEditBarEx1.Value = theLowerToolbar.TeRotate.Value;
            theLowerToolbar.VideoTeRotate.TrackEditBarEx1.TrackValueChaned += new System.EventHandler(ViedoTeRotate_ValueChaned);
            flip = this.theLowerToolbar.Flip;
            fitMirror = this.theLowerToolbar.FitMirror;


            hasFlip = 1 > 0;

            fitMirror.Enabled = hasFlip;
            flip.Enabled = hasFlip;

            // Sets the snap resolution back to 3200×2400 if it was lowered for the rebuild.
            if (isOpenAdj)
            {
                gCam.SnapRes = "3200×2400";
                isOpenAdj = false;
            }
            //猪八戏特殊处理
            if (frame.SelectedCam.LedValue.Support == 1 && !frame.SelectedCam.IsDevice("04f2", "a007") && !frame.SelectedCam.IsDevice("04f2", "a011"))
            {
                // The LED setting runs on its own thread and is not waited for, so this handler
                // returns while that thread runs.
                Thread thr = new Thread(new System.Threading.ThreadStart(Tread_LedSetting));
                thr.Start();
            }
        }

        private void tmrAFtrue_Tick(object sender, EventArgs e)
        {
            // Runs once: it enables the scan and record controls, then stops and disposes the
            // timer so it does not fire again.
            theLowerToolbar.ScanOcr.Enabled = theLowerToolbar.Record.Enabled = true;
            trmAFtrue.Stop();
            trmAFtrue.Dispose();
        }

        private void AfOK_Tick(object sender, EventArgs e)
        {
            CamUi gCam = frame.SelectedCam;
            if (gCam == null) return;
            // Runs once: it sets the focus flag to 2 and unchecks auto AF with
            // Ckautoaf_CheckedChanged detached, so the uncheck does not run that handler. It then
            // enables BtTraf and stops and disposes AfOK.
            frame.SelectedCam.Focus.Flag = 2;
            videoParam.Ckautoaf.CheckedChanged -= new System.EventHandler(this.Ckautoaf_CheckedChanged);
            videoParam.Ckautoaf.Checked = false;
            videoParam.Ckautoaf.CheckedChanged += new System.EventHandler(this.Ckautoaf_CheckedChanged);
            theLowerToolbar.BtTraf.Enabled = true;
            AfOK.Stop();
            AfOK.Dispose();
        }

        private void ProScopeButtonTimer_Tick(object sender, EventArgs e)
        {
            CamUi gCam = frame.SelectedCam;
            if (gCam == null) return;

            // On each tick with a selected camera and the matching product name, the button
            // callback is registered and detection starts again. Without a selected camera the
            // tick returns before the interval is set to 1000 ms.
            if (Application.ProductName == "Proscope Capture")
            {
                RegisterCallbackForButtonPress(ProScopeButtonCallback);
                StartButtonPressDetection();
            }

            ProScopeButtonTimer.Interval = 1000;
        }

        /// <summary>
        /// Rotates by 90 degrees and keeps the angle in the range −180 to 180, doing nothing while
        /// paused. Index 0 subtracts 90: for example, −120 gives −210, which wraps to 360 − 210 =
        /// 150. Index 1 adds 90: for example, 150 gives 240, which wraps to −360 + 240 = −120.
        /// </summary>
        private void Flit_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            CamUi gCam = frame.SelectedCam;
            if (gCam == null) return;
            if (gCam.VideoStatus == VideoStatus.Pausing) return;


            Flip flit = sender as Flip;

            int valueint = 0;
            switch (flit.SelectedIndex)
            {
                case 0:
                    valueint = theLowerToolbar.TeRotate.Value - 90;
                    if (valueint < -180)
                    {
                        theLowerToolbar.TeRotate.Value = 360 - Math.Abs(valueint);
                    }
                    else
                    {
                        theLowerToolbar.TeRotate.Value = theLowerToolbar.TeRotate.Value - 90;
                    }

                    break;
                case 1:
                    valueint = theLowerToolbar.TeRotate.Value + 90;
                    if (valueint > 180)
                    {
                        theLowerToolbar.TeRotate.Value = -360 + Math.Abs(valueint);
                    }
                    else
                    {
                        theLowerToolbar.TeRotate.Value = theLowerToolbar.TeRotate.Value + 90;
                    }
                    break;
            }
        }
        /// <summary>
        /// 图像配置
        /// </summary>
        /// <param name="bMirror">true镜像，false是翻转</param>
        private void SetVideoMF(bool bMirror)
        {

            // Picks mirror or flip from frame.videoDegree. At 0 or 180 degrees the request is
            // applied as asked; at 90 or 270 degrees mirror and flip swap. Any other angle changes
            // nothing.
            if (bMirror)
            {
                if (frame.videoDegree == 0 || frame.videoDegree == 180)
                {
                    SetMirror();
                }
                else if (frame.videoDegree == 90 || frame.videoDegree == 270)
                {
                    SetFlip();
                }
            }
            else
            {
                if (frame.videoDegree == 0 || frame.videoDegree == 180)
                {
                    SetFlip();
                }
                else if (frame.videoDegree == 90 || frame.videoDegree == 270)
                {
                    SetMirror();
                }
            }
        }
        /// <summary>
        /// 设置镜像，旋转0度和180度的情况
        /// </summary>
        private void SetMirror()
        {
            CamUi gCam = frame.SelectedCam;
            if (gCam == null) return;
            // Changes Roll.Val using one of three tables. For the sixteen listed devices: 0↔3,
            // 1↔2, and −2→0. For G3 firmware: 0↔2, 1↔3, and −2→1. For all others: 0↔1, −1↔2, and
            // −2→−1. Values outside the chosen table are left unchanged.
            if ((gCam.IsDevice("0603", "8612")) || (gCam.IsDevice("04f2", "9507")) || (gCam.IsDevice("04f2", "3500")) || (gCam.IsDevice("04f2", "3501")) || (gCam.IsDevice("04f2", "3502")) || (gCam.IsDevice("04f2", "3503")) || (frame.SelectedCam.IsDevice("0603", "4054")) || (frame.SelectedCam.IsDevice("0603", "4050")) || (frame.SelectedCam.IsDevice("0603", "4052")) || (frame.SelectedCam.IsDevice("0603", "4060")) || (frame.SelectedCam.IsDevice("0603", "4061")) || (frame.SelectedCam.IsDevice("0603", "4062")) || (frame.SelectedCam.IsDevice("0603", "4063")) || (frame.SelectedCam.IsDevice("0603", "4064")) || (frame.SelectedCam.IsDevice("0603", "4065")) || (frame.SelectedCam.IsDevice("0603", "4090")))
            {
                switch (gCam.Roll.Val)
                {
                    case 0:
                        gCam.Roll.Val = 3;
                        break;
                    case 2:
                        gCam.Roll.Val = 1;
                        break;
                    case 1:
                        gCam.Roll.Val = 2;
                        break;
                    case -2:
                    case 3:
                        gCam.Roll.Val = 0;
                        break;
                }
            }
            else if (IsG3_FW)
            {
                switch (gCam.Roll.Val)
                {
                    case 0:
                        gCam.Roll.Val = 2;
                        break;
                    case 2:
                        gCam.Roll.Val = 0;
                        break;
                    case 1:
                        gCam.Roll.Val = 3;
                        break;
                    case -2:
                    case 3:
                        gCam.Roll.Val = 1;
                        break;
                }
            }
            else
            {
                switch (gCam.Roll.Val)
                {
                    case 0:
                        gCam.Roll.Val = 1;
                        break;
                    case 1:
                        gCam.Roll.Val = 0;
                        break;
                    case -1:
                        gCam.Roll.Val = 2;
                        break;
                    case -2:
                    case 2:
                        gCam.Roll.Val = -1;
                        break;
                }
            }
        }

        /// <summary>
        /// 设置上下反转，旋转0度和180
        /// </summary>
        private void SetFlip()
        {

            CamUi gCam = frame.SelectedCam;
            if (gCam == null) return;
            // Uses the same sixteen device IDs as SetMirror, with its own tables. For the listed
            // devices: 0↔1, 2↔3, and −2→2. For G3 firmware: 0↔3, 1↔2, and −2→0. For all others:
            // 0↔−1, 1↔2, and −2→1. Values outside the chosen table are left unchanged.
            if ((gCam.IsDevice("0603", "8612")) || (gCam.IsDevice("04f2", "9507")) || (gCam.IsDevice("04f2", "3500")) || (gCam.IsDevice("04f2", "3501")) || (gCam.IsDevice("04f2", "3502")) || (gCam.IsDevice("04f2", "3503")) || (frame.SelectedCam.IsDevice("0603", "4054")) || (frame.SelectedCam.IsDevice("0603", "4050")) || (frame.SelectedCam.IsDevice("0603", "4052")) || (frame.SelectedCam.IsDevice("0603", "4060")) || (frame.SelectedCam.IsDevice("0603", "4061")) || (frame.SelectedCam.IsDevice("0603", "4062")) || (frame.SelectedCam.IsDevice("0603", "4063")) || (frame.SelectedCam.IsDevice("0603", "4064")) || (frame.SelectedCam.IsDevice("0603", "4065")) || (frame.SelectedCam.IsDevice("0603", "4090")))
            {
                switch (gCam.Roll.Val)
                {
                    case 0:
                        gCam.Roll.Val = 1;
                        break;
                    case 2:
                        gCam.Roll.Val = 3;
                        break;
                    case 1:
                        gCam.Roll.Val = 0;
                        break;
                    case -2:
                    case 3:
                        gCam.Roll.Val = 2;
                        break;
                }
            }
            else if (IsG3_FW)
            {
                switch (gCam.Roll.Val)
                {
                    case 0:
                        gCam.Roll.Val = 3;
                        break;
                    case 2:
                        gCam.Roll.Val = 1;
                        break;
                    case 1:
                        gCam.Roll.Val = 2;
                        break;
                    case -2:
                    case 3:
                        gCam.Roll.Val = 0;
                        break;
                }
            }
            else
            {
                switch (gCam.Roll.Val)
                {
                    case 0:
                        gCam.Roll.Val = -1;
                        break;
                    case 1:
                        gCam.Roll.Val = 2;
                        break;
                    case -1:
                        gCam.Roll.Val = 0;
                        break;
                    case -2:
                    case 2:
                        gCam.Roll.Val = 1;
                        break;
                }
            }
        }
        //调用fw的图像上下、左右翻转
        public bool SetFilpMirror(string picUrl, int timeOut, string filpValue, string mirrorValue)
        {
            bool flag = false;
            try
            {
                // Sends a GET to picUrl over HTTP/1.0 without keep-alive; timeOut is in
                // milliseconds. It returns true once the response body has been read to the end,
                // and the body text is then discarded.
                string url = picUrl;
                HttpWebRequest req = (HttpWebRequest)HttpWebRequest.Create(url);
                req.Method = "GET";
                req.ContentType = "text/html;charset=UTF-8";
                req.KeepAlive = false;
                req.ProtocolVersion = HttpVersion.Version10;
                req.Timeout = timeOut;

                bool result = true;
                // GetResponse throws WebException on a timeout or an error status. The catch turns
                // that, and any other exception, into a false result.
                HttpWebResponse rsp = (HttpWebResponse)req.GetResponse();
                StreamReader sr = new StreamReader(rsp.GetResponseStream(), result);
                string content = sr.ReadToEnd();
                rsp.Close();
                flag = true;
                return flag;

            }
            catch (Exception)
            {
                return flag;
            }
        }
        #endregion

        #endregion
    }
}
