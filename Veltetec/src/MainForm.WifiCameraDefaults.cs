/*
 * Reads the selected camera's image parameters for its current working mode and keeps them as that
 * mode's defaults, writing them to the product's INI file when they differ from what is stored
 * there. The single method first replays saved mode choices from the INI file to the camera by
 * writing to its Aperture and Pan values. It then calls WifiCamreaGetVideoPaam and takes the mode
 * from wifiCameraVideoParm[0].Pan into the shared workmod_Val field. The flags IsG3_FW and is_wx32
 * choose which key names are read and written: G3_ keys for one, 4K_ and xw32_ keys for the other.
 * Captured values go into per-mode default fields on the form, and Get_G3_xw32_Val runs last,
 * after those fields and the INI file have been updated.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization; // XmlSerializer
using Microsoft.Win32;
using System.Web;
using Microsoft.Win32.SafeHandles;
//2016/03/21 Begin
using AxKoDrawLib;
using Veltetec.oComponent;
//2016/03/21 End


namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter
    {

        /// <summary>
        /// Works in three phases. First, for G3 firmware, it sends the saved work mode and the
        /// saved WB mode from the INI file to the selected camera. Next, on every path past the
        /// null check, it writes 327770 to Aperture, refreshes the parameter snapshot, reads the
        /// mode into workmod_Val and rewrites that mode. Last, for mode 0, 1 or 2, it copies the
        /// snapshot's six numeric values into the matching default fields and saves them to the INI
        /// file when they changed. When IsG3_FW is false, the first and last phases do nothing, but
        /// the middle phase and the closing Get_G3_xw32_Val call still run.
        /// </summary>
        private void ApplyWifiCameraModesAndSaveDefaults()
        {
             // The local exists only for the null test. Every later step goes through
             // frame.SelectedCam directly, so it relies on this check and on the selection not
             // changing while the method runs.
             CamUi c = (frame.SelectedCam);
            // With no camera selected the method returns at once. No INI value is read or written,
            // workmod_Val keeps its previous value, and Get_G3_xw32_Val is not called.
            if (c == null)
            {
                return;
            }
            // df and workmod2 hold the raw INI text for the work mode and the WB mode. valse holds
            // the parsed integer that is sent to Pan. Each one is reused by the G3 block and by
            // the 4K block.
            string df;

            int valse;
            string workmod2;

                    // This is the non-wx32 G3 path, which uses the G3_WorkMode key. Because it
                    // tests is_wx32 == false, it and the is_wx32 == true blocks further down can
                    // never both run in one call.
                    if (IsG3_FW && is_wx32 == false)
                        {
                            //工效
                            df = oLang.oReadStringFromIni("VideoParam", "G3_WorkMode", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                            // An empty string means no value is stored, and the replay is skipped.
                            // The IsSameVIDPID flag must also be true, so a saved mode is only
                            // replayed when that flag is set; otherwise the camera is left in
                            // whatever mode it is in.
                            if (df != "" && frame.IsSameVIDPID == true)
                            {
                                // Int32.Parse throws a FormatException if the stored text is not a
                                // plain integer, for example "2a" or "1.5". Nothing here catches
                                // that exception, so bad INI content ends the method before any
                                // defaults are captured.
                                valse = System.Int32.Parse(df);
                                // Aperture is written before Pan, so 90 goes first and the mode
                                // number follows, in the same pairing as the 100 case below.
                                // Changing this order or dropping the Aperture write changes what
                                // the camera receives.
                                frame.SelectedCam.Aperture.Val = 90;
                                frame.SelectedCam.Pan.Val = valse;
                            }
                        }
                        // This test repeats the condition above on purpose, so the WB mode is sent
                        // after the work mode and never on its own. The Delay(100) call sits
                        // between the two Aperture/Pan pairs.
                        if (IsG3_FW && is_wx32 == false)
                            {
                                //神物
                                Delay(100);
                                // The G3_WBMode key is read from the same VideoParam section and
                                // INI file as G3_WorkMode. The same rules apply: skip when empty,
                                // require IsSameVIDPID, and let a non-integer value throw.
                                workmod2 = oLang.oReadStringFromIni("VideoParam", "G3_WBMode", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                                if (workmod2 != "" && frame.IsSameVIDPID == true)
                                { 
                                    valse = System.Int32.Parse(workmod2);
                                    // The target mode number from the INI file goes into Pan right
                                    // after the Aperture write, using the same two-step order as
                                    // the work-mode replay.
                                    frame.SelectedCam.Aperture.Val = 100;//100指令切换模式，参数表示需要切换到的模式
                                    frame.SelectedCam.Pan.Val = valse;
                                }
                            }




                // This is the wx32 counterpart of the G3 work-mode replay. It reads the
                // 4K_WorkMode key instead of G3_WorkMode and otherwise sends the same 90-then-mode
                // pair to the camera.
                if (IsG3_FW && is_wx32 == true)
                {
                    //工效
                    df = oLang.oReadStringFromIni("VideoParam", "4K_WorkMode", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                    if (df != "" && frame.IsSameVIDPID == true)
                    {
                        valse = System.Int32.Parse(df);
                        frame.SelectedCam.Aperture.Val = 90;
                        frame.SelectedCam.Pan.Val = valse;
                    }
                }
                // This is the wx32 WB-mode replay, using the 4K_WBMode key. It runs after the
                // work-mode replay above, with the Delay(100) call between the two.
                if (IsG3_FW && is_wx32 == true)
                {
                    //神物
                    Delay(100);
                    workmod2 = oLang.oReadStringFromIni("VideoParam", "4K_WBMode", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                    if (workmod2 != "" && frame.IsSameVIDPID == true)
                    {
                        valse = System.Int32.Parse(workmod2);
                        frame.SelectedCam.Aperture.Val = 100;//100指令切换模式，参数表示需要切换到的模式
                        frame.SelectedCam.Pan.Val = valse;
                    }
                }








                    // This line runs on every path that gets past the null check, whatever IsG3_FW
                    // and is_wx32 are. The value 327770 is written to Aperture before the
                    // parameters are fetched.
                    frame.SelectedCam.Aperture.Val = (327770);
                    // The snapshot is refreshed, and Pan from its first entry becomes the current
                    // mode. A second refresh follows. Everything after this point reads
                    // wifiCameraVideoParm[0], so the array must hold at least one entry, or
                    // indexing it throws.
                    WifiCamreaGetVideoPaam();
                    workmod_Val = wifiCameraVideoParm[0].Pan;
                    WifiCamreaGetVideoPaam();
                    // The camera is switched to a different mode and then back. For example, with
                    // workmod_Val = 2, Pan receives 0 here and then 2 below. With workmod_Val = 0,
                    // Pan receives 1 and then 0. Any other value skips both branches and only gets
                    // the final write.
                    if (workmod_Val == 1 || workmod_Val == 2)
                    {

                        frame.SelectedCam.Aperture.Val = 90;
                        frame.SelectedCam.Pan.Val = 0;

                    }
                    else
                    if (workmod_Val == 0)
                    {
                        frame.SelectedCam.Aperture.Val = 90;
                        frame.SelectedCam.Pan.Val = 1;
                    }

                    // The mode that was read is sent again with the same 90-then-Pan pair, so the
                    // camera ends in the mode it reported. The refresh that follows supplies the
                    // values the capture blocks below copy.
                    frame.SelectedCam.Aperture.Val = 90;
                    frame.SelectedCam.Pan.Val = workmod_Val;
                    // This refresh happens after the final mode write. The Brightness, Contrast,
                    // Saturation, Sharpness, Gamma and Gain copied below therefore come from the
                    // snapshot taken in the mode that was just restored.
                    WifiCamreaGetVideoPaam();

                //工效
                if (workmod_Val == 0)
                {
                    // Block for mode 0. Exactly one of the three mode blocks can match, because
                    // workmod_Val is not changed inside them. A value outside 0 to 2 captures
                    // nothing, but Get_G3_xw32_Val is still called at the end.
                    Delay(1);

                    // On non-wx32 firmware, only the G3_GongYe fields are set. The six numeric
                    // values come from the camera snapshot. The white-balance and exposure fields
                    // are set to fixed values instead: auto on, with B, R and Exposure at 0.
                    if (IsG3_FW==true && is_wx32 == false)
                    {
                        // Each value is copied from the snapshot as it is, with no range check.
                        // Whatever WifiCamreaGetVideoPaam left in the first entry becomes the
                        // stored default.
                        G3_GongYe_Brightness_DefalutVal = wifiCameraVideoParm[0].Brightness;
                        G3_GongYe_Contrast_DefalutVal = wifiCameraVideoParm[0].Contrast;
                        G3_GongYe_Saturation_DefalutVal = wifiCameraVideoParm[0].Saturation;
                        G3_GongYe_Sharpness_DefalutVal = wifiCameraVideoParm[0].Sharpness;
                        G3_GongYe_Gamma_DefalutVal = wifiCameraVideoParm[0].Gamma;
                        G3_GongYe_Gain_DefalutVal = wifiCameraVideoParm[0].Gain;
                        G3_GongYe_autoWhiteBalance_DefalutVal = true;
                        G3_GongYe_B_DefalutVal = 0;
                        G3_GongYe_R_DefalutVal = 0;
                        G3_GongYe_autoExposure_DefalutVal = true;
                        G3_GongYe_Exposure_DefalutVal = 0;
                    }
                    else
                        if (IsG3_FW == true && is_wx32 == true)
                        {
                            // Each chained assignment is evaluated from right to left. The
                            // snapshot value goes into the G3_GongYe field first, and the same
                            // value then goes into the xw32_GongYe field. On wx32 firmware both
                            // sets of fields end up holding the same numbers.
                            xw32_GongYe_Brightness_DefalutVal = G3_GongYe_Brightness_DefalutVal = wifiCameraVideoParm[0].Brightness;
                            xw32_GongYe_Contrast_DefalutVal = G3_GongYe_Contrast_DefalutVal = wifiCameraVideoParm[0].Contrast;
                            xw32_GongYe_Saturation_DefalutVal = G3_GongYe_Saturation_DefalutVal = wifiCameraVideoParm[0].Saturation;
                            xw32_GongYe_Sharpness_DefalutVal = G3_GongYe_Sharpness_DefalutVal = wifiCameraVideoParm[0].Sharpness;
                            xw32_GongYe_Gamma_DefalutVal = G3_GongYe_Gamma_DefalutVal = wifiCameraVideoParm[0].Gamma;
                            xw32_GongYe_Gain_DefalutVal = G3_GongYe_Gain_DefalutVal = wifiCameraVideoParm[0].Gain;
                            xw32_GongYe_autoWhiteBalance_DefalutVal = G3_GongYe_autoWhiteBalance_DefalutVal = true;
                            xw32_GongYe_B_DefalutVal = G3_GongYe_B_DefalutVal = 0;
                            xw32_GongYe_R_DefalutVal = G3_GongYe_R_DefalutVal = 0;
                            xw32_GongYe_autoWhiteBalance_DefalutVal = G3_GongYe_autoExposure_DefalutVal = true;
                            xw32_GongYe_Exposure_DefalutVal = G3_GongYe_Exposure_DefalutVal = 0;
                        }




                    // The Delay(100) call separates capturing the values from comparing and saving
                    // them. The model test below is the same one used for the capture, so it
                    // selects the same key family.
                    Delay(100);
                    // Persists the G3 work-mode defaults. The INI file is only written when at
                    // least one of the six stored numeric defaults differs from the value just
                    // captured.
                    if (IsG3_FW == true && is_wx32 == false)
                    {
                        // isbcs records whether any stored default differs. It starts false, so
                        // when all six match, nothing in the INI file is written.
                        bool isbcs = false;
                        // The six stored defaults are read as strings from the VideoParam section.
                        // A missing key returns whatever oReadStringFromIni yields, and that text
                        // is compared below like any other value.
                        string tibcs1 = oLang.oReadStringFromIni("VideoParam", "G3_GongYe_Brightness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        string tibcs2 = oLang.oReadStringFromIni("VideoParam", "G3_GongYe_Contrast_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        string tibcs3 = oLang.oReadStringFromIni("VideoParam", "G3_GongYe_Saturation_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        string tibcs4 = oLang.oReadStringFromIni("VideoParam", "G3_GongYe_Sharpness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        string tibcs5 = oLang.oReadStringFromIni("VideoParam", "G3_GongYe_Gamma_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        string tibcs6 = oLang.oReadStringFromIni("VideoParam", "G3_GongYe_Gain_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        // The comparison is an exact string match against ToString of each
                        // captured value. For example, if "50" is stored and the camera reports
                        // 48, then "48" differs and all keys are rewritten. Only these six values
                        // are compared; the flag and B, R and Exposure values are written without
                        // being checked.
                        if (tibcs1 != G3_GongYe_Brightness_DefalutVal.ToString() || tibcs2 != G3_GongYe_Contrast_DefalutVal.ToString() || tibcs3 != G3_GongYe_Saturation_DefalutVal.ToString() ||
                            tibcs4 != G3_GongYe_Sharpness_DefalutVal.ToString() || tibcs5 != G3_GongYe_Gamma_DefalutVal.ToString() || tibcs6 != G3_GongYe_Gain_DefalutVal.ToString())
                        {
                            isbcs = true;
                        }
                        // When a change is found, two groups of keys are written. The G3 section
                        // receives all eleven working values, and the VideoParam section receives
                        // the six numeric defaults, so the next call compares against the values
                        // saved here.
                        if (isbcs == true)
                        {
                            // The working values in the G3 section are reset to the new defaults.
                            // This means a changed default overwrites any value a user adjusted
                            // for this mode.
                            oLang.WritePrivateProfileString("G3", "G3_GongYe_Brightness_Val", G3_GongYe_Brightness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_GongYe_Contrast_Val", G3_GongYe_Contrast_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_GongYe_Saturation_Val", G3_GongYe_Saturation_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_GongYe_Sharpness_Val", G3_GongYe_Sharpness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_GongYe_Gamma_Val", G3_GongYe_Gamma_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_GongYe_Gain_Val", G3_GongYe_Gain_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            // The four fixed values are written as literal strings, "true" and
                            // "0", not from the fields. They match the constants assigned in the
                            // capture block above.
                            oLang.WritePrivateProfileString("G3", "G3_GongYe_autoWhiteBalance_Val", "true", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_GongYe_B_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_GongYe_R_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_GongYe_autoExposure_Val", "true", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_GongYe_Exposure_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            // The VideoParam default keys hold the reference values for the
                            // comparison above. Writing them last makes the next call find no
                            // difference unless the camera reports new numbers.
                            oLang.WritePrivateProfileString("VideoParam", "G3_GongYe_Brightness_DefalutVal", G3_GongYe_Brightness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "G3_GongYe_Contrast_DefalutVal", G3_GongYe_Contrast_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "G3_GongYe_Saturation_DefalutVal", G3_GongYe_Saturation_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "G3_GongYe_Sharpness_DefalutVal", G3_GongYe_Sharpness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "G3_GongYe_Gamma_DefalutVal", G3_GongYe_Gamma_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "G3_GongYe_Gain_DefalutVal", G3_GongYe_Gain_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        }

                    }
                    else if (IsG3_FW == true && is_wx32 == true)
                    {
                        // This is the wx32 save path for mode 0. It follows the G3 path step for
                        // step, but reads and compares the xw32_GongYe default keys and writes the
                        // xw32 section.
                        bool isbcs = false;
                        // These are the same VideoParam section and INI file as the G3 path, but
                        // with xw32_ key names, so the two models keep separate stored defaults.
                        string tibcs1 = oLang.oReadStringFromIni("VideoParam", "xw32_GongYe_Brightness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        string tibcs2 = oLang.oReadStringFromIni("VideoParam", "xw32_GongYe_Contrast_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        string tibcs3 = oLang.oReadStringFromIni("VideoParam", "xw32_GongYe_Saturation_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        string tibcs4 = oLang.oReadStringFromIni("VideoParam", "xw32_GongYe_Sharpness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        string tibcs5 = oLang.oReadStringFromIni("VideoParam", "xw32_GongYe_Gamma_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        string tibcs6 = oLang.oReadStringFromIni("VideoParam", "xw32_GongYe_Gain_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        // The test compares against the xw32 fields. Because of the chained
                        // assignment above, those fields equal the G3_GongYe fields at this point.
                        if (tibcs1 != xw32_GongYe_Brightness_DefalutVal.ToString() || tibcs2 != xw32_GongYe_Contrast_DefalutVal.ToString() || tibcs3 != xw32_GongYe_Saturation_DefalutVal.ToString() ||
                            tibcs4 != xw32_GongYe_Sharpness_DefalutVal.ToString() || tibcs5 != xw32_GongYe_Gamma_DefalutVal.ToString() || tibcs6 != xw32_GongYe_Gain_DefalutVal.ToString())
                        {
                            isbcs = true;
                        }
                        if (isbcs == true)
                        {
                            // The xw32 section receives the eleven working values, reset to the
                            // new defaults. The fixed flag and offset values are again written as
                            // literal text.
                            oLang.WritePrivateProfileString("xw32", "xw32_GongYe_Brightness_Val", xw32_GongYe_Brightness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_GongYe_Contrast_Val", xw32_GongYe_Contrast_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_GongYe_Saturation_Val", xw32_GongYe_Saturation_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_GongYe_Sharpness_Val", xw32_GongYe_Sharpness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_GongYe_Gamma_Val", xw32_GongYe_Gamma_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_GongYe_Gain_Val", xw32_GongYe_Gain_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_GongYe_autoWhiteBalance_Val", "true", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_GongYe_B_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_GongYe_R_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_GongYe_autoExposure_Val", "true", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_GongYe_Exposure_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            // Updating the xw32 reference defaults makes the next identical
                            // capture produce no write.
                            oLang.WritePrivateProfileString("VideoParam", "xw32_GongYe_Brightness_DefalutVal", xw32_GongYe_Brightness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "xw32_GongYe_Contrast_DefalutVal", xw32_GongYe_Contrast_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "xw32_GongYe_Saturation_DefalutVal", xw32_GongYe_Saturation_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "xw32_GongYe_Sharpness_DefalutVal", xw32_GongYe_Sharpness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "xw32_GongYe_Gamma_DefalutVal", xw32_GongYe_Gamma_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "xw32_GongYe_Gain_DefalutVal", xw32_GongYe_Gain_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        }
                    }

                }

                //神物1
                if (workmod_Val == 1)
                {
                    // Block for mode 1, which follows the same capture-then-save pattern as mode 0
                    // but uses the ShenWu field and key names. The Delay(1) call comes before the
                    // capture.
                    Delay(1);

                    // On non-wx32 firmware, only the G3_ShenWu fields are filled. The six numeric
                    // values come from the snapshot, and the auto flags and offsets are set to
                    // fixed values.
                    if (IsG3_FW == true && is_wx32 == false)
                    {
                        G3_ShenWu_Brightness_DefalutVal = wifiCameraVideoParm[0].Brightness;
                        G3_ShenWu_Contrast_DefalutVal = wifiCameraVideoParm[0].Contrast;
                        G3_ShenWu_Saturation_DefalutVal = wifiCameraVideoParm[0].Saturation;
                        G3_ShenWu_Sharpness_DefalutVal = wifiCameraVideoParm[0].Sharpness;
                        G3_ShenWu_Gamma_DefalutVal = wifiCameraVideoParm[0].Gamma;
                        G3_ShenWu_Gain_DefalutVal = wifiCameraVideoParm[0].Gain;
                        G3_ShenWu_autoWhiteBalance_DefalutVal = true;
                        G3_ShenWu_B_DefalutVal = 0;
                        G3_ShenWu_R_DefalutVal = 0;
                        G3_ShenWu_autoExposure_DefalutVal = true;
                        G3_ShenWu_Exposure_DefalutVal = 0;
                    }
                    else
                        if (IsG3_FW == true && is_wx32 == true)
                        {
                            xw32_ShenWu_Brightness_DefalutVal = G3_ShenWu_Brightness_DefalutVal = wifiCameraVideoParm[0].Brightness;
                            xw32_ShenWu_Contrast_DefalutVal = G3_ShenWu_Contrast_DefalutVal = wifiCameraVideoParm[0].Contrast;
                            xw32_ShenWu_Saturation_DefalutVal = G3_ShenWu_Saturation_DefalutVal = wifiCameraVideoParm[0].Saturation;
                            xw32_ShenWu_Sharpness_DefalutVal = G3_ShenWu_Sharpness_DefalutVal = wifiCameraVideoParm[0].Sharpness;
                            xw32_ShenWu_Gamma_DefalutVal = G3_ShenWu_Gamma_DefalutVal = wifiCameraVideoParm[0].Gamma;
                            xw32_ShenWu_Gain_DefalutVal = G3_ShenWu_Gain_DefalutVal = wifiCameraVideoParm[0].Gain;
                            G3_ShenWu_autoWhiteBalance_DefalutVal = xw32_ShenWu_autoWhiteBalance_DefalutVal = true;
                            G3_ShenWu_B_DefalutVal = xw32_ShenWu_B_DefalutVal = 0;
                            G3_ShenWu_R_DefalutVal = xw32_ShenWu_R_DefalutVal = 0;
                            G3_ShenWu_autoExposure_DefalutVal = xw32_ShenWu_autoExposure_DefalutVal = true;
                            G3_ShenWu_Exposure_DefalutVal = xw32_ShenWu_Exposure_DefalutVal = 0;
                        }


                    // After the Delay(100) call, the save step chooses the G3 or xw32 keys with
                    // the same model test as the capture above.
                    Delay(100);
                    if (IsG3_FW == true && is_wx32 == false)
                    {
                        // Same change detection as mode 0. The six stored G3_ShenWu defaults are
                        // compared as strings with the captured values, and one mismatch is enough
                        // to trigger a full rewrite.
                        bool isbcs = false;
                        string tibcs1 = oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_Brightness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        string tibcs2 = oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_Contrast_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        string tibcs3 = oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_Saturation_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        string tibcs4 = oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_Sharpness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        string tibcs5 = oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_Gamma_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        string tibcs6 = oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_Gain_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        // For example, if every key matches except Gamma, with "100" stored and
                        // 120 captured, isbcs becomes true and all eleven working keys and six
                        // default keys are written.
                        if (tibcs1 != G3_ShenWu_Brightness_DefalutVal.ToString() || tibcs2 != G3_ShenWu_Contrast_DefalutVal.ToString() || tibcs3 != G3_ShenWu_Saturation_DefalutVal.ToString() ||
                            tibcs4 != G3_ShenWu_Sharpness_DefalutVal.ToString() || tibcs5 != G3_ShenWu_Gamma_DefalutVal.ToString() || tibcs6 != G3_ShenWu_Gain_DefalutVal.ToString())
                        {
                            isbcs = true;
                        }
                        if (isbcs == true)
                        {
                            // The G3 section receives the mode-1 working values. Any value already
                            // stored for this mode is replaced by the new defaults and fixed
                            // flags.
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
                            // Storing the captured numbers as the mode-1 reference defaults means
                            // the next call with unchanged camera values writes nothing.
                            oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_Brightness_DefalutVal", G3_ShenWu_Brightness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_Contrast_DefalutVal", G3_ShenWu_Contrast_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_Saturation_DefalutVal", G3_ShenWu_Saturation_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_Sharpness_DefalutVal", G3_ShenWu_Sharpness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_Gamma_DefalutVal", G3_ShenWu_Gamma_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_Gain_DefalutVal", G3_ShenWu_Gain_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        }

                    }
                    else if (IsG3_FW == true && is_wx32 == true)
                    {
                        // This is the wx32 save path for mode 1. It compares against the
                        // xw32_ShenWu default keys and writes the xw32 section.
                        bool isbcs = false;
                        string tibcs1 = oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_Brightness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        string tibcs2 = oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_Contrast_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        string tibcs3 = oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_Saturation_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        string tibcs4 = oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_Sharpness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        string tibcs5 = oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_Gamma_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        string tibcs6 = oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_Gain_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        // The comparison uses the xw32_ShenWu fields, which the chained capture
                        // set to the same numbers as the G3_ShenWu fields.
                        if (tibcs1 != xw32_ShenWu_Brightness_DefalutVal.ToString() || tibcs2 != xw32_ShenWu_Contrast_DefalutVal.ToString() || tibcs3 != xw32_ShenWu_Saturation_DefalutVal.ToString() ||
                            tibcs4 != xw32_ShenWu_Sharpness_DefalutVal.ToString() || tibcs5 != xw32_ShenWu_Gamma_DefalutVal.ToString() || tibcs6 != xw32_ShenWu_Gain_DefalutVal.ToString())
                        {
                            isbcs = true;
                        }
                        if (isbcs == true)
                        {
                            // The xw32 section's mode-1 working values are reset to the captured
                            // defaults and fixed flags only when a difference was detected.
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
                            // The xw32_ShenWu reference defaults are updated so they match what
                            // was just captured.
                            oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_Brightness_DefalutVal", xw32_ShenWu_Brightness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_Contrast_DefalutVal", xw32_ShenWu_Contrast_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_Saturation_DefalutVal", xw32_ShenWu_Saturation_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_Sharpness_DefalutVal", xw32_ShenWu_Sharpness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_Gamma_DefalutVal", xw32_ShenWu_Gamma_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_Gain_DefalutVal", xw32_ShenWu_Gain_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        }
                    }

                }
                //神物2
                if (workmod_Val == 2)
                {
                    // Block for mode 2, which uses the ShenWu_2 field and key names with the same
                    // capture-then-save pattern as the other modes.
                    Delay(1);

                    if (IsG3_FW == true && is_wx32 == false)
                    {
                        // On non-wx32 firmware, only the G3_ShenWu_2 fields are set: six values
                        // from the snapshot, plus auto white balance and auto exposure on and B, R
                        // and Exposure at 0.
                        G3_ShenWu_2_Brightness_DefalutVal = wifiCameraVideoParm[0].Brightness;
                        G3_ShenWu_2_Contrast_DefalutVal = wifiCameraVideoParm[0].Contrast;
                        G3_ShenWu_2_Saturation_DefalutVal = wifiCameraVideoParm[0].Saturation;
                        G3_ShenWu_2_Sharpness_DefalutVal = wifiCameraVideoParm[0].Sharpness;
                        G3_ShenWu_2_Gamma_DefalutVal = wifiCameraVideoParm[0].Gamma;
                        G3_ShenWu_2_Gain_DefalutVal = wifiCameraVideoParm[0].Gain;
                        G3_ShenWu_2_autoWhiteBalance_DefalutVal = true;
                        G3_ShenWu_2_B_DefalutVal = 0;
                        G3_ShenWu_2_R_DefalutVal = 0;
                        G3_ShenWu_2_autoExposure_DefalutVal = true;
                        G3_ShenWu_2_Exposure_DefalutVal = 0;
                    }
                    else
                        if (IsG3_FW == true && is_wx32 == true)
                        {
                            // Each chained assignment sets both the G3_ShenWu_2 field and the
                            // xw32_ShenWu_2 field to the same snapshot value.
                            xw32_ShenWu_2_Brightness_DefalutVal = G3_ShenWu_2_Brightness_DefalutVal = wifiCameraVideoParm[0].Brightness;
                            xw32_ShenWu_2_Contrast_DefalutVal   =  G3_ShenWu_2_Contrast_DefalutVal = wifiCameraVideoParm[0].Contrast;
                            xw32_ShenWu_2_Saturation_DefalutVal = G3_ShenWu_2_Saturation_DefalutVal = wifiCameraVideoParm[0].Saturation;
                            xw32_ShenWu_2_Sharpness_DefalutVal = G3_ShenWu_2_Sharpness_DefalutVal = wifiCameraVideoParm[0].Sharpness;
                            xw32_ShenWu_2_Gamma_DefalutVal = G3_ShenWu_2_Gamma_DefalutVal = wifiCameraVideoParm[0].Gamma;
                            xw32_ShenWu_2_Gain_DefalutVal   = G3_ShenWu_2_Gain_DefalutVal = wifiCameraVideoParm[0].Gain;
                            G3_ShenWu_2_autoWhiteBalance_DefalutVal = true;
                            G3_ShenWu_2_B_DefalutVal = 0;
                            G3_ShenWu_2_R_DefalutVal = 0;
                            G3_ShenWu_2_autoExposure_DefalutVal = true;
                            G3_ShenWu_2_Exposure_DefalutVal = 0;
                        }


                    // The Delay(100) call comes before the save step, and the same model test
                    // chooses which key family to compare and write.
                    Delay(100);
                    if (IsG3_FW == true && is_wx32 == false)
                    {
                        // Change detection for mode 2. It reads the six G3_ShenWu_2 defaults and
                        // sets isbcs if any text differs from the captured value.
                        bool isbcs = false;
                        string tibcs1 = oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_2_Brightness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        string tibcs2 = oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_2_Contrast_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        string tibcs3 = oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_2_Saturation_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        string tibcs4 = oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_2_Sharpness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        string tibcs5 = oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_2_Gamma_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        string tibcs6 = oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_2_Gain_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        // A missing or empty stored value cannot equal a number's ToString text,
                        // so on the first run for this mode every key gets written.
                        if (tibcs1 != G3_ShenWu_2_Brightness_DefalutVal.ToString() || tibcs2 != G3_ShenWu_2_Contrast_DefalutVal.ToString() || tibcs3 != G3_ShenWu_2_Saturation_DefalutVal.ToString() ||
                            tibcs4 != G3_ShenWu_2_Sharpness_DefalutVal.ToString() || tibcs5 != G3_ShenWu_2_Gamma_DefalutVal.ToString() || tibcs6 != G3_ShenWu_2_Gain_DefalutVal.ToString())
                        {
                            isbcs = true;
                        }
                        if (isbcs == true)
                        {
                            // The G3 section's mode-2 working values are overwritten with the
                            // captured defaults and the literal "true" and "0" values.
                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_Brightness_Val", G3_ShenWu_2_Brightness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_Contrast_Val", G3_ShenWu_2_Contrast_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_Saturation_Val", G3_ShenWu_2_Saturation_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_Sharpness_Val", G3_ShenWu_2_Sharpness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_Gamma_Val", G3_ShenWu_2_Gamma_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_Gain_Val", G3_ShenWu_2_Gain_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_autoWhiteBalance_Val", "true", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_B_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_R_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_autoExposure_Val", "true", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_Exposure_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            // The VideoParam reference defaults for mode 2 are updated, and these
                            // are what the next call compares against.
                            oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_2_Brightness_DefalutVal", G3_ShenWu_2_Brightness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_2_Contrast_DefalutVal", G3_ShenWu_2_Contrast_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_2_Saturation_DefalutVal", G3_ShenWu_2_Saturation_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_2_Sharpness_DefalutVal", G3_ShenWu_2_Sharpness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_2_Gamma_DefalutVal", G3_ShenWu_2_Gamma_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_2_Gain_DefalutVal", G3_ShenWu_2_Gain_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        }

                    }
                    else if (IsG3_FW == true && is_wx32 == true)
                    {
                        // This is the wx32 save path for mode 2. It compares the xw32_ShenWu_2
                        // stored defaults with the xw32 fields.
                        bool isbcs = false;
                        string tibcs1 = oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_2_Brightness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        string tibcs2 = oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_2_Contrast_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        string tibcs3 = oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_2_Saturation_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        string tibcs4 = oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_2_Sharpness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        string tibcs5 = oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_2_Gamma_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        string tibcs6 = oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_2_Gain_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        // The same exact string comparison as the other modes: one differing value
                        // out of the six is enough to rewrite them all.
                        if (tibcs1 != xw32_ShenWu_2_Brightness_DefalutVal.ToString() || tibcs2 != xw32_ShenWu_2_Contrast_DefalutVal.ToString() || tibcs3 != xw32_ShenWu_2_Saturation_DefalutVal.ToString() ||
                            tibcs4 != xw32_ShenWu_2_Sharpness_DefalutVal.ToString() || tibcs5 != xw32_ShenWu_2_Gamma_DefalutVal.ToString() || tibcs6 != xw32_ShenWu_2_Gain_DefalutVal.ToString())
                        {
                            isbcs = true;
                        }
                        if (isbcs == true)
                        {
                            // The xw32 section's mode-2 working values are reset to the captured
                            // defaults and fixed literals.
                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_Brightness_Val", xw32_ShenWu_2_Brightness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_Contrast_Val", xw32_ShenWu_2_Contrast_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_Saturation_Val", xw32_ShenWu_2_Saturation_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_Sharpness_Val", xw32_ShenWu_2_Sharpness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_Gamma_Val", xw32_ShenWu_2_Gamma_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_Gain_Val", xw32_ShenWu_2_Gain_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_autoWhiteBalance_Val", "true", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_B_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_R_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_autoExposure_Val", "true", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_Exposure_Val", "0", AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            // The xw32_ShenWu_2 reference defaults are stored, so an unchanged
                            // camera produces no write on the next call.
                            oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_2_Brightness_DefalutVal", xw32_ShenWu_2_Brightness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_2_Contrast_DefalutVal", xw32_ShenWu_2_Contrast_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_2_Saturation_DefalutVal", xw32_ShenWu_2_Saturation_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_2_Sharpness_DefalutVal", xw32_ShenWu_2_Sharpness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_2_Gamma_DefalutVal", xw32_ShenWu_2_Gamma_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_2_Gain_DefalutVal", xw32_ShenWu_2_Gain_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        }
                    }
                }

                // This runs on every path past the null check, after any default fields and INI
                // keys have been updated, including when IsG3_FW is false or workmod_Val is
                // outside 0 to 2.
                Get_G3_xw32_Val();

        }

    }
}
