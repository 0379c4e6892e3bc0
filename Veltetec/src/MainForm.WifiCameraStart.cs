/*
 * Fills the camera's video-parameter panel from the first entry of wifiCameraVideoParm and from
 * settings in the product's ini file. Its one method sets each slider's range and value, combo
 * box, checkbox and radio button in turn. Around each change it detaches the control's event
 * handler and attaches it again, so filling the panel does not run the handlers that user edits
 * would run. The exposure and red/blue gain ranges come from repeated reads. Each read first sets
 * frame.SelectedCam.Aperture.Val to a min, max or current id, then reads the Pan or Tilt value.
 */
using System;
using System.Windows.Forms;
using Veltetec.oComponent;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter
    {
        #region 8521

        /// <summary>
        /// Only element 0 is read anywhere here, so the array must be non-null and hold at least
        /// one entry before FillPanelFromWifiCamera runs.
        /// </summary>
        private hwVideoParam[] wifiCameraVideoParm;

        /// <summary>
        /// Its height is increased by 300 each time the panel is filled.
        /// </summary>
        public oComponent.TabControlEx tabPage;
        /// <summary>
        /// Checked from the G3_rdlowlight or 4K_rdlowlight ini key, depending on is_wx32.
        /// </summary>
        private oComponent.RadioButtonEx rdlowlight;






        #region 开始获取

        /// <summary>
        /// Sets IsG3_FW and then fills the panel top to bottom. Each handler is detached before its
        /// control is written and attached again after, so each handler stays subscribed once even
        /// if this method runs repeatedly.
        /// </summary>
        private void FillPanelFromWifiCamera()
        {
            IsG3_FW = true;


            videoParam.TeBrightness.TrackValueChaned -= TeBrightness_ValueChaned;
            // Brightness slider range and value come from the Gain fields, not the Brightness
            // fields.
            videoParam.TeBrightness.Max = wifiCameraVideoParm[0].GainMax;
            videoParam.TeBrightness.Min = wifiCameraVideoParm[0].GainMin;
            videoParam.TeBrightness.Value = wifiCameraVideoParm[0].Gain;
            videoParam.TeBrightness.TrackValueChaned += TeBrightness_ValueChaned;

            videoParam.TeContrast.TrackValueChaned -= TeContrast_ValueChaned;
            videoParam.TeContrast.Max = wifiCameraVideoParm[0].ContrastMax;
            videoParam.TeContrast.Min = wifiCameraVideoParm[0].ContrastMin;
            videoParam.TeContrast.Value = wifiCameraVideoParm[0].Contrast;
            videoParam.TeContrast.TrackValueChaned += TeContrast_ValueChaned;

            videoParam.TeSaturation.TrackValueChaned -= TeSaturation_ValueChaned;
            videoParam.TeSaturation.Max = wifiCameraVideoParm[0].SaturationMax;
            videoParam.TeSaturation.Min = wifiCameraVideoParm[0].SaturationMin;
            videoParam.TeSaturation.Value = wifiCameraVideoParm[0].Saturation;
            videoParam.TeSaturation.TrackValueChaned += TeSaturation_ValueChaned;

            videoParam.TeSharpeness.TrackValueChaned -= TeSharpeness_ValueChaned;
            videoParam.TeSharpeness.Max = wifiCameraVideoParm[0].SharpnessMax;
            videoParam.TeSharpeness.Min = wifiCameraVideoParm[0].SharpnessMin;
            videoParam.TeSharpeness.Value = wifiCameraVideoParm[0].Sharpness;
            videoParam.TeSharpeness.TrackValueChaned += TeSharpeness_ValueChaned;

            videoParam.TeGamma.TrackValueChaned -= TeGamma_ValueChaned;
            videoParam.TeGamma.Max = wifiCameraVideoParm[0].GammaMax;
            videoParam.TeGamma.Min = wifiCameraVideoParm[0].GammaMin;
            videoParam.TeGamma.Value = wifiCameraVideoParm[0].Gamma;
            videoParam.TeGamma.TrackValueChaned += TeGamma_ValueChaned;


            videoParam.CbPowerline.SelectedIndexChanged -= CbPowerline_SelectedIndexChanged;
            // PowerLineFrequency 1 selects index 0; any other value, for example 0 or 2, selects
            // index 1.
            videoParam.CbPowerline.SelectedIndex = (wifiCameraVideoParm[0].PowerLineFrequency == 1) ? 0 : 1;
            videoParam.CbPowerline.SelectedIndexChanged += CbPowerline_SelectedIndexChanged;

            videoParam.plLed.Visible = videoParam.CkLed.Visible;

            // Exact, case-sensitive match: "True" gives true, but "true" gives false, unlike the
            // later ini reads that lower-case the value first.
            frame.IsSaveVideoParam = oLang.oReadStringFromIni("VideoParam", "IsSaveVideoParam", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini") == "True" ? true : false;
            videoParam.CkSaveVideoParam.Checked = frame.IsSaveVideoParam;


            // Brightness and Gamma from the same parameter entry are sent back to the camera right
            // after the sliders are filled.
            WifiCameraSetVideoParam(hwVideoParaCmd.HW_VPCMD_BRIGHTNESS, wifiCameraVideoParm[0].Brightness);
            WifiCameraSetVideoParam(hwVideoParaCmd.HW_VPCMD_GAMMA, wifiCameraVideoParm[0].Gamma);



            string VIDPID = "";
            VIDPID = oLang.oReadStringFromIni("VideoParam", "VIDPID", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");

            // The stored VIDPID must equal G3_4K_Sn for saved values to be applied below.
            if (VIDPID == G3_4K_Sn)
            {
                frame.IsSameVIDPID = true;
            }
            else
            {
                frame.IsSameVIDPID = false;
            }

            // Saved values are applied only when saving is enabled and the stored VIDPID matches.
            // The four slider handlers are detached so write_G3_xw32_val can change them without
            // their handlers running.
            if (frame.IsSaveVideoParam == true && frame.IsSameVIDPID == true)
            {
                videoParam.TeBrightness.TrackValueChaned -= TeBrightness_ValueChaned;
                videoParam.TeContrast.TrackValueChaned -= TeContrast_ValueChaned;
                videoParam.TeSaturation.TrackValueChaned -= TeSaturation_ValueChaned;
                videoParam.TeSharpeness.TrackValueChaned -= TeSharpeness_ValueChaned;
                write_G3_xw32_val();

                videoParam.TeBrightness.TrackValueChaned += TeBrightness_ValueChaned;
                videoParam.TeContrast.TrackValueChaned += TeContrast_ValueChaned;
                videoParam.TeSaturation.TrackValueChaned += TeSaturation_ValueChaned;
                videoParam.TeSharpeness.TrackValueChaned += TeSharpeness_ValueChaned;
            }



            RdGongYe.CheckedChanged -= RdGongYe_CheckedChanged;
            RdShenWu.CheckedChanged -= RdShenWu_CheckedChanged;
            // workmod_Val 0 checks RdGongYe, and any other value checks RdShenWu. Both handlers
            // are detached so the selection does not trigger a mode change.
            if (workmod_Val == 0)
                RdGongYe.Checked = true;
            else
                RdShenWu.Checked = true;
            RdShenWu.CheckedChanged += RdShenWu_CheckedChanged;
            RdGongYe.CheckedChanged += RdGongYe_CheckedChanged;



            videoParam.Teautoaf.Visible = false;
            videoParam.Ckautoaf.Visible = false;
            videoParam.gB_Debug.Visible = false;
            videoParam.CkExposure.Visible = true;


            videoParam.GbExp.Visible = false;

            videoParam.GbExp.ForeColor = this.ForeColor;
            videoParam.GbExp.BackColor = this.BackColor;

            // The net result of these lines is a hidden backlight slider and exposure group, with
            // backlight compensation reset to 0.
            videoParam.TeBacklightComp.Visible = true;
            videoParam.TeBacklightComp.Visible = false;
            videoParam.GbExp.Visible = false;
            frame.SelectedCam.BacklightCompensation.Val = 0;


            // Exposure.Flag 1 enables brightness and disables the exposure slider; any other flag
            // does the reverse.
            if (frame.SelectedCam.Exposure.Flag == 1)
            {
                videoParam.TeBrightness.Enabled = true;
                videoParam.TeExposure.Enabled = false;
            }
            else
            {
                videoParam.TeBrightness.Enabled = false;
                videoParam.TeExposure.Enabled = true;
            }

            videoParam.btUserExp.Visible = videoParam.lbbtUserExp.Visible = true;
            videoParam.lbbtUserExp.ForeColor = videoParam.btUserExp.ForeColor = this.ForeColor;
            // Detached here and re-attached at the end of the exposure block, so one subscription
            // remains after repeated calls.
            videoParam.btUserExp.Click -= btUserExp_Click;
            videoParam.Ck_UserExp.Visible = false;


            videoParam.Label10.Visible = videoParam.TeBacklightComp.Visible = false;

            videoParam.Ck_UserExp.CheckedChanged -= Ck_UserExp_CheckedChanged;


            videoParam.Ck_FullExp.CheckedChanged -= Ck_FullExp_CheckedChanged;
            videoParam.CK_CenterExp.CheckedChanged -= CK_CenterExp_CheckedChanged;
            videoParam.CK_9ProntExp.CheckedChanged -= CK_9ProntExp_CheckedChanged;
            // Only flag 2 disables the exposure group; other flags leave its Enabled state as it
            // was.
            if (frame.SelectedCam.Exposure.Flag == 2)
            {
                videoParam.GbExp.Enabled = false;
            }
            videoParam.CK_9ProntExp.CheckedChanged += CK_9ProntExp_CheckedChanged;
            videoParam.CK_CenterExp.CheckedChanged += CK_CenterExp_CheckedChanged;
            videoParam.Ck_FullExp.CheckedChanged += Ck_FullExp_CheckedChanged;


            videoParam.Ck_UserExp.CheckedChanged += Ck_UserExp_CheckedChanged;
            videoParam.btUserExp.Click += btUserExp_Click;


            // The growth accumulates: two calls add 600 pixels to each control.
            tabPage.Height += 300;
            videoParam.Height += 300;

            tabPage.Refresh();
            videoParam.Refresh();


            videoParam.TeExposure.Visible = true;
            if (IsWiFiCam)
            {
                //曝光
                frame.SelectedCam.Aperture.Val = (int)MotorizedControllerApertureId.HW_ACTION_ABS_PAN_MIN;
                // Three reads follow, each set up by a different Aperture id: minimum, then
                // maximum, then current. After each call Pan from element 0 gives the slider's
                // Min, Max or Value.
                WifiCamreaGetVideoPaam();
                videoParam.TeExposure.Min = wifiCameraVideoParm[0].Pan;

                frame.SelectedCam.Aperture.Val = (int)MotorizedControllerApertureId.HW_ACTION_ABS_PAN_MAX;
                WifiCamreaGetVideoPaam();
                videoParam.TeExposure.Max = wifiCameraVideoParm[0].Pan;

                frame.SelectedCam.Aperture.Val = (int)MotorizedControllerApertureId.HW_ACTION_ABS_PAN;
                // Min and Max are set while the handler is still attached; it is detached only
                // before Value is written.
                videoParam.TeExposure.TrackValueChaned -= TeExposure_ValueChaned;

                WifiCamreaGetVideoPaam();
                videoParam.TeExposure.Value = wifiCameraVideoParm[0].Pan;


                videoParam.TeExposure.TrackValueChaned += TeExposure_ValueChaned;


                videoParam.CkExposure.CheckedChanged -= CkExposure_CheckedChanged;
                // The checkbox reflects Exposure.Flag == 1, and the slider is enabled only when it
                // is unchecked. This matches the enable rule above for the exposure slider.
                videoParam.CkExposure.Checked = (frame.SelectedCam.Exposure.Flag == 1) ? true : false;
                videoParam.TeExposure.Enabled = !videoParam.CkExposure.Checked;
                videoParam.CkExposure.CheckedChanged += CkExposure_CheckedChanged;
            }//if (IsWiFiCam) 
            else
            {
                //曝光
                frame.SelectedCam.Aperture.Val = (int)MotorizedControllerApertureId.HW_ACTION_ABS_PAN_MIN;
                // In the non-WiFi path the Aperture id is set in the same order, but Pan.Val is
                // read straight from the selected camera without a refresh call.
                videoParam.TeExposure.Min = frame.SelectedCam.Pan.Val;

                frame.SelectedCam.Aperture.Val = (int)MotorizedControllerApertureId.HW_ACTION_ABS_PAN_MAX;
                videoParam.TeExposure.Max = frame.SelectedCam.Pan.Val;

                frame.SelectedCam.Aperture.Val = (int)MotorizedControllerApertureId.HW_ACTION_ABS_PAN;
                videoParam.TeExposure.TrackValueChaned -= TeExposure_ValueChaned;
                videoParam.TeExposure.Value = frame.SelectedCam.Pan.Val;
                videoParam.TeExposure.TrackValueChaned += TeExposure_ValueChaned;


                videoParam.CkExposure.CheckedChanged -= CkExposure_CheckedChanged;
                videoParam.CkExposure.Checked = (frame.SelectedCam.Exposure.Flag == 1) ? true : false;
                videoParam.TeExposure.Enabled = !videoParam.CkExposure.Checked;
                videoParam.CkExposure.CheckedChanged += CkExposure_CheckedChanged;
            }


            //白平衡
            videoParam.TeWb.Visible = false;
            videoParam.CkWb.CheckedChanged -= CkWb_CheckedChanged;
            // WhiteBalance.Flag 1 checks auto white balance and disables the red and blue sliders;
            // any other flag unchecks it and enables them.
            if (frame.SelectedCam.WhiteBalance.Flag == 1)
            {
                videoParam.CkWb.Checked = true;
                videoParam.TeB.Enabled = videoParam.TeR.Enabled = false;
            }
            else
            {
                videoParam.CkWb.Checked = false;
                videoParam.TeB.Enabled = videoParam.TeR.Enabled = true;
            }
            videoParam.CkWb.CheckedChanged += CkWb_CheckedChanged;


            videoParam.LbteR.Visible = true;
            videoParam.TeR.Visible = true;
            videoParam.LbteB.Visible = true;
            videoParam.TeB.Visible = true;

            // Both G3 handlers are detached for all three range and value steps below.
            videoParam.TeR.TrackValueChaned -= TeR_G3_ValueChaned;
            videoParam.TeB.TrackValueChaned -= TeB_G3_ValueChaned;


            // Same min/max/current pattern as exposure, using the gain ids. Pan supplies the red
            // slider and Tilt supplies the blue slider.
            frame.SelectedCam.Aperture.Val = (int)MotorizedControllerApertureId.HW_ACTION_ABS_GAIN_MIN;
            videoParam.TeR.Min = frame.SelectedCam.Pan.Val;
            videoParam.TeB.Min = frame.SelectedCam.Tilt.Val;


            frame.SelectedCam.Aperture.Val = (int)MotorizedControllerApertureId.HW_ACTION_ABS_GAIN_MAX;
            videoParam.TeR.Max = frame.SelectedCam.Pan.Val;
            videoParam.TeB.Max = frame.SelectedCam.Tilt.Val;


            frame.SelectedCam.Aperture.Val = (int)MotorizedControllerApertureId.HW_ACTION_ABS_GAIN;
            videoParam.TeR.Value = frame.SelectedCam.Pan.Val;
            videoParam.TeB.Value = frame.SelectedCam.Tilt.Val;


            videoParam.TeR.TrackValueChaned += TeR_G3_ValueChaned;
            videoParam.TeB.TrackValueChaned += TeB_G3_ValueChaned;




            videoParam.ck_UserWB.Visible = false;
            videoParam.lbbtUserWB.Visible = videoParam.btUserWB.Visible = true;
            videoParam.lbbtUserWB.ForeColor = videoParam.btUserWB.ForeColor = this.ForeColor;
            videoParam.ck_UserWB.ForeColor = this.ForeColor;

            // Detach then attach leaves exactly one Click and one CheckedChanged subscription,
            // however many times the panel is filled.
            videoParam.btUserWB.Click -= btUserWB_Click;
            videoParam.btUserWB.Click += btUserWB_Click;
            videoParam.ck_UserWB.CheckedChanged -= ck_UserWB_CheckedChanged;
            videoParam.ck_UserWB.CheckedChanged += ck_UserWB_CheckedChanged;



            // IsG3_FW was set true at the top, so is_wx32 alone decides which key is read: false
            // reads G3_rdlowlight.
            if (IsG3_FW == true && is_wx32 == false)
            {
                string rdlowlight_val;
                rdlowlight_val = oLang.oReadStringFromIni("VideoParam", "G3_rdlowlight", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                // Only "true" in any letter case checks the button; any other value leaves its
                // current state unchanged.
                if (rdlowlight_val.ToLower() == "true")
                {

                    rdlowlight.CheckedChanged -= rdlowlight_CheckedChanged;
                    rdlowlight.Checked = true;
                    rdlowlight.CheckedChanged += rdlowlight_CheckedChanged;

                }
            }

            // is_wx32 true reads the 4K_rdlowlight key, with the same check-only-on-true rule.
            if (IsG3_FW == true && is_wx32 == true)
            {
                string rdlowlight_val;
                rdlowlight_val = oLang.oReadStringFromIni("VideoParam", "4K_rdlowlight", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                if (rdlowlight_val.ToLower() == "true")
                {

                    rdlowlight.CheckedChanged -= rdlowlight_CheckedChanged;
                    rdlowlight.Checked = true;
                    rdlowlight.CheckedChanged += rdlowlight_CheckedChanged;

                }
            }


            videoParam.lbbtOneExp.Visible = true;
            // Detach then attach keeps a single Click subscription for the one-shot exposure
            // button; the one-shot white-balance button follows the same pattern.
            videoParam.btOneExp.Click -= btOneExp_Click;
            videoParam.btOneExp.Click += btOneExp_Click;
            videoParam.btOneExp.Visible = true;
            videoParam.btOneExp.ForeColor = this.ForeColor;

            videoParam.lbbtOneWB.Visible = true;
            videoParam.btOneWB.Click -= btOneWB_Click;
            videoParam.btOneWB.Click += btOneWB_Click;
            videoParam.btOneWB.Visible = true;
            videoParam.btOneWB.ForeColor = this.ForeColor;

            string val_4K;
            val_4K = oLang.oReadStringFromIni("VideoParam", "Ck_ImageAdd_4K_3840", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
            // Unlike the low-light keys, this checkbox is set in both cases, true or false, with
            // its handler detached each time.
            if (val_4K.ToLower() == "true")
            {
                videoAdj.Ck_ImageAdd_4K_3840.CheckedChanged -= Ck_ImageAdd_4K_3840_CheckedChanged;
                videoAdj.Ck_ImageAdd_4K_3840.Checked = true;
                videoAdj.Ck_ImageAdd_4K_3840.CheckedChanged += Ck_ImageAdd_4K_3840_CheckedChanged;

            }
            else
            {
                videoAdj.Ck_ImageAdd_4K_3840.CheckedChanged -= Ck_ImageAdd_4K_3840_CheckedChanged;
                videoAdj.Ck_ImageAdd_4K_3840.Checked = false;
                videoAdj.Ck_ImageAdd_4K_3840.CheckedChanged += Ck_ImageAdd_4K_3840_CheckedChanged;
            }
        
        }

        #endregion
        #endregion
    }
}
