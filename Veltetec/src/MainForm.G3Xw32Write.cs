/*
 * Pushes stored image settings for a G3-firmware camera onto both the camera and the
 * video-parameter panel. The camera has three work modes (0, 1, 2), and each mode has its own set
 * of values. When the device or its saved settings are not reused, the method first resets the
 * current values to their defaults. It then picks one value set by firmware type and work mode and
 * writes it. Event handlers on the panel controls are detached while the code sets them, so a
 * programmatic update does not echo back to the camera as if the user had changed it.
 */
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using AxKoDrawLib;
using Veltetec.oComponent;
using Microsoft.Win32;
using Veltetec.oTool;
using System.Runtime.InteropServices.ComTypes;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter
    {
        /// <summary>
        /// Takes no arguments and reads everything from MainForm fields, frame.SelectedCam and
        /// videoParam. The chosen set comes from two things: IsG3_FW together with is_wx32 selects
        /// the xw32 or the G3 value fields, and workmod_Val selects the GongYe, ShenWu or ShenWu_2
        /// group. A workmod_Val other than 0, 1 or 2 matches no branch, so nothing is written.
        /// </summary>
        public void write_G3_xw32_val()
        {
            // Stored values are kept only when the same VID/PID device is attached and saving of
            // video parameters is on. If either flag is false, the current values are overwritten
            // with defaults before they are applied below.
            if (!frame.IsSameVIDPID || !frame.IsSaveVideoParam)
            {
                // The reset only happens for G3 firmware. For any other firmware, the values
                // already in the fields are used as they are.
                if (IsG3_FW&&!is_wx32)
                {
                    G3_GongYe_Brightness_Val = G3_GongYe_Brightness_DefalutVal;
                    G3_GongYe_Contrast_Val = G3_GongYe_Contrast_DefalutVal;
                    G3_GongYe_Saturation_Val = G3_GongYe_Saturation_DefalutVal;
                    G3_GongYe_Sharpness_Val = G3_GongYe_Sharpness_DefalutVal;
                    G3_GongYe_Gamma_Val = G3_GongYe_Gamma_DefalutVal;
                    G3_GongYe_Gain_Val = G3_GongYe_Gain_DefalutVal;
                    // The chained assignment sets both the default field and the current value to
                    // true. After any reset, automatic white balance and exposure are therefore
                    // on, and the manual paths below are skipped for this call.
                    G3_GongYe_autoWhiteBalance_Val = G3_GongYe_autoWhiteBalance_DefalutVal = true;
                    G3_GongYe_autoExposure_Val = G3_GongYe_autoExposure_DefalutVal = true;

                    // Same reset for the work mode 1 group.
                    G3_ShenWu_Brightness_Val = G3_ShenWu_Brightness_DefalutVal;
                    G3_ShenWu_Contrast_Val = G3_ShenWu_Contrast_DefalutVal;
                    G3_ShenWu_Saturation_Val = G3_ShenWu_Saturation_DefalutVal;
                    G3_ShenWu_Sharpness_Val = G3_ShenWu_Sharpness_DefalutVal;
                    G3_ShenWu_Gamma_Val = G3_ShenWu_Gamma_DefalutVal;
                    G3_ShenWu_Gain_Val = G3_ShenWu_Gain_DefalutVal;
                    G3_ShenWu_autoWhiteBalance_Val = G3_ShenWu_autoWhiteBalance_DefalutVal = true;
                    G3_ShenWu_autoExposure_Val = G3_ShenWu_autoExposure_DefalutVal = true;

                    // Same reset for the work mode 2 group.
                    G3_ShenWu_2_Brightness_Val = G3_ShenWu_2_Brightness_DefalutVal;
                    G3_ShenWu_2_Contrast_Val = G3_ShenWu_2_Contrast_DefalutVal;
                    G3_ShenWu_2_Saturation_Val = G3_ShenWu_2_Saturation_DefalutVal;
                    G3_ShenWu_2_Sharpness_Val = G3_ShenWu_2_Sharpness_DefalutVal;
                    G3_ShenWu_2_Gamma_Val = G3_ShenWu_2_Gamma_DefalutVal;
                    G3_ShenWu_2_Gain_Val = G3_ShenWu_2_Gain_DefalutVal;
                    G3_ShenWu_2_autoWhiteBalance_Val = G3_ShenWu_2_autoWhiteBalance_DefalutVal = true;
                    G3_ShenWu_2_autoExposure_Val = G3_ShenWu_2_autoExposure_DefalutVal = true;
                }else if (IsG3_FW&&is_wx32)
                {
                    // On xw32 hardware each default is written to both the xw32 field and the
                    // matching G3 field. This keeps the two sets equal, so later code that reads
                    // either set sees the same reset value.
                    G3_GongYe_Brightness_Val = xw32_GongYe_Brightness_Val = xw32_GongYe_Brightness_DefalutVal;
                    G3_GongYe_Contrast_Val = xw32_GongYe_Contrast_Val = xw32_GongYe_Contrast_DefalutVal;
                    G3_GongYe_Saturation_Val = xw32_GongYe_Saturation_Val = xw32_GongYe_Saturation_DefalutVal;
                    G3_GongYe_Sharpness_Val = xw32_GongYe_Sharpness_Val = xw32_GongYe_Sharpness_DefalutVal;
                    G3_GongYe_Gamma_Val = xw32_GongYe_Gamma_Val = xw32_GongYe_Gamma_DefalutVal;
                    G3_GongYe_Gain_Val = xw32_GongYe_Gain_Val = xw32_GongYe_Gain_DefalutVal;
                    G3_GongYe_autoWhiteBalance_Val = xw32_GongYe_autoWhiteBalance_Val= xw32_GongYe_autoWhiteBalance_DefalutVal = true;
                    G3_GongYe_autoExposure_Val = xw32_GongYe_autoExposure_Val= xw32_GongYe_autoWhiteBalance_DefalutVal = true;

                    G3_ShenWu_Brightness_Val = xw32_ShenWu_Brightness_Val = xw32_ShenWu_Brightness_DefalutVal;
                    G3_ShenWu_Contrast_Val = xw32_ShenWu_Contrast_Val = xw32_ShenWu_Contrast_DefalutVal;
                    G3_ShenWu_Saturation_Val = xw32_ShenWu_Saturation_Val = xw32_ShenWu_Saturation_DefalutVal;
                    G3_ShenWu_Sharpness_Val = xw32_ShenWu_Sharpness_Val = xw32_ShenWu_Sharpness_DefalutVal;
                    G3_ShenWu_Gamma_Val = xw32_ShenWu_Gamma_Val = xw32_ShenWu_Gamma_DefalutVal;
                    G3_ShenWu_Gain_Val = xw32_ShenWu_Gain_Val = xw32_ShenWu_Gain_DefalutVal;
                    G3_ShenWu_autoWhiteBalance_Val = xw32_ShenWu_autoWhiteBalance_Val = xw32_ShenWu_autoWhiteBalance_DefalutVal = true;
                    G3_ShenWu_autoExposure_Val = xw32_ShenWu_autoExposure_Val = xw32_ShenWu_autoExposure_DefalutVal = true;

                    G3_ShenWu_2_Brightness_Val = xw32_ShenWu_2_Brightness_Val = xw32_ShenWu_2_Brightness_DefalutVal;
                    G3_ShenWu_2_Contrast_Val = xw32_ShenWu_2_Contrast_Val = G3_ShenWu_2_Contrast_DefalutVal;
                    G3_ShenWu_2_Saturation_Val = xw32_ShenWu_2_Saturation_Val = xw32_ShenWu_2_Saturation_DefalutVal;
                    G3_ShenWu_2_Sharpness_Val = xw32_ShenWu_2_Sharpness_Val = xw32_ShenWu_2_Sharpness_DefalutVal;
                    G3_ShenWu_2_Gamma_Val = xw32_ShenWu_2_Gamma_Val = xw32_ShenWu_2_Gamma_DefalutVal;
                    G3_ShenWu_2_Gain_Val = xw32_ShenWu_2_Gain_Val = xw32_ShenWu_2_Gain_DefalutVal;
                    G3_ShenWu_2_autoWhiteBalance_Val = xw32_ShenWu_2_autoWhiteBalance_Val = xw32_ShenWu_2_autoWhiteBalance_DefalutVal = true;
                    G3_ShenWu_2_autoExposure_Val = xw32_ShenWu_2_autoExposure_Val = xw32_ShenWu_2_autoExposure_DefalutVal = true;
                }
            }
            // The xw32 path reads its values from the xw32_* fields. The else branch at the bottom
            // handles every other case, including non-G3 firmware, and uses the G3_* fields.
            if (IsG3_FW&&is_wx32)
            {
                // For a device matched as "wireless"/"cam", the mode query is skipped and
                // workmod_Val keeps whatever value it held before.
                if (!frame.SelectedCam.IsDevice("wireless", "cam"))
                {
                    // Writes a fixed code to Aperture, and the value read back from Pan is taken
                    // as the work mode. The write must come before the read, because the code
                    // relies on Pan returning the answer to the last Aperture write.
                    frame.SelectedCam.Aperture.Val = 0x5005A;
                    workmod_Val = frame.SelectedCam.Pan.Val;
                }
                // Work mode 0 applies the GongYe group.
                if (workmod_Val == 0)
                {
                    // The panel's TeBrightness slider is set from the gain value being written to
                    // the camera's Gain. The camera's Brightness control is written on its own
                    // further down. Each chained assignment sends the value to the camera first
                    // and then to the slider.
                    videoParam.TeBrightness.Value = frame.SelectedCam.Gain.Val = xw32_GongYe_Gain_Val;
                    videoParam.TeContrast.Value = frame.SelectedCam.Contrast.Val = xw32_GongYe_Contrast_Val;
                    videoParam.TeSaturation.Value = frame.SelectedCam.Saturation.Val = xw32_GongYe_Saturation_Val;
                    videoParam.TeSharpeness.Value = frame.SelectedCam.Sharpness.Val = xw32_GongYe_Sharpness_Val;

                
                    // The manual exposure steps run only when automatic exposure is off. When it
                    // is on, neither the camera's exposure nor the exposure controls are touched
                    // in this method.
                    if (!xw32_GongYe_autoExposure_Val)
                    {
                        // The checkbox handler is detached around the change, so unchecking
                        // CkExposure here does not run CkExposure_CheckedChanged. Exposure.Flag is
                        // set to 2 before the box is unchecked.
                        videoParam.CkExposure.CheckedChanged -= CkExposure_CheckedChanged;
                        frame.SelectedCam.Exposure.Flag = 2;
                        videoParam.CkExposure.Checked = false;
                        videoParam.CkExposure.CheckedChanged += CkExposure_CheckedChanged;
                        //机芯指定曝光
                        frame.SelectedCam.Aperture.Val = 0x5A050;
                        // Reads the exposure range from the camera: one Aperture code followed by
                        // a Pan read gives the slider minimum, and a second code followed by a Pan
                        // read gives the maximum. These bounds are set before the value, so the
                        // value lands inside the device's range.
                        videoParam.TeExposure.Min = frame.SelectedCam.Pan.Val;
                        frame.SelectedCam.Aperture.Val = 0x64050;
                        videoParam.TeExposure.Max = frame.SelectedCam.Pan.Val;
                        // As the Chinese comments state, the specified exposure is cleared first
                        // by writing 0 through Pan. After a 10 ms Delay, the mode code is written
                        // again and the stored exposure is sent.
                        frame.SelectedCam.Aperture.Val = 0x50;//清除指定曝光
                        frame.SelectedCam.Pan.Val = 0;
                        //清除指定曝光,启动自动模式需要先清除模式再使用自动曝光
                        Delay(10);
                        frame.SelectedCam.Aperture.Val = 0x50;
                        // The stored exposure goes to the camera before the slider is updated, so
                        // the camera already holds this value when the slider shows it.
                        frame.SelectedCam.Pan.Val = xw32_GongYe_Exposure_Val;
                        // TeExposure_ValueChaned is detached while the slider value changes, so
                        // the update is not sent to the camera a second time.
                        videoParam.TeExposure.TrackValueChaned -= TeExposure_ValueChaned;
                        videoParam.TeExposure.Value = xw32_GongYe_Exposure_Val;
                        videoParam.TeExposure.TrackValueChaned += TeExposure_ValueChaned;
                    }
                    // The manual white balance path runs only when automatic white balance is off.
                    if (!xw32_GongYe_autoWhiteBalance_Val)
                    {
                        // When the running product name is "JCAM", manual white balance is skipped
                        // completely. The R/B sliders and the camera's white balance stay as they
                        // were.
                        if (Application.ProductName != "JCAM")
                        {
                            // Sets WhiteBalance.Flag to 2 and detaches both the R and B slider
                            // handlers before any range or value is written.
                            frame.SelectedCam.WhiteBalance.Flag = 2;
                            videoParam.TeR.TrackValueChaned -= TeR_G3_ValueChaned;
                            videoParam.TeB.TrackValueChaned -= TeB_G3_ValueChaned;
                            // One Aperture code returns both minimums in a single query: R through
                            // Pan and B through Tilt. The next code returns both maximums the same
                            // way.
                            frame.SelectedCam.Aperture.Val = 0x5A028;
                            videoParam.TeR.Min = frame.SelectedCam.Pan.Val;
                            videoParam.TeB.Min = frame.SelectedCam.Tilt.Val;
                            frame.SelectedCam.Aperture.Val = 0x64028;
                            videoParam.TeR.Max = frame.SelectedCam.Pan.Val;
                            videoParam.TeB.Max = frame.SelectedCam.Tilt.Val;
                            // R is written through Pan after the manual-mode code. The code is
                            // written again before B goes through Tilt, because, as the Chinese
                            // comment says, setting manual white balance needs the mode cleared.
                            // Each channel write therefore follows its own Aperture write.
                            frame.SelectedCam.Aperture.Val = 0x28;//手动模式参数
                            frame.SelectedCam.Pan.Val = G3_GongYe_R_Val;
                            //设置手动白平衡需要清除模式
                            frame.SelectedCam.Aperture.Val = 0x28;//手动模式参数
                            // This branch writes G3_GongYe_R_Val and G3_GongYe_B_Val, not xw32_*
                            // fields. The ShenWu and ShenWu_2 branches below use their xw32_* R/B
                            // values.
                            frame.SelectedCam.Tilt.Val = G3_GongYe_B_Val;
                            videoParam.TeR.TrackValueChaned += TeR_G3_ValueChaned;
                            videoParam.TeB.TrackValueChaned += TeB_G3_ValueChaned;
                        }
                    }
                    // Brightness and gamma are applied whatever the auto flags are. The gamma
                    // handler is detached, and the camera is written before the slider.
                    frame.SelectedCam.Brightness.Val = xw32_GongYe_Brightness_Val;
                    videoParam.TeGamma.TrackValueChaned -= TeGamma_ValueChaned;
                    frame.SelectedCam.Gamma.Val = xw32_GongYe_Gamma_Val;
                    videoParam.TeGamma.Value = xw32_GongYe_Gamma_Val;
                    videoParam.TeGamma.TrackValueChaned += TeGamma_ValueChaned;
                  
                }else if (workmod_Val==1)
                {
                    // Work mode 1 repeats the mode 0 sequence with the xw32 ShenWu values:
                    // slider/camera pairs, then optional manual exposure and white balance, then
                    // brightness and gamma.
                    videoParam.TeBrightness.Value = frame.SelectedCam.Gain.Val = xw32_ShenWu_Gain_Val;
                    videoParam.TeContrast.Value = frame.SelectedCam.Contrast.Val = xw32_ShenWu_Contrast_Val;
                    videoParam.TeSaturation.Value = frame.SelectedCam.Saturation.Val = xw32_ShenWu_Saturation_Val;
                    videoParam.TeSharpeness.Value = frame.SelectedCam.Sharpness.Val = xw32_ShenWu_Sharpness_Val;
                    // Same exposure range query, clear step, 10 ms delay and value write as in
                    // mode 0, here with xw32_ShenWu_Exposure_Val.
                    if (!xw32_ShenWu_autoExposure_Val)
                    {
                        videoParam.CkExposure.CheckedChanged -= CkExposure_CheckedChanged;
                        frame.SelectedCam.Exposure.Flag = 2;
                        videoParam.CkExposure.Checked = false;
                        videoParam.CkExposure.CheckedChanged += CkExposure_CheckedChanged;
                        //机芯指定曝光
                        frame.SelectedCam.Aperture.Val = 0x5A050;
                        // The minimum must be read right after the preceding Aperture write and
                        // before the next one. Moving any line in this group would pair Pan with a
                        // different query.
                        videoParam.TeExposure.Min = frame.SelectedCam.Pan.Val;
                        frame.SelectedCam.Aperture.Val = 0x64050;
                        videoParam.TeExposure.Max = frame.SelectedCam.Pan.Val;
                        frame.SelectedCam.Aperture.Val = 0x50;//清除指定曝光
                        frame.SelectedCam.Pan.Val = 0;
                        //清除指定曝光,启动自动模式需要先清除模式再使用自动曝光
                        Delay(10);
                        frame.SelectedCam.Aperture.Val = 0x50;
                        frame.SelectedCam.Pan.Val = xw32_ShenWu_Exposure_Val;
                        videoParam.TeExposure.TrackValueChaned -= TeExposure_ValueChaned;
                        videoParam.TeExposure.Value = xw32_ShenWu_Exposure_Val;
                        videoParam.TeExposure.TrackValueChaned += TeExposure_ValueChaned;
                    }
                    // Manual white balance for mode 1 uses xw32_ShenWu_R_Val and
                    // xw32_ShenWu_B_Val, with the same JCAM exclusion and handler detaching.
                    if (!xw32_ShenWu_autoWhiteBalance_Val)
                    {
                        if (Application.ProductName != "JCAM")
                        {
                            frame.SelectedCam.WhiteBalance.Flag = 2;
                            videoParam.TeR.TrackValueChaned -= TeR_G3_ValueChaned;
                            videoParam.TeB.TrackValueChaned -= TeB_G3_ValueChaned;
                            frame.SelectedCam.Aperture.Val = 0x5A028;
                            videoParam.TeR.Min = frame.SelectedCam.Pan.Val;
                            videoParam.TeB.Min = frame.SelectedCam.Tilt.Val;
                            frame.SelectedCam.Aperture.Val = 0x64028;
                            videoParam.TeR.Max = frame.SelectedCam.Pan.Val;
                            videoParam.TeB.Max = frame.SelectedCam.Tilt.Val;
                            frame.SelectedCam.Aperture.Val = 0x28;//手动模式参数
                            frame.SelectedCam.Pan.Val = xw32_ShenWu_R_Val;
                            //设置手动白平衡需要清除模式
                            frame.SelectedCam.Aperture.Val = 0x28;//手动模式参数
                            frame.SelectedCam.Tilt.Val = xw32_ShenWu_B_Val;
                            videoParam.TeR.TrackValueChaned += TeR_G3_ValueChaned;
                            videoParam.TeB.TrackValueChaned += TeB_G3_ValueChaned;
                        }
                    }
                    // Brightness and gamma for mode 1, applied in the same order as mode 0.
                    frame.SelectedCam.Brightness.Val = xw32_ShenWu_Brightness_Val;
                    videoParam.TeGamma.TrackValueChaned -= TeGamma_ValueChaned;
                    frame.SelectedCam.Gamma.Val = xw32_ShenWu_Gamma_Val;
                    videoParam.TeGamma.Value = xw32_ShenWu_Gamma_Val;
                    videoParam.TeGamma.TrackValueChaned += TeGamma_ValueChaned;
                }
                else if (workmod_Val == 2)
                {
                    // Work mode 2 applies the xw32 ShenWu_2 group in the same order.
                    videoParam.TeBrightness.Value = frame.SelectedCam.Gain.Val = xw32_ShenWu_2_Gain_Val;
                    videoParam.TeContrast.Value = frame.SelectedCam.Contrast.Val = xw32_ShenWu_2_Contrast_Val;
                    videoParam.TeSaturation.Value = frame.SelectedCam.Saturation.Val = xw32_ShenWu_2_Saturation_Val;
                    videoParam.TeSharpeness.Value = frame.SelectedCam.Sharpness.Val = xw32_ShenWu_2_Sharpness_Val;
                    // Manual exposure for mode 2, with xw32_ShenWu_2_Exposure_Val written after
                    // the clear-and-delay step.
                    if (!xw32_ShenWu_2_autoExposure_Val)
                    {
                        videoParam.CkExposure.CheckedChanged -= CkExposure_CheckedChanged;
                        frame.SelectedCam.Exposure.Flag = 2;
                        videoParam.CkExposure.Checked = false;
                        videoParam.CkExposure.CheckedChanged += CkExposure_CheckedChanged;
                        //机芯指定曝光
                        frame.SelectedCam.Aperture.Val = 0x5A050;
                        videoParam.TeExposure.Min = frame.SelectedCam.Pan.Val;
                        frame.SelectedCam.Aperture.Val = 0x64050;
                        videoParam.TeExposure.Max = frame.SelectedCam.Pan.Val;
                        frame.SelectedCam.Aperture.Val = 0x50;//清除指定曝光
                        frame.SelectedCam.Pan.Val = 0;
                        //清除指定曝光,启动自动模式需要先清除模式再使用自动曝光
                        Delay(10);
                        frame.SelectedCam.Aperture.Val = 0x50;
                        frame.SelectedCam.Pan.Val = xw32_ShenWu_2_Exposure_Val;
                        videoParam.TeExposure.TrackValueChaned -= TeExposure_ValueChaned;
                        videoParam.TeExposure.Value = xw32_ShenWu_2_Exposure_Val;
                        videoParam.TeExposure.TrackValueChaned += TeExposure_ValueChaned;
                    }
                    // Manual white balance for mode 2, with R through Pan and B through Tilt, each
                    // preceded by its own Aperture write.
                    if (!xw32_ShenWu_2_autoWhiteBalance_Val)
                    {
                        if (Application.ProductName != "JCAM")
                        {
                            frame.SelectedCam.WhiteBalance.Flag = 2;
                            videoParam.TeR.TrackValueChaned -= TeR_G3_ValueChaned;
                            videoParam.TeB.TrackValueChaned -= TeB_G3_ValueChaned;
                            frame.SelectedCam.Aperture.Val = 0x5A028;
                            videoParam.TeR.Min = frame.SelectedCam.Pan.Val;
                            videoParam.TeB.Min = frame.SelectedCam.Tilt.Val;
                            frame.SelectedCam.Aperture.Val = 0x64028;
                            videoParam.TeR.Max = frame.SelectedCam.Pan.Val;
                            videoParam.TeB.Max = frame.SelectedCam.Tilt.Val;
                            frame.SelectedCam.Aperture.Val = 0x28;//手动模式参数
                            frame.SelectedCam.Pan.Val = xw32_ShenWu_2_R_Val;
                            //设置手动白平衡需要清除模式
                            frame.SelectedCam.Aperture.Val = 0x28;//手动模式参数
                            frame.SelectedCam.Tilt.Val = xw32_ShenWu_2_B_Val;
                            videoParam.TeR.TrackValueChaned += TeR_G3_ValueChaned;
                            videoParam.TeB.TrackValueChaned += TeB_G3_ValueChaned;
                        }
                    }
                    // Brightness and gamma for mode 2. The gamma handler is reattached last, so
                    // TeGamma_ValueChaned fires only on later user changes.
                    frame.SelectedCam.Brightness.Val = xw32_ShenWu_2_Brightness_Val;
                    videoParam.TeGamma.TrackValueChaned -= TeGamma_ValueChaned;
                    frame.SelectedCam.Gamma.Val = xw32_ShenWu_2_Gamma_Val;
                    videoParam.TeGamma.Value = xw32_ShenWu_2_Gamma_Val;
                    videoParam.TeGamma.TrackValueChaned += TeGamma_ValueChaned;
                }
            }
            else
            {
                // This branch uses the G3_* fields and the workmod_Val already in place. No camera
                // query runs here, so the mode must have been set before this call.
                if (workmod_Val == 0)
                {
                    // Mode 0 on G3 values. As in the xw32 path, the gain value fills TeBrightness,
                    // and the camera's Brightness is written afterwards.
                    videoParam.TeBrightness.Value = frame.SelectedCam.Gain.Val = G3_GongYe_Gain_Val;
                    videoParam.TeContrast.Value = frame.SelectedCam.Contrast.Val = G3_GongYe_Contrast_Val;
                    videoParam.TeSaturation.Value = frame.SelectedCam.Saturation.Val = G3_GongYe_Saturation_Val;
                    videoParam.TeSharpeness.Value = frame.SelectedCam.Sharpness.Val = G3_GongYe_Sharpness_Val;
                
                    // Manual exposure for G3 GongYe, following the same handler-detached uncheck,
                    // range read, clear, 10 ms delay and value write.
                    if (!G3_GongYe_autoExposure_Val)
                    {
                        videoParam.CkExposure.CheckedChanged -= CkExposure_CheckedChanged;
                        frame.SelectedCam.Exposure.Flag = 2;
                        videoParam.CkExposure.Checked = false;
                        videoParam.CkExposure.CheckedChanged += CkExposure_CheckedChanged;
                        //机芯指定曝光
                        frame.SelectedCam.Aperture.Val = 0x5A050;
                        videoParam.TeExposure.Min = frame.SelectedCam.Pan.Val;
                        frame.SelectedCam.Aperture.Val = 0x64050;
                        videoParam.TeExposure.Max = frame.SelectedCam.Pan.Val;
                        frame.SelectedCam.Aperture.Val = 0x50;//清除指定曝光
                        frame.SelectedCam.Pan.Val = 0;
                        //清除指定曝光,启动自动模式需要先清除模式再使用自动曝光
                        Delay(10);
                        frame.SelectedCam.Aperture.Val = 0x50;
                        frame.SelectedCam.Pan.Val = G3_GongYe_Exposure_Val;
                        videoParam.TeExposure.TrackValueChaned -= TeExposure_ValueChaned;
                        videoParam.TeExposure.Value = G3_GongYe_Exposure_Val;
                        videoParam.TeExposure.TrackValueChaned += TeExposure_ValueChaned;
                    }
                    // Manual white balance for G3 GongYe. It is skipped for the "JCAM" product,
                    // and the slider ranges are read from the camera before the R and B values are
                    // written.
                    if (!G3_GongYe_autoWhiteBalance_Val)
                    {
                        if (Application.ProductName != "JCAM")
                        {
                            frame.SelectedCam.WhiteBalance.Flag = 2;
                            videoParam.TeR.TrackValueChaned -= TeR_G3_ValueChaned;
                            videoParam.TeB.TrackValueChaned -= TeB_G3_ValueChaned;
                            frame.SelectedCam.Aperture.Val = 0x5A028;
                            videoParam.TeR.Min = frame.SelectedCam.Pan.Val;
                            videoParam.TeB.Min = frame.SelectedCam.Tilt.Val;
                            frame.SelectedCam.Aperture.Val = 0x64028;
                            videoParam.TeR.Max = frame.SelectedCam.Pan.Val;
                            videoParam.TeB.Max = frame.SelectedCam.Tilt.Val;
                            frame.SelectedCam.Aperture.Val = 0x28;//手动模式参数
                            frame.SelectedCam.Pan.Val = G3_GongYe_R_Val;
                            //设置手动白平衡需要清除模式
                            frame.SelectedCam.Aperture.Val = 0x28;//手动模式参数
                            frame.SelectedCam.Tilt.Val = G3_GongYe_B_Val;
                            videoParam.TeR.TrackValueChaned += TeR_G3_ValueChaned;
                            videoParam.TeB.TrackValueChaned += TeB_G3_ValueChaned;
                        }
                    }
                    // Brightness and gamma for G3 GongYe. Gamma is written to the camera and then
                    // to the slider with its handler detached.
                    frame.SelectedCam.Brightness.Val = G3_GongYe_Brightness_Val;
                    videoParam.TeGamma.TrackValueChaned -= TeGamma_ValueChaned;
                    frame.SelectedCam.Gamma.Val = G3_GongYe_Gamma_Val;
                    videoParam.TeGamma.Value = G3_GongYe_Gamma_Val;
                    videoParam.TeGamma.TrackValueChaned += TeGamma_ValueChaned;
                }
                else if (workmod_Val == 1)
                {
                    // Mode 1 on G3 values, using the G3_ShenWu_* group.
                    videoParam.TeBrightness.Value = frame.SelectedCam.Gain.Val = G3_ShenWu_Gain_Val;
                    videoParam.TeContrast.Value = frame.SelectedCam.Contrast.Val = G3_ShenWu_Contrast_Val;
                    videoParam.TeSaturation.Value = frame.SelectedCam.Saturation.Val = G3_ShenWu_Saturation_Val;
                    videoParam.TeSharpeness.Value = frame.SelectedCam.Sharpness.Val = G3_ShenWu_Sharpness_Val;
                    // Manual exposure for G3 ShenWu, taken only when automatic exposure is off.
                    if (!G3_ShenWu_autoExposure_Val)
                    {
                        videoParam.CkExposure.CheckedChanged -= CkExposure_CheckedChanged;
                        frame.SelectedCam.Exposure.Flag = 2;
                        videoParam.CkExposure.Checked = false;
                        videoParam.CkExposure.CheckedChanged += CkExposure_CheckedChanged;
                        //机芯指定曝光
                        frame.SelectedCam.Aperture.Val = 0x5A050;
                        videoParam.TeExposure.Min = frame.SelectedCam.Pan.Val;
                        frame.SelectedCam.Aperture.Val = 0x64050;
                        videoParam.TeExposure.Max = frame.SelectedCam.Pan.Val;
                        frame.SelectedCam.Aperture.Val = 0x50;//清除指定曝光
                        frame.SelectedCam.Pan.Val = 0;
                        //清除指定曝光,启动自动模式需要先清除模式再使用自动曝光
                        Delay(10);
                        frame.SelectedCam.Aperture.Val = 0x50;
                        frame.SelectedCam.Pan.Val = G3_ShenWu_Exposure_Val;
                        videoParam.TeExposure.TrackValueChaned -= TeExposure_ValueChaned;
                        videoParam.TeExposure.Value = G3_ShenWu_Exposure_Val;
                        videoParam.TeExposure.TrackValueChaned += TeExposure_ValueChaned;
                    }
                    // Manual white balance for G3 ShenWu, using G3_ShenWu_R_Val through Pan and
                    // G3_ShenWu_B_Val through Tilt.
                    if (!G3_ShenWu_autoWhiteBalance_Val)
                    {
                        if (Application.ProductName != "JCAM")
                        {
                            frame.SelectedCam.WhiteBalance.Flag = 2;
                            videoParam.TeR.TrackValueChaned -= TeR_G3_ValueChaned;
                            videoParam.TeB.TrackValueChaned -= TeB_G3_ValueChaned;
                            frame.SelectedCam.Aperture.Val = 0x5A028;
                            videoParam.TeR.Min = frame.SelectedCam.Pan.Val;
                            videoParam.TeB.Min = frame.SelectedCam.Tilt.Val;
                            frame.SelectedCam.Aperture.Val = 0x64028;
                            videoParam.TeR.Max = frame.SelectedCam.Pan.Val;
                            videoParam.TeB.Max = frame.SelectedCam.Tilt.Val;
                            frame.SelectedCam.Aperture.Val = 0x28;//手动模式参数
                            frame.SelectedCam.Pan.Val = G3_ShenWu_R_Val;
                            //设置手动白平衡需要清除模式
                            frame.SelectedCam.Aperture.Val = 0x28;//手动模式参数
                            frame.SelectedCam.Tilt.Val = G3_ShenWu_B_Val;
                            videoParam.TeR.TrackValueChaned += TeR_G3_ValueChaned;
                            videoParam.TeB.TrackValueChaned += TeB_G3_ValueChaned;
                        }
                    }
                    // Brightness and gamma for G3 ShenWu.
                    frame.SelectedCam.Brightness.Val = G3_ShenWu_Brightness_Val;
                    videoParam.TeGamma.TrackValueChaned -= TeGamma_ValueChaned;
                    frame.SelectedCam.Gamma.Val = G3_ShenWu_Gamma_Val;
                    videoParam.TeGamma.Value = G3_ShenWu_Gamma_Val;
                    videoParam.TeGamma.TrackValueChaned += TeGamma_ValueChaned;
                }else if (workmod_Val == 2)
                {
                    // Mode 2 on G3 values, using the G3_ShenWu_2_* group.
                    videoParam.TeBrightness.Value = frame.SelectedCam.Gain.Val = G3_ShenWu_2_Gain_Val;
                    videoParam.TeContrast.Value = frame.SelectedCam.Contrast.Val = G3_ShenWu_2_Contrast_Val;
                    videoParam.TeSaturation.Value = frame.SelectedCam.Saturation.Val = G3_ShenWu_2_Saturation_Val;
                    videoParam.TeSharpeness.Value = frame.SelectedCam.Sharpness.Val = G3_ShenWu_2_Sharpness_Val;
                    // Manual exposure for G3 ShenWu_2. The 10 ms delay between the clear step and
                    // the value write is kept here too.
                    if (!G3_ShenWu_2_autoExposure_Val)
                    {
                        videoParam.CkExposure.CheckedChanged -= CkExposure_CheckedChanged;
                        frame.SelectedCam.Exposure.Flag = 2;
                        videoParam.CkExposure.Checked = false;
                        videoParam.CkExposure.CheckedChanged += CkExposure_CheckedChanged;
                        //机芯指定曝光
                        frame.SelectedCam.Aperture.Val = 0x5A050;
                        videoParam.TeExposure.Min = frame.SelectedCam.Pan.Val;
                        frame.SelectedCam.Aperture.Val = 0x64050;
                        videoParam.TeExposure.Max = frame.SelectedCam.Pan.Val;
                        frame.SelectedCam.Aperture.Val = 0x50;//清除指定曝光
                        frame.SelectedCam.Pan.Val = 0;
                        //清除指定曝光,启动自动模式需要先清除模式再使用自动曝光
                        Delay(10);
                        frame.SelectedCam.Aperture.Val = 0x50;
                        frame.SelectedCam.Pan.Val = G3_ShenWu_2_Exposure_Val;
                        videoParam.TeExposure.TrackValueChaned -= TeExposure_ValueChaned;
                        videoParam.TeExposure.Value = G3_ShenWu_2_Exposure_Val;
                        videoParam.TeExposure.TrackValueChaned += TeExposure_ValueChaned;
                    }
                    // Manual white balance for G3 ShenWu_2, with the R/B handlers detached until
                    // both channels are written.
                    if (!G3_ShenWu_2_autoWhiteBalance_Val)
                    {
                        if (Application.ProductName != "JCAM")
                        {
                            frame.SelectedCam.WhiteBalance.Flag = 2;
                            videoParam.TeR.TrackValueChaned -= TeR_G3_ValueChaned;
                            videoParam.TeB.TrackValueChaned -= TeB_G3_ValueChaned;
                            frame.SelectedCam.Aperture.Val = 0x5A028;
                            videoParam.TeR.Min = frame.SelectedCam.Pan.Val;
                            videoParam.TeB.Min = frame.SelectedCam.Tilt.Val;
                            frame.SelectedCam.Aperture.Val = 0x64028;
                            videoParam.TeR.Max = frame.SelectedCam.Pan.Val;
                            videoParam.TeB.Max = frame.SelectedCam.Tilt.Val;
                            frame.SelectedCam.Aperture.Val = 0x28;//手动模式参数
                            frame.SelectedCam.Pan.Val = G3_ShenWu_2_R_Val;
                            //设置手动白平衡需要清除模式
                            frame.SelectedCam.Aperture.Val = 0x28;//手动模式参数
                            frame.SelectedCam.Tilt.Val = G3_ShenWu_2_B_Val;
                            videoParam.TeR.TrackValueChaned += TeR_G3_ValueChaned;
                            videoParam.TeB.TrackValueChaned += TeB_G3_ValueChaned;
                        }
                    }
                    // Brightness and gamma for G3 ShenWu_2, the last settings applied on this
                    // path.
                    frame.SelectedCam.Brightness.Val = G3_ShenWu_2_Brightness_Val;
                    videoParam.TeGamma.TrackValueChaned -= TeGamma_ValueChaned;
                    frame.SelectedCam.Gamma.Val = G3_ShenWu_2_Gamma_Val;
                    videoParam.TeGamma.Value = G3_ShenWu_2_Gamma_Val;
                    // Reattaching the gamma handler ends the method. Every handler detached above
                    // has been reattached on each path that detached it.
                    videoParam.TeGamma.TrackValueChaned += TeGamma_ValueChaned;
                }
            }
        }
    }
}
