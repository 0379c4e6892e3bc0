using System;
using System.CodeDom.Compiler;
using System.Windows.Forms;
using Microsoft.Win32;
using Newtonsoft.Json;
using Veltetec.oComponent;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, System.Windows.Forms.IMessageFilter
    {
        /// <summary>
        /// Runs for both check and uncheck. Only the checked case does any work.
        /// </summary>
        private void RdShenWu_CheckedChanged(object sender, EventArgs e)
        {
            CamUi selectedCam = this.frame.SelectedCam;
            // With no camera selected, nothing changes, not even the mode flag or the
            // white-balance box.
            if (selectedCam == null)
            {
                return;
            }
            if (this.RdShenWu.Checked)
            {
                this.is_G3_ShenWu = true;
                this.G3_WBfanWeiBox.Visible = true;
                this.frame.SelectedCam.Aperture.Val = 0x64;
                this.frame.SelectedCam.Pan.Val = 2;
                selectedCam.Aperture.Val = 90;
                selectedCam.Pan.Val = 1;
                // On Wi-Fi, the current video parameters are read from the camera every time this
                // mode is chosen, before the first-run check below reads them again.
                if (this.IsWiFiCam)
                {
                    this.WifiCamreaGetVideoPaam();
                }
                // Setting rd7500 or rd4000 below raises CheckedChanged on that button and, if the
                // radios share a container, on whichever one Windows Forms unchecks. rdlowlight is
                // detached too for that reason, so the mode's own values are not overridden by the
                // white-balance handlers.
                this.rdlowlight.CheckedChanged -= new System.EventHandler(this.rdlowlight_CheckedChanged);
                this.rd7500.CheckedChanged -= new System.EventHandler(this.rd7500_CheckedChanged);
                this.rd4000.CheckedChanged -= new System.EventHandler(this.rd4000_CheckedChanged);
                // The white-balance radios follow Pan: 1 checks rd7500 and 2 checks rd4000. Any
                // other value leaves both as they were.
                if (this.frame.SelectedCam.Pan.Val == 1)
                {
                    this.rd7500.Checked = true;
                }
                else if (this.frame.SelectedCam.Pan.Val == 2)
                {
                    this.rd4000.Checked = true;
                }
                // Each slider's Value is set programmatically below. With the handlers detached,
                // those assignments raise no TrackValueChaned in this form. Keep the code between
                // here and the matching += lines free of early returns, or the handlers stay
                // detached.
                this.videoParam.TeBrightness.TrackValueChaned -= new System.EventHandler(this.TeBrightness_ValueChaned);
                this.videoParam.TeContrast.TrackValueChaned -= new System.EventHandler(this.TeContrast_ValueChaned);
                this.videoParam.TeSaturation.TrackValueChaned -= new System.EventHandler(this.TeSaturation_ValueChaned);
                this.videoParam.TeSharpeness.TrackValueChaned -= new System.EventHandler(this.TeSharpeness_ValueChaned);
                this.videoParam.TeGamma.TrackValueChaned -= new System.EventHandler(this.TeGamma_ValueChaned);
                // The flag is cleared before the camera read. If anything below throws, the
                // defaults check is not repeated here unless the flag is set again elsewhere.
                if (this.IsShenWu_first && this.IsWiFiCam)
                {
                    this.IsShenWu_first = false;
                    bool defaultsChanged = false;
                    // Only G3 firmware gets the defaults check. Other Wi-Fi cameras skip it but
                    // still consume the first-run flag.
                    if (this.IsG3_FW && !this.is_wx32)
                    {
                        this.WifiCamreaGetVideoPaam();
                        // This uses the first entry only, so wifiCameraVideoParm must hold at
                        // least one entry after the read above.
                        this.G3_ShenWu_Brightness_DefalutVal = this.wifiCameraVideoParm[0].Brightness;
                        this.G3_ShenWu_Contrast_DefalutVal = this.wifiCameraVideoParm[0].Contrast;
                        this.G3_ShenWu_Saturation_DefalutVal = this.wifiCameraVideoParm[0].Saturation;
                        this.G3_ShenWu_Sharpness_DefalutVal = this.wifiCameraVideoParm[0].Sharpness;
                        this.G3_ShenWu_Gamma_DefalutVal = this.wifiCameraVideoParm[0].Gamma;
                        this.G3_ShenWu_Gain_DefalutVal = this.wifiCameraVideoParm[0].Gain;
                        // Settings live in one ini file per AppProductName under setting\app.
                        // Defaults are kept in section VideoParam, and the user's values in a
                        // section named for the firmware.
                        string savedBrightness = oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_Brightness_DefalutVal", (AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + this.frame.AppProductName) + ".ini");
                        string savedContrast = oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_Contrast_DefalutVal", (AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + this.frame.AppProductName) + ".ini");
                        string savedSaturation = oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_Saturation_DefalutVal", (AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + this.frame.AppProductName) + ".ini");
                        string savedSharpness = oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_Sharpness_DefalutVal", (AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + this.frame.AppProductName) + ".ini");
                        string savedGamma = oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_Gamma_DefalutVal", (AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + this.frame.AppProductName) + ".ini");
                        string savedGain = oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_Gain_DefalutVal", (AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + this.frame.AppProductName) + ".ini");
                        // The saved defaults are compared as text against ToString of the values
                        // just read, the same form written below. Any one of the six differing
                        // counts as changed. For example, a saved "50" and a camera gamma of 50
                        // match, and nothing is rewritten.
                        if (((((savedBrightness != this.G3_ShenWu_Brightness_DefalutVal.ToString()) || (savedContrast != this.G3_ShenWu_Contrast_DefalutVal.ToString())) || (savedSaturation != this.G3_ShenWu_Saturation_DefalutVal.ToString())) || ((savedSharpness != this.G3_ShenWu_Sharpness_DefalutVal.ToString()) || (savedGamma != this.G3_ShenWu_Gamma_DefalutVal.ToString()))) || (savedGain != this.G3_ShenWu_Gain_DefalutVal.ToString()))
                        {
                            defaultsChanged = true;
                        }
                        // The saved G3 values are reset to the camera's defaults, with auto white
                        // balance and auto exposure on and B, R and Exposure at 0. The new
                        // defaults are recorded in VideoParam only afterwards. If this stops
                        // midway, the stored defaults still differ, so the reset repeats on the
                        // next first run.
                        if (defaultsChanged)
                        {
                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_Brightness_Val", this.G3_ShenWu_Brightness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + this.frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_Contrast_Val", this.G3_ShenWu_Contrast_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + this.frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_Saturation_Val", this.G3_ShenWu_Saturation_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + this.frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_Sharpness_Val", this.G3_ShenWu_Sharpness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + this.frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_Gamma_Val", this.G3_ShenWu_Gamma_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + this.frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_Gain_Val", this.G3_ShenWu_Gain_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + this.frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_autoWhiteBalance_Val", "true", AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + this.frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_B_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + this.frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_R_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + this.frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_autoExposure_Val", "true", AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + this.frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_Exposure_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + this.frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_Brightness_DefalutVal", this.G3_ShenWu_Brightness_DefalutVal.ToString(), (AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + this.frame.AppProductName) + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_Contrast_DefalutVal", this.G3_ShenWu_Contrast_DefalutVal.ToString(), (AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + this.frame.AppProductName) + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_Saturation_DefalutVal", this.G3_ShenWu_Saturation_DefalutVal.ToString(), (AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + this.frame.AppProductName) + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_Sharpness_DefalutVal", this.G3_ShenWu_Sharpness_DefalutVal.ToString(), (AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + this.frame.AppProductName) + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_Gamma_DefalutVal", this.G3_ShenWu_Gamma_DefalutVal.ToString(), (AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + this.frame.AppProductName) + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_Gain_DefalutVal", this.G3_ShenWu_Gain_DefalutVal.ToString(), (AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + this.frame.AppProductName) + ".ini");
                        }
                    }
                    else if (this.IsG3_FW && this.is_wx32)
                    {
                        this.WifiCamreaGetVideoPaam();
                        // The chained assignment stores each camera default in both the xw32 and
                        // G3 fields. Only the xw32 keys are compared and written in this branch.
                        this.xw32_ShenWu_Brightness_DefalutVal = this.G3_ShenWu_Brightness_DefalutVal = this.wifiCameraVideoParm[0].Brightness;
                        this.xw32_ShenWu_Contrast_DefalutVal = this.G3_ShenWu_Contrast_DefalutVal = this.wifiCameraVideoParm[0].Contrast;
                        this.xw32_ShenWu_Saturation_DefalutVal = this.G3_ShenWu_Saturation_DefalutVal = this.wifiCameraVideoParm[0].Saturation;
                        this.xw32_ShenWu_Sharpness_DefalutVal = this.G3_ShenWu_Sharpness_DefalutVal = this.wifiCameraVideoParm[0].Sharpness;
                        this.xw32_ShenWu_Gamma_DefalutVal = this.G3_ShenWu_Gamma_DefalutVal = this.wifiCameraVideoParm[0].Gamma;
                        this.xw32_ShenWu_Gain_DefalutVal = this.G3_ShenWu_Gain_DefalutVal = this.wifiCameraVideoParm[0].Gain;
                        string savedBrightness = oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_Brightness_DefalutVal", (AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + this.frame.AppProductName) + ".ini");
                        string savedContrast = oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_Contrast_DefalutVal", (AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + this.frame.AppProductName) + ".ini");
                        string savedSaturation = oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_Saturation_DefalutVal", (AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + this.frame.AppProductName) + ".ini");
                        string savedSharpness = oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_Sharpness_DefalutVal", (AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + this.frame.AppProductName) + ".ini");
                        string savedGamma = oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_Gamma_DefalutVal", (AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + this.frame.AppProductName) + ".ini");
                        string savedGain = oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_Gain_DefalutVal", (AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + this.frame.AppProductName) + ".ini");
                        if (((((savedBrightness != this.xw32_ShenWu_Brightness_DefalutVal.ToString()) || (savedContrast != this.xw32_ShenWu_Contrast_DefalutVal.ToString())) || (savedSaturation != this.xw32_ShenWu_Saturation_DefalutVal.ToString())) || ((savedSharpness != this.xw32_ShenWu_Sharpness_DefalutVal.ToString()) || (savedGamma != this.xw32_ShenWu_Gamma_DefalutVal.ToString()))) || (savedGain != this.xw32_ShenWu_Gain_DefalutVal.ToString()))
                        {
                            defaultsChanged = true;
                        }
                        if (defaultsChanged)
                        {
                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_Brightness_Val", this.xw32_ShenWu_Brightness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + this.frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_Contrast_Val", this.xw32_ShenWu_Contrast_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + this.frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_Saturation_Val", this.xw32_ShenWu_Saturation_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + this.frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_Sharpness_Val", this.xw32_ShenWu_Sharpness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + this.frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_Gamma_Val", this.xw32_ShenWu_Gamma_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + this.frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_Gain_Val", this.xw32_ShenWu_Gain_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + this.frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_autoWhiteBalance_Val", "true", AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + this.frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_B_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + this.frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_R_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + this.frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_autoExposure_Val", "true", AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + this.frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_Exposure_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + @".\setting\app\" + this.frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_Brightness_DefalutVal", this.xw32_ShenWu_Brightness_DefalutVal.ToString(), (AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + this.frame.AppProductName) + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_Contrast_DefalutVal", this.xw32_ShenWu_Contrast_DefalutVal.ToString(), (AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + this.frame.AppProductName) + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_Saturation_DefalutVal", this.xw32_ShenWu_Saturation_DefalutVal.ToString(), (AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + this.frame.AppProductName) + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_Sharpness_DefalutVal", this.xw32_ShenWu_Sharpness_DefalutVal.ToString(), (AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + this.frame.AppProductName) + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_Gamma_DefalutVal", this.xw32_ShenWu_Gamma_DefalutVal.ToString(), (AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + this.frame.AppProductName) + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_Gain_DefalutVal", this.xw32_ShenWu_Gain_DefalutVal.ToString(), (AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + this.frame.AppProductName) + ".ini");
                        }
                    }
                }
                // Roll is set to 1 for this mode except when Is_FenGuangXi holds.
                if (!this.Is_FenGuangXi)
                {
                    selectedCam.Roll.Val = 1;
                }
                // For a Wi-Fi camera, only Brightness and Gamma are written to selectedCam here.
                // Contrast, Saturation, Sharpness and the TeBrightness slider value are set on the
                // sliders alone, while their handlers are detached.
                if (this.IsWiFiCam)
                {
                    if (this.IsG3_FW && this.is_wx32)
                    {
                        this.videoParam.TeBrightness.Value = this.xw32_ShenWu_Gain_Val;
                        this.videoParam.TeContrast.Value = this.xw32_ShenWu_Contrast_Val;
                        this.videoParam.TeSaturation.Value = this.xw32_ShenWu_Saturation_Val;
                        this.videoParam.TeSharpeness.Value = this.xw32_ShenWu_Sharpness_Val;
                        selectedCam.Brightness.Val = this.xw32_ShenWu_Brightness_Val;
                        // A property assignment yields the assigned value, so the slider gets
                        // exactly what was written to Gamma.Val, not a value read back from the
                        // camera.
                        this.videoParam.TeGamma.Value = selectedCam.Gamma.Val = this.xw32_ShenWu_Gamma_Val;
                    }
                    else
                    {
                        this.videoParam.TeBrightness.Value = this.G3_ShenWu_Gain_Val;
                        this.videoParam.TeContrast.Value = this.G3_ShenWu_Contrast_Val;
                        this.videoParam.TeSaturation.Value = this.G3_ShenWu_Saturation_Val;
                        this.videoParam.TeSharpeness.Value = this.G3_ShenWu_Sharpness_Val;
                        selectedCam.Brightness.Val = this.G3_ShenWu_Brightness_Val;
                        this.videoParam.TeGamma.Value = selectedCam.Gamma.Val = this.G3_ShenWu_Gamma_Val;
                    }
                }
                else
                {
                    // Without Wi-Fi, each value goes to the camera control and its slider
                    // together, through the same chained assignment.
                    if (this.IsG3_FW && this.is_wx32)
                    {
                        this.videoParam.TeBrightness.Value = selectedCam.Gain.Val = this.xw32_ShenWu_Gain_Val;
                        this.videoParam.TeContrast.Value = selectedCam.Contrast.Val = this.xw32_ShenWu_Contrast_Val;
                        this.videoParam.TeSaturation.Value = selectedCam.Saturation.Val = this.xw32_ShenWu_Saturation_Val;
                        this.videoParam.TeSharpeness.Value = selectedCam.Sharpness.Val = this.xw32_ShenWu_Sharpness_Val;
                        selectedCam.Brightness.Val = this.xw32_ShenWu_Brightness_Val;
                        this.videoParam.TeGamma.Value = selectedCam.Gamma.Val = this.xw32_ShenWu_Gamma_Val;
                    }
                    else
                    {
                        this.videoParam.TeBrightness.Value = selectedCam.Gain.Val = this.G3_ShenWu_Gain_Val;
                        this.videoParam.TeContrast.Value = selectedCam.Contrast.Val = this.G3_ShenWu_Contrast_Val;
                        this.videoParam.TeSaturation.Value = selectedCam.Saturation.Val = this.G3_ShenWu_Saturation_Val;
                        this.videoParam.TeSharpeness.Value = selectedCam.Sharpness.Val = this.G3_ShenWu_Sharpness_Val;
                        selectedCam.Brightness.Val = this.G3_ShenWu_Brightness_Val;
                        this.videoParam.TeGamma.Value = selectedCam.Gamma.Val = this.G3_ShenWu_Gamma_Val;
                    }
                }
                // Every += here must pair with one -= above. Removing a handler that isn't
                // attached does nothing, but an extra += makes that handler run twice per change.
                this.videoParam.TeGamma.TrackValueChaned += new System.EventHandler(this.TeGamma_ValueChaned);
                this.videoParam.TeBrightness.TrackValueChaned += new System.EventHandler(this.TeBrightness_ValueChaned);
                this.videoParam.TeContrast.TrackValueChaned += new System.EventHandler(this.TeContrast_ValueChaned);
                this.videoParam.TeSaturation.TrackValueChaned += new System.EventHandler(this.TeSaturation_ValueChaned);
                this.videoParam.TeSharpeness.TrackValueChaned += new System.EventHandler(this.TeSharpeness_ValueChaned);
                this.rd4000.CheckedChanged += new System.EventHandler(this.rd4000_CheckedChanged);
                this.rd7500.CheckedChanged += new System.EventHandler(this.rd7500_CheckedChanged);
                this.rdlowlight.CheckedChanged += new System.EventHandler(this.rdlowlight_CheckedChanged);
            }
        }
    }
}
