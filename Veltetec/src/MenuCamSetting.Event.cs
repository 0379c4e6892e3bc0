/*
 * Handles the white-balance checkbox for the selected camera, switching between automatic and
 * manual modes. On G3 firmware, unless the product name is JCAM, it updates the camera's mode
 * fields and enables or disables the R and B sliders. It loads their range and value from the
 * camera and saves the checkbox state, plus the slider values in manual mode, to a per-product INI
 * file and matching fields. Otherwise it only keeps the single TeWb slider and the camera in step.
 * Slider change handlers are detached around programmatic updates so that those updates do not
 * fire them.
 */
using System;
using System.Windows.Forms;
using Veltetec.oTool;
using Veltetec.oComponent;
using AppSetZentatoId;

namespace Veltetec
{
    public partial class MainForm
    {
        #region 白平衡
        /// <summary>
        /// Runs on each toggle; checked means automatic white balance and unchecked means manual.
        /// sender must be a CheckBox, because sel.Checked is read without a null check. Returns
        /// early when no camera is selected.
        /// </summary>
        private void CkWb_CheckedChanged(object sender, EventArgs e)
        {
            CamUi camUi = frame.SelectedCam;
            if (camUi == null) return;
            VideoParam vp = frame.VideoParam;
            CheckBox sel = sender as CheckBox;
            // Wireless cameras get a Delay(500) pause before any camera property is written.
            if (frame.SelectedCam.IsDevice("wireless", "cam")) Delay(500);
            // Flag is 1 when checked and 2 when unchecked, and it is set on every path, including
            // the non-G3 branch below.
            camUi.WhiteBalance.Flag = sel.Checked ? 1 : 2;
            if (IsG3_FW && Application.ProductName != "JCAM")
            {
                if (sel.Checked)
                {
                    // In user exposure mode the refresh mode keeps exposure refreshing. Otherwise
                    // edge checking is also cleared and no refresh is requested. Either way the
                    // user white-balance mode goes back to none.
                    if (frame.SelectedCam.UserExp_Mode == UserExp_Mode.E_User_Exp)
                    {
                        frame.SelectedCam.UserWB_Mode = UserWB_Mode.E_None_WB;
                        frame.SelectedCam.UserExp_WB_Draw_Refish_Mode = UserExp_WB_Draw_Refish_Mode.E_User_ExpRefish;
                    }
                    else
                    {
                        frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.None;
                        frame.SelectedCam.UserWB_Mode = UserWB_Mode.E_None_WB;
                        frame.SelectedCam.UserExp_WB_Draw_Refish_Mode = UserExp_WB_Draw_Refish_Mode.E_None_NoRefish;
                    }
                    // Automatic mode deselects the user white-balance button, zeroes
                    // BacklightCompensation and disables both the R and B sliders.
                    videoParam.btUserWB.Selected = false;
                    frame.SelectedCam.BacklightCompensation.Val = 0;
                    vp.TeB.Enabled = vp.TeR.Enabled = false;
                }
                else
                {
                    vp.TeB.Enabled = vp.TeR.Enabled = true;
                    // Detach the slider handlers so that setting Min, Max and Value below does not
                    // fire them. They are reattached at the end of this block, and an exception in
                    // between would leave them detached.
                    vp.TeWb.TrackValueChaned -= TeWb_ValueChaned;
                    videoParam.TeR.TrackValueChaned -= TeR_G3_ValueChaned;
                    videoParam.TeB.TrackValueChaned -= TeB_G3_ValueChaned;
                    // Each Aperture write is followed at once by reads of Pan and Tilt, which
                    // become the R and B slider settings: after 368680 the minima, after 409640
                    // the maxima, after 327720 the current values. Keep each write directly before
                    // its reads.
                    frame.SelectedCam.Aperture.Val = 368680;
                    videoParam.TeR.Min = frame.SelectedCam.Pan.Val;
                    videoParam.TeB.Min = frame.SelectedCam.Tilt.Val;
                    frame.SelectedCam.Aperture.Val = 409640;
                    videoParam.TeR.Max = frame.SelectedCam.Pan.Val;
                    videoParam.TeB.Max = frame.SelectedCam.Tilt.Val;
                    frame.SelectedCam.Aperture.Val = 327720;
                    videoParam.TeR.Value = frame.SelectedCam.Pan.Val;
                    videoParam.TeB.Value = frame.SelectedCam.Tilt.Val;
                    vp.TeWb.TrackValueChaned += TeWb_ValueChaned;
                    videoParam.TeR.TrackValueChaned += TeR_G3_ValueChaned;
                    videoParam.TeB.TrackValueChaned += TeB_G3_ValueChaned;
                }
                // Saves the checkbox state under section xw32 when is_wx32 is set, or G3
                // otherwise. The Aperture write comes before the Pan read, whose result 0, 1 or 2
                // picks the key and the field. Any other reading saves nothing.
                if (IsG3_FW && is_wx32)
                {
                    frame.SelectedCam.Aperture.Val = 327770;
                    if (frame.SelectedCam.Pan.Val == 0)
                    {
                        // The bool is written as True or False. The path is SettingIniFilePath +
                        // .\setting\app\ + product name + .ini, and the field mirrors the saved
                        // value.
                        oLang.WritePrivateProfileString("xw32", "xw32_GongYe_autoWhiteBalance_Val", sel.Checked.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                        xw32_GongYe_autoWhiteBalance_Val = sel.Checked;
                    }
                    else if (frame.SelectedCam.Pan.Val == 1)
                    {
                        oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_autoWhiteBalance_Val", sel.Checked.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                        xw32_ShenWu_autoWhiteBalance_Val = sel.Checked;
                    }
                    else if (frame.SelectedCam.Pan.Val == 2)
                    {
                        oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_autoWhiteBalance_Val", sel.Checked.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                        xw32_ShenWu_2_autoWhiteBalance_Val = sel.Checked;
                    }
                }
                else if (IsG3_FW)
                {
                    frame.SelectedCam.Aperture.Val = 327770;
                    if (frame.SelectedCam.Pan.Val == 0)
                    {
                        oLang.WritePrivateProfileString("G3", "G3_GongYe_autoWhiteBalance_Val", sel.Checked.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                        G3_GongYe_autoWhiteBalance_Val = sel.Checked;
                    }
                    else if (frame.SelectedCam.Pan.Val == 1)
                    {
                        oLang.WritePrivateProfileString("G3", "G3_ShenWu_autoWhiteBalance_Val", sel.Checked.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                        G3_ShenWu_autoWhiteBalance_Val = sel.Checked;
                    }
                    else if (frame.SelectedCam.Pan.Val == 2)
                    {
                        oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_autoWhiteBalance_Val", sel.Checked.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                        G3_ShenWu_2_autoWhiteBalance_Val = sel.Checked;
                    }
                }

                // Manual mode only: after Delay(100), the R and B values loaded from the camera
                // above are saved. They use the same section choice and are keyed by a fresh Pan
                // reading.
                if (!sel.Checked)
                {
                    Delay(100);
                    if (IsG3_FW && is_wx32)
                    {
                        // Aperture is rewritten before every Pan read, since each saving block
                        // reads Pan again. R is saved here and B in the block below.
                        frame.SelectedCam.Aperture.Val = 327770;
                        if (frame.SelectedCam.Pan.Val == 0)
                        {
                            oLang.WritePrivateProfileString("xw32", "xw32_GongYe_R_Val", videoParam.TeR.Value.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            xw32_GongYe_R_Val = videoParam.TeR.Value;
                        }
                        else if (frame.SelectedCam.Pan.Val == 1)
                        {
                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_R_Val", videoParam.TeR.Value.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            xw32_ShenWu_R_Val = videoParam.TeR.Value;
                        }
                        else if (frame.SelectedCam.Pan.Val == 2)
                        {
                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_R_Val", videoParam.TeR.Value.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            xw32_ShenWu_2_R_Val = videoParam.TeR.Value;
                        }
                    }
                    else if (IsG3_FW)
                    {
                        frame.SelectedCam.Aperture.Val = 327770;
                        if (frame.SelectedCam.Pan.Val == 0)
                        {
                            oLang.WritePrivateProfileString("G3", "G3_GongYe_R_Val", videoParam.TeR.Value.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            G3_GongYe_R_Val = videoParam.TeR.Value;
                        }
                        else if (frame.SelectedCam.Pan.Val == 1)
                        {
                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_R_Val", videoParam.TeR.Value.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            G3_ShenWu_R_Val = videoParam.TeR.Value;
                        }
                        else if (frame.SelectedCam.Pan.Val == 2)
                        {
                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_R_Val", videoParam.TeR.Value.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            G3_ShenWu_2_R_Val = videoParam.TeR.Value;
                        }
                    }

                    // Same key selection as for R, now saving the B slider value.
                    if (IsG3_FW && is_wx32)
                    {
                        frame.SelectedCam.Aperture.Val = 327770;
                        if (frame.SelectedCam.Pan.Val == 0)
                        {
                            oLang.WritePrivateProfileString("xw32", "xw32_GongYe_B_Val", videoParam.TeB.Value.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            xw32_GongYe_B_Val = videoParam.TeB.Value;
                        }
                        else if (frame.SelectedCam.Pan.Val == 1)
                        {
                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_B_Val", videoParam.TeB.Value.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            xw32_ShenWu_B_Val = videoParam.TeB.Value;
                        }
                        else if (frame.SelectedCam.Pan.Val == 2)
                        {
                            oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_B_Val", videoParam.TeB.Value.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            xw32_ShenWu_2_B_Val = videoParam.TeB.Value;
                        }
                    }
                    else if (IsG3_FW)
                    {
                        frame.SelectedCam.Aperture.Val = 327770;
                        if (frame.SelectedCam.Pan.Val == 0)
                        {
                            oLang.WritePrivateProfileString("G3", "G3_GongYe_B_Val", videoParam.TeB.Value.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            G3_GongYe_B_Val = videoParam.TeB.Value;
                        }
                        else if (frame.SelectedCam.Pan.Val == 1)
                        {
                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_B_Val", videoParam.TeB.Value.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            G3_ShenWu_B_Val = videoParam.TeB.Value;
                        }
                        else if (frame.SelectedCam.Pan.Val == 2)
                        {
                            oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_B_Val", videoParam.TeB.Value.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                            G3_ShenWu_2_B_Val = videoParam.TeB.Value;
                        }
                    }
                }
            }
            else
            {
                // Non-G3 firmware, or the JCAM product, uses only the single TeWb slider.
                if (sel.Checked)
                {
                    // Automatic mode shows DefalutVal on the slider with its handler detached, so
                    // the default is displayed but not sent to the camera.
                    vp.TeWb.TrackValueChaned -= TeWb_ValueChaned;
                    vp.TeWb.Value = camUi.WhiteBalance.DefalutVal;
                    vp.TeWb.TrackValueChaned += TeWb_ValueChaned;
                }
                else
                {
                    // Manual mode. When Max exceeds 20000, the slider is loaded from the camera's
                    // current Val; otherwise the camera takes the slider's value. For example, Max
                    // 6500 sends the slider position to the camera, while Max 25000 shows the
                    // camera's value on the slider.
                    if (camUi.WhiteBalance.Max > 20000)
                    {
                        vp.TeWb.TrackValueChaned -= TeWb_ValueChaned;
                        vp.TeWb.Value = camUi.WhiteBalance.Val;
                        vp.TeWb.TrackValueChaned += TeWb_ValueChaned;
                    }
                    else
                    {
                        camUi.WhiteBalance.Val = vp.TeWb.Value;
                    }
                }
                // The slider accepts input only in manual mode.
                vp.TeWb.Enabled = !sel.Checked;
            }
        }
        #endregion
    }
}
