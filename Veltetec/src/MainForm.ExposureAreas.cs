/*
 * Handles the selected camera's white-balance R and B sliders and the exposure-area controls of
 * the video parameter panel. The R and B handlers force white balance to flag 2 and wait, longer
 * for a WiFi camera. They write the slider into Pan or Tilt between Aperture.Val writes, and on G3
 * firmware read Pan back to pick an INI key and a matching field. The three exposure-area radio
 * handlers clear user exposure, set BacklightCompensation to 2, 1 or 0, turn Exposure.Flag on and
 * resync the exposure checkbox. The user-exposure button and checkbox reset four exposure points
 * and switch the camera into user exposure.
 */
using System;
using System.Windows.Forms;
using AxKoDrawLib;
using Newtonsoft.Json;
using System.Net.Sockets;
using Veltetec.oComponent;
using Veltetec.oTool;
using Veltetec.oTool.TheUpperToolbar;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter
    {
        /// <summary>
        /// 白平衡R值调节
        /// </summary>

        public void TeR_G3_ValueChaned(object sender, EventArgs e)
        {
            // Each handler takes frame.SelectedCam once and returns when no camera is selected;
            // the lines after that read frame.SelectedCam again rather than the local cam.
            CamUi cam = frame.SelectedCam;
            if (cam == null) return;
            // White balance Flag is forced to 2 before any R value is written, and the assignment
            // is skipped when it already holds 2.
            if (cam.WhiteBalance.Flag != 2)
                cam.WhiteBalance.Flag = 2;

            // After the flag change a WiFi camera gets 500 ms, any other camera 100 ms, before Pan
            // is touched.
            if (IsWiFiCam)
                Delay(500);
            else
                Delay(100);
            // Aperture.Val is set to 327720 before Pan is read, so the comparison sees Pan after
            // that write; if Pan already equals the slider, the handler ends with nothing saved.
            frame.SelectedCam.Aperture.Val = 327720;
            if (frame.SelectedCam.Pan.Val == videoParam.TeR.Value)
                return;
            // Aperture.Val 40 is written just before Pan; the slider value is truncated by the int
            // cast, so 12.7 becomes 12.
            frame.SelectedCam.Aperture.Val = 40;
            frame.SelectedCam.Pan.Val = (int)videoParam.TeR.Value;
            // Waits 500 ms after the Pan write, before the firmware branch sets Aperture.Val
            // 327770 and reads Pan again.
            Delay(500);
            // The combined IsG3_FW and is_wx32 test comes first because the plain IsG3_FW branch
            // would also match; each change saves to at most one INI section.
            if (IsG3_FW&&is_wx32)
            {
                //位移
                frame.SelectedCam.Aperture.Val = 327770;
                //工业线
                if (frame.SelectedCam.Pan.Val == 0)
                {
                    // Pan read after the 327770 write picks the key: 0, 1 or 2 select one of three
                    // keys, any other value saves nothing. The file path is SettingIniFilePath +
                    // ".\\setting\\app\\" + AppProductName + ".ini", and the value is saved as a
                    // long string, so 128.0 is written as "128".
                    oLang.WritePrivateProfileString("xw32", "xw32_GongYe_R_Val", ((long)videoParam.TeR.Value).ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                    // The field is set to the same int as the INI entry, so later code can use it
                    // without rereading the file.
                    xw32_GongYe_R_Val = (int)videoParam.TeR.Value;
                }
                //神舞线
                else if (frame.SelectedCam.Pan.Val == 1)
                {
                    oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_R_Val", ((long)videoParam.TeR.Value).ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                    xw32_ShenWu_R_Val = (int)videoParam.TeR.Value;
                }
                //神舞线2
                else if (frame.SelectedCam.Pan.Val == 2)
                {
                    oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_R_Val", ((long)videoParam.TeR.Value).ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                    xw32_ShenWu_2_R_Val = (int)videoParam.TeR.Value;
                }
            }
            else if(IsG3_FW)
            {
                //位移
                frame.SelectedCam.Aperture.Val = 327770;
                //工业线
                if (frame.SelectedCam.Pan.Val == 0)
                {
                    // Same three-way key choice on Pan as the xw32 branch, stored under section
                    // "G3" with G3_ keys and fields.
                    oLang.WritePrivateProfileString("G3", "G3_GongYe_R_Val", ((long)videoParam.TeR.Value).ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                    G3_GongYe_R_Val = (int)videoParam.TeR.Value;
                }
                //神舞线
                else if (frame.SelectedCam.Pan.Val == 1)
                {
                    oLang.WritePrivateProfileString("G3", "G3_ShenWu_R_Val", ((long)videoParam.TeR.Value).ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                    G3_ShenWu_R_Val = (int)videoParam.TeR.Value;
                }
                //神舞线2
                else if (frame.SelectedCam.Pan.Val == 2)
                {
                    oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_R_Val", ((long)videoParam.TeR.Value).ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                    G3_ShenWu_2_R_Val = (int)videoParam.TeR.Value;
                }
            }

        }
        /// <summary>
        /// Mirrors the R handler for the B slider: same flag, delays and Aperture.Val writes, but
        /// compares and writes Tilt; the INI key is still chosen by Pan, not by Tilt.
        /// </summary>
        public void TeB_G3_ValueChaned(object sender, EventArgs e)
        {
            CamUi cam = frame.SelectedCam;
            if (cam == null) return;
            if (cam.WhiteBalance.Flag != 2)
                cam.WhiteBalance.Flag = 2;

            if (IsWiFiCam)
                Delay(500);
            else
                Delay(100);

            frame.SelectedCam.Aperture.Val = 327720;
            // Returns without saving when Tilt already equals the B slider after the 327720 write.
            if (frame.SelectedCam.Tilt.Val == videoParam.TeB.Value)
                return;
            frame.SelectedCam.Aperture.Val = 40;
            frame.SelectedCam.Tilt.Val = (int)videoParam.TeB.Value;
            Delay(500);
            if (IsG3_FW && is_wx32)
            {
                //位移
                frame.SelectedCam.Aperture.Val = 327770;
                //工业线
                if (frame.SelectedCam.Pan.Val == 0)
                {
                    // B values for xw32 firmware go to the B_Val keys of section "xw32", keyed by
                    // Pan 0, 1 or 2.
                    oLang.WritePrivateProfileString("xw32", "xw32_GongYe_B_Val", ((long)videoParam.TeB.Value).ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                    xw32_GongYe_B_Val = (int)videoParam.TeB.Value;
                }
                //神舞线
                else if (frame.SelectedCam.Pan.Val == 1)
                {
                    oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_B_Val", ((long)videoParam.TeB.Value).ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                    xw32_ShenWu_B_Val = (int)videoParam.TeB.Value;
                }
                //神舞线2
                else if (frame.SelectedCam.Pan.Val == 2)
                {
                    oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_B_Val", ((long)videoParam.TeB.Value).ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                    xw32_ShenWu_2_B_Val = (int)videoParam.TeB.Value;
                }
            }
            else if (IsG3_FW)
            {
                //位移
                frame.SelectedCam.Aperture.Val = 327770;
                //工业线
                if (frame.SelectedCam.Pan.Val == 0)
                {
                    // Without is_wx32, the B value is saved under section "G3", again keyed by Pan
                    // 0, 1 or 2.
                    oLang.WritePrivateProfileString("G3", "G3_GongYe_B_Val", ((long)videoParam.TeB.Value).ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                    G3_GongYe_B_Val = (int)videoParam.TeB.Value;
                }
                //神舞线
                else if (frame.SelectedCam.Pan.Val == 1)
                {
                    oLang.WritePrivateProfileString("G3", "G3_ShenWu_B_Val", ((long)videoParam.TeB.Value).ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                    G3_ShenWu_B_Val = (int)videoParam.TeB.Value;
                }
                //神舞线2
                else if (frame.SelectedCam.Pan.Val == 2)
                {
                    oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_B_Val", ((long)videoParam.TeB.Value).ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                    G3_ShenWu_2_B_Val = (int)videoParam.TeB.Value;
                }
            }

        }
        /// <summary>
        /// 曝光点改变
        /// </summary>
        private void CK_9ProntExp_CheckedChanged(object sender, EventArgs e)
        {
            // Acts only when its radio button becomes checked; unchecking the previously selected
            // radio button also raises CheckedChanged and is ignored by the Checked test.
            CamUi cam = frame.SelectedCam;
            if (cam == null) return;
            VideoParam frameVideoParam = frame.VideoParam;
            // Precondition: the handler must be attached to a RadioButton, because rb.Checked is
            // read right after the as cast.
            RadioButton rb = sender as RadioButton;
            if (rb.Checked)
            {
                // With user white balance active, only user exposure is cleared and the redraw
                // mode switched to the white-balance one, leaving EdgeCheckStatus as it is;
                // otherwise edge check is set to None as well.
                if (frame.SelectedCam.UserWB_Mode == UserWB_Mode.E_User_WB)
                {
                    frame.SelectedCam.UserExp_Mode = UserExp_Mode.E_None_Exp;
                    frame.SelectedCam.UserExp_WB_Draw_Refish_Mode = UserExp_WB_Draw_Refish_Mode.E_User_WBRefish;
                }
                else
                {
                    frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.None;
                    frame.SelectedCam.UserExp_Mode = UserExp_Mode.E_None_Exp;
                }
                // BacklightCompensation selects the exposure area: this handler writes 2, the
                // centre handler 1 and the full-area handler 0.
                frame.SelectedCam.BacklightCompensation.Val = 2;
                frame.SelectedCam.Exposure.Flag = 1;
                // CkExposure_CheckedChanged is detached while Checked is set from Exposure.Flag so
                // it does not run, then attached again; removing before adding leaves one
                // subscription when one was attached.
                videoParam.CkExposure.CheckedChanged -= CkExposure_CheckedChanged;
                videoParam.CkExposure.Checked = ((frame.SelectedCam.Exposure.Flag == 1));
                // The exposure slider is enabled only while the exposure checkbox is unchecked;
                // here it is checked, so the slider is disabled.
                videoParam.TeExposure.Enabled = !videoParam.CkExposure.Checked;
                videoParam.CkExposure.CheckedChanged += CkExposure_CheckedChanged;
            }
        }

        /// <summary>
        /// Same steps as the handler above, with BacklightCompensation set to 1.
        /// </summary>
        private void CK_CenterExp_CheckedChanged(object sender, EventArgs e)
        {
            CamUi cam = frame.SelectedCam;
            if (cam == null) return;
            VideoParam frameVideoParam = frame.VideoParam;
            RadioButton rb = sender as RadioButton;
            if (rb.Checked)
            {
                if (frame.SelectedCam.UserWB_Mode == UserWB_Mode.E_User_WB)
                {
                    frame.SelectedCam.UserExp_Mode = UserExp_Mode.E_None_Exp;
                    frame.SelectedCam.UserExp_WB_Draw_Refish_Mode = UserExp_WB_Draw_Refish_Mode.E_User_WBRefish;
                }
                else
                {
                    frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.None;
                    frame.SelectedCam.UserExp_Mode = UserExp_Mode.E_None_Exp;
                }

                //中央曝光
                frame.SelectedCam.BacklightCompensation.Val = 1;
                frame.SelectedCam.Exposure.Flag = 1;
                videoParam.CkExposure.CheckedChanged -= CkExposure_CheckedChanged;
                videoParam.CkExposure.Checked = ((frame.SelectedCam.Exposure.Flag == 1));
                videoParam.TeExposure.Enabled = !videoParam.CkExposure.Checked;
                videoParam.CkExposure.CheckedChanged += CkExposure_CheckedChanged;
            }
        }

        /// <summary>
        /// Same steps as the handlers above, with BacklightCompensation set to 0.
        /// </summary>
        private void Ck_FullExp_CheckedChanged(object sender, EventArgs e)
        {
            CamUi cam = frame.SelectedCam;
            if (cam == null) return;
            VideoParam frameVideoParam = frame.VideoParam;
            RadioButton rb = sender as RadioButton;
            if (rb.Checked)
            {
                if (frame.SelectedCam.UserWB_Mode == UserWB_Mode.E_User_WB)
                {
                    frame.SelectedCam.UserExp_Mode = UserExp_Mode.E_None_Exp;
                    frame.SelectedCam.UserExp_WB_Draw_Refish_Mode = UserExp_WB_Draw_Refish_Mode.E_User_WBRefish;
                }
                else
                {
                    frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.None;
                    frame.SelectedCam.UserExp_Mode = UserExp_Mode.E_None_Exp;
                }

                //全域曝光
                frame.SelectedCam.BacklightCompensation.Val = 0;
                frame.SelectedCam.Exposure.Flag = 1;
                videoParam.CkExposure.CheckedChanged -= CkExposure_CheckedChanged;
                videoParam.CkExposure.Checked = ((frame.SelectedCam.Exposure.Flag == 1));
                videoParam.TeExposure.Enabled = !videoParam.CkExposure.Checked;
                videoParam.CkExposure.CheckedChanged += CkExposure_CheckedChanged;
            }
        }

        /// <summary>
        /// Toggles on UserExp_Mode: E_None_Exp enters user exposure, any other mode leaves it.
        /// </summary>
        private void btUserExp_Click(object sender, EventArgs e)
        {
            CamUi cam = frame.SelectedCam;
            if (cam == null) return;

            if (frame.SelectedCam.UserExp_Mode == UserExp_Mode.E_None_Exp)
            {
                // Before entering user exposure the tool state is switched: objectTool's Bt3 is
                // selected, the KoWnd function mode set to 6, system messages routed to the video
                // window handle and the cursor set to Hand.
                FindControl(objectTool);
                FindControl(DocobjectTool);
                FindControl(this.tabPage);
                objectTool.Bt3.Selected = true;
                cam.KoWnd.KoSetFunctionMode(6);
                cam.HwndSystemMsg = cam.HwndVideo;
                cam.CursorFunction = CursorFunction.Hand;

                VideoParam frameVideoParam = frame.VideoParam;

                // Entering user exposure cancels user white balance: its mode is cleared, redraw
                // set to none, and after 200 ms the white-balance checkbox is unchecked with its
                // handler detached.
                frame.SelectedCam.UserWB_Mode = UserWB_Mode.E_None_WB;
                frame.SelectedCam.UserExp_WB_Draw_Refish_Mode = UserExp_WB_Draw_Refish_Mode.E_None_NoRefish;

                Delay(200);
                videoParam.ck_UserWB.CheckedChanged -= ck_UserWB_CheckedChanged;
                videoParam.ck_UserWB.Checked = false;
                videoParam.ck_UserWB.CheckedChanged += ck_UserWB_CheckedChanged;

                //重置曝光标记
                oDshowEx.oDSEX_SetExpPoint(frame.SelectedCam.DevPtr, 0, -30, -30);
                // Together with the call above, exposure points 0 to 3 are each set to (-30, -30)
                // before user exposure starts.
                oDshowEx.oDSEX_SetExpPoint(frame.SelectedCam.DevPtr, 1, -30, -30);
                oDshowEx.oDSEX_SetExpPoint(frame.SelectedCam.DevPtr, 2, -30, -30);
                oDshowEx.oDSEX_SetExpPoint(frame.SelectedCam.DevPtr, 3, -30, -30);

                // Mode and redraw mode are switched to user exposure only after the four points
                // are reset.
                frame.SelectedCam.UserExp_Mode = UserExp_Mode.E_User_Exp;
                frame.SelectedCam.UserExp_WB_Draw_Refish_Mode = UserExp_WB_Draw_Refish_Mode.E_User_ExpRefish;

                // EdgeCheckStatus passes through Auto and ends at Manual; whatever the property
                // setter does for Auto runs before Manual is applied.
                frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.Auto;

                frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.Manual;
                videoParam.btUserExp.Selected = true;
            }
            else
            {
                // Leaving user exposure follows the radio handlers, except the path without user
                // white balance also sets the redraw mode to E_None_NoRefish.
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
                // The button's Selected state follows the mode it just set: true when entering,
                // false when leaving.
                videoParam.btUserExp.Selected = false;
            }

        }

        /// <summary>
        /// Checkbox form of entering user exposure, with no tool switching and no change to
        /// UserWB_Mode; Delay(200) runs on every change, and unchecking changes nothing.
        /// </summary>
        private void Ck_UserExp_CheckedChanged(object sender, EventArgs e)
        {
            CamUi cam = frame.SelectedCam;
            if (cam == null) return;
            VideoParam frameVideoParam = frame.VideoParam;
            // Precondition: the handler must be attached to a CheckBox, because ck.Checked is read
            // after the as cast.
            System.Windows.Forms.CheckBox ck = sender as System.Windows.Forms.CheckBox;
            Delay(200);
            if (ck.Checked)
            {
                // Only the white-balance checkbox is unchecked, with its handler detached so
                // ck_UserWB_CheckedChanged does not run.
                videoParam.ck_UserWB.CheckedChanged -= ck_UserWB_CheckedChanged;
                videoParam.ck_UserWB.Checked = false;
                videoParam.ck_UserWB.CheckedChanged += ck_UserWB_CheckedChanged;

                //重置曝光标记
                oDshowEx.oDSEX_SetExpPoint(frame.SelectedCam.DevPtr, 0, -30, -30);
                oDshowEx.oDSEX_SetExpPoint(frame.SelectedCam.DevPtr, 1, -30, -30);
                oDshowEx.oDSEX_SetExpPoint(frame.SelectedCam.DevPtr, 2, -30, -30);
                oDshowEx.oDSEX_SetExpPoint(frame.SelectedCam.DevPtr, 3, -30, -30);

                frame.SelectedCam.UserExp_Mode = UserExp_Mode.E_User_Exp;
                frame.SelectedCam.UserExp_WB_Draw_Refish_Mode = UserExp_WB_Draw_Refish_Mode.E_User_ExpRefish;

                frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.Auto;

                frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.Manual;
            }
            else
            {
            }
        }
        //end 自定义曝光
    }
}
