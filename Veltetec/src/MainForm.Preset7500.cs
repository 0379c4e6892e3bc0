#define USE_PHOTO_TRACE
#define _HIGHT_AUTOFOCUS_

using System;
using System.Windows.Forms;
using System.Data.OleDb;
using System.IO.Ports;
using System.Media;
using System.Security.Cryptography;
using Veltetec.oComponent;
using Veltetec.oTool;
using Veltetec.oTool.TheUpperToolbar;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, System.Windows.Forms.IMessageFilter
    {


        #region 控件声明
        public ObjectTool objectTool = null;
        public ObjectTool DocobjectTool = null;







        bool IsShenWu_first = true;



        #endregion

        #region 7500///，4000，弱光切换
        /// <summary>
        /// Switches to the 7500 lighting preset. With a wireless camera, the first use also syncs
        /// stored picture defaults with the camera firmware. It then reapplies the saved picture
        /// values to the camera and the sliders.
        /// </summary>
        private void rd7500_CheckedChanged(System.Object sender, System.EventArgs e)
        {


            CamUi vtemp = frame.SelectedCam;
            if (vtemp == null) return;
            RadioButton cbx = sender as RadioButton;
            // The handler also fires when a radio button becomes unchecked; only the newly checked
            // button does any work.
            if (cbx.Checked)
            {
                frame.SelectedCam.Aperture.Val = 100;
                frame.SelectedCam.Pan.Val = 2;

                vtemp.Aperture.Val = 90;
                vtemp.Pan.Val = 1;

                ((RadioButton)rdlowlight).CheckedChanged -= rdlowlight_CheckedChanged;
                ((RadioButton)rd7500).CheckedChanged -= rd7500_CheckedChanged;
                ((RadioButton)rd4000).CheckedChanged -= rd4000_CheckedChanged;
                // The three preset handlers are detached first, so setting Checked here does not
                // re-enter rd7500_CheckedChanged or the other preset handlers.
                if (frame.SelectedCam.Pan.Val == 1)
                { ((RadioButton)rd7500).Checked = true; }
                else if (frame.SelectedCam.Pan.Val == 2)
                { ((RadioButton)rd4000).Checked = true; }

                // Slider handlers are detached while values are pushed into the sliders below.
                // Otherwise each assignment would fire TrackValueChaned and send the value back to
                // the camera mid-update. They are reattached at the end, so every return path
                // after this point must reach that reattach.
                videoParam.TeBrightness.TrackValueChaned -= TeBrightness_ValueChaned;
                videoParam.TeContrast.TrackValueChaned -= TeContrast_ValueChaned;
                videoParam.TeSaturation.TrackValueChaned -= TeSaturation_ValueChaned;
                videoParam.TeSharpeness.TrackValueChaned -= TeSharpeness_ValueChaned;
                videoParam.TeGamma.TrackValueChaned -= TeGamma_ValueChaned;


                // The firmware defaults are read and compared only once per session, on the first
                // check of this preset with a wireless camera; IsShenWu_first is cleared before
                // anything else, so a failure inside this block is not retried on a later switch.
                if (IsShenWu_first && IsWiFiCam)
                {
                    IsShenWu_first = false;
                    bool Is_DefaultValueChanged = false;
                    //神武3.0默认值是根据固件版本来的
                    if (IsG3_FW && !is_wx32)
                    {
                        //神武3.0 根据wifi摄像头是不是wx32来判断                 
                        WifiCamreaGetVideoPaam();//获取wifi摄像头参数

                        G3_ShenWu_Brightness_DefalutVal = wifiCameraVideoParm[0].Brightness;
                        G3_ShenWu_Contrast_DefalutVal = wifiCameraVideoParm[0].Contrast;
                        G3_ShenWu_Saturation_DefalutVal = wifiCameraVideoParm[0].Saturation;
                        G3_ShenWu_Sharpness_DefalutVal = wifiCameraVideoParm[0].Sharpness;
                        G3_ShenWu_Gamma_DefalutVal = wifiCameraVideoParm[0].Gamma;
                        G3_ShenWu_Gain_DefalutVal = wifiCameraVideoParm[0].Gain;

                        string G3_ShenWu_Brightness_DefalutVal_str = oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_Brightness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        string G3_ShenWu_Contrast_DefalutVal_str = oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_Contrast_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        string G3_ShenWu_Saturation_DefalutVal_str = oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_Saturation_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        string G3_ShenWu_Sharpness_DefalutVal_str = oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_Sharpness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        string G3_ShenWu_Gamma_DefalutVal_str = oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_Gamma_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        string G3_ShenWu_Gain_DefalutVal_str = oLang.oReadStringFromIni("VideoParam", "G3_ShenWu_Gain_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");

                        // Stored defaults come back as strings and are compared against the
                        // camera's integers as text. A missing key or any single differing value
                        // (say stored "50", camera now 48) counts as a firmware change.
                        if (G3_ShenWu_Brightness_DefalutVal_str != G3_ShenWu_Brightness_DefalutVal.ToString() ||
                            G3_ShenWu_Contrast_DefalutVal_str != G3_ShenWu_Contrast_DefalutVal.ToString() ||
                            G3_ShenWu_Saturation_DefalutVal_str != G3_ShenWu_Saturation_DefalutVal.ToString() ||
                            G3_ShenWu_Sharpness_DefalutVal_str != G3_ShenWu_Sharpness_DefalutVal.ToString() ||
                            G3_ShenWu_Gamma_DefalutVal_str != G3_ShenWu_Gamma_DefalutVal.ToString() ||
                            G3_ShenWu_Gain_DefalutVal_str != G3_ShenWu_Gain_DefalutVal.ToString())
                        {
                            //说明固件是不是有变化了                            
                            Is_DefaultValueChanged = true;
                        }

                        // On a firmware change, the user's saved picture values in the G3 section
                        // are overwritten with the new camera defaults, with white balance and
                        // exposure reset to auto and 0. The new defaults are then stored under
                        // VideoParam, so the next start compares against them.
                        if (Is_DefaultValueChanged)
                        {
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

                            oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_Brightness_DefalutVal", G3_ShenWu_Brightness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_Contrast_DefalutVal", G3_ShenWu_Contrast_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_Saturation_DefalutVal", G3_ShenWu_Saturation_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_Sharpness_DefalutVal", G3_ShenWu_Sharpness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_Gamma_DefalutVal", G3_ShenWu_Gamma_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "G3_ShenWu_Gain_DefalutVal", G3_ShenWu_Gain_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        }
                    }
                    else if (IsG3_FW && is_wx32)
                    {
                        ///WX32
                        WifiCamreaGetVideoPaam();//获取wifi摄像头参数

                        // The wx32 branch fills both the xw32 and the G3 default fields from the
                        // same camera read, so the G3 defaults also follow the wx32 firmware here.
                        xw32_ShenWu_Brightness_DefalutVal = G3_ShenWu_Brightness_DefalutVal = wifiCameraVideoParm[0].Brightness;
                        xw32_ShenWu_Contrast_DefalutVal = G3_ShenWu_Contrast_DefalutVal = wifiCameraVideoParm[0].Contrast;
                        xw32_ShenWu_Saturation_DefalutVal = G3_ShenWu_Saturation_DefalutVal = wifiCameraVideoParm[0].Saturation;
                        xw32_ShenWu_Sharpness_DefalutVal = G3_ShenWu_Sharpness_DefalutVal = wifiCameraVideoParm[0].Sharpness;
                        xw32_ShenWu_Gamma_DefalutVal = G3_ShenWu_Gamma_DefalutVal = wifiCameraVideoParm[0].Gamma;
                        xw32_ShenWu_Gain_DefalutVal = G3_ShenWu_Gain_DefalutVal = wifiCameraVideoParm[0].Gain;


                        // These locals keep the G3 names but read the xw32 keys, so the comparison
                        // below is against the stored wx32 defaults only.
                        string G3_ShenWu_Brightness_DefalutVal_str = oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_Brightness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        string G3_ShenWu_Contrast_DefalutVal_str = oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_Contrast_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        string G3_ShenWu_Saturation_DefalutVal_str = oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_Saturation_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        string G3_ShenWu_Sharpness_DefalutVal_str = oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_Sharpness_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        string G3_ShenWu_Gamma_DefalutVal_str = oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_Gamma_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        string G3_ShenWu_Gain_DefalutVal_str = oLang.oReadStringFromIni("VideoParam", "xw32_ShenWu_Gain_DefalutVal", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");

                        if (G3_ShenWu_Brightness_DefalutVal_str != xw32_ShenWu_Brightness_DefalutVal.ToString() ||
                            G3_ShenWu_Contrast_DefalutVal_str != xw32_ShenWu_Contrast_DefalutVal.ToString() ||
                            G3_ShenWu_Saturation_DefalutVal_str != xw32_ShenWu_Saturation_DefalutVal.ToString() ||
                            G3_ShenWu_Sharpness_DefalutVal_str != xw32_ShenWu_Sharpness_DefalutVal.ToString() ||
                            G3_ShenWu_Gamma_DefalutVal_str != xw32_ShenWu_Gamma_DefalutVal.ToString() ||
                            G3_ShenWu_Gain_DefalutVal_str != xw32_ShenWu_Gain_DefalutVal.ToString())
                        {
                            //说明固件是不是有变化了                            
                            Is_DefaultValueChanged = true;
                        }

                        // Same reset as the G3 branch, written to the xw32 section and to the xw32
                        // default keys.
                        if (Is_DefaultValueChanged)
                        {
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

                            oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_Brightness_DefalutVal", xw32_ShenWu_Brightness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_Contrast_DefalutVal", xw32_ShenWu_Contrast_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_Saturation_DefalutVal", xw32_ShenWu_Saturation_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_Sharpness_DefalutVal", xw32_ShenWu_Sharpness_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_Gamma_DefalutVal", xw32_ShenWu_Gamma_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                            oLang.WritePrivateProfileString("VideoParam", "xw32_ShenWu_Gain_DefalutVal", xw32_ShenWu_Gain_DefalutVal.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                        }
                    }
                }

                // Roll is only forced to 1 when the device is not a FenGuangXi unit; such units
                // keep their current Roll.
                if (!Is_FenGuangXi)
                {
                    vtemp.Roll.Val = 1;//新版球幕关闭镜头校正可通过此接口关闭.
                }

                // A wireless camera gets contrast, saturation and sharpness on the sliders only.
                // Only brightness and gamma are written to the device. A wired camera gets every
                // value written to both the device and the slider.
                if (IsWiFiCam)
                {
                    if (IsG3_FW && is_wx32)
                    {
                        #region 首武wx32

                        // The brightness slider is driven from the stored gain value, while the
                        // stored brightness goes to the device's Brightness below.
                        videoParam.TeBrightness.Value = xw32_ShenWu_Gain_Val;
                        videoParam.TeContrast.Value = xw32_ShenWu_Contrast_Val;
                        videoParam.TeSaturation.Value = xw32_ShenWu_Saturation_Val;
                        videoParam.TeSharpeness.Value = xw32_ShenWu_Sharpness_Val;

                        vtemp.Brightness.Val = xw32_ShenWu_Brightness_Val;
                        // One chained assignment sets the device gamma first and then the slider,
                        // so both hold the same value.
                        videoParam.TeGamma.Value = vtemp.Gamma.Val = xw32_ShenWu_Gamma_Val;

                        #endregion
                    }
                    else
                    {
                        #region 首武

                        // Non-wx32 wireless cameras use the G3 values, including when IsG3_FW is
                        // false.
                        videoParam.TeBrightness.Value = G3_ShenWu_Gain_Val;
                        videoParam.TeContrast.Value = G3_ShenWu_Contrast_Val;
                        videoParam.TeSaturation.Value = G3_ShenWu_Saturation_Val;
                        videoParam.TeSharpeness.Value = G3_ShenWu_Sharpness_Val;

                        vtemp.Brightness.Val = G3_ShenWu_Brightness_Val;
                        videoParam.TeGamma.Value = vtemp.Gamma.Val = G3_ShenWu_Gamma_Val;

                        #endregion
                    }

                }
                else
                {
                    if (IsG3_FW && is_wx32)
                    {
                        #region 神武wx32

                        // Each chained assignment sets the device property first and then mirrors
                        // the same number on the slider.
                        videoParam.TeBrightness.Value = vtemp.Gain.Val = xw32_ShenWu_Gain_Val;
                        videoParam.TeContrast.Value = vtemp.Contrast.Val = xw32_ShenWu_Contrast_Val;
                        videoParam.TeSaturation.Value = vtemp.Saturation.Val = xw32_ShenWu_Saturation_Val;
                        videoParam.TeSharpeness.Value = vtemp.Sharpness.Val = xw32_ShenWu_Sharpness_Val;

                        vtemp.Brightness.Val = xw32_ShenWu_Brightness_Val;
                        videoParam.TeGamma.Value = vtemp.Gamma.Val = xw32_ShenWu_Gamma_Val;

                        #endregion
                    }
                    else
                    {

                        #region 神武

                        videoParam.TeBrightness.Value = vtemp.Gain.Val = G3_ShenWu_Gain_Val;
                        videoParam.TeContrast.Value = vtemp.Contrast.Val = G3_ShenWu_Contrast_Val;
                        videoParam.TeSaturation.Value = vtemp.Saturation.Val = G3_ShenWu_Saturation_Val;
                        videoParam.TeSharpeness.Value = vtemp.Sharpness.Val = G3_ShenWu_Sharpness_Val;

                        vtemp.Brightness.Val = G3_ShenWu_Brightness_Val;
                        videoParam.TeGamma.Value = vtemp.Gamma.Val = G3_ShenWu_Gamma_Val;

                        #endregion

                    }
                }

                // Reattach the slider and preset handlers in the reverse order of detaching, now
                // that the camera and UI agree.
                videoParam.TeGamma.TrackValueChaned += TeGamma_ValueChaned;
                videoParam.TeBrightness.TrackValueChaned += TeBrightness_ValueChaned;
                videoParam.TeContrast.TrackValueChaned += TeContrast_ValueChaned;
                videoParam.TeSaturation.TrackValueChaned += TeSaturation_ValueChaned;
                videoParam.TeSharpeness.TrackValueChaned += TeSharpeness_ValueChaned;

                ((RadioButton)rd4000).CheckedChanged += rd4000_CheckedChanged;
                ((RadioButton)rd7500).CheckedChanged += rd7500_CheckedChanged;
                ((RadioButton)rdlowlight).CheckedChanged += rdlowlight_CheckedChanged;
            }
        }
        #endregion

        #region //自定义白平衡、峰光校正

        /// <summary>
        /// Toggles user-defined white-balance point selection on the selected camera. Turning it on
        /// puts the video window into point-picking mode and turns user exposure off. Turning it
        /// off keeps the refresh mode for user exposure if that is active.
        /// </summary>
        void btUserWB_Click(System.Object sender, System.EventArgs e)
        {
            CamUi vtemp = frame.SelectedCam;
            if (vtemp == null) return;

            // E_None_WB means the feature is currently off, so this press turns it on.
            if (frame.SelectedCam.UserWB_Mode == UserWB_Mode.E_None_WB)
            {
                //15版本没有上三角工具栏这个东西了
                FindControl(objectTool);
                FindControl(DocobjectTool);
                FindControl(tabPage);

                ((oButton)objectTool.Bt3).Selected = true;

                // Function mode 6 and routing system messages to the video window let mouse clicks
                // on the video reach the point selection.
                vtemp.KoWnd.KoSetFunctionMode(6);
                vtemp.HwndSystemMsg = vtemp.HwndVideo;
                vtemp.CursorFunction = CursorFunction.Hand;   //选择的是鼠标

                // User exposure and user white balance are exclusive here, so exposure mode is
                // cleared before white balance is enabled.
                frame.SelectedCam.UserExp_Mode = UserExp_Mode.E_None_Exp;
                frame.SelectedCam.UserExp_WB_Draw_Refish_Mode = UserExp_WB_Draw_Refish_Mode.E_None_NoRefish;

                VideoParam ControlPanel = frame.VideoParam;

                //去掉自动-手动切换的CheckedChanged                        
                videoParam.Ck_UserExp.CheckedChanged -= Ck_UserExp_CheckedChanged;
                videoParam.Ck_UserExp.Checked = false;
                //再加上
                videoParam.Ck_UserExp.CheckedChanged += Ck_UserExp_CheckedChanged;

                // All four white-balance points (indices 0 to 3) are moved to -30, -30, which
                // clears any earlier selection before the user picks new ones. Return codes are
                // not checked.
                int val1 = oDshowEx.oDSEX_SetWBPoint(frame.SelectedCam.DevPtr, 0, -30, -30);
                int val2 = oDshowEx.oDSEX_SetWBPoint(frame.SelectedCam.DevPtr, 1, -30, -30);
                int val3 = oDshowEx.oDSEX_SetWBPoint(frame.SelectedCam.DevPtr, 2, -30, -30);
                int val4 = oDshowEx.oDSEX_SetWBPoint(frame.SelectedCam.DevPtr, 3, -30, -30);

                frame.SelectedCam.UserWB_Mode = UserWB_Mode.E_User_WB;
                frame.SelectedCam.UserExp_WB_Draw_Refish_Mode = UserExp_WB_Draw_Refish_Mode.E_User_WBRefish;

                //边缘检测是被推动让自定义白平衡 显示
                frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.Auto;
                frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.Manual;

                (videoParam.btUserWB as oButton).Selected = true;
            }
            else
            {
                // When user exposure is still active, its refresh mode is kept and edge check is
                // left on, because the exposure overlay still needs it.
                if (frame.SelectedCam.UserExp_Mode == UserExp_Mode.E_User_Exp)
                {
                    frame.SelectedCam.UserWB_Mode = UserWB_Mode.E_None_WB;
                    frame.SelectedCam.UserExp_WB_Draw_Refish_Mode = UserExp_WB_Draw_Refish_Mode.E_User_ExpRefish;
                }
                else
                {
                    // Edge check is turned off only when neither user mode remains active.
                    frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.None;

                    frame.SelectedCam.UserWB_Mode = UserWB_Mode.E_None_WB;
                    frame.SelectedCam.UserExp_WB_Draw_Refish_Mode = UserExp_WB_Draw_Refish_Mode.E_None_NoRefish;
                }
                (videoParam.btUserWB as oButton).Selected = false;
            }
        }

        /// <summary>
        /// Checkbox form of the white-balance toggle. Checking it does the same enabling steps as
        /// btUserWB_Click, without the toolbar and video window setup. Unchecking does nothing, so
        /// the camera stays in user white-balance mode until it is cleared elsewhere.
        /// </summary>
        void ck_UserWB_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            CamUi vtemp = frame.SelectedCam;
            if (vtemp == null) return;

            VideoParam ControlPanel = frame.VideoParam;
            CheckBox c = sender as CheckBox;
            if (c.Checked)
            {
                //auto--手动
                //去掉自动-手动切换的CheckedChanged                        
                videoParam.Ck_UserExp.CheckedChanged -= Ck_UserExp_CheckedChanged;
                // Unchecked with its handler detached, for the same reason as in btUserWB_Click.
                videoParam.Ck_UserExp.Checked = false;
                //再加上
                videoParam.Ck_UserExp.CheckedChanged += Ck_UserExp_CheckedChanged;

                // Reset all four white-balance points to -30, -30 before a new selection.
                int val1 = oDshowEx.oDSEX_SetWBPoint(frame.SelectedCam.DevPtr, 0, -30, -30);
                int val2 = oDshowEx.oDSEX_SetWBPoint(frame.SelectedCam.DevPtr, 1, -30, -30);
                int val3 = oDshowEx.oDSEX_SetWBPoint(frame.SelectedCam.DevPtr, 2, -30, -30);
                int val4 = oDshowEx.oDSEX_SetWBPoint(frame.SelectedCam.DevPtr, 3, -30, -30);

                frame.SelectedCam.UserWB_Mode = UserWB_Mode.E_User_WB;
                frame.SelectedCam.UserExp_WB_Draw_Refish_Mode = UserExp_WB_Draw_Refish_Mode.E_User_WBRefish;

                //边缘检测是被推动让自定义白平衡 显示
                frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.Auto;
                frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.Manual;

            }
            else
            {
            }
        }

        #endregion

    }
}
