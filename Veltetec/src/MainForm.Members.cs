using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using AxKoDrawLib;
using Veltetec.oComponent;
using Veltetec.oTool;

namespace Veltetec
{
    /// <summary>
    /// MainForm 的成员: 其它分部文件使用、但未声明的字段与方法.
    /// </summary>
    public partial class MainForm : KoPaLayoutForm, IMessageFilter
    {
        #region 字段

        /// <summary>公共文档目录 (SHGetSpecialFolderPath)</summary>
        public const int CSIDL_COMMON_DOCUMENTS = 0x002e;
        private const int WM_LBUTTONDOWN = 0x0201;

        /// <summary>语言文本 (oLang.oReadLangFromIni 读当前语言文件)</summary>
        public oLang oLang = new oLang();

        private bool m_bEdit = false;
        private Font m_localFont;
        private Font MultipleScreen_Font;
        private Color MultipleScreen_lineColor;
        private Font SaveDocFontSize;
        private Font SaveVideoFontSize;
        private Color m_Color_TopTools = Color.FromArgb(64, 64, 64);
        private int DocIdflag = 0;
        private int VideoIdflag = 0;
        private Stopwatch runTime = new Stopwatch();
        private System.Timers.Timer CheckOCR;
        private oPhotoAlbum2.Files fs;
        private hw[] hw_Players;
        /// <summary>
        /// This delegate is passed to HHSDK.EnumDevices2, and it is kept in a field so the garbage
        /// collector cannot collect it while native code may still call it.
        /// </summary>
        private HHSDK.CallbackDelegateEnumCB mEnumCallback;
        private HHSDK.CallbackDelegateChannelStreamCB mChannelStreamback;
        private CallbackDelegateVideoSizeCB mVideoSizeCallback;

        // 打开的对话框与工具窗口 (用到时才创建)
        private CalibrationForm cf;
        private ShowMessageForm showform;
        private ContinueSnapForm csf;
        private AdSetForm fmCamAdSet;
        private SetScaleForm SetScaleform;
        private GlassQMCalibrationForm glassQmCalibration;
        private GlassQmPassWordForm glassQmPassWordform;
        private imagefiltersForm Imagefiltersform;
        private UI_MyWindow.fullScreenInstrFontForm instrfont;
        private eraserForm eraserform;
        private DrawToolForm drawToolform;
        private annotationtoolsForm annotationtoolsform;
        private CrossRulesForm CrossRulesform;
        private OneMeasuringToolSettingsForm OneMeasuringToolSettingsform;
        private VideoImageMoveForm VideoImageMoveform;
        private ColorControl LineColor;
        private DistortionDialog distortionDialog;

        /// <summary>文档画线设置 (即 Docdrawset)</summary>
        private drawsetting Docdrawsetting
        {
            get { return Docdrawset; }
        }

        #endregion

        #region 启动

        /// <summary>
        /// 窗口存在期间, 相机库把相机与麦克风的插入/拔出告诉本窗口 (WM_DEVICECHANGE → OnDeviceHotPlug).
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            // The base call comes first so Handle is valid when it is passed to InitHotPlug.
            base.OnHandleCreated(e);
            oDshowEx.InitHotPlug(Handle, 3);   // 1 视频 + 2 音频
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Hot-plug notification is ended before the base call, while the handle it was started
            // with still exists. OnHandleCreated starts it again if the handle is recreated.
            oDshowEx.EndHotPlug();
            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// 字体设置: 字体对话框与标注字体从界面字体开始.
        /// </summary>
        private void font_setup()
        {
            m_localFont = frame.CurFont;
            fontDialog1.Font = frame.CurFont;
        }

