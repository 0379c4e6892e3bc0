/*
 * Handles the main form's image-adjustment controls for the selected camera: auto or manual
 * exposure, fill-light level, a color-curves effect, the resolution lock, snapshot region and clip
 * modes, wireless driver registration and a one-press exposure reset. Most handlers start from
 * frame.SelectedCam and return early, or clear their own box, when no camera is selected. When a
 * handler sets a control's value itself, it first detaches that control's change handler and
 * reattaches it afterward, so the change does not start the handler chain again. ColorCurves and
 * KoWnd_OnCalcResult share the run flag, which decides whether a computed curve result is written
 * back to the slider.
 */
using DevType = System.Int32;

using System;
using System.IO.Ports;
using System.Threading;
using System.Text;
using System.Diagnostics;
using System.Collections.Generic;
using System.Windows.Forms.VisualStyles;
using System.Windows.Forms;             //for cursor
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

using Microsoft.Win32;

using AxKoDrawLib;
using KoDrawLib;
using Veltetec.oTool;

using Veltetec.oComponent;


using System.Net;
using System.Net.Sockets;

using System.Drawing.Drawing2D;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter
    {
        /// <summary>
        /// Keeps the exposure group, the exposure slider and the camera's exposure flag in step
        /// with the auto-exposure box. On G3 firmware it also resets the user exposure modes and
        /// syncs the slider from the camera's Pan value. It then saves the box state, and in manual
        /// mode the slider value, to the product ini file. Other firmware only syncs the slider and
        /// the group's enabled state.
        /// </summary>
        private void CkExposure_CheckedChanged(object sender, System.EventArgs e)
        {
            CamUi pDevCamera = frame.SelectedCam;
            if (pDevCamera == null) return;
            VideoParam frameVideoParam = frame.VideoParam;
            CheckBox ck_sender = sender as CheckBox;

            // A checked box sets flag 1 and an unchecked box sets flag 2. btOneExp_Click also
            // forces flag 2, and it unchecks this box with this handler detached.
            pDevCamera.Exposure.Flag = ck_sender.Checked ? 1 : 2;
            ck_sender.Refresh();

            if (this.IsG3_FW) // G3
            {
                if (ck_sender.Checked)
                {
                    frameVideoParam.GbExp.Enabled = true;
                    if (Application.ProductName != "JCAM")
                        frameVideoParam.TeBrightness.Enabled = true;

                    // If user white balance is active, exposure mode is cleared but the
                    // white-balance refresh mode is kept. Otherwise edge checking is switched off
                    // as well and no refresh mode is kept.
                    if (frame.SelectedCam.UserWB_Mode == UserWB_Mode.E_User_WB)
                    {
                        frame.SelectedCam.UserExp_Mode = UserExp_Mode.E_None_Exp;
                        frame.SelectedCam.UserExp_WB_Draw_Refish_Mode = UserExp_WB_Draw_Refish_Mode.E_User_WBRefish;
                    }
                    else
                    {
                        frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.None;
                        frame.SelectedCam.UserExp_Mode = UserExp_Mode.E_None_Exp;
                        frame.SelectedCam.UserExp_WB_Draw_Refish_Mode = UserExp_WB_Draw_Refish_Mode.E_None_NoRefish;
                    }


                    this.videoParam.btUserExp.Selected = false; // 一鍵免調和自訂曝光白平衡改為調整影像參數
                }
                else
                {
                    frameVideoParam.GbExp.Enabled = false;

                    if (Application.ProductName != "JCAM")
                        frameVideoParam.TeBrightness.Enabled = false;
                }

                if (frame.SelectedCam.IsDevice("wireless", "cam")) Delay(10);//無線延遲時間加長; 
                // The slider can only be edited in manual mode, that is, while the box is
                // unchecked.
                frameVideoParam.TeExposure.Enabled = !ck_sender.Checked;


                // Inside this G3 branch, one of the two blocks below always runs and sets Aperture
                // to 327770, so this value does not last past this handler.
                frame.SelectedCam.Aperture.Val = 327760;//F8

                // The handler is detached so that the assignments below do not run
                // TeExposure_ValueChaned. It is reattached right after the value is set.
                videoParam.TeExposure.TrackValueChaned -= TeExposure_ValueChaned;
                if (IsWiFiCam)
                {
                    // For a WiFi camera, the parameters are read again first, and the slider takes
                    // the Pan field of the first entry in wifiCameraVideoParm instead of the
                    // camera's Pan property.
                    WifiCamreaGetVideoPaam();
                    videoParam.TeExposure.Value = wifiCameraVideoParm[0].Pan;
                }
                else
                {
                    videoParam.TeExposure.Value = (int)frame.SelectedCam.Pan.Val;
                }
                videoParam.TeExposure.TrackValueChaned += TeExposure_ValueChaned;
                frame.SelectedCam.BacklightCompensation.Val = 0;


                // Pan.Val picks which key is written: 0, 1 and 2 each map to one key, and any
                // other value writes nothing. The section is "xw32" when is_wx32 is set and "G3"
                // otherwise. For example, unchecking the box with Pan 1 on an is_wx32 device
                // writes "False" to xw32_ShenWu_autoExposure_Val and mirrors that in the field.
                if (this.IsG3_FW && this.is_wx32)
                {

                    frame.SelectedCam.Aperture.Val = 327770;//F17
                    if (frame.SelectedCam.Pan.Val == 0)
                    {
                        oLang.WritePrivateProfileString("xw32", "xw32_GongYe_autoExposure_Val", ck_sender.Checked.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                        xw32_GongYe_autoExposure_Val = ck_sender.Checked;//儲存亮度值
                    }
                    else if (frame.SelectedCam.Pan.Val == 1)
                    {
                        oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_autoExposure_Val", ck_sender.Checked.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                        xw32_ShenWu_autoExposure_Val = ck_sender.Checked;//儲存亮度值
                    }
                    else if (frame.SelectedCam.Pan.Val == 2)
                    {
                        oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_autoExposure_Val", ck_sender.Checked.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                        xw32_ShenWu_2_autoExposure_Val = ck_sender.Checked;//儲存亮度值
                    }
                }
                else if (this.IsG3_FW)
                {
                    frame.SelectedCam.Aperture.Val = 327770;//F17
                    if (frame.SelectedCam.Pan.Val == 0)
                    {
                        oLang.WritePrivateProfileString("G3", "G3_GongYe_autoExposure_Val", ck_sender.Checked.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                        G3_GongYe_autoExposure_Val = ck_sender.Checked;//儲存亮度值
                    }
                    else if (frame.SelectedCam.Pan.Val == 1)
                    {
                        oLang.WritePrivateProfileString("G3", "G3_ShenWu_autoExposure_Val", ck_sender.Checked.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                        G3_ShenWu_autoExposure_Val = ck_sender.Checked;//儲存亮度值
                    }
                    else if (frame.SelectedCam.Pan.Val == 2)
                    {
                        oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_autoExposure_Val", ck_sender.Checked.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                        G3_ShenWu_2_autoExposure_Val = ck_sender.Checked;//儲存亮度值
                    }
                }




                // After switching to manual, the current slider value is stored under the matching
                // *_Exposure_Val key. The same section and Pan mapping are used as for the
                // auto-exposure flag above, so each Pan value keeps its own exposure value.
                if (!ck_sender.Checked)
                {
                    if (this.IsG3_FW)
                    {
                        this.Delay(500);//手動模式給1秒之後再取得自動曝光時間, 否則可能得到的值是Max
                        if (this.IsG3_FW && this.is_wx32)
                        {
                            frame.SelectedCam.Aperture.Val = 327770;//F17
                            if (frame.SelectedCam.Pan.Val == 0)
                            {
                                oLang.WritePrivateProfileString("xw32", "xw32_GongYe_Exposure_Val", videoParam.TeExposure.Value.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");

                                xw32_GongYe_Exposure_Val = videoParam.TeExposure.Value;//儲存亮度值
                            }
                            else if (frame.SelectedCam.Pan.Val == 1)
                            {
                                oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_Exposure_Val", videoParam.TeExposure.Value.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");

                                xw32_ShenWu_Exposure_Val = videoParam.TeExposure.Value;//儲存亮度值
                            }
                            else if (frame.SelectedCam.Pan.Val == 2)
                            {
                                oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_Exposure_Val", videoParam.TeExposure.Value.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");

                                xw32_ShenWu_2_Exposure_Val = videoParam.TeExposure.Value;//儲存亮度值
                            }

                        }
                        else if (this.IsG3_FW)
                        {
                            frame.SelectedCam.Aperture.Val = 327770;//F17
                            if (frame.SelectedCam.Pan.Val == 0)
                            {
                                oLang.WritePrivateProfileString("G3", "G3_GongYe_Exposure_Val", videoParam.TeExposure.Value.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");

                                G3_GongYe_Exposure_Val = videoParam.TeExposure.Value;//儲存亮度值
                            }
                            else if (frame.SelectedCam.Pan.Val == 1)
                            {
                                oLang.WritePrivateProfileString("G3", "G3_ShenWu_Exposure_Val", videoParam.TeExposure.Value.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");

                                G3_ShenWu_Exposure_Val = videoParam.TeExposure.Value;//儲存亮度值
                            }
                            else if (frame.SelectedCam.Pan.Val == 2)
                            {
                                oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_Exposure_Val", videoParam.TeExposure.Value.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");

                                G3_ShenWu_2_Exposure_Val = videoParam.TeExposure.Value;//儲存亮度值
                            }
                        }
                    }
                }
            }
            else//非 G3
            {
                // Non-G3 path. A wireless camera shows a fixed exposure of 6 on the slider. A
                // wired camera mirrors Exposure.Val. In both cases the slider handler is detached,
                // so the camera is not written back.
                if (pDevCamera.IsDevice("wireless", "cam"))
                {
                    if (!IsG3_FW)
                    {
                        frameVideoParam.TeExposure.TrackValueChaned -= TeExposure_ValueChaned;
                        frameVideoParam.TeExposure.Value = 6;//自動曝光，則曝光時間為6
                        frameVideoParam.TeExposure.TrackValueChaned += TeExposure_ValueChaned;
                    }
                }
                else
                {
                    frameVideoParam.TeExposure.TrackValueChaned -= TeExposure_ValueChaned;
                    frameVideoParam.TeExposure.Value = pDevCamera.Exposure.Val;
                    frameVideoParam.TeExposure.TrackValueChaned += TeExposure_ValueChaned;
                }

                frameVideoParam.TeExposure.Enabled = !ck_sender.Checked; //兩個gauge不能超過兩個條件

                // The exposure group is enabled exactly while auto exposure is checked.
                if (ck_sender.Checked)//免調改AE
                {
                    frameVideoParam.GbExp.Enabled = true;
                }
                else
                {
                    frameVideoParam.GbExp.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Sends the fill-light slider level to the selected camera and keeps the LED box in line
        /// with it: checked when the light is on, unchecked when it is off. There are three device
        /// cases: wireless cameras get ASCII UDP commands, two listed device IDs use an off value
        /// of 6, and all other cameras use LedValue directly.
        /// </summary>
        private void TeLed_ValueChaned(object sender, System.EventArgs e)
        {
            CamUi pDevCamera = frame.SelectedCam;

            if (pDevCamera == null) return;
            if (pDevCamera.IsDevice("wireless", "cam"))
            {
                //增加WIFI補光調整
                UdpClient myUdpClient = new UdpClient();
                // Commands go as a single datagram to the address and port in frame.WiFiCam.
                IPAddress tagdevice = frame.WiFiCam.Address;
                IPEndPoint target = new IPEndPoint(tagdevice, frame.WiFiCam.Port);
                String cmd;
                Byte[] senddatagram;
                // A level of 0 sends "led,9" and clears the box. Any other level N sends "led,N";
                // for example, slider 3 sends "led,3".
                if (videoParam.TeLed.Value == 0)
                {
                    videoParam.CkLed.CheckedChanged -= CkLed_CheckedChanged;
                    videoParam.CkLed.Checked = false;
                    videoParam.CkLed.CheckedChanged += CkLed_CheckedChanged;
                    cmd = "led,9";
                    senddatagram = Encoding.ASCII.GetBytes(cmd);
                    myUdpClient.Send(senddatagram, senddatagram.Length, target);
                }
                else
                {
                    videoParam.CkLed.CheckedChanged -= CkLed_CheckedChanged;
                    videoParam.CkLed.Checked = true;
                    videoParam.CkLed.CheckedChanged += CkLed_CheckedChanged;
                    cmd = "led," + videoParam.TeLed.Value.ToString(); ;
                    senddatagram = Encoding.ASCII.GetBytes(cmd);
                    myUdpClient.Send(senddatagram, senddatagram.Length, target);
                }
            }
            else
            {
                // For these two IDs the LED value is the slider level minus one, and 6 means off.
                // If the slider is 0 while the value is already 6, the handler returns above and
                // nothing is rewritten.
                if (pDevCamera.IsDevice("04f2", "3008") || pDevCamera.IsDevice("04f2", "300b"))
                {
                    //200 focus
                    if (videoParam.TeLed.Value == 0 && pDevCamera.LedValue.Val == 6) return;
                    // Worked values: slider 4 stores 3 and checks the box. Slider 0 first stores
                    // -1, which is then replaced by 6. Slider 7 stores 6, which the checks below
                    // treat as off, so the slider snaps back to 0.
                    pDevCamera.LedValue.Val = videoParam.TeLed.Value - 1;

                    // The slider handler is detached because the block below may set TeLed.Value
                    // itself, which would otherwise run this handler again.
                    videoParam.TeLed.TrackValueChaned -= TeLed_ValueChaned;
                    if (videoParam.TeLed.Value <= 0)
                    {
                        pDevCamera.LedValue.Val = 6;
                    }

                    if (pDevCamera.LedValue.Val >= 6)
                    {
                        videoParam.TeLed.Value = 0;
                    }
                    videoParam.TeLed.TrackValueChaned += TeLed_ValueChaned;
                    if (pDevCamera.LedValue.Val == 6)
                    {
                        videoParam.CkLed.CheckedChanged -= CkLed_CheckedChanged;
                        videoParam.CkLed.Checked = false;
                        videoParam.CkLed.CheckedChanged += CkLed_CheckedChanged;
                    }
                    else
                    {
                        videoParam.CkLed.CheckedChanged -= CkLed_CheckedChanged;
                        videoParam.CkLed.Checked = true;
                        videoParam.CkLed.CheckedChanged += CkLed_CheckedChanged;
                    }
                }
                else
                {
                    // For other cameras, a slider sitting at LedValue.Min counts as off. The
                    // slider level is copied to LedValue unchanged.
                    if (videoParam.TeLed.Value == pDevCamera.LedValue.Min)
                    {
                        videoParam.CkLed.CheckedChanged -= CkLed_CheckedChanged;
                        videoParam.CkLed.Checked = false;
                        videoParam.CkLed.CheckedChanged += CkLed_CheckedChanged;
                    }
                    else
                    {
                        videoParam.CkLed.CheckedChanged -= CkLed_CheckedChanged;
                        videoParam.CkLed.Checked = true;
                        videoParam.CkLed.CheckedChanged += CkLed_CheckedChanged;
                    }

                    pDevCamera.LedValue.Val = videoParam.TeLed.Value;
                }
            }
        }

        /// <summary>
        /// Turns the fill light on or off from the LED box, using the same three device cases as
        /// TeLed_ValueChaned. For a wireless camera, checking the box moves the slider to its
        /// maximum. Unchecking sends the same "led,9" datagram that a zero slider level sends.
        /// </summary>
        private void CkLed_CheckedChanged(object sender, EventArgs e)
        {
            if (frame.SelectedCam == null) return;
            if (frame.SelectedCam.IsDevice("wireless", "cam"))
            {
                if (videoParam.CkLed.Checked)
                {
                    videoParam.TeLed.Value = videoParam.TeLed.Max;

                }
                else
                {
                    videoParam.CkLed.CheckedChanged -= CkLed_CheckedChanged;
                    videoParam.CkLed.Checked = false;
                    videoParam.CkLed.CheckedChanged += CkLed_CheckedChanged;

                    UdpClient myUdpClient = new UdpClient();
                    IPAddress tagdevice = frame.WiFiCam.Address;
                    IPEndPoint target = new IPEndPoint(tagdevice, frame.WiFiCam.Port);
                    String cmd = "led,9";
                    Byte[] senddatagram = Encoding.ASCII.GetBytes(cmd);
                    myUdpClient.Send(senddatagram, senddatagram.Length, target);
                }

            }
            else
            {
                // For the two listed device IDs, on means 5 and off means 6. Six is the off value
                // that TeLed_ValueChaned also uses.
                if (frame.SelectedCam.IsDevice("04f2", "3008") || frame.SelectedCam.IsDevice("04f2", "300b"))
                {
                    if (videoParam.CkLed.Checked)
                    {
                        frame.SelectedCam.LedValue.Val = 5;
                    }
                    else
                    {
                        frame.SelectedCam.LedValue.Val = 6;
                    }
                }
                else
                {
                    // Checking the box while the value is at or below Min jumps the light to Max.
                    // Checking it while the value is above Min only moves the slider to the
                    // current value. Unchecking sets Min.
                    if (videoParam.CkLed.Checked)
                    {
                        if (frame.SelectedCam.LedValue.Val <= frame.SelectedCam.LedValue.Min)
                        {
                            frame.SelectedCam.LedValue.Val = frame.SelectedCam.LedValue.Max;
                        }
                        else
                        {
                            videoParam.TeLed.Value = frame.SelectedCam.LedValue.Val;
                        }
                    }
                    else
                    {
                        frame.SelectedCam.LedValue.Val = frame.SelectedCam.LedValue.Min;
                    }

                }

            }
        }

        /// <summary>
        /// Turns a default color-curve whitening on or off for the current view. The percentage is
        /// read from the CktextCorlerValue section of the product ini. When checked, run is set so
        /// that later calculation results are shown on the slider. When unchecked, the effect is
        /// applied again with a percentage of 0. With no camera selected, the box is simply
        /// cleared.
        /// </summary>
        private void CktextCorler_CheckedChanged(object sender, System.EventArgs e)
        {
            if (frame.SelectedCam == null)
            {
                videoAdj.CktextCorler.Checked = false;
            }
            else
            {
                String strDefaultCorlerValue = oLang.oReadStringFromIni("CktextCorlerValue", "DefaultCorlerValue", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");

                if (videoAdj.CktextCorler.Checked)
                {
                    // byte.Parse throws if the ini text is not a whole number from 0 to 255.
                    byte value = byte.Parse(strDefaultCorlerValue);

                    ColorCurves(0, 0, (255), (255), value, (7), (byte)1, false, EffectApplyType.EffectApplyType_Preview);
                    run = true;
                }
                else if (!videoAdj.CktextCorler.Checked)
                {
                    ColorCurves(0, 0, (255), (255), 0, (7), (byte)1, false, EffectApplyType.EffectApplyType_Preview);
                }
            }
        }

        /// <summary>
        /// Clears run so that calculation results no longer overwrite the slider the user is
        /// moving. It then maps the slider percentage p to the input white point 255 - 2.55p, cast
        /// to byte by truncation. For example, p = 0 gives 255, and p = 50 gives 127.
        /// </summary>
        private void TzColorCurves_ValueChaned(object sender, System.EventArgs e)
        {
            run = false;
            double d = 0;
            d = 2.55 * videoAdj.TzColorCurves.Value;
            d = 255 - d;
            ColorCurves(0, 0, (byte)d, (255), (byte)0, (7), (byte)1, false, EffectApplyType.EffectApplyType_Preview);
        }

        /// <summary>
        /// Applies the color-curves effect with the given black and white points. In Preview mode
        /// it goes to the selected camera's window, in Doc mode to the selected document window,
        /// and in any other mode nothing is applied. The arguments are copied into an unmanaged
        /// block that is passed as an int pointer, then read back and freed. Removing the handler
        /// before adding it keeps exactly one OnCalcResult subscription, however often this method
        /// is called. The cursor shows a wait cursor during the call.
        /// </summary>
        private void ColorCurves(byte inBlack, byte outBlack, byte inWhite, byte outWhite, byte nWhitePrecent, byte channel, byte nFlag, bool bCalcAllFrame, EffectApplyType at)
        {

            CamUi pDevCamera = frame.SelectedCam;
            if (pDevCamera == null) return;
            pDevCamera.KoWnd.OnCalcResult -= KoWnd_OnCalcResult;
            pDevCamera.KoWnd.OnCalcResult += KoWnd_OnCalcResult;

            //11-13-14: 增加游標顯示
            System.Windows.Forms.Cursor tempcursor = this.Cursor;
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;


            Effect_ColorCurvesArgInfo args = new Effect_ColorCurvesArgInfo();
            args.nInputB = inBlack;
            args.nOutputB = outBlack;
            args.nInputW = inWhite;
            args.nOutputW = outWhite;
            args.nWhitePrecent = nWhitePrecent;
            args.nFlag = nFlag;
            args.bCalcEveryFrameInPreMode = bCalcAllFrame;
            args.nChannel = channel;
            // The block is sized from the managed layout of args. It must stay allocated until it
            // has been read back below, and it is freed near the end of this method.
            IntPtr argptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(Marshal.SizeOf(args));
            Marshal.StructureToPtr(args, argptr, false);
            if (frame.AppMode == AppMode.Preview)
            {
                EMEffect emModeRes = EMEffect.EM_COLOR_CURVES_VALUE;
                pDevCamera.KoWnd.KoApplyEffect(emModeRes, (int)argptr, 0, (int)at);
            }
            else if (frame.AppMode == AppMode.Doc)
            {
                wnds.KoWindows[wnds.SelectedWindowIndex].KoApplyEffect(EMEffect.EM_COLOR_CURVES_VALUE, (int)argptr, 0, (int)at);
            }

            // Copies the block back into args, so any value that the effect wrote, such as
            // nCalcValue, can be read.
            Marshal.PtrToStructure(argptr, args);


            // Only Doc mode reads the result back here. In Preview mode the result reaches the
            // slider through KoWnd_OnCalcResult instead, and only while run is set.
            if (frame.AppMode == AppMode.Doc)
            {
                StringBuilder builder = new StringBuilder();

                builder.AppendFormat("{0}", args.nCalcValue);

                int temp;
                string s = builder.ToString();
                temp = int.Parse(s);


                // Turns a 0 to 255 result into a 0 to 100 slider percentage by computing 100 -
                // value / 2.55, truncated toward zero. For example, a result of 0 gives 100. This
                // is the reverse of the mapping in TzColorCurves_ValueChaned. In this branch the
                // slider handler is not detached.
                temp = (int)(100 - temp / 2.55);
                videoAdj.TzColorCurves.Value = temp;
                builder.Remove(0, builder.Length);
            }


            Marshal.FreeHGlobal(argptr);
            //11-13-14: 增加游標顯示
            this.Cursor = tempcursor;

        }

        /// <summary>
        /// Shows a color-curves result on the slider, but only while run is set and only for events
        /// of the color-curves type. It uses the same 100 - result / 2.55 conversion as
        /// ColorCurves. The slider handler is detached so that showing the value does not apply the
        /// effect again.
        /// </summary>
        private void KoWnd_OnCalcResult(object sender, _DKoDrawEvents_OnCalcResultEvent e)
        {
            if (!run) return;
            if (e.type == (int)EMEffect.EM_COLOR_CURVES_VALUE)
            {
                int temp = 0;
                temp = (int)(100 - e.result / 2.55);
                videoAdj.TzColorCurves.TrackValueChaned -= TzColorCurves_ValueChaned;
                videoAdj.TzColorCurves.Value = temp;
                videoAdj.TzColorCurves.TrackValueChaned += TzColorCurves_ValueChaned;
            }
        }

        /// <summary>
        /// Toggles the resolution lock flag and swaps the lock button's images. Locking copies the
        /// snapshot resolution choice into the preview resolution box. Unlocking uses a different
        /// image set for three listed product names, then shows ini message 64 through MsgFromIni2.
        /// </summary>
        private void btRsLock_Click(object sender, System.EventArgs e)
        {
            frame.IsResLock = !frame.IsResLock;

            //01-15-15: 切換影像方向
            if (frame.IsResLock)
            {
                btResLock.ImageDefault = global::Veltetec.Properties.Resources.NewLock1A;
                btResLock.ImageOver = global::Veltetec.Properties.Resources.NewLock1A;

                videoAdj.CbPreviewRes.SelectedItem = videoAdj.CbSnapRes.SelectedItem;
            }
            else
            {
                btResLock.ImageDefault = global::Veltetec.Properties.Resources.NewLock1B;
                btResLock.ImageOver = global::Veltetec.Properties.Resources.NewLock1B;

                if (Application.ProductName == "3R Anyty  Microscope 03U" || Application.ProductName == "3R Anyty  Microscope 03W" || Application.ProductName == "3R Anyty SSDT Microscope")
                {
                    btResLock.ImageDefault = global::Veltetec.Properties.Resources.NewLock_RRR;
                    btResLock.ImageOver = global::Veltetec.Properties.Resources.NewLock_RRR;
                }

                this.MsgFromIni2(64);
            }
        }

        /// <summary>
        /// The three CkPic click handlers each wrap the selected camera's DevPtr in a new CamUi.
        /// Through that wrapper they set the snapshot region: Full, left/right, or top/bottom
        /// respectively.
        /// </summary>
        private void CkPic0_Click(object sender, System.EventArgs e)
        {
            if (frame.SelectedCam == null) return;
            CamUi camTemp = new CamUi(frame.SelectedCam.DevPtr);
            camTemp.SnapShotRegion = SnapShotRegion.Full;
        }
        private void CkPic1_Click(object sender, System.EventArgs e)
        {
            if (frame.SelectedCam == null) return;
            CamUi camTemp = new CamUi(frame.SelectedCam.DevPtr);
            camTemp.SnapShotRegion = SnapShotRegion.DCamFull_LeftRight;
        }
        private void CkPic2_Click(object sender, System.EventArgs e)
        {
            if (frame.SelectedCam == null) return;
            CamUi camTemp = new CamUi(frame.SelectedCam.DevPtr);
            camTemp.SnapShotRegion = SnapShotRegion.DCamFull_TopBottom;
        }
        /// <summary>
        /// Checking this box selects the left/right region and clears CkPic2. CkPic2's handler is
        /// detached during that, so it does not switch the region to Full in between. Unchecking
        /// this box returns the region to Full. With no camera selected, the box is simply cleared.
        /// </summary>
        private void ckPic1_CheckedChanged(object sender, System.EventArgs e)
        {
            if (frame.SelectedCam == null)
            {
                videoAdj.CkPic1.Checked = false;
                return;
            }
            CamUi camTemp = new CamUi(frame.SelectedCam.DevPtr);

            CheckBox sender_ck = sender as CheckBox;
            if (sender_ck.Checked)
            {
                videoAdj.CkPic2.CheckedChanged -= ckPic2_CheckedChanged;
                videoAdj.CkPic2.Checked = false;
                videoAdj.CkPic2.CheckedChanged += ckPic2_CheckedChanged;

                camTemp.SnapShotRegion = SnapShotRegion.DCamFull_LeftRight;
            }
            else
            {
                camTemp.SnapShotRegion = SnapShotRegion.Full;
            }
        }
        /// <summary>
        /// The mirror of ckPic1_CheckedChanged: checking selects the top/bottom region and clears
        /// CkPic1 with its handler detached, and unchecking returns the region to Full.
        /// </summary>
        private void ckPic2_CheckedChanged(object sender, System.EventArgs e)
        {
            if (frame.SelectedCam == null)
            {
                videoAdj.CkPic2.Checked = false;
                return;
            }
            CamUi camTemp = new CamUi(frame.SelectedCam.DevPtr);

            CheckBox sender_ck = sender as CheckBox;
            if (sender_ck.Checked)
            {
                videoAdj.CkPic1.CheckedChanged -= ckPic1_CheckedChanged;
                videoAdj.CkPic1.Checked = false;
                videoAdj.CkPic1.CheckedChanged += ckPic1_CheckedChanged;

                camTemp.SnapShotRegion = SnapShotRegion.DCamFull_TopBottom;
            }
            else
            {
                camTemp.SnapShotRegion = SnapShotRegion.Full;
            }
        }

        /// <summary>
        /// Switches wireless camera support on or off by registering or unregistering
        /// WirelessCam.dll from the startup folder with regsvr32. It then enumerates the video
        /// devices again and saves the choice as IsWiFi in the product ini. On enabling, the major
        /// browser version in the registry must be at least 7; otherwise message 52 is shown and
        /// the box is cleared.
        /// </summary>
        private void ckWireless_CheckedChanged(object sender, EventArgs e)
        {
            if (videoAdj.CkWireless.Checked)
            {

                using (RegistryKey IERegistry = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Internet Explorer"))
                {
                    string strVersion = IERegistry.GetValue("Version").ToString();

                    // The text before the first dot is parsed as the major version number. IndexOf
                    // returns -1 when there is no dot, and Substring then throws.
                    int iFirstDot = strVersion.IndexOf(".", 0);
                    strVersion = strVersion.Substring(0, iFirstDot);

                    if (Int16.Parse(strVersion) < 7)
                    {
                        MsgFromIni2(52);
                        // Clearing the box here raises this handler again with the box unchecked,
                        // so the unregister branch below also runs.
                        videoAdj.CkWireless.Checked = false;
                        return;
                    }
                }

                RegistryKey registryKey = null;
                Process regsvr32 = null;
                // regsvr32 is run, and waited for, again on each pass until the CLSID key of the
                // wireless driver exists or regsvr32 reports that it could not register it.
                do //檢查登錄機碼是否存在
                {
                    registryKey = Registry.ClassesRoot.OpenSubKey(@"CLSID\{C88BC18a-0C98-469A-ABC7-E0A8D2B5C308}\");
                    if (registryKey != null) registryKey.Close();
                    // Run regsvr32 the registering process 
                    regsvr32 = Process.Start("regsvr32.exe", "/s \"" + System.Windows.Forms.Application.StartupPath + "\\WirelessCam.dll\"");
                    regsvr32.WaitForExit();
                } while (registryKey == null && regsvr32.ExitCode == 0);
                // The pause comes after registration and before the device list is rebuilt by
                // EnumVideoDevice. If no camera is selected afterward, OnRunPreviewPage is called
                // before the setting is saved.
                System.Threading.Thread.Sleep(1000);


                EnumVideoDevice(frame);
                if (frame.SelectedCam == null)
                {
                    OnRunPreviewPage(frame);//防止switch index 
                }



                // Preview starts only if enumeration left a camera selected.
                Util.WriteIniString(AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini", sectionName, "IsWiFi", "true");
                frame.IsWiFi = true;
                if (frame.SelectedCam != null) StartPreview(frame.SelectedCam);
            }
            else
            {
                // A selected wireless camera is marked as stopping and closed before its driver is
                // unregistered below.
                if (frame.SelectedCam != null)
                {
                    if (frame.SelectedCam.IsDevice("wireless", "cam"))
                    {
                        frame.SelectedCam.VideoStatus = VideoStatus.Stoping;
                        frame.SelectedCam.OpenStatus = OpenStatus.Close;
                    }
                }


                // Unregistering, waited for, repeats until the CLSID key is gone or regsvr32
                // reports that it could not unregister it.
                RegistryKey registryKey = null;
                Process regsvr32 = null;
                do //檢查登錄機碼是否存在
                {
                    registryKey = Registry.ClassesRoot.OpenSubKey(@"CLSID\{C88BC18a-0C98-469A-ABC7-E0A8D2B5C308}\");
                    if (registryKey != null) registryKey.Close();
                    regsvr32 = Process.Start("regsvr32.exe", "/u /s \"" + System.Windows.Forms.Application.StartupPath + "\\WirelessCam.dll\"");
                    regsvr32.WaitForExit();
                } while (registryKey != null && regsvr32.ExitCode == 0);
                // The pause lasts 1.5 s, after which the device list is enumerated again without
                // the wireless camera, and IsWiFi is saved as false.
                System.Threading.Thread.Sleep(1500);

                EnumVideoDevice(frame);

                Util.WriteIniString(AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini", sectionName, "IsWiFi", "false");
                frame.IsWiFi = false;
            }

        }


        #region   -------- 裁切 --------
        //裁切相關:2013.06.30 修改為按鈕不變成按住狀態
        private void CkManualSingleClip_Click(object sender, System.EventArgs e)
        {
            // Manual single clip makes two passes. First the camera's system messages are routed
            // to its video window, the hand cursor is set, edge checking is set to Auto and the
            // single-clip region is chosen. Then edge checking is switched to Manual and the
            // region is set again. Each property is written only if it differs. The sleeps block
            // the UI thread for 1.7 s in total (500 + 200 + 1000 ms), and afterward CkPic0 is
            // checked.
            CamUi pDevCamera = frame.SelectedCam;
            if (pDevCamera == null) return;

            pDevCamera.HwndSystemMsg = pDevCamera.HwndVideo;
            pDevCamera.CursorFunction = CursorFunction.Hand;
            if (pDevCamera.EdgeCheckStatus != EdgeCheckStatus.Auto)
                pDevCamera.EdgeCheckStatus = EdgeCheckStatus.Auto;
            Thread.Sleep(500);
            if (pDevCamera.SnapShotRegion != SnapShotRegion.SingleClip)
                pDevCamera.SnapShotRegion = SnapShotRegion.SingleClip;
            Thread.Sleep(1000);
            if (pDevCamera.EdgeCheckStatus != EdgeCheckStatus.Manual)
                pDevCamera.EdgeCheckStatus = EdgeCheckStatus.Manual;
            Thread.Sleep(200);
            if (pDevCamera.SnapShotRegion != SnapShotRegion.SingleClip)
                pDevCamera.SnapShotRegion = SnapShotRegion.SingleClip;
            videoAdj.CkPic0.Checked = true;
        }
        /// <summary>
        /// Automatic single clip: edge checking is set to Auto and the region to SingleClip, with
        /// 1.4 s of blocking sleeps (200 + 200 + 1000 ms), and then CkPic0 is checked.
        /// </summary>
        private void CkSingleClip_Click(object sender, System.EventArgs e)
        {
            CamUi pDevCamera = frame.SelectedCam;
            if (pDevCamera == null) return;

            Thread.Sleep(200);
            if (pDevCamera.EdgeCheckStatus != EdgeCheckStatus.Auto)
                pDevCamera.EdgeCheckStatus = EdgeCheckStatus.Auto;
            Thread.Sleep(200);
            if (pDevCamera.SnapShotRegion != SnapShotRegion.SingleClip)
                pDevCamera.SnapShotRegion = SnapShotRegion.SingleClip;
            Thread.Sleep(1000);
            videoAdj.CkPic0.Checked = true;
        }
        /// <summary>
        /// Same sequence as CkSingleClip_Click, but with the multi-clip region.
        /// </summary>
        private void CkMutilClip_Click(object sender, System.EventArgs e)
        {
            CamUi pDevCamera = frame.SelectedCam;

            if (pDevCamera == null) return;
            Thread.Sleep(200);
            if (pDevCamera.EdgeCheckStatus != EdgeCheckStatus.Auto)
                pDevCamera.EdgeCheckStatus = EdgeCheckStatus.Auto;
            Thread.Sleep(200);
            if (pDevCamera.SnapShotRegion != SnapShotRegion.MutilClip)
                pDevCamera.SnapShotRegion = SnapShotRegion.MutilClip;
            Thread.Sleep(1000);
            videoAdj.CkPic0.Checked = true;
        }
        /// <summary>
        /// Turns clipping off: edge checking is set to None and the region to Full, with the same
        /// 1.4 s of sleeps, and then CkPic0 is checked.
        /// </summary>
        private void CkNoClip_Click(object sender, System.EventArgs e)
        {
            CamUi pDevCamera = frame.SelectedCam;
            if (pDevCamera == null) return;

            Thread.Sleep(200);
            if (pDevCamera.EdgeCheckStatus != EdgeCheckStatus.None)
                pDevCamera.EdgeCheckStatus = EdgeCheckStatus.None;
            Thread.Sleep(200);
            if (pDevCamera.SnapShotRegion != SnapShotRegion.Full)
                pDevCamera.SnapShotRegion = SnapShotRegion.Full;
            Thread.Sleep(1000);
            videoAdj.CkPic0.Checked = true;
        }


        #endregion


        /// <summary>
        /// One-press exposure. It clears the edge, white-balance and exposure user modes and
        /// deselects their buttons. It then forces manual exposure, zeroes backlight compensation
        /// and sets aperture 50. After a 200 ms delay it sets aperture 327760 and syncs the slider
        /// from Pan. btOneExp stays selected during a 3 s DelaySeconds and is then deselected.
        /// </summary>
        private void btOneExp_Click(object sender, System.EventArgs e)
        {
            CamUi pDevCamera = frame.SelectedCam;
            if (pDevCamera == null) return;

            //09-24-14: 一鍵免調的時候要清除相關狀態
            frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.None;
            frame.SelectedCam.UserWB_Mode = UserWB_Mode.E_None_WB;
            frame.SelectedCam.UserExp_Mode = UserExp_Mode.E_None_Exp;
            frame.SelectedCam.UserExp_WB_Draw_Refish_Mode = UserExp_WB_Draw_Refish_Mode.E_None_NoRefish;
            this.videoParam.btUserExp.Selected = false; // 一鍵免調和自訂曝光白平衡改為調整影像參數
            this.videoParam.btUserWB.Selected = false; // 一鍵免調和自訂曝光白平衡改為調整影像參數
            //09-24-14::end

            if (pDevCamera.Exposure.Flag != 2) pDevCamera.Exposure.Flag = 2;
            //09-24-14: 一鍵免調的時候要清除相關狀態
            frame.SelectedCam.BacklightCompensation.Val = 0;//HD New camera image
            pDevCamera.Aperture.Val = 50;
            videoParam.GbExp.Enabled = false;
            // The handler is detached so that unchecking the box does not run
            // CkExposure_CheckedChanged. Running it would rewrite the exposure flag, re-enable or
            // disable controls and write the G3 ini keys.
            videoParam.CkExposure.CheckedChanged -= CkExposure_CheckedChanged;
            videoParam.CkExposure.Checked = false;
            videoParam.CkExposure.CheckedChanged += CkExposure_CheckedChanged;
            //09-24-14::End
            videoParam.btOneExp.Selected = true;

            {
                Delay(200);//edit 2012.0619:	修改了暗光,GK-612   
                videoParam.TeExposure.Enabled = true;

                frame.SelectedCam.Aperture.Val = 327760;//F8

                videoParam.TeExposure.TrackValueChaned -= TeExposure_ValueChaned;
                // The slider shows the camera's Pan value, as the G3 path of
                // CkExposure_CheckedChanged does. Its handler is detached so this does not write
                // back to the camera.
                videoParam.TeExposure.Value = (int)pDevCamera.Pan.Val;
                videoParam.TeExposure.TrackValueChaned += TeExposure_ValueChaned;

                DelaySeconds(3);

                videoParam.btOneExp.Selected = false;
            }

        }
    }

}
