/*
 * Reads saved drawing and measuring settings from the product's INI file and pushes them into
 * KoDraw windows and the matching settings panels; it also handles two camera buttons that set
 * exposure and white balance once. Each setting is read as a string from the "VideoMeasure" or
 * "VideoDrawTool" section, and a value of "99999" or an empty string is treated as "nothing
 * stored", which leaves that setting untouched. A stored value is first sent to a window through
 * KoSetParam with a numeric id. It is then written into the panel control with that control's
 * change handler detached around the assignment, so loading does not run the handler. The two
 * SetVideo methods target only the selected camera's window, while SetAllParameters and
 * SetDocMeasureParameters walk every window in wnds.KoWindows.
 */
#pragma warning disable CS1591

namespace Veltetec
{
    using System;
    using Microsoft.Win32;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using System.Drawing.Printing;

    using oTool;
    using oComponent;
    using AxKoDrawLib;



    using AppSetZentatoId;

    public partial class MainForm : KoPaLayoutForm, IMessageFilter
    {
        /// <summary>
        /// Applies the VideoMeasure section to the selected camera's window and to the measureset
        /// panel. It returns with nothing changed when no camera is selected, the camera has no
        /// KoWnd, or videoTool.Bt3 is hidden. The whole body sits in an empty catch, so a parse
        /// error ends the method at the failing step: earlier steps stay applied and later ones are
        /// skipped.
        /// </summary>
        public void SetVideoMeasureParameters()
        {
            try
            {
                CamUi c = frame.SelectedCam;
                if (c == null) return;
                if (c.KoWnd == null) return;
                if (videoTool.Bt3.Visible == false) return;
                // Every read in this file builds the same INI path: SettingIniFilePath, then
                // \setting\app\, then the product name with ".ini".
                string lineType = oLang.oReadStringFromIni("VideoMeasure", "cblineType", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                if (lineType != "99999" && lineType != "")
                {
                    // The parsed line type goes to window id 50 first, then to both the combo box
                    // and frame.MeasuresetTeLineType[0], so the window, the panel and the shared
                    // frame array hold the same value.
                    c.KoWnd.KoSetParam(50, 50, int.Parse(lineType));
                    // Detaching measureCblineType_SelectedIndexChanged keeps the SelectedIndex
                    // assignment from running it, and re-attaching it afterwards restores normal
                    // user interaction; every panel update below uses the same pattern.
                    measureset.CblineType.SelectedIndexChanged -= new EventHandler(measureCblineType_SelectedIndexChanged);
                    measureset.CblineType.SelectedIndex = frame.MeasuresetTeLineType[0] = int.Parse(lineType);
                    measureset.CblineType.SelectedIndexChanged += new EventHandler(measureCblineType_SelectedIndexChanged);
                }

                string teLineWidth = oLang.oReadStringFromIni("VideoMeasure", "teLineWidth", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                if (teLineWidth != "99999" && teLineWidth != "")
                {
                    c.KoWnd.KoSetParam(49, 0, int.Parse(teLineWidth));
                    measureset.TeLineWidth.TrackValueChaned -= new EventHandler(measureTeLineWidth_ValueChaned);
                    measureset.TeLineWidth.Value = frame.MeasuresetTeLineWidthVaule[0] = int.Parse(teLineWidth);
                    measureset.TeLineWidth.TrackValueChaned += new EventHandler(measureTeLineWidth_ValueChaned);
                }

                string teLineParent = oLang.oReadStringFromIni("VideoMeasure", "teLineParent", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                if (teLineParent != "99999" && teLineParent != "")
                {
                    int inttemp1 = int.Parse(teLineParent);
                    // The stored value is a percentage that is inverted and scaled to 0..255: 40
                    // gives (1 - 0.40) * 255 = 153, 0 gives 255 and 100 gives 0. The int cast
                    // truncates, so 33 gives 170.85, which becomes 170.
                    float floattemp1 = 1f - (inttemp1 / 100f);
                    float floattemp2 = floattemp1 * 255;
                    c.KoWnd.KoSetParam(51, 51, (int)floattemp2);
                    
                    measureset.TeLineParent.TrackValueChaned  -= new EventHandler(measuresetTeLineParent_ValueChaned);
                    measureset.TeLineParent.Value = frame.MeasuresetTeLineParentVaule[0] = int.Parse(teLineParent);
                    measureset.TeLineParent.TrackValueChaned += new EventHandler(measuresetTeLineParent_ValueChaned);
                }

                string ccColorA = oLang.oReadStringFromIni("VideoMeasure", "ccColorA", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                string ccColorR = oLang.oReadStringFromIni("VideoMeasure", "ccColorR", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                string ccColorG = oLang.oReadStringFromIni("VideoMeasure", "ccColorG", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                string ccColorB = oLang.oReadStringFromIni("VideoMeasure", "ccColorB", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                // The channels are tested with OR, so the block runs when any one differs from
                // "99999". If any channel is then empty, "99999" or not numeric, int.Parse or
                // Color.FromArgb throws, and the catch ends the method before the font step.
                if (ccColorA != "99999" || ccColorR != "99999" || ccColorG != "99999" || ccColorB != "99999")
                {
                    int inttempa = int.Parse(ccColorA);
                    int inttempr = int.Parse(ccColorR);
                    int inttempg = int.Parse(ccColorG);
                    int inttempb = int.Parse(ccColorB);
                    Color[] myColor = new Color[1];//初始化顏色

                    myColor[0] = Color.FromArgb(inttempa, inttempr, inttempg, inttempb);

                    // Ids 52 and 48 both receive the value GetCustomColor returns for the loaded
                    // colour, and both are set before KoUpdateAllCalc runs.
                    c.KoWnd.KoSetParam(52, 0, (int)GetCustomColor(myColor[0]));//辅助线的颜色
                    c.KoWnd.KoSetParam(48, 0, (int)GetCustomColor(myColor[0]));//测量线的颜色
                    c.KoWnd.KoUpdateAllCalc();
                    // 呼叫更新函数，刷新窗口计算
                    
                    measureset.ccColor.SelectedColorIndexChanged -= new EventHandler(measuresetccColor_SelectedColorIndexChanged);
                    measureset.ccColor.SelectedColor = myColor[0];
                    measureset.ccColor.SelectedColorIndexChanged += new EventHandler(measuresetccColor_SelectedColorIndexChanged);
                    // AllColor_SetValue is called only after the picker holds the loaded colour
                    // and its handler is attached again.
                    AllColor_SetValue(measureset.ccColor);
                }

                string FontName = oLang.oReadStringFromIni("VideoMeasure", "FontName", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                string FontSize = oLang.oReadStringFromIni("VideoMeasure", "FontSize", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                // The font is applied only when both the name and the size are stored; one without
                // the other changes nothing.
                if (FontName != "99999" && FontName != "" && FontSize != "99999" && FontSize != "")
                {
                    LOGFONT logfont = new LOGFONT();
                    string strTemp = FontSize;
                    float FontSizetemp = 0;
                    // A size with no dot is parsed as a whole number; "11" gives 11.
                    if (!strTemp.Contains("."))
                    {
                        FontSizetemp = int.Parse(FontSize);
                    }
                    else
                    {
                        // The fraction is rebuilt from the digit count, not from float parsing, so
                        // the result does not depend on the culture's decimal separator. For
                        // example, "10.5" gives 10 + 5 / 10^1 = 10.5, and "12.05" gives 12 + 5 /
                        // 10^2 = 12.05. Only the first two parts are read, so "1.2.3" becomes 1.2.
                        string[] split = strTemp.Split('.');
                        int intTemp = split[1].Length;
                        int int1 = int.Parse(split[0].ToString());
                        int int2 = int.Parse(split[1].ToString());
                        FontSizetemp = int1 + int2 / (float)Math.Pow(10, intTemp);
                    }
                    // m_localFont is shared with SetAllParameters and SetDocMeasureParameters, so
                    // whichever of them runs last sets it.
                    m_localFont = new Font(FontName, FontSizetemp);
                    m_localFont.ToLogFont(logfont);
                    // The LOGFONT is copied into one block from AllocHGlobal, and the block's
                    // address, cast to int, is handed to both id 43 and id 6, so both settings
                    // refer to the same memory.
                    IntPtr fontPtr = Marshal.AllocHGlobal(Marshal.SizeOf(logfont));
                    Marshal.StructureToPtr(logfont, fontPtr, false);
                    c.KoWnd.KoSetParam(43, 0, (int)fontPtr);
                    c.KoWnd.KoSetParam(6, 0, (int)fontPtr);
                    // fontDialog1 takes the new font before AllFontSize_SetValue receives the
                    // dialog.
                    fontDialog1.Font = m_localFont;
                    AllFontSize_SetValue(fontDialog1);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Applies the VideoDrawTool section to the selected camera's window and to the drawset
        /// panel. It has the same guards as the measure version, except that it checks
        /// videoTool.Bt2, and the same empty catch.
        /// </summary>
        public void SetVideoDrawToolParameters()
        {
            try
            {
                CamUi c = frame.SelectedCam;
                if (c == null) return;
                if (c.KoWnd == null) return;
                if (videoTool.Bt2.Visible == false) return;
                string cblineType = oLang.oReadStringFromIni("VideoDrawTool", "cblineType", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                if (cblineType != "99999" && cblineType != "")
                {
                    // One value fans out to several ids. Within each attribute block the second
                    // argument stays fixed (4 for line type, 3 for width, 2 for the inverted
                    // percentage, 1 for colour) while the first walks ids 24 to 28, so a new id
                    // needs a call in every block.
                    c.KoWnd.KoSetParam(4, 4, int.Parse(cblineType));
                    c.KoWnd.KoSetParam(25, 4, int.Parse(cblineType));
                    c.KoWnd.KoSetParam(24, 4, int.Parse(cblineType));//线形
                    c.KoWnd.KoSetParam(27, 4, int.Parse(cblineType));//线形
                    c.KoWnd.KoSetParam(26, 4, int.Parse(cblineType));
                    c.KoWnd.KoSetParam(28, 4, int.Parse(cblineType));
                    c.KoWnd.KoSetParam(31, 4, int.Parse(cblineType));
                    c.KoWnd.KoSetParam(4, 4, int.Parse(cblineType));
                    drawset.CblineType.SelectedIndexChanged -= new EventHandler(drawCblineType_SelectedIndexChanged);
                    drawset.CblineType.SelectedIndex = frame.drawsetTeLineType[0] = int.Parse(cblineType);
                    drawset.CblineType.SelectedIndexChanged += new EventHandler(drawCblineType_SelectedIndexChanged);
                }

                string teLineWidth = oLang.oReadStringFromIni("VideoDrawTool", "teLineWidth", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                if (teLineWidth != "99999" && teLineWidth != "")
                {
                    c.KoWnd.KoSetParam(3, 3, int.Parse(teLineWidth));//线宽
                    c.KoWnd.KoSetParam(25, 3, int.Parse(teLineWidth));
                    c.KoWnd.KoSetParam(24, 3, int.Parse(teLineWidth));//线宽
                    c.KoWnd.KoSetParam(27, 3, int.Parse(teLineWidth));
                    c.KoWnd.KoSetParam(26, 3, int.Parse(teLineWidth));
                    c.KoWnd.KoSetParam(28, 3, int.Parse(teLineWidth));
                    // Unlike line type and the percentage, the width updates only the slider and
                    // no frame array.
                    drawset.TeLineWidth.TrackValueChaned -= new EventHandler(drawTeLineWidth_ValueChaned);
                    drawset.TeLineWidth.Value = int.Parse(teLineWidth);
                    drawset.TeLineWidth.TrackValueChaned += new EventHandler(drawTeLineWidth_ValueChaned);
                }

                string teLineParent = oLang.oReadStringFromIni("VideoDrawTool", "teLineParent", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                if (teLineParent != "99999" && teLineParent != "")
                {
                    int inttemp1 = int.Parse(teLineParent);
                    // Same inversion as the measure method: 25 gives 0.75 * 255, which is 191.25
                    // and becomes 191.
                    float floattemp1 = 1f - (inttemp1 / 100f);
                    float floattemp2 = floattemp1 * 255;
                    c.KoWnd.KoSetParam(2, 2, (int)floattemp2);
                    c.KoWnd.KoSetParam(25, 2, (int)floattemp2);
                    c.KoWnd.KoSetParam(24, 2, (int)floattemp2);
                    c.KoWnd.KoSetParam(27, 2, (int)floattemp2);
                    c.KoWnd.KoSetParam(26, 2, (int)floattemp2);
                    c.KoWnd.KoSetParam(28, 2, (int)floattemp2);

                    drawset.TeLineParent.TrackValueChaned -= new EventHandler(drawsetTeLineParent_ValueChaned);
                    drawset.TeLineParent.Value = frame.drawsetTeLineParentVaule[0] = int.Parse(teLineParent);
                    drawset.TeLineParent.TrackValueChaned += new EventHandler(drawsetTeLineParent_ValueChaned);
                }

                string ccColorA = oLang.oReadStringFromIni("VideoDrawTool", "ccColorA", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                string ccColorR = oLang.oReadStringFromIni("VideoDrawTool", "ccColorR", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                string ccColorG = oLang.oReadStringFromIni("VideoDrawTool", "ccColorG", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                string ccColorB = oLang.oReadStringFromIni("VideoDrawTool", "ccColorB", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                // Same OR test as the measure method; an empty or sentinel channel makes int.Parse
                // throw, which ends the method through the catch.
                if (ccColorA != "99999" || ccColorR != "99999" || ccColorG != "99999" || ccColorB != "99999")
                {
                    int inttempa = int.Parse(ccColorA);
                    int inttempr = int.Parse(ccColorR);
                    int inttempg = int.Parse(ccColorG);
                    int inttempb = int.Parse(ccColorB);
                    Color[] myColor = new Color[1];//初始化顏色

                    myColor[0] = Color.FromArgb(inttempa, inttempr, inttempg, inttempb);

                    c.KoWnd.KoSetParam(1, 0, (int)GetCustomColor(myColor[0]));
                     //设置线条颜色
                    int num = (int)GetCustomColor(myColor[0]);
                    // Id 38 is set to 1 immediately before id 0 receives the colour; num holds the
                    // same converted value used by the other calls.
                    c.KoWnd.KoSetParam(38, 0, 1);
                    c.KoWnd.KoSetParam(0, 0, num);

                    // The colour goes to ids 25 to 28 with second argument 1; id 31, which
                    // received the line type above, is not sent a colour.
                    c.KoWnd.KoSetParam(25, 1, (int)GetCustomColor(myColor[0]));
                    c.KoWnd.KoSetParam(24, 1, (int)GetCustomColor(myColor[0]));
                    c.KoWnd.KoSetParam(27, 1, (int)GetCustomColor(myColor[0]));
                    c.KoWnd.KoSetParam(26, 1, (int)GetCustomColor(myColor[0]));
                    c.KoWnd.KoSetParam(28, 1, (int)GetCustomColor(myColor[0]));

                    drawset.ccColor.SelectedColorIndexChanged -= new EventHandler(drawsetccColor_SelectedColorIndexChanged);
                    drawset.ccColor.SelectedColor = myColor[0];
                    drawset.ccColor.SelectedColorIndexChanged += new EventHandler(drawsetccColor_SelectedColorIndexChanged);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Applies the VideoMeasure section to the measureset panel, the LineType, LineWith and
        /// LineParent fields, and every window. There is no try here, so a parse or FromArgb error
        /// reaches the caller.
        /// </summary>
        public void SetAllParameters()
        {
            string cblineType = oLang.oReadStringFromIni("VideoMeasure", "cblineType", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
            if (cblineType != "99999" && cblineType != "")
            {
                // Handlers stay attached in this method, so assigning SelectedIndex raises
                // SelectedIndexChanged whenever the index actually changes.
                measureset.CblineType.SelectedIndex = int.Parse(cblineType.ToString());
                LineType = int.Parse(cblineType.ToString());
                AllLineType_SetValue(measureset.CblineType);
            }

            string teLineWidth = oLang.oReadStringFromIni("VideoMeasure", "teLineWidth", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
            if (teLineWidth != "99999" && teLineWidth != "")
            {
                measureset.TeLineWidth.Value = int.Parse(teLineWidth.ToString());
                LineWith = int.Parse(teLineWidth.ToString());
                AllTeLineWidth_SetValue(measureset.TeLineWidth);
            }

            string teLineParent = oLang.oReadStringFromIni("VideoMeasure", "teLineParent", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
            if (teLineParent != "99999" && teLineParent != "")
            {
                measureset.TeLineParent.Value = int.Parse(teLineParent.ToString());
                LineParent = int.Parse(teLineParent.ToString());
                AllTeLineParent_SetValue(measureset.TeLineParent);
            }

            string ccColorA = oLang.oReadStringFromIni("VideoMeasure", "ccColorA", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
            string ccColorR = oLang.oReadStringFromIni("VideoMeasure", "ccColorR", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
            string ccColorG = oLang.oReadStringFromIni("VideoMeasure", "ccColorG", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
            string ccColorB = oLang.oReadStringFromIni("VideoMeasure", "ccColorB", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
            // Unlike the OR tests above, this block needs all four channels stored and not empty
            // before it parses any of them.
            if (ccColorA != "99999" && ccColorA != "" && ccColorR != "99999" && ccColorR != "" && ccColorG != "99999" && ccColorG != "" && ccColorB != "99999" && ccColorB != "")
            {
                int inttempa = int.Parse(ccColorA);
                int inttempr = int.Parse(ccColorR);
                int inttempg = int.Parse(ccColorG);
                int inttempb = int.Parse(ccColorB);
                Color[] myColor = new Color[1];
                myColor[0] = Color.FromArgb(inttempa, inttempr, inttempg, inttempb);
                measureset.ccColor.SelectedColor = myColor[0];
                // MultipleScreen_lineColor keeps the loaded colour in addition to the picker.
                MultipleScreen_lineColor = myColor[0];

                // This method sends the colour to ids 60 and 71, not to 52 and 48 as the video
                // methods do. It reaches every window in the list, then MultipleScreen, then the
                // selected camera's window when one exists.
                foreach (AxKoDraw wnd in wnds.KoWindows)
                {
                    wnd.KoSetParam(60, 0, (int)GetCustomColor(measureset.ccColor.SelectedColor));//辅助线、参考线的颜色
                    wnd.KoSetParam(71, 0, (int)GetCustomColor(measureset.ccColor.SelectedColor));//画笔色、标签颜色（测量、绘图结果）
                }
                MultipleScreen.KoSetParam(60, 0, (int)GetCustomColor(measureset.ccColor.SelectedColor));//辅助线、参考线的颜色
                MultipleScreen.KoSetParam(71, 0, (int)GetCustomColor(measureset.ccColor.SelectedColor));//画笔色、标签颜色（测量、绘图结果）
                // Both null checks are needed because a camera can be selected before its KoWnd
                // exists.
                if (frame.SelectedCam != null)
                {
                    if (frame.SelectedCam.KoWnd != null)
                    {
                        frame.SelectedCam.KoWnd.KoSetParam(60, 0, (int)GetCustomColor(measureset.ccColor.SelectedColor));//辅助线、参考线的颜色
                        frame.SelectedCam.KoWnd.KoSetParam(71, 0, (int)GetCustomColor(measureset.ccColor.SelectedColor));
                    }
                }
                AllColor_SetValue(measureset.ccColor);
            }

            string FontName = oLang.oReadStringFromIni("VideoMeasure", "FontName", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
            string FontSize = oLang.oReadStringFromIni("VideoMeasure", "FontSize", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
            if (FontName != "99999" && FontName != "" && FontSize != "99999" && FontSize != "")
            {
                LOGFONT logfont = new LOGFONT();
                string strTemp = FontSize;
                float FontSizetemp = 0;
                if (!strTemp.Contains("."))
                {
                    FontSizetemp = int.Parse(FontSize);
                }
                else
                {
                    string[] split = strTemp.Split('.');
                    int intTemp = split[1].Length;
                    int int1 = int.Parse(split[0].ToString());
                    int int2 = int.Parse(split[1].ToString());
                    FontSizetemp = int1 + int2 / (float)Math.Pow(10, intTemp);
                }

                m_localFont = new Font(FontName, FontSizetemp);
                m_localFont.ToLogFont(logfont);
                IntPtr fontPtr = Marshal.AllocHGlobal(Marshal.SizeOf(logfont));
                Marshal.StructureToPtr(logfont, fontPtr, false);
                // One unmanaged block is shared by every window in the list. MultipleScreen is not
                // sent the font; it only receives it through MultipleScreen_Font below.
                foreach (AxKoDraw wnd in wnds.KoWindows)
                {
                    wnd.KoSetParam(43, 0, (int)fontPtr);
                    wnd.KoSetParam(6, 0, (int)fontPtr);
                }
                fontDialog1.Font = m_localFont;
                MultipleScreen_Font = m_localFont;
                AllFontSize_SetValue(fontDialog1);
            }
        }

        /// <summary>
        /// Reads the same VideoMeasure keys as the video method but applies them to every window in
        /// wnds.KoWindows, with no camera or button gating. Its empty catch ends the method,
        /// skipping all later settings and any remaining windows, at the first failure.
        /// </summary>
        public void SetDocMeasureParameters()
        {
            try
            {
                string cblineType = oLang.oReadStringFromIni("VideoMeasure", "cblineType", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                // wnd only aliases each loop variable in turn; it holds no state between the
                // blocks.
                AxKoDraw wnd;
                if (cblineType != "99999" && cblineType != "")
                {
                    foreach (AxKoDraw d in wnds.KoWindows)
                    {
                        wnd = d;
                        wnd.KoSetParam(50, 50, int.Parse(cblineType));
                    }
                }

                string teLineWidth = oLang.oReadStringFromIni("VideoMeasure", "teLineWidth", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                if (teLineWidth != "99999" && teLineWidth != "")
                {
                    foreach (AxKoDraw d in wnds.KoWindows)
                    {
                        wnd = d;
                        wnd.KoSetParam(49, 0, int.Parse(teLineWidth.ToString()));
                    }
                }

                string teLineParent = oLang.oReadStringFromIni("VideoMeasure", "teLineParent", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                if (teLineParent != "99999" && teLineParent != "")
                {
                    // The stored percentage only moves the Docmeasureset slider, with its handler
                    // left attached; no KoSetParam is sent for it here.
                    Docmeasureset.TeLineParent.Value = int.Parse(teLineParent.ToString());
                }

                string ccColorA = oLang.oReadStringFromIni("VideoMeasure", "ccColorA", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                string ccColorR = oLang.oReadStringFromIni("VideoMeasure", "ccColorR", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                string ccColorG = oLang.oReadStringFromIni("VideoMeasure", "ccColorG", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                string ccColorB = oLang.oReadStringFromIni("VideoMeasure", "ccColorB", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                // Same OR test as above, so a partially stored colour throws and skips the font
                // step.
                if (ccColorA != "99999" || ccColorR != "99999" || ccColorG != "99999" || ccColorB != "99999")
                {
                    int inttempa = int.Parse(ccColorA);
                    int inttempr = int.Parse(ccColorR);
                    int inttempg = int.Parse(ccColorG);
                    int inttempb = int.Parse(ccColorB);
                    Color[] myColor = new Color[1];//初始化顏色

                    myColor[0] = Color.FromArgb(inttempa, inttempr, inttempg, inttempb);
                    foreach (AxKoDraw d in wnds.KoWindows)
                    {
                        wnd = d;
                        wnd.KoSetParam(52, 0, (int)GetCustomColor(myColor[0]));//辅助线的颜色
                        wnd.KoSetParam(48, 0, (int)GetCustomColor(myColor[0]));//测量线的颜色
                        // KoUpdateAllCalc runs per window, directly after that window receives
                        // both colours.
                        wnd.KoUpdateAllCalc();
                    }
                    // 呼叫更新函数，刷新窗口计算
                }

                string FontName = oLang.oReadStringFromIni("VideoMeasure", "FontName", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                string FontSize = oLang.oReadStringFromIni("VideoMeasure", "FontSize", AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + frame.AppProductName + ".ini");
                if (FontName != "99999" && FontName != "" && FontSize != "99999" && FontSize != "")
                {
                    LOGFONT logfont = new LOGFONT();
                    string strTemp = FontSize;
                    float FontSizetemp = 0;
                    if (!strTemp.Contains("."))
                    {
                        FontSizetemp = int.Parse(FontSize);
                    }
                    else
                    {
                        string[] split = strTemp.Split('.');
                        int intTemp = split[1].Length;
                        int int1 = int.Parse(split[0].ToString());
                        int int2 = int.Parse(split[1].ToString());
                        FontSizetemp = int1 + int2 / (float)Math.Pow(10, intTemp);
                    }

                    m_localFont = new Font(FontName, FontSizetemp);
                    m_localFont.ToLogFont(logfont);
                    IntPtr fontPtr = Marshal.AllocHGlobal(Marshal.SizeOf(logfont));
                    Marshal.StructureToPtr(logfont, fontPtr, false);
                    // All windows share one font block. m_localFont is replaced, but fontDialog1
                    // is not updated here.
                    foreach (AxKoDraw d in wnds.KoWindows)
                    {
                        wnd = d;
                        wnd.KoSetParam(43, 0, (int)fontPtr);
                        wnd.KoSetParam(6, 0, (int)fontPtr);
                    }
                }
            }
            catch
            {
            }
        }

        #region 按鈕文字
        /// <summary>
        /// Switching AutoSize off and back on makes the button size itself again for its new text
        /// before it repaints.
        /// </summary>
        private void BtSingExp_TextChanged(object sender, EventArgs e)
        {
            Button b = sender as Button;
            b.AutoSize = false;
            b.AutoSize = true;
            b.Refresh();
        }

        /// <summary>
        /// Same resize sequence as BtSingExp_TextChanged, for the white balance button.
        /// </summary>
        private void BtSingWB_TextChanged(object sender, EventArgs e)
        {
            Button b = sender as Button;
            b.AutoSize = false;
            b.AutoSize = true;
            b.Refresh();
        }
        #endregion

        /// <summary>
        /// Sends one exposure write for the selected camera and then refreshes the exposure
        /// controls from the value the device reports back.
        /// </summary>
        private void BtSingExp_Click(object sender, EventArgs e)
        {
            CamUi c = frame.SelectedCam;
            if (c == null) return;

            int lExposure = 0;
            int lCaps = 0, lValue = 0, lflags = 3;
            // Zero values with flags 3 are written to property 1, 4 of the device. After Delay(20)
            // the same property is read back into the locals, and those read-back values, not the
            // ones sent, drive the UI.
            oDshowEx.SetDevicePropertyEx(c.DevPtr, 1, 4, lExposure, lCaps, lValue, lflags, "");
            Delay(20);
            oDshowEx.GetDevicePropertyEx(c.DevPtr, 1, 4, ref lExposure, ref lCaps, ref lValue, ref lflags, "");
            videoParam.TeExposure.TrackValueChaned -= new EventHandler(TeExposure_ValueChaned);
            videoParam.TeExposure.Value = lExposure;
            videoParam.TeExposure.TrackValueChaned += new EventHandler(TeExposure_ValueChaned);
            
            videoParam.CkExposure.CheckedChanged -= new EventHandler(CkExposure_CheckedChanged);
            // The box is ticked only when the reported flags equal 1, and the slider is disabled
            // while it is ticked. Both handlers are detached so that refreshing the UI does not
            // run them.
            videoParam.CkExposure.Checked = lflags == 1;
            videoParam.TeExposure.Enabled = !videoParam.CkExposure.Checked;
            videoParam.CkExposure.CheckedChanged += new EventHandler(CkExposure_CheckedChanged);
        }

        /// <summary>
        /// Sends one write to property 0, 107 of the device and then loads the reported red, green
        /// and blue values into the sliders.
        /// </summary>
        private void BtSingWB_Click(object sender, EventArgs e) {
            CamUi c = frame.SelectedCam;
            if (c == null) return;

            VideoParam p = frame.VideoParam;

            oDshowEx.SetDevicePropertyEx(c.DevPtr, 0, 107, 0, 0, 0, 3, "");

            int lBlue = 0; int lGreen = 0; int lRed = 0;
            int lflags = 3;
            // The ref slots are filled in the order red, green, blue.
            oDshowEx.GetDevicePropertyEx(c.DevPtr, 0, 107, ref lRed, ref lGreen, ref lBlue, ref lflags, "");

            // All three sliders share TeR_660_ValueChaned, so each one detaches and re-attaches it
            // around its own assignment.
            p.TeR.TrackValueChaned -= new EventHandler(TeR_660_ValueChaned);
            p.TeR.Value = lRed;
            p.TeR.TrackValueChaned += new EventHandler(TeR_660_ValueChaned);
            p.TeG.TrackValueChaned -= new EventHandler(TeR_660_ValueChaned);
            p.TeG.Value = lGreen;
            p.TeG.TrackValueChaned += new EventHandler(TeR_660_ValueChaned);
            p.TeB.TrackValueChaned -= new EventHandler(TeR_660_ValueChaned);
            p.TeB.Value = lBlue;
            p.TeB.TrackValueChaned += new EventHandler(TeR_660_ValueChaned);
            // After the write, all three sliders are enabled and CkWb is cleared with its handler
            // detached.
            p.TeR.Enabled = p.TeG.Enabled = p.TeB.Enabled = true;
            p.CkWb.CheckedChanged -= new EventHandler(CkWb_660_CheckedChanged);
            p.CkWb.Checked = false;
            p.CkWb.CheckedChanged += new EventHandler(CkWb_660_CheckedChanged);
        }

    }
}

#pragma warning restore CS1591
