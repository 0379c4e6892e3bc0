/*
 * Handles the IP camera image-parameter controls on the main form: each slider or checkbox handler
 * sends one sensor setting to the device behind Select_mServerHandle, and the defaults button
 * resets both the device and the controls. Every device setter shown reads the current sensor
 * block with GetServerConfig(NETCMD_GET_VI_SENSOR), edits some fields, marks them in
 * eValidSetting, and writes the block back with SetServerConfig(NETCMD_SET_VI_SENSOR). The write
 * reuses the struct size and API version returned by the read. White-balance gains are scaled by
 * 16 between slider and device units. Reading exposure maps the device's maximum exposure time
 * back onto the slider's 1 to 14 steps.
 */
using AxKoDrawLib;
using Veltetec.oComponent;
using System;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using System.Windows.Forms;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter
    {
        #region IPCam控件参数
        /// <summary>
        /// 默认参数
        /// </summary>
        private void IPCam_btDefaultPam_Click(object sender, EventArgs e)
        {
            // Waits before touching the device, as most slider handlers here do, so this call is
            // spaced from any request a handler just sent.
            this.Delay(300);

            // Sends the defaults to the device in one call before the controls are updated. The UI
            // values set below (exposure step 12, gains 128, brightness, contrast and saturation
            // 128) match what is passed here.
            this.SetVideoParamsAll_To_Defulat(this.Select_mServerHandle, 0, 12, 0, 128, 128, 128, 128, 128, 128, 128, 128, 128, 70, 0);
            #region  自动曝光
            // Each control's handler is detached while its value is set and attached again after.
            // Otherwise setting Checked or Value would raise the event and send a second request
            // to the device for a value the call above already wrote.
            this.IPCam_ckExp.CheckedChanged -= new System.EventHandler(this.IPCam_ckExp_CheckedChanged);
            this.IPCam_ckExp.Checked = true;
            this.IPCam_ckExp.CheckedChanged += new System.EventHandler(this.IPCam_ckExp_CheckedChanged);
            this.IPCam_teExp.TrackValueChaned -= new System.EventHandler(this.IPCam_teExp_TrackValueChaned);
            this.IPCam_teExp.Value = 12;
            // With auto exposure checked, the manual exposure slider stays disabled, matching what
            // IPCam_ckExp reports.
            this.IPCam_teExp.Enabled = false;
            this.IPCam_teExp.TrackValueChaned += new System.EventHandler(this.IPCam_teExp_TrackValueChaned);
            #endregion
            #region 自动白平衡
            this.IPCam_ckAwb.CheckedChanged -= new System.EventHandler(this.IPCam_ckAwb_CheckedChanged);
            this.IPCam_ckAwb.Checked = true;
            this.IPCam_ckAwb.CheckedChanged += new System.EventHandler(this.IPCam_ckAwb_CheckedChanged);

            this.IPCam_teR.TrackValueChaned -= new System.EventHandler(this.IPCam_teR_TrackValueChaned);
            this.IPCam_teR.Value = 128;
            // The R, G and B sliders are disabled while auto white balance is on.
            // IPCam_ckAwb_CheckedChanged keeps the same rule when the user toggles the box.
            this.IPCam_teR.Enabled = false;
            this.IPCam_teR.TrackValueChaned += new System.EventHandler(this.IPCam_teR_TrackValueChaned);
            this.IPCam_teG.TrackValueChaned -= new System.EventHandler(this.IPCam_teG_TrackValueChaned);
            this.IPCam_teG.Value = 128;
            this.IPCam_teG.Enabled = false;
            this.IPCam_teG.TrackValueChaned += new System.EventHandler(this.IPCam_teG_TrackValueChaned);
            this.IPCam_teB.TrackValueChaned -= new System.EventHandler(this.IPCam_teB_TrackValueChaned);
            this.IPCam_teB.Value = 128;
            this.IPCam_teB.Enabled = false;
            this.IPCam_teB.TrackValueChaned += new System.EventHandler(this.IPCam_teB_TrackValueChaned);
            #endregion
        

            this.IPCam_teBrightness.TrackValueChaned -= new System.EventHandler(this.IPCam_teBrightness_TrackValueChaned);
            this.IPCam_teBrightness.Value = 128;
            this.IPCam_teBrightness.TrackValueChaned += new System.EventHandler(this.IPCam_teBrightness_TrackValueChaned);

            this.IPCam_teContrast.TrackValueChaned -= new System.EventHandler(this.IPCam_teContrast_TrackValueChaned);
            this.IPCam_teContrast.Value = 128;
            this.IPCam_teContrast.TrackValueChaned += new System.EventHandler(this.IPCam_teContrast_TrackValueChaned);

            this.IPCam_teSaturation.TrackValueChaned -= new System.EventHandler(this.IPCam_teSaturation_TrackValueChaned);
            this.IPCam_teSaturation.Value = 128;

            this.IPCam_teSaturation.TrackValueChaned += new System.EventHandler(this.IPCam_teSaturation_TrackValueChaned);
            #region 锐度、伽马、背光补偿
            // Sharpness, gamma and backlight sliders are detached and attached again without a
            // value change. If each was attached once before, it stays attached once after.
            this.teSHARPNESS.TrackValueChaned -= new System.EventHandler(this.videoParam_TeSHARPNESS_TrackValueChaned);
            this.teSHARPNESS.TrackValueChaned += new System.EventHandler(this.videoParam_TeSHARPNESS_TrackValueChaned);

            this.teGAMMA.TrackValueChaned -= new System.EventHandler(this.videoParam_TeGamma_TrackValueChaned);
            this.teGAMMA.TrackValueChaned += new System.EventHandler(this.videoParam_TeGamma_TrackValueChaned);

            this.teBLCLEVEL.TrackValueChaned -= new System.EventHandler(this.videoParam_TeBacklightComp_TrackValueChaned);
            this.teBLCLEVEL.TrackValueChaned += new System.EventHandler(this.videoParam_TeBacklightComp_TrackValueChaned);
            #endregion

            //去雾
            this.CK_ANTIFOG.Checked = false;
            //彩色转黑白
            this.CK_ColorToBlack.Checked = false;
        }
        #endregion
        #region IPCam控件参数函数
        /// <summary>
        /// 设置视频参数（全部）;
        /// SATURATION:饱和度;HUE 色调;CONTRAST:对比度;BRIGHTNESS:亮度;isAwb 0=自动白平衡  1=手动白平衡
        /// isAEC曝光模式  0=AUTO ; isManual=1
        /// </summary>
        /// <returns>false表示失败</returns>
        private bool SetVideoParamsAll(IntPtr mServerHandle, byte isAEC, int expValue, byte isAwb, byte wbR, byte wbG, byte wbB,
                                        byte BRIGHTNESS, byte HUE, byte CONTRAST, byte SHARPNESS, byte GAMMA, byte SATURATION)
        {
            if (mServerHandle == IntPtr.Zero)
            {
                return false;
            }

            byte byApiVer = 0;
            HHSDK.VIDEO_IN_SENSOR_S sensorPara = new HHSDK.VIDEO_IN_SENSOR_S();
            int dwStructSize = Marshal.SizeOf(sensorPara);
            HHSDK.HHERR_CODE result = HHSDK.GetServerConfig(
                mServerHandle,
                HHSDK.HHCMD_NET.NETCMD_GET_VI_SENSOR,
                ref sensorPara,
                out dwStructSize,
                out byApiVer);
            if (result != HHSDK.HHERR_CODE.HHERR_SUCCESS)
            {
                return false;
            }

            // The mask names every field written below. Flags not in it are left out, so the
            // device is not told to apply them from this call.
            sensorPara.eValidSetting = HHSDK.VIDEO_IN_SENSOR_E.VCT_AWB | HHSDK.VIDEO_IN_SENSOR_E.VCT_MANUALEXP | HHSDK.VIDEO_IN_SENSOR_E.VCT_BRIGHTNESS 
                                        | HHSDK.VIDEO_IN_SENSOR_E.VCT_HUE | HHSDK.VIDEO_IN_SENSOR_E.VCT_CONTRAST | HHSDK.VIDEO_IN_SENSOR_E.VCT_SHARPNESS 
                                        | HHSDK.VIDEO_IN_SENSOR_E.VCT_GAMMA | HHSDK.VIDEO_IN_SENSOR_E.VCT_SATURATION;
            // The read above has already filled every field. Fields not assigned below go back to
            // the device with the values it reported.
            sensorPara.byAutoExposureEx = (byte)isAEC;
            // expValue is an exposure step (1 to 14) and the gains are slider values, converted as
            // SetVideoParamsExposure and SetVideoParamsAWB convert them.
            sensorPara.wExpTimeMax = (ushort)ExpTouint((uint)expValue);
            sensorPara.byAutoAwb = isAwb;
            // Gains go through the same times-16 scaling as mAWBIntToUshort. A slider value of 128
            // becomes 2048.
            sensorPara.byAwbRed = mAWBIntToUshort(wbR);
            sensorPara.byAwbGreen = mAWBIntToUshort(wbG);
            sensorPara.byAwBblue = mAWBIntToUshort(wbB);

            sensorPara.byBrightness = BRIGHTNESS;
                
            sensorPara.byHue = HUE;
            sensorPara.byContrast = CONTRAST;
                
            
            sensorPara.bySharpness = SHARPNESS;
                
            sensorPara.byGamma = GAMMA;
            sensorPara.bySaturation = SATURATION;
            // dwStructSize and byApiVer come from the GetServerConfig call. The device receives
            // the block in the size and version it returned.
            result = HHSDK.SetServerConfig(mServerHandle, HHSDK.HHCMD_NET.NETCMD_SET_VI_SENSOR, ref sensorPara, dwStructSize, byApiVer);
            if (result != HHSDK.HHERR_CODE.HHERR_SUCCESS)
            {
                return false;
            }

            // True only when both the read and the write succeeded. A failed read returns false
            // before anything is sent.
            return true;
        }

        private void IPCam_teSaturation_TrackValueChaned(object sender, EventArgs e)
        {

            // Waits 300 ms before sending, giving a pause between successive slider events.
            this.Delay(300);

            //饱和度
            TrackEditBarEx tebar = sender as TrackEditBarEx;
            // The handler casts the sender to TrackEditBarEx and truncates its value to a byte.
            // The bool result of the setter is discarded, so a failed write leaves the slider
            // showing the new value.
            this.SetVideoParamsSaturation(Select_mServerHandle, (byte)tebar.Value);

        }
        /// <summary>
        /// 设置视频饱和度
        /// </summary>
        /// <returns></returns>
        private bool SetVideoParamsSaturation(IntPtr mServerHandle, byte Saturation)
        {
            HHSDK.VIDEO_IN_SENSOR_S SensorPara = new HHSDK.VIDEO_IN_SENSOR_S();
            int dwStructSize = Marshal.SizeOf(SensorPara);
            byte byApiVer = 0;
            // The same read, edit, write sequence is used for contrast and brightness.
            HHSDK.HHERR_CODE result = HHSDK.GetServerConfig(
                mServerHandle,
               HHSDK.HHCMD_NET.NETCMD_GET_VI_SENSOR,
                ref SensorPara,
                out dwStructSize,
                out byApiVer);
            if (result != HHSDK.HHERR_CODE.HHERR_SUCCESS)
            {
                return false;
            }

            // Only the saturation flag is set. The device is asked to apply just this field even
            // though the whole block is sent back.
            SensorPara.eValidSetting = HHSDK.VIDEO_IN_SENSOR_E.VCT_SATURATION;
            // If the device already holds this value, it returns true without a write. Repeated
            // events for the same slider value therefore cost one read each.
            if (SensorPara.bySaturation == Saturation)
                return true;
            SensorPara.bySaturation = Saturation;

            result = HHSDK.SetServerConfig(mServerHandle, HHSDK.HHCMD_NET.NETCMD_SET_VI_SENSOR, ref SensorPara, dwStructSize, byApiVer);
            if (result != HHSDK.HHERR_CODE.HHERR_SUCCESS)
            {
                return false;
            }

            return true;
        }

        private void IPCam_teContrast_TrackValueChaned(object sender, EventArgs e)
        {
            this.Delay(300);

            //对比度
            TrackEditBarEx tebar = sender as TrackEditBarEx;
            this.SetVideoParamsContrast(Select_mServerHandle, (byte)tebar.Value);

        }
        /// <summary>
        /// 设置视频对比度
        /// </summary>
        /// <returns></returns>
        private bool SetVideoParamsContrast(IntPtr mServerHandle, byte Contrast)
        {
            HHSDK.VIDEO_IN_SENSOR_S SensorPara = new HHSDK.VIDEO_IN_SENSOR_S();
            int dwStructSize = Marshal.SizeOf(SensorPara);
            byte byApiVer = 0;
            HHSDK.HHERR_CODE result = HHSDK.GetServerConfig(
                mServerHandle,
               HHSDK.HHCMD_NET.NETCMD_GET_VI_SENSOR,
                ref SensorPara,
                out dwStructSize,
                out byApiVer);
            if (result != HHSDK.HHERR_CODE.HHERR_SUCCESS)
            {
                return false;
            }

            // Only the contrast flag is set. A value equal to the device's current one returns
            // true without a write.
            SensorPara.eValidSetting = HHSDK.VIDEO_IN_SENSOR_E.VCT_CONTRAST;
            if (SensorPara.byContrast == Contrast)
                return true;
            SensorPara.byContrast = Contrast;



            result = HHSDK.SetServerConfig(mServerHandle, HHSDK.HHCMD_NET.NETCMD_SET_VI_SENSOR, ref SensorPara, dwStructSize, byApiVer);
            if (result != HHSDK.HHERR_CODE.HHERR_SUCCESS)
            {
                return false;
            }

            return true;
        }

        private void IPCam_teBrightness_TrackValueChaned(object sender, EventArgs e)
        {
            //亮度
            TrackEditBarEx tebar = sender as TrackEditBarEx;
            // Unlike the other slider handlers, there is no Delay before this call, so each
            // brightness event goes straight to the device.
            this.SetVideoParamsBrightness(Select_mServerHandle, (byte)tebar.Value);

        }
        /// <summary>
        /// 设置视频亮度
        /// </summary>
        /// <returns></returns>
        private bool SetVideoParamsBrightness(IntPtr mServerHandle, byte Brightness)
        {
            HHSDK.VIDEO_IN_SENSOR_S SensorPara = new HHSDK.VIDEO_IN_SENSOR_S();
            int dwStructSize = Marshal.SizeOf(SensorPara);
            byte byApiVer = 0;
            HHSDK.HHERR_CODE result = HHSDK.GetServerConfig(
                mServerHandle,
               HHSDK.HHCMD_NET.NETCMD_GET_VI_SENSOR,
                ref SensorPara,
                out dwStructSize,
                out byApiVer);
            if (result != HHSDK.HHERR_CODE.HHERR_SUCCESS)
            {
                return false;
            }

            // Only the brightness flag is set. An unchanged value skips the write and still
            // reports success.
            SensorPara.eValidSetting = HHSDK.VIDEO_IN_SENSOR_E.VCT_BRIGHTNESS;
            if (SensorPara.byBrightness == Brightness)
                return true;
            SensorPara.byBrightness = Brightness;


            result = HHSDK.SetServerConfig(mServerHandle, HHSDK.HHCMD_NET.NETCMD_SET_VI_SENSOR, ref SensorPara, dwStructSize, byApiVer);
            if (result != HHSDK.HHERR_CODE.HHERR_SUCCESS)
            {
                return false;
            }

            return true;
        }

        private void IPCam_teB_TrackValueChaned(object sender, EventArgs e)
        {
            this.Delay(300);

            //白平衡B
            TrackEditBarEx tebar = sender as TrackEditBarEx;
            // Passes the blue slider value as the fifth argument to SetVideoParamsAWB, with 6 and
            // 1 first and 7777 in the third and fourth positions. The G and R handlers follow the
            // same pattern in the fourth and third positions.
            this.SetVideoParamsAWB(6, 1, 7777, 7777, tebar.Value);
        }
        private void IPCam_teG_TrackValueChaned(object sender, EventArgs e)
        {
            this.Delay(300);

            //白平衡G
            TrackEditBarEx tebar = sender as TrackEditBarEx;
            // Same call as the blue handler, with the green value in the fourth position.
            this.SetVideoParamsAWB(6, 1, 7777, tebar.Value, 7777);

        }

        /// <summary>
        /// Converts a slider gain to device units by multiplying by 16, for example 128 to 2048.
        /// Because the cast is unchecked, inputs above 4095 wrap, so 4096 becomes 0.
        /// </summary>
        private ushort mAWBIntToUshort(int awbValue)
        {
            ushort usAWBValue = (ushort)(awbValue * 16);
            return usAWBValue;
        }

        /// <summary>
        /// Reverses mAWBIntToUshort with integer division, which drops the remainder. 2048 gives
        /// 128, and 2055 also gives 128.
        /// </summary>
        private int mAWBUshortToInt(ushort awbValue)
        {
            int intAWBValue = awbValue / 16;

            return intAWBValue;
        }

        private void IPCam_teR_TrackValueChaned(object sender, EventArgs e)
        {
            this.Delay(300);
            //白平衡R
            TrackEditBarEx tebar = sender as TrackEditBarEx;
            // Passes the red slider value as the third argument to SetVideoParamsAWB, with 7777 in
            // the fourth and fifth positions.
            this.SetVideoParamsAWB(6, 1, tebar.Value, 7777, 7777);

        }

        private void IPCam_ckAwb_CheckedChanged(object sender, EventArgs e)
        {
            //0=自动;1=手动
            CheckBox ckb = sender as CheckBox;
            // Checked selects mode 0 and locks the gain sliders. Unchecked selects mode 1 and
            // unlocks them. Both calls pass 7777 for all three gains.
            if (ckb.Checked)
            {
                this.SetVideoParamsAWB(6, 0, 7777, 7777, 7777);
                this.IPCam_teR.Enabled = this.IPCam_teG.Enabled = this.IPCam_teB.Enabled = false;
            }
            else
            {
                this.SetVideoParamsAWB(6, 1, 7777, 7777, 7777);
                this.IPCam_teR.Enabled = this.IPCam_teG.Enabled = this.IPCam_teB.Enabled = true;
            }
        }

        private void IPCam_teExp_TrackValueChaned(object sender, EventArgs e)
        {
            this.Delay(300);

            //曝光时间
            TrackEditBarEx tebar = sender as TrackEditBarEx;
            // Passes 1 as the mode with the slider step cast to ushort, plus true. Moving this
            // slider therefore always asks SetVideoParamsExposure for the manual mode, whatever
            // the checkbox shows.
            this.SetVideoParamsExposure(Select_mServerHandle, 1, (ushort)tebar.Value, true);
        }
        /// <summary>
        /// 获取视频曝光
        /// </summary>
        /// <param name="mServerHandle"></param>
        /// <param name="isAEC">0=AUTO; isManual=1</param>
        /// <param name="expValue">按wExpTimeMax分档1~14</param>
        /// <returns></returns>
        private bool GetVideoParamsExposure(IntPtr mServerHandle, ref byte isAEC, ref int expValue)
        {
            // Returns false on a null handle without touching isAEC or expValue. The caller's
            // values are kept.
            if (mServerHandle == IntPtr.Zero)
            {
                return false;
            }

            byte byApiVer = 0;
            HHSDK.VIDEO_IN_SENSOR_S sensorPara = new HHSDK.VIDEO_IN_SENSOR_S();
            int dwStructSize = Marshal.SizeOf(sensorPara);
            HHSDK.HHERR_CODE result = HHSDK.GetServerConfig(
                mServerHandle,
                HHSDK.HHCMD_NET.NETCMD_GET_VI_SENSOR,
                ref sensorPara,
                out dwStructSize,
                out byApiVer);
            if (result != HHSDK.HHERR_CODE.HHERR_SUCCESS)
            {
                return false;
            }


            sensorPara.eValidSetting = HHSDK.VIDEO_IN_SENSOR_E.VCT_EXPOSUREEX | HHSDK.VIDEO_IN_SENSOR_E.VCT_MANUALEXP;
            // isAEC receives the device's exposure mode unchanged.
            isAEC = sensorPara.byAutoExposureEx;
            // Steps are 100 wide up to 1000 (steps 1 to 10), then 1000 wide up to 3000 (steps 11
            // and 12), then 3000 to 5000 (step 13) and 5000 to 8000 (step 14). For example, 750
            // gives 8 and 2500 gives 12.
            if (sensorPara.wExpTimeMax >= 0 && sensorPara.wExpTimeMax <= 100)
            {
                expValue = 1;
            }
            else if (sensorPara.wExpTimeMax > 100 && sensorPara.wExpTimeMax <= 200)
            {
                expValue = 2;
            }
            else if (sensorPara.wExpTimeMax > 200 && sensorPara.wExpTimeMax <= 300)
            {
                expValue = 3;
            }
            else if (sensorPara.wExpTimeMax > 300 && sensorPara.wExpTimeMax <= 400)
            {
                expValue = 4;
            }
            else if (sensorPara.wExpTimeMax > 400 && sensorPara.wExpTimeMax <= 500)
            {
                expValue = 5;
            }
            else if (sensorPara.wExpTimeMax > 500 && sensorPara.wExpTimeMax <= 600)
            {
                expValue = 6;
            }
            else if (sensorPara.wExpTimeMax > 600 && sensorPara.wExpTimeMax <= 700)
            {
                expValue = 7;
            }
            else if (sensorPara.wExpTimeMax > 700 && sensorPara.wExpTimeMax <= 800)
            {
                expValue = 8;
            }
            else if (sensorPara.wExpTimeMax > 800 && sensorPara.wExpTimeMax <= 900)
            {
                expValue = 9;
            }
            else if (sensorPara.wExpTimeMax > 900 && sensorPara.wExpTimeMax <= 1000)
            {
                expValue = 10;
            }
            else if (sensorPara.wExpTimeMax > 1000 && sensorPara.wExpTimeMax <= 2000)
            {
                expValue = 11;
            }
            else if (sensorPara.wExpTimeMax > 2000 && sensorPara.wExpTimeMax <= 3000)
            {
                expValue = 12;
            }
            else if (sensorPara.wExpTimeMax > 3000 && sensorPara.wExpTimeMax <= 5000)
            {
                expValue = 13;
            }
            else if (sensorPara.wExpTimeMax > 5000 && sensorPara.wExpTimeMax <= 8000)
            {
                expValue = 14;
            }
            // Returns true even when wExpTimeMax is above 8000. In that case no branch matches and
            // expValue keeps whatever the caller passed in.
            return true;
        }
        #endregion
    }
}