        /// <summary>
        /// 底栏线程: 每秒刷新底栏的预览分辨率 (USB 相机).
        /// </summary>
        private void plBottom_timeer()
        {
            while (!IsDisposed)
            {
                // The first refresh comes one second after the thread starts. The loop ends once
                // the form is disposed.
                Thread.Sleep(1000);
                CamUi cam = frame.SelectedCam;
                // BeginInvoke needs a window handle, so a round with no handle is skipped. So are
                // rounds with no selected camera or with IsIPCAM_mode 0.
                if (IsIPCAM_mode == 0 || cam == null || !IsHandleCreated) continue;
                string text = oLang.oReadLangFromIni("toolStrip1", "Text_plBottom_Pre_Rs") + ":" + cam.PreviewRes;
                // BeginInvoke throws InvalidOperationException if the handle is destroyed after
                // the check above. The thread then ends instead of looping on a closed form.
                try
                {
                    BeginInvoke(new MethodInvoker(delegate
                    {
                        // The label is assigned only when the text changed, so it is not redrawn
                        // every second.
                        if (plBottom_Pre_Rs.Text != text) plBottom_Pre_Rs.Text = text;
                    }));
                }
                catch (InvalidOperationException)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// GlassQM: 读回上次保存的标定值 (像素与长度).
        /// </summary>
        private void GetCalibrationData()
        {
            string ini = AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini";
            string length = oLang.oReadStringFromIni("GlassQMCalibration", "cfleangth", ini);
            string pix = oLang.oReadStringFromIni("GlassQMCalibration", "cfPix", ini);
            // An empty value or 99999 leaves the current field unchanged, so only real saved
            // values replace it.
            if (length != "" && length != "99999") SaveGlassQM_cfleangth = length;
            if (pix != "" && pix != "99999") SaveGlassQM_cfPix = pix;
        }

        /// <summary>
        /// 文档页第一次打开时挂上只需挂一次的文档页事件.
        /// </summary>
        private void DocEventProc(FrameClass frame)
        {
            // Removing before adding keeps one subscription per handler. Removing a handler that
            // is not attached does nothing, so calling this method again never doubles an event.
            frame.DocVideoTool.SelectedIndexChanged -= DocVideoTool_SelectedIndexChanged;
            frame.DocVideoTool.SelectedIndexChanged += DocVideoTool_SelectedIndexChanged;
            DocinsertFontPic.BtSetFontSize.MouseLeave -= DocinsertFontPic_BtSetFontSize_MouseLeave;
            DocinsertFontPic.BtSetFontSize.MouseLeave += DocinsertFontPic_BtSetFontSize_MouseLeave;
            DocCkRemoveBackground1.CheckedChanged -= DocCkRemoveBackground_CheckedChanged;
            DocCkRemoveBackground1.CheckedChanged += DocCkRemoveBackground_CheckedChanged;
            Docdrawsetting.KoColorPicker.ColorChanged -= DocKoColorPicker_ColorChanged;
            Docdrawsetting.KoColorPicker.ColorChanged += DocKoColorPicker_ColorChanged;
            Docdrawsetting.lbbtColorPick.Click -= DocBtColorPick_Click;
            Docdrawsetting.lbbtColorPick.Click += DocBtColorPick_Click;
        }

        #endregion

        #region 关闭时保存参数 (Set*Parameters 读回)

        private string ProductIniPath
        {
            get { return AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini"; }
        }

        /// <summary>
        /// 写回 [VideoParam]: RefreshPropSetting 读的相机参数.
        /// </summary>
        private void CloseFormSaveVideoParameters()
        {
            CamUi cam = frame.SelectedCam;
            if (cam == null) return;
            string ini = ProductIniPath;
            // The checkbox state is written before the early return, so unchecking it is saved.
            // The parameter values from an earlier save stay in the file untouched.
            oLang.WritePrivateProfileString("VideoParam", "IsSaveVideoParam", videoParam.CkSaveVideoParam.Checked.ToString(), ini);
            if (!videoParam.CkSaveVideoParam.Checked) return;
            oLang.WritePrivateProfileString("VideoParam", "VIDPID", G3_4K_Sn, ini);
            // With IsG3_FW the Gain value is stored under the Brightness key, so the brightness
            // read back later is the gain. A parameter with Support other than 1 is not written,
            // and the file keeps any earlier value for it.
            if (cam.Brightness.Support == 1)
                oLang.WritePrivateProfileString("VideoParam", "Brightness", (IsG3_FW ? cam.Gain.Val : cam.Brightness.Val).ToString(), ini);
            if (cam.Contrast.Support == 1)
                oLang.WritePrivateProfileString("VideoParam", "Contrast", cam.Contrast.Val.ToString(), ini);
            if (cam.Saturation.Support == 1)
                oLang.WritePrivateProfileString("VideoParam", "Saturation", cam.Saturation.Val.ToString(), ini);
            if (cam.Sharpness.Support == 1)
                oLang.WritePrivateProfileString("VideoParam", "Sharpness", cam.Sharpness.Val.ToString(), ini);
            if (cam.Gamma.Support == 1)
                oLang.WritePrivateProfileString("VideoParam", "Gamma", cam.Gamma.Val.ToString(), ini);
            if (cam.Powerline.Support == 1)
                oLang.WritePrivateProfileString("VideoParam", "Powerline", cam.Powerline.Val.ToString(), ini);
            if (cam.BacklightCompensation.Support == 1)
                oLang.WritePrivateProfileString("VideoParam", "BacklightCompensation", cam.BacklightCompensation.Val.ToString(), ini);
            if (cam.WhiteBalance.Support == 1)
            {
                oLang.WritePrivateProfileString("VideoParam", "autoWhiteBalance", videoParam.CkWb.Checked.ToString(), ini);
                oLang.WritePrivateProfileString("VideoParam", "WhiteBalance", cam.WhiteBalance.Val.ToString(), ini);
            }
            // StartPreview 读回曝光
            if (cam.Exposure.Support == 1)
            {
                oLang.WritePrivateProfileString("VideoParam", "autoExposure", videoParam.CkExposure.Checked.ToString(), ini);
                oLang.WritePrivateProfileString("VideoParam", "Exposure", cam.Exposure.Val.ToString(), ini);
            }
        }

        /// <summary>
        /// 写回 [VideoMeasure]: SetVideoMeasureParameters 读的测量线与字体.
        /// </summary>
        private void CloseFormSaveMeasureParameters()
        {
            SaveLineParameters("VideoMeasure", measureset);
            // SaveVideoFontSize stays null until a font is chosen; until then the font keys in the
            // file are left as they are.
            if (SaveVideoFontSize != null)
            {
                oLang.WritePrivateProfileString("VideoMeasure", "FontName", SaveVideoFontSize.Name, ProductIniPath);
                // Invariant culture always writes a '.' decimal point, for example "10.5",
                // whatever the system locale is.
                oLang.WritePrivateProfileString("VideoMeasure", "FontSize", SaveVideoFontSize.Size.ToString(System.Globalization.CultureInfo.InvariantCulture), ProductIniPath);
            }
        }

        /// <summary>
        /// 写回 [VideoDrawTool]: SetVideoDrawToolParameters 读的画线参数.
        /// </summary>
        private void CloseFormSaveDrawToolParameters()
        {
            SaveLineParameters("VideoDrawTool", drawset);
        }

        private void SaveLineParameters(string section, drawsetting set)
        {
            string ini = ProductIniPath;
            Color c = set.ccColor.SelectedColor;
            oLang.WritePrivateProfileString(section, "cblineType", set.CblineType.SelectedIndex.ToString(), ini);
            oLang.WritePrivateProfileString(section, "teLineWidth", set.TeLineWidth.Value.ToString(), ini);
            oLang.WritePrivateProfileString(section, "teLineParent", set.TeLineParent.Value.ToString(), ini);
            oLang.WritePrivateProfileString(section, "ccColorA", c.A.ToString(), ini);
            oLang.WritePrivateProfileString(section, "ccColorR", c.R.ToString(), ini);
            oLang.WritePrivateProfileString(section, "ccColorG", c.G.ToString(), ini);
            oLang.WritePrivateProfileString(section, "ccColorB", c.B.ToString(), ini);
        }

        #endregion

        #region 字体与线宽

        /// <summary>
        /// 把保存的标注字体与测量线宽交给当前相机的画布.
        /// </summary>
        private void SetFontSizeAndLineWidth()
        {
            CamUi cam = frame.SelectedCam;
            if (cam == null || cam.KoWnd == null) return;
            // The camera canvas uses slot 0 of MeasuresetTeLineWidthVaule, the same slot as
            // document window 0.
            SetFontSizeAndLineWidth(cam.KoWnd, SaveVideoFontSize, frame.MeasuresetTeLineWidthVaule[0]);
        }

        /// <summary>
        /// 把保存的标注字体与测量线宽交给当前的文档画布.
        /// </summary>
        private void SetDocFontSizeAndLineWidth()
        {
            int index = wnds.SelectedWindowIndex;
            // SelectedWindowIndex must be a valid index into both KoWindows and
            // MeasuresetTeLineWidthVaule; there is no range check.
            SetFontSizeAndLineWidth(wnds.KoWindows[index], SaveDocFontSize, frame.MeasuresetTeLineWidthVaule[index]);
        }

        private void SetFontSizeAndLineWidth(AxKoDraw wnd, Font font, int lineWidth)
        {
            if (font != null)
            {
                LOGFONT logFont = new LOGFONT();
                font.ToLogFont(logFont);
                // The LOGFONT is copied to unmanaged memory and the same pointer goes to all three
                // KoSetParam calls. The block is freed as soon as they return, so the pointer must
                // not be used after this method.
                IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(logFont));
                Marshal.StructureToPtr(logFont, ptr, false);
                wnd.KoSetParam(6, 0, ptr.ToInt32());
                wnd.KoSetParam(43, 1, ptr.ToInt32());
                wnd.KoSetParam(66, 0, ptr.ToInt32());
                Marshal.FreeHGlobal(ptr);
            }
            // A width of 0 or less leaves the canvas line width as it is.
            if (lineWidth > 0) wnd.KoSetParam(49, 0, lineWidth);
        }

        #endregion

        #region 相机参数

        /// <summary>
        /// 660 系列相机: 每个支持的参数回到相机报告的默认值.
        /// </summary>
        private void bt_660DefaultVideoParm()
        {
            CamUi cam = frame.SelectedCam;
            if (cam == null) return;
            oTool.VideoParam g = frame.VideoParam;
            // The chained assignment sets the camera value first, then shows the same default on
            // the slider.
            if (cam.Brightness.Support == 1) g.TeBrightness.Value = cam.Brightness.Val = cam.Brightness.DefalutVal;
            if (cam.Contrast.Support == 1) g.TeContrast.Value = cam.Contrast.Val = cam.Contrast.DefalutVal;
            if (cam.Saturation.Support == 1) g.TeSaturation.Value = cam.Saturation.Val = cam.Saturation.DefalutVal;
            if (cam.Sharpness.Support == 1) g.TeSharpeness.Value = cam.Sharpness.Val = cam.Sharpness.DefalutVal;
            if (cam.Gamma.Support == 1) g.TeGamma.Value = cam.Gamma.Val = cam.Gamma.DefalutVal;
            if (cam.BacklightCompensation.Support == 1) g.TeBacklightComp.Value = cam.BacklightCompensation.Val = cam.BacklightCompensation.DefalutVal;
            // Exposure and white balance get no default value. They are set to Flag 1 with their
            // auto boxes checked.
            if (cam.Exposure.Support == 1)
            {
                cam.Exposure.Flag = 1;
                g.CkExposure.Checked = true;
            }
            if (cam.WhiteBalance.Support == 1)
            {
                cam.WhiteBalance.Flag = 1;
                g.CkWb.Checked = true;
            }
        }

        /// <summary>
        /// 一键白平衡: 与 btOneExp_Click 对应. 清除自订模式, 相机自动平衡一次 (按钮按下三秒),
        /// 然后改为手动保持测得的值; 自动框不勾, R/B 滑块显示测得的增益 (读法同 CkWb_CheckedChanged).
        /// </summary>
        private void btOneWB_Click(object sender, EventArgs e)
        {
            CamUi cam = frame.SelectedCam;
            if (cam == null) return;
            cam.EdgeCheckStatus = EdgeCheckStatus.None;
            cam.UserWB_Mode = UserWB_Mode.E_None_WB;
            cam.UserExp_Mode = UserExp_Mode.E_None_Exp;
            cam.UserExp_WB_Draw_Refish_Mode = UserExp_WB_Draw_Refish_Mode.E_None_NoRefish;
            videoParam.btUserExp.Selected = false;
            videoParam.btUserWB.Selected = false;
            cam.BacklightCompensation.Val = 0;
            cam.WhiteBalance.Flag = 1;
            // The handler is detached while the box is unchecked, so CkWb_CheckedChanged does not
            // run for this change and Flag stays at 1 during the balance.
            videoParam.CkWb.CheckedChanged -= CkWb_CheckedChanged;
            videoParam.CkWb.Checked = false;
            videoParam.CkWb.CheckedChanged += CkWb_CheckedChanged;
            videoParam.btOneWB.Selected = true;
            // The camera stays at Flag 1 for these three seconds; Flag 2 is set only afterwards,
            // and the R/B values are read after that.
            DelaySeconds(3);
            cam.WhiteBalance.Flag = 2;
            // The slider handlers are detached while R and B are filled from the camera, so the
            // values just read are not written back to the camera.
            videoParam.TeR.TrackValueChaned -= TeR_G3_ValueChaned;
            videoParam.TeB.TrackValueChaned -= TeB_G3_ValueChaned;
            cam.Aperture.Val = 327720;
            videoParam.TeR.Value = cam.Pan.Val;
            videoParam.TeB.Value = cam.Tilt.Val;
            videoParam.TeR.TrackValueChaned += TeR_G3_ValueChaned;
            videoParam.TeB.TrackValueChaned += TeB_G3_ValueChaned;
            videoParam.TeR.Enabled = videoParam.TeB.Enabled = true;
            videoParam.btOneWB.Selected = false;
        }

        /// <summary>
        /// 设置网络相机曝光. bExpTimeMax 为 true 时 expValue 是曝光时间, 否则是档位 (ExpTouint).
        /// </summary>
        private bool SetVideoParamsExposure(IntPtr mServerHandle, byte isAEC, uint expValue, bool bExpTimeMax)
        {
            if (mServerHandle == IntPtr.Zero) return false;
            HHSDK.VIDEO_IN_SENSOR_S sensorPara = new HHSDK.VIDEO_IN_SENSOR_S();
            int dwStructSize = Marshal.SizeOf(sensorPara);
            byte byApiVer = 0;
            // Read-modify-write: the structure and its size come from the camera, and only the
            // fields set below are changed before it is sent back.
            HHSDK.HHERR_CODE result = HHSDK.GetServerConfig(mServerHandle, HHSDK.HHCMD_NET.NETCMD_GET_VI_SENSOR, ref sensorPara, out dwStructSize, out byApiVer);
            if (result != HHSDK.HHERR_CODE.HHERR_SUCCESS) return false;
            sensorPara.eValidSetting = HHSDK.VIDEO_IN_SENSOR_E.VCT_AUTOEXPOSUREEX | HHSDK.VIDEO_IN_SENSOR_E.VCT_MANUALEXP;
            sensorPara.byAutoExposureEx = isAEC;
            // The cast keeps only the low 16 bits. For example, 70000 would be sent as 4464, so
            // expValue or the ExpTouint result must stay within 0..65535.
            sensorPara.wExpTimeMax = (ushort)(bExpTimeMax ? expValue : ExpTouint(expValue));
            result = HHSDK.SetServerConfig(mServerHandle, HHSDK.HHCMD_NET.NETCMD_SET_VI_SENSOR, ref sensorPara, dwStructSize, byApiVer);
            return result == HHSDK.HHERR_CODE.HHERR_SUCCESS;
        }

        /// <summary>
        /// 设置网络相机白平衡. isAwb 0=自动 1=手动; 7777 表示该通道不变.
        /// </summary>
        private bool SetVideoParamsAWB(int nChannel, int isAwb, int wbR, int wbG, int wbB)
        {
            if (Select_mServerHandle == IntPtr.Zero) return false;
            HHSDK.VIDEO_IN_SENSOR_S sensorPara = new HHSDK.VIDEO_IN_SENSOR_S();
            int dwStructSize = Marshal.SizeOf(sensorPara);
            byte byApiVer = 0;
            HHSDK.HHERR_CODE result = HHSDK.GetServerConfig(Select_mServerHandle, HHSDK.HHCMD_NET.NETCMD_GET_VI_SENSOR, ref sensorPara, out dwStructSize, out byApiVer);
            if (result != HHSDK.HHERR_CODE.HHERR_SUCCESS) return false;
            sensorPara.eValidSetting = HHSDK.VIDEO_IN_SENSOR_E.VCT_AWB;
            sensorPara.byAutoAwb = (byte)isAwb;
            if (wbR != 7777) sensorPara.byAwbRed = mAWBIntToUshort(wbR);
            if (wbG != 7777) sensorPara.byAwbGreen = mAWBIntToUshort(wbG);
            if (wbB != 7777) sensorPara.byAwBblue = mAWBIntToUshort(wbB);
            result = HHSDK.SetServerConfig(Select_mServerHandle, HHSDK.HHCMD_NET.NETCMD_SET_VI_SENSOR, ref sensorPara, dwStructSize, byApiVer);
            return result == HHSDK.HHERR_CODE.HHERR_SUCCESS;
        }

        #endregion

        #region 工具栏

        /// <summary>
        /// 工具按钮 (Pixit 式顶栏): 工作模式、相机设置、测量工具三选一, 切换工具页.
        /// </summary>
        private void btWorkingMode_Click(object sender, EventArgs e)
        {
            SelectTopTool(btWorkingMode, 0);
        }

        private void btCameraSetting_Click(object sender, EventArgs e)
        {
            SelectTopTool(btCameraSetting, (int)VideoToolType.VideoParam);
        }

        private void btm_tools_Click(object sender, EventArgs e)
        {
            SelectTopTool(btm_tools, 3);
        }

        private void SelectTopTool(oButton button, int toolIndex)
        {
            // Exactly one of the three buttons ends up selected.
            btWorkingMode.Selected = button == btWorkingMode;
            btCameraSetting.Selected = button == btCameraSetting;
            btm_tools.Selected = button == btm_tools;
            frame.VideoTool.SelectedIndex = toolIndex;
        }

        /// <summary>测量工具 (预览页): 与 DocMeasure_SelectedIndexChanged 同表, 作用于相机画布</summary>
        private static readonly int[] MeasureEntityTypes = { 55, 48, 59, 90, 54, 49, 53, 52, 83, 91, 56, 57, 50, 86, 51, 85, 58, 89, 88, 87 };
        /// <summary>按钮 20-24 (三角板, 直尺, 圆规, 量角器) 的 KoUseTool 工具号, 同文档页</summary>
        private static readonly int[] MeasureTools = { 6, 8, 5, 4, 7 };

        private void measure_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = measure.SelectedIndex;
            // Index 25 lies past both tables (20 entity types + 5 tools = 25), so it only opens
            // the scale setting; the range check below then returns.
            if (index == 25) m_scale_Click(sender, e);
            if (index < 0 || index >= MeasureEntityTypes.Length + MeasureTools.Length) return;
            // As on the document page, an open ruler (21) or compasses (24) program is left alone.
            if ((index == 21 && Process.GetProcessesByName("wbRuler").Length > 0) || (index == 24 && Process.GetProcessesByName("Compasses").Length > 0)) return;
            // The calibration form is created only when none is open. Index 0 still goes on to set
            // entity type 55 on the camera canvas.
            if (index == 0 && (cf == null || cf.IsDisposed))
            {
                cf = new CalibrationForm();
                CalibrationSetting();
                cf.Show(this);
                cf.Location = new Point(base.Width - cf.Width, base.Height - cf.Height);
            }
            // Only entity indexes 1..19 switch TabPicMes to page 1. Index 0 and the tool indexes
            // leave it alone.
            if (index > 0 && index < MeasureEntityTypes.Length) TabPicMes.SelectedIndex = 1;
            CamUi cam = frame.SelectedCam;
            if (cam == null || cam.KoWnd == null) return;
            // Indexes 20..24 select a KoUseTool tool instead of an entity type. For example, index
            // 22 uses MeasureTools[2], which is tool 5, in function mode 6.
            if (index >= MeasureEntityTypes.Length)
            {
                cam.KoWnd.KoUseTool(MeasureTools[index - MeasureEntityTypes.Length]);
                cam.KoWnd.KoSetFunctionMode(6);
                return;
            }
            // Function mode 0 is set before the entity type; tools use mode 6 instead.
            cam.KoWnd.KoSetFunctionMode(0);
            cam.KoWnd.KoSetEntityType(MeasureEntityTypes[index]);
        }

        /// <summary>
        /// 橡皮擦 (预览页): 与 DoctoolEarse_SelectedIndexChanged 同样的擦除方式, 作用于相机画布.
        /// </summary>
        private void toolEarse_SelectedIndexChanged(object sender, EventArgs e)
        {
            CamUi cam = frame.SelectedCam;
            if (cam == null || cam.KoWnd == null) return;
            int[] earseTypes = { 0, 4, 3, 2 };
            int index = toolEarse.SelectedIndex;
            // Indexes 0..3 select an erase type in function mode 5. Index 4 clears the canvas and
            // the result text. Any other index does nothing.
            if (index >= 0 && index < earseTypes.Length)
            {
                cam.KoWnd.KoSetFunctionMode(5);
                cam.KoWnd.KoSetEarseType(earseTypes[index]);
            }
            else if (index == 4)
            {
                cam.KoWnd.KoEntityOperate(20, 0);
                cam.KoWnd.KoResetStatus();
                tbResult.Text = "";
            }
        }

        private void measuresetTeLineParent_ValueChaned(object sender, EventArgs e)
        {
            AllTeLineParent_SetValue(sender);
        }

        /// <summary>
        /// 显示比例 (预览页): 0 实际大小, 1 适应宽度, 2 适应窗口.
        /// </summary>
        private void BtChangeScreen_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (IsIPCAM_mode == 0)
            {
                IPCam_BtChangeScreen_SelectedIndexChanged();
                return;
            }
            CamUi cam = frame.SelectedCam;
            if (cam == null) return;
            switch (theLowerToolbar.ChangeScreen.SelectedIndex)
            {
                case 0: cam.WndMode = ZoomMode.Actual; break;
                case 1: cam.WndMode = ZoomMode.FitWidthScale; break;
                case 2: cam.WndMode = ZoomMode.FitSizeScale; break;
            }
        }

