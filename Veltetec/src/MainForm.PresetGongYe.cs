/*
 * Handles the main form's camera-parameter controls: switching to the GongYe preset, manual and
 * automatic focus, white balance for the 660 path, and exposure. Every handler first reads
 * frame.SelectedCam and does nothing when no camera is selected. Values then reach the camera in
 * one of two ways: through the CamUi property objects (Val and Flag), or directly through oDshowEx
 * device-property calls with property id 107 for the 660 white balance. On its first run for a
 * WiFi camera, the preset switch reads the camera's current video parameters and compares them
 * with defaults cached in the product's ini file; if any of them differ, it rewrites the stored
 * per-series settings. For G3 firmware, the exposure handler uses Aperture as a command code and
 * Pan as a slot selector, and saves the value under an ini key chosen by Pan.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Net.Sockets;
using System.Security.Cryptography;
using Veltetec.oComponent;
using Veltetec.oTool;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter
    {
        /// <summary>
        /// 巩/神系列切换
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RdGongYe_CheckedChanged(object sender, EventArgs e)
        {
            // The selected camera is read once into a local; when it is null the handler returns
            // before touching any flag, ini file or slider.
            CamUi SelectCamUi = frame.SelectedCam;
            if (SelectCamUi == null)
                return;
            // All work happens on the checked transition; when the radio button becomes unchecked,
            // the handler reaches the end without changing anything.
            if (RdGongYe.Checked)
            {
                // Leaves ShenWu mode and hides the G3 white-balance range box, which belongs to
                // that mode.
                is_G3_ShenWu = false;
                G3_WBfanWeiBox.Visible = false;

                // frame.SelectedCam and SelectCamUi refer to the same selected camera, so the
                // camera receives four writes in this order: Aperture 100, Pan 2, Aperture 90, Pan
                // 0. It ends at Pan 0, which the exposure handler below maps to the GongYe ini
                // keys.
                frame.SelectedCam.Aperture.Val = 100;
                frame.SelectedCam.Pan.Val = 2;
                SelectCamUi.Aperture.Val = 90;
                SelectCamUi.Pan.Val = 0;
                string defalutValue;
                // This block runs once per session and only for WiFi cameras. IsGongYe_first is
                // cleared at once, so later switches go straight to loading the stored values into
                // the sliders.
                if (IsGongYe_first && IsWiFiCam)
                {
                    IsGongYe_first = false;

                    // Becomes true when any of the six cached defaults in the ini file differs
                    // from what the camera reports now. When it is true, the stored user settings
                    // are reset to the camera's own values.
                    bool isRWfirst = false;

                    // Plain G3 firmware uses the "G3" section and G3_ keys; the xw32 variant below
                    // uses the same steps with the "xw32" section and xw32_ keys.
                    if (IsG3_FW && !is_wx32)//G3
                    {
                        // Refreshes wifiCameraVideoParm from the camera; only element 0 is used to
                        // take the six default values.
                        WifiCamreaGetVideoPaam();
                        G3_GongYe_Brightness_DefalutVal = wifiCameraVideoParm[0].Brightness;
                        G3_GongYe_Contrast_DefalutVal = wifiCameraVideoParm[0].Contrast;
                        G3_GongYe_Saturation_DefalutVal = wifiCameraVideoParm[0].Saturation;
                        G3_GongYe_Sharpness_DefalutVal = wifiCameraVideoParm[0].Sharpness;
                        G3_GongYe_Gamma_DefalutVal = wifiCameraVideoParm[0].Gamma;
                        G3_GongYe_Gain_DefalutVal = wifiCameraVideoParm[0].Gain;

                        // The cached defaults live in the "VideoParam" section of the product ini
                        // file named after frame.AppProductName.
                        defalutValue = oLang.oReadStringFromIni("VideoParam", "G3_GongYe_Brightness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                        string defalutValue2 = oLang.oReadStringFromIni("VideoParam", "G3_GongYe_Contrast_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                        string defalutValue3 = oLang.oReadStringFromIni("VideoParam", "G3_GongYe_Saturation_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                        string defalutValue4 = oLang.oReadStringFromIni("VideoParam", "G3_GongYe_Sharpness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                        string defalutValue5 = oLang.oReadStringFromIni("VideoParam", "G3_GongYe_Gamma_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                        string defalutValue6 = oLang.oReadStringFromIni("VideoParam", "G3_GongYe_Gain_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");

                        // The comparison is textual: each number's ToString() must match the
                        // stored string exactly. For example, a camera Brightness of 50 against a
                        // stored "48", or a key that was never written, marks the settings for
                        // reset.
                        if (defalutValue != G3_GongYe_Brightness_DefalutVal.ToString() || defalutValue2 != G3_GongYe_Contrast_DefalutVal.ToString() ||
                            defalutValue3 != G3_GongYe_Saturation_DefalutVal.ToString() || defalutValue4 != G3_GongYe_Sharpness_DefalutVal.ToString() ||
                            defalutValue5 != G3_GongYe_Gamma_DefalutVal.ToString() || defalutValue6 != G3_GongYe_Gain_DefalutVal.ToString())
                        {
                            isRWfirst = true;
                        }

                        if (isRWfirst)
                        {
                            // Overwrites the saved G3 GongYe settings with the camera's current
                            // values. It also turns auto white balance and auto exposure on and
                            // zeroes the R, B and exposure values.
                            oLang.WritePrivateProfileString("G3", "G3_GongYe_Brightness_Val", G3_GongYe_Brightness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\" + "app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_GongYe_Contrast_Val", G3_GongYe_Contrast_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\" + "app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_GongYe_Saturation_Val", G3_GongYe_Saturation_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\" + "app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_GongYe_Sharpness_Val", G3_GongYe_Sharpness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\" + "app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_GongYe_Gamma_Val", G3_GongYe_Gamma_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\" + "app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_GongYe_Gain_Val", G3_GongYe_Gain_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\" + "app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_GongYe_autoWhiteBalance_Val", "true", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\" + "app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_GongYe_B_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\" + "app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_GongYe_R_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\" + "app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_GongYe_autoExposure_Val", "true", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\" + "app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_GongYe_Exposure_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\" + "app\\" + frame.AppProductName + ".ini");

                            // Stores the new defaults, so the next comparison matches and the
                            // reset is not repeated while the camera keeps reporting the same
                            // values.
                            oLang.WritePrivateProfileString("VideoParam", "G3_GongYe_Brightness_DefalutVal", G3_GongYe_Brightness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "G3_GongYe_Contrast_DefalutVal", G3_GongYe_Contrast_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "G3_GongYe_Saturation_DefalutVal", G3_GongYe_Saturation_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "G3_GongYe_Sharpness_DefalutVal", G3_GongYe_Sharpness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "G3_GongYe_Gamma_DefalutVal", G3_GongYe_Gamma_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "G3_GongYe_Gain_DefalutVal", G3_GongYe_Gain_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                        }
                    }
                    else if (IsG3_FW && is_wx32)
                    {
                        WifiCamreaGetVideoPaam();
                        // Each chained assignment copies the camera value into both the xw32 and
                        // G3 default fields, so the G3 fields also hold this camera's values after
                        // this branch.
                        xw32_GongYe_Brightness_DefalutVal = G3_GongYe_Brightness_DefalutVal = wifiCameraVideoParm[0].Brightness;
                        xw32_GongYe_Contrast_DefalutVal = G3_GongYe_Contrast_DefalutVal = wifiCameraVideoParm[0].Contrast;
                        xw32_GongYe_Saturation_DefalutVal = G3_GongYe_Saturation_DefalutVal = wifiCameraVideoParm[0].Saturation;
                        xw32_GongYe_Sharpness_DefalutVal = G3_GongYe_Sharpness_DefalutVal = wifiCameraVideoParm[0].Sharpness;
                        xw32_GongYe_Gamma_DefalutVal = G3_GongYe_Gamma_DefalutVal = wifiCameraVideoParm[0].Gamma;
                        xw32_GongYe_Gain_DefalutVal = G3_GongYe_Gain_DefalutVal = wifiCameraVideoParm[0].Gain;

                        defalutValue = oLang.oReadStringFromIni("VideoParam", "xw32_GongYe_Brightness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                        string defalutValue2 = oLang.oReadStringFromIni("VideoParam", "xw32_GongYe_Contrast_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                        string defalutValue3 = oLang.oReadStringFromIni("VideoParam", "xw32_GongYe_Saturation_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                        string defalutValue4 = oLang.oReadStringFromIni("VideoParam", "xw32_GongYe_Sharpness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                        string defalutValue5 = oLang.oReadStringFromIni("VideoParam", "xw32_GongYe_Gamma_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                        string defalutValue6 = oLang.oReadStringFromIni("VideoParam", "xw32_GongYe_Gain_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");

                        // The same textual comparison as the G3 branch, made against the xw32_
                        // keys in "VideoParam".
                        if (defalutValue != xw32_GongYe_Brightness_DefalutVal.ToString() || defalutValue2 != xw32_GongYe_Contrast_DefalutVal.ToString() ||
                            defalutValue3 != xw32_GongYe_Saturation_DefalutVal.ToString() || defalutValue4 != xw32_GongYe_Sharpness_DefalutVal.ToString() ||
                            defalutValue5 != xw32_GongYe_Gamma_DefalutVal.ToString() || defalutValue6 != xw32_GongYe_Gain_DefalutVal.ToString())
                        {
                            isRWfirst = true;
                        }

                        if (isRWfirst)
                        {
                            // Resets the saved xw32 GongYe settings, with the same auto flags and
                            // zeroed values as the G3 branch.
                            oLang.WritePrivateProfileString("xw32", "xw32_GongYe_Brightness_Val", xw32_GongYe_Brightness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\" + "app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_GongYe_Contrast_Val", xw32_GongYe_Contrast_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\" + "app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_GongYe_Saturation_Val", xw32_GongYe_Saturation_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\" + "app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_GongYe_Sharpness_Val", xw32_GongYe_Sharpness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\" + "app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_GongYe_Gamma_Val", xw32_GongYe_Gamma_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\" + "app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_GongYe_Gain_Val", xw32_GongYe_Gain_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\" + "app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_GongYe_autoWhiteBalance_Val", "true", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\" + "app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_GongYe_B_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\" + "app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_GongYe_R_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\" + "app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_GongYe_autoExposure_Val", "true", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\" + "app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_GongYe_Exposure_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\" + "app\\" + frame.AppProductName + ".ini");

                            // Caches the xw32 defaults so that the reset happens only when the
                            // camera's reported values change.
                            oLang.WritePrivateProfileString("VideoParam", "xw32_GongYe_Brightness_DefalutVal", xw32_GongYe_Brightness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "xw32_GongYe_Contrast_DefalutVal", xw32_GongYe_Contrast_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "xw32_GongYe_Saturation_DefalutVal", xw32_GongYe_Saturation_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "xw32_GongYe_Sharpness_DefalutVal", xw32_GongYe_Sharpness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "xw32_GongYe_Gamma_DefalutVal", xw32_GongYe_Gamma_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "xw32_GongYe_Gain_DefalutVal", xw32_GongYe_Gain_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                        }
                    }
                }
                // Roll is reset to 0 only when Is_FenGuangXi is false; otherwise the camera's roll
                // is left as it is.
                if (Is_FenGuangXi == false)
                {
                    SelectCamUi.Roll.Val = 0;
                }
                // A short pause between the camera writes above and the slider and camera updates
                // below.
                Delay(20);
                CamUi CamUi = SelectCamUi;

                // The five track-bar handlers are detached before the sliders are filled with
                // stored values, so that loading them does not run those handlers.
                videoParam.TeBrightness.TrackValueChaned -= new EventHandler(TeBrightness_ValueChaned);
                videoParam.TeContrast.TrackValueChaned -= new EventHandler(TeContrast_ValueChaned);
                videoParam.TeSaturation.TrackValueChaned -= new EventHandler(TeSaturation_ValueChaned);
                videoParam.TeSharpeness.TrackValueChaned -= new EventHandler(TeSharpeness_ValueChaned);
                videoParam.TeGamma.TrackValueChaned -= new EventHandler(TeGamma_ValueChaned);

                // For WiFi cameras, Contrast, Saturation and Sharpness go only to the sliders, and
                // just Brightness and Gamma are written to the camera. The DLL branch below also
                // writes Gain, Contrast, Saturation and Sharpness to the camera.
                if (IsWiFiCam)
                {
                    if (IsG3_FW && is_wx32)
                    {
                        // The TeBrightness slider takes the stored Gain value, while
                        // CamUi.Brightness takes the stored Brightness value. Every branch below
                        // keeps this same pairing.
                        videoParam.TeBrightness.Value = xw32_GongYe_Gain_Val;
                        videoParam.TeContrast.Value = xw32_GongYe_Contrast_Val;
                        videoParam.TeSaturation.Value = xw32_GongYe_Saturation_Val;
                        videoParam.TeSharpeness.Value = xw32_GongYe_Sharpness_Val;
                        CamUi.Brightness.Val = xw32_GongYe_Brightness_Val;
                        // The chained assignment gives the camera's Gamma and the Gamma slider the
                        // same stored value.
                        videoParam.TeGamma.Value = CamUi.Gamma.Val = xw32_GongYe_Gamma_Val;
                    }
                    else
                    {
                        // Covers WiFi cameras without the xw32 combination, including non-G3
                        // firmware, which also use the G3_ stored values.
                        videoParam.TeBrightness.Value = G3_GongYe_Gain_Val;
                        videoParam.TeContrast.Value = G3_GongYe_Contrast_Val;
                        videoParam.TeSaturation.Value = G3_GongYe_Saturation_Val;
                        videoParam.TeSharpeness.Value = G3_GongYe_Sharpness_Val;
                        CamUi.Brightness.Val = G3_GongYe_Brightness_Val;
                        videoParam.TeGamma.Value = CamUi.Gamma.Val = G3_GongYe_Gamma_Val;
                    }
                }
                else//dll
                {
                    // For DLL cameras, each chained assignment writes the stored value to the
                    // camera property and to its slider in one step.
                    if (IsG3_FW && is_wx32)
                    {
                        videoParam.TeBrightness.Value = CamUi.Gain.Val = xw32_GongYe_Gain_Val;
                        videoParam.TeContrast.Value = CamUi.Contrast.Val = xw32_GongYe_Contrast_Val;
                        videoParam.TeSaturation.Value = CamUi.Saturation.Val = xw32_GongYe_Saturation_Val;
                        videoParam.TeSharpeness.Value = CamUi.Sharpness.Val = xw32_GongYe_Sharpness_Val;
                        CamUi.Brightness.Val = xw32_GongYe_Brightness_Val;
                        videoParam.TeGamma.Value = CamUi.Gamma.Val = xw32_GongYe_Gamma_Val;
                    }
                    else
                    {
                        videoParam.TeBrightness.Value = CamUi.Gain.Val = G3_GongYe_Gain_Val;
                        videoParam.TeContrast.Value = CamUi.Contrast.Val = G3_GongYe_Contrast_Val;
                        videoParam.TeSaturation.Value = CamUi.Saturation.Val = G3_GongYe_Saturation_Val;
                        videoParam.TeSharpeness.Value = CamUi.Sharpness.Val = G3_GongYe_Sharpness_Val;
                        CamUi.Brightness.Val = G3_GongYe_Brightness_Val;
                        videoParam.TeGamma.Value = CamUi.Gamma.Val = G3_GongYe_Gamma_Val;
                    }
                }

                // Re-attaches the same five handlers once all values are set; each was detached
                // above, so each ends up attached once as before.
                videoParam.TeGamma.TrackValueChaned += new EventHandler(TeGamma_ValueChaned);
                videoParam.TeBrightness.TrackValueChaned += new EventHandler(TeBrightness_ValueChaned);
                videoParam.TeContrast.TrackValueChaned += new EventHandler(TeContrast_ValueChaned);
                videoParam.TeSaturation.TrackValueChaned += new EventHandler(TeSaturation_ValueChaned);
                videoParam.TeSharpeness.TrackValueChaned += new EventHandler(TeSharpeness_ValueChaned);
            }
        }

        /// <summary>
        /// 手动对焦
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Teautoaf_ValueChaned(object sender, EventArgs e)
        {
            // Manual focus: Flag 2 is written before Val. This matches the autofocus handler,
            // where Flag 1 is automatic and Flag 2 is manual, so the camera is put into manual
            // mode before the position arrives.
            CamUi SelectCamUi = frame.SelectedCam;
            if (SelectCamUi == null)
                return;
            SelectCamUi.Focus.Flag = 2;
            // The sender must be a TrackEditBarEx; with any other sender the as-cast yields null
            // and reading Value throws.
            SelectCamUi.Focus.Val = (sender as TrackEditBarEx).Value;
        }

        /// <summary>
        /// 自动白平衡（660）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CkWb_660_CheckedChanged(object sender, EventArgs e)
        {
            // Auto white balance for the 660 path goes straight to the device through oDshowEx
            // property 107. That call carries R, G, B and a mode flag: 1 for automatic, 2 for
            // manual.
            CamUi SelectCamUi = frame.SelectedCam;
            if (SelectCamUi == null)
                return;
            VideoParam videoParam = frame.VideoParam;
            CheckBox ck = sender as CheckBox;
            bool isChecked = ck.Checked;
            int flag = 0;
            int r = 0;
            int g = 0;
            int b = 0;
            // When checked, flag 1 is sent together with r, g and b still at 0, and the three
            // colour sliders are disabled.
            if (isChecked)
            {
                flag = 1;
                videoParam.TeB.Enabled = videoParam.TeG.Enabled = videoParam.TeR.Enabled = false;
            }
            else
            {
                // When unchecked, the device's current R, G and B are read first, so the sliders
                // start from what automatic mode had chosen. The flag returned by the read is then
                // replaced with 2.
                oDshowEx.GetDevicePropertyEx(SelectCamUi.DevPtr, 0, 107, ref r, ref g, ref b, ref flag, "");
                flag = 2;
                // TeR_660_ValueChaned serves all three colour sliders. It is detached around each
                // Value assignment so that filling the sliders does not send partial triples to
                // the device.
                videoParam.TeR.TrackValueChaned -= new EventHandler(TeR_660_ValueChaned);
                videoParam.TeR.Value = r;
                videoParam.TeR.TrackValueChaned += new EventHandler(TeR_660_ValueChaned);
                videoParam.TeG.TrackValueChaned -= new EventHandler(TeR_660_ValueChaned);
                videoParam.TeG.Value = g;
                videoParam.TeG.TrackValueChaned += new EventHandler(TeR_660_ValueChaned);
                videoParam.TeB.TrackValueChaned -= new EventHandler(TeR_660_ValueChaned);
                videoParam.TeB.Value = b;
                videoParam.TeB.TrackValueChaned += new EventHandler(TeR_660_ValueChaned);
                videoParam.TeB.Enabled = videoParam.TeG.Enabled = videoParam.TeR.Enabled = true;
            }

            // One write covers both states: flag 1 with zeros, or flag 2 with the values just read
            // back.
            oDshowEx.SetDevicePropertyEx(SelectCamUi.DevPtr, 0, 107, r, g, b, flag, "");
        }

        /// <summary>
        /// 手动调整白平衡R、G、B（660）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void TeR_660_ValueChaned(object sender, EventArgs e)
        {
            // Any change on R, G or B resends the full triple from the three sliders with flag 2.
            // Moving one slider therefore also reasserts the other two colour values and manual
            // mode.
            CamUi SelectCamUi = frame.SelectedCam;
            if (SelectCamUi == null)
                return;
            oDshowEx.SetDevicePropertyEx(SelectCamUi.DevPtr, 0, 107, videoParam.TeR.Value, videoParam.TeG.Value, videoParam.TeB.Value, 2, "");
        }

        /// <summary>
        /// 白平衡
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void TeWb_ValueChaned(object sender, EventArgs e)
        {
            // Wireless cameras wait 500 ms before the white-balance value is written; other
            // cameras get the value at once.
            CamUi SelectCamUi = frame.SelectedCam;
            if (SelectCamUi == null)
                return;

            if (frame.SelectedCam.IsDevice("wireless", "cam")) Delay(500);
            SelectCamUi.WhiteBalance.Val = (sender as TrackEditBarEx).Value;
        }

        /// <summary>
        /// 曝光（无线摄像头）因为iniFile执行太快，前面的视频参数好像没保存（所以延迟一下）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TeExposure_ValueChaned(object sender, EventArgs e)
        {
            CamUi SelectCamUi = frame.SelectedCam;
            if (SelectCamUi == null)
                return;
            // The wait applies to every WiFi camera, before any branch is chosen.
            if (IsWiFiCam)
            {
                Delay(500);
            }
            // Wireless cameras without G3 firmware take a slider position from 1 to 16, which is
            // mapped to an exposure value. Positions 1–8 go up in steps of 100, and 9–16 follow
            // the table: for example, position 12 sends 1150 and 16 sends 2050. Any other position
            // matches no case and nothing is written.
            if (frame.SelectedCam.IsDevice("wireless", "cam") && !IsG3_FW)
            {
                switch ((sender as TrackEditBarEx).Value)
                {
                    case 1:
                        SelectCamUi.Exposure.Val = 100;
                        break;
                    case 2:
                        SelectCamUi.Exposure.Val = 200;
                        break;
                    case 3:
                        SelectCamUi.Exposure.Val = 300;
                        break;
                    case 4:
                        SelectCamUi.Exposure.Val = 400;
                        break;
                    case 5:
                        SelectCamUi.Exposure.Val = 500;
                        break;
                    case 6:
                        SelectCamUi.Exposure.Val = 600;
                        break;
                    case 7:
                        SelectCamUi.Exposure.Val = 700;
                        break;
                    case 8:
                        SelectCamUi.Exposure.Val = 800;
                        break;
                    case 9:
                        SelectCamUi.Exposure.Val = 850;
                        break;
                    case 10:
                        SelectCamUi.Exposure.Val = 950;
                        break;
                    case 11:
                        SelectCamUi.Exposure.Val = 1050;
                        break;
                    case 12:
                        SelectCamUi.Exposure.Val = 1150;
                        break;
                    case 13:
                        SelectCamUi.Exposure.Val = 1300;
                        break;
                    case 14:
                        SelectCamUi.Exposure.Val = 1450;
                        break;
                    case 15:
                        SelectCamUi.Exposure.Val = 1700;
                        break;
                    case 16:
                        SelectCamUi.Exposure.Val = 2050;
                        break;
                }
            }
            else//dll
            {
                // For G3 firmware, Aperture is written as 327760 first. If Pan already equals the
                // slider value, the handler returns right after that write. Otherwise it writes
                // Aperture 80, moves Pan to the slider value, waits 500 ms, then writes Aperture
                // 327770 and saves the value.
                if (IsG3_FW)//G3根据Pan判断位置
                {
                    SelectCamUi.Aperture.Val = 327760;
                    if (SelectCamUi.Pan.Val == (sender as TrackEditBarEx).Value)
                        return;
                    SelectCamUi.Aperture.Val = 80;
                    // Pan is set to the slider value itself, so the Pan read-back below picks the
                    // ini key. If Val returns what was written, slider 1 stores "1" under the
                    // ShenWu key and slider 0 stores "0" under the GongYe key.
                    SelectCamUi.Pan.Val = (sender as TrackEditBarEx).Value;
                    Delay(500);
                    // The xw32 combination is tested before plain G3 because IsG3_FW is true for
                    // both; the else-if below handles only G3 without xw32.
                    if (IsG3_FW && is_wx32)//传送带G3神五
                    {
                        frame.SelectedCam.Aperture.Val = 327770;
                        // Pan 0, 1 and 2 pick the GongYe, ShenWu and ShenWu_2 keys, and the
                        // matching field is updated with the ini file. Any other Pan value saves
                        // nothing.
                        if (frame.SelectedCam.Pan.Val == 0)
                        {
                            oLang.WritePrivateProfileString("xw32", "xw32_GongYe_Exposure_Val", (sender as TrackEditBarEx).Value.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\" + "app\\" + frame.AppProductName + ".ini");
                            xw32_GongYe_Exposure_Val = (sender as TrackEditBarEx).Value;
                        }
                        else if (frame.SelectedCam.Pan.Val == 1)
                        {
                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_Exposure_Val", (sender as TrackEditBarEx).Value.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\" + "app\\" + frame.AppProductName + ".ini");
                            xw32_ShenWu_Exposure_Val = (sender as TrackEditBarEx).Value;
                        }
                        else if (frame.SelectedCam.Pan.Val == 2)
                        {
                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_Exposure_Val", (sender as TrackEditBarEx).Value.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\" + "app\\" + frame.AppProductName + ".ini");
                            xw32_ShenWu_2_Exposure_Val = (sender as TrackEditBarEx).Value;
                        }
                    }
                    else if (IsG3_FW)//G3
                    {
                        frame.SelectedCam.Aperture.Val = 327770;
                        // The same Pan-to-key mapping, written to the "G3" section and the G3_
                        // fields.
                        if (frame.SelectedCam.Pan.Val == 0)
                        {
                            oLang.WritePrivateProfileString("G3", "G3_GongYe_Exposure_Val", (sender as TrackEditBarEx).Value.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\" + "app\\" + frame.AppProductName + ".ini");
                            G3_GongYe_Exposure_Val = (sender as TrackEditBarEx).Value;
                        }
                        else if (frame.SelectedCam.Pan.Val == 1)
                        {
                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_Exposure_Val", (sender as TrackEditBarEx).Value.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\" + "app\\" + frame.AppProductName + ".ini");
                            G3_ShenWu_Exposure_Val = (sender as TrackEditBarEx).Value;
                        }
                        else if (frame.SelectedCam.Pan.Val == 2)
                        {
                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_Exposure_Val", (sender as TrackEditBarEx).Value.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\" + "app\\" + frame.AppProductName + ".ini");
                            G3_ShenWu_2_Exposure_Val = (sender as TrackEditBarEx).Value;
                        }
                    }
                }
                else
                {
                    // DLL cameras without G3 firmware get the slider value as the exposure value
                    // directly, with no mapping.
                    SelectCamUi.Exposure.Val = (sender as TrackEditBarEx).Value;
                }
            }
        }

        /// <summary>
        /// 自动对焦
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Ckautoaf_CheckedChanged(object sender, EventArgs e)
        {
            // Flag 1 turns automatic focus on and Flag 2 turns it off, matching the manual-focus
            // handler above.
            CamUi SelectCamUi = frame.SelectedCam;
            if (SelectCamUi == null)
                return;
            VideoParam videoParam = frame.VideoParam;
            CheckBox ck = sender as CheckBox;
            // For wireless cameras, the focus slider is disabled in both states, and the mode is
            // read from the Ckautoaf control rather than from the sender.
            if (SelectCamUi.IsDevice("wireless", "cam"))//无线摄像头自动对焦
            {
                videoParam.Teautoaf.Enabled = false;
                if (videoParam.Ckautoaf.Checked)
                {
                    SelectCamUi.Focus.Flag = 1;
                }
                else
                {
                    SelectCamUi.Focus.Flag = 2;
                }
            }
            else//dll摄像头
            {
                // For DLL cameras, the focus slider is refreshed from the camera's current focus
                // value. It is enabled only in manual mode, so automatic focus cannot be
                // overridden from the slider.
                SelectCamUi.Focus.Flag = ck.Checked ? 1 : 2;
                videoParam.Teautoaf.Value = SelectCamUi.Focus.Val;
                videoParam.Teautoaf.Enabled = !ck.Checked;
            }
        }
    }
}
