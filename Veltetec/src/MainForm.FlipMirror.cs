namespace Veltetec
{
    using Microsoft.Win32;
    using Newtonsoft.Json;
    using oComponent;
    using oComponent.Utility;
    using oComponent.Utility.Enum;
    using SplitMode = Veltetec.oComponent.SplitMode;
    using System;
    using System.Drawing;
    using System.IO;
    using System.Net;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Windows.Forms;

    /// <summary>
    /// 主窗口
    /// </summary>
    public partial class MainForm : KoPaLayoutForm, IMessageFilter
    {
        /// <summary>
        /// Reads the camera's current mirror and flip settings from a plain-text reply, one
        /// "key=value" per line, picked by position rather than by key. Returns true only if every
        /// step succeeded. Any exception (timeout, too few lines, a line without '=') returns
        /// false, and the ref values may then hold only what was set before the failure.
        /// </summary>
        public bool GetFilpMirror(string picUrl, int timeOut, ref string filpValue, ref string mirrorValue)
        {
            //timeOut为设置请求超时时间的参数
            bool ret = false;
            try
            {
                string str = picUrl;
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(str);
                req.Method = "GET";
                req.ContentType = "text/html;charset=UTF-8";
                // HTTP/1.0 without keep-alive gives each call its own connection. A retry with the
                // other credentials does not reuse the one that just timed out.
                req.KeepAlive = false;
                req.ProtocolVersion = HttpVersion.Version10;
                req.Timeout = timeOut; //设置请求超时时间，此处要求2000ms即2s，以内如果没有响应则报错捕捉进行重新访问
                bool isStream = true;
                HttpWebResponse response = (HttpWebResponse)req.GetResponse();
                // The second argument lets a byte-order mark pick the encoding; without one the
                // reader decodes as UTF-8.
                StreamReader reader = new StreamReader(response.GetResponseStream(), isStream);
                string lineStr = reader.ReadToEnd();//字符串用于接受每次处理的结果
                // Closing the response also closes its stream. The body has already been read in
                // full above.
                response.Close();
                var strss = lineStr;
                var arr = strss.Split('\n');
                var strs = arr[6];
                var arr2 = strs.Split('=');
                // Only the text between the first and second '=' is kept. The line is split on
                // '\n' alone, so any trailing '\r' or space stays in the value that callers
                // compare against "open".
                mirrorValue = arr2[1];
                var strs2 = arr[7];
                var arr3 = strs2.Split('=');
                filpValue = arr3[1];

                if (arr2[0].ToString().ToLower() != "mirrorcontrol")
                {
                    var strs1 = arr[7];
                    var arr1 = strs1.Split('=');
                    mirrorValue = arr1[1];
                    var strs21 = arr[8];
                    var arr31 = strs21.Split('=');
                    filpValue = arr31[1];
                }
                ret = true;
            }
            catch (Exception eX)
            {
                return ret;
            }
            return ret;
        }
        //ip摄像头镜像命令
        void IPCam_FitMirrow()
        {
            // Reads the current state, then sends the opposite value for the chosen option. Each
            // read or set is tried with the first credential pair, then with the second only if
            // the first attempt returned false.
            string cgiUrl = "http://" + selectIPCam_IP.ToString() + "/cgi-bin/camerasetting_cgi?action=get&channel=0&user=admin&pwd=admin123";
            // Cleared before each attempt so a failed read cannot leave values from an earlier
            // call.
            filpValue = "";
            mirrorValue = "";
            bool retMirrorResult = GetFilpMirror(cgiUrl, 2000, ref filpValue, ref mirrorValue);
            if (!retMirrorResult)
            {
                cgiUrl = "http://" + selectIPCam_IP.ToString() + "/cgi-bin/camerasetting_cgi?action=get&channel=0&user=admin&pwd=admin";
                filpValue = "";
                mirrorValue = "";
                // This result is not checked. If both reads fail, the values stay empty and the
                // switch below sends "open".
                GetFilpMirror(cgiUrl, 2000, ref filpValue, ref mirrorValue);
            }

            bool isSucceed = false;
            switch (theLowerToolbar.FitMirror.SelectedIndex)
            {
                case 0:                    //0：垂直翻转 ：get  user=admin&pwd=admin&MirrorControl=open&FliprControl=close
                    // This toggles: "open" sends close, and any other value, including an empty
                    // one, sends open.
                    if (mirrorValue == "open")
                    {
                        cgiUrl = "http://" + selectIPCam_IP.ToString() + "/cgi-bin/camerasetting_cgi?action=set&user=admin&pwd=admin123&MirrorControl=close";
                        isSucceed = SetFilpMirror(cgiUrl, 2000, "", "");
                        if (!isSucceed)
                        {
                            cgiUrl = "http://" + selectIPCam_IP.ToString() + "/cgi-bin/camerasetting_cgi?action=set&user=admin&pwd=admin&MirrorControl=close";
                            isSucceed = SetFilpMirror(cgiUrl, 2000, "", "");
                        }
                    }
                    else
                    {
                        cgiUrl = "http://" + selectIPCam_IP.ToString() + "/cgi-bin/camerasetting_cgi?action=set&user=admin&pwd=admin123&MirrorControl=open";
                        isSucceed = SetFilpMirror(cgiUrl, 2000, "", "");
                        if (!isSucceed)
                        {
                            cgiUrl = "http://" + selectIPCam_IP.ToString() + "/cgi-bin/camerasetting_cgi?action=set&user=admin&pwd=admin&MirrorControl=open";
                            isSucceed = SetFilpMirror(cgiUrl, 2000, "", "");
                        }
                    }
                    // The local view is flipped even when neither set request succeeded. Other
                    // selected indices change nothing.
                    MultipleScreen.KoFlip(0);
                    break;
                case 1:                    //1：水平翻转
                    // The flip state compared here came from the line after MirrorControl in
                    // GetFilpMirror, not from matching the FliprControl key.
                    if (filpValue == "open")
                    {
                        cgiUrl = "http://" + selectIPCam_IP.ToString() + "/cgi-bin/camerasetting_cgi?action=set&user=admin&pwd=admin123&FliprControl=close";
                        isSucceed = SetFilpMirror(cgiUrl, 2000, "", "");
                        if (!isSucceed)
                        {
                            cgiUrl = "http://" + selectIPCam_IP.ToString() + "/cgi-bin/camerasetting_cgi?action=set&user=admin&pwd=admin&FliprControl=close";
                            isSucceed = SetFilpMirror(cgiUrl, 2000, "", "");
                        }
                    }
                    else
                    {
                        cgiUrl = "http://" + selectIPCam_IP.ToString() + "/cgi-bin/camerasetting_cgi?action=set&user=admin&pwd=admin123&FliprControl=open";
                        isSucceed = SetFilpMirror(cgiUrl, 2000, "", "");
                        if (!isSucceed)
                        {
                            cgiUrl = "http://" + selectIPCam_IP.ToString() + "/cgi-bin/camerasetting_cgi?action=set&user=admin&pwd=admin&FliprControl=open";
                            isSucceed = SetFilpMirror(cgiUrl, 2000, "", "");
                        }
                    }
                    MultipleScreen.KoFlip(1);
                    break;
            }
        }
        /// <summary>
        /// Mode 0 goes to the IP-camera handler. Other modes need a selected camera that is not
        /// paused. The sender must be a FitMirror, because the 'as' cast below is not null-checked.
        /// </summary>
        void FitMirrow_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (IsIPCAM_mode == 0)
            {
                IPCam_FitMirrow();
            }
            else
            {
                CamUi cam1 = frame.SelectedCam;
                if (cam1 == null) return;
                if (cam1.VideoStatus == VideoStatus.Pausing) return;
                Veltetec.oTool.FitMirror mtr = sender as Veltetec.oTool.FitMirror;
                switch (mtr.SelectedIndex)
                {
                    case 0:
                        // Wireless cameras, and cameras without roll support, flip the display
                        // window directly.
                        if (cam1.IsDevice("wireless", "cam"))
                        {
                            cam1.KoWnd.KoFlip(0);
                        }
                        else
                        {
                            if (cam1.Roll.Support == 1)
                            {


                                // Only exactly 90 or -90 swaps the mapping, so choice 0 passes
                                // false here and choice 1 passes true. Any other rotation value,
                                // such as 180 or 270, uses the unswapped mapping.
                                if (theLowerToolbar.TeRotate.Value == 90 || theLowerToolbar.TeRotate.Value == -90)
                                {
                                    SetVideoMF(false);
                                }
                                else
                                {
                                    SetVideoMF(true);
                                }
                            }
                            else
                            {
                                cam1.KoWnd.KoFlip(0);
                            }
                        }
                        break;
                    case 1:
                        if (cam1.IsDevice("wireless", "cam"))
                        {
                            cam1.KoWnd.KoFlip(1);

                        }
                        else
                        {
                            if (cam1.Roll.Support == 1)
                            {

                                if (theLowerToolbar.TeRotate.Value == 90 || theLowerToolbar.TeRotate.Value == -90)
                                {

                                    SetVideoMF(true);
                                }
                                else
                                {

                                    SetVideoMF(false);
                                }
                            }
                            else
                            {
                                cam1.KoWnd.KoFlip(1);
                            }
                        }

                        break;
                }
            }
        }
        /// <summary>
        /// Selected camera must exist and not be paused. One product name only sets the auto-focus
        /// flag and ticks the checkbox.
        /// </summary>
        void btTraf_Click(object sender, EventArgs e)
        {
            CamUi cam1 = frame.SelectedCam;
            if (cam1 == null) return;
            if (cam1.VideoStatus == VideoStatus.Pausing) return;
            if (Application.ProductName == "CL Capture")
            {
                frame.SelectedCam.Focus.Flag = 1;
                // The handler is detached while Checked is set from code, so
                // Ckautoaf_CheckedChanged does not run for this change. It is then reattached. The
                // same pattern is used below.
                videoParam.Ckautoaf.CheckedChanged -= Ckautoaf_CheckedChanged;
                videoParam.Ckautoaf.Checked = true;
                videoParam.Ckautoaf.CheckedChanged += Ckautoaf_CheckedChanged;
            }
            else
            {
                if (cam1.IsDevice("wireless", "cam"))
                {
                    int afWValue = 0;
                    int afHValue = 0;
                    // Height is passed before width. The test below accepts either side reaching
                    // 1920, so the order does not affect the interval.
                    ReadResToInt(frame.SelectedCam.PreviewRes, ref afHValue, ref afWValue);
                    // For example, a 1920x1080 preview waits 10000 ms on AfOK and a 1280x720
                    // preview waits 5000 ms.
                    if (afWValue >= 1920 || afHValue >= 1920)
                    {
                        AfOK.Interval = 10000;
                    }
                    else
                    {
                        AfOK.Interval = 5000;
                    }
                    // The button is disabled before the timer starts, so it cannot be pressed
                    // again during the wait.
                    theLowerToolbar.BtTraf.Enabled = false;
                    frame.SelectedCam.Focus.Flag = 1;
                    AfOK.Start();
                }
                else
                {
                    int Focus_flagval = frame.SelectedCam.Focus.Flag;
                    // Flag 1 is changed to 2 before TrigAF. Any other flag value is left as it is.
                    // Both branches clear the auto-focus checkbox without raising its event and
                    // enable Teautoaf.
                    if (Focus_flagval == 1)
                    {
                        frame.SelectedCam.Focus.Flag = 2;
                        frame.SelectedCam.TrigAF();
                        videoParam.Ckautoaf.CheckedChanged -= Ckautoaf_CheckedChanged;
                        videoParam.Ckautoaf.Checked = false;
                        videoParam.Ckautoaf.CheckedChanged += Ckautoaf_CheckedChanged;
                        videoParam.Teautoaf.Enabled = true;
                    }
                    else
                    {
                        frame.SelectedCam.TrigAF();
                        videoParam.Ckautoaf.CheckedChanged -= Ckautoaf_CheckedChanged;
                        videoParam.Ckautoaf.Checked = false;
                        videoParam.Ckautoaf.CheckedChanged += Ckautoaf_CheckedChanged;
                        videoParam.Teautoaf.Enabled = true;
                    }
                }
            }
        }
        /// <summary>
        /// Re-enables ScanOcr and Record, then stops the timer, so each Start gives a single run.
        /// </summary>
        public void AfFishChkTimerun(Object source, System.Timers.ElapsedEventArgs e)
        {
            theLowerToolbar.ScanOcr.Enabled = theLowerToolbar.Record.Enabled = true;
            AfFishChk.Stop();
        }
        /// <summary>
        /// Mode 0 goes to the IP-camera handler. Every change made here is undone by
        /// mnRightFullScreenQuit_Click, so the two must be kept in step.
        /// </summary>
        void btFullsen_Click(object sender, EventArgs e)
        {
            if (IsIPCAM_mode == 0)
            {
                IPCam_btFullsen();
            }
            else
            {
                CamUi cam1 = frame.SelectedCam;
                if (cam1 == null) return;
                if (cam1.VideoStatus == VideoStatus.Pausing) return;
                cam1.ScreenMode = ScreenMode.FullScreen;
                // ScreenMode is read back so the rest runs only if the setter kept FullScreen.
                if (cam1.ScreenMode == ScreenMode.FullScreen)
                {
                    // Tool windows drop TopMost so they do not stay above the full-screen form.
                    // The quit handler sets it back to true.
                    if (drawToolform != null) if (!drawToolform.IsDisposed)
                        {
                            drawToolform.TopMost = false;
                        }
                    if (CrossRulesform != null) if (!CrossRulesform.IsDisposed)
                        {
                            CrossRulesform.TopMost = false;
                        }
                    if (annotationtoolsform != null) if (!annotationtoolsform.IsDisposed)
                        {
                            annotationtoolsform.TopMost = false;
                        }
                    if (eraserform != null) if (!eraserform.IsDisposed)
                        {
                            eraserform.TopMost = false;
                        }
                    if (Imagefiltersform != null) if (!Imagefiltersform.IsDisposed)
                        {
                            Imagefiltersform.TopMost = false;
                        }

                    // In the Horiz split only the selected camera goes full screen. In every other
                    // split mode all open cameras do, and the quit handler follows the same rule.
                    if (frame.CamMode != SplitMode.Horiz)
                    {
                        for (int i = 0; i < frame.openCams.Count; i++)
                        {
                            frame.openCams[i].ScreenMode = ScreenMode.FullScreen;
                        }
                    }

                    // The form is created once and reused. On quit it is hidden rather than
                    // closed.
                    if (cam1.FullScreenForm == null) cam1.FullScreenForm = new UvcCam.FullScreenForm();
                    // The whole openCams container is moved into the full-screen form. Quit moves
                    // it back to spEx3.Panel1 using the selected camera's ParentBeforeFullRect.
                    frame.openCams.Parent = cam1.FullScreenForm;
                    frame.openCams.ContextMenuStrip = mnFullScreenRight;
                    cam1.FullScreenForm.Show();
                    SetFocus(cam1.HwndVideo);
                    cam1.HwndSystemMsg = cam1.HwndVideo;
                    cam1.CursorFunction = CursorFunction.Hand;

                    // Each handler is removed before it is added, so entering full screen again
                    // does not attach it twice. Quit removes all four.
                    mnRightFullScreenFitWidthScale.Click -= mnRightFullScreenFitWidthScale_Click;
                    mnRightFullScreenFitWidthScale.Click += mnRightFullScreenFitWidthScale_Click;

                    mnRightFullScreenActual.Click -= mnRightFullScreenActual_Click;
                    mnRightFullScreenActual.Click += mnRightFullScreenActual_Click;

                    mnRightFullScreenFitSizeScale.Click -= mnRightFullScreenFitSizeScale_Click;
                    mnRightFullScreenFitSizeScale.Click += mnRightFullScreenFitSizeScale_Click;

                    mnRightFullScreenQuit.Click -= mnRightFullScreenQuit_Click;
                    mnRightFullScreenQuit.Click += mnRightFullScreenQuit_Click;
                }
            }
        }

        /// <summary>
        /// Acts only while the selected camera is in full screen. Mode 0 goes to the IP-camera
        /// version.
        /// </summary>
        void mnRightFullScreenFitWidthScale_Click(object sender, EventArgs e)
        {
            if (IsIPCAM_mode == 0)
            {
                RightIPCamFullScreenFitWidthScale();
            }
            else
            {
                CamUi cam1 = frame.SelectedCam;
                if (cam1 == null) return;
                if (cam1.ScreenMode == ScreenMode.FullScreen) cam1.WndMode = ZoomMode.FitWidthScale;
            }
        }

        /// <summary>
        /// Acts only while the selected camera is in full screen. Mode 0 goes to the IP-camera
        /// version.
        /// </summary>
        void mnRightFullScreenActual_Click(object sender, EventArgs e)
        {
            if (IsIPCAM_mode == 0)
            {
                RightIPCamFullScreenActual();
            }
            else
            {
                CamUi cam1 = frame.SelectedCam;
                if (cam1 == null) return;
                if (cam1.ScreenMode == ScreenMode.FullScreen) cam1.WndMode = ZoomMode.Actual;
            }
        }

        /// <summary>
        /// Acts only while the selected camera is in full screen. Mode 0 goes to the IP-camera
        /// version.
        /// </summary>
        void mnRightFullScreenFitSizeScale_Click(object sender, EventArgs e)
        {
            if (IsIPCAM_mode == 0)
            {
                RightIPCamFullScreenFitSize();
            }
            else
            {
                CamUi cam1 = frame.SelectedCam;
                if (cam1 == null) return;
                if (cam1.ScreenMode == ScreenMode.FullScreen) cam1.WndMode = ZoomMode.FitSizeScale;

            }

        }

        /// <summary>
        /// Reverses btFullsen_Click. The restored bounds come from whichever camera is selected at
        /// the time of quitting.
        /// </summary>
        void mnRightFullScreenQuit_Click(object sender, EventArgs e)
        {

            if (IsIPCAM_mode == 0)
            {
                RightIPCamFullScreenExit();
            }
            else
            {
                CamUi cam1 = frame.SelectedCam;
                if (cam1 == null) return;
                if (cam1.ScreenMode == ScreenMode.FullScreen)
                {
                    frame.openCams.Parent = spEx3.Panel1;
                    frame.openCams.Location = cam1.ParentBeforeFullRect.Location;
                    frame.openCams.Size = cam1.ParentBeforeFullRect.Size;
                    SetFocus(cam1.HwndVideo);
                    if (frame.CamMode != SplitMode.Horiz)
                    {
                        for (int i = 0; i < frame.openCams.Count; i++)
                        {
                            frame.openCams[i].ScreenMode = ScreenMode.Normal;
                            // Assigning WndMode to itself runs its setter again now that
                            // ScreenMode is Normal.
                            frame.openCams[i].WndMode = frame.openCams[i].WndMode;

                            if (frame.openCams[i].FullScreenForm != null)
                            {
                                frame.openCams[i].FullScreenForm.Visible = false;
                            }
                            else
                            {
                                // A camera without its own form falls back to looking up any open
                                // form by the name "FullScreenForm" and closing it.
                                Form form1 = Application.OpenForms["FullScreenForm"];
                                if (form1 != null)
                                {
                                    form1.Close();
                                }
                            }
                        }
                    }
                    else
                    {
                        cam1.ScreenMode = ScreenMode.Normal;
                        cam1.WndMode = cam1.WndMode;
                        if (cam1.FullScreenForm != null)
                        {
                            cam1.FullScreenForm.Visible = false;
                        }
                        else
                        {
                            Form form1 = Application.OpenForms["FullScreenForm"];
                            if (form1 != null)
                            {
                                form1.Close();
                            }
                        }
                    }

                    // Detaching the menu and its handlers pairs with the attach steps in
                    // btFullsen_Click, so the full-screen menu items do nothing in normal view.
                    frame.openCams.ContextMenuStrip = null;

                    mnRightFullScreenFitWidthScale.Click -= mnRightFullScreenFitWidthScale_Click;

                    mnRightFullScreenActual.Click -= mnRightFullScreenActual_Click;


                    mnRightFullScreenFitSizeScale.Click -= mnRightFullScreenFitSizeScale_Click;

                    mnRightFullScreenQuit.Click -= mnRightFullScreenQuit_Click;

                    if (drawToolform != null) if (!drawToolform.IsDisposed)
                        {
                            drawToolform.TopMost = true;
                        }
                    if (CrossRulesform != null) if (!CrossRulesform.IsDisposed)
                        {
                            CrossRulesform.TopMost = true;
                        }
                    if (annotationtoolsform != null) if (!annotationtoolsform.IsDisposed)
                        {
                            annotationtoolsform.TopMost = true;
                        }
                    if (eraserform != null) if (!eraserform.IsDisposed)
                        {
                            eraserform.TopMost = true;
                        }
                    if (Imagefiltersform != null) if (!Imagefiltersform.IsDisposed)
                        {
                            Imagefiltersform.TopMost = true;
                        }

                    FindControl(objectTool);
                    FindControl(DocobjectTool);
                    FindControl(tabPage);
                    objectTool.Bt3.Selected = true;
                }
            }
        }
        /// <summary>
        /// Applies the slider value to the selected camera without delay or saving.
        /// </summary>
        void TeGain_ValueChaned(object sender, EventArgs e)
        {
            CamUi cam1 = frame.SelectedCam;
            if (cam1 == null) return;
            cam1.Gain.Val = (sender as TrackEditBarEx).Value;
        }
        /// <summary>
        /// Applies the slider value to the selected camera without delay or saving.
        /// </summary>
        void TeBacklightComp_ValueChaned(object sender, EventArgs e)
        {
            CamUi cam1 = frame.SelectedCam;
            if (cam1 == null) return;
            cam1.BacklightCompensation.Val = (sender as TrackEditBarEx).Value;
        }
        /// <summary>
        /// On a WiFi camera, Delay(500) runs before each value is applied. With G3 firmware,
        /// Aperture is written and the value read back from the camera is saved under a key chosen
        /// by Pan.Val 0, 1 or 2. Other Pan values are applied but not saved.
        /// </summary>
        void TeSharpeness_ValueChaned(object sender, EventArgs e)
        {
            CamUi cam1 = frame.SelectedCam;
            if (cam1 == null) return;
            if (IsWiFiCam)
            {
                Delay(500);
            }
            cam1.Sharpness.Val = (sender as TrackEditBarEx).Value;
            // This combined test must come before the plain IsG3_FW test, or the "xw32" section
            // would never be written.
            if (IsG3_FW && is_wx32)
            {
                frame.SelectedCam.Aperture.Val = 327770;
                if (frame.SelectedCam.Pan.Val == 0)
                {
                    // The path is joined as text. For example, a SettingIniFilePath of "C:\App\"
                    // with AppProductName "Cam" gives "C:\App\.\setting\app\Cam.ini".
                    oLang.WritePrivateProfileString("xw32", "xw32_GongYe_Sharpness_Val", cam1.Sharpness.Val.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                    xw32_GongYe_Sharpness_Val = cam1.Sharpness.Val;
                }
                else if (frame.SelectedCam.Pan.Val == 1)
                {
                    oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_Sharpness_Val", cam1.Sharpness.Val.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                    xw32_ShenWu_Sharpness_Val = cam1.Sharpness.Val;
                }
                else if (frame.SelectedCam.Pan.Val == 2)
                {
                    oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_Sharpness_Val", cam1.Sharpness.Val.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                    xw32_ShenWu_2_Sharpness_Val = cam1.Sharpness.Val;
                }
            }
            else if (IsG3_FW)
            {
                frame.SelectedCam.Aperture.Val = 327770;
                if (frame.SelectedCam.Pan.Val == 0)
                {
                    oLang.WritePrivateProfileString("G3", "G3_GongYe_Sharpness_Val", cam1.Sharpness.Val.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                    G3_GongYe_Sharpness_Val = cam1.Sharpness.Val;
                }
                else if (frame.SelectedCam.Pan.Val == 1)
                {
                    oLang.WritePrivateProfileString("G3", "G3_ShenWu_Sharpness_Val", cam1.Sharpness.Val.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                    G3_ShenWu_Sharpness_Val = cam1.Sharpness.Val;
                }
                else if (frame.SelectedCam.Pan.Val == 2)
                {
                    oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_Sharpness_Val", cam1.Sharpness.Val.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                    G3_ShenWu_2_Sharpness_Val = cam1.Sharpness.Val;
                }
            }
        }
        /// <summary>
        /// Same pattern as sharpness. The saved value is cam1.Gamma.Val as read back after setting
        /// it, not the slider value.
        /// </summary>
        void TeGamma_ValueChaned(object sender, EventArgs e)
        {
            CamUi cam1 = frame.SelectedCam;
            if (cam1 == null) return;
            if (IsWiFiCam)
            {
                Delay(500);
            }
            cam1.Gamma.Val = (sender as TrackEditBarEx).Value;
            if (IsG3_FW && is_wx32)
            {
                frame.SelectedCam.Aperture.Val = 327770;
                if (frame.SelectedCam.Pan.Val == 0)
                {
                    oLang.WritePrivateProfileString("xw32", "xw32_GongYe_Gamma_Val", cam1.Gamma.Val.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                    xw32_GongYe_Gamma_Val = cam1.Gamma.Val;
                }
                else if (frame.SelectedCam.Pan.Val == 1)
                {
                    oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_Gamma_Val", cam1.Gamma.Val.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                    xw32_ShenWu_Gamma_Val = cam1.Gamma.Val;
                }
                else if (frame.SelectedCam.Pan.Val == 2)
                {
                    oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_Gamma_Val", cam1.Gamma.Val.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                    xw32_ShenWu_2_Gamma_Val = cam1.Gamma.Val;
                }
            }
            else if (IsG3_FW)
            {
                frame.SelectedCam.Aperture.Val = 327770;
                if (frame.SelectedCam.Pan.Val == 0)
                {
                    oLang.WritePrivateProfileString("G3", "G3_GongYe_Gamma_Val", cam1.Gamma.Val.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                    G3_GongYe_Gamma_Val = cam1.Gamma.Val;
                }
                else if (frame.SelectedCam.Pan.Val == 1)
                {
                    oLang.WritePrivateProfileString("G3", "G3_ShenWu_Gamma_Val", cam1.Gamma.Val.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                    G3_ShenWu_Gamma_Val = cam1.Gamma.Val;
                }
                else if (frame.SelectedCam.Pan.Val == 2)
                {
                    oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_Gamma_Val", cam1.Gamma.Val.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                    G3_ShenWu_2_Gamma_Val = cam1.Gamma.Val;
                }
            }
        }
        /// <summary>
        /// List index 0 maps to 1, and every other index maps to 2. The index is read from
        /// frame.VideoParam rather than from the sender. Focus then moves to videoTool.
        /// </summary>
        void CbPowerline_SelectedIndexChanged(object sender, EventArgs e)
        {
            CamUi cam1 = frame.SelectedCam;
            if (cam1 == null) return;
            cam1.Powerline.Val = frame.VideoParam.CbPowerline.SelectedIndex == 0 ? 1 : 2;
            videoTool.Focus();
        }
        /// <summary>
        /// With G3 firmware this slider sets Gain, not Brightness, and saves under the Gain keys.
        /// Otherwise it sets Brightness and saves nothing.
        /// </summary>
        void TeBrightness_ValueChaned(object sender, EventArgs e)
        {
            CamUi cam1 = frame.SelectedCam;
            if (cam1 == null) return;
            if (IsWiFiCam)
            {
                Delay(500);
            }
            if (IsG3_FW)
            {
                cam1.Gain.Val = (sender as TrackEditBarEx).Value;
                // Inside this branch IsG3_FW is already true, so only is_wx32 decides between the
                // "xw32" and "G3" sections.
                if (IsG3_FW && is_wx32)
                {
                    frame.SelectedCam.Aperture.Val = 327770;
                    if (frame.SelectedCam.Pan.Val == 0)
                    {
                        oLang.WritePrivateProfileString("xw32", "xw32_GongYe_Gain_Val", cam1.Gain.Val.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                        xw32_GongYe_Gain_Val = cam1.Gain.Val;
                    }
                    else if (frame.SelectedCam.Pan.Val == 1)
                    {
                        oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_Gain_Val", cam1.Gain.Val.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                        xw32_ShenWu_Gain_Val = cam1.Gain.Val;
                    }
                    else if (frame.SelectedCam.Pan.Val == 2)
                    {
                        oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_Gain_Val", cam1.Gain.Val.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                        xw32_ShenWu_2_Gain_Val = cam1.Gain.Val;
                    }
                }
                else if (IsG3_FW)
                {
                    frame.SelectedCam.Aperture.Val = 327770;
                    if (frame.SelectedCam.Pan.Val == 0)
                    {
                        oLang.WritePrivateProfileString("G3", "G3_GongYe_Gain_Val", cam1.Gain.Val.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                        G3_GongYe_Gain_Val = cam1.Gain.Val;
                    }
                    else if (frame.SelectedCam.Pan.Val == 1)
                    {
                        oLang.WritePrivateProfileString("G3", "G3_ShenWu_Gain_Val", cam1.Gain.Val.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                        G3_ShenWu_Gain_Val = cam1.Gain.Val;
                    }
                    else if (frame.SelectedCam.Pan.Val == 2)
                    {
                        oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_Gain_Val", cam1.Gain.Val.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                        G3_ShenWu_2_Gain_Val = cam1.Gain.Val;
                    }
                }
            }
            else
            {
                cam1.Brightness.Val = (sender as TrackEditBarEx).Value;
            }
        }
        /// <summary>
        /// Same save pattern as sharpness. Each call also increments ddddd and shows the count on
        /// button3.
        /// </summary>
        void TeContrast_ValueChaned(object sender, EventArgs e)
        {
            CamUi cam1 = frame.SelectedCam;
            if (cam1 == null) return;
            if (IsWiFiCam)
            {
                Delay(500);
            }
            // The counter increments before the null-free path continues, so it counts every call
            // that has a selected camera, including ones where the G3 save does not run.
            ddddd++;
            button3.Text = "执行=" + ddddd.ToString();
            cam1.Contrast.Val = (sender as TrackEditBarEx).Value;
            if (IsG3_FW && is_wx32)
            {
                frame.SelectedCam.Aperture.Val = 327770;
                if (frame.SelectedCam.Pan.Val == 0)
                {
                    oLang.WritePrivateProfileString("xw32", "xw32_GongYe_Contrast_Val", cam1.Contrast.Val.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                    xw32_GongYe_Contrast_Val = cam1.Contrast.Val;
                }
                else if (frame.SelectedCam.Pan.Val == 1)
                {
                    oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_Contrast_Val", cam1.Contrast.Val.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                    xw32_ShenWu_Contrast_Val = cam1.Contrast.Val;
                }
                else if (frame.SelectedCam.Pan.Val == 2)
                {
                    oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_Contrast_Val", cam1.Contrast.Val.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                    xw32_ShenWu_2_Contrast_Val = cam1.Contrast.Val;
                }
            }
            else if (IsG3_FW)
            {
                frame.SelectedCam.Aperture.Val = 327770;
                if (frame.SelectedCam.Pan.Val == 0)
                {
                    oLang.WritePrivateProfileString("G3", "G3_GongYe_Contrast_Val", cam1.Contrast.Val.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                    G3_GongYe_Contrast_Val = cam1.Contrast.Val;
                }
                else if (frame.SelectedCam.Pan.Val == 1)
                {
                    oLang.WritePrivateProfileString("G3", "G3_ShenWu_Contrast_Val", cam1.Contrast.Val.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                    G3_ShenWu_Contrast_Val = cam1.Contrast.Val;
                }
                else if (frame.SelectedCam.Pan.Val == 2)
                {
                    oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_Contrast_Val", cam1.Contrast.Val.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                    G3_ShenWu_2_Contrast_Val = cam1.Contrast.Val;
                }
            }
        }
        /// <summary>
        /// Same pattern as sharpness, saving the Saturation value read back from the camera.
        /// </summary>
        void TeSaturation_ValueChaned(object sender, EventArgs e)
        {
            CamUi cam1 = frame.SelectedCam;
            if (cam1 == null) return;
            if (IsWiFiCam)
            {
                Delay(500);
            }
            cam1.Saturation.Val = (sender as TrackEditBarEx).Value;
            if (IsG3_FW && is_wx32)
            {
                frame.SelectedCam.Aperture.Val = 327770;
                if (frame.SelectedCam.Pan.Val == 0)
                {
                    oLang.WritePrivateProfileString("xw32", "xw32_GongYe_Saturation_Val", cam1.Saturation.Val.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                    xw32_GongYe_Saturation_Val = cam1.Saturation.Val;
                }
                else if (frame.SelectedCam.Pan.Val == 1)
                {
                    oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_Saturation_Val", cam1.Saturation.Val.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                    xw32_ShenWu_Saturation_Val = cam1.Saturation.Val;
                }
                else if (frame.SelectedCam.Pan.Val == 2)
                {
                    oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_Saturation_Val", cam1.Saturation.Val.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                    xw32_ShenWu_2_Saturation_Val = cam1.Saturation.Val;
                }
            }
            else if (IsG3_FW)
            {
                frame.SelectedCam.Aperture.Val = 327770;
                if (frame.SelectedCam.Pan.Val == 0)
                {
                    oLang.WritePrivateProfileString("G3", "G3_GongYe_Saturation_Val", cam1.Saturation.Val.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                    G3_GongYe_Saturation_Val = cam1.Saturation.Val;
                }
                else if (frame.SelectedCam.Pan.Val == 1)
                {
                    oLang.WritePrivateProfileString("G3", "G3_ShenWu_Saturation_Val", cam1.Saturation.Val.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                    G3_ShenWu_Saturation_Val = cam1.Saturation.Val;
                }
                else if (frame.SelectedCam.Pan.Val == 2)
                {
                    oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_Saturation_Val", cam1.Saturation.Val.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                    G3_ShenWu_2_Saturation_Val = cam1.Saturation.Val;
                }
            }
        }
    }
}