        #endregion

        #region 文档页工具栏 (预览页同名处理的文档画布版)

        private AxKoDraw SelectedDocWindow
        {
            get { return wnds.KoWindows[wnds.SelectedWindowIndex]; }
        }

        /// <summary>
        /// 文档分屏 (对比): 0 一屏, 1 二屏 (第二屏打开下一个文件), 2 四屏 (空屏依次打开后面的文件);
        /// 上一张/下一张按钮与 OnRunDocPage 相同, 只在一屏时显示.
        /// </summary>
        private void SplitDocScreen_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (DoctheLowerToolbar.SplitDocScreen.SelectedIndex)
            {
                case 0: DocOnScreen(frame); break;
                case 1: DocTwoScreen(frame); break;
                case 2: DocFourScreen(frame); break;
                default: return;
            }
            // Previous/next buttons follow the screen count after the layout change. An unknown
            // index returns before touching them.
            btNextPicture.Visible = btPrePictrue.Visible = wnds.ScreenNumber == 1;
        }

        private void DocZoomControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            ZoomControl zc = sender as ZoomControl;
            int zoom = DoctheLowerToolbar.Tezoom.Value;
            // The zoom moves one step and stays within Tezoom's Min..Max; at either limit the
            // value is set unchanged.
            if (zc.SelectedIndex == 0 && zoom > DoctheLowerToolbar.Tezoom.Min) zoom--;
            else if (zc.SelectedIndex == 1 && zoom < DoctheLowerToolbar.Tezoom.Max) zoom++;
            DoctheLowerToolbar.Tezoom.Value = zoom;
        }

        private void DocTezoom_ValueChaned(object sender, EventArgs e)
        {
            int zoom = DoctheLowerToolbar.Tezoom.Value;
            SelectedDocWindow.KoCanvasZoom(zoom, -1);
            // The zoom is stored per document window, by its index.
            frame.DocZoomValue[wnds.SelectedWindowIndex] = zoom;
        }

        private void DocChangeScreen_SelectedIndexChanged(object sender, EventArgs e)
        {
            int zoom;
            switch (DoctheLowerToolbar.ChangeScreen.SelectedIndex)
            {
                case 0: zoom = SelectedDocWindow.KoCanvasZoom(100, -1); break;
                case 1: zoom = SelectedDocWindow.KoCanvasZoom(-2, 200); break;
                case 2: zoom = SelectedDocWindow.KoCanvasZoom(-1, 200); break;
                default: return;
            }
            SelectedDocWindow.KoCenterCanvas(0);
            // The handler is detached so that setting the slider to the zoom KoCanvasZoom returned
            // does not make DocTezoom_ValueChaned zoom the canvas again.
            DoctheLowerToolbar.Tezoom.TrackValueChaned -= DocTezoom_ValueChaned;
            DoctheLowerToolbar.Tezoom.Value = frame.DocZoomValue[wnds.SelectedWindowIndex] = zoom;
            DoctheLowerToolbar.Tezoom.TrackValueChaned += DocTezoom_ValueChaned;
        }

        /// <summary>文档旋转: 与 teRotate_ValueChaned 相同, 作用于当前文档画布</summary>
        private void DocTeRotate_ValueChaned(object sender, EventArgs e)
        {
            int degree = DoctheLowerToolbar.TeRotate.Value;
            wnds.Rotate(degree);
            // The rotation is stored per document window, by its index.
            frame.rotateDegree[wnds.SelectedWindowIndex] = degree;
        }

        private void VideoTeRotate1_ValueChaned(object sender, EventArgs e)
        {
            DoctheLowerToolbar.TeRotate.Value = DoctheLowerToolbar.VideoTeRotate1.TrackEditBarEx1.Value;
        }

        /// <summary>文档 ±90°: 与 Flit_SelectedIndexChanged 相同, 角度保持在 −180..180</summary>
        private void DocFlit_SelectedIndexChanged(object sender, EventArgs e)
        {
            Flip flit = sender as Flip;
            int value = DoctheLowerToolbar.TeRotate.Value;
            // Each step wraps to stay within −180..180. For example, 150 + 90 = 240 becomes −120,
            // and −120 − 90 = −210 becomes 150.
            switch (flit.SelectedIndex)
            {
                case 0:
                    value -= 90;
                    if (value < -180) value += 360;
                    break;
                case 1:
                    value += 90;
                    if (value > 180) value -= 360;
                    break;
                default:
                    return;
            }
            DoctheLowerToolbar.TeRotate.Value = value;
        }

        /// <summary>文档镜像 (0) / 翻转 (1)</summary>
        private void DocFitMirrow_SelectedIndexChanged(object sender, EventArgs e)
        {
            FitMirror fitMirror = sender as FitMirror;
            if (fitMirror.SelectedIndex == 0 || fitMirror.SelectedIndex == 1)
                SelectedDocWindow.KoFlip(fitMirror.SelectedIndex);
        }

        /// <summary>文档全屏</summary>
        private void DocbtFullsen_Click(object sender, EventArgs e)
        {
            SelectedDocWindow.KoSetFullScreen(1);
            SelectedDocWindow.KoCanvasZoom(-1, 200);
            SelectedDocWindow.KoCenterCanvas(0);
            IsFullScreen = true;
            // Each menu handler is removed before it is added, so entering full screen again never
            // attaches it twice.
            mnRightFullScreenFitWidthScale.Click -= DocmnRightFullScreenFitWidthScale_Click;
            mnRightFullScreenFitWidthScale.Click += DocmnRightFullScreenFitWidthScale_Click;
            mnRightFullScreenActual.Click -= DocmnRightFullScreenActual_Click;
            mnRightFullScreenActual.Click += DocmnRightFullScreenActual_Click;
            mnRightFullScreenFitSizeScale.Click -= DocmnRightFullScreenFitSizeScale_Click;
            mnRightFullScreenFitSizeScale.Click += DocmnRightFullScreenFitSizeScale_Click;
            mnRightFullScreenQuit.Click -= DocmnRightFullScreenQuit_Click;
            mnRightFullScreenQuit.Click += DocmnRightFullScreenQuit_Click;
        }

        private void DocmnRightFullScreenActual_Click(object sender, EventArgs e)
        {
            SelectedDocWindow.KoCanvasZoom(100, -1);
            SelectedDocWindow.KoCenterCanvas(0);
        }

        private void DocmnRightFullScreenFitWidthScale_Click(object sender, EventArgs e)
        {
            SelectedDocWindow.KoCanvasZoom(-2, 200);
            SelectedDocWindow.KoCenterCanvas(0);
        }

        private void DocmnRightFullScreenFitSizeScale_Click(object sender, EventArgs e)
        {
            SelectedDocWindow.KoCanvasZoom(-1, 200);
            SelectedDocWindow.KoCenterCanvas(0);
        }

        private void DocmnRightFullScreenQuit_Click(object sender, EventArgs e)
        {
            // Without this check, a quit while not in full screen would still re-zoom and center
            // the canvas.
            if (!IsFullScreen) return;
            SelectedDocWindow.KoSetFullScreen(0);
            SelectedDocWindow.KoCanvasZoom(-1, 200);
            SelectedDocWindow.KoCenterCanvas(0);
            IsFullScreen = false;
            // All four handlers are detached on leaving full screen, so these menu items no longer
            // act on the document canvas.
            mnRightFullScreenFitWidthScale.Click -= DocmnRightFullScreenFitWidthScale_Click;
            mnRightFullScreenActual.Click -= DocmnRightFullScreenActual_Click;
            mnRightFullScreenFitSizeScale.Click -= DocmnRightFullScreenFitSizeScale_Click;
            mnRightFullScreenQuit.Click -= DocmnRightFullScreenQuit_Click;
        }

        #endregion

        #region 标定与其它

        /// <summary>
        /// 选择标定记录 ("Id_..."): 所有画布改用这条标定并重算.
        /// </summary>
        private void cbSelectDiaoding_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbSelectDiaoding.SelectedItem == null) return;
            int id;
            // Only the text before the first '_' is parsed. "3_abc" selects id 3; a non-numeric
            // prefix leaves the current ids and canvases unchanged.
            if (!int.TryParse(cbSelectDiaoding.SelectedItem.ToString().Split('_')[0], out id)) return;
            VideoIdflag = DocIdflag = id;
            foreach (AxKoDraw wnd in wnds.KoWindows)
            {
                wnd.KoSetDemarcate(DocIdflag);
                wnd.KoUpdateAllCalc();
            }
            // Document windows always get the new id. On the video side, MultipleScreen gets it
            // when IsIPCAM_mode is 0, and otherwise the selected camera canvas gets it if one
            // exists.
            if (IsIPCAM_mode == 0)
            {
                MultipleScreen.KoSetDemarcate(VideoIdflag);
                MultipleScreen.KoUpdateAllCalc();
            }
            else if (frame.SelectedCam != null && frame.SelectedCam.KoWnd != null)
            {
                frame.SelectedCam.KoWnd.KoSetDemarcate(VideoIdflag);
                frame.SelectedCam.KoWnd.KoUpdateAllCalc();
            }
        }

        /// <summary>按住缩放时连续缩放 (预览页一步)</summary>
        private void tmrZoom_Tick(object sender, EventArgs e)
        {
            // Tab 0 steps the preview zoom; any other tab steps the document zoom. e is null here.
            if (tabBar.SelectedIndex == 0)
                ZoomControl_SelectedIndexChanged(theLowerToolbar.ZoomControl, null);
            else
                DocZoomControl_SelectedIndexChanged(DoctheLowerToolbar.ZoomControl, null);
        }

        private void LineColor_MouseEnter(object sender, EventArgs e)
        {
            LineColor.Focus();
        }

        #endregion

        #region 网络相机 (HHSDK)

        /// <summary>枚举回调收到的网络相机 (AutoApcConinte 每轮清空)</summary>
        private System.Collections.Generic.List<IPCam> mFoundIPCam = new System.Collections.Generic.List<IPCam>();

        /// <summary>网络相机初始化: 清空相机列表, 隐藏网络相机缩放显示</summary>
        private void IPCamOnInit()
        {
            mIPCamApc.Clear();
            mLostIPCam.Clear();
            IPCam_lbZoom.Visible = false;
        }

        /// <summary>枚举到一台网络相机</summary>
        private void EnumCallback(string szServerIP, int port, string szDeviceName)
        {
            IPCam cam = new IPCam();
            cam.szIp = szServerIP;
            cam.port = port;
            cam.szDeviceName = szDeviceName;
            cam.szUserName = "admin";   // 与设备树 (treeDevices_Refresh) 相同的登录账号; OnLoginIn 失败时再试 "admin123"
            cam.szUserPsw = "admin";
            lock (mFoundIPCam) mFoundIPCam.Add(cam);
        }

        /// <summary>通道码流回调: 解码由解码器完成, 这里不需处理</summary>
        private void ChannelStreamCB(IntPtr hChannel, IntPtr pData, int nSize, IntPtr pContext)
        {
        }

        /// <summary>相机视频窗口的消息: 交给相机库按默认方式处理</summary>
        private int CallbackDelegateUserWndProc(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            return 0;
        }

        /// <summary>
        /// 网络相机热插拔线程: 每 3 秒枚举一次, 新相机加入列表并发 24579; 消失的相机留在
        /// mIPCamApc (IPCam_Select_Index 仍指向它), 记入 mLostIPCam 并发 24580; 再出现时
        /// 移出 mLostIPCam 并发 24579 (WndProc 处理).
        /// </summary>
        private void AutoApcConinte()
        {
            System.Collections.Generic.List<IPCam> gone = new System.Collections.Generic.List<IPCam>();
            while (!IsDisposed)
            {
                // EnumCallback adds to this list during EnumDevices2, so clearing it here keeps
                // each round's results separate.
                lock (mFoundIPCam) mFoundIPCam.Clear();
                HHSDK.EnumDevices2(3000, mEnumCallback);
                System.Collections.Generic.List<IPCam> found;
                // The callback list is copied under the lock, and the rest of the round works on
                // this copy. Clearing before each enumeration means found holds only the cameras
                // seen in this round.
                lock (mFoundIPCam) found = new System.Collections.Generic.List<IPCam>(mFoundIPCam);
                bool added = false, removed = false;
                foreach (IPCam cam in found)
                {
                    // Cameras are matched by IP only. A known camera keeps the port and device
                    // name from when it was first found, even if a later enumeration reports
                    // different ones.
                    IPCam known = mIPCamApc.Find(c => c.szIp == cam.szIp);
                    if (known == null)
                    {
                        mIPCamApc.Add(cam);
                        added = true;
                    }
                    else if (gone.Remove(known))
                    {
                        mLostIPCam.Remove(known);
                        added = true;
                    }
                }
                // A camera missing from this round is marked gone only once: cameras already in
                // gone are skipped, so 24580 is posted when a camera disappears, not again on
                // every later round while it stays away.
                foreach (IPCam cam in mIPCamApc.FindAll(c => !found.Exists(f => f.szIp == c.szIp) && !gone.Contains(c)))
                {
                    gone.Add(cam);
                    if (!mLostIPCam.Contains(cam)) mLostIPCam.Add(cam);
                    removed = true;
                }
                // Both messages can be sent in the same round, the added one first.
                if (added) PostToWndProc(24579);
                if (removed) PostToWndProc(24580);
                Thread.Sleep(3000);
            }
        }

        private void PostToWndProc(int msg)
        {
            // A post without a handle is dropped. The catch covers the handle being destroyed
            // between this check and BeginInvoke.
            if (!IsHandleCreated) return;
            try
            {
                BeginInvoke(new MethodInvoker(delegate
                {
                    // The synthetic message goes straight into WndProc on the UI thread, with zero
                    // wParam and lParam.
                    Message m = Message.Create(Handle, msg, IntPtr.Zero, IntPtr.Zero);
                    WndProc(ref m);
                }));
            }
            catch (InvalidOperationException)
            {
            }
        }

        /// <summary>网络相机视频大小改变后: 多屏画布按新的视频大小重设, 显示在画面之上</summary>
        private void IPCam_MultipleScreen_KoInit()
        {
            HHSDK.HHAV_INFO av = videoInfo[0].avInfo;
            // With zero width or height the canvas is not resized or shown.
            if (av.nVideoWidth == 0 || av.nVideoHeight == 0) return;
            BeginInvoke(new MethodInvoker(delegate
            {
                MultipleScreen.Bounds = pb_SSKDK0.Bounds;
                MultipleScreen.Visible = true;
                MultipleScreen.KoSetCanvasSize(av.nVideoWidth, av.nVideoHeight);
                MultipleScreen.KoUpdateAllCalc();
            }));
        }

        /// <summary>
        /// 网络相机产品检查: 与 USB 相机的序号检查相同, 设备名须含 "XW".
        /// </summary>
        private bool Veltetec_Product_oThread_Chcek()
        {
            if (IPCam_Select_Index < 0 || IPCam_Select_Index >= mIPCamApc.Count) return false;
            string name = mIPCamApc[IPCam_Select_Index].szDeviceName;
            // The test is case-sensitive, and a null name or an index outside mIPCamApc gives
            // false.
            return name != null && name.Contains("XW");
        }

        #endregion
    }
}
