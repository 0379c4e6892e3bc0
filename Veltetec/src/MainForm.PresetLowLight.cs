using System;
using System.Windows.Forms;
using Veltetec.oComponent;
using Veltetec.oTool;
using System.Net.Mail;
using Newtonsoft.Json.Linq;


using AxKoDrawLib;
using KoDrawLib;

using AppSetZentatoId;


using System.Data;
using Microsoft.Win32;
using DataTable = System.Data.DataTable;
using DataRow = System.Data.DataRow;
using System.Media;
using System.Drawing.Imaging;
using Message = System.Windows.Forms.Message;


namespace Veltetec
{
    public partial class MainForm
    {


        /// <summary>
        /// Applies the low-light preset when this radio becomes checked. Unchecking does nothing,
        /// and nothing happens without a selected camera.
        /// </summary>
        private void rdlowlight_CheckedChanged(object sender, EventArgs e)
        {
            CamUi cam = frame.SelectedCam;
            if (cam == null) return;
            RadioButton mRadio = sender as RadioButton;
            if (mRadio.Checked)
            {

                frame.SelectedCam.Aperture.Val = 100;
                frame.SelectedCam.Pan.Val = 2;
                cam.Aperture.Val = 90;
                cam.Pan.Val = 1;


                ((RadioButton)rdlowlight).CheckedChanged -= new EventHandler(rdlowlight_CheckedChanged);
                ((RadioButton)rd7500).CheckedChanged -= new EventHandler(rd7500_CheckedChanged);
                ((RadioButton)rd4000).CheckedChanged -= new EventHandler(rd4000_CheckedChanged);
                ((RadioButton)rdlowlight).Checked = true;
                // Detach the slider handlers so the values assigned below don't each fire
                // TeX_ValueChaned and push a second write to the camera. The radio handlers above
                // are detached for the same reason, so that setting Checked does not re-enter this
                // method. Every detach here must have a matching attach at the end; an unpaired
                // attach would make the handler fire twice per change.
                videoParam.TeBrightness.TrackValueChaned -= new EventHandler(TeBrightness_ValueChaned);
                videoParam.TeContrast.TrackValueChaned -= new EventHandler(TeContrast_ValueChaned);
                videoParam.TeSaturation.TrackValueChaned -= new EventHandler(TeSaturation_ValueChaned);
                videoParam.TeSharpeness.TrackValueChaned -= new EventHandler(TeSharpeness_ValueChaned);
                videoParam.TeGamma.TrackValueChaned -= new EventHandler(TeGamma_ValueChaned);

                // Defaults are read only on the first low-light selection of a WiFi camera. The
                // flag is cleared before reading, so later selections reuse the stored default
                // fields and never query the camera again. When IsG3_FW is false, the flag is
                // still cleared and nothing is read.
                if (IsShenWu_first && IsWiFiCam == true)
                {
                    IsShenWu_first = false;
                    Boolean is_set = false;
                    if (IsG3_FW == true && is_wx32 == false)
                    {


                        // Refreshes wifiCameraVideoParm from the camera. Only element 0 is used,
                        // so at least one entry must be present afterwards.
                        WifiCamreaGetVideoPaam();
                        G3_ShenWu_Brightness_DefalutVal = wifiCameraVideoParm[0].Brightness;
                        G3_ShenWu_Contrast_DefalutVal = wifiCameraVideoParm[0].Contrast;
                        G3_ShenWu_Saturation_DefalutVal = wifiCameraVideoParm[0].Saturation;
                        G3_ShenWu_Sharpness_DefalutVal = wifiCameraVideoParm[0].Sharpness;
                        G3_ShenWu_Gamma_DefalutVal = wifiCameraVideoParm[0].Gamma;
                        G3_ShenWu_Gain_DefalutVal = wifiCameraVideoParm[0].Gain;

                        string g3_brightness, g3_Contrast, g3_Saturation, g3_Sharpness, g3_Gamma, g3_Gain;
                        // Reads back the defaults saved on an earlier run from the product's INI
                        // file under [VideoParam].
                        g3_brightness = oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_Brightness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                        g3_Contrast = oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_Contrast_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                        g3_Saturation = oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_Saturation_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                        g3_Sharpness = oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_Sharpness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                        g3_Gamma = oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_Gamma_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                        g3_Gain = oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_Gain_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");

                        // The comparison is textual: the INI string must equal ToString() of the
                        // camera value exactly, so "050" and 50 count as different. Any one
                        // mismatch out of the six rewrites all of them.
                        if (g3_brightness != G3_ShenWu_Brightness_DefalutVal.ToString() || g3_Contrast != G3_ShenWu_Contrast_DefalutVal.ToString() || g3_Saturation != G3_ShenWu_Saturation_DefalutVal.ToString() || g3_Sharpness != G3_ShenWu_Sharpness_DefalutVal.ToString() || g3_Gamma != G3_ShenWu_Gamma_DefalutVal.ToString() || g3_Gain != G3_ShenWu_Gain_DefalutVal.ToString())
                        {
                            is_set = true;
                        }

                        // The [G3] preset values are reset to the camera defaults, with auto white
                        // balance and auto exposure on and B, R and exposure at 0. The defaults
                        // are then stored under [VideoParam], so the next comparison matches and
                        // the file is not rewritten again.
                        if (is_set)
                        {
                            //G3
                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_Brightness_Val", G3_ShenWu_Brightness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_Contrast_Val", G3_ShenWu_Contrast_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_Saturation_Val", G3_ShenWu_Saturation_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_Sharpness_Val", G3_ShenWu_Sharpness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_Gamma_Val", G3_ShenWu_Gamma_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_Gain_Val", G3_ShenWu_Gain_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");

                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_autoWhiteBalance_Val", "true", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_B_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_R_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_autoExposure_Val", "true", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_Exposure_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");

                            oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_Brightness_DefalutVal", G3_ShenWu_Brightness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_Contrast_DefalutVal", G3_ShenWu_Contrast_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_Saturation_DefalutVal", G3_ShenWu_Saturation_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_Sharpness_DefalutVal", G3_ShenWu_Sharpness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_Gamma_DefalutVal", G3_ShenWu_Gamma_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_Gain_DefalutVal", G3_ShenWu_Gain_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                        }



                    }
                    else if (IsG3_FW == true && is_wx32 == true)
                    {
                        WifiCamreaGetVideoPaam();
                        // The chained assignment stores the same camera value in both the xw32 and
                        // the G3 default fields, so in this mode the G3 defaults also hold the
                        // xw32 camera's values. Only the xw32 keys are compared and written.
                        xw32_ShenWu_Brightness_DefalutVal = G3_ShenWu_Brightness_DefalutVal = wifiCameraVideoParm[0].Brightness;
                        xw32_ShenWu_Contrast_DefalutVal = G3_ShenWu_Contrast_DefalutVal = wifiCameraVideoParm[0].Contrast;
                        xw32_ShenWu_Saturation_DefalutVal = G3_ShenWu_Saturation_DefalutVal = wifiCameraVideoParm[0].Saturation;
                        xw32_ShenWu_Sharpness_DefalutVal = G3_ShenWu_Sharpness_DefalutVal = wifiCameraVideoParm[0].Sharpness;
                        xw32_ShenWu_Gamma_DefalutVal = G3_ShenWu_Gamma_DefalutVal = wifiCameraVideoParm[0].Gamma;
                        xw32_ShenWu_Gain_DefalutVal = G3_ShenWu_Gain_DefalutVal = wifiCameraVideoParm[0].Gain;

                        string xw_brightness, xw_Contrast, xw_Saturation, xw_Sharpness, xw_Gamma, xw_Gain;
                        xw_brightness = oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_Brightness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                        xw_Contrast = oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_Contrast_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                        xw_Saturation = oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_Saturation_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                        xw_Sharpness = oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_Sharpness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                        xw_Gamma = oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_Gamma_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                        xw_Gain = oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_Gain_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");

                        if (xw_brightness != xw32_ShenWu_Brightness_DefalutVal.ToString() || xw_Contrast != xw32_ShenWu_Contrast_DefalutVal.ToString() || xw_Saturation != xw32_ShenWu_Saturation_DefalutVal.ToString() || xw_Sharpness != xw32_ShenWu_Sharpness_DefalutVal.ToString() || xw_Gamma != xw32_ShenWu_Gamma_DefalutVal.ToString() || xw_Gain != xw32_ShenWu_Gain_DefalutVal.ToString())
                        {
                            is_set = true;
                        }

                        if (is_set)
                        {
                            //xw32
                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_Brightness_Val", xw32_ShenWu_Brightness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_Contrast_Val", xw32_ShenWu_Contrast_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_Saturation_Val", xw32_ShenWu_Saturation_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_Sharpness_Val", xw32_ShenWu_Sharpness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_Gamma_Val", xw32_ShenWu_Gamma_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_Gain_Val", xw32_ShenWu_Gain_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");

                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_autoWhiteBalance_Val", "true", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_B_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_R_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_autoExposure_Val", "true", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_Exposure_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");

                            oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_Brightness_DefalutVal", xw32_ShenWu_Brightness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_Contrast_DefalutVal", xw32_ShenWu_Contrast_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_Saturation_DefalutVal", xw32_ShenWu_Saturation_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_Sharpness_DefalutVal", xw32_ShenWu_Sharpness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_Gamma_DefalutVal", xw32_ShenWu_Gamma_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_Gain_DefalutVal", xw32_ShenWu_Gain_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                        }

                    }





                }



                #region 4.0 不分分光储存视频参数屏蔽

                // Roll is forced to 1 only when Is_FenGuangXi is false.
                if (!Is_FenGuangXi)
                    cam.Roll.Val = 1;
                #endregion 不分分光储存视频参数屏蔽
                // The values applied here are the *_Val fields, not the defaults just read. This
                // method never assigns those fields, so they hold whatever was set before it ran.
                if (IsWiFiCam == true)
                {

                    // In this branch only Brightness and Gamma are written to the camera.
                    // Contrast, saturation and sharpness are written only to the sliders, whose
                    // handlers are detached at this point.
                    if (IsG3_FW == true && is_wx32 == true)
                    {

                        //xw32
                        videoParam.TeBrightness.Value = xw32_ShenWu_Gain_Val;
                        videoParam.TeContrast.Value = xw32_ShenWu_Contrast_Val;
                        videoParam.TeSaturation.Value = xw32_ShenWu_Saturation_Val;
                        videoParam.TeSharpeness.Value = xw32_ShenWu_Sharpness_Val;
                        cam.Brightness.Val = xw32_ShenWu_Brightness_Val;
                        videoParam.TeGamma.Value = cam.Gamma.Val = xw32_ShenWu_Gamma_Val;
                    }
                    else
                    {
                        //G3
                        videoParam.TeBrightness.Value = cam.Gain.Val = G3_ShenWu_Gain_Val;
                        // The camera is written first and the slider then gets the same value. A
                        // chain like this keeps the two from differing.
                        videoParam.TeContrast.Value = cam.Contrast.Val = G3_ShenWu_Contrast_Val;
                        videoParam.TeSaturation.Value = cam.Saturation.Val = G3_ShenWu_Saturation_Val;
                        videoParam.TeSharpeness.Value = cam.Sharpness.Val = G3_ShenWu_Sharpness_Val;
                        // Brightness goes only to the camera. The brightness slider carries the
                        // gain value assigned just above.
                        cam.Brightness.Val = G3_ShenWu_Brightness_Val;
                        videoParam.TeGamma.Value = cam.Gamma.Val = G3_ShenWu_Gamma_Val;
                    }

                }
                else
                {

                    // A non-WiFi camera never takes part in the default capture above. It gets the
                    // same preset fields in the same order, writing to the camera before updating
                    // each slider.
                    if (IsG3_FW == true && is_wx32 == true)
                    {
                        //xw32
                        videoParam.TeBrightness.Value = cam.Gain.Val = xw32_ShenWu_Gain_Val;
                        videoParam.TeContrast.Value = cam.Contrast.Val = xw32_ShenWu_Contrast_Val;

                        videoParam.TeSaturation.Value = cam.Saturation.Val = xw32_ShenWu_Saturation_Val;
                        videoParam.TeSharpeness.Value = cam.Sharpness.Val = xw32_ShenWu_Sharpness_Val;
                        cam.Brightness.Val = xw32_ShenWu_Brightness_Val;
                        videoParam.TeGamma.Value = cam.Gamma.Val = xw32_ShenWu_Gamma_Val;
                    }
                    else
                    {
                        //G3
                        videoParam.TeBrightness.Value = cam.Gain.Val = G3_ShenWu_Gain_Val;
                        videoParam.TeContrast.Value = cam.Contrast.Val = G3_ShenWu_Contrast_Val;
                        videoParam.TeSaturation.Value = cam.Saturation.Val = G3_ShenWu_Saturation_Val;
                        videoParam.TeSharpeness.Value = cam.Sharpness.Val = G3_ShenWu_Sharpness_Val;
                        cam.Brightness.Val = G3_ShenWu_Brightness_Val;
                        videoParam.TeGamma.Value = cam.Gamma.Val = G3_ShenWu_Gamma_Val;
                    }



                }


                // Handlers are reattached only after every value has been set, so nothing assigned
                // above echoes back to the camera. The early return and the unchecked path never
                // detached anything, so attach and detach stay balanced.
                videoParam.TeGamma.TrackValueChaned += new EventHandler(TeGamma_ValueChaned);
                videoParam.TeBrightness.TrackValueChaned += new EventHandler(TeBrightness_ValueChaned);
                videoParam.TeContrast.TrackValueChaned += new EventHandler(TeContrast_ValueChaned);
                videoParam.TeSaturation.TrackValueChaned += new EventHandler(TeSaturation_ValueChaned);
                videoParam.TeSharpeness.TrackValueChaned += new EventHandler(TeSharpeness_ValueChaned);
                ((RadioButton)rd4000).CheckedChanged += new EventHandler(rd4000_CheckedChanged);
                ((RadioButton)rd7500).CheckedChanged += new EventHandler(rd7500_CheckedChanged);
                ((RadioButton)rdlowlight).CheckedChanged += new EventHandler(rdlowlight_CheckedChanged);
            }
        }
    }
}
