using System;
using System.Drawing;
using System.Windows.Forms;


using Veltetec.oComponent;
using Veltetec.oComponent.Utility.Enum;
using SplitMode = Veltetec.oComponent.SplitMode;
using WindowStage = Veltetec.oComponent.WindowStage;

using Veltetec.oTool;

namespace Veltetec
{
    partial class MainForm
    {
        /// <summary>
        /// Runs each time a camera is selected. It resets every camera-specific control to hidden,
        /// checks the serial number, reads or applies the per-work-mode imaging defaults, then
        /// shows only the controls the camera reports as supported and re-attaches the UI handlers.
        /// A null camera leaves the UI untouched.
        /// </summary>
        void RefreshPropSetting(CamUi cam)
        {
            if (cam == null)
                return;

            IsWiFiCam = false;
            if (cam.IsDevice("wireless", "cam"))
            {
                lbWiFiConond.Font = new Font(frame.CurFont.Name, 30);
                lbWiFiConond.Location = new Point((spEx3.Panel1.Width / 2) - (lbWiFiConond.Width / 2),
                                                    (spEx3.Panel1.Height / 2) - (lbWiFiConond.Height / 2));

                lbWiFiConond.Visible = true;
                this.lbWiFiConond.BringToFront();

                IsWiFiCam = true;
            }
         
             oDshowEx.SetbNoShowZoomRate(cam.DevPtr, true);
            G3_fw_mode_GBox.Visible = false;
            G3_Hdr_sanpshot_Msg.Visible = false;

            G3_WBfanWeiBox.Visible = false;
            videoParam.TeR.Visible = false;
            videoParam.TeB.Visible = false;
            ck_hdr.Visible = false;

            videoParam.ck_UserWB.Visible = false;
            videoParam.Ck_UserExp.Visible = false;
            videoParam.lbbtOneExp.Visible = false;
            videoParam.btOneExp.Visible = false;
            videoParam.lbbtOneWB.Visible = false;
            videoParam.btOneWB.Visible = false;
            videoParam.lbbtUserExp.Visible = false;
            videoParam.btUserExp.Visible = false;
            videoParam.lbbtUserWB.Visible = false;
            videoParam.btUserWB.Visible = false;
            IsG3_FW = false;
            btWorkingMode.Selected = true;

            IsIPCAM_mode = 2;
            if (t_StopPreview.Checked && (tabBar.SelectedIndex == 0))
            {
                RePreview_Enabled_true();
            }

            //G3工业

            G3_GongYe_Brightness_DefalutVal = 0;
            G3_GongYe_Contrast_DefalutVal = 40;

            G3_GongYe_Saturation_DefalutVal = 64;
            G3_GongYe_Sharpness_DefalutVal = 80;
            G3_GongYe_Gamma_DefalutVal = 100;

            G3_GongYe_Gain_DefalutVal = 32;
            G3_GongYe_autoWhiteBalance_DefalutVal = true;
            G3_GongYe_B_DefalutVal = 0;

            G3_GongYe_R_DefalutVal = 0;
            G3_GongYe_autoExposure_DefalutVal = true;
            G3_GongYe_Exposure_DefalutVal = 0;

            //深物1
            G3_ShenWu_Brightness_DefalutVal = 5;
            G3_ShenWu_Contrast_DefalutVal = 40;

            G3_ShenWu_Saturation_DefalutVal = 60;
            G3_ShenWu_Sharpness_DefalutVal = 50;
            G3_ShenWu_Gamma_DefalutVal = 110;

            G3_ShenWu_Gain_DefalutVal = 112;
            G3_ShenWu_autoWhiteBalance_DefalutVal = true;
            G3_ShenWu_B_DefalutVal = 0;

            G3_ShenWu_R_DefalutVal = 0;
            G3_ShenWu_autoExposure_DefalutVal = true;
            G3_ShenWu_Exposure_DefalutVal = 0;



            //深物2
            G3_ShenWu_2_Brightness_DefalutVal = 22;
            G3_ShenWu_2_Contrast_DefalutVal = 30;

            G3_ShenWu_2_Saturation_DefalutVal = 64;
            G3_ShenWu_2_Sharpness_DefalutVal = 0;
            G3_ShenWu_2_Gamma_DefalutVal = 78;

            G3_ShenWu_2_Gain_DefalutVal = 76;
            G3_ShenWu_2_autoWhiteBalance_DefalutVal = true;
            G3_ShenWu_2_B_DefalutVal = 0;

            G3_ShenWu_2_R_DefalutVal = 0;
            G3_ShenWu_2_autoExposure_DefalutVal = true;
            G3_ShenWu_2_Exposure_DefalutVal = 0;

            videoAdj.lbcbPreviewRes.Margin = new Padding(3, 6, 3, 3);

            IsfirstStartPreview = true;
            this.G3_fw_mode_GBox.Text = oLang.oReadLangFromIni("MainForm", "Text_G3_fw_mode_GBox");
            this.RdShenWu.Text = oLang.oReadLangFromIni("MainForm", "Text_RdShenWu");
            this.RdGongYe.Text = oLang.oReadLangFromIni("MainForm", "Text_RdGongYe");
            this.ck_hdr.Text = oLang.oReadLangFromIni("MainForm", "Text_ck_hdr");
            this.G3_WBfanWeiBox.Text = oLang.oReadLangFromIni("MainForm", "Text_G3_WBfanWeiBox");
            this.rd7500.Text = oLang.oReadLangFromIni("MainForm", "Text_rd7500");
            this.rd4000.Text = oLang.oReadLangFromIni("MainForm", "Text_rd4000");
            this.rdlowlight.Text = oLang.oReadLangFromIni("MainForm", "Text_rdlowlight");

            this.lbrd4000.Text = oLang.oReadLangFromIni("MainForm", "Text_rd4000");
            this.lbrdlowlight.Text = oLang.oReadLangFromIni("MainForm", "Text_rdlowlight");

            this.TopMsgText.Text = oLang.oReadLangFromIni("MainForm", "Text_TopMsgText");

            this.G3_Hdr_sanpshot_Msg.Text = oLang.oReadLangFromIni("MainForm", "Text_G3_Hdr_sanpshot_Msg");
            videoAdj.Ck_ImageAdd_4K_3840.Text = oLang.oReadLangFromIni("MainForm", "Text_Ck_ImageAdd_4K_3840");

            videoParam.lbteBrightness.Font = videoParam.lbteContrast.Font =
                videoParam.lbteSaturation.Font = videoParam.lbteSharpeness.Font =
                videoParam.lbcbPowerline.Font = videoParam.lbGamma.Font =
                new Font(frame.CurFont, FontStyle.Underline);
            // When brightness sits at index 0 (as the full-size branch leaves it), it is moved
            // back to 22 and 23 for non-full-size cameras. The full-size branch later moves it to
            // 0 again.
            int brightness_index = videoParam.fpnVideoParam.Controls.GetChildIndex(videoParam.plBrightness);
            if (brightness_index == 0)
                videoParam.fpnVideoParam.Controls.SetChildIndex(videoParam.plBrightness, 22);

            int brightness1_index = videoParam.fpnVideoParam.Controls.GetChildIndex(videoParam.TeBrightness);
            if (brightness1_index == 0)
                videoParam.fpnVideoParam.Controls.SetChildIndex(videoParam.TeBrightness, 23);

            if (this.WindowStage == WindowStage.Default)
                videoParam.Location = new Point(6, -15);
            else
                videoParam.Location = new Point(16, -10);

            Is_FenGuangXi = false;
            if (cam.IsDevice("wireless", "cam"))
            {
                // A wireless device without Aperture support is closed here, before any serial
                // check. Only a wireless device that reports Aperture.Support of 1 can continue.
                if (cam.Aperture.Support != 1)
                {
                    lbWiFiConond.Visible = false;
                    frame.SelectedCam.OpenStatus = OpenStatus.Close;
                    return;
                }
            }
            else
            {
                // Wired devices that fail IsDevice_DM210 with "0603" must pass the serial checks
                // below. An empty or null serial, a serial without "XW", or a parse failure closes
                // the camera and shows message 79.
                if (!cam.IsDevice_DM210("0603"))
                {
                    try
                    {
                        // Test SN for null before Contains or Length. The null case is caught here
                        // and never reaches Contains, which would throw.
                        if ((cam.SN == "") || (cam.SN == null))
                        {
                            G3_4K_Sn = cam.SN;
                            MsgFromIni2(79);
                            frame.SelectedCam.OpenStatus = OpenStatus.Close;// 关闭
                            return;
                        }
                        else if (!cam.SN.Contains("XW"))
                        {
                            G3_4K_Sn = cam.SN;
                            MsgFromIni2(79);
                            frame.SelectedCam.OpenStatus = OpenStatus.Close;// 关闭
                            return;
                        }
                        else if (cam.SN.Length >= 6)
                        {
                            // For the two product names listed here, the sixth serial character
                            // (index 5) must be a digit below 5. For example, "XW12040" has '4' at
                            // index 5 and passes, while a serial with '5' or above is rejected. A
                            // non-digit makes int.Parse throw, which the catch below treats as a
                            // rejection.
                            if ((Application.ProductName == "KoPa Capture") || (Application.ProductName == "Micro Capture"))
                            {
                                string ccd = cam.SN.Substring(5, 1);
                                if (int.Parse(ccd) >= 5)
                                {
                                    G3_4K_Sn = cam.SN;
                                    MsgFromIni2(79);
                                    frame.SelectedCam.OpenStatus = OpenStatus.Close;// 关闭
                                    return;
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        G3_4K_Sn = cam.SN;
                        MsgFromIni2(79);
                        frame.SelectedCam.OpenStatus = OpenStatus.Close;// 关闭
                        return;
                    }
                }
            }

            // G3全尺寸
            if ((cam.SN == "XW10700") || (cam.SN == "XW10800") || (cam.SN == "XW12000") ||
                (cam.SN == "XW12040") || (cam.SN == "XW12070") || (cam.SN == "XW12071") ||
                (cam.SN == "XW13000") || (cam.SN == "XW13100") || (cam.SN == "XW32000") ||
                (cam.SN == "XW32040") || (cam.SN == "XW33000") ||
                (cam.IsDevice("wireless", "cam") && (cam.Aperture.Support == 1)) ||
                ((cam.SN == "XW41000") || (cam.SN == "XW59000") || (cam.SN == "XW42000") ||
                (cam.SN == "XW13040") || (cam.SN == "XW13140") ||
                (cam.SN == "XW33040") || (cam.SN == "XW41040") || (cam.SN == "XW59040") || (cam.SN == "XW42040") ||
                (cam.SN == "XW13101") || (cam.SN == "XW12100") ||
                (cam.SN == "XW41100") || (cam.SN == "XW41140") ||
                (cam.SN == "XW42100") || (cam.SN == "XW42140") ||
                (cam.SN == "XW26000") || (cam.SN == "XW36000") || (cam.SN == "XW36040") || (cam.SN == "XW26040")) || (cam.SN == "XW26041")
                )
            {
                //放大至全尺寸 
                IsG3_FW = true;
                ReSet_KOWndClipBox_Location();

                if (cam.IsDevice("wireless", "cam"))
                {
                    // Wireless devices have no usable cam.SN here, so the serial is fetched
                    // through G3_Get_SN and checked again against "XW".
                    G3_4K_Sn = G3_Get_SN();
                    if (!G3_4K_Sn.Contains("XW"))
                    {
                        MsgFromIni2(79);
                        frame.SelectedCam.OpenStatus = OpenStatus.Close;// 关闭
                        return;
                    }

                    is_wx32 = false;
                    if (cam.IsDevice("wireless", "cam"))
                    {
                        videoParam.TeExposure.Max = cam.Exposure.Max;
                        videoParam.TeExposure.Min = cam.Exposure.Min;
                    }

                    // Substring(0, 6) throws if the fetched serial is shorter than six characters.
                    // Nothing here catches that, so the length check further down comes too late
                    // to guard it.
                    string sensorModel = G3_4K_Sn.Substring(0, 6);
                    // The family is taken from the serial prefix. XW32, XW33, XW36, XW41, XW42 and
                    // XW59 use the xw32 value set. XW41, XW42 and XW59 also set Is_FenGuangXi,
                    // which later stops Roll from being written.
                    if (sensorModel.Contains("XW33")
                        || sensorModel.Contains("XW32")
                        || sensorModel.Contains("XW36")
                        || sensorModel.Contains("XW41")
                        || sensorModel.Contains("XW42")
                        || sensorModel.Contains("XW59"))
                        is_wx32 = true;
                    if (sensorModel.Contains("XW41") || sensorModel.Contains("XW59") || sensorModel.Contains("XW42"))
                        Is_FenGuangXi = true;

                    if (sensorModel.Length >= 6)
                    {
                        if ((Application.ProductName == "KoPa Capture") || (Application.ProductName == "Micro Capture"))
                        {
                            string ccd = G3_4K_Sn.Substring(5, 1);
                            if (int.Parse(ccd) >= 5)
                            {
                                MsgFromIni2(79);
                                frame.SelectedCam.OpenStatus = OpenStatus.Close;// 关闭
                                return;
                            }
                        }
                    }

                    ApplyWifiCameraModesAndSaveDefaults();


                }
                else
                {
                    G3_4K_Sn = G3_Get_SN();

                    is_wx32 = false;
                    // Wired path. Family membership comes from exact serial strings, not prefixes
                    // as in the wireless path. A new model in the family must be added to this
                    // list as well.
                    if ((cam.SN == "XW32000") || (cam.SN == "XW32040") || (cam.SN == "XW33000") ||
                        (cam.SN == "XW41000") || (cam.SN == "XW59000") || (cam.SN == "XW42000") ||
                        (cam.SN == "XW33040") || (cam.SN == "XW41040") || (cam.SN == "XW59040") || (cam.SN == "XW42040") ||
                        (cam.SN == "XW41100") || (cam.SN == "XW41140") || (cam.SN == "XW42100") || (cam.SN == "XW42140") ||
                        (cam.SN == "XW36000") || (cam.SN == "XW36040"))
                        is_wx32 = true;

                    if (cam.SN.Contains("XW41") || cam.SN.Contains("XW59") || cam.SN.Contains("XW42"))
                    {
                        Is_FenGuangXi = true;
                    }

                    if (cam.IsDevice("wireless", "cam"))
                    {
                        videoParam.TeExposure.Max = cam.Exposure.Max;
                        videoParam.TeExposure.Min = cam.Exposure.Min;
                    }

                    // Every Pan write in this method is preceded by an Aperture write. Aperture
                    // appears to pick which setting the following Pan value targets: 90 is written
                    // before work-mode changes and 100 before white-balance-mode changes. Keep
                    // each pair together and in this order.
                    frame.SelectedCam.Aperture.Val = 327770;
                    // Saves the current work mode so it can be put back once all three modes have
                    // been sampled. Without this the camera would be left in mode 2 after the
                    // sampling pass.
                    workmod_Val = frame.SelectedCam.Pan.Val;
                    // When the mode is already 0, the camera is switched to mode 1 for 100 ms and
                    // then back to 0. This forces a real mode change, so the values read next
                    // reflect mode 0. Writing 0 alone could be a no-op on the device.
                    if (workmod_Val == 0)
                    {
                        frame.SelectedCam.Aperture.Val = 90;
                        frame.SelectedCam.Pan.Val = 1;
                        Delay(100);

                        frame.SelectedCam.Aperture.Val = 90;
                        frame.SelectedCam.Pan.Val = 0;
                    }
                    else
                    {
                        frame.SelectedCam.Aperture.Val = 90;
                        frame.SelectedCam.Pan.Val = 0;
                    }

                    // A short wait so the device applies the mode before its Brightness, Contrast
                    // and other values are read back as this mode's defaults.
                    Delay(1);

                    // Sampling pass. Each mode is selected in turn (0, then 1, then 2) and the
                    // camera's live values are read as that mode's factory defaults. The GongYe
                    // group holds mode 0, ShenWu holds mode 1 and ShenWu_2 holds mode 2.
                    // Reordering the Pan writes would store one mode's values under another mode's
                    // name.
                    if (IsG3_FW && !is_wx32)
                    {

                        //工业默认参数
                        G3_GongYe_Brightness_DefalutVal = frame.SelectedCam.Brightness.Val;
                        G3_GongYe_Contrast_DefalutVal = frame.SelectedCam.Contrast.Val;

                        G3_GongYe_Saturation_DefalutVal = frame.SelectedCam.Saturation.Val;

                        G3_GongYe_Sharpness_DefalutVal = frame.SelectedCam.Sharpness.Val;
                        G3_GongYe_Gamma_DefalutVal = frame.SelectedCam.Gamma.Val;

                        G3_GongYe_Gain_DefalutVal = frame.SelectedCam.Gain.Val;
                        G3_GongYe_autoWhiteBalance_DefalutVal = true;
                        G3_GongYe_B_DefalutVal = 0;

                        G3_GongYe_R_DefalutVal = 0;
                        G3_GongYe_autoExposure_DefalutVal = true;
                        G3_GongYe_Exposure_DefalutVal = 0;
                    }
                    else if (IsG3_FW && is_wx32)
                    {
                        G3_GongYe_Brightness_DefalutVal = xw32_GongYe_Brightness_DefalutVal = frame.SelectedCam.Brightness.Val;
                        G3_GongYe_Contrast_DefalutVal = xw32_GongYe_Contrast_DefalutVal = frame.SelectedCam.Contrast.Val;

                        G3_GongYe_Saturation_DefalutVal = xw32_GongYe_Saturation_DefalutVal = frame.SelectedCam.Saturation.Val;

                        G3_GongYe_Sharpness_DefalutVal = xw32_GongYe_Sharpness_DefalutVal = frame.SelectedCam.Sharpness.Val;
                        G3_GongYe_Gamma_DefalutVal = xw32_GongYe_Gamma_DefalutVal = frame.SelectedCam.Gamma.Val;

                        G3_GongYe_Gain_DefalutVal = xw32_GongYe_Gain_DefalutVal = frame.SelectedCam.Gain.Val;
                        G3_GongYe_autoWhiteBalance_DefalutVal = xw32_GongYe_autoWhiteBalance_DefalutVal = true;
                        G3_GongYe_B_DefalutVal = xw32_GongYe_B_DefalutVal = 0;

                        G3_GongYe_R_DefalutVal = xw32_GongYe_R_DefalutVal = 0;
                        // This line assigns to xw32_GongYe_autoWhiteBalance_DefalutVal, not to the
                        // exposure field named on the left. Keep that in mind before relying on
                        // xw32_GongYe_autoExposure_DefalutVal.
                        G3_GongYe_autoExposure_DefalutVal = xw32_GongYe_autoWhiteBalance_DefalutVal = true;
                        G3_GongYe_Exposure_DefalutVal = xw32_GongYe_Exposure_DefalutVal = 0;

                        /// 工业 默认参数为  自动白平衡打开， 曝光度 打开
                    }

                    Delay(100);
                    frame.SelectedCam.Aperture.Val = 90;
                    frame.SelectedCam.Pan.Val = 1;

                    Delay(1);
                    //深物1
                    if (IsG3_FW && !is_wx32)
                    {

                        G3_ShenWu_Brightness_DefalutVal = frame.SelectedCam.Brightness.Val;
                        G3_ShenWu_Contrast_DefalutVal = frame.SelectedCam.Contrast.Val;

                        G3_ShenWu_Saturation_DefalutVal = frame.SelectedCam.Saturation.Val;

                        G3_ShenWu_Sharpness_DefalutVal = frame.SelectedCam.Sharpness.Val;
                        G3_ShenWu_Gamma_DefalutVal = frame.SelectedCam.Gamma.Val;

                        G3_ShenWu_Gain_DefalutVal = frame.SelectedCam.Gain.Val;
                        G3_ShenWu_autoWhiteBalance_DefalutVal = true;

                        G3_ShenWu_B_DefalutVal = 0;

                        G3_ShenWu_R_DefalutVal = 0;
                        G3_ShenWu_autoExposure_DefalutVal = true;
                        G3_ShenWu_Exposure_DefalutVal = 0;
                    }
                    else if (IsG3_FW && is_wx32)
                    {
                        G3_ShenWu_Brightness_DefalutVal = xw32_ShenWu_Brightness_DefalutVal = frame.SelectedCam.Brightness.Val;
                        G3_ShenWu_Contrast_DefalutVal = xw32_ShenWu_Contrast_DefalutVal = frame.SelectedCam.Contrast.Val;

                        G3_ShenWu_Saturation_DefalutVal = xw32_ShenWu_Saturation_DefalutVal = frame.SelectedCam.Saturation.Val;

                        G3_ShenWu_Sharpness_DefalutVal = xw32_ShenWu_Sharpness_DefalutVal = frame.SelectedCam.Sharpness.Val;
                        G3_ShenWu_Gamma_DefalutVal = xw32_ShenWu_Gamma_DefalutVal = frame.SelectedCam.Gamma.Val;

                        G3_ShenWu_Gain_DefalutVal = xw32_ShenWu_Gain_DefalutVal = frame.SelectedCam.Gain.Val;
                        G3_ShenWu_autoWhiteBalance_DefalutVal = xw32_ShenWu_autoWhiteBalance_DefalutVal = true;

                        G3_ShenWu_B_DefalutVal = xw32_ShenWu_B_DefalutVal = 0;

                        G3_ShenWu_R_DefalutVal = xw32_ShenWu_R_DefalutVal = 0;
                        G3_ShenWu_autoExposure_DefalutVal = xw32_ShenWu_autoExposure_DefalutVal = true;
                        G3_ShenWu_Exposure_DefalutVal = xw32_ShenWu_Exposure_DefalutVal = 0;
                    }
                    Delay(100);
                    frame.SelectedCam.Aperture.Val = 90;
                    frame.SelectedCam.Pan.Val = 2;
                    Delay(1);

                    //深物2
                    if (IsG3_FW && !is_wx32)
                    {
                        G3_ShenWu_2_Brightness_DefalutVal = frame.SelectedCam.Brightness.Val;
                        G3_ShenWu_2_Contrast_DefalutVal = frame.SelectedCam.Contrast.Val;

                        G3_ShenWu_2_Saturation_DefalutVal = frame.SelectedCam.Saturation.Val;

                        G3_ShenWu_2_Sharpness_DefalutVal = frame.SelectedCam.Sharpness.Val;
                        G3_ShenWu_2_Gamma_DefalutVal = frame.SelectedCam.Gamma.Val;

                        G3_ShenWu_2_Gain_DefalutVal = frame.SelectedCam.Gain.Val;
                        G3_ShenWu_2_autoWhiteBalance_DefalutVal = true;

                        G3_ShenWu_2_B_DefalutVal = 0;

                        G3_ShenWu_2_R_DefalutVal = 0;
                        G3_ShenWu_2_autoExposure_DefalutVal = true;
                        G3_ShenWu_2_Exposure_DefalutVal = 0;
                    }
                    else if (IsG3_FW && is_wx32)
                    {
                        G3_ShenWu_2_Brightness_DefalutVal = xw32_ShenWu_2_Brightness_DefalutVal = frame.SelectedCam.Brightness.Val;
                        G3_ShenWu_2_Contrast_DefalutVal = xw32_ShenWu_2_Contrast_DefalutVal = frame.SelectedCam.Contrast.Val;

                        G3_ShenWu_2_Saturation_DefalutVal = xw32_ShenWu_2_Saturation_DefalutVal = frame.SelectedCam.Saturation.Val;

                        G3_ShenWu_2_Sharpness_DefalutVal = xw32_ShenWu_2_Sharpness_DefalutVal = frame.SelectedCam.Sharpness.Val;
                        G3_ShenWu_2_Gamma_DefalutVal = xw32_ShenWu_2_Gamma_DefalutVal = frame.SelectedCam.Gamma.Val;

                        G3_ShenWu_2_Gain_DefalutVal = xw32_ShenWu_2_Gain_DefalutVal = frame.SelectedCam.Gain.Val;
                        G3_ShenWu_2_autoWhiteBalance_DefalutVal = xw32_ShenWu_2_autoWhiteBalance_DefalutVal = true;

                        // For mode 2 the B, R and exposure values are written only to the G3_*
                        // fields. The xw32_ShenWu_2 counterparts keep whatever they held before.
                        G3_ShenWu_2_B_DefalutVal = 0;

                        G3_ShenWu_2_R_DefalutVal = 0;
                        G3_ShenWu_2_autoExposure_DefalutVal = xw32_ShenWu_2_autoExposure_DefalutVal = true;
                        G3_ShenWu_2_Exposure_DefalutVal = 0;
                    }
                    Delay(100);
                    frame.SelectedCam.Aperture.Val = 90;
                    // Restores the work mode saved before sampling, so the user's mode survives
                    // the probe.
                    frame.SelectedCam.Pan.Val = workmod_Val;//恢复工作模式

                    #region 上次默认参数对比，如果不一样保存当前默认参数
                    // Set when any sampled default differs from the copy last stored under
                    // VideoParam. Only then is the file rewritten. The comparison is on strings,
                    // so a missing key (read back as empty) also counts as different, and the
                    // first run always writes.
                    bool b_setDefalutVal_flag = false;
                    if (IsG3_FW && !(is_wx32))
                    {
                        #region 所有的默认值与配置文件中的不相同，就重新保存新的配置文件中

                        //工业
                        string default_VideoParam_G3_GongYe_Brightness_DefalutVal = oLang.oReadStringFromIni("VideoParam", "G3_GongYe_Brightness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                        string default_VideoParam_G3_GongYe_Contrast_DefalutVal = oLang.oReadStringFromIni("VideoParam", "G3_GongYe_Contrast_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                        string default_VideoParam_G3_GongYe_Saturation_DefalutVal = oLang.oReadStringFromIni("VideoParam", "G3_GongYe_Saturation_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                        string default_VideoParam_G3_GongYe_Sharpness_DefalutVal = oLang.oReadStringFromIni("VideoParam", "G3_GongYe_Sharpness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                        string default_VideoParam_G3_GongYe_Gamma_DefalutVal = oLang.oReadStringFromIni("VideoParam", "G3_GongYe_Gamma_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                        string default_VideoParam_G3_GongYe_Gain_DefalutVal = oLang.oReadStringFromIni("VideoParam", "G3_GongYe_Gain_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");

                        //深物1
                        string default_VideoParam_G3_ShenWu_Brightness_DefalutVal = oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_Brightness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                        string default_VideoParam_G3_ShenWu_Contrast_DefalutVal = oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_Contrast_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                        string default_VideoParam_G3_ShenWu_Saturation_DefalutVal = oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_Saturation_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                        string default_VideoParam_G3_ShenWu_Sharpness_DefalutVal = oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_Sharpness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                        string default_VideoParam_G3_ShenWu_Gamma_DefalutVal = oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_Gamma_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                        string default_VideoParam_G3_ShenWu_Gain_DefalutVal = oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_Gain_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");

                        //深物2
                        string default_VideoParam_G3_ShenWu_2_Brightness_DefalutVal = oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_2_Brightness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                        string default_VideoParam_G3_ShenWu_2_Contrast_DefalutVal = oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_2_Contrast_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                        string default_VideoParam_G3_ShenWu_2_Saturation_DefalutVal = oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_2_Saturation_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                        string default_VideoParam_G3_ShenWu_2_Sharpness_DefalutVal = oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_2_Sharpness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                        string default_VideoParam_G3_ShenWu_2_Gamma_DefalutVal = oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_2_Gamma_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                        string default_VideoParam_G3_ShenWu_2_Gain_DefalutVal = oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_2_Gain_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");

                        // Only brightness, contrast, saturation, sharpness, gamma and gain take
                        // part in the comparison. The white-balance and exposure entries are
                        // always written as fixed values, so they cannot differ.
                        if ((default_VideoParam_G3_GongYe_Brightness_DefalutVal != G3_GongYe_Brightness_DefalutVal.ToString()) ||
                            (default_VideoParam_G3_GongYe_Contrast_DefalutVal != G3_GongYe_Contrast_DefalutVal.ToString()) ||
                            (default_VideoParam_G3_GongYe_Saturation_DefalutVal != G3_GongYe_Saturation_DefalutVal.ToString()) ||
                            (default_VideoParam_G3_GongYe_Sharpness_DefalutVal != G3_GongYe_Sharpness_DefalutVal.ToString()) ||
                            (default_VideoParam_G3_GongYe_Gamma_DefalutVal != G3_GongYe_Gamma_DefalutVal.ToString()) ||
                            (default_VideoParam_G3_GongYe_Gain_DefalutVal != G3_GongYe_Gain_DefalutVal.ToString()) ||

                            (default_VideoParam_G3_ShenWu_Brightness_DefalutVal != G3_ShenWu_Brightness_DefalutVal.ToString()) ||
                            (default_VideoParam_G3_ShenWu_Contrast_DefalutVal != G3_ShenWu_Contrast_DefalutVal.ToString()) ||
                            (default_VideoParam_G3_ShenWu_Saturation_DefalutVal != G3_ShenWu_Saturation_DefalutVal.ToString()) ||
                            (default_VideoParam_G3_ShenWu_Sharpness_DefalutVal != G3_ShenWu_Sharpness_DefalutVal.ToString()) ||
                            (default_VideoParam_G3_ShenWu_Gamma_DefalutVal != G3_ShenWu_Gamma_DefalutVal.ToString()) ||
                            (default_VideoParam_G3_ShenWu_Gain_DefalutVal != G3_ShenWu_Gain_DefalutVal.ToString()) ||

                            (default_VideoParam_G3_ShenWu_2_Brightness_DefalutVal != G3_ShenWu_2_Brightness_DefalutVal.ToString()) ||
                            (default_VideoParam_G3_ShenWu_2_Contrast_DefalutVal != G3_ShenWu_2_Contrast_DefalutVal.ToString()) ||
                            (default_VideoParam_G3_ShenWu_2_Saturation_DefalutVal != G3_ShenWu_2_Saturation_DefalutVal.ToString()) ||
                            (default_VideoParam_G3_ShenWu_2_Sharpness_DefalutVal != G3_ShenWu_2_Sharpness_DefalutVal.ToString()) ||
                            (default_VideoParam_G3_ShenWu_2_Gamma_DefalutVal != G3_ShenWu_2_Gamma_DefalutVal.ToString()) ||
                            (default_VideoParam_G3_ShenWu_2_Gain_DefalutVal != G3_ShenWu_2_Gain_DefalutVal.ToString()))
                        {
                            b_setDefalutVal_flag = true;
                        }


                        // Two sections are written. The "G3" section gets the per-mode working
                        // values, reset to the freshly sampled defaults. The "VideoParam" section
                        // gets the *_DefalutVal copies that the next start compares against. The
                        // working-value paths here begin with ".\" while the VideoParam paths do
                        // not. Both are built from SettingIniFilePath, so a change to one path
                        // form should be checked against the other.
                        if (b_setDefalutVal_flag)
                        {
                            //工业默认  亮度 对比度 饱和度
                            oLang.WritePrivateProfileString("G3", "G3_GongYe_Brightness_Val", G3_GongYe_Brightness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_GongYe_Contrast_Val", G3_GongYe_Contrast_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_GongYe_Saturation_Val", G3_GongYe_Saturation_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");

                            //工业 除锐、伽玛、增益 
                            oLang.WritePrivateProfileString("G3", "G3_GongYe_Sharpness_Val", G3_GongYe_Sharpness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_GongYe_Gamma_Val", G3_GongYe_Gamma_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_GongYe_Gain_Val", G3_GongYe_Gain_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_GongYe_autoWhiteBalance_Val", "true", AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_GongYe_B_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");

                            oLang.WritePrivateProfileString("G3", "G3_GongYe_R_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_GongYe_autoExposure_Val", "true", AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_GongYe_Exposure_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");

                            //深物1  亮对比   饱和度 除锐 伽玛 增益
                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_Brightness_Val", G3_ShenWu_Brightness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_Contrast_Val", G3_ShenWu_Contrast_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_Saturation_Val", G3_ShenWu_Saturation_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");

                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_Sharpness_Val", G3_ShenWu_Sharpness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_Gamma_Val", G3_ShenWu_Gamma_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_Gain_Val", G3_ShenWu_Gain_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_autoWhiteBalance_Val", "true", AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_B_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");

                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_R_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_autoExposure_Val", "true", AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_Exposure_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");

                            //深物2 亮对比   饱和度 除锐 伽玛 增益
                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_Brightness_Val", G3_ShenWu_2_Brightness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_Contrast_Val", G3_ShenWu_2_Contrast_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_Saturation_Val", G3_ShenWu_2_Saturation_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");

                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_Sharpness_Val", G3_ShenWu_2_Sharpness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_Gamma_Val", G3_ShenWu_2_Gamma_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_Gain_Val", G3_ShenWu_2_Gain_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_autoWhiteBalance_Val", "true", AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_B_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");

                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_R_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_autoExposure_Val", "true", AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_Exposure_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");

                            oLang.WritePrivateProfileString("VideoParam", "G3_GongYe_Brightness_DefalutVal", G3_GongYe_Brightness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "G3_GongYe_Contrast_DefalutVal", G3_GongYe_Contrast_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "G3_GongYe_Saturation_DefalutVal", G3_GongYe_Saturation_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "G3_GongYe_Sharpness_DefalutVal", G3_GongYe_Sharpness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "G3_GongYe_Gamma_DefalutVal", G3_GongYe_Gamma_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "G3_GongYe_Gain_DefalutVal", G3_GongYe_Gain_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_Brightness_DefalutVal", G3_ShenWu_Brightness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_Contrast_DefalutVal", G3_ShenWu_Contrast_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_Saturation_DefalutVal", G3_ShenWu_Saturation_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_Sharpness_DefalutVal", G3_ShenWu_Sharpness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_Gamma_DefalutVal", G3_ShenWu_Gamma_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_Gain_DefalutVal", G3_ShenWu_Gain_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_2_Brightness_DefalutVal", G3_ShenWu_2_Brightness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_2_Contrast_DefalutVal", G3_ShenWu_2_Contrast_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_2_Saturation_DefalutVal", G3_ShenWu_2_Saturation_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_2_Sharpness_DefalutVal", G3_ShenWu_2_Sharpness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_2_Gamma_DefalutVal", G3_ShenWu_2_Gamma_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_2_Gain_DefalutVal", G3_ShenWu_2_Gain_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                        }
                        #endregion
                    }
                    else if (IsG3_FW && is_wx32)
                    {
                        #region 所有的默认值与配置文件中的不相同，就重新保存新的配置文件中

                        //工业
                        string xw32_default_VideoParam_xw32_GongYe_Brightness_DefalutVal = oLang.oReadStringFromIni("VideoParam", "xw32_GongYe_Brightness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                        string xw32_default_VideoParam_xw32_GongYe_Contrast_DefalutVal = oLang.oReadStringFromIni("VideoParam", "xw32_GongYe_Contrast_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                        string xw32_default_VideoParam_xw32_GongYe_Saturation_DefalutVal = oLang.oReadStringFromIni("VideoParam", "xw32_GongYe_Saturation_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                        string xw32_default_VideoParam_xw32_GongYe_Sharpness_DefalutVal = oLang.oReadStringFromIni("VideoParam", "xw32_GongYe_Sharpness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                        string xw32_default_VideoParam_xw32_GongYe_Gamma_DefalutVal = oLang.oReadStringFromIni("VideoParam", "xw32_GongYe_Gamma_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                        string xw32_default_VideoParam_xw32_GongYe_Gain_DefalutVal = oLang.oReadStringFromIni("VideoParam", "xw32_GongYe_Gain_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");

                        //深物1
                        string xw32_default_VideoParam_xw32_ShenWu_Brightness_DefalutVal = oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_Brightness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                        string xw32_default_VideoParam_xw32_ShenWu_Contrast_DefalutVal = oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_Contrast_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                        string xw32_default_VideoParam_xw32_ShenWu_Saturation_DefalutVal = oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_Saturation_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                        string xw32_default_VideoParam_xw32_ShenWu_Sharpness_DefalutVal = oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_Sharpness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                        string xw32_default_VideoParam_xw32_ShenWu_Gamma_DefalutVal = oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_Gamma_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                        string xw32_default_VideoParam_xw32_ShenWu_Gain_DefalutVal = oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_Gain_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");

                        //深物2
                        string xw32_default_VideoParam_xw32_ShenWu_2_Brightness_DefalutVal = oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_2_Brightness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                        string xw32_default_VideoParam_xw32_ShenWu_2_Contrast_DefalutVal = oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_2_Contrast_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                        string xw32_default_VideoParam_xw32_ShenWu_2_Saturation_DefalutVal = oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_2_Saturation_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                        string xw32_default_VideoParam_xw32_ShenWu_2_Sharpness_DefalutVal = oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_2_Sharpness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                        string xw32_default_VideoParam_xw32_ShenWu_2_Gamma_DefalutVal = oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_2_Gamma_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                        string xw32_default_VideoParam_xw32_ShenWu_2_Gain_DefalutVal = oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_2_Gain_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");

                        if ((xw32_default_VideoParam_xw32_GongYe_Brightness_DefalutVal != xw32_GongYe_Brightness_DefalutVal.ToString()) ||
                            (xw32_default_VideoParam_xw32_GongYe_Contrast_DefalutVal != xw32_GongYe_Contrast_DefalutVal.ToString()) ||
                            (xw32_default_VideoParam_xw32_GongYe_Saturation_DefalutVal != xw32_GongYe_Saturation_DefalutVal.ToString()) ||
                            (xw32_default_VideoParam_xw32_GongYe_Sharpness_DefalutVal != xw32_GongYe_Sharpness_DefalutVal.ToString()) ||
                            (xw32_default_VideoParam_xw32_GongYe_Gamma_DefalutVal != xw32_GongYe_Gamma_DefalutVal.ToString()) ||
                            (xw32_default_VideoParam_xw32_GongYe_Gain_DefalutVal != xw32_GongYe_Gain_DefalutVal.ToString()) ||

                            (xw32_default_VideoParam_xw32_ShenWu_Brightness_DefalutVal != xw32_ShenWu_Brightness_DefalutVal.ToString()) ||
                            (xw32_default_VideoParam_xw32_ShenWu_Contrast_DefalutVal != xw32_ShenWu_Contrast_DefalutVal.ToString()) ||
                            (xw32_default_VideoParam_xw32_ShenWu_Saturation_DefalutVal != xw32_ShenWu_Saturation_DefalutVal.ToString()) ||
                            (xw32_default_VideoParam_xw32_ShenWu_Sharpness_DefalutVal != xw32_ShenWu_Sharpness_DefalutVal.ToString()) ||
                            (xw32_default_VideoParam_xw32_ShenWu_Gamma_DefalutVal != xw32_ShenWu_Gamma_DefalutVal.ToString()) ||
                            (xw32_default_VideoParam_xw32_ShenWu_Gain_DefalutVal != xw32_ShenWu_Gain_DefalutVal.ToString()) ||

                            (xw32_default_VideoParam_xw32_ShenWu_2_Brightness_DefalutVal != xw32_ShenWu_2_Brightness_DefalutVal.ToString()) ||
                            (xw32_default_VideoParam_xw32_ShenWu_2_Contrast_DefalutVal != xw32_ShenWu_2_Contrast_DefalutVal.ToString()) ||
                            (xw32_default_VideoParam_xw32_ShenWu_2_Saturation_DefalutVal != xw32_ShenWu_2_Saturation_DefalutVal.ToString()) ||
                            (xw32_default_VideoParam_xw32_ShenWu_2_Sharpness_DefalutVal != xw32_ShenWu_2_Sharpness_DefalutVal.ToString()) ||
                            (xw32_default_VideoParam_xw32_ShenWu_2_Gamma_DefalutVal != xw32_ShenWu_2_Gamma_DefalutVal.ToString()) ||
                            (xw32_default_VideoParam_xw32_ShenWu_2_Gain_DefalutVal != xw32_ShenWu_2_Gain_DefalutVal.ToString()))
                        {
                            b_setDefalutVal_flag = true;
                        }

                        // Same rewrite as above, for the two-digit family, into the "xw32" section
                        // and the xw32_* keys of VideoParam.
                        if (b_setDefalutVal_flag)
                        {
                            //工业默认  亮度 对比度 饱和度
                            oLang.WritePrivateProfileString("xw32", "xw32_GongYe_Brightness_Val", xw32_GongYe_Brightness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_GongYe_Contrast_Val", xw32_GongYe_Contrast_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_GongYe_Saturation_Val", xw32_GongYe_Saturation_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");

                            //工业 除锐、伽玛、增益 
                            oLang.WritePrivateProfileString("xw32", "xw32_GongYe_Sharpness_Val", xw32_GongYe_Sharpness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_GongYe_Gamma_Val", xw32_GongYe_Gamma_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_GongYe_Gain_Val", xw32_GongYe_Gain_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_GongYe_autoWhiteBalance_Val", "true", AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_GongYe_B_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");

                            oLang.WritePrivateProfileString("xw32", "xw32_GongYe_R_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_GongYe_autoExposure_Val", "true", AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_GongYe_Exposure_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");

                            //深物1  亮对比   饱和度 除锐 伽玛 增益
                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_Brightness_Val", xw32_ShenWu_Brightness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_Contrast_Val", xw32_ShenWu_Contrast_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_Saturation_Val", xw32_ShenWu_Saturation_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");

                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_Sharpness_Val", xw32_ShenWu_Sharpness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_Gamma_Val", xw32_ShenWu_Gamma_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_Gain_Val", xw32_ShenWu_Gain_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_autoWhiteBalance_Val", "true", AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_B_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");

                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_R_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_autoExposure_Val", "true", AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_Exposure_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");

                            //深物2 亮对比   饱和度 除锐 伽玛 增益
                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_Brightness_Val", xw32_ShenWu_2_Brightness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_Contrast_Val", xw32_ShenWu_2_Contrast_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_Saturation_Val", xw32_ShenWu_2_Saturation_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");

                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_Sharpness_Val", xw32_ShenWu_2_Sharpness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_Gamma_Val", xw32_ShenWu_2_Gamma_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_Gain_Val", xw32_ShenWu_2_Gain_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_autoWhiteBalance_Val", "true", AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_B_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");

                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_R_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_autoExposure_Val", "true", AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_Exposure_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + frame.AppProductName + ".ini");

                            oLang.WritePrivateProfileString("VideoParam", "xw32_GongYe_Brightness_DefalutVal", xw32_GongYe_Brightness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "xw32_GongYe_Contrast_DefalutVal", xw32_GongYe_Contrast_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "xw32_GongYe_Saturation_DefalutVal", xw32_GongYe_Saturation_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "xw32_GongYe_Sharpness_DefalutVal", xw32_GongYe_Sharpness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "xw32_GongYe_Gamma_DefalutVal", xw32_GongYe_Gamma_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "xw32_GongYe_Gain_DefalutVal", xw32_GongYe_Gain_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_Brightness_DefalutVal", xw32_ShenWu_Brightness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_Contrast_DefalutVal", xw32_ShenWu_Contrast_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_Saturation_DefalutVal", xw32_ShenWu_Saturation_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_Sharpness_DefalutVal", xw32_ShenWu_Sharpness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_Gamma_DefalutVal", xw32_ShenWu_Gamma_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_Gain_DefalutVal", xw32_ShenWu_Gain_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_2_Brightness_DefalutVal", xw32_ShenWu_2_Brightness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_2_Contrast_DefalutVal", xw32_ShenWu_2_Contrast_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_2_Saturation_DefalutVal", xw32_ShenWu_2_Saturation_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_2_Sharpness_DefalutVal", xw32_ShenWu_2_Sharpness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_2_Gamma_DefalutVal", xw32_ShenWu_2_Gamma_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_2_Gain_DefalutVal", xw32_ShenWu_2_Gain_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                        }
                        #endregion

                    }
                    #endregion

                    // Runs after both the sampling pass and the optional rewrite, so it sees the
                    // values just stored.
                    Get_G3_xw32_Val();
                }
                // Toggling Dock from None back to Fill makes the panel lay out again. The reorders
                // below then put brightness first, where the earlier block parked it at index
                // 22/23.
                videoParam.fpnVideoParam.Dock = DockStyle.None;
                videoParam.fpnVideoParam.Dock = DockStyle.Fill;
                videoParam.fpnVideoParam.Controls.SetChildIndex(videoParam.plBrightness, 0);
                videoParam.fpnVideoParam.Controls.SetChildIndex(videoParam.TeBrightness, 1);
                videoParam.fpnVideoParam.AutoScroll = true;

                videoParam.fpnVideoParam.WrapContents = false;
                frame.IsSameVIDPID = oLang.oReadStringFromIni("VideoParam", "VIDPID", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini") == G3_4K_Sn;
                if (IsG3_FW && !is_wx32)
                {
                    string G3_WorkMode = oLang.oReadStringFromIni("VideoParam", "G3_WorkMode", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                    // The saved work mode is applied only when the stored VIDPID matches the
                    // current camera's serial. That keeps one camera's mode from being applied to
                    // another. An empty value means nothing has been saved yet.
                    if (G3_WorkMode != "" && frame.IsSameVIDPID)
                    {
                        // int.Parse throws on a non-numeric stored value. Nothing around this
                        // point catches it.
                        workmod_Val = int.Parse(G3_WorkMode);
                        frame.SelectedCam.Aperture.Val = 90;
                        frame.SelectedCam.Pan.Val = workmod_Val;
                    }

                    Delay(100);
                    string G3_WBMode = oLang.oReadStringFromIni("VideoParam", "G3_WBMode", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                    if (G3_WBMode != "" && frame.IsSameVIDPID)
                    {
                        int WBMode = int.Parse(G3_WBMode);
                        frame.SelectedCam.Aperture.Val = 100;
                        frame.SelectedCam.Pan.Val = WBMode;
                    }
                }
                if (IsG3_FW && is_wx32)
                {
                    // Two-digit family cameras keep their work mode and white-balance mode under
                    // separate "4K_" keys, so the two families do not overwrite each other's
                    // choices.
                    string G3_WorkMode = oLang.oReadStringFromIni("VideoParam", "4K_WorkMode", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                    if (G3_WorkMode != "" && frame.IsSameVIDPID)
                    {
                        int WBMode = int.Parse(G3_WorkMode);
                        frame.SelectedCam.Aperture.Val = 90;
                        frame.SelectedCam.Pan.Val = WBMode;
                    }

                    Delay(100);
                    string G3_WBMode = oLang.oReadStringFromIni("VideoParam", "4K_WBMode", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                    if (G3_WBMode != "" && frame.IsSameVIDPID)
                    {
                        int WBMode = int.Parse(G3_WBMode);
                        frame.SelectedCam.Aperture.Val = 100;
                        frame.SelectedCam.Pan.Val = WBMode;
                    }
                }

                // Reads back the current mode, after the saved mode has been applied. Mode 1 and
                // mode 2 are ShenWu modes and show the white-balance range box. Any other value is
                // treated as GongYe.
                cam.Aperture.Val = 327770;
                if (cam.Pan.Val == 1)
                {
                    is_G3_ShenWu = true;
                    // Roll is left alone on XW41, XW42 and XW59 models (Is_FenGuangXi). On other
                    // models it is 1 in the ShenWu modes and 0 otherwise.
                    if (!Is_FenGuangXi)
                    {
                        cam.Roll.Val = 1;
                    }
                    if (!cam.IsDevice("wireless", "cam"))
                    {
                        // Handlers are detached while the sliders are set in code, so that setting
                        // Value does not echo back to the camera through the change events. They
                        // are re-attached straight after.
                        videoParam.TeBrightness.TrackValueChaned -= new EventHandler(TeBrightness_ValueChaned);
                        videoParam.TeContrast.TrackValueChaned -= new EventHandler(TeContrast_ValueChaned);
                        videoParam.TeSaturation.TrackValueChaned -= new EventHandler(TeSaturation_ValueChaned);
                        videoParam.TeSharpeness.TrackValueChaned -= new EventHandler(TeSharpeness_ValueChaned);
                        videoParam.TeGamma.TrackValueChaned -= new EventHandler(TeGamma_ValueChaned);

                        //深物默认值
                        videoParam.TeBrightness.Value = cam.Gain.Val = G3_ShenWu_Gain_DefalutVal;

                        videoParam.TeContrast.Value = cam.Contrast.Val = G3_ShenWu_Contrast_DefalutVal;

                        videoParam.TeSaturation.Value = cam.Saturation.Val = G3_ShenWu_Saturation_DefalutVal;

                        videoParam.TeSharpeness.Value = cam.Sharpness.Val = G3_ShenWu_Sharpness_DefalutVal;

                        videoParam.TeGamma.Value = cam.Gamma.Val = G3_ShenWu_Gamma_DefalutVal;

                        videoParam.TeGamma.TrackValueChaned += new EventHandler(TeGamma_ValueChaned);
                        videoParam.TeBrightness.TrackValueChaned += new EventHandler(TeBrightness_ValueChaned);
                        videoParam.TeContrast.TrackValueChaned += new EventHandler(TeContrast_ValueChaned);
                        videoParam.TeSaturation.TrackValueChaned += new EventHandler(TeSaturation_ValueChaned);
                        videoParam.TeSharpeness.TrackValueChaned += new EventHandler(TeSharpeness_ValueChaned);
                    }

                    G3_WBfanWeiBox.Visible = true;

                }
                else if (cam.Pan.Val == 2)
                {
                    is_G3_ShenWu = true;
                    if (!Is_FenGuangXi)
                    {
                        cam.Roll.Val = 1;
                    }
                    if (!cam.IsDevice("wireless", "cam"))
                    {
                        videoParam.TeBrightness.TrackValueChaned -= new EventHandler(TeBrightness_ValueChaned);
                        videoParam.TeContrast.TrackValueChaned -= new EventHandler(TeContrast_ValueChaned);
                        videoParam.TeSaturation.TrackValueChaned -= new EventHandler(TeSaturation_ValueChaned);
                        videoParam.TeSharpeness.TrackValueChaned -= new EventHandler(TeSharpeness_ValueChaned);

                        videoParam.TeBrightness.TrackValueChaned += new EventHandler(TeBrightness_ValueChaned);
                        videoParam.TeContrast.TrackValueChaned += new EventHandler(TeContrast_ValueChaned);
                        videoParam.TeSaturation.TrackValueChaned += new EventHandler(TeSaturation_ValueChaned);
                        videoParam.TeSharpeness.TrackValueChaned += new EventHandler(TeSharpeness_ValueChaned);
                    }
                    G3_WBfanWeiBox.Visible = true;
                }
                else
                {
                    G3_WBfanWeiBox.Visible = false;

                    if (!Is_FenGuangXi)
                    {
                        cam.Roll.Val = 0;
                    }
                    if (!cam.IsDevice("wireless", "cam"))
                    {
                        videoParam.TeBrightness.TrackValueChaned -= new EventHandler(TeBrightness_ValueChaned);
                        videoParam.TeContrast.TrackValueChaned -= new EventHandler(TeContrast_ValueChaned);
                        videoParam.TeSaturation.TrackValueChaned -= new EventHandler(TeSaturation_ValueChaned);
                        videoParam.TeSharpeness.TrackValueChaned -= new EventHandler(TeSharpeness_ValueChaned);
                        videoParam.TeGamma.TrackValueChaned -= new EventHandler(TeGamma_ValueChaned);

                        videoParam.TeBrightness.Value = cam.Gain.Val = G3_ShenWu_Gain_DefalutVal;

                        videoParam.TeContrast.Value = cam.Contrast.Val = G3_ShenWu_Contrast_DefalutVal;

                        videoParam.TeSaturation.Value = cam.Saturation.Val = G3_ShenWu_Saturation_DefalutVal;

                        // In the GongYe branch sharpness comes from the camera's own default,
                        // while gain, contrast, saturation and gamma still take the ShenWu
                        // defaults.
                        videoParam.TeSharpeness.Value = cam.Sharpness.Val = cam.Sharpness.DefalutVal;

                        videoParam.TeGamma.Value = cam.Gamma.Val = G3_ShenWu_Gamma_DefalutVal;


                        videoParam.TeGamma.TrackValueChaned += new EventHandler(TeGamma_ValueChaned);
                        videoParam.TeBrightness.TrackValueChaned += new EventHandler(TeBrightness_ValueChaned);
                        videoParam.TeContrast.TrackValueChaned += new EventHandler(TeContrast_ValueChaned);
                        videoParam.TeSaturation.TrackValueChaned += new EventHandler(TeSaturation_ValueChaned);
                        videoParam.TeSharpeness.TrackValueChaned += new EventHandler(TeSharpeness_ValueChaned);
                    }
                }

                //G3  镜头视野条件下的显示
                int W_H_Val = 0;
                // Extra top margin used by the layout below. Chinese needs none, while English and
                // French get 25 pixels for their longer labels.
                if (frame.LangFileName == "0x0804.ini")
                    W_H_Val = 0;
                else if (frame.LangFileName == "0x0409.ini")
                    W_H_Val = 25;
                else if (frame.LangFileName == "0x040c.ini")
                {
                    W_H_Val = 25;
                    #region 显示方式
                    videoParam.plSaveVideoParam.AutoSize = false;
                    videoParam.plSaveVideoParam.Width = 145;
                    videoParam.plSaveVideoParam.Height = 50;

                    videoParam.CkSaveVideoParam.AutoSize = false;
                    videoParam.CkSaveVideoParam.Width = 145;
                    videoParam.CkSaveVideoParam.Height = 50;

                    videoParam.plOneWB.AutoSize = false;
                    videoParam.plOneWB.Width = 145;
                    videoParam.plOneWB.Height = 35;

                    videoParam.lbbtOneWB.AutoSize = false;
                    videoParam.lbbtOneWB.Width = 145;
                    videoParam.lbbtOneWB.Height = 35;

                    videoParam.plUserWB.AutoSize = false;
                    videoParam.plUserWB.Width = 145 - 3;
                    videoParam.plUserWB.Height = 35;

                    videoParam.lbbtUserWB.AutoSize = false;
                    videoParam.lbbtUserWB.Width = 145 - 3;
                    videoParam.lbbtUserWB.Height = 35;

                    videoAdj.pllbcbPreviewRes.Width = 120;
                    videoAdj.pllbcbPreviewRes.Height = 35;
                    videoAdj.lbcbPreviewRes.Width = 120;
                    videoAdj.lbcbPreviewRes.Height = 35;

                    videoAdj.pllbcbSnapRes.Width = 120;
                    videoAdj.pllbcbSnapRes.Height = 35;
                    videoAdj.lbcbSnapRes.Width = 120;
                    videoAdj.lbcbSnapRes.Height = 35;

                    videoAdj.Ck_ImageAdd_4K_3840.AutoSize = false;
                    videoAdj.Ck_ImageAdd_4K_3840.Width = 145;
                    videoAdj.Ck_ImageAdd_4K_3840.Height = 50;
                    #endregion
                }


                // The mode box and WB range box sit at the top when the clip box is hidden, and
                // 186 pixels lower when it is shown. The ck_hdr offset follows the same shift.
                if (!videoAdj.KOWndClipBox.Visible)
                {
                    videoAdj.Location = new System.Drawing.Point(-7, videoAdj.Location.Y);
                    videoAdj.pllbcbPreviewRes.Margin = new Padding(3, 200 + W_H_Val, 3, 3);

                    G3_fw_mode_GBox.Visible = true;
                    G3_fw_mode_GBox.Location = new System.Drawing.Point(26, 9);


                    // The radio handlers are detached so that checking the box that matches the
                    // device's current mode does not trigger a mode change.
                    rdlowlight.CheckedChanged -= new EventHandler(rdlowlight_CheckedChanged);
                    rd7500.CheckedChanged -= new EventHandler(rd7500_CheckedChanged);
                    rd4000.CheckedChanged -= new EventHandler(rd4000_CheckedChanged);
                    // For wireless cameras the mode comes from workmod_Val, which was set on the
                    // wireless path. Other cameras read it live from Pan.
                    if (IsWiFiCam)
                    {
                        if (workmod_Val == 1)
                            rd7500.Checked = true;
                        else if (workmod_Val == 2)
                            rd4000.Checked = true;
                    }
                    else
                    {
                        if (frame.SelectedCam.Pan.Val == 1)
                            rd7500.Checked = true;
                        else if (frame.SelectedCam.Pan.Val == 2)
                            rd4000.Checked = true;
                    }
                    rd4000.CheckedChanged += new EventHandler(rd4000_CheckedChanged);
                    rd7500.CheckedChanged += new EventHandler(rd7500_CheckedChanged);
                    rdlowlight.CheckedChanged += new EventHandler(rdlowlight_CheckedChanged);

                    G3_WBfanWeiBox.Location = new System.Drawing.Point(26, 92);

                    ck_hdr.Location = new System.Drawing.Point(39, 184 + W_H_Val);
                    ck_hdr.Visible = false;
                }
                else
                {
                    videoAdj.pllbcbPreviewRes.Margin = new Padding(3, 200 + W_H_Val, 3, 3);

                    G3_fw_mode_GBox.Visible = true;
                    G3_fw_mode_GBox.Location = new System.Drawing.Point(26, 195);

                    rdlowlight.CheckedChanged -= new EventHandler(rdlowlight_CheckedChanged);
                    rd7500.CheckedChanged -= new EventHandler(rd7500_CheckedChanged);
                    rd4000.CheckedChanged -= new EventHandler(rd4000_CheckedChanged);
                    if (IsWiFiCam)
                    {
                        if (workmod_Val == 1)
                            rd7500.Checked = true;
                        else if (workmod_Val == 2)
                            rd4000.Checked = true;
                    }
                    else
                    {
                        if (frame.SelectedCam.Pan.Val == 1)
                            rd7500.Checked = true;
                        else if (frame.SelectedCam.Pan.Val == 2)
                            rd4000.Checked = true;
                    }
                    rd4000.CheckedChanged += new EventHandler(rd4000_CheckedChanged);
                    rd7500.CheckedChanged += new EventHandler(rd7500_CheckedChanged);
                    rdlowlight.CheckedChanged += new EventHandler(rdlowlight_CheckedChanged);

                    G3_WBfanWeiBox.Location = new System.Drawing.Point(26, 275);

                    ck_hdr.Location = new System.Drawing.Point(39, 364 + W_H_Val);
                    ck_hdr.Visible = false;
                }
            }
            VideoParam videoParams = frame.VideoParam;
            if (!frame.SelectedCam.IsDevice("wireless", "cam"))
            {
                videoParam.CkLed.Visible = true;
                videoParam.TeLed.Visible = true;
                if (
                    frame.SelectedCam.IsDevice("0603", "8612") ||
                    frame.SelectedCam.IsDevice("19ab", "1000") ||
                    frame.SelectedCam.IsDevice("19ab", "1010") ||
                    frame.SelectedCam.IsDevice("19ab", "1015") ||
                    frame.SelectedCam.IsDevice("19ab", "1020") ||
                    frame.SelectedCam.IsDevice("04f2", "9507") ||
                    frame.SelectedCam.IsDevice("04f2", "3500") ||
                    frame.SelectedCam.IsDevice("04f2", "3501") ||
                    frame.SelectedCam.IsDevice("04f2", "3502") ||
                    frame.SelectedCam.IsDevice("04f2", "3503") ||
                    frame.SelectedCam.IsDevice("0603", "4054") ||
                    frame.SelectedCam.IsDevice("0603", "4050") ||
                    frame.SelectedCam.IsDevice("19ab", "2000") ||
                    frame.SelectedCam.IsDevice("19ab", "2010") ||
                    frame.SelectedCam.IsDevice("0603", "4052") ||
                    frame.SelectedCam.IsDevice("0603", "4060") ||
                    frame.SelectedCam.IsDevice("0603", "4061") ||
                    frame.SelectedCam.IsDevice("0603", "4062") ||
                    frame.SelectedCam.IsDevice("0603", "4063") ||
                    frame.SelectedCam.IsDevice("0603", "4064") ||
                    frame.SelectedCam.IsDevice("0603", "4065") ||
                    frame.SelectedCam.IsDevice("0603", "4090")
                    )
                {
                    videoAdj.CbSnapRes.Visible = videoAdj.Label2.Visible = false;
                }
                else
                {
                    videoAdj.CbSnapRes.Visible = videoAdj.Label2.Visible = true;
                }
                videoAdj.CbSnapFileType.Visible = videoAdj.Label3.Visible = true;
            }
            else
            {
                videoParam.CkLed.Visible = videoParam.TeLed.Visible = false;
                videoAdj.CbSnapRes.Visible = videoAdj.Label2.Visible = false;
                videoAdj.CbSnapFileType.Visible = videoAdj.Label3.Visible = true;
            }

            // Rotation, flip, screen-change and full-screen buttons appear only in single-screen
            // mode and outside the dynamic clip preview type.
            if ((frame.CamMode == SplitMode.one) &&
                (frame.SelectedCam.PreGraphType != PreGraphType.DynamicEditClip_F1))
            {
                theLowerToolbar.Flip.Visible = theLowerToolbar.TeRotate.Visible = theLowerToolbar.ChangeScreen.Visible = theLowerToolbar.BtFullsen.Visible = true;//视频排练模式固定按钮及旋转，翻转控件
            }

            //摄像机配置
            if (frame.SelectedCam.IsDevice("04f2", "a003") || frame.SelectedCam.IsDevice("04f2", "a002"))
            {
                theLowerToolbar.Flip.Visible = false;//不支持camdll旋转上下功能
                theLowerToolbar.FitMirror.Visible = theLowerToolbar.TeRotate.Visible = false;
                videoAdj.CbPreviewRes.Enabled = videoAdj.CbSnapRes.Enabled = false;//不支持分辨率设置
                videoAdj.LbtzColorCurves.Visible = videoAdj.CktextCorler.Visible = videoAdj.TzColorCurves.Visible = false;//不支持分色增强

                ToolEdit.Bt4.Visible = ToolEdit.Bt5.Visible = ToolEdit.Bt6.Visible = ToolEdit.Bt12.Visible =
                ToolEdit.Bt13.Visible = false;//不支持鱼眼矫正，背景样本调节，参考图像，变灰，反白

                ToolEdit.Bt14.Visible = false;//平面图编辑
                videoTool.Bt2.Visible = videoTool.Bt3.Visible =
                videoTool.Bt4.Visible = videoTool.Bt5.Visible = videoTool.Bt6.Visible =
                videoTool.Bt7.Visible = videoTool.Bt8.Visible = videoTool.Bt9.Visible = false;//环境视频工具不可用

                btResLock.Visible = pictureBox2.Visible = false;
            }
            //A007 IIC摄像机
            if (frame.SelectedCam.IsDevice("04f2", "a007") || frame.SelectedCam.IsDevice("04f2", "a011"))
            {
                videoParam.TeLed.Visible = false;
                videoParam.CkLed.Visible = false;
            }
            try
            {
                // The whole value-restore block below applies only to wired cameras. Inside it,
                // the wireless checks with Sleep and Delay are never true.
                if (!frame.SelectedCam.IsDevice("wireless", "cam"))
                {

                    if (frame.SelectedCam.IsDevice("wireless", "cam"))
                    {
                        System.Threading.Thread.Sleep(20);
                    }
                    frame.IsSaveVideoParam = oLang.oReadStringFromIni("VideoParam", "IsSaveVideoParam", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini") == "True" ? true : false;
                    videoParam.CkSaveVideoParam.Checked = frame.IsSaveVideoParam;
                    string ReadVIDPID = oLang.oReadStringFromIni("VideoParam", "VIDPID", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");

                    {
                        // IsSameVIDPID is true only when the last saved serial equals this
                        // camera's serial. Every "restore from file" branch below requires it, so
                        // a different camera starts from defaults.
                        if (ReadVIDPID == G3_4K_Sn)
                        {
                            frame.IsSameVIDPID = true;
                        }
                        else
                        {
                            frame.IsSameVIDPID = false;
                        }

                        #region V4.0.3

                        //亮度
                        if (cam.Brightness.Support == 1)
                        {
                            videoParams.Label4.Visible = videoParams.TeBrightness.Visible = true;
                            // In full-size mode the brightness slider's range is Gain's range,
                            // matching the earlier wiring where the slider drives Gain.
                            if (IsG3_FW)
                            {
                                videoParams.TeBrightness.Max = cam.Gain.Max;
                                videoParams.TeBrightness.Min = cam.Gain.Min;
                                int currentBrightness = cam.Brightness.Val;
                            }
                            else
                            {
                                videoParams.TeBrightness.Max = cam.Brightness.Max;
                                videoParams.TeBrightness.Min = cam.Brightness.Min;
                                int currentBrightness = cam.Brightness.Val;
                            }

                            videoParams.TeBrightness.TrackValueChaned -= new EventHandler(TeBrightness_ValueChaned);

                            // Only single-screen mode restores or resets values. In split mode the
                            // slider just mirrors the device's current value.
                            if (frame.CamMode == SplitMode.one)
                            {
                                string ReadBrightness = oLang.oReadStringFromIni("VideoParam", "Brightness", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                                // A saved value is used only if saving is enabled, the camera is
                                // the same one, and the key is present. Otherwise the defaults
                                // apply.
                                if ((frame.IsSaveVideoParam) && (frame.IsSameVIDPID) && (ReadBrightness != ""))
                                {
                                    if (IsG3_FW)
                                    {
                                        videoParams.TeBrightness.Value = cam.Gain.Val = int.Parse(ReadBrightness);
                                    }
                                    else
                                    {
                                        videoParams.TeBrightness.Value = cam.Brightness.Val = int.Parse(ReadBrightness);
                                    }
                                }
                                else
                                {
                                    if (IsG3_FW)
                                    {
                                        videoParams.TeBrightness.Value = cam.Gain.Val = G3_ShenWu_Gain_DefalutVal;
                                    }
                                    else
                                    {
                                        videoParams.TeBrightness.Value = cam.Brightness.Val = cam.Brightness.DefalutVal;
                                    }
                                }
                            }
                            else
                            {
                                if (IsG3_FW)
                                {
                                    videoParams.TeBrightness.Value = cam.Gain.Val;
                                }
                                else
                                {
                                    videoParams.TeBrightness.Value = cam.Brightness.Val;
                                }
                            }
                            videoParams.TeBrightness.TrackValueChaned += new EventHandler(TeBrightness_ValueChaned);
                        }
                        else
                        {
                            videoParams.Label4.Visible = videoParams.TeBrightness.Visible = false;
                        }
                        #endregion

                        if (frame.SelectedCam.IsDevice("wireless", "cam"))
                            System.Threading.Thread.Sleep(20);

                        //对比度
                        if (cam.Contrast.Support == 1)
                        {
                            videoParams.Label6.Visible = videoParams.TeContrast.Visible = true;
                            videoParams.TeContrast.Max = cam.Contrast.Max;
                            videoParams.TeContrast.Min = cam.Contrast.Min;

                            videoParams.TeContrast.TrackValueChaned -= new EventHandler(TeContrast_ValueChaned);

                            if (frame.CamMode == SplitMode.one)
                            {
                                string ReadContrast = oLang.oReadStringFromIni("VideoParam", "Contrast", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                                if ((frame.IsSaveVideoParam) && (frame.IsSameVIDPID) && (ReadContrast != ""))
                                {
                                    videoParams.TeContrast.Value = cam.Contrast.Val = int.Parse(ReadContrast);
                                }
                                else
                                {
                                    videoParams.TeContrast.Value = cam.Contrast.Val = G3_ShenWu_Contrast_DefalutVal;
                                }
                            }
                            else
                            {
                                videoParams.TeContrast.Value = cam.Contrast.Val;
                            }
                            videoParams.TeContrast.TrackValueChaned += new EventHandler(TeContrast_ValueChaned);
                        }
                        else
                        {
                            videoParams.Label6.Visible = videoParams.TeContrast.Visible = false;
                        }

                        if (frame.SelectedCam.IsDevice("wireless", "cam"))
                            System.Threading.Thread.Sleep(20);

                        //饱和度
                        if (cam.Saturation.Support == 1)
                        {
                            videoParams.Label7.Visible = videoParams.TeSaturation.Visible = true;
                            videoParams.TeSaturation.Max = cam.Saturation.Max;
                            videoParams.TeSaturation.Min = cam.Saturation.Min;

                            videoParams.TeSaturation.TrackValueChaned -= new EventHandler(TeSaturation_ValueChaned);

                            if (frame.CamMode == SplitMode.one)
                            {
                                string ReadSaturation = oLang.oReadStringFromIni("VideoParam", "Saturation", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                                if ((frame.IsSaveVideoParam) && (frame.IsSameVIDPID) && (ReadSaturation != ""))
                                {
                                    videoParams.TeSaturation.Value = cam.Saturation.Val = int.Parse(ReadSaturation);

                                }
                                else
                                {
                                    videoParams.TeSaturation.Value = cam.Saturation.Val = G3_ShenWu_Saturation_DefalutVal;
                                }
                            }
                            else
                            {
                                videoParams.TeSaturation.Value = cam.Saturation.Val;
                            }
                            videoParams.TeSaturation.TrackValueChaned += new EventHandler(TeSaturation_ValueChaned);
                        }
                        else
                        {
                            videoParams.Label7.Visible = videoParams.TeSaturation.Visible = false;
                        }

                        if (frame.SelectedCam.IsDevice("wireless", "cam"))
                            Delay(500);

                        if (frame.SelectedCam.IsDevice("wireless", "cam"))
                            Delay(500);

                        //白平衡
                        if (cam.WhiteBalance.Support == 1)
                        {
                            videoParams.CkWb.Visible = videoParams.TeWb.Visible = true;
                            videoParams.TeWb.Max = cam.WhiteBalance.Max;
                            videoParams.TeWb.Min = cam.WhiteBalance.Min;

                            videoParams.TeWb.TrackValueChaned -= new EventHandler(TeWb_ValueChaned);

                            if (frame.CamMode == SplitMode.one)
                            {
                                if (frame.IsSaveVideoParam && frame.IsSameVIDPID)
                                {
                                    // The auto white-balance key is compared with "True" as the
                                    // bool's ToString form, so any other spelling reads as manual.
                                    bool ReadautoWhiteBalance = oLang.oReadStringFromIni("VideoParam", "autoWhiteBalance", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini") == "True" ? true : false;
                                    if (ReadautoWhiteBalance)
                                    {
                                        videoParams.CkWb.CheckedChanged -= new EventHandler(CkWb_CheckedChanged);
                                        cam.WhiteBalance.Flag = 1;
                                        videoParams.CkWb.Checked = true;
                                        videoParams.TeWb.Enabled = !videoParams.CkWb.Checked;
                                        videoParams.TeWb.Value = cam.WhiteBalance.DefalutVal;
                                        videoParams.CkWb.CheckedChanged += new EventHandler(CkWb_CheckedChanged);
                                    }
                                    else
                                    {
                                        string ReadWhiteBalance = oLang.oReadStringFromIni("VideoParam", "WhiteBalance", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                                        if (ReadWhiteBalance != "")
                                        {
                                            // The device is written only when the stored manual
                                            // value differs from its current one.
                                            if (int.Parse(ReadWhiteBalance) == cam.WhiteBalance.Val)
                                            {
                                                videoParams.TeWb.Value = cam.WhiteBalance.Val;
                                            }
                                            else
                                            {
                                                videoParams.TeWb.Value = cam.WhiteBalance.Val = int.Parse(ReadWhiteBalance);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    videoParams.CkWb.CheckedChanged -= new EventHandler(CkWb_CheckedChanged);
                                    cam.WhiteBalance.Flag = 1;
                                    videoParams.CkWb.Checked = true;
                                    videoParams.TeWb.Enabled = !videoParams.CkWb.Checked;
                                    videoParams.TeWb.Value = cam.WhiteBalance.DefalutVal;
                                    videoParams.CkWb.CheckedChanged += new EventHandler(CkWb_CheckedChanged);
                                }
                            }
                            else
                            {
                                videoParams.TeWb.Value = cam.WhiteBalance.Val;
                            }
                            videoParams.TeWb.TrackValueChaned += new EventHandler(TeWb_ValueChaned);

                            // The checkbox always ends in step with the device flag, whatever the
                            // restore above chose.
                            videoParams.CkWb.CheckedChanged -= new EventHandler(CkWb_CheckedChanged);
                            videoParams.CkWb.Checked = cam.WhiteBalance.Flag == 1;
                            videoParams.TeWb.Enabled = !videoParams.CkWb.Checked;
                            videoParams.CkWb.CheckedChanged += new EventHandler(CkWb_CheckedChanged);
                        }
                        else
                        {
                            videoParams.CkWb.Visible = videoParams.TeWb.Visible = false;
                        }

                        if (frame.SelectedCam.IsDevice("wireless", "cam"))
                            System.Threading.Thread.Sleep(20);

                        //电力线
                        if (cam.Powerline.Support == 1)
                        {
                            // 默认开启 50HZ 防治眼睛损伤
                            cam.Powerline.Val = 0;// 关闭: off  打开：on

                            videoParams.CbPowerline.Visible = videoParams.Label9.Visible = true;

                            videoParams.CbPowerline.SelectedIndexChanged -= new EventHandler(CbPowerline_SelectedIndexChanged);
                            if (frame.CamMode == SplitMode.one)
                            {
                                string ReadPowerline = oLang.oReadStringFromIni("VideoParam", "Powerline", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                                if ((ReadPowerline != "") && frame.IsSameVIDPID && frame.IsSaveVideoParam)
                                {
                                    cam.Powerline.Val = int.Parse(ReadPowerline);
                                }
                                else
                                {
                                    // The default powerline value is 2 for the listed product and
                                    // 1 otherwise.
                                    if (Application.ProductName == "Proscope Capture")
                                    {
                                        cam.Powerline.Val = 2;
                                    }
                                    else
                                    {
                                        cam.Powerline.Val = 1;
                                    }
                                }
                            }
                            else
                            {
                            }

                            // The combo box has two entries. Value 1 maps to index 0, and every
                            // other value, including 0 and 2, maps to index 1.
                            videoParams.CbPowerline.SelectedIndex = cam.Powerline.Val == 1 ? 0 : 1;
                            videoParams.CbPowerline.SelectedIndexChanged += new EventHandler(CbPowerline_SelectedIndexChanged);
                        }
                        else
                        {
                            videoParams.CbPowerline.Visible = videoParams.Label9.Visible = false;
                        }

                        if (frame.SelectedCam.IsDevice("wireless", "cam"))
                            System.Threading.Thread.Sleep(20);

                        //逆光补偿
                        if ((cam.BacklightCompensation.Support == 1) && (!IsG3_FW))
                        {
                            videoParams.TeBacklightComp.Visible = videoParams.Label10.Visible = true;
                            videoParams.TeBacklightComp.Max = cam.BacklightCompensation.Max;
                            videoParams.TeBacklightComp.Min = cam.BacklightCompensation.Min;

                            videoParams.TeBacklightComp.TrackValueChaned -= new EventHandler(TeBacklightComp_ValueChaned);
                            if (frame.CamMode == SplitMode.one)
                            {
                                if (Application.ProductName != "Proscope Capture")
                                {
                                    string ReadBacklightCompensation = oLang.oReadStringFromIni("VideoParam", "BacklightCompensation", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                                    if ((frame.IsSaveVideoParam) && (frame.IsSameVIDPID) && (ReadBacklightCompensation != ""))
                                    {
                                        videoParams.TeBacklightComp.Value = cam.BacklightCompensation.Val = int.Parse(ReadBacklightCompensation);
                                    }
                                    else
                                    {
                                        videoParams.TeBacklightComp.Value = cam.BacklightCompensation.Val = cam.BacklightCompensation.DefalutVal;
                                    }
                                }
                            }
                            else
                            {
                                videoParams.TeBacklightComp.Value = cam.BacklightCompensation.Val;
                            }
                            videoParams.TeBacklightComp.TrackValueChaned += new EventHandler(TeBacklightComp_ValueChaned);
                        }
                        else
                        {
                            videoParams.TeBacklightComp.Visible = videoParams.Label10.Visible = false;
                        }

                        if (frame.SelectedCam.IsDevice("wireless", "cam"))
                            System.Threading.Thread.Sleep(20);

                        //clearly 
                        if (cam.Sharpness.Support == 1)
                        {
                            videoParams.LbteSharpeness.Visible = videoParams.TeSharpeness.Visible = true;
                            videoParams.TeSharpeness.Max = cam.Sharpness.Max;
                            videoParams.TeSharpeness.Min = cam.Sharpness.Min;

                            videoParams.TeSharpeness.TrackValueChaned -= new EventHandler(TeSharpeness_ValueChaned);
                            if (frame.CamMode == SplitMode.one)
                            {
                                string ReadSharpness = oLang.oReadStringFromIni("VideoParam", "Sharpness", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                                if ((frame.IsSaveVideoParam) && (frame.IsSameVIDPID) && (ReadSharpness != ""))
                                {
                                    videoParams.TeSharpeness.Value = cam.Sharpness.Val = int.Parse(ReadSharpness);
                                }
                                else
                                {
                                    // ShenWu-mode cameras fall back to the sampled mode-1
                                    // defaults. Others use the device's own default.
                                    if (is_G3_ShenWu)
                                    {
                                        videoParams.TeSharpeness.Value = cam.Sharpness.Val = G3_ShenWu_Sharpness_DefalutVal;
                                    }
                                    else
                                    {
                                        videoParams.TeSharpeness.Value = cam.Sharpness.Val = cam.Sharpness.DefalutVal;
                                    }
                                }
                            }
                            else
                            {
                                videoParams.TeSharpeness.Value = cam.Sharpness.Val;
                            }
                            videoParams.TeSharpeness.TrackValueChaned += new EventHandler(TeSharpeness_ValueChaned);
                        }
                        else
                        {
                            videoParams.LbteSharpeness.Visible = videoParams.TeSharpeness.Visible = false;
                        }

                        if (frame.SelectedCam.IsDevice("wireless", "cam"))
                            System.Threading.Thread.Sleep(20);

                        //Gamma
                        if (cam.Gamma.Support == 1)
                        {
                            videoParams.lbGamma.Visible = videoParams.TeGamma.Visible = true;
                            videoParams.TeGamma.Max = cam.Gamma.Max;
                            videoParams.TeGamma.Min = cam.Gamma.Min;

                            videoParams.TeGamma.TrackValueChaned -= new EventHandler(TeGamma_ValueChaned);
                            if (frame.CamMode == SplitMode.one)
                            {
                                string ReadGamma = oLang.oReadStringFromIni("VideoParam", "Gamma", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                                if ((frame.IsSaveVideoParam) && (frame.IsSameVIDPID) && (ReadGamma != ""))
                                {
                                    videoParams.TeGamma.Value = cam.Gamma.Val = int.Parse(ReadGamma);
                                }
                                else
                                {
                                    if (is_G3_ShenWu)
                                    {
                                        videoParams.TeGamma.Value = cam.Gamma.Val = G3_ShenWu_Gamma_DefalutVal;
                                    }
                                    else
                                    {
                                        videoParams.TeGamma.Value = cam.Gamma.Val = cam.Gamma.DefalutVal;
                                    }
                                }
                            }
                            else
                            {
                                videoParams.TeGamma.Value = cam.Gamma.Val;
                            }
                            videoParams.TeGamma.TrackValueChaned += new EventHandler(TeGamma_ValueChaned);
                        }
                        else
                        {
                            videoParams.lbGamma.Visible = videoParams.TeGamma.Visible = false;
                        }

                        if (frame.SelectedCam.IsDevice("wireless", "cam"))
                            System.Threading.Thread.Sleep(20);

                        //变倍
                        if (cam.Zoom.Support == 1)
                        {
                            theLowerToolbar.ZoomControl.Visible = theLowerToolbar.Tezoom.Visible = true;
                            theLowerToolbar.Tezoom.Max = cam.Zoom.Max;
                            theLowerToolbar.Tezoom.Min = cam.Zoom.Min;

                            theLowerToolbar.Tezoom.TrackValueChaned -= new EventHandler(Tezoom_ValueChaned);
                            theLowerToolbar.Tezoom.Value = cam.Zoom.Val;
                            theLowerToolbar.Tezoom.TrackValueChaned += new EventHandler(Tezoom_ValueChaned);

                            theLowerToolbar.ZoomControl.SelectedIndexChanged -= new EventHandler(ZoomControl_SelectedIndexChanged);
                            theLowerToolbar.ZoomControl.SelectedIndexChanged += new EventHandler(ZoomControl_SelectedIndexChanged);

                        }
                        else
                        {
                            theLowerToolbar.ZoomControl.Visible = theLowerToolbar.Tezoom.Visible = false;
                        }

                        if (cam.Tilt.Support == 1)
                        {
                            // This model gets Tilt reset to 0 whenever it is selected.
                            if (cam.IsDevice("04f2", "300a"))
                            {
                                cam.Tilt.Val = 0;
                            }

                        }

                        //调焦
                        if (cam.Focus.Support == 1)
                        {

                            videoParams.Ckautoaf.Visible = videoParams.Teautoaf.Visible = true;
                            theLowerToolbar.btTraf.Visible = true;
                            videoParams.Teautoaf.Max = cam.Focus.Max;
                            videoParams.Teautoaf.Min = cam.Focus.Min;

                            videoParams.Teautoaf.TrackValueChaned -= new EventHandler(Teautoaf_ValueChaned);
                            videoParams.Teautoaf.Value = cam.Focus.Val;
                            videoParams.Teautoaf.TrackValueChaned += new EventHandler(Teautoaf_ValueChaned);

                            videoParams.Ckautoaf.CheckedChanged -= new EventHandler(Ckautoaf_CheckedChanged);
                            videoParams.Ckautoaf.Checked = cam.Focus.Flag == 1;
                            videoParams.Teautoaf.Enabled = !videoParams.Ckautoaf.Checked;
                            videoParams.Ckautoaf.CheckedChanged += new EventHandler(Ckautoaf_CheckedChanged);

                            // Wireless cameras never allow manual focus.
                            if (cam.IsDevice("wireless", "cam"))
                            {
                                videoParams.Teautoaf.Enabled = false;
                            }

                        }
                        else
                        {
                            videoParams.Ckautoaf.Visible = videoParams.Teautoaf.Visible = false;
                            theLowerToolbar.BtTraf.Visible = false;
                        }
                    }
                }
            }
            catch
            {
            }

            // These models replace the single white-balance slider with R, G and B sliders from 0
            // to 255, and hide several standard controls.
            if (frame.SelectedCam.IsDevice("0603", "8612") ||
                    frame.SelectedCam.IsDevice("0603", "4054") ||
                    frame.SelectedCam.IsDevice("0603", "4050") ||
                    frame.SelectedCam.IsDevice("0603", "4052") ||
                    frame.SelectedCam.IsDevice("0603", "4060") ||
                    frame.SelectedCam.IsDevice("0603", "4061") ||
                    frame.SelectedCam.IsDevice("0603", "4062") ||
                    frame.SelectedCam.IsDevice("0603", "4063") ||
                    frame.SelectedCam.IsDevice("0603", "4064") ||
                    frame.SelectedCam.IsDevice("0603", "4065") ||
                    frame.SelectedCam.IsDevice("0603", "4090")
                    )
            {
                videoParams.Ckautoaf.Visible = videoParams.Teautoaf.Visible = false;
                theLowerToolbar.ZoomControl.Visible = theLowerToolbar.Tezoom.Visible = false;
                videoParams.LbteSharpeness.Visible = videoParams.TeSharpeness.Visible = videoParams.plSharpeness.Visible = false;
                videoParams.Label10.Visible = videoParams.TeBacklightComp.Visible = videoParams.plBacklightComp.Visible = false;
                videoParams.Label7.Visible = videoParams.TeSaturation.Visible = videoParams.plSaturation.Visible = false;
                videoParams.Label6.Visible = videoParams.TeContrast.Visible = videoParams.plContrast.Visible = false;
                videoParams.plSaveVideoParam.Visible = videoParams.CkSaveVideoParam.Visible = false;

                if (frame.SelectedCam.Roll.Support == 1)
                {
                    frame.SelectedCam.Roll.Val = 0;
                }

                videoParam.BtSingExp.Visible = true;
                videoParam.BtSingExp.ForeColor = Color.Black;

                videoParam.BtSingExp.Click -= new EventHandler(BtSingExp_Click);
                videoParam.BtSingExp.Click += new EventHandler(BtSingExp_Click);

                videoParam.BtSingExp.TextChanged -= new EventHandler(BtSingExp_TextChanged);
                videoParam.BtSingExp.TextChanged += new EventHandler(BtSingExp_TextChanged);

                videoParam.BtSingWB.Visible = true;
                videoParam.BtSingWB.ForeColor = Color.Black;

                videoParam.BtSingWB.Click -= new EventHandler(BtSingWB_Click);
                videoParam.BtSingWB.Click += new EventHandler(BtSingWB_Click);

                videoParam.BtSingWB.TextChanged -= new EventHandler(BtSingWB_TextChanged);
                videoParam.BtSingWB.TextChanged += new EventHandler(BtSingWB_TextChanged);

                //曝光设置为手动
                videoParam.TeExposure.Visible = videoParam.CkExposure.Visible = true;
                videoParam.TeExposure.Max = frame.SelectedCam.Exposure.Max;
                videoParam.TeExposure.Min = frame.SelectedCam.Exposure.Min;

                videoParam.TeExposure.TrackValueChaned -= new EventHandler(TeExposure_ValueChaned);
                videoParam.TeExposure.Value = frame.SelectedCam.Exposure.Val;
                videoParam.TeExposure.TrackValueChaned += new EventHandler(TeExposure_ValueChaned);


                videoParam.CkExposure.CheckedChanged -= new EventHandler(CkExposure_CheckedChanged);
                int Min0 = 0, Max0 = 0, SteppingDelta0 = 0, Flag0 = 0;
                // Reads the exposure property from the DirectShow extension only for its flag. A
                // flag of 1 means auto, so the checkbox is checked and the slider disabled.
                oDshowEx.GetDevicePropertyEx(frame.SelectedCam.DevPtr, 1, 4,
                    ref Min0, ref Max0, ref SteppingDelta0, ref Flag0, "");
                videoParam.CkExposure.Checked = Flag0 == 1;
                videoParam.TeExposure.Enabled = !videoParam.CkExposure.Checked;
                videoParam.CkExposure.CheckedChanged += new EventHandler(CkExposure_CheckedChanged);

                videoParams.CkWb.Visible = true;
                int Flag = 0, R = 0, G = 0, B = 0, Min = 0, Max = 0;
                // Property 107 returns R, G and B in the first three slots and the auto flag in
                // the fourth.
                oDshowEx.GetDevicePropertyEx(frame.SelectedCam.DevPtr, 0, 107,
                    ref R, ref G, ref B, ref Flag, "");
                // CkWb_CheckedChanged is removed several times and never re-added. Only the 660
                // handler stays attached afterwards. Removing a handler that is not attached is a
                // no-op.
                videoParams.CkWb.CheckedChanged -= new EventHandler(CkWb_CheckedChanged);
                videoParams.CkWb.CheckedChanged -= new EventHandler(CkWb_CheckedChanged);
                videoParams.CkWb.CheckedChanged -= new EventHandler(CkWb_CheckedChanged);
                videoParams.CkWb.CheckedChanged -= new EventHandler(CkWb_660_CheckedChanged);
                if (Flag == 1)
                {
                    videoParams.CkWb.Checked = true;
                    videoParams.TeR.Enabled = videoParams.TeG.Enabled = videoParams.TeB.Enabled = false;
                }
                else
                {
                    videoParams.CkWb.Checked = false;
                    videoParams.TeR.Enabled = videoParams.TeG.Enabled = videoParams.TeB.Enabled = true;
                }
                videoParams.CkWb.CheckedChanged += new EventHandler(CkWb_660_CheckedChanged);
                videoParams.TeWb.Visible = false;

                videoParams.TeR.Visible = videoParams.LbteR.Visible = true;
                videoParams.TeR.TrackValueChaned -= new EventHandler(TeR_660_ValueChaned);
                videoParams.TeR.Max = 255;
                videoParams.TeR.Min = 0;
                videoParams.TeR.Value = R;
                videoParams.TeR.TrackValueChaned += new EventHandler(TeR_660_ValueChaned);

                videoParams.TeG.Visible = videoParams.LbteG.Visible = true;
                // The G and B sliders share the R handler, so one handler serves all three.
                videoParams.TeG.TrackValueChaned -= new EventHandler(TeR_660_ValueChaned);
                videoParams.TeG.Max = 255;
                videoParams.TeG.Min = 0;
                videoParams.TeG.Value = G;
                videoParams.TeG.TrackValueChaned += new EventHandler(TeR_660_ValueChaned);

                videoParams.TeB.Visible = videoParams.LbteB.Visible = true;
                videoParams.TeB.TrackValueChaned -= new EventHandler(TeR_660_ValueChaned);
                videoParams.TeB.Max = 255;
                videoParams.TeB.Min = 0;
                videoParams.TeB.Value = B;
                videoParams.TeB.TrackValueChaned += new EventHandler(TeR_660_ValueChaned);

            }

            else if (frame.SelectedCam.IsDevice("04f2", "3501") || frame.SelectedCam.IsDevice("04f2", "9507")
                 || frame.SelectedCam.IsDevice("04f2", "3503") || frame.SelectedCam.IsDevice("04f2", "3502")
                  || frame.SelectedCam.IsDevice("04f2", "3500"))
            {
                //增加变倍功能  不调用CAMDLL变倍锁定
                videoTool.Bt1.Visible = false;
                videoTool.Lb1.Visible = false;
            }
            else
            {
                videoParam.BtSingExp.Visible = false;
                videoParam.BtSingWB.Visible = false;

                videoParam.LbteR.Visible = videoParam.LbteG.Visible = videoParam.LbteB.Visible = false;
                videoParam.TeR.Visible = videoParam.TeG.Visible = videoParam.TeB.Visible = false;
            }
            SetZoomControlDisplay();

            if (curAudio != null)
            {
                if (frame.SelectedCam != null)
                {
                    if (!frame.SelectedCam.IsDevice("wireless", "cam"))
                    {
                        frame.SelectedCam.BindedAudio = curAudio;
                    }
                }
            }

            //PTI隐藏界面
            if (Application.ProductName == "PTI Micro Capture")
            {
                videoParam.Ckautoaf.Visible = videoParam.Teautoaf.Visible =
                videoParam.TeBacklightComp.Visible = videoParam.Label10.Visible =
                videoParam.CbPowerline.Visible = videoParam.Label9.Visible = false;
            }

            if (!frame.SelectedCam.IsDevice("wireless", "cam"))
            {
                // Detach-then-attach throughout this section keeps exactly one subscription per
                // handler, however many times the method runs.
                btResLock.Click -= new EventHandler(btRsLock_Click);
                btResLock.ForeColor = this.ForeColor;
                btResLock.Text = "";
                btResLock.Click += new EventHandler(btRsLock_Click);

                if (
                     frame.SelectedCam.IsDevice("0603", "8612") ||
                     frame.SelectedCam.IsDevice("19ab", "1000") ||
                     frame.SelectedCam.IsDevice("19ab", "1010") ||
                     frame.SelectedCam.IsDevice("19ab", "1015") ||
                     frame.SelectedCam.IsDevice("19ab", "1020") ||
                     frame.SelectedCam.IsDevice("04f2", "9507") ||
                     frame.SelectedCam.IsDevice("04f2", "3500") ||
                     frame.SelectedCam.IsDevice("04f2", "3501") ||
                     frame.SelectedCam.IsDevice("04f2", "3502") ||
                     frame.SelectedCam.IsDevice("04f2", "3503") ||
                     frame.SelectedCam.IsDevice("0603", "4054") ||
                     frame.SelectedCam.IsDevice("0603", "4050") ||
                     frame.SelectedCam.IsDevice("19ab", "2000") ||
                     frame.SelectedCam.IsDevice("19ab", "2010") ||
                     frame.SelectedCam.IsDevice("0603", "4052") ||
                     frame.SelectedCam.IsDevice("0603", "4060") ||
                     frame.SelectedCam.IsDevice("0603", "4061") ||
                     frame.SelectedCam.IsDevice("0603", "4062") ||
                     frame.SelectedCam.IsDevice("0603", "4063") ||
                     frame.SelectedCam.IsDevice("0603", "4064") ||
                     frame.SelectedCam.IsDevice("0603", "4065") ||
                     frame.SelectedCam.IsDevice("0603", "4090")
                     )
                {
                    btResLock.Visible = false;
                    pictureBox2.Visible = false;
                }
                else
                {
                    btResLock.Visible = true;
                    pictureBox2.Visible = true;
                }
            }
            else
            {
                btResLock.Visible = false;
                pictureBox2.Visible = false;
            }
            videoAdj.Ck_ImageAdd_4K_3840.CheckedChanged -= new EventHandler(Ck_ImageAdd_4K_3840_CheckedChanged);
            videoAdj.Ck_ImageAdd_4K_3840.CheckedChanged += new EventHandler(Ck_ImageAdd_4K_3840_CheckedChanged);

            videoParam.lbteBrightness.Click -= new EventHandler(videoParam_lbteBrightness_Click);
            videoParam.lbteBrightness.Click += new EventHandler(videoParam_lbteBrightness_Click);
            videoParam.lbteBrightness.MouseEnter -= new EventHandler(TopMsgText_MouseEnter);
            videoParam.lbteBrightness.MouseEnter += new EventHandler(TopMsgText_MouseEnter);
            videoParam.lbteBrightness.MouseLeave -= new EventHandler(TopMsgText_MouseLeave);
            videoParam.lbteBrightness.MouseLeave += new EventHandler(TopMsgText_MouseLeave);

            videoParam.lbteContrast.Click -= new EventHandler(videoParam_lbteContrast_Click);
            videoParam.lbteContrast.Click += new EventHandler(videoParam_lbteContrast_Click);

            videoParam.lbteContrast.MouseEnter -= new EventHandler(TopMsgText_MouseEnter);
            videoParam.lbteContrast.MouseEnter += new EventHandler(TopMsgText_MouseEnter);
            videoParam.lbteContrast.MouseLeave -= new EventHandler(TopMsgText_MouseLeave);
            videoParam.lbteContrast.MouseLeave += new EventHandler(TopMsgText_MouseLeave);

            videoParam.lbteSaturation.Click -= new EventHandler(videoParam_lbteSaturation_Click);
            videoParam.lbteSaturation.Click += new EventHandler(videoParam_lbteSaturation_Click);

            videoParam.lbteSaturation.MouseEnter -= new EventHandler(TopMsgText_MouseEnter);
            videoParam.lbteSaturation.MouseEnter += new EventHandler(TopMsgText_MouseEnter);
            videoParam.lbteSaturation.MouseLeave -= new EventHandler(TopMsgText_MouseLeave);
            videoParam.lbteSaturation.MouseLeave += new EventHandler(TopMsgText_MouseLeave);

            videoParam.lbteSharpeness.Click -= new EventHandler(videoParam_lbteSharpeness_Click);
            videoParam.lbteSharpeness.Click += new EventHandler(videoParam_lbteSharpeness_Click);

            videoParam.lbteSharpeness.MouseEnter -= new EventHandler(TopMsgText_MouseEnter);
            videoParam.lbteSharpeness.MouseEnter += new EventHandler(TopMsgText_MouseEnter);
            videoParam.lbteSharpeness.MouseLeave -= new EventHandler(TopMsgText_MouseLeave);
            videoParam.lbteSharpeness.MouseLeave += new EventHandler(TopMsgText_MouseLeave);

            videoParam.lbGamma.Click -= new EventHandler(videoParam_lbGamma_Click);
            videoParam.lbGamma.Click += new EventHandler(videoParam_lbGamma_Click);


            videoParam.lbGamma.MouseEnter -= new EventHandler(TopMsgText_MouseEnter);
            videoParam.lbGamma.MouseEnter += new EventHandler(TopMsgText_MouseEnter);
            videoParam.lbGamma.MouseLeave -= new EventHandler(TopMsgText_MouseLeave);
            videoParam.lbGamma.MouseLeave += new EventHandler(TopMsgText_MouseLeave);

            videoParam.lbcbPowerline.Click -= new EventHandler(videoParam_CbPowerline_Click);
            videoParam.lbcbPowerline.Click += new EventHandler(videoParam_CbPowerline_Click);

            videoParam.lbcbPowerline.MouseEnter -= new EventHandler(TopMsgText_MouseEnter);
            videoParam.lbcbPowerline.MouseEnter += new EventHandler(TopMsgText_MouseEnter);
            videoParam.lbcbPowerline.MouseLeave -= new EventHandler(TopMsgText_MouseLeave);
            videoParam.lbcbPowerline.MouseLeave += new EventHandler(TopMsgText_MouseLeave);


            videoAdj.CktextCorler.CheckedChanged -= new EventHandler(CktextCorler_CheckedChanged);
            videoAdj.CktextCorler.CheckedChanged += new EventHandler(CktextCorler_CheckedChanged);

            videoAdj.TzColorCurves.TrackValueChaned -= new EventHandler(TzColorCurves_ValueChaned);
            videoAdj.TzColorCurves.TrackValueChaned += new EventHandler(TzColorCurves_ValueChaned);

            videoAdj.RdDeviceDpi.CheckedChanged -= new EventHandler(RdDeviceDpi_CheckedChanged);
            videoAdj.RdDeviceDpi.CheckedChanged += new EventHandler(RdDeviceDpi_CheckedChanged);

            videoAdj.RdA4Dpi.CheckedChanged -= new EventHandler(RdA4Dpi_CheckedChanged);
            videoAdj.RdA4Dpi.CheckedChanged += new EventHandler(RdA4Dpi_CheckedChanged);

            videoAdj.CkPic0.Click -= new EventHandler(CkPic0_Click);
            videoAdj.CkPic0.Click += new EventHandler(CkPic0_Click);

            videoAdj.CkPic1.Click -= new EventHandler(CkPic1_Click);
            videoAdj.CkPic1.Click += new EventHandler(CkPic1_Click);

            videoAdj.CkPic2.Click -= new EventHandler(CkPic2_Click);
            videoAdj.CkPic2.Click += new EventHandler(CkPic2_Click);



            videoAdj.CkSingleClip.Click -= new EventHandler(CkSingleClip_Click);
            videoAdj.CkSingleClip.Click += new EventHandler(CkSingleClip_Click);

            videoAdj.CkMutilClip.Click -= new EventHandler(CkMutilClip_Click);
            videoAdj.CkMutilClip.Click += new EventHandler(CkMutilClip_Click);

            videoAdj.CkNoClip.Click -= new EventHandler(CkNoClip_Click);
            videoAdj.CkNoClip.Click += new EventHandler(CkNoClip_Click);

            videoAdj.CkManualSingleClip.Click -= new EventHandler(CkManualSingleClip_Click);
            videoAdj.CkManualSingleClip.Click += new EventHandler(CkManualSingleClip_Click);

            frame.SelectedCam.SnapDir = frame.PictureSavePath;
            frame.SelectedCam.RecordFileDir = frame.VideoSavePath;

            videoAdj.CkWireless.CheckedChanged -= new EventHandler(ckWireless_CheckedChanged);
            videoAdj.CkWireless.CheckedChanged += new EventHandler(ckWireless_CheckedChanged);
            videoParams.btDefaultVideoParma.Click -= new EventHandler(defaultvideoparma_Click);
            videoParams.btDefaultVideoParma.Click += new EventHandler(defaultvideoparma_Click);

            drawTool.SelectedIndexChanged -= new EventHandler(drawTool_SelectedIndexChanged);
            drawTool.SelectedIndexChanged += new EventHandler(drawTool_SelectedIndexChanged);
            measure.SelectedIndexChanged -= new EventHandler(measure_SelectedIndexChanged);
            measure.SelectedIndexChanged += new EventHandler(measure_SelectedIndexChanged);
            MarkingTools.SelectedIndexChanged -= new EventHandler(MarkingTools_SelectedIndexChanged);
            MarkingTools.SelectedIndexChanged += new EventHandler(MarkingTools_SelectedIndexChanged);
            toolEarse.SelectedIndexChanged -= new EventHandler(toolEarse_SelectedIndexChanged);
            toolEarse.SelectedIndexChanged += new EventHandler(toolEarse_SelectedIndexChanged);
            toolsbar.SelectedIndexChanged -= new EventHandler(toolsbar_SelectedIndexChanged);
            toolsbar.SelectedIndexChanged += new EventHandler(toolsbar_SelectedIndexChanged);
            function.SelectedIndexChanged -= new EventHandler(function_SelectedIndexChanged);
            function.SelectedIndexChanged += new EventHandler(function_SelectedIndexChanged);
            //
            drawsetting drawsets = drawset;

            drawset.TeLineWidth.TrackValueChaned -= new EventHandler(drawTeLineWidth_ValueChaned);
            // Index of the selected display screen. If several are selected the last wins. If none
            // is, it stays 0. It indexes the per-screen arrays below, so it must stay within their
            // length.
            int i1 = 0;
            //获取绘图选中的屏幕
            foreach (PanelEx p1 in frame.openCams.DispalyScreens)
            {
                if (p1.Selected)
                {
                    i1 = p1.Index;
                }
            }

            if (frame != null)
            {
                if (frame.CamMode == SplitMode.one) drawset.TeLineWidth.Max = 10;

                else drawset.TeLineWidth.Max = 10;
            }

            drawset.TeLineWidth.Min = 1;

            // The width is set after Max and Min, so 8 is inside the range 1 to 10.
            drawset.TeLineWidth.Value = 8;

            drawset.TeLineWidth.TrackValueChaned -= new EventHandler(drawTeLineWidth_ValueChaned);
            drawset.TeLineWidth.TrackValueChaned += new EventHandler(drawTeLineWidth_ValueChaned);


            drawset.TeLineParent.TrackValueChaned -= new EventHandler(drawsetTeLineParent_ValueChaned);
            drawset.TeLineParent.Max = 100;
            drawset.TeLineParent.Min = 0;
            // The handler is attached before Value is set here, so restoring the per-screen value
            // does fire drawsetTeLineParent_ValueChaned.
            drawset.TeLineParent.TrackValueChaned += new EventHandler(drawsetTeLineParent_ValueChaned);
            drawset.TeLineParent.Value = frame.drawsetTeLineParentVaule[i1];

            drawset.CblineType.SelectedIndexChanged -= new EventHandler(drawCblineType_SelectedIndexChanged);
            drawset.CblineType.SelectedIndex = frame.drawsetTeLineType[i1];
            drawset.CblineType.SelectedIndexChanged += new EventHandler(drawCblineType_SelectedIndexChanged);

            drawset.Btuplayer.Click -= new EventHandler(Btuplayer_Click);
            drawset.Btuplayer.Click += new EventHandler(Btuplayer_Click);

            drawset.Btdownlayer.Click -= new EventHandler(Btdownlayer_Click);
            drawset.Btdownlayer.Click += new EventHandler(Btdownlayer_Click);

            drawset.ccColor.SelectedColorIndexChanged -= new EventHandler(drawsetccColor_SelectedColorIndexChanged);
            drawset.ccColor.SelectedColorIndexChanged += new EventHandler(drawsetccColor_SelectedColorIndexChanged);

            //--------------------------------
            drawsetting measuresets = measureset;
            measureset.TeLineWidth.TrackValueChaned -= new EventHandler(measureTeLineWidth_ValueChaned);
            if (frame != null)
            {
                if (frame.CamMode == SplitMode.one) measureset.TeLineWidth.Max = 10;
                else measureset.TeLineWidth.Max = 10;
            }

            measureset.TeLineWidth.Min = 1;
            if ((System.Windows.Forms.Application.ProductName == "3R Anyty  Microscope 03W")
                || (System.Windows.Forms.Application.ProductName == "3R Anyty  Microscope 03U"))
            {
                measureset.TeLineWidth.Value = 8;
            }
            else
            {
                measureset.TeLineWidth.Value = 8;
            }
            measureset.TeLineWidth.TrackValueChaned += new EventHandler(measureTeLineWidth_ValueChaned);

            measureset.TeLineParent.TrackValueChaned -= new EventHandler(measuresetTeLineParent_ValueChaned);
            measureset.TeLineParent.Max = 100;
            measureset.TeLineParent.Min = 0;
            measureset.TeLineParent.TrackValueChaned += new EventHandler(measuresetTeLineParent_ValueChaned);
            measureset.TeLineParent.Value = frame.MeasuresetTeLineParentVaule[i1];

            measureset.CblineType.SelectedIndexChanged -= new EventHandler(measureCblineType_SelectedIndexChanged);
            measureset.CblineType.SelectedIndex = frame.MeasuresetTeLineType[i1];
            measureset.CblineType.SelectedIndexChanged += new EventHandler(measureCblineType_SelectedIndexChanged);



            measureset.Btuplayer.Click -= new EventHandler(Btuplayer_Click);
            measureset.Btuplayer.Click += new EventHandler(Btuplayer_Click);

            measureset.Btdownlayer.Click -= new EventHandler(Btdownlayer_Click);
            measureset.Btdownlayer.Click += new EventHandler(Btdownlayer_Click);

            measureset.ccColor.SelectedColorIndexChanged -= new EventHandler(measuresetccColor_SelectedColorIndexChanged);
            measureset.ccColor.SelectedColorIndexChanged += new EventHandler(measuresetccColor_SelectedColorIndexChanged);

            cbMeasureUnit.SelectedIndexChanged -= new EventHandler(measurecbMeasureUnit_SelectedIndexChanged);
            cbMeasureUnit.SelectedIndexChanged += new EventHandler(measurecbMeasureUnit_SelectedIndexChanged);


            insertFontPic.BtInsertFont.Click -= new EventHandler(BtInsertFont_Click);
            insertFontPic.BtInsertFont.Click += new EventHandler(BtInsertFont_Click);

            insertFontPic.BtInsertPic.Click -= new EventHandler(BtInsertPic_Click);
            insertFontPic.BtInsertPic.Click += new EventHandler(BtInsertPic_Click);

            insertFontPic.BtSetFontSize.Click -= new EventHandler(BtSetFontSize_Click);
            insertFontPic.BtSetFontSize.Click += new EventHandler(BtSetFontSize_Click);

            insertFontPic.BtScreenShots1.Click -= new EventHandler(BtScreenShots1_Click);
            insertFontPic.BtScreenShots1.Click += new EventHandler(BtScreenShots1_Click);

            insertFontPic.BtScreenShots2.Click -= new EventHandler(BtScreenShots2_Click);
            insertFontPic.BtScreenShots2.Click += new EventHandler(BtScreenShots2_Click);

            insertFontPic.BtScreenShots3.Click -= new EventHandler(BtScreenShots3_Click);
            insertFontPic.BtScreenShots3.Click += new EventHandler(BtScreenShots3_Click);

            insertFontPic.BtScreenShots4.Click -= new EventHandler(BtScreenShots4_Click);
            insertFontPic.BtScreenShots4.Click += new EventHandler(BtScreenShots4_Click);

            insertFontPic.BtClip.Click -= new EventHandler(BtClip_Click);
            insertFontPic.BtClip.Click += new EventHandler(BtClip_Click);

            insertFontPic.BtToClipBoard.Click -= new EventHandler(BtToClipBoard_Click);
            insertFontPic.BtToClipBoard.Click += new EventHandler(BtToClipBoard_Click);

            insertFontPic.FontColorset.SelectedColorIndexChanged -= new EventHandler(FontColorSet_SelectedColorIndexChanged);
            insertFontPic.FontColorset.SelectedColorIndexChanged += new EventHandler(FontColorSet_SelectedColorIndexChanged);
            //================
            crossRulesetting.BtCrossRule.Click -= new EventHandler(BtCrossRule_Click);
            int i3 = 0;
            //获取绘图选中的屏幕
            foreach (PanelEx p2 in frame.openCams.DispalyScreens)
            {
                if (p2.Selected)
                {
                    i3 = p2.Index;
                }
            }
            if (frame.bShowCrossRule[i3])
                crossRulesetting.BtCrossRule.Selected = true;
            else
                crossRulesetting.BtCrossRule.Selected = false;
            crossRulesetting.BtCrossRule.Click += new EventHandler(BtCrossRule_Click);

            crossRulesetting.ccColor.SelectedColorIndexChanged -= new EventHandler(CrossRulesettingCcColor_SelectedColorIndexChanged);
            crossRulesetting.ccColor.SelectedColorIndexChanged += new EventHandler(CrossRulesettingCcColor_SelectedColorIndexChanged);

            crossRulesetting.TeCrossRuleParent.TrackValueChaned -= new EventHandler(TeCrossRuleParent_ValueChaned);
            crossRulesetting.TeCrossRuleParent.Max = 100;
            // Value 0 is set while Min may still hold an older value. It ends within 0 to 100 once
            // Min is set.
            crossRulesetting.TeCrossRuleParent.Value = 0;
            crossRulesetting.TeCrossRuleParent.Min = 0;
            crossRulesetting.TeCrossRuleParent.TrackValueChaned += new EventHandler(TeCrossRuleParent_ValueChaned);

            crossRulesetting.BtSetCrossRuleFontSize.Click -= new EventHandler(BtSetCrossRuleFontSize_Click);
            crossRulesetting.BtSetCrossRuleFontSize.Click += new EventHandler(BtSetCrossRuleFontSize_Click);

            crossRulesetting.ck_crossRulese_visble.CheckedChanged -= new EventHandler(ck_crossRulese_visble_CheckedChanged);
            crossRulesetting.ck_crossRulese_visble.CheckedChanged += new EventHandler(ck_crossRulese_visble_CheckedChanged);
            //================
            trmAFtrue.Tick -= new EventHandler(tmrAFtrue_Tick);
            trmAFtrue.Tick += new EventHandler(tmrAFtrue_Tick);


            AfOK.Tick -= new EventHandler(AfOK_Tick);
            AfOK.Tick += new EventHandler(AfOK_Tick);

            ProScopeButtonTimer.Tick -= new EventHandler(ProScopeButtonTimer_Tick);
            ProScopeButtonTimer.Tick += new EventHandler(ProScopeButtonTimer_Tick);

            theLowerToolbar.btVideoImageMove.MouseDown -= new MouseEventHandler(btVideoImageMove_MouseDown);
            theLowerToolbar.btVideoImageMove.MouseDown += new MouseEventHandler(btVideoImageMove_MouseDown);

            theLowerToolbar.BtVideoRotate.BtRotateLess.Click -= new EventHandler(BtRotateLess_Click);
            theLowerToolbar.BtVideoRotate.BtRotateLess.Click += new EventHandler(BtRotateLess_Click);

            theLowerToolbar.BtVideoRotate.BtRotateValueTxt.BackColor = this.BackColor;
            theLowerToolbar.BtVideoRotate.BtRotateValueTxt.ForeColor = this.ForeColor;

            theLowerToolbar.BtVideoRotate.BtRotateAdd.Click -= new EventHandler(BtRotateAdd_Click);
            theLowerToolbar.BtVideoRotate.BtRotateAdd.Click += new EventHandler(BtRotateAdd_Click);

            theLowerToolbar.VideoTeRotate.TrackEditBarEx1.TrackValueChaned -= new EventHandler(ViedoTeRotate_ValueChaned);
            // Max is set first, then Value 0, then Min -180. The 0 lies within the final range of
            // -180 to 180.
            theLowerToolbar.VideoTeRotate.TrackEditBarEx1.Max = 180;
            theLowerToolbar.VideoTeRotate.TrackEditBarEx1.Value = 0;
            theLowerToolbar.VideoTeRotate.TrackEditBarEx1.Min = -180;
            theLowerToolbar.VideoTeRotate.TrackEditBarEx1.TrackValueChaned += new EventHandler(ViedoTeRotate_ValueChaned);

            theLowerToolbar.TeRotate.TrackValueChaned -= new EventHandler(teRotate_ValueChaned);
            //获取获取显示适屏幕
            int i2 = 0;
            foreach (PanelEx p in frame.openCams.DispalyScreens)
            {
                if (p.Selected)
                {
                    i2 = p.Index;
                }
            }
            theLowerToolbar.TeRotate.Value = frame.VideoRotateDegree[i2];
            theLowerToolbar.TeRotate.TrackValueChaned += new EventHandler(teRotate_ValueChaned);

            theLowerToolbar.Flip.SelectedIndexChanged -= new EventHandler(Flit_SelectedIndexChanged);
            theLowerToolbar.Flip.SelectedIndexChanged += new EventHandler(Flit_SelectedIndexChanged);

            theLowerToolbar.FitMirror.SelectedIndexChanged -= new EventHandler(FitMirrow_SelectedIndexChanged);
            theLowerToolbar.FitMirror.SelectedIndexChanged += new EventHandler(FitMirrow_SelectedIndexChanged);

            theLowerToolbar.ScanOcr.SelectedIndexChanged -= new EventHandler(scanOcr_SelectedIndexChanged);
            theLowerToolbar.ScanOcr.SelectedIndexChanged += new EventHandler(scanOcr_SelectedIndexChanged);

            theLowerToolbar.Record.SelectedIndexChanged -= new EventHandler(record_SelectedIndexChanged);
            theLowerToolbar.Record.SelectedIndexChanged += new EventHandler(record_SelectedIndexChanged);

            theLowerToolbar.ChangeScreen.SelectedIndexChanged -= new EventHandler(BtChangeScreen_SelectedIndexChanged);
            // Set while detached, so choosing index 2 does not switch screens.
            theLowerToolbar.ChangeScreen.SelectedIndex = 2;
            theLowerToolbar.ChangeScreen.SelectedIndexChanged += new EventHandler(BtChangeScreen_SelectedIndexChanged);

            theLowerToolbar.BtFullsen.Click -= new EventHandler(btFullsen_Click);
            theLowerToolbar.BtFullsen.Click += new EventHandler(btFullsen_Click);

            theLowerToolbar.BtTraf.Click -= new EventHandler(btTraf_Click);
            theLowerToolbar.BtTraf.Click += new EventHandler(btTraf_Click);

            objectTool.SelectedIndexChanged -= new EventHandler(objectTool_SelectedIndexChanged);
            objectTool.SelectedIndexChanged += new EventHandler(objectTool_SelectedIndexChanged);

            ToolEdit.SelectedIndexChanged -= new EventHandler(toolEdit_SelectedIndexChanged);
            ToolEdit.SelectedIndexChanged += new EventHandler(toolEdit_SelectedIndexChanged);

            frame.openCams.SizeChanged -= new EventHandler(OpenCams_SizeChanged);
            frame.openCams.SizeChanged += new EventHandler(OpenCams_SizeChanged);
            // Assumes openCams has at least two screens. Otherwise these indexers throw.
            frame.openCams.Screens[0].SizeChanged -= new EventHandler(openCamsScreens0_SizeChanged);
            frame.openCams.Screens[0].SizeChanged += new EventHandler(openCamsScreens0_SizeChanged);
            frame.openCams.Screens[1].SizeChanged -= new EventHandler(openCamsScreens1_SizeChanged);
            frame.openCams.Screens[1].SizeChanged += new EventHandler(openCamsScreens1_SizeChanged);
        }
    }
}
