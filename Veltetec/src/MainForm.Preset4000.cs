/*
 * Handles a check-state change of the rd4000 radio button and applies a fixed camera preset to the
 * selected camera. When the button becomes checked, it writes fixed Aperture and Pan values. On
 * the first pass with a Wi-Fi camera, it pulls live video parameters through
 * WifiCamreaGetVideoPaam, compares them with copies kept in a per-product ini file and, on any
 * difference, rewrites that copy plus a set of escaped-key entries. It then may enable Roll, syncs
 * the radio buttons rdlowlight, rd7500 and rd4000, and pushes either the xw32_ or the G3_ preset
 * fields into the video-parameter track bars and the camera. State shared with the rest of the
 * form includes IsShenWu_2_first, IsWiFiCam, IsG3_FW, is_wx32, the wifiCameraVideoParm array and
 * the many preset fields.
 */
using System;
using System.Windows.Forms;

using AxKoDrawLib;

using Veltetec.oTool;
using Veltetec.oComponent;


using System.Net.Sockets;

using System.Runtime.Serialization.Json;
using System.IO.MemoryMappedFiles;
using System.Runtime.Serialization.Formatters.Binary;

using System.Timers;
using System.Xml.XPath;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, System.Windows.Forms.IMessageFilter
    {
        /// <summary>
        /// 根据倍数变换控件按钮
        /// </summary>
        private void rd4000_CheckedChanged(object sender, EventArgs e)
        {
            //控制倍数变条件
            CamUi cam = frame.SelectedCam;
            // Returning here before any write means a change with no selected camera leaves the
            // camera, the ini file and the first-run flag untouched.
            if (cam == null) return;

            // sender is taken as the RadioButton that raised the event.
            RadioButton r = sender as RadioButton;
            // CheckedChanged also fires when the button becomes unchecked; that case skips
            // everything below, so only the transition to checked does work.
            if (r.Checked)
            {
                // Aperture and Pan are each written twice, first through frame.SelectedCam and
                // then through cam, and the second pair (90 and 2) is written last.
                frame.SelectedCam.Aperture.Val = 100; //关闭环境光
                frame.SelectedCam.Pan.Val = 3;        //关闭高低通
                cam.Aperture.Val = 90;    //去掉环境光衰减
                // The Pan value left here is what the radio-button sync further down reads back: 2
                // leads to rd4000 being checked, and 1 would lead to rd7500.
                cam.Pan.Val = 2;          //去掉高低通衰减
                // The first-run block needs both IsShenWu_2_first and IsWiFiCam; with a non-Wi-Fi
                // camera the flag stays set, so the block can still run later once a Wi-Fi camera
                // is in use.
                if (IsShenWu_2_first && IsWiFiCam)
                {
                    // The flag is cleared before the firmware checks, so even when IsG3_FW is
                    // false and neither branch runs, the pass is not repeated unless the flag is
                    // set true again.
                    IsShenWu_2_first = false;
                    // Stays false unless one of the six compared values differs from its ini copy;
                    // it gates every ini write in whichever branch runs.
                    bool iswrite = false;
                    // Taken for IsG3_FW with is_wx32 false; the branch below covers IsG3_FW with
                    // is_wx32 true.
                    if (IsG3_FW && !is_wx32)  //如果是G3方案
                    {
                        // Called before wifiCameraVideoParm[0] is read, so the six fields below
                        // take whatever the array holds after this call.
                        WifiCamreaGetVideoPaam();
                        // Only element 0 of wifiCameraVideoParm is used; these camera values
                        // replace the G3_ default fields, which then feed both the comparison and
                        // the ini writes.
                        G3_ShenWu_2_Brightness_DefalutVal = wifiCameraVideoParm[0].Brightness;
                        G3_ShenWu_2_Contrast_DefalutVal = wifiCameraVideoParm[0].Contrast;
                        G3_ShenWu_2_Saturation_DefalutVal = wifiCameraVideoParm[0].Saturation;
                        G3_ShenWu_2_Sharpness_DefalutVal = wifiCameraVideoParm[0].Sharpness;
                        G3_ShenWu_2_Gamma_DefalutVal = wifiCameraVideoParm[0].Gamma;
                        G3_ShenWu_2_Gain_DefalutVal = wifiCameraVideoParm[0].Gain;

                        // Stored copies come from section VideoParam of SettingIniFilePath +
                        // \setting\app\ + AppProductName + .ini, one key per field, each key
                        // spelled like its field name.
                        string G3_ShenWu_2_Brightness_DefalutVal_str = oLang.oReadStringFromIni("VideoParam",
                                    "G3_ShenWu_2_Brightness_DefalutVal",
                                    AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        string G3_ShenWu_2_Contrast_DefalutVal_str = oLang.oReadStringFromIni("VideoParam",
                                    "G3_ShenWu_2_Contrast_DefalutVal",
                                    AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        string G3_ShenWu_2_Saturation_DefalutVal_str = oLang.oReadStringFromIni("VideoParam",
                                    "G3_ShenWu_2_Saturation_DefalutVal",
                                    AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        string G3_ShenWu_2_Sharpness_DefalutVal_str = oLang.oReadStringFromIni("VideoParam",
                                    "G3_ShenWu_2_Sharpness_DefalutVal",
                                    AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        string G3_ShenWu_2_Gamma_DefalutVal_str = oLang.oReadStringFromIni("VideoParam",
                                    "G3_ShenWu_2_Gamma_DefalutVal",
                                    AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        // Gain is the last of the six stored copies read before the comparison.
                        string G3_ShenWu_2_Gain_DefalutVal_str = oLang.oReadStringFromIni("VideoParam",
                                    "G3_ShenWu_2_Gain_DefalutVal",
                                    AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");

                        // Comparison is by string. A stored "50" matches a camera value of 50,
                        // while "050" does not. If Gamma reads 120 and the ini holds "100", this
                        // test is true even when the other five match.
                        if (G3_ShenWu_2_Brightness_DefalutVal_str != G3_ShenWu_2_Brightness_DefalutVal.ToString()
                            || G3_ShenWu_2_Contrast_DefalutVal_str != G3_ShenWu_2_Contrast_DefalutVal.ToString()
                            || G3_ShenWu_2_Saturation_DefalutVal_str != G3_ShenWu_2_Saturation_DefalutVal.ToString()
                            || G3_ShenWu_2_Sharpness_DefalutVal_str != G3_ShenWu_2_Sharpness_DefalutVal.ToString()
                            || G3_ShenWu_2_Gamma_DefalutVal_str != G3_ShenWu_2_Gamma_DefalutVal.ToString()
                            || G3_ShenWu_2_Gain_DefalutVal_str != G3_ShenWu_2_Gain_DefalutVal.ToString())
                        {
                            // One mismatch is enough; the writes below are all-or-nothing, so a
                            // single changed value rewrites every entry.
                            iswrite = true;
                        }

                        // When all six match, nothing is written and control moves straight on to
                        // Roll and the UI.
                        if (iswrite)
                        {
                            // First of ten writes whose section, key and path are escaped
                            // literals; this one stores the Brightness value just read, and the
                            // next five store Contrast, Saturation, Sharpness, Gamma and Gain in
                            // that order.
                            oLang.WritePrivateProfileString("\u0047\u0033",
                                "\u0047\u0033\u005f\u0053\u0068\u0065\u006e\u0057\u0075\u005f\u0032\u005f\u0042\u0072\u0069\u0067\u0068\u0074\u006e\u0065\u0073\u0073\u005f\u0056\u0061\u006c",
                                G3_ShenWu_2_Brightness_DefalutVal.ToString(),
                                AppSetZentatoId.Variables.SettingIniFilePath + "\u002e\u005c\u0073\u0065\u0074\u0074\u0069\u006e\u0067\u005c\u0061\u0070\u0070\u005c" + frame.AppProductName + "\u002e\u0069\u006e\u0069");

                            // Stores the camera's Contrast under the same escaped section and path
                            // as the Brightness write.
                            oLang.WritePrivateProfileString("\u0047\u0033",
                                "\u0047\u0033\u005f\u0053\u0068\u0065\u006e\u0057\u0075\u005f\u0032\u005f\u0043\u006f\u006e\u0074\u0072\u0061\u0073\u0074\u005f\u0056\u0061\u006c",
                                G3_ShenWu_2_Contrast_DefalutVal.ToString(),
                                AppSetZentatoId.Variables.SettingIniFilePath + "\u002e\u005c\u0073\u0065\u0074\u0074\u0069\u006e\u0067\u005c\u0061\u0070\u0070\u005c" + frame.AppProductName + "\u002e\u0069\u006e\u0069");

                            // Stores the camera's Saturation.
                            oLang.WritePrivateProfileString("\u0047\u0033",
                                "\u0047\u0033\u005f\u0053\u0068\u0065\u006e\u0057\u0075\u005f\u0032\u005f\u0053\u0061\u0074\u0075\u0072\u0061\u0074\u0069\u006f\u006e\u005f\u0056\u0061\u006c",
                                G3_ShenWu_2_Saturation_DefalutVal.ToString(),
                                AppSetZentatoId.Variables.SettingIniFilePath + "\u002e\u005c\u0073\u0065\u0074\u0074\u0069\u006e\u0067\u005c\u0061\u0070\u0070\u005c" + frame.AppProductName + "\u002e\u0069\u006e\u0069");

                            // Stores the camera's Sharpness.
                            oLang.WritePrivateProfileString("\u0047\u0033",
                                "\u0047\u0033\u005f\u0053\u0068\u0065\u006e\u0057\u0075\u005f\u0032\u005f\u0053\u0068\u0061\u0072\u0070\u006e\u0065\u0073\u0073\u005f\u0056\u0061\u006c",
                                G3_ShenWu_2_Sharpness_DefalutVal.ToString(),
                                AppSetZentatoId.Variables.SettingIniFilePath + "\u002e\u005c\u0073\u0065\u0074\u0074\u0069\u006e\u0067\u005c\u0061\u0070\u0070\u005c" + frame.AppProductName + "\u002e\u0069\u006e\u0069");

                            // Stores the camera's Gamma.
                            oLang.WritePrivateProfileString("\u0047\u0033",
                                "\u0047\u0033\u005f\u0053\u0068\u0065\u006e\u0057\u0075\u005f\u0032\u005f\u0047\u0061\u006d\u006d\u0061\u005f\u0056\u0061\u006c",
                                G3_ShenWu_2_Gamma_DefalutVal.ToString(),
                                AppSetZentatoId.Variables.SettingIniFilePath + "\u002e\u005c\u0073\u0065\u0074\u0074\u0069\u006e\u0067\u005c\u0061\u0070\u0070\u005c" + frame.AppProductName + "\u002e\u0069\u006e\u0069");

                            // Stores the camera's Gain, the last camera-derived value in this
                            // escaped group.
                            oLang.WritePrivateProfileString("\u0047\u0033",
                                "\u0047\u0033\u005f\u0053\u0068\u0065\u006e\u0057\u0075\u005f\u0032\u005f\u0047\u0061\u0069\u006e\u005f\u0056\u0061\u006c",
                                G3_ShenWu_2_Gain_DefalutVal.ToString(),
                                AppSetZentatoId.Variables.SettingIniFilePath + "\u002e\u005c\u0073\u0065\u0074\u0074\u0069\u006e\u0067\u005c\u0061\u0070\u0070\u005c" + frame.AppProductName + "\u002e\u0069\u006e\u0069");

                            // From here on the stored values are fixed literals, not camera
                            // readings: "true" here and two writes later, "0" for the other three.
                            oLang.WritePrivateProfileString("\u0047\u0033",
                                "\u0047\u0033\u005f\u0053\u0068\u0065\u006e\u0057\u0075\u005f\u0032\u005f\u0061\u0075\u0074\u006f\u0057\u0068\u0069\u0074\u0065\u0042\u0061\u006c\u0061\u006e\u0063\u0065\u005f\u0056\u0061\u006c",
                                "true",
                                AppSetZentatoId.Variables.SettingIniFilePath + "\u002e\u005c\u0073\u0065\u0074\u0074\u0069\u006e\u0067\u005c\u0061\u0070\u0070\u005c" + frame.AppProductName + "\u002e\u0069\u006e\u0069");

                            // Fixed "0", not taken from wifiCameraVideoParm.
                            oLang.WritePrivateProfileString("\u0047\u0033",
                                "\u0047\u0033\u005f\u0053\u0068\u0065\u006e\u0057\u0075\u005f\u0032\u005f\u0042\u005f\u0056\u0061\u006c",
                                "0",
                                AppSetZentatoId.Variables.SettingIniFilePath + "\u002e\u005c\u0073\u0065\u0074\u0074\u0069\u006e\u0067\u005c\u0061\u0070\u0070\u005c" + frame.AppProductName + "\u002e\u0069\u006e\u0069");

                            // Fixed "0" as well.
                            oLang.WritePrivateProfileString("\u0047\u0033",
                                "\u0047\u0033\u005f\u0053\u0068\u0065\u006e\u0057\u0075\u005f\u0032\u005f\u0052\u005f\u0056\u0061\u006c",
                                "0",
                                AppSetZentatoId.Variables.SettingIniFilePath + "\u002e\u005c\u0073\u0065\u0074\u0074\u0069\u006e\u0067\u005c\u0061\u0070\u0070\u005c" + frame.AppProductName + "\u002e\u0069\u006e\u0069");

                            // Fixed "true".
                            oLang.WritePrivateProfileString("\u0047\u0033",
                                "\u0047\u0033\u005f\u0053\u0068\u0065\u006e\u0057\u0075\u005f\u0032\u005f\u0061\u0075\u0074\u006f\u0045\u0078\u0070\u006f\u0073\u0075\u0072\u0065\u005f\u0056\u0061\u006c",
                                "true",
                                AppSetZentatoId.Variables.SettingIniFilePath + "\u002e\u005c\u0073\u0065\u0074\u0074\u0069\u006e\u0067\u005c\u0061\u0070\u0070\u005c" + frame.AppProductName + "\u002e\u0069\u006e\u0069");

                            // Last escaped-key write in this branch, a fixed "0"; the VideoParam
                            // copies follow.
                            oLang.WritePrivateProfileString("\u0047\u0033",
                                "\u0047\u0033\u005f\u0053\u0068\u0065\u006e\u0057\u0075\u005f\u0032\u005f\u0045\u0078\u0070\u006f\u0073\u0075\u0072\u0065\u005f\u0056\u0061\u006c",
                                "0",
                                AppSetZentatoId.Variables.SettingIniFilePath + "\u002e\u005c\u0073\u0065\u0074\u0074\u0069\u006e\u0067\u005c\u0061\u0070\u0070\u005c" + frame.AppProductName + "\u002e\u0069\u006e\u0069");

                            //写相机默认参数到配置文件中
                            oLang.WritePrivateProfileString("VideoParam",
                                "G3_ShenWu_2_Brightness_DefalutVal",
                                G3_ShenWu_2_Brightness_DefalutVal.ToString(),
                                AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                            // Each VideoParam key receives the same field value used in the
                            // escaped group, so the two stores agree after this block.
                            oLang.WritePrivateProfileString("VideoParam",
                                "G3_ShenWu_2_Contrast_DefalutVal",
                                G3_ShenWu_2_Contrast_DefalutVal.ToString(),
                                AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam",
                                "G3_ShenWu_2_Saturation_DefalutVal",
                                G3_ShenWu_2_Saturation_DefalutVal.ToString(),
                                AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam",
                                "G3_ShenWu_2_Sharpness_DefalutVal",
                                G3_ShenWu_2_Sharpness_DefalutVal.ToString(),
                                AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam",
                                "G3_ShenWu_2_Gamma_DefalutVal",
                                G3_ShenWu_2_Gamma_DefalutVal.ToString(),
                                AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                            // Once all six are stored, a later comparison against unchanged camera
                            // values finds no difference and skips these writes.
                            oLang.WritePrivateProfileString("VideoParam",
                                "G3_ShenWu_2_Gain_DefalutVal",
                                G3_ShenWu_2_Gain_DefalutVal.ToString(),
                                AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        }
                    }
                    else if (IsG3_FW && is_wx32)  //如果是窗户相机
                    {
                        // Same read as in the branch above; wifiCameraVideoParm[0] is read only
                        // after this call.
                        WifiCamreaGetVideoPaam();
                        // The chained assignment stores each camera value in both the xw32_ and
                        // the G3_ default field, so both sets hold equal numbers after this
                        // branch.
                        xw32_ShenWu_2_Brightness_DefalutVal = G3_ShenWu_2_Brightness_DefalutVal = wifiCameraVideoParm[0].Brightness;
                        xw32_ShenWu_2_Contrast_DefalutVal = G3_ShenWu_2_Contrast_DefalutVal = wifiCameraVideoParm[0].Contrast;
                        xw32_ShenWu_2_Saturation_DefalutVal = G3_ShenWu_2_Saturation_DefalutVal = wifiCameraVideoParm[0].Saturation;
                        xw32_ShenWu_2_Sharpness_DefalutVal = G3_ShenWu_2_Sharpness_DefalutVal = wifiCameraVideoParm[0].Sharpness;
                        xw32_ShenWu_2_Gamma_DefalutVal = G3_ShenWu_2_Gamma_DefalutVal = wifiCameraVideoParm[0].Gamma;
                        // Gain completes the six pairs copied from the camera.
                        xw32_ShenWu_2_Gain_DefalutVal = G3_ShenWu_2_Gain_DefalutVal = wifiCameraVideoParm[0].Gain;

                        // The local names are reused from the branch above, but the keys read here
                        // are the xw32_ ones in VideoParam.
                        string G3_ShenWu_2_Brightness_DefalutVal_str = oLang.oReadStringFromIni("VideoParam",
                                    "xw32_ShenWu_2_Brightness_DefalutVal",
                                    AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        string G3_ShenWu_2_Contrast_DefalutVal_str = oLang.oReadStringFromIni("VideoParam",
                                    "xw32_ShenWu_2_Contrast_DefalutVal",
                                    AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        string G3_ShenWu_2_Saturation_DefalutVal_str = oLang.oReadStringFromIni("VideoParam",
                                    "xw32_ShenWu_2_Saturation_DefalutVal",
                                    AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        string G3_ShenWu_2_Sharpness_DefalutVal_str = oLang.oReadStringFromIni("VideoParam",
                                    "xw32_ShenWu_2_Sharpness_DefalutVal",
                                    AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        string G3_ShenWu_2_Gamma_DefalutVal_str = oLang.oReadStringFromIni("VideoParam",
                                    "xw32_ShenWu_2_Gamma_DefalutVal",
                                    AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        string G3_ShenWu_2_Gain_DefalutVal_str = oLang.oReadStringFromIni("VideoParam",
                                    "xw32_ShenWu_2_Gain_DefalutVal",
                                    AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");

                        // Compared against the xw32_ fields; any of the six stored strings that
                        // differs from the camera value's ToString sets iswrite, following the
                        // same string rules as the branch above.
                        if (G3_ShenWu_2_Brightness_DefalutVal_str != xw32_ShenWu_2_Brightness_DefalutVal.ToString()
                            || G3_ShenWu_2_Contrast_DefalutVal_str != xw32_ShenWu_2_Contrast_DefalutVal.ToString()
                            || G3_ShenWu_2_Saturation_DefalutVal_str != xw32_ShenWu_2_Saturation_DefalutVal.ToString()
                            || G3_ShenWu_2_Sharpness_DefalutVal_str != xw32_ShenWu_2_Sharpness_DefalutVal.ToString()
                            || G3_ShenWu_2_Gamma_DefalutVal_str != xw32_ShenWu_2_Gamma_DefalutVal.ToString()
                            || G3_ShenWu_2_Gain_DefalutVal_str != xw32_ShenWu_2_Gain_DefalutVal.ToString())
                        {
                            // A single mismatch again triggers every write below.
                            iswrite = true;
                        }

                        // Writes mirror the branch above in count and order, six camera values
                        // then four fixed literals, with their own escaped section, key and path
                        // literals and the xw32_ values.
                        if (iswrite)
                        {
                            // Stores the camera's Brightness.
                            oLang.WritePrivateProfileString("\u0078\u0077\u0033\u0032",
                                "\u0078\u0077\u0033\u0032\u005f\u0053\u0068\u0065\u006e\u0057\u0075\u005f\u0032\u005f\u0042\u0072\u0069\u0067\u0068\u0074\u006e\u0065\u0073\u0073\u005f\u0056\u0061\u006c",
                                xw32_ShenWu_2_Brightness_DefalutVal.ToString(),
                                AppSetZentatoId.Variables.SettingIniFilePath + "\u002e\u005c\u0073\u0065\u0074\u0074\u0069\u006e\u0067\u005c\u0061\u0070\u0070\u005c" + frame.AppProductName + "\u002e\u0069\u006e\u0069");

                            // Stores the camera's Contrast.
                            oLang.WritePrivateProfileString("\u0078\u0077\u0033\u0032",
                                "\u0078\u0077\u0033\u0032\u005f\u0053\u0068\u0065\u006e\u0057\u0075\u005f\u0032\u005f\u0043\u006f\u006e\u0074\u0072\u0061\u0073\u0074\u005f\u0056\u0061\u006c",
                                xw32_ShenWu_2_Contrast_DefalutVal.ToString(),
                                AppSetZentatoId.Variables.SettingIniFilePath + "\u002e\u005c\u0073\u0065\u0074\u0074\u0069\u006e\u0067\u005c\u0061\u0070\u0070\u005c" + frame.AppProductName + "\u002e\u0069\u006e\u0069");

                            // Stores the camera's Saturation.
                            oLang.WritePrivateProfileString("\u0078\u0077\u0033\u0032",
                                "\u0078\u0077\u0033\u0032\u005f\u0053\u0068\u0065\u006e\u0057\u0075\u005f\u0032\u005f\u0053\u0061\u0074\u0075\u0072\u0061\u0074\u0069\u006f\u006e\u005f\u0056\u0061\u006c",
                                xw32_ShenWu_2_Saturation_DefalutVal.ToString(),
                                AppSetZentatoId.Variables.SettingIniFilePath + "\u002e\u005c\u0073\u0065\u0074\u0074\u0069\u006e\u0067\u005c\u0061\u0070\u0070\u005c" + frame.AppProductName + "\u002e\u0069\u006e\u0069");

                            // Stores the camera's Sharpness.
                            oLang.WritePrivateProfileString("\u0078\u0077\u0033\u0032",
                                "\u0078\u0077\u0033\u0032\u005f\u0053\u0068\u0065\u006e\u0057\u0075\u005f\u0032\u005f\u0053\u0068\u0061\u0072\u0070\u006e\u0065\u0073\u0073\u005f\u0056\u0061\u006c",
                                xw32_ShenWu_2_Sharpness_DefalutVal.ToString(),
                                AppSetZentatoId.Variables.SettingIniFilePath + "\u002e\u005c\u0073\u0065\u0074\u0074\u0069\u006e\u0067\u005c\u0061\u0070\u0070\u005c" + frame.AppProductName + "\u002e\u0069\u006e\u0069");

                            // Stores the camera's Gamma.
                            oLang.WritePrivateProfileString("\u0078\u0077\u0033\u0032",
                                "\u0078\u0077\u0033\u0032\u005f\u0053\u0068\u0065\u006e\u0057\u0075\u005f\u0032\u005f\u0047\u0061\u006d\u006d\u0061\u005f\u0056\u0061\u006c",
                                xw32_ShenWu_2_Gamma_DefalutVal.ToString(),
                                AppSetZentatoId.Variables.SettingIniFilePath + "\u002e\u005c\u0073\u0065\u0074\u0074\u0069\u006e\u0067\u005c\u0061\u0070\u0070\u005c" + frame.AppProductName + "\u002e\u0069\u006e\u0069");

                            // Stores the camera's Gain, the last camera-derived value in this
                            // group.
                            oLang.WritePrivateProfileString("\u0078\u0077\u0033\u0032",
                                "\u0078\u0077\u0033\u0032\u005f\u0053\u0068\u0065\u006e\u0057\u0075\u005f\u0032\u005f\u0047\u0061\u0069\u006e\u005f\u0056\u0061\u006c",
                                xw32_ShenWu_2_Gain_DefalutVal.ToString(),
                                AppSetZentatoId.Variables.SettingIniFilePath + "\u002e\u005c\u0073\u0065\u0074\u0074\u0069\u006e\u0067\u005c\u0061\u0070\u0070\u005c" + frame.AppProductName + "\u002e\u0069\u006e\u0069");

                            // Fixed "true", independent of the camera.
                            oLang.WritePrivateProfileString("\u0078\u0077\u0033\u0032",
                                "\u0078\u0077\u0033\u0032\u005f\u0053\u0068\u0065\u006e\u0057\u0075\u005f\u0032\u005f\u0061\u0075\u0074\u006f\u0057\u0068\u0069\u0074\u0065\u0042\u0061\u006c\u0061\u006e\u0063\u0065\u005f\u0056\u0061\u006c",
                                "true",
                                AppSetZentatoId.Variables.SettingIniFilePath + "\u002e\u005c\u0073\u0065\u0074\u0074\u0069\u006e\u0067\u005c\u0061\u0070\u0070\u005c" + frame.AppProductName + "\u002e\u0069\u006e\u0069");

                            // Fixed "0".
                            oLang.WritePrivateProfileString("\u0078\u0077\u0033\u0032",
                                "\u0078\u0077\u0033\u0032\u005f\u0053\u0068\u0065\u006e\u0057\u0075\u005f\u0032\u005f\u0042\u005f\u0056\u0061\u006c",
                                "0",
                                AppSetZentatoId.Variables.SettingIniFilePath + "\u002e\u005c\u0073\u0065\u0074\u0074\u0069\u006e\u0067\u005c\u0061\u0070\u0070\u005c" + frame.AppProductName + "\u002e\u0069\u006e\u0069");

                            // Fixed "0".
                            oLang.WritePrivateProfileString("\u0078\u0077\u0033\u0032",
                                "\u0078\u0077\u0033\u0032\u005f\u0053\u0068\u0065\u006e\u0057\u0075\u005f\u0032\u005f\u0052\u005f\u0056\u0061\u006c",
                                "0",
                                AppSetZentatoId.Variables.SettingIniFilePath + "\u002e\u005c\u0073\u0065\u0074\u0074\u0069\u006e\u0067\u005c\u0061\u0070\u0070\u005c" + frame.AppProductName + "\u002e\u0069\u006e\u0069");

                            // Fixed "true".
                            oLang.WritePrivateProfileString("\u0078\u0077\u0033\u0032",
                                "\u0078\u0077\u0033\u0032\u005f\u0053\u0068\u0065\u006e\u0057\u0075\u005f\u0032\u005f\u0061\u0075\u0074\u006f\u0045\u0078\u0070\u006f\u0073\u0075\u0072\u0065\u005f\u0056\u0061\u006c",
                                "true",
                                AppSetZentatoId.Variables.SettingIniFilePath + "\u002e\u005c\u0073\u0065\u0074\u0074\u0069\u006e\u0067\u005c\u0061\u0070\u0070\u005c" + frame.AppProductName + "\u002e\u0069\u006e\u0069");

                            // Fixed "0"; the VideoParam copies follow.
                            oLang.WritePrivateProfileString("\u0078\u0077\u0033\u0032",
                                "\u0078\u0077\u0033\u0032\u005f\u0053\u0068\u0065\u006e\u0057\u0075\u005f\u0032\u005f\u0045\u0078\u0070\u006f\u0073\u0075\u0072\u0065\u005f\u0056\u0061\u006c",
                                "0",
                                AppSetZentatoId.Variables.SettingIniFilePath + "\u002e\u005c\u0073\u0065\u0074\u0074\u0069\u006e\u0067\u005c\u0061\u0070\u0070\u005c" + frame.AppProductName + "\u002e\u0069\u006e\u0069");

                            //写相机默认参数到配置文件中
                            oLang.WritePrivateProfileString("VideoParam",
                                "xw32_ShenWu_2_Brightness_DefalutVal",
                                xw32_ShenWu_2_Brightness_DefalutVal.ToString(),
                                AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                            // Each xw32_ key in VideoParam receives the same value as its escaped
                            // counterpart above.
                            oLang.WritePrivateProfileString("VideoParam",
                                "xw32_ShenWu_2_Contrast_DefalutVal",
                                xw32_ShenWu_2_Contrast_DefalutVal.ToString(),
                                AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam",
                                "xw32_ShenWu_2_Saturation_DefalutVal",
                                xw32_ShenWu_2_Saturation_DefalutVal.ToString(),
                                AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam",
                                "xw32_ShenWu_2_Sharpness_DefalutVal",
                                xw32_ShenWu_2_Sharpness_DefalutVal.ToString(),
                                AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam",
                                "xw32_ShenWu_2_Gamma_DefalutVal",
                                xw32_ShenWu_2_Gamma_DefalutVal.ToString(),
                                AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                            // After these six writes, the next comparison in this branch matches
                            // as long as the camera reports the same numbers.
                            oLang.WritePrivateProfileString("VideoParam",
                                "xw32_ShenWu_2_Gain_DefalutVal",
                                xw32_ShenWu_2_Gain_DefalutVal.ToString(),
                                AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        }
                    }
                }

                //开启RN检查
                if (!Is_FenGuangXi)
                {
                    // Roll is set to 1 only when Is_FenGuangXi is false; otherwise Roll keeps its
                    // current value.
                    cam.Roll.Val = 1; //开启RN检查
                }

                //移除监听防止递归
                rdlowlight.CheckedChanged -= this.rdlowlight_CheckedChanged;
                // All three radio handlers are detached, not only this one, because setting
                // Checked below raises CheckedChanged on the buttons it affects.
                rd7500.CheckedChanged -= this.rd7500_CheckedChanged;
                // Detaching this handler too keeps rd4000.Checked = true from re-entering this
                // method; each removal here is matched by an add at the end.
                rd4000.CheckedChanged -= this.rd4000_CheckedChanged;

                //根据倍数显示按钮
                if (frame.SelectedCam.Pan.Val == 1)
                    rd7500.Checked = true;
                else if (frame.SelectedCam.Pan.Val == 2)
                    rd4000.Checked = true;

                //移除监听器防止递归
                videoParam.TeBrightness.TrackValueChaned -= TeBrightness_ValueChaned;
                // Contrast, Saturation, Sharpness and Gamma handlers are detached along with
                // Brightness; the Gain preset is shown through TeBrightness below.
                videoParam.TeContrast.TrackValueChaned -= TeContrast_ValueChaned;
                videoParam.TeSaturation.TrackValueChaned -= TeSaturation_ValueChaned;
                videoParam.TeSharpeness.TrackValueChaned -= TeSharpeness_ValueChaned;
                // With all five detached, the Value assignments below do not reach these handlers.
                videoParam.TeGamma.TrackValueChaned -= TeGamma_ValueChaned;

                //设置参数
                if (IsWiFiCam)
                {
                    // The xw32_ preset is used only for IsG3_FW with is_wx32; every other case,
                    // including IsG3_FW false, uses the G3_ preset fields.
                    if (IsG3_FW && is_wx32)
                    {
                        // TeBrightness receives the Gain preset, while the camera's Brightness is
                        // set from the separate Brightness preset a few lines down.
                        videoParam.TeBrightness.Value = xw32_ShenWu_2_Gain_Val;
                        // The chained assignment writes one preset value to both the camera
                        // property and the track bar.
                        videoParam.TeContrast.Value = cam.Contrast.Val = xw32_ShenWu_2_Contrast_Val;
                        videoParam.TeSaturation.Value = cam.Saturation.Val = xw32_ShenWu_2_Saturation_Val;
                        videoParam.TeSharpeness.Value = cam.Sharpness.Val = xw32_ShenWu_2_Sharpness_Val;
                        // Brightness goes only to the camera; no track bar is given it.
                        cam.Brightness.Val = xw32_ShenWu_2_Brightness_Val;
                        // Gamma goes to both camera and track bar.
                        videoParam.TeGamma.Value = cam.Gamma.Val = xw32_ShenWu_2_Gamma_Val;
                    }
                    else
                    {
                        // In this Wi-Fi branch only Brightness and Gamma are written to cam; the
                        // Gain, Contrast, Saturation and Sharpness presets reach only the track
                        // bars.
                        videoParam.TeBrightness.Value = G3_ShenWu_2_Gain_Val;
                        videoParam.TeContrast.Value = G3_ShenWu_2_Contrast_Val;
                        videoParam.TeSaturation.Value = G3_ShenWu_2_Saturation_Val;
                        videoParam.TeSharpeness.Value = G3_ShenWu_2_Sharpness_Val;
                        // Camera Brightness comes from its own preset, separate from the Gain
                        // value shown in TeBrightness.
                        cam.Brightness.Val = G3_ShenWu_2_Brightness_Val;
                        // Gamma is the only value here that goes to both the camera and a track
                        // bar.
                        videoParam.TeGamma.Value = cam.Gamma.Val = G3_ShenWu_2_Gamma_Val;
                    }
                }
                else
                {
                    // For cameras that are not Wi-Fi, both presets also write Gain to the camera,
                    // through the chained assignment that fills TeBrightness.
                    if (IsG3_FW && is_wx32)
                    {
                        // Gain is pushed to cam and shown in TeBrightness.
                        videoParam.TeBrightness.Value = cam.Gain.Val = xw32_ShenWu_2_Gain_Val;
                        videoParam.TeContrast.Value = cam.Contrast.Val = xw32_ShenWu_2_Contrast_Val;
                        videoParam.TeSaturation.Value = cam.Saturation.Val = xw32_ShenWu_2_Saturation_Val;
                        videoParam.TeSharpeness.Value = cam.Sharpness.Val = xw32_ShenWu_2_Sharpness_Val;
                        // Brightness again goes only to the camera.
                        cam.Brightness.Val = xw32_ShenWu_2_Brightness_Val;
                        videoParam.TeGamma.Value = cam.Gamma.Val = xw32_ShenWu_2_Gamma_Val;
                    }
                    else
                    {
                        // In this branch the G3_ values reach the camera for all six properties.
                        videoParam.TeBrightness.Value = cam.Gain.Val = G3_ShenWu_2_Gain_Val;
                        videoParam.TeContrast.Value = cam.Contrast.Val = G3_ShenWu_2_Contrast_Val;
                        videoParam.TeSaturation.Value = cam.Saturation.Val = G3_ShenWu_2_Saturation_Val;
                        videoParam.TeSharpeness.Value = cam.Sharpness.Val = G3_ShenWu_2_Sharpness_Val;
                        // Camera Brightness is taken from its own preset, not from the Gain value
                        // shown in TeBrightness.
                        cam.Brightness.Val = G3_ShenWu_2_Brightness_Val;
                        videoParam.TeGamma.Value = cam.Gamma.Val = G3_ShenWu_2_Gamma_Val;
                    }
                }

                //恢复监听
                videoParam.TeGamma.TrackValueChaned += TeGamma_ValueChaned;
                // Each track-bar handler removed above is added back once, with Gamma first, so
                // later user changes reach them again.
                videoParam.TeBrightness.TrackValueChaned += TeBrightness_ValueChaned;
                videoParam.TeContrast.TrackValueChaned += TeContrast_ValueChaned;
                videoParam.TeSaturation.TrackValueChaned += TeSaturation_ValueChaned;
                videoParam.TeSharpeness.TrackValueChaned += TeSharpeness_ValueChaned;
                // rd4000's handler is restored here, after the track-bar handlers.
                rd4000.CheckedChanged += this.rd4000_CheckedChanged;
                rd7500.CheckedChanged += this.rd7500_CheckedChanged;
                // After this, a check change on any of the three buttons reaches its handler
                // again.
                rdlowlight.CheckedChanged += this.rdlowlight_CheckedChanged;
            }
        }
    }
}
