/*
 * Restores saved drawing-tool settings from the product INI file into every drawing window and the
 * settings panel, and saves the chosen preview and snapshot resolutions back to that file. It also
 * matches the measuring-unit combo boxes to the selected window's calibration text, opens and
 * configures the M8 device, and runs the floating text box used to add or edit text. It also takes
 * snapshots, shows or hides the zoom controls by resolution, and polls a Wi-Fi camera's LED
 * brightness over UDP. Resolution strings have the form "W×H" and are split on the '×' sign. When
 * a control's value is set from code, its change handler is first detached and then reattached, so
 * the handler does not run.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using AxKoDrawLib;
using System.Runtime.InteropServices;
using System.IO;
using System.Net.Sockets;
using System.Net;
using Uvc8M;

using Veltetec.oComponent;
using Veltetec.oTool;

using System.Media;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter
    {  
        #region ---函数定义--- 

        /// <summary>
        /// Reads line type, width, transparency and colour from the DocDrawTool section of
        /// &lt;SettingIniFilePath&gt;\setting\app\&lt;AppProductName&gt;.ini. A value of "99999" or
        /// "" skips line type, width and transparency. Each value is written to six parameter slots
        /// on every window in wnds.KoWindows, with a second argument per setting: 4 for type, 3 for
        /// width, 2 for transparency and 1 for colour.
        /// </summary>
        public void SetDocDrawToolParameters()
        {
            // Any exception, such as a non-numeric INI value, silently ends the whole method, so
            // settings after the failing one are not applied.
            try
            {
                #region 记住线条设置

                //读配置 - 线形
                string CblineType = oLang.oReadStringFromIni("DocDrawTool", "cblineType", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                // The line type is stored as the combo box index and is passed to the windows as
                // that same integer.
                if (CblineType != "99999" && CblineType != "")
                {
                    foreach (AxKoDraw axKoDraw in wnds.KoWindows)
                    {
                        axKoDraw.KoSetParam(4, 4, int.Parse(CblineType));
                        axKoDraw.KoSetParam(25, 4, int.Parse(CblineType));
                        axKoDraw.KoSetParam(24, 4, int.Parse(CblineType));
                        axKoDraw.KoSetParam(27, 4, int.Parse(CblineType));
                        axKoDraw.KoSetParam(26, 4, int.Parse(CblineType));
                        axKoDraw.KoSetParam(28, 4, int.Parse(CblineType));
                    }

                    // The handler is removed before SelectedIndex is set, so this restore does not
                    // run DocdrawsetCblineType_SelectedIndexChanged, and it is reattached straight
                    // after.
                    Docdrawset.CblineType.SelectedIndexChanged -= new EventHandler(DocdrawsetCblineType_SelectedIndexChanged);
                    Docdrawset.CblineType.SelectedIndex = int.Parse(CblineType);
                    Docdrawset.CblineType.SelectedIndexChanged += new EventHandler(DocdrawsetCblineType_SelectedIndexChanged);
                }

                //读配置 - 线宽
                string TeLineWidth = oLang.oReadStringFromIni("DocDrawTool", "teLineWidth", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                if (TeLineWidth != "99999" && TeLineWidth != "")
                {
                    foreach (AxKoDraw axKoDraw in wnds.KoWindows)
                    {
                        axKoDraw.KoSetParam(3, 3, int.Parse(TeLineWidth));
                        axKoDraw.KoSetParam(25, 3, int.Parse(TeLineWidth));
                        axKoDraw.KoSetParam(24, 3, int.Parse(TeLineWidth));
                        axKoDraw.KoSetParam(27, 3, int.Parse(TeLineWidth));
                        axKoDraw.KoSetParam(26, 3, int.Parse(TeLineWidth));
                        axKoDraw.KoSetParam(28, 3, int.Parse(TeLineWidth));
                    }
                    // The width track bar's handler is detached for the same reason: the restored
                    // value must not trigger the user-change path.
                    Docdrawset.TeLineWidth.TrackValueChaned -= new EventHandler(DocdrawsetTeLineWidth_ValueChaned);
                    Docdrawset.TeLineWidth.Value = int.Parse(TeLineWidth);
                    Docdrawset.TeLineWidth.TrackValueChaned += new EventHandler(DocdrawsetTeLineWidth_ValueChaned);

                }

                //读配置 - 线条透明度
                string TeLineParent = oLang.oReadStringFromIni("DocDrawTool", "teLineParent", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                if (TeLineParent != "99999" && TeLineParent != "")
                {
                    // The stored value is a transparency percentage, turned into a 0–255 opacity.
                    // For 30, 1 - 0.30 = 0.70, and 0.70 × 255 truncates to 178; 0 gives 255 and
                    // 100 gives 0.
                    int jspv = int.Parse(TeLineParent);
                    float transp = (float)(1 - jspv / 100f);
                    int nTransp = (int)(transp * 255);

                    foreach (AxKoDraw axKoDraw in wnds.KoWindows)
                    {
                        axKoDraw.KoSetParam(2, 2, nTransp);
                        axKoDraw.KoSetParam(25, 2, nTransp);
                        axKoDraw.KoSetParam(24, 2, nTransp);
                        axKoDraw.KoSetParam(27, 2, nTransp);
                        axKoDraw.KoSetParam(26, 2, nTransp);
                        axKoDraw.KoSetParam(28, 2, nTransp);
                    }

                    Docdrawset.TeLineParent.TrackValueChaned -= new EventHandler(DocdrawsetTeLineParent_ValueChaned);
                    Docdrawset.TeLineParent.Value = int.Parse(TeLineParent);
                    Docdrawset.TeLineParent.TrackValueChaned += new EventHandler(DocdrawsetTeLineParent_ValueChaned);
                }


                //读配置 - 线条颜色
                string ccColorA = oLang.oReadStringFromIni("DocDrawTool", "ccColorA", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                string ccColorR = oLang.oReadStringFromIni("DocDrawTool", "ccColorR", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                string ccColorG = oLang.oReadStringFromIni("DocDrawTool", "ccColorG", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                string ccColorB = oLang.oReadStringFromIni("DocDrawTool", "ccColorB", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");

                // The colour block runs if any one of the four components differs from "99999".
                // All four are then parsed, so one missing component throws and the catch ends the
                // method.
                if (ccColorA != "99999" || ccColorR != "99999" || ccColorG != "99999" || ccColorB != "99999")
                {
                    int iccColorA = int.Parse(ccColorA);
                    int iccColorR = int.Parse(ccColorR);
                    int iccColorG = int.Parse(ccColorG);
                    int iccColorB = int.Parse(ccColorB);
                    Color[] crf = new Color[1];
                    crf[0] = System.Drawing.Color.FromArgb(iccColorA, iccColorR, iccColorG, iccColorB);

                    // DocGetCustomColor gives the value for parameter 0, which is set after
                    // parameter 38 is set to 1 on every window. The six line slots then get the
                    // value from GetCustomColor in a second pass.
                    int int_color = (int)DocGetCustomColor(crf[0]);
                    foreach (AxKoDraw axKoDraw in wnds.KoWindows)
                    {
                        axKoDraw.KoSetParam(38, 0, 1);   
                        axKoDraw.KoSetParam(0, 0, int_color);
                    }
                    foreach (AxKoDraw axKoDraw in wnds.KoWindows)
                    {
                        axKoDraw.KoSetParam(1, 1, (int)GetCustomColor(crf[0]));

                        axKoDraw.KoSetParam(25, 1, (int)GetCustomColor(crf[0]));
                        axKoDraw.KoSetParam(24, 1, (int)GetCustomColor(crf[0]));
                        axKoDraw.KoSetParam(27, 1, (int)GetCustomColor(crf[0]));
                        axKoDraw.KoSetParam(26, 1, (int)GetCustomColor(crf[0]));
                        axKoDraw.KoSetParam(28, 1, (int)GetCustomColor(crf[0]));

                    }

                    // The colour picker's handler is detached while SelectedColor is set, so the
                    // restored colour is not handled as a user change.
                    Docdrawset.ccColor.SelectedColorIndexChanged -= new EventHandler(DocdrawsetccColor_ColorChanged);
                    Docdrawset.ccColor.SelectedColor = crf[0];
                    Docdrawset.ccColor.SelectedColorIndexChanged += new EventHandler(DocdrawsetccColor_ColorChanged);
                }
                #endregion 
            }
            catch
            {
 
            }

        }

        //退出时保存视频参数信息 0726 
        private void HotOutSaveVideoParameters()
        {
            // Runs only when both resolution combo boxes have a selection; otherwise nothing is
            // written and the INI keeps its earlier values.
            int nW = 0; int nH = 0; int nW_snap = 0; int nH_snap = 0;
            if (videoAdj.CbPreviewRes.SelectedItem != null && videoAdj.CbSnapRes.SelectedItem != null)
            {
                // Each selected item must be a "W×H" string; for example, "1280×720" gives nW =
                // 1280 and nH = 720.
                ReadResToInt(videoAdj.CbPreviewRes.SelectedItem.ToString(), ref nW, ref nH);
                ReadResToInt(videoAdj.CbSnapRes.SelectedItem.ToString(), ref nW_snap, ref nH_snap);
                // The four keys go to the DefaultCam section of the same product INI file that the
                // drawing settings are read from.
                oLang.WritePrivateProfileString("DefaultCam", "DefaultCamPreviewResH", nH.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                oLang.WritePrivateProfileString("DefaultCam", "DefaultCamPreviewResW", nW.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                oLang.WritePrivateProfileString("DefaultCam", "DefaultCamSnapResH", nH_snap.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                oLang.WritePrivateProfileString("DefaultCam", "DefaultCamSnapResW", nW_snap.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            }
        }
        
        //修改标定单位
        private void ChangDemarcateUnitName()
        {
            // KoGetDemarcate returns newline-separated text. The first line holds a unit ID and a
            // calibration value, separated by commas. Each later line has six comma fields, and
            // the field at index 4 is the short unit code used below. An empty string does
            // nothing.
            string str = wnds.KoWindows[(int)wnds.SelectedWindowIndex].KoGetDemarcate();
            if (str != "")
            {
                string[] lines = str.Split('\n');    
                string[] line_FirstLine = lines[0].Split(',');
                int _Id = int.Parse(line_FirstLine[0]);  //标定单位所在ID
             
                #region 显示标定值
                //去掉标定值可能会出现的小数第一位的零
                float fr = 0;                  
                // Parses the calibration value: "12" gives 12, and "3.05" gives left 3, right 5
                // and len 2, so 3 + 5 / 10² = 3.05. Parse errors are swallowed and fr stays 0.
                try
                {
                    var str1 = line_FirstLine[1];
                    if (!str1.Contains("."))   //如果字符串为整形数
                    { 
                        fr = int.Parse(line_FirstLine[1]); 
                    }
                    else
                    {
                        //普通.0001
                        string ss = str1;
                        var chars = ss.Split('.');
                        int len = chars[1].Length;
                        int left = int.Parse(chars[0].ToString());
                        int right = int.Parse(chars[1].ToString());
                        fr = (float)((double)left + right / Math.Pow(10, len));
                    } 
                }
                catch (Exception) 
                { }  //.5的时候 解析会出问题 

                #endregion 

           
                string _CallerId = "0";
                string _BulletId = "0";
                string _Name = "0";
                string _LenUnitName = "0"; ;
                string _ShortLenUnitName = "0";
                string _Remark = "0";
                // On the first video or document measurement open, the matching flag takes the ID
                // from the first line. The search below compares against VideoIdflag only.
                if (IsFirstOpenVideDis) VideoIdflag = int.Parse(line_FirstLine[0].ToString());
                if (IsFirstOpenDocDis) DocIdflag = int.Parse(line_FirstLine[0].ToString());
                // Starts at 1 to skip the header line and stops before the last element. If the
                // text ends in '\n', that element is the empty string after it.
                for (int i = 1; i < lines.Length - 1; i++)
                {
                    //讯笺位置
                    string [] str_pos = lines[i].Split(',');
                    _CallerId = str_pos[0];
                    _BulletId = str_pos[1];
                    _Name = str_pos[2];
                    _LenUnitName = str_pos[3];
                    _ShortLenUnitName = str_pos[4];
                    _Remark = str_pos[5];
                    if (VideoIdflag == int.Parse(_CallerId))
                    {
                        // Both unit combo boxes lose their handlers during this update, so
                        // selecting the unit here does not run the measurement handlers.
                        // SaveDemarcateUnit keeps the raw short unit code.
                        DoccbMeasureUnit.SelectedIndexChanged -= new EventHandler(DocmeasurecbMeasureUnit_SelectedIndexChanged);
                        cbMeasureUnit.SelectedIndexChanged -= new EventHandler(measurecbMeasureUnit_SelectedIndexChanged);
                        SaveDemarcateUnit = int.Parse(_ShortLenUnitName);
                        // Codes 0–3 select that index in both combo boxes. Codes 4 and 5 are
                        // applied only to a combo box that has enough items. Any other code leaves
                        // the selection unchanged.
                        switch (int.Parse(_ShortLenUnitName))
                        {
                            case 0:
                                cbMeasureUnit.SelectedIndex = 0;
                                DoccbMeasureUnit.SelectedIndex = 0;
                                break;
                            case 1:
                                cbMeasureUnit.SelectedIndex = 1;
                                DoccbMeasureUnit.SelectedIndex = 1;
                                break;
                            case 2:
                                cbMeasureUnit.SelectedIndex = 2;
                                DoccbMeasureUnit.SelectedIndex = 2;
                                break;
                            case 3:
                                cbMeasureUnit.SelectedIndex = 3;
                                DoccbMeasureUnit.SelectedIndex = 3;
                                break;
                            case 4:
                                if (cbMeasureUnit.Items.Count >= 5) cbMeasureUnit.SelectedIndex = 4;
                                if (DoccbMeasureUnit.Items.Count >= 5) DoccbMeasureUnit.SelectedIndex = 4;
                                break;
                            case 5:
                                if (cbMeasureUnit.Items.Count >= 6) cbMeasureUnit.SelectedIndex = 5;
                                if (DoccbMeasureUnit.Items.Count >= 6) DoccbMeasureUnit.SelectedIndex = 5;
                                break;
                            default:
                                break;
                        }
                        DoccbMeasureUnit.SelectedIndexChanged += new EventHandler(DocmeasurecbMeasureUnit_SelectedIndexChanged);
                        cbMeasureUnit.SelectedIndexChanged += new EventHandler(measurecbMeasureUnit_SelectedIndexChanged);
                        // Only the first line whose caller ID matches is used.
                        break;
                    }
                    
                }
         

            }
        }

        private void M8InitDevice()
        {
            // Order matters: preview is stopped before the device is closed, and the panel is
            // invalidated to clear the last frame. The device is reopened by ID and configured
            // before StartPreview.
            M8.StopPrevew();
            M8.CloseDevice();
            spEx3.Panel1.Invalidate();
            M8.OpenDeviceByID(0x04F2, 0x4001, 0);

            M8InitDeviceParams();
            M8.StartPreview();
        }

        private void M8InitDeviceParams()
        {
            // With no selected camera the device stays open but is left unconfigured, and
            // StartPreview still runs afterwards.
            if (frame.SelectedCam == null) return;

            //预览
            string PreviewRes = videoAdj.CbPreviewRes.SelectedItem as string;
            // A string with no '×' makes IndexOf return -1, and Substring(0, -1) then throws.
            int nwidth = int.Parse(PreviewRes.Substring(0, PreviewRes.IndexOf("×")));
            int hight = int.Parse(PreviewRes.Substring(PreviewRes.IndexOf("×") + 1));
            M8.InitPreviewMediaType(1, nwidth, hight);
            M8.InitVideoWindow(spEx3.Panel1.Handle, M8.VIEW_MODE.ViewImageMode_Adapt, spEx3.Panel1.ClientRectangle);
            
            // The snapshot size is fixed at 3200×2400 whatever preview resolution is chosen.
            M8.InitSnapMediaType(1, 3200, 2400);//初始化视场大小
            // Snapshot files use m8SnapFormat and go to frame.PictureSavePath; the form's handle
            // is passed to the device.
            M8.InitSnapFileParams(m8SnapFormat, 75, frame.PictureSavePath, "", this.Handle);
            M8.InitRecordParam();//取消录像
            M8.InitFrameParam(false, 0);//取消叠加

        }

        /// <summary>
        /// Splits on the multiplication sign '×': "800×600" gives w = 800 and h = 600. A string
        /// using the letter 'x' yields one element, so t[1] throws.
        /// </summary>
        public void ReadResToInt(string res, ref int w, ref int h)
        {
            string [] t = res.Split('×');
            w = int.Parse(t[0]);
            h = int.Parse(t[1]);
        }

        /// <summary>
        /// Busy-waits while pumping messages with DoEvents until the whole seconds that have passed
        /// reach delayTime. Other UI events can run during the wait. With 0 or less the loop body
        /// runs once. It always returns true.
        /// </summary>
        public static bool DelaySeconds(int delayTime)
        {
            DateTime now = DateTime.Now;
            int s;
            do
            {
                TimeSpan spand = DateTime.Now - now;
                s = (int)spand.TotalSeconds;
                Application.DoEvents();
            }
            while (s < delayTime);
            return true;
        }

        /// <summary>
        /// Same loop as DelaySeconds but counted in milliseconds; Delay(500) returns once at least
        /// 500 ms have passed.
        /// </summary>
        public bool Delay(int delayTime)
        {
            DateTime now = DateTime.Now;
            int s;
            do
            {
                TimeSpan spand = DateTime.Now - now;
                s = (int)spand.TotalMilliseconds;
                Application.DoEvents();
            }
            while (s < delayTime);
            return true;
        }

        //显示文本设置
        private void KoWnd_OnShowTextEdit(object sender, _DKoDrawEvents_OnShowTextEditEvent e)
        {
            // Coordinates pass through three spaces: e.x and e.y are screen points mapped into the
            // openCams client area. The text box's top-left goes from openCams client to screen
            // and then to the video window's client area, where text is added.
            string str = txtInsertText.Text;
            Rectangle rectangle = txtInsertText.Bounds;

            txtInsertText.BackColor = Color.White;

            POINTAPI lpPoint;
            lpPoint.x = e.x;
            lpPoint.y = e.y;
            ScreenToClient((int)frame.openCams.Handle, ref lpPoint);

            Point point = new Point();
            point.X = lpPoint.x;
            point.Y = lpPoint.y;

            Point loc = new Point(rectangle.Left, rectangle.Top);//获取文本框的位置并转换为屏幕坐标
            loc = frame.openCams.PointToScreen(loc);//从工作室屏幕到屏幕
            lpPoint.x = loc.X;
            lpPoint.y = loc.Y;
            ScreenToClient((int)frame.SelectedCam.HwndVideo, ref lpPoint);
            loc.X = lpPoint.x;
            loc.Y = lpPoint.y;

            //取实体ID
            int nEntityId = m_bEdit ? (int)txtInsertText.Tag : 0;

            // A hide request adds any typed text at the box position, then clears and hides the
            // box.
            if (e.bShow == 0)
            {
                //*O5 bug:133
                //判断字符是否为空
                if (str != "")
                {
                    frame.SelectedCam.KoWnd.KoAddText(str, loc.X, loc.Y, nEntityId);
                }
                
                txtInsertText.Text = "";
                txtInsertText.Visible = false;
                m_bEdit = false;
            }
            else
            {
                #region ---显示---
                // When the box already has text, a show request adds that text and closes the box
                // instead of opening a new one.
                if (str != "")    //*O5 bug:193
                {
                    frame.SelectedCam.KoWnd.KoAddText(str, loc.X, loc.Y, nEntityId);

                    txtInsertText.Visible = false;
                    txtInsertText.Text = "";
                    m_bEdit = false;
                }
                else
                {
                    POINTAPI pt1, pt2;
                    // When editing, the entity's position is mapped from the video window's client
                    // area to the screen and then to openCams client coordinates, and its original
                    // text is preloaded. New text opens at the click point with a width of 400.
                    if (e.bEdit == 1)
                    {
                        pt1.x = e.editX;
                        pt1.y = e.editY;
                        ClientToScreen((int)frame.SelectedCam.HwndVideo, ref pt1);
                        pt2.x = pt1.x;
                        pt2.y = pt1.y;
                        ScreenToClient((int)frame.openCams.Handle, ref pt2);
                        rectangle.Offset(pt2.x - rectangle.Left, pt2.y - rectangle.Top);
                        txtInsertText.Text = e.orgText;
                    }
                    else
                    {
                        txtInsertText.Text = "";
                        rectangle.Offset(point.X - rectangle.Left, point.Y - rectangle.Top);
                        rectangle.Width = 400;
                    }
                    txtInsertText.Bounds = rectangle;

                    StringBuilder s = new StringBuilder();
                    s.AppendFormat("#{0:X6}", e.textColor);
                    txtInsertText.ForeColor = insertFontPic.FontColorset.SelectedColor;

                    // The font is read by passing an unmanaged LOGFONT buffer to KoGetFont. The
                    // buffer is copied back into logFont and freed before the font is converted.
                    LOGFONT logFont = new LOGFONT();
                    IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(logFont));
                    Marshal.StructureToPtr(logFont, structPtr, false);
                    frame.SelectedCam.KoWnd.KoGetFont((int)KoFontStyle.KO_TEXT_FONTATTR, (int)structPtr);
                    Marshal.PtrToStructure(structPtr, logFont);
                    Marshal.FreeHGlobal(structPtr);
                    System.Drawing.Font newFont = logFont.ToFont();
                    txtInsertText.Font = newFont;
                    txtInsertText.Visible = true;
                    txtInsertText.Focus();
                    // Stores whether this session edits an existing entity, which decides at
                    // commit time whether the Tag ID is used.
                    m_bEdit = (e.bEdit == 1) ? true : false;
                    txtInsertText.Tag = e.nEntityId;

                   
                }
                #endregion
            }
        }

        private void OnSnapShot()
        {

            // The shutter sound is played synchronously, so it finishes before the snapshot is
            // taken. No sound plays if the file is absent.
            if (System.IO.File.Exists(@".\Res\SnapVoice.wav"))
            {
                System.Media.SoundPlayer s_player = new System.Media.SoundPlayer(Application.StartupPath + "\\Res\\SnapVoice.wav");
                s_player.PlaySync();
            }
            
            // A failed snapshot just returns; success and failure end the same way.
            if (!frame.SelectedCam.SnapShot())
            {   
                    return; 
            }             
            
         
        }

        //设置是否全取景画面拍照
        private void OnSetSnapShotRegion(SnapShotRegion region)
        {
            // The region is assigned only when it differs from the current one.
            oUvc uvc = frame.SelectedCam;
            PreGraphType pregraphtype = uvc.PreGraphType;
            if (uvc.SnapShotRegion == region) return;

            uvc.SnapShotRegion = region;
        }

        //获取当前所在屏的位置
        public int GetDispalyScreensIndex()
        {
            // Returns the Index of the last selected panel found, or 0 when none is selected.
            int nScreens = 0;
            foreach (PanelEx _panelex in frame.openCams.DispalyScreens)
            {
                if (_panelex.Selected)
                {
                    nScreens = _panelex.Index;
                }
            }
            return nScreens;
        }


        //厂商规范 ：PS3\PS4中S3等开发板只有最大为800*600才支持预览，拍照，分辨率>1024只保存数据流， 放大缩小拖动是在kocore里实现的,   ？  
        //根据分辨率的不同来控制视频画面的放大缩小
        private void SetZoomControlDisplay()
        {
            // For one specific product name, zoom controls follow Zoom.Support alone. Otherwise
            // the combo boxes are set to the camera's values and the resolutions decide
            // visibility.
            CamUi uvc = frame.SelectedCam;
            if (uvc == null) return;
            
            if (System.Windows.Forms.Application.ProductName == "Selvalix Capture")
            {
                if (uvc.Zoom.Support == 1)
                {
                    theLowerToolbar.ZoomControl.Visible = theLowerToolbar.Tezoom.Visible = true;
                    
                }
                else
                {
                    theLowerToolbar.ZoomControl.Visible = theLowerToolbar.Tezoom.Visible = false;
                }
            }
            else
            {
                videoAdj.CbPreviewRes.SelectedItem = uvc.PreviewRes;
                videoAdj.CbSnapRes.SelectedItem = uvc.SnapRes;
                videoAdj.CbSnapFileType.SelectedItem = uvc.SnapFileType;

                string prereso = uvc.PreviewRes;  //预览
                string snapreso = uvc.SnapRes;  //拍照分辨率

                int mv_h = 0;
                int mv_w = 0;
                ReadResToInt(prereso, ref mv_w, ref mv_h);

                int snap_h = 0;
                int snap_w = 0;
                ReadResToInt(snapreso, ref snap_w, ref snap_h);

                //针对G3 方案 它只有预览分辨率
                if (!videoAdj.CbSnapRes.Visible)
                {
                    snap_w = mv_w;
                    snap_h = mv_h;
                }

                // Any dimension above 1024 hides zoom; for example, a 1280×720 preview hides it.
                // At or below 1024, zoom is shown only if Support == 1, and otherwise its
                // visibility is left as it was.
                if (mv_h > 1024 || mv_w > 1024 || snap_h > 1024 || snap_w > 1024)
                {
                    theLowerToolbar.ZoomControl.Visible = theLowerToolbar.Tezoom.Visible = false;                    
                    // When IsG3_FW is set, the image move button is hidden or shown together with
                    // the zoom controls.
                    if (IsG3_FW) theLowerToolbar.btVideoImageMove.Visible = false; //G3 == 3536 
                }
                else
                {
                    //是否支持数字变焦
                    if (uvc.Zoom.Support == 1)
                    {
                        theLowerToolbar.ZoomControl.Visible = theLowerToolbar.Tezoom.Visible = true;  //true显示缩放栏
                        if (IsG3_FW) theLowerToolbar.btVideoImageMove.Visible = true; //G3 == 3536
                    }
                }

            }
        }

        
        //wifi模式下 判断xut文件是否消失
        public void WifiAfOKTimer_Chcek()
        {
            // Sets Focus.Flag to 1 and blocks the calling thread: 10 s if either dimension is at
            // least 1280 (1920×1080 waits 10000 ms), otherwise 5 s (1024×768 waits 5000 ms). It
            // then sets the flag to 2, unchecks auto-focus without running its handler, and
            // re-enables BtTraf.
            CamUi uvc = frame.SelectedCam;
            if (uvc == null) return;

            frame.SelectedCam.Focus.Flag = 1;
            int h = 0;
            int hw = 0;
            ReadResToInt(frame.SelectedCam.PreviewRes,ref hw, ref h);
            if (h >= 1280 || hw >= 1280)
            {
                System.Threading.Thread.Sleep(10000);
            }
            else
            {
                System.Threading.Thread.Sleep(5000);
            }
            frame.SelectedCam.Focus.Flag = 2;
            videoParam.Ckautoaf.CheckedChanged -= new EventHandler(Ckautoaf_CheckedChanged);
            videoParam.Ckautoaf.Checked = false;
            videoParam.Ckautoaf.CheckedChanged += new EventHandler(Ckautoaf_CheckedChanged);
            theLowerToolbar.BtTraf.Enabled = true;

        }

        //轮询并将值读取到滑动床上
        public void WifiLedTimer_Chcek()
        {
            // Runs only for a device that matches IsDevice("wireless", "cam").
            CamUi uvc = frame.SelectedCam;
            if (uvc == null) return;
            if (!uvc.IsDevice("wireless","cam"))
            {
                return;
            }

            try
            {
                // Loops without end, once per second. It leaves only through an exception, such as
                // a socket error or a reply that is not an integer, and the catch returns
                // silently.
                while (true)
                {
                    //读wifi灯亮度
                    System.Threading.Thread.Sleep(1000);
                    UdpClient udpc = new UdpClient();
                    IPAddress ipA = frame.WiFiCam.Address;
                    IPEndPoint ipe = new IPEndPoint(ipA, frame.WiFiCam.Port);
                    Byte[] bip = new Byte[200];
                    // The request is the three ASCII bytes "led", sent to frame.WiFiCam's address
                    // and port.
                    bip = System.Text.Encoding.ASCII.GetBytes("led");
                    udpc.Send(bip, bip.Length, ipe);
                    Byte[] rebyte = new Byte[200];
                    // Receive blocks until a datagram arrives and updates ipe to the sender's
                    // endpoint.
                    rebyte = udpc.Receive(ref ipe);
                    String re_info = System.Text.Encoding.ASCII.GetString(rebyte);
                    udpc.Close();
                
                    videoParam.TeLed.TrackValueChaned -= new EventHandler(TeLed_ValueChaned);
                    // The reply is parsed as the brightness. Zero unchecks the LED box and any
                    // other value checks it, with both handlers detached so this does not send a
                    // change back.
                    videoParam.TeLed.Value = int.Parse(re_info);  //wifi灯亮度
                    videoParam.TeLed.TrackValueChaned += new EventHandler(TeLed_ValueChaned);

                    if (int.Parse(re_info) == 0)
                    {
                        videoParam.CkLed.CheckedChanged -= new EventHandler(CkLed_CheckedChanged);
                        videoParam.CkLed.Checked = false; //wifi灯亮 + - 
                        videoParam.CkLed.CheckedChanged += new EventHandler(CkLed_CheckedChanged);
                    }
                    else
                    {
                        videoParam.CkLed.CheckedChanged -= new EventHandler(CkLed_CheckedChanged);
                        videoParam.CkLed.Checked = true; //wifi灯亮 + - 
                        videoParam.CkLed.CheckedChanged += new EventHandler(CkLed_CheckedChanged);
                    }
                }
            }
            catch (Exception)
            {
                return;
            }
        }

        //轮询并将值读取到滑动床上
        private void WifiLedTimer_Tick(object sender, EventArgs e)
        {
            // One request and reply per timer tick: the same "led" exchange as the loop version,
            // with the same brightness and checkbox rules.
            CamUi uvc = frame.SelectedCam;
            if (uvc == null) return;
            if (!uvc.IsDevice("wireless", "cam"))
            {
                return;
            }

            try
            {  
                //读wifi灯亮度
                UdpClient udpc = new UdpClient();
                IPAddress ipA = frame.WiFiCam.Address;
                IPEndPoint ipe = new IPEndPoint(ipA, frame.WiFiCam.Port);
                Byte[] bip = new Byte[200];
                bip = System.Text.Encoding.ASCII.GetBytes("led");
                udpc.Send(bip, bip.Length, ipe);
                Byte[] rebyte = new Byte[200];
                rebyte = udpc.Receive(ref ipe);
                String re_info = System.Text.Encoding.ASCII.GetString(rebyte);
            
                videoParam.TeLed.TrackValueChaned -= new EventHandler(TeLed_ValueChaned);
                videoParam.TeLed.Value = int.Parse(re_info);  //wifi灯亮度
                videoParam.TeLed.TrackValueChaned += new EventHandler(TeLed_ValueChaned);

                if (int.Parse(re_info) == 0)
                {
                    videoParam.CkLed.CheckedChanged -= new EventHandler(CkLed_CheckedChanged);
                    videoParam.CkLed.Checked = false; //wifi灯亮 + - 
                    videoParam.CkLed.CheckedChanged += new EventHandler(CkLed_CheckedChanged);
                }
                else
                {
                    videoParam.CkLed.CheckedChanged -= new EventHandler(CkLed_CheckedChanged);
                    videoParam.CkLed.Checked = true; //wifi灯亮 + - 
                    videoParam.CkLed.CheckedChanged += new EventHandler(CkLed_CheckedChanged);
                }

                // The socket is closed only after the controls are updated; an exception before
                // this point goes to the catch and returns.
                udpc.Close();            
            
            }
            catch (Exception)
            {
                return;
            }
        }

        private void videoParam_TeBacklightComp_VisibleChanged(object sender, EventArgs e)
        {
            // The sender must be a TrackEditBarEx, or te is null and reading Visible throws. The
            // backlight panel's visibility follows the track bar's.
            TrackEditBarEx te = sender as TrackEditBarEx;
            videoParam.plBacklightComp.Visible = te.Visible;
        }
        #endregion
       
    }
}
