/*
 * Resets the selected camera and its video parameter panel to fixed defaults chosen by the
 * camera's work mode. The mode comes from writing 327770 to Aperture and then reading Pan, either
 * directly or, for a Wi-Fi camera, through WifiCamreaGetVideoPaam and wifiCameraVideoParm. Modes
 * 0, 1 and 2 pick the G3_GongYe_*, G3_ShenWu_* and G3_ShenWu_2_* defaults, and any other mode
 * applies nothing. Each setting is applied only when the camera reports Support == 1 for it, and
 * event handlers are detached around programmatic control changes. White-balance slider ranges
 * depend on a fixed order of Aperture writes and Pan/Tilt reads, and mode 2 also saves the auto
 * white-balance state to an INI file.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Printing;
using AxKoDrawLib;


using System.Threading;

using Veltetec.oComponent;
using Veltetec.oTool;

using Microsoft.Win32;
using Word = Microsoft.Office.Interop.Word;
using System.Net.Sockets;
using Newtonsoft.Json;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices.ComTypes;
using System.Management;
using System.Collections.Concurrent;
using System.Runtime.Remoting.Messaging;
using System.Data.SqlTypes;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm,IMessageFilter
    {
        /// <summary>
        /// 工艺参数键帽
        /// </summary>
        private void bt_G3_DefaultVideoParm()
        {
            // Nothing is reset when no camera is selected. Every later step reads or writes camera
            // values, so this check has to come before any of them.
            CamUi cai = frame.SelectedCam;
            if (cai == null)
                return;

            // Contrast, saturation, focus, power line, backlight, sharpness, gamma and gain
            // defaults go through this object taken from frame. The white-balance and exposure
            // steps work through the form's own videoParam field instead.
            VideoParam videoParm = frame.VideoParam;
            // Both paths write 327770 to Aperture before the mode is read. On a Wi-Fi camera the
            // mode is then taken from the Pan of the first entry of wifiCameraVideoParm after
            // WifiCamreaGetVideoPaam is called; on other cameras it comes from the camera's Pan
            // value directly.
            if (IsWiFiCam)
            {
                frame.SelectedCam.Aperture.Val = 327770;
                WifiCamreaGetVideoPaam();
                workmod_Val = (int)wifiCameraVideoParm[0].Pan;
            }
            else
            {
                frame.SelectedCam.Aperture.Val = 327770;
                // workmod_Val is not a local variable, so the mode read here stays in the form
                // after this method returns.
                workmod_Val = frame.SelectedCam.Pan.Val;
            }
            // Three parallel branches follow. A mode other than 0, 1 or 2 leaves every setting
            // untouched apart from the Aperture write above.
            if (workmod_Val == 0)
            {
                // Each capability block is guarded by Support == 1. A camera that does not report
                // that control keeps its current setting, and the matching slider is not touched.
                if (cai.Contrast.Support == 1)
                {
                    videoParm.TeContrast.Value = G3_GongYe_Contrast_DefalutVal;
                }
                if (cai.Saturation.Support == 1)
                {
                    videoParm.TeSaturation.Value = G3_GongYe_Saturation_DefalutVal;

                    //更改默认饱和灰度
                    if (frame.SelectedCam.IsDevice("wireless", "cam") && IsG3_FW == false)
                    {
                        // This applies only to a wireless camera while IsG3_FW is false and the
                        // camera reports 0x20 as its saturation default. The camera value is then
                        // written directly as 0x21 after the slider was set, and the slider itself
                        // is not moved to match.
                        if (cai.Saturation.DefalutVal == 0x20)
                        {
                            cai.Saturation.Val = 0x21;
                        }
                    }
                }
                if (cai.WhiteBalance.Support == 1)
                {
                    // In mode 0 both device kinds clear edge checking, the user white-balance mode
                    // and the refresh mode, and deselect btUserWB. The wireless path differs by
                    // forcing CkWb on without checking the flag read back, and by leaving
                    // ck_UserWB unchanged.
                    if (frame.SelectedCam.IsDevice("wireless", "cam"))
                    {
                        frame.SelectedCam.EdgeCheckStatus = Veltetec.oTool.EdgeCheckStatus.None;
                        frame.SelectedCam.UserWB_Mode = UserWB_Mode.E_None_WB;
                        frame.SelectedCam.UserExp_WB_Draw_Refish_Mode = UserExp_WB_Draw_Refish_Mode.E_None_NoRefish;
                        this.videoParam.btUserWB.Selected = false;
                        frame.SelectedCam.WhiteBalance.Flag = 1;
                        videoParam.TeWb.Visible = false;
                        // CkWb_CheckedChanged is removed before Checked is set and re-added after
                        // it, so ticking the box here only updates the panel and does not run the
                        // handler. Removing with a new delegate works because delegates compare
                        // equal by target and method.
                        videoParam.CkWb.CheckedChanged -= new EventHandler(CkWb_CheckedChanged);
                        videoParam.CkWb.Checked = true;
                        // With auto white balance on, the TeR and TeB sliders are disabled but
                        // still made visible below. They show the camera's values without
                        // accepting input.
                        videoParam.TeB.Enabled = videoParam.TeR.Enabled = false;
                        videoParam.CkWb.CheckedChanged += new EventHandler(CkWb_CheckedChanged);

                        videoParam.LbteR.Visible = true;
                        videoParam.TeR.Visible = true;
                        videoParam.LbteB.Visible = true;
                        videoParam.TeB.Visible = true;
                        // The slider handlers are detached so that the Value, Min and Max
                        // assignments below do not raise TeR_G3_ValueChaned or TeB_G3_ValueChaned.
                        videoParam.TeR.TrackValueChaned -= new EventHandler(TeR_G3_ValueChaned);
                        videoParam.TeB.TrackValueChaned -= new EventHandler(TeB_G3_ValueChaned);
                        // Pan and Tilt are read again after each Aperture write, and each read is
                        // expected to return a different number. The reads after 327720 become the
                        // current values, those after 368680 the minimums and those after 409640
                        // the maximums. TeR always takes Pan and TeB always takes Tilt. Moving a
                        // write away from its reads would put the numbers into the wrong slider
                        // property.
                        frame.SelectedCam.Aperture.Val = 327720;
                        videoParam.TeR.Value = frame.SelectedCam.Pan.Val;
                        videoParam.TeB.Value = frame.SelectedCam.Tilt.Val;
                        frame.SelectedCam.Aperture.Val = 368680;
                        videoParam.TeR.Min = frame.SelectedCam.Pan.Val;
                        videoParam.TeB.Min = frame.SelectedCam.Tilt.Val;
                        frame.SelectedCam.Aperture.Val = 409640;
                        videoParam.TeR.Max = frame.SelectedCam.Pan.Val;
                        videoParam.TeB.Max = frame.SelectedCam.Tilt.Val;
                        // The handlers are re-attached only after Value, Min and Max are all set,
                        // so user moves of the sliders reach the handlers again once this block
                        // ends.
                        videoParam.TeR.TrackValueChaned += new EventHandler(TeR_G3_ValueChaned);
                        videoParam.TeB.TrackValueChaned += new EventHandler(TeB_G3_ValueChaned);
                    }
                    else
                    {
                        frame.SelectedCam.EdgeCheckStatus = Veltetec.oTool.EdgeCheckStatus.None;
                        frame.SelectedCam.UserWB_Mode = UserWB_Mode.E_None_WB;
                        frame.SelectedCam.UserExp_WB_Draw_Refish_Mode = UserExp_WB_Draw_Refish_Mode.E_None_NoRefish;
                        this.videoParam.btUserWB.Selected = false;
                        // Only the non-wireless path in modes 0 and 2 unchecks ck_UserWB before
                        // handling the auto box.
                        videoParam.ck_UserWB.Checked = false;
                        videoParam.TeWb.Visible = false;
                        frame.SelectedCam.WhiteBalance.Flag = 1;
                        videoParam.CkWb.CheckedChanged -= new EventHandler(CkWb_CheckedChanged);
                        // Flag was just set to 1, so which branch runs depends on how that value
                        // compares with WbFlag.Auto when it is read back. The checkbox state and
                        // the enabling of TeR and TeB follow the result, which keeps the panel
                        // consistent with the flag.
                        if (frame.SelectedCam.WhiteBalance.Flag == (int)Veltetec.oTool.WbFlag.Auto)
                        {
                            videoParam.CkWb.Checked = true;
                            videoParam.TeB.Enabled = videoParam.TeR.Enabled = false;
                        }
                        else
                        {
                            videoParam.CkWb.Checked = false;
                            videoParam.TeB.Enabled = videoParam.TeR.Enabled = true;
                        }
                        videoParam.CkWb.CheckedChanged += new EventHandler(CkWb_CheckedChanged);
                        videoParam.LbteR.Visible = true;
                        videoParam.TeR.Visible = true;
                        videoParam.LbteB.Visible = true;
                        videoParam.TeB.Visible = true;
                        videoParam.TeR.TrackValueChaned -= new EventHandler(TeR_G3_ValueChaned);
                        videoParam.TeB.TrackValueChaned -= new EventHandler(TeB_G3_ValueChaned);
                        frame.SelectedCam.Aperture.Val = 327720;
                        videoParam.TeR.Value = frame.SelectedCam.Pan.Val;
                        videoParam.TeB.Value = frame.SelectedCam.Tilt.Val;
                        frame.SelectedCam.Aperture.Val = 368680;
                        videoParam.TeR.Min = frame.SelectedCam.Pan.Val;
                        videoParam.TeB.Min = frame.SelectedCam.Tilt.Val;
                        frame.SelectedCam.Aperture.Val = 409640;
                        videoParam.TeR.Max = frame.SelectedCam.Pan.Val;
                        videoParam.TeB.Max = frame.SelectedCam.Tilt.Val;
                        videoParam.TeR.TrackValueChaned += new EventHandler(TeR_G3_ValueChaned);
                        videoParam.TeB.TrackValueChaned += new EventHandler(TeB_G3_ValueChaned);
                    }
                }

                // Ck_FullExp is checked while its handler is still attached, and
                // BacklightCompensation.Val is set to 0. The metering checkboxes below are then
                // rebuilt from that value.
                if (cai.Exposure.Support == 1)
                {

                    videoParam.Ck_FullExp.Checked = true;
                    frame.SelectedCam.BacklightCompensation.Val = 0;
                    if (IsWiFiCam)
                    {

                        // On a Wi-Fi camera the exposure flag is set to ExposureFlag.Auto directly
                        // on the camera. The box is then ticked with its handler detached, so the
                        // handler does not repeat that write, and TeBrightness stays enabled.
                        videoParam.CkExposure.CheckedChanged -= new EventHandler(CkExposure_CheckedChanged);
                        cai.Exposure.Flag = (int)oTool.ExposureFlag.Auto;
                        videoParam.CkExposure.Checked = true;
                        videoParam.TeBrightness.Enabled = true;
                        videoParam.CkExposure.CheckedChanged += new EventHandler(CkExposure_CheckedChanged);
                    }
                    else
                    {
                        // On other cameras the box is cleared and then ticked while
                        // CkExposure_CheckedChanged is still attached. The box therefore always
                        // goes through a change, and the handler is driven even if the box started
                        // out checked.
                        videoParam.CkExposure.Checked = false;
                        videoParam.CkExposure.Checked = true;

                    }

                    // In mode 0 Delay(20) runs after either exposure path. Modes 1 and 2 call it
                    // only on the non-Wi-Fi path.
                    Delay(20);
                    // The backlight compensation slider and Label10 are hidden in every mode
                    // whenever exposure is supported.
                    videoParam.TeBacklightComp.Visible = videoParam.Label10.Visible = false;
                    // All four metering handlers are removed before one box is checked, so the
                    // selection below only updates the panel. They are re-added afterwards in
                    // reverse order.
                    videoParam.Ck_UserExp.CheckedChanged -= new EventHandler(Ck_UserExp_CheckedChanged);
                    videoParam.Ck_FullExp.CheckedChanged -= new EventHandler(Ck_FullExp_CheckedChanged);
                    videoParam.CK_CenterExp.CheckedChanged -= new EventHandler(CK_CenterExp_CheckedChanged);
                    videoParam.CK_9ProntExp.CheckedChanged -= new EventHandler(CK_9ProntExp_CheckedChanged);
                    // Val was set to 0 above, so this selects Ck_FullExp unless the camera reads
                    // back another value. A read of 1, 2 or 3 selects CK_CenterExp, CK_9ProntExp
                    // or Ck_UserExp, and any other value leaves all four boxes as they are.
                    if (frame.SelectedCam.BacklightCompensation.Val == 0)
                        videoParam.Ck_FullExp.Checked = true;
                    else if (frame.SelectedCam.BacklightCompensation.Val == 1)
                        videoParam.CK_CenterExp.Checked = true;
                    else if (frame.SelectedCam.BacklightCompensation.Val == 2)
                        videoParam.CK_9ProntExp.Checked = true;
                    else if (frame.SelectedCam.BacklightCompensation.Val == 3)
                        videoParam.Ck_UserExp.Checked = true;

                    // GbExp is disabled when the exposure flag reads 2. Nothing in this method
                    // re-enables it for other flags, so in that case it keeps whatever state it
                    // already had.
                    if (frame.SelectedCam.Exposure.Flag == 2)
                        videoParam.GbExp.Enabled = false;

                    videoParam.CK_9ProntExp.CheckedChanged += new EventHandler(CK_9ProntExp_CheckedChanged);
                    videoParam.CK_CenterExp.CheckedChanged += new EventHandler(CK_CenterExp_CheckedChanged);
                    videoParam.Ck_FullExp.CheckedChanged += new EventHandler(Ck_FullExp_CheckedChanged);
                    videoParam.Ck_UserExp.CheckedChanged += new EventHandler(Ck_UserExp_CheckedChanged);
                }
                // In modes 0 and 1 the focus slider's range is copied from the camera before the
                // default Value is assigned. The auto-focus box is then checked, and because
                // Enabled is set to the inverse of Checked, the manual slider ends up disabled.
                if (cai.Focus.Support == 1)
                {
                    videoParm.Teautoaf.Max = cai.Focus.Max;
                    videoParm.Teautoaf.Min = cai.Focus.Min;
                    videoParm.Teautoaf.Value = cai.Focus.DefalutVal;
                    videoParm.Ckautoaf.Checked = true;
                    videoParm.Teautoaf.Enabled = !videoParm.Ckautoaf.Checked;
                }
                if (cai.Powerline.Support == 1)
                {
                    // Index 0 of CbPowerline is selected whatever the camera's own default is.
                    videoParm.CbPowerline.SelectedIndex = 0;
                }
                // For wireless cameras the UI thread sleeps between groups of writes here and
                // further below, and the form does not respond during these pauses. Modes 0 and 1
                // mostly pause 20 ms, while mode 2 pauses 200 ms.
                if (frame.SelectedCam.IsDevice("wireless", "cam")) System.Threading.Thread.Sleep(20);
                if (cai.BacklightCompensation.Support == 1)
                {
                    // Mode 0 copies the backlight range from the camera before setting Value to 0.
                    // Modes 1 and 2 set only Value, so they use whatever range the slider already
                    // holds.
                    videoParm.TeBacklightComp.Max = cai.BacklightCompensation.Max;
                    videoParm.TeBacklightComp.Min = cai.BacklightCompensation.Min;
                    videoParm.TeBacklightComp.Value = 0;
                }
                if (cai.Sharpness.Support == 1)
                {
                    // The sharpness range is set only in mode 0. Modes 1 and 2 assign their
                    // default against the slider's existing range.
                    videoParm.TeSharpeness.Max = cai.Sharpness.Max;
                    videoParm.TeSharpeness.Min = cai.Sharpness.Min;
                    videoParm.TeSharpeness.Value = G3_GongYe_Sharpness_DefalutVal;
                }
                if (frame.SelectedCam.IsDevice("wireless", "cam")) System.Threading.Thread.Sleep(20);
                if (cai.Gamma.Support == 1)
                {
                    videoParm.TeGamma.Value = G3_GongYe_Gamma_DefalutVal;
                }
                if (cai.Brightness.Support == 1)
                {
                    // Brightness is written straight to the camera rather than through a slider,
                    // so no slider in the panel changes for it.
                    cai.Brightness.Val = G3_GongYe_Brightness_DefalutVal;
                }

                if (cai.Gain.Support == 1)
                {
                    // The Gain default is placed on the slider named TeBrightness. That is the
                    // same slider kept enabled in the Wi-Fi exposure path.
                    videoParm.TeBrightness.Value = G3_GongYe_Gain_DefalutVal;
                }
            }
            else if (workmod_Val == 1)
            {
                // Mode 1 follows mode 0's order with the G3_ShenWu_* defaults. It differs in the
                // white-balance steps, in where Delay and the sleeps fall, and in setting
                // backlight and sharpness values without their ranges.
                if (cai.Contrast.Support == 1)
                {
                    videoParm.TeContrast.Value = G3_ShenWu_Contrast_DefalutVal;
                }

                if (cai.Saturation.Support == 1)
                {
                    // As in mode 0, a wireless camera with IsG3_FW false and a saturation default
                    // of 0x20 gets 0x21 written directly, after the slider value is set.
                    videoParm.TeSaturation.Value = G3_ShenWu_Saturation_DefalutVal;
                    //更改默认饱和灰度
                    if (frame.SelectedCam.IsDevice("wireless", "cam") && IsG3_FW == false)
                    {
                        if (cai.Saturation.DefalutVal == 0x20)
                        {
                            cai.Saturation.Val = 0x21;
                        }
                    }
                }
                if (cai.WhiteBalance.Support == 1)
                {
                    if (frame.SelectedCam.IsDevice("wireless", "cam"))
                    {
                        // Unlike mode 0, CkWb is first cleared and re-ticked with its handler
                        // attached and Delay(20) in between, so CkWb_CheckedChanged runs for both
                        // changes. Only then is the handler detached for the final settings. The
                        // edge-check, user-mode and btUserWB resets of mode 0 are not done in this
                        // mode.
                        videoParam.CkWb.Checked = false;
                        Delay(20);
                        videoParam.CkWb.Checked = true;
                        videoParam.ck_UserWB.Checked = false;
                        frame.SelectedCam.WhiteBalance.Flag = 1;
                        videoParam.TeWb.Visible = false;
                        videoParam.CkWb.CheckedChanged -= new EventHandler(CkWb_CheckedChanged);
                        videoParam.CkWb.Checked = true;
                        videoParam.TeB.Enabled = videoParam.TeR.Enabled = false;
                        videoParam.CkWb.CheckedChanged += new EventHandler(CkWb_CheckedChanged);

                        videoParam.LbteR.Visible = true;
                        videoParam.TeR.Visible = true;
                        videoParam.LbteB.Visible = true;
                        videoParam.TeB.Visible = true;
                        videoParam.TeR.TrackValueChaned -= new EventHandler(TeR_G3_ValueChaned);
                        videoParam.TeB.TrackValueChaned -= new EventHandler(TeB_G3_ValueChaned);
                        frame.SelectedCam.Aperture.Val = 327720;
                        videoParam.TeR.Value = frame.SelectedCam.Pan.Val;
                        videoParam.TeB.Value = frame.SelectedCam.Tilt.Val;
                        frame.SelectedCam.Aperture.Val = 368680;
                        videoParam.TeR.Min = frame.SelectedCam.Pan.Val;
                        videoParam.TeB.Min = frame.SelectedCam.Tilt.Val;
                        frame.SelectedCam.Aperture.Val = 409640;
                        videoParam.TeR.Max = frame.SelectedCam.Pan.Val;
                        videoParam.TeB.Max = frame.SelectedCam.Tilt.Val;
                        videoParam.TeR.TrackValueChaned += new EventHandler(TeR_G3_ValueChaned);
                        videoParam.TeB.TrackValueChaned += new EventHandler(TeB_G3_ValueChaned);
                    }
                    else
                    {
                        // In mode 1 the non-wireless path forces the box on without the
                        // WbFlag.Auto comparison used in modes 0 and 2, so its steps match the
                        // wireless path here.
                        videoParam.CkWb.Checked = false;
                        Delay(20);
                        videoParam.CkWb.Checked = true;
                        videoParam.ck_UserWB.Checked = false;
                        videoParam.TeWb.Visible = false;
                        frame.SelectedCam.WhiteBalance.Flag = 1;
                        videoParam.CkWb.CheckedChanged -= new EventHandler(CkWb_CheckedChanged);
                        videoParam.CkWb.Checked = true;
                        videoParam.TeB.Enabled = videoParam.TeR.Enabled = false;
                        videoParam.CkWb.CheckedChanged += new EventHandler(CkWb_CheckedChanged);
                        videoParam.LbteR.Visible = true;
                        videoParam.TeR.Visible = true;
                        videoParam.LbteB.Visible = true;
                        videoParam.TeB.Visible = true;
                        videoParam.TeR.TrackValueChaned -= new EventHandler(TeR_G3_ValueChaned);
                        videoParam.TeB.TrackValueChaned -= new EventHandler(TeB_G3_ValueChaned);
                        frame.SelectedCam.Aperture.Val = 327720;
                        videoParam.TeR.Value = frame.SelectedCam.Pan.Val;
                        videoParam.TeB.Value = frame.SelectedCam.Tilt.Val;
                        frame.SelectedCam.Aperture.Val = 368680;
                        videoParam.TeR.Min = frame.SelectedCam.Pan.Val;
                        videoParam.TeB.Min = frame.SelectedCam.Tilt.Val;
                        frame.SelectedCam.Aperture.Val = 409640;
                        videoParam.TeR.Max = frame.SelectedCam.Pan.Val;
                        videoParam.TeB.Max = frame.SelectedCam.Tilt.Val;
                        videoParam.TeR.TrackValueChaned += new EventHandler(TeR_G3_ValueChaned);
                        videoParam.TeB.TrackValueChaned += new EventHandler(TeB_G3_ValueChaned);
                    }
                }
                // In mode 1 a 200 ms pause follows white balance on wireless cameras, longer than
                // the 20 ms pauses used elsewhere in this mode.
                if (frame.SelectedCam.IsDevice("wireless", "cam"))
                    System.Threading.Thread.Sleep(200);
                // The exposure steps repeat mode 0, except that Delay(20) runs only after the
                // non-Wi-Fi toggle.
                if (cai.Exposure.Support == 1)
                {

                    videoParam.Ck_FullExp.Checked = true;
                    frame.SelectedCam.BacklightCompensation.Val = 0;
                    if (IsWiFiCam)
                    {

                        videoParam.CkExposure.CheckedChanged -= new EventHandler(CkExposure_CheckedChanged);
                        cai.Exposure.Flag = (int)oTool.ExposureFlag.Auto;
                        videoParam.CkExposure.Checked = true;
                        videoParam.TeBrightness.Enabled = true;
                        videoParam.CkExposure.CheckedChanged += new EventHandler(CkExposure_CheckedChanged);
                    }
                    else
                    {
                        videoParam.CkExposure.Checked = false;
                        videoParam.CkExposure.Checked = true;
                        Delay(20);
                    }

                    videoParam.TeBacklightComp.Visible = videoParam.Label10.Visible = false;
                    videoParam.Ck_UserExp.CheckedChanged -= new EventHandler(Ck_UserExp_CheckedChanged);
                    videoParam.Ck_FullExp.CheckedChanged -= new EventHandler(Ck_FullExp_CheckedChanged);
                    videoParam.CK_CenterExp.CheckedChanged -= new EventHandler(CK_CenterExp_CheckedChanged);
                    videoParam.CK_9ProntExp.CheckedChanged -= new EventHandler(CK_9ProntExp_CheckedChanged);
                    if (frame.SelectedCam.BacklightCompensation.Val == 0)
                        videoParam.Ck_FullExp.Checked = true;
                    else if (frame.SelectedCam.BacklightCompensation.Val == 1)
                        videoParam.CK_CenterExp.Checked = true;
                    else if (frame.SelectedCam.BacklightCompensation.Val == 2)
                        videoParam.CK_9ProntExp.Checked = true;
                    else if (frame.SelectedCam.BacklightCompensation.Val == 3)
                        videoParam.Ck_UserExp.Checked = true;

                    if (frame.SelectedCam.Exposure.Flag == 2)
                        videoParam.GbExp.Enabled = false;

                    videoParam.CK_9ProntExp.CheckedChanged += new EventHandler(CK_9ProntExp_CheckedChanged);
                    videoParam.CK_CenterExp.CheckedChanged += new EventHandler(CK_CenterExp_CheckedChanged);
                    videoParam.Ck_FullExp.CheckedChanged += new EventHandler(Ck_FullExp_CheckedChanged);
                    videoParam.Ck_UserExp.CheckedChanged += new EventHandler(Ck_UserExp_CheckedChanged);
                }
                if (frame.SelectedCam.IsDevice("wireless", "cam")) System.Threading.Thread.Sleep(20);
                // The 20 ms sleeps on wireless cameras separate the focus, power-line, backlight,
                // sharpness and gamma writes one by one in this mode.
                if (cai.Focus.Support == 1)
                {
                    videoParm.Teautoaf.Max = cai.Focus.Max;
                    videoParm.Teautoaf.Min = cai.Focus.Min;
                    videoParm.Teautoaf.Value = cai.Focus.DefalutVal;
                    videoParm.Ckautoaf.Checked = true;
                    videoParm.Teautoaf.Enabled = !videoParm.Ckautoaf.Checked;
                }
                if (frame.SelectedCam.IsDevice("wireless", "cam")) System.Threading.Thread.Sleep(20);
                if (cai.Powerline.Support == 1)
                {
                    videoParm.CbPowerline.SelectedIndex = 0;
                }
                if (frame.SelectedCam.IsDevice("wireless", "cam")) System.Threading.Thread.Sleep(20);
                if (cai.BacklightCompensation.Support == 1)
                {
                    // The slider keeps its current range here, so 0 is applied against whatever
                    // Min and Max it already has.
                    videoParm.TeBacklightComp.Value = 0;
                }
                if (frame.SelectedCam.IsDevice("wireless", "cam")) System.Threading.Thread.Sleep(20);
                if (cai.Sharpness.Support == 1)
                {
                    videoParm.TeSharpeness.Value = G3_ShenWu_Sharpness_DefalutVal;
                }
                if (frame.SelectedCam.IsDevice("wireless", "cam")) System.Threading.Thread.Sleep(20);
                if (cai.Gamma.Support == 1)
                {
                    videoParm.TeGamma.Value = G3_ShenWu_Gamma_DefalutVal;
                }
                if (cai.Brightness.Support == 1)
                {
                    // Brightness again goes to the camera directly, and the Gain default goes to
                    // TeBrightness below.
                    cai.Brightness.Val = G3_ShenWu_Brightness_DefalutVal;
                }

                if (cai.Gain.Support == 1)
                {
                    videoParm.TeBrightness.Value = G3_ShenWu_Gain_DefalutVal;
                }
            }
            else if (workmod_Val == 2)
            {
                // Mode 2 uses the G3_ShenWu_2_* defaults and pauses 20 ms before starting on
                // wireless cameras. It is the only mode that saves the resulting auto
                // white-balance state.
                if (frame.SelectedCam.IsDevice("wireless", "cam")) System.Threading.Thread.Sleep(20);
                if (cai.Contrast.Support == 1)
                {
                    videoParm.TeContrast.Value = G3_ShenWu_2_Contrast_DefalutVal;
                }

                if (cai.Saturation.Support == 1)
                {
                    videoParm.TeSaturation.Value = G3_ShenWu_2_Saturation_DefalutVal;
                    //更改默认饱和灰度
                    if (frame.SelectedCam.IsDevice("wireless", "cam") && IsG3_FW == false)
                    {
                        if (cai.Saturation.DefalutVal == 0x20)
                        {
                            cai.Saturation.Val = 0x21;
                        }
                    }
                }
                if (cai.WhiteBalance.Support == 1)
                {
                    if (frame.SelectedCam.IsDevice("wireless", "cam"))
                    {
                        // The clear, Delay(20) and re-tick sequence with the handler attached is
                        // the same as in mode 1, before the handler is detached for the final
                        // settings.
                        videoParam.CkWb.Checked = false;
                        Delay(20);
                        videoParam.CkWb.Checked = true;
                        videoParam.ck_UserWB.Checked = false;
                        videoParam.TeWb.Visible = false;
                        frame.SelectedCam.WhiteBalance.Flag = 1;
                        videoParam.CkWb.CheckedChanged -= new EventHandler(CkWb_CheckedChanged);
                        videoParam.CkWb.Checked = true;
                        videoParam.TeB.Enabled = videoParam.TeR.Enabled = false;
                        videoParam.CkWb.CheckedChanged += new EventHandler(CkWb_CheckedChanged);

                        videoParam.LbteR.Visible = true;
                        videoParam.TeR.Visible = true;
                        videoParam.LbteB.Visible = true;
                        videoParam.TeB.Visible = true;
                        videoParam.TeR.TrackValueChaned -= new EventHandler(TeR_G3_ValueChaned);
                        videoParam.TeB.TrackValueChaned -= new EventHandler(TeB_G3_ValueChaned);
                        frame.SelectedCam.Aperture.Val = 327720;
                        videoParam.TeR.Value = frame.SelectedCam.Pan.Val;
                        videoParam.TeB.Value = frame.SelectedCam.Tilt.Val;
                        frame.SelectedCam.Aperture.Val = 368680;
                        videoParam.TeR.Min = frame.SelectedCam.Pan.Val;
                        videoParam.TeB.Min = frame.SelectedCam.Tilt.Val;
                        frame.SelectedCam.Aperture.Val = 409640;
                        videoParam.TeR.Max = frame.SelectedCam.Pan.Val;
                        videoParam.TeB.Max = frame.SelectedCam.Tilt.Val;
                        videoParam.TeR.TrackValueChaned += new EventHandler(TeR_G3_ValueChaned);
                        videoParam.TeB.TrackValueChaned += new EventHandler(TeB_G3_ValueChaned);

                        // Once the sliders are loaded, the state of CkWb is saved. When IsG3_FW
                        // and is_wx32 are both true the key goes in the xw32 section, and when
                        // only IsG3_FW is true it goes in the G3 section. With IsG3_FW false
                        // nothing is saved.
                        if ((IsG3_FW == true) && (is_wx32 == true))
                        {
                            // The slider loading above left Aperture at 409640, so it is set back
                            // to 327770 before Pan is read. This is the same write-then-read used
                            // at the top to obtain the work mode. A result of 0, 1 or 2 picks the
                            // key suffix, and any other value saves nothing.
                            frame.SelectedCam.Aperture.Val = 327770;
                            if (frame.SelectedCam.Pan.Val == 0)
                            {
                                // CkWb.Checked.ToString() stores "True" or "False" under the key
                                // in the product's INI file. The file path is built from
                                // SettingIniFilePath, the setting\app folder and
                                // frame.AppProductName.
                                oLang.WritePrivateProfileString("xw32", "xw32_GongYe_autoWhiteBalance_Val", videoParam.CkWb.Checked.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                                // The field receives the same bool that was just written, so the
                                // value in memory matches the file without reading it back.
                                xw32_GongYe_autoWhiteBalance_Val = videoParam.CkWb.Checked;
                            }
                            else if (frame.SelectedCam.Pan.Val == 1)
                            {
                                oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_autoWhiteBalance_Val", videoParam.CkWb.Checked.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                                xw32_ShenWu_autoWhiteBalance_Val = videoParam.CkWb.Checked;
                            }
                            else if (frame.SelectedCam.Pan.Val == 2)
                            {
                                oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_autoWhiteBalance_Val", videoParam.CkWb.Checked.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                                xw32_ShenWu_2_autoWhiteBalance_Val = videoParam.CkWb.Checked;
                            }
                        }
                        else if (IsG3_FW == true)
                        {
                            frame.SelectedCam.Aperture.Val = 327770;
                            if (frame.SelectedCam.Pan.Val == 0)
                            {
                                oLang.WritePrivateProfileString("G3", "G3_GongYe_autoWhiteBalance_Val", videoParam.CkWb.Checked.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                                G3_GongYe_autoWhiteBalance_Val = videoParam.CkWb.Checked;
                            }
                            else if (frame.SelectedCam.Pan.Val == 1)
                            {
                                oLang.WritePrivateProfileString("G3", "G3_ShenWu_autoWhiteBalance_Val", videoParam.CkWb.Checked.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                                G3_ShenWu_autoWhiteBalance_Val = videoParam.CkWb.Checked;
                            }
                            else if (frame.SelectedCam.Pan.Val == 2)
                            {
                                oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_autoWhiteBalance_Val", videoParam.CkWb.Checked.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                                G3_ShenWu_2_autoWhiteBalance_Val = videoParam.CkWb.Checked;
                            }
                        }
                    }
                    else
                    {
                        videoParam.CkWb.Checked = false;
                        Delay(20);
                        videoParam.CkWb.Checked = true;
                        videoParam.ck_UserWB.Checked = false;
                        videoParam.TeWb.Visible = false;
                        frame.SelectedCam.WhiteBalance.Flag = 1;
                        videoParam.CkWb.CheckedChanged -= new EventHandler(CkWb_CheckedChanged);
                        // As in mode 0, the checkbox state follows how the 1 just written to Flag
                        // compares with WbFlag.Auto when read back. The value saved below records
                        // whichever state results.
                        if (frame.SelectedCam.WhiteBalance.Flag == (int)Veltetec.oTool.WbFlag.Auto)
                        {
                            videoParam.CkWb.Checked = true;
                            videoParam.TeB.Enabled = videoParam.TeR.Enabled = false;
                        }
                        else
                        {
                            videoParam.CkWb.Checked = false;
                            videoParam.TeB.Enabled = videoParam.TeR.Enabled = true;
                        }
                        videoParam.CkWb.CheckedChanged += new EventHandler(CkWb_CheckedChanged);
                        videoParam.LbteR.Visible = true;
                        videoParam.TeR.Visible = true;
                        videoParam.LbteB.Visible = true;
                        videoParam.TeB.Visible = true;
                        videoParam.TeR.TrackValueChaned -= new EventHandler(TeR_G3_ValueChaned);
                        videoParam.TeB.TrackValueChaned -= new EventHandler(TeB_G3_ValueChaned);
                        frame.SelectedCam.Aperture.Val = 327720;
                        videoParam.TeR.Value = frame.SelectedCam.Pan.Val;
                        videoParam.TeB.Value = frame.SelectedCam.Tilt.Val;
                        frame.SelectedCam.Aperture.Val = 368680;
                        videoParam.TeR.Min = frame.SelectedCam.Pan.Val;
                        videoParam.TeB.Min = frame.SelectedCam.Tilt.Val;
                        frame.SelectedCam.Aperture.Val = 409640;
                        videoParam.TeR.Max = frame.SelectedCam.Pan.Val;
                        videoParam.TeB.Max = frame.SelectedCam.Tilt.Val;
                        videoParam.TeR.TrackValueChaned += new EventHandler(TeR_G3_ValueChaned);
                        videoParam.TeB.TrackValueChaned += new EventHandler(TeB_G3_ValueChaned);
                        // The non-wireless path saves the same xw32 or G3 key chosen by the same
                        // Aperture write and Pan read, so both device kinds persist identically.
                        if ((IsG3_FW == true) && (is_wx32 == true))
                        {
                            frame.SelectedCam.Aperture.Val = 327770;
                            if (frame.SelectedCam.Pan.Val == 0)
                            {
                                oLang.WritePrivateProfileString("xw32", "xw32_GongYe_autoWhiteBalance_Val", videoParam.CkWb.Checked.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                                xw32_GongYe_autoWhiteBalance_Val = videoParam.CkWb.Checked;
                            }
                            else if (frame.SelectedCam.Pan.Val == 1)
                            {
                                oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_autoWhiteBalance_Val", videoParam.CkWb.Checked.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                                xw32_ShenWu_autoWhiteBalance_Val = videoParam.CkWb.Checked;
                            }
                            else if (frame.SelectedCam.Pan.Val == 2)
                            {
                                oLang.WritePrivateProfileString("xw32", "xw32_ShenWu_2_autoWhiteBalance_Val", videoParam.CkWb.Checked.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                                xw32_ShenWu_2_autoWhiteBalance_Val = videoParam.CkWb.Checked;
                            }
                        }
                        else if (IsG3_FW == true)
                        {
                            frame.SelectedCam.Aperture.Val = 327770;
                            if (frame.SelectedCam.Pan.Val == 0)
                            {
                                oLang.WritePrivateProfileString("G3", "G3_GongYe_autoWhiteBalance_Val", videoParam.CkWb.Checked.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                                G3_GongYe_autoWhiteBalance_Val = videoParam.CkWb.Checked;
                            }
                            else if (frame.SelectedCam.Pan.Val == 1)
                            {
                                oLang.WritePrivateProfileString("G3", "G3_ShenWu_autoWhiteBalance_Val", videoParam.CkWb.Checked.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                                G3_ShenWu_autoWhiteBalance_Val = videoParam.CkWb.Checked;
                            }
                            else if (frame.SelectedCam.Pan.Val == 2)
                            {
                                oLang.WritePrivateProfileString("G3", "G3_ShenWu_2_autoWhiteBalance_Val", videoParam.CkWb.Checked.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
                                G3_ShenWu_2_autoWhiteBalance_Val = videoParam.CkWb.Checked;
                            }
                        }
                    }
                }
                // The exposure steps match mode 1 up to the GbExp check.
                if (cai.Exposure.Support == 1)
                {

                    videoParam.Ck_FullExp.Checked = true;
                    frame.SelectedCam.BacklightCompensation.Val = 0;
                    if (IsWiFiCam)
                    {

                        videoParam.CkExposure.CheckedChanged -= new EventHandler(CkExposure_CheckedChanged);
                        cai.Exposure.Flag = (int)oTool.ExposureFlag.Auto;
                        videoParam.CkExposure.Checked = true;
                        videoParam.TeBrightness.Enabled = true;
                        videoParam.CkExposure.CheckedChanged += new EventHandler(CkExposure_CheckedChanged);
                    }
                    else
                    {
                        videoParam.CkExposure.Checked = false;
                        videoParam.CkExposure.Checked = true;
                        Delay(20);
                    }

                    videoParam.TeBacklightComp.Visible = videoParam.Label10.Visible = false;
                    videoParam.Ck_UserExp.CheckedChanged -= new EventHandler(Ck_UserExp_CheckedChanged);
                    videoParam.Ck_FullExp.CheckedChanged -= new EventHandler(Ck_FullExp_CheckedChanged);
                    videoParam.CK_CenterExp.CheckedChanged -= new EventHandler(CK_CenterExp_CheckedChanged);
                    videoParam.CK_9ProntExp.CheckedChanged -= new EventHandler(CK_9ProntExp_CheckedChanged);
                    if (frame.SelectedCam.BacklightCompensation.Val == 0)
                        videoParam.Ck_FullExp.Checked = true;
                    else if (frame.SelectedCam.BacklightCompensation.Val == 1)
                        videoParam.CK_CenterExp.Checked = true;
                    else if (frame.SelectedCam.BacklightCompensation.Val == 2)
                        videoParam.CK_9ProntExp.Checked = true;
                    else if (frame.SelectedCam.BacklightCompensation.Val == 3)
                        videoParam.Ck_UserExp.Checked = true;

                    // Here GbExp is disabled by comparing Flag with ExposureFlag.Fixed, where
                    // modes 0 and 1 compare it with the literal 2.
                    if (frame.SelectedCam.Exposure.Flag == (int)oTool.ExposureFlag.Fixed)
                        videoParam.GbExp.Enabled = false;

                    videoParam.CK_9ProntExp.CheckedChanged += new EventHandler(CK_9ProntExp_CheckedChanged);
                    videoParam.CK_CenterExp.CheckedChanged += new EventHandler(CK_CenterExp_CheckedChanged);
                    videoParam.Ck_FullExp.CheckedChanged += new EventHandler(Ck_FullExp_CheckedChanged);
                    videoParam.Ck_UserExp.CheckedChanged += new EventHandler(Ck_UserExp_CheckedChanged);
                }
                // In mode 2 focus sets only the default Value and the auto state, and uses the
                // slider's existing range.
                if (cai.Focus.Support == 1)
                {
                    videoParm.Teautoaf.Value = cai.Focus.DefalutVal;
                    videoParm.Ckautoaf.Checked = true;
                    videoParm.Teautoaf.Enabled = !videoParm.Ckautoaf.Checked;
                }
                // In mode 2, 200 ms pauses on wireless cameras separate the power-line, backlight,
                // sharpness and gamma writes.
                if (frame.SelectedCam.IsDevice("wireless", "cam")) System.Threading.Thread.Sleep(200);
                if (cai.Powerline.Support == 1)
                {
                    videoParm.CbPowerline.SelectedIndex = 0;
                }
                if (frame.SelectedCam.IsDevice("wireless", "cam")) System.Threading.Thread.Sleep(200);
                if (cai.BacklightCompensation.Support == 1)
                {
                    videoParm.TeBacklightComp.Value = 0;
                }
                if (frame.SelectedCam.IsDevice("wireless", "cam")) System.Threading.Thread.Sleep(200);
                if (cai.Sharpness.Support == 1)
                {
                    videoParm.TeSharpeness.Value = G3_ShenWu_2_Sharpness_DefalutVal;
                }
                if (frame.SelectedCam.IsDevice("wireless", "cam")) System.Threading.Thread.Sleep(200);
                if (cai.Gamma.Support == 1)
                {
                    videoParm.TeGamma.Value = G3_ShenWu_2_Gamma_DefalutVal;
                }
                // The reset for mode 2 ends the same way as the other modes: Brightness is written
                // to the camera and the Gain default is put on TeBrightness.
                if (cai.Brightness.Support == 1)
                {
                    cai.Brightness.Val = G3_ShenWu_2_Brightness_DefalutVal;
                }

                if (cai.Gain.Support == 1)
                {
                    videoParm.TeBrightness.Value = G3_ShenWu_2_Gain_DefalutVal;
                }
            }
        }
    }
}
