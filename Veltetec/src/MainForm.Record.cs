/*
 * Holds two MainForm handlers: one that restores the selected camera's video adjustment sliders to
 * the camera's defaults, and one that starts or stops recording. The reset asks for confirmation
 * first. It then sends listed devices and G3 firmware to their own routines, and handles every
 * other camera one property at a time. Recording takes one of two paths depending on IsIPCAM_mode.
 * Mode 0 drives a recorder on the decoder context of hw_Players[0]; other modes move the selected
 * camera between the Previewing and Recording states and reconfigure its canvas and toolbars. Both
 * paths share the lazily created recordShowTime timer and the runTime stopwatch, whose ticks
 * refresh the elapsed-time label through showTime_Elapsed.
 */
using System;
using System.Threading;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Diagnostics;
using Veltetec.oComponent;


namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, System.Windows.Forms.IMessageFilter
    {
        #region 預設
        /// <summary>
        /// Copies the selected camera's reported range and default value into each slider on the
        /// video parameter panel. Auto modes are re-selected where the camera offers them. Nothing
        /// happens without a selected camera or if the confirmation is refused.
        /// </summary>
        private void defaultvideoparma_Click(object sender, EventArgs e)  //log restore defalutVideo
        {
            CamUi c = frame.SelectedCam;
            if (c == null) return;
            // The dialog result comes back as an int and is compared with DialogResult values.
            // None, Cancel and Abort leave everything unchanged; any other result, such as OK or
            // Yes, goes on to the reset.
            switch (MsgFromIni2(77))
            {
                case (int)(DialogResult.None):
                case (int)(DialogResult.Cancel):
                case (int)(DialogResult.Abort):
                    return;
                default:
                    break;
            }

            // g is the panel whose controls are rewritten, and c supplies each property's Support
            // flag, Max, Min and DefalutVal.
            Veltetec.oTool.VideoParam g = frame.VideoParam;
			// The listed vendor/product pairs are tested before the G3 flag, so a listed device
			// always takes the 660 routine even when IsG3_FW is true.
			if (frame.SelectedCam.IsDevice("0603", "8612") || frame.SelectedCam.IsDevice("04f2", "9507") || frame.SelectedCam.IsDevice("04f2", "3500") || frame.SelectedCam.IsDevice("04f2", "3501") || frame.SelectedCam.IsDevice("04f2", "3502") || frame.SelectedCam.IsDevice("04f2", "3503") || frame.SelectedCam.IsDevice("0603", "4054") || frame.SelectedCam.IsDevice("0603", "4050") || frame.SelectedCam.IsDevice("0603", "4052") || frame.SelectedCam.IsDevice("0603", "4060") || frame.SelectedCam.IsDevice("0603", "4061") || frame.SelectedCam.IsDevice("0603", "4062") || frame.SelectedCam.IsDevice("0603", "4063") || frame.SelectedCam.IsDevice("0603", "4064") || frame.SelectedCam.IsDevice("0603", "4065") || frame.SelectedCam.IsDevice("0603", "4090"))
            {
                bt_660DefaultVideoParm();
            }
            else if (IsG3_FW)
            {
                bt_G3_DefaultVideoParm();
            }
            else
            {
                // On a wireless camera each property block waits 200 ms first. With ten such waits
                // this adds about two seconds, all on the UI thread, since this is a Click
                // handler.
                if (frame.SelectedCam.IsDevice("wireless", "cam"))
                    Thread.Sleep(200);
                // A property is reset only when Support is 1; an unsupported property keeps
                // whatever the panel showed. The range is written before the value so that the
                // default is applied against the camera's own limits.
                if (c.Brightness.Support == 1)
                {
                    g.TeBrightness.Max = c.Brightness.Max;
                    g.TeBrightness.Min = c.Brightness.Min;
                    g.TeBrightness.Value = c.Brightness.DefalutVal;
                }

                if (frame.SelectedCam.IsDevice("wireless", "cam"))
                    Thread.Sleep(200);
                if (c.Contrast.Support == 1)
                {
                    g.TeContrast.Max = c.Contrast.Max;
                    g.TeContrast.Min = c.Contrast.Min;
                    g.TeContrast.Value = c.Contrast.DefalutVal;
                }

                if (frame.SelectedCam.IsDevice("wireless", "cam"))
                    Thread.Sleep(200);
                if (c.Saturation.Support == 1)
                {
                    g.TeSaturation.Max = c.Saturation.Max;
                    g.TeSaturation.Min = c.Saturation.Min;
                    g.TeSaturation.Value = c.Saturation.DefalutVal;
                    if (frame.SelectedCam.IsDevice("wireless", "cam"))
                    {
                        // On a wireless camera whose saturation default is 32, the
                        // saturation value is set to 33.
                        if (c.Saturation.DefalutVal == 32)
                        {
                            // Only the camera object's Val becomes 33; the slider itself was just
                            // given the default of 32.
                            c.Saturation.Val = 33;
                        }
                    }
                }

                if (frame.SelectedCam.IsDevice("wireless", "cam"))
                    Thread.Sleep(200);
                if (c.WhiteBalance.Support == 1)
                {
                    if (frame.SelectedCam.IsDevice("wireless", "cam"))
                    {
                        g.TeWb.Max = c.WhiteBalance.Max;
                        g.TeWb.Min = c.WhiteBalance.Min;
                        // The change handler is detached while Value is assigned, so
                        // TeWb_ValueChaned is not run for this programmatic change, and it is
                        // reattached right after.
                        g.TeWb.TrackValueChaned -= new EventHandler(TeWb_ValueChaned);
                        g.TeWb.Value = c.WhiteBalance.DefalutVal;
                        g.TeWb.TrackValueChaned += new EventHandler(TeWb_ValueChaned);
                        // Flag 1 together with the checked box selects automatic white balance.
                        // The slider is enabled only when the box is unchecked, so here it ends up
                        // disabled.
                        c.WhiteBalance.Flag = 1;
                        g.CkWb.Checked = true;
                        g.TeWb.Enabled = !g.CkWb.Checked;
                    }
                    else
                    {
                        g.TeWb.Max = c.WhiteBalance.Max;
                        g.TeWb.Min = c.WhiteBalance.Min;
                        g.TeWb.Value = c.WhiteBalance.DefalutVal;
                        c.WhiteBalance.Flag = 1;
                        g.CkWb.Checked = true;
                        g.TeWb.Enabled = !g.CkWb.Checked;
                    }
                    
                }

                if (frame.SelectedCam.IsDevice("wireless", "cam"))
                    Thread.Sleep(200);
                if (c.Exposure.Support == 1)
                {
                    if (frame.SelectedCam.IsDevice("wireless", "cam"))
                    {
                        // Wireless cameras ignore the reported exposure range and default and get
                        // a fixed range of 1 to 16 with value 6, set with the change handler
                        // detached in the same way as white balance.
                        g.TeExposure.Max = 16;
                        g.TeExposure.Min = 1;
                        g.TeExposure.TrackValueChaned -= new EventHandler(TeExposure_ValueChaned);
                        g.TeExposure.Value = 6;
                        g.TeExposure.TrackValueChaned += new EventHandler(TeExposure_ValueChaned);
                        c.Exposure.Flag = 1;
                        g.CkExposure.Checked = true;
                        g.TeExposure.Enabled = !g.CkExposure.Checked;
                    }
                    else
                    {
                        g.TeExposure.Max = c.Exposure.Max;
                        g.TeExposure.Min = c.Exposure.Min;
                        g.TeExposure.Value = c.Exposure.DefalutVal;
                        c.Exposure.Flag = 1;
                        g.CkExposure.Checked = true;
                        g.TeExposure.Enabled = !g.CkExposure.Checked;
                    }
                }

                if (frame.SelectedCam.IsDevice("wireless", "cam"))
                    Thread.Sleep(200);
                if (c.Focus.Support == 1)
                {
                    // Focus is reset to its default and switched to auto, which disables the
                    // manual focus slider.
                    g.Teautoaf.Max = c.Focus.Max;
                    g.Teautoaf.Min = c.Focus.Min;
                    g.Teautoaf.Value = c.Focus.DefalutVal;
                    g.Ckautoaf.Checked = true;
                    g.Teautoaf.Enabled = !g.Ckautoaf.Checked;
                }

                if (frame.SelectedCam.IsDevice("wireless", "cam"))
                    Thread.Sleep(200);
                if (c.Powerline.Support == 1)
                {
                    // The power-line choice depends only on the product name: index 1 for that one
                    // product, index 0 for all others.
                    if (Application.ProductName == "Proscope Capture")
                    {
                        g.CbPowerline.SelectedIndex = 1;
                    }
                    else
                    {
                        g.CbPowerline.SelectedIndex = 0;
                    }
                }

                if (frame.SelectedCam.IsDevice("wireless", "cam"))
                    Thread.Sleep(200);
                if (c.BacklightCompensation.Support == 1)
                {
                    g.TeBacklightComp.Max = c.BacklightCompensation.Max;
                    g.TeBacklightComp.Min = c.BacklightCompensation.Min;
                    g.TeBacklightComp.Value = c.BacklightCompensation.DefalutVal;
                }

                if (frame.SelectedCam.IsDevice("wireless", "cam"))
                    Thread.Sleep(200);
                if (c.Sharpness.Support == 1)
                {
                    g.TeSharpeness.Max = c.Sharpness.Max;
                    g.TeSharpeness.Min = c.Sharpness.Min;
                    g.TeSharpeness.Value = c.Sharpness.DefalutVal;
                }

                // Gamma is on the same panel and goes back too, as in the G3 and 660 defaults.
                if (c.Gamma.Support == 1)
                {
                    // Unlike the other properties, gamma has no wireless delay before it.
                    g.TeGamma.Max = c.Gamma.Max;
                    g.TeGamma.Min = c.Gamma.Min;
                    g.TeGamma.Value = c.Gamma.DefalutVal;
                }

                if (frame.SelectedCam.IsDevice("wireless", "cam"))
                    Thread.Sleep(200);
                if (c.Gain.Support == 1)
                {
                    // Gain is the last property reset; nothing is written back to the camera here
                    // apart from the flags and the saturation Val set above.
                    g.TeGain.Max = c.Gain.Max;
                    g.TeGain.Min = c.Gain.Min;
                    g.TeGain.Value = c.Gain.DefalutVal;
                }
            }
        }
        #endregion

        #region 錄影功能--actRecord_Click
        /// <summary>
        /// Timer that drives the recording-time label. It is created on first use, and closed and
        /// set to null on every stop, so each recording starts with a new instance.
        /// </summary>
        private System.Timers.Timer recordShowTime;

        /// <summary>
        /// Toggles recording when entry 0 of the record control is chosen; any other index does
        /// nothing. Starting and stopping both go through this single handler.
        /// </summary>
        private void record_SelectedIndexChanged(object sender, EventArgs e)
        {
            System.Timers.Timer showTime;

            // Mode 0 does not use the camera's VideoStatus; whether it is recording is tracked
            // only by the is_recordVideoing_ flag.
            if (IsIPCAM_mode == 0)//USB模式
            {
                // Reuses the existing timer or creates and stores a new one, so start and stop
                // work on the same instance.
                showTime = recordShowTime ?? (recordShowTime = new System.Timers.Timer());

                Veltetec.oTool.record indexRecord = sender as Veltetec.oTool.record;
                switch (indexRecord.SelectedIndex)
                {
                    case 0:
                        {
                            // The flag is flipped first, so a false result here means a recording
                            // was running and is now being stopped.
                            is_recordVideoing_ = !is_recordVideoing_;
                            if (!is_recordVideoing_)
                            {
                                t_record.Checked = false;
                                // The recorder is stopped only when the decoder context exists.
                                // The file is added to the list view only if it was actually
                                // written to disk.
                                if (hw_Players[0].m_pH264DecCtxl != IntPtr.Zero)
                                {
                                    Decode_StopRecorder(hw_Players[0].m_pH264DecCtxl);
                                    if (File.Exists(Recordfilepath.ToString()))
                                    {
                                        olv.LoadDoc2ListView(Recordfilepath.ToString(), IntPtr.Zero);
                                    }
                                }
                                lbRecordTime.Visible = false;
                                // The tick handler is detached before Close, and the field is
                                // cleared so that the next start builds a fresh timer.
                                showTime.Elapsed -= new System.Timers.ElapsedEventHandler(showTime_Elapsed);
                                showTime.Close();
                                recordShowTime = null;
                                runTime.Stop(); //先停止再調用ElapsedMilliseconds即可獲得時間差
                                // Re-enables the controls that Recording_Enabled_Falsh disabled at
                                // start.
                                Recording_Enabled_True();
                            }
                            else
                            {
                                Recordfilepath.Length = 0; //每次重新開始錄影清空快取的路徑
                                // The file name is a 14-digit timestamp of year, month, day, hour,
                                // minute and second plus ".avi" in the video save folder. Two
                                // starts within the same second produce the same path.
                                Recordfilepath.Append(frame.VideoSavePath + "\\" + System.DateTime.Now.ToString("yyyyMMddHHmmss") + ".avi");

                                // The recorder receives the path cached in Recordfilepath, and the
                                // stop branch reads that same buffer to locate the finished file.
                                Decode_StartRecorder(hw_Players[0].m_pH264DecCtxl, Recordfilepath.ToString());
                                t_record.Checked = true;
                                lbRecordTime.Visible = true;
                                lbRecordTime.BringToFront();
                                lbRecordTime.ForeColor = Color.Green;
                                lbRecordTime.Text = oLang.oReadLangFromIni("toolStrip1", "Text_lbRecord") + "\r\n00:00:00";
                                // A new 20-point font in the label's current family is created on
                                // every start.
                                lbRecordTime.Font = new System.Drawing.Font(lbRecordTime.Font.Name, 20f);
                                showTime.Interval = 1000; //設定時間間隔為1s
                                // Removing the handler before adding it keeps a single
                                // subscription even if this instance was already wired.
                                showTime.Elapsed -= new System.Timers.ElapsedEventHandler(showTime_Elapsed);
                                showTime.Elapsed += new System.Timers.ElapsedEventHandler(showTime_Elapsed);
                                showTime.Start();
                                // A new stopwatch is created at each start, so the shown time
                                // always counts from zero.
                                runTime = new Stopwatch();
                                runTime.Start(); //开始计时
                                Recording_Enabled_Falsh();
                            }
                            break;
                        }
                }
            }
            else
            {
                // Non-zero modes need a selected camera and do nothing while it is pausing.
                CamUi c = frame.SelectedCam;
                if (c == null) return;
                if (c.VideoStatus == VideoStatus.Pausing) return;

                showTime = recordShowTime ?? (recordShowTime = new System.Timers.Timer());
                Veltetec.oTool.record indexRecord = sender as Veltetec.oTool.record;
                switch (indexRecord.SelectedIndex)
                {
                    case 0:
                        {

                            // A camera that is Recording is stopped. The finished file's path is
                            // read from the capture device, not from Recordfilepath.
                            if (c.VideoStatus == VideoStatus.Recording)//--錄影停止--
                            {
                                t_record.Checked = false;
                                frame.SelectedCam.KoWnd = null;
                                c.VideoStatus = VideoStatus.Stoping;
                                // A buffer with capacity 260 is passed to GetRecordFilePath, which
                                // fills it with the recording's path.
                                StringBuilder sb = new StringBuilder(260);
                                oDshowEx.GetRecordFilePath(frame.SelectedCam.DevPtr, sb);
                                string szRecordingFilePath = sb.ToString();
                                olv.LoadDoc2ListView(szRecordingFilePath, IntPtr.Zero); //錄影結束，匯入相簿
                                #region 錄影結束
                                // The rotate, video-rotate and flip controls come back unless the
                                // camera's graph type is DynamicEditClip_F1.
                                if (!(c.PreGraphType == PreGraphType.DynamicEditClip_F1))
                                {
                                    theLowerToolbar.TeRotate.Visible = theLowerToolbar.VideoTeRotate.Visible = theLowerToolbar.Flip.Visible = true;
                                }
                                theLowerToolbar.ScanOcr.Enabled = true;
                                theLowerToolbar.SplitVideoScreen.Enabled = true; //拍下来截屏按钮可以打开                  
                                SetZoomControlDisplay();
                                theLowerToolbar.FitMirror.Visible = true;

                                // When the start branch lowered a high resolution, the saved
                                // preview resolution is restored and the canvas is rebuilt at that
                                // size.
                                if (Is5MRecord == true)
                                {
                                    Is5MRecord = false;
                                    frame.SelectedCam.PreviewRes = old_PreviewRes;//恢复到以前的
                                    // The combo box's handler is detached while its selection
                                    // changes, so CbPreviewRes_SelectedIndexChanged does not run
                                    // as if the user had picked a new resolution.
                                    videoAdj.CbPreviewRes.SelectedIndexChanged -= new System.EventHandler(this.CbPreviewRes_SelectedIndexChanged);
                                    videoAdj.CbPreviewRes.SelectedItem = frame.SelectedCam.PreviewRes;
                                    videoAdj.CbPreviewRes.SelectedIndexChanged += new System.EventHandler(this.CbPreviewRes_SelectedIndexChanged);
                                    Int32 w, h;
                                    w = h = 0;
                                    // ReadResToInt fills w and h from the resolution string, and
                                    // these set the canvas size.
                                    ReadResToInt(frame.SelectedCam.PreviewRes, ref w, ref h);
                                    frame.SelectedCam.KoWnd.KoSetCanvasSize(w, h);
                                    //畫布大小
                                    if (Application.ProductName == "JCAM")
                                    {
                                        // The two KoSetParam calls differ only in the last
                                        // argument, which is chosen by the product name.
                                        frame.SelectedCam.KoWnd.KoSetParam(72, 0, 1);
                                    }
                                    else
                                    {
                                        frame.SelectedCam.KoWnd.KoSetParam(72, 0, 0);
                                    }
                                    // A new document is created on the resized canvas before the
                                    // working mode is set, the same order used when recording
                                    // starts at a reduced resolution.
                                    frame.SelectedCam.KoWnd.KoNewDocument("", 100);
                                    frame.SelectedCam.KoWnd.KoSetWorkingMode(1);

                                    videoAdj.CbPreviewRes.SelectedIndexChanged -= new System.EventHandler(this.CbPreviewRes_SelectedIndexChanged);
                                    videoAdj.CbPreviewRes.SelectedItem = old_PreviewRes;
                                    videoAdj.CbPreviewRes.SelectedIndexChanged += new System.EventHandler(this.CbPreviewRes_SelectedIndexChanged);
                                }
                                #endregion

                                #region 預覽   --解決G2預覽點擊到錄影按鈕卡住問題--
                                // After stopping, the camera goes back to Previewing. The
                                // resolution and file-type controls are unlocked, except that
                                // devices a002 and a003 keep both resolution lists locked and the
                                // zoom controls hidden.
                                frame.SelectedCam.KoWnd = null;
                                c.VideoStatus = VideoStatus.Previewing;
                                videoAdj.CbSnapFileType.Enabled = true;
                                if (frame.SelectedCam.IsDevice("04f2", "a002") || frame.SelectedCam.IsDevice("04f2", "a003"))
                                {
                                    videoAdj.CbSnapRes.Enabled = false;
                                    videoAdj.CbPreviewRes.Enabled = false;
                                    theLowerToolbar.ZoomControl.Visible = false;
                                    theLowerToolbar.Tezoom.Visible = false;
                                }
                                else
                                {
                                    videoAdj.CbSnapRes.Enabled = true;
                                    videoAdj.CbPreviewRes.Enabled = true;
                                }

                                if (videoAdj.Visible) videoAdj.Enabled = true;
                                #endregion
                                // Timer teardown here is the same as in mode 0.
                                lbRecordTime.Visible = false;
                                showTime.Elapsed -= new System.Timers.ElapsedEventHandler(showTime_Elapsed);
                                showTime.Close();
                                recordShowTime = null;
                                runTime.Stop(); //先停止再調用ElapsedMilliseconds即可獲得時間差
                                Recording_Enabled_True();
                                break;
                            }
                            else if (c.VideoStatus == VideoStatus.Previewing)//--解決G2預覽點擊到錄影按鈕卡住問題--
                            {//--錄影開始--
                                // The measurement and drawing tool forms are closed and the cross
                                // ruler is turned off before recording begins.
                                CloseFormSaveMeasureParameters();
                                CloseFormSaveDrawToolParameters();
                                frame.bShowCrossRule[0] = false;
                                // An active edge check is cancelled, along with the user
                                // white-balance and exposure modes and their buttons.
                                if (!(frame.SelectedCam.EdgeCheckStatus == EdgeCheckStatus.None))
                                {
                                    frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.None;
                                    frame.SelectedCam.UserWB_Mode = UserWB_Mode.E_None_WB;
                                    frame.SelectedCam.UserExp_Mode = UserExp_Mode.E_None_Exp;
                                    frame.SelectedCam.UserExp_WB_Draw_Refish_Mode = UserExp_WB_Draw_Refish_Mode.E_None_NoRefish;
                                    videoParam.btUserExp.Selected = false;
                                    videoParam.btUserWB.Selected = false;
                                }


                                #region 解決錄影錄到50%問題
                                // The audio device search is skipped for wireless cameras and for
                                // the four listed 04f2 products. It also runs only when audio
                                // recording is on and no audio device has been bound yet.
                                if (!frame.SelectedCam.IsDevice("wireless", "cam") && !frame.SelectedCam.IsDevice("04f2", "a002") && !frame.SelectedCam.IsDevice("04f2", "a003") && !frame.SelectedCam.IsDevice("04f2", "a007") && !frame.SelectedCam.IsDevice("04f2", "a011"))
                                {
                                    if (frame.IsRecordAudio == true)
                                    {
                                        if (curAudio == null)
                                        {
                                            // Waits one second before enumerating, then enumerates
                                            // audio inputs again, because the count is reset once
                                            // a recording ends.
                                            Thread.Sleep(1000);
                                            int count = oDshowEx.EnumAudios();  //録影結束，會導致歸0
                                            if (count > 0)
                                            {
                                                for (int i = 0; i < count; i++)
                                                {
                                                    oUac uac = new oUac(i);
                                                    //如果该音频输入设备叫 USB 声音设备或USB Microphone
                                                    if ((uac.IsDevice("usb", "audio") == true) || (uac.IsDevice("usb", "microphone") == true))
                                                    {
                                                        curAudio = uac;
                                                        frame.SelectedCam.BindedAudio = curAudio;
                                                    }
                                                    uac.Dispose();
                                                    uac = null;
                                                }
                                                // The second pass runs only when the first found
                                                // nothing. It matches raw DeviceName substrings with
                                                // string.Contains, which is case-sensitive.
                                                if (curAudio == null)
                                                {
                                                    for (int i = 0; i < count; i++)
                                                    {
                                                        oUac uac = new oUac(i);
                                                        if ((uac.DeviceName.Contains("usb") && uac.DeviceName.Contains("microphone")) || (uac.DeviceName.Contains("usb") && uac.DeviceName.Contains("camera")))
                                                        {
                                                            curAudio = uac;
                                                            frame.SelectedCam.BindedAudio = curAudio;
                                                        }
                                                        uac.Dispose();
                                                        uac = null;

                                                    }
                                                }
                                            }
                                        }
                                    }

                                }
                                #endregion

                                // Recording always uses the full frame: clipping is cleared and
                                // the no-clip box is re-checked.
                                if (!videoAdj.CkNoClip.Checked)
                                { 
                                    frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.None;
                                    frame.SelectedCam.SnapShotRegion = SnapShotRegion.Full;
                                    videoAdj.CkNoClip.Checked = true;
                                }

                                // A rotated preview is undone before recording. The graph is torn
                                // down, both rotate sliders go back to 0 with their handlers
                                // detached, and the canvas is rebuilt at the unrotated size.
                                if (theLowerToolbar.TeRotate.Value != 0)
                                {
                                    frame.SelectedCam.VideoStatus = VideoStatus.Stoping;
                                    frame.SelectedCam.TearDownGraph();
                                    theLowerToolbar.TeRotate.TrackValueChaned -= teRotate_ValueChaned;
                                    theLowerToolbar.TeRotate.Value = 0;
                                    theLowerToolbar.TeRotate.TrackValueChaned += teRotate_ValueChaned;
                                    theLowerToolbar.VideoTeRotate.TrackEditBarEx1.TrackValueChaned -= ViedoTeRotate_ValueChaned;
                                    theLowerToolbar.VideoTeRotate.TrackEditBarEx1.Value = 0;
                                    theLowerToolbar.VideoTeRotate.TrackEditBarEx1.TrackValueChaned += ViedoTeRotate_ValueChaned;
                                    // KoGetRotateSize returns "width,height"; for example,
                                    // "1280,960" yields a canvas of 1280 by 960. Any part that is
                                    // not an integer makes Int32.Parse throw.
                                    string szRotateSize = frame.SelectedCam.KoWnd.KoGetRotateSize(0);
                                    string[] result = szRotateSize.Split(',');	//取得旋轉後的畫布大小
                                    Int32 iCanvasWidth = Int32.Parse(result[0].ToString());
                                    Int32 iCanvasHeight = Int32.Parse(result[1].ToString());
                                    frame.SelectedCam.KoWnd.KoCanvasRotate(0);
                                    frame.SelectedCam.KoWnd.KoSetCanvasSize(iCanvasWidth, iCanvasHeight); //畫布大小

                                    // The casts make these reference comparisons, so the parent
                                    // handle is taken from whichever of the two screens holds the
                                    // camera window. If neither matches, HwndParent is left as it
                                    // was.
                                    if ((object)c.ParentWindow == (object)frame.openCams.Screens[0])
                                    {
                                        frame.SelectedCam.HwndParent = frame.openCams.Screens[0].Handle;
                                    }
                                    else if ((object)c.ParentWindow == (object)frame.openCams.Screens[1])
                                    {
                                        frame.SelectedCam.HwndParent = frame.openCams.Screens[1].Handle;
                                    }
                                    frame.SelectedCam.SetPreviewSourceRenderSize(iCanvasWidth, iCanvasHeight);
                                }


                                #region JCAM5M録影   -----如果是5M需要調到1280×960-----     
                                // Only the two exact resolution strings trigger the reduction. The
                                // old value and the Is5MRecord flag are saved so that the stop
                                // branch can restore them.
                                if (c.PreviewRes == "2592×1944" || c.PreviewRes == "3840×2160")
                                {
                                    old_PreviewRes = c.PreviewRes.ToString();//預覽
                                    Is5MRecord = true;
                                    // Devices a002 and a003 record at 1024×768, and only the combo
                                    // box is updated for them.
                                    if (frame.SelectedCam.IsDevice("04f2", "a002") || frame.SelectedCam.IsDevice("04f2", "a003"))
                                    {
                                        frame.SelectedCam.PreviewRes = "1024×768";
                                        videoAdj.CbPreviewRes.SelectedIndexChanged -= new System.EventHandler(this.CbPreviewRes_SelectedIndexChanged);
                                        videoAdj.CbPreviewRes.SelectedItem = frame.SelectedCam.PreviewRes;
                                        videoAdj.CbPreviewRes.SelectedIndexChanged += new System.EventHandler(this.CbPreviewRes_SelectedIndexChanged);
                                    }
                                    else if (IsG3_FW)
                                    {
                                        // For G3 firmware, 2592×1944 maps to 1024×768 and
                                        // 3840×2160 maps to 1920×1080.
                                        if (old_PreviewRes == "2592×1944") frame.SelectedCam.PreviewRes = "1024×768";
                                        else if (old_PreviewRes == "3840×2160") frame.SelectedCam.PreviewRes = "1920×1080";

                                        videoAdj.CbPreviewRes.SelectedIndexChanged -= new System.EventHandler(this.CbPreviewRes_SelectedIndexChanged);
                                        videoAdj.CbPreviewRes.SelectedItem = frame.SelectedCam.PreviewRes;
                                        videoAdj.CbPreviewRes.SelectedIndexChanged += new System.EventHandler(this.CbPreviewRes_SelectedIndexChanged);
                                    }
                                    else
                                    {
                                        // Every other camera records at 1280×960, and the canvas
                                        // and document are rebuilt at that size in the same way as
                                        // the restore on stop.
                                        c.PreviewRes = "1280×960";
                                        Int32 w, h;
                                        w = h = 0;
                                        ReadResToInt(frame.SelectedCam.PreviewRes, ref w, ref h);
                                        frame.SelectedCam.KoWnd.KoSetCanvasSize(w, h); //畫布大小
                                        if (Application.ProductName == "JCAM")
                                        {
                                            frame.SelectedCam.KoWnd.KoSetParam(72, 0, 1);
                                        }
                                        else
                                        {
                                            frame.SelectedCam.KoWnd.KoSetParam(72, 0, 0);
                                        }
                                        frame.SelectedCam.KoWnd.KoNewDocument("", 100);
                                        frame.SelectedCam.KoWnd.KoSetWorkingMode(1);

                                        videoAdj.CbPreviewRes.SelectedIndexChanged -= new System.EventHandler(this.CbPreviewRes_SelectedIndexChanged);
                                        videoAdj.CbPreviewRes.SelectedItem = "1280×960";
                                        videoAdj.CbPreviewRes.SelectedIndexChanged += new System.EventHandler(this.CbPreviewRes_SelectedIndexChanged);
                                        // A wireless camera is set to Previewing and then waits
                                        // two seconds before recording is marked as started.
                                        if (frame.SelectedCam.IsDevice("wireless", "cam"))
                                        {
                                            c.VideoStatus = VideoStatus.Previewing;
                                            Thread.Sleep(2000);
                                        }
                                    }
                                }
                                #endregion


                                // The resolution, snapshot and file-type controls, and the whole
                                // adjustment panel if it is visible, are locked for as long as
                                // recording lasts.
                                videoAdj.CbPreviewRes.Enabled = false;
                                videoAdj.CbSnapRes.Enabled = false;
                                videoAdj.CbSnapFileType.Enabled = false;

                                if (videoAdj.Visible) videoAdj.Enabled = false;

                                if (frame.SelectedCam.IsDevice("wireless", "cam"))
                                    theLowerToolbar.FitMirror.Visible = false;
                                // The Recording state is set only after all preparation is done,
                                // and it is what the next call to this handler tests in order to
                                // stop.
                                c.VideoStatus = VideoStatus.Recording;
                                theLowerToolbar.TeRotate.Visible = theLowerToolbar.VideoTeRotate.Visible = theLowerToolbar.Flip.Visible = false;
                                theLowerToolbar.ScanOcr.Enabled = false;
                                theLowerToolbar.SplitVideoScreen.Enabled = false; //拍下来截屏按钮不可用		
                                // Both rotate sliders are set back to 0 with their handlers
                                // detached, so no rotation is applied while recording.
                                theLowerToolbar.TeRotate.TrackValueChaned -= teRotate_ValueChaned;
                                theLowerToolbar.TeRotate.Value = 0;
                                theLowerToolbar.TeRotate.TrackValueChaned += teRotate_ValueChaned;
                                theLowerToolbar.VideoTeRotate.TrackEditBarEx1.TrackValueChaned -= ViedoTeRotate_ValueChaned;
                                theLowerToolbar.VideoTeRotate.TrackEditBarEx1.Value = 0;
                                theLowerToolbar.VideoTeRotate.TrackEditBarEx1.TrackValueChaned += ViedoTeRotate_ValueChaned;

                                // The chained assignment clears all five clip and overlay check
                                // boxes in one statement.
                                videoAdj.CkMutilClip.Checked
                                = videoAdj.CkSingleClip.Checked
                                = videoAdj.CkPic1.Checked
                                = videoAdj.CkPic2.Checked
                                = videoAdj.CktextCorler.Checked = false;

                                t_record.Checked = true;
                                FindControl(objectTool);
                                FindControl(DocobjectTool);
                                FindControl(tabPage);

                                //使用2800上 進入錄影時無放大滾輪
                                string szPreviewRes = frame.SelectedCam.PreviewRes;
                                // The width is the text before the "×" sign, so PreviewRes must
                                // contain that character. For example, "1280×960" gives 1280,
                                // which is more than 1024, so zoom is hidden; "1024×768" keeps it.
                                if (Int32.Parse(szPreviewRes.Substring(0, szPreviewRes.IndexOf("×"))) > 1024)
                                {
                                    theLowerToolbar.ZoomControl.Visible = false;
                                    theLowerToolbar.Tezoom.Visible = false;
                                }

                                // The label and timer are set up the same way as in mode 0, with
                                // the handler removed before it is added and a new stopwatch
                                // started.
                                lbRecordTime.Visible = true;
                                lbRecordTime.ForeColor = Color.Green;
                                lbRecordTime.Text = oLang.oReadLangFromIni("toolStrip1", "Text_lbRecord") + "\r\n00:00:00";
                                lbRecordTime.Font = new System.Drawing.Font(lbRecordTime.Font.Name, 20f);
                                showTime.Interval = 1000; //設定時間間隔為1s
                                showTime.Elapsed -= new System.Timers.ElapsedEventHandler(showTime_Elapsed);
                                showTime.Elapsed += new System.Timers.ElapsedEventHandler(showTime_Elapsed);
                                showTime.Start();
                                runTime = new Stopwatch();
                                runTime.Start(); //开始计时
                                Recording_Enabled_Falsh();
                            }
                            break;
                        }

                }
            }

        }

        private void IsBindedAudio()
        {

        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, not the UI thread, so the
        /// tick is passed on to the UI thread before the label is changed.
        /// </summary>
        private void showTime_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (InvokeRequired)
            {
                // BeginInvoke queues this same method onto the UI thread and returns without
                // waiting. On that thread InvokeRequired is false, so the update below runs there.
                BeginInvoke(new System.Timers.ElapsedEventHandler(showTime_Elapsed), sender, e);
                return;
            }

            // Only the Hours, Minutes and Seconds parts are shown, so 3725 seconds reads 01:02:05
            // and whole days are dropped.
            TimeSpan sp = runTime.Elapsed;
            lbRecordTime.Text = oLang.oReadLangFromIni("toolStrip1", "Text_lbRecord") + "\r\n" + String.Format("{0:D2}:{1:D2}:{2:D2}", sp.Hours, sp.Minutes, sp.Seconds);
        }
        #endregion


    }
}
