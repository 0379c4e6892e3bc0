/*
 * Handles measurement-result events from the KoDraw windows and drives the scale-bar, calibration
 * and two-sided snapshot dialogs of the main form. For measurements, an undo stack per camera
 * (VideoMeasured_delSave1/2) mirrors the rows in VideoMeasured_output1/2, and the result text box
 * is rebuilt from those rows after every change. For the scale bar, SetScaleFormInit reads the
 * last settings from the per-product ini file, and SetScaleformbtOK_Click applies them to the
 * current drawing window and writes most of them back. Each dialog initializer removes a handler
 * before adding it, so calling the initializer again never doubles a handler.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using AxKoDrawLib;
using Veltetec.oComponent;
using Veltetec.oTool;


using Word = Microsoft.Office.Interop.Word;
using Veltetec.oTool.TheUpperToolbar;
using System.Drawing.Imaging;
namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter
    {
        /// <summary>
        /// Handles changes to measured entities for the camera screen returned by
        /// GetDispalyScreensIndex (0 or 1); for any other index the rows are left alone and the
        /// text box is only cleared. nCalcIndex is 1-based, so row nCalcIndex-1 is touched. Fields
        /// 0 and 1 of a row are never changed here, and fields from index 2 onward hold name,
        /// number and values.
        /// </summary>
        private void KoWnd_OnCalcEntityChanged(object sender, _DKoDrawEvents_OnCalcEntityChangedEvent e)
        {
            //nChangeType  操作类型， 0：添加结果、1：撤消测量结果、 2：重画测量结果、3：删除一个计算结果、 4：从计算器重新载入一个结果数据在 (nCalcIndex) 可用
            if (e.nChangeType == 0 || e.nChangeType == 2 || e.nChangeType == 3)
            {
                //v1.0.59
                int v = GetDispalyScreensIndex();
                // Delete, add and redraw all push a copy of the row onto the camera's undo list
                // and then blank fields 2 and up. Clone copies the string array, so later writes
                // to the row do not change the saved copy.
                if (v == 0)
                {
                    VideoMeasured_delSave1.Add((string[])VideoMeasured_output1[e.nCalcIndex - 1].Clone());//保存在删除缓存用--
                    for (int i = 2; i < VideoMeasured_output1[e.nCalcIndex - 1].Length; i++)//3位开始
                    {
                        VideoMeasured_output1[e.nCalcIndex - 1][i] = "";
                    }
                }
                if (v == 1)
                {
                    VideoMeasured_delSave2.Add((string[])VideoMeasured_output2[e.nCalcIndex - 1].Clone());//保存在删除缓存用--
                    for (int i = 2; i < VideoMeasured_output2[e.nCalcIndex - 1].Length; i++)//3位开始
                    {
                        VideoMeasured_output2[e.nCalcIndex - 1][i] = "";
                    }
                }

            }
            // Undo and reload pop in LIFO order: the fields of the most recently pushed row are
            // copied back into row nCalcIndex-1. This expects an entry pushed earlier by a type 0,
            // 2 or 3 event for the same camera.
            if (e.nChangeType == 1 || e.nChangeType == 4)
            {
                //v0059
                int v = GetDispalyScreensIndex();
                if (v == 0)
                {
                    for (int i = 2; i < VideoMeasured_output1[e.nCalcIndex - 1].Length; i++)//3位开始
                    {
                        // Fields 0 and 1 are not restored, matching the clear loop above, which
                        // never blanks them.
                        VideoMeasured_output1[e.nCalcIndex - 1][i] = (string)VideoMeasured_delSave1[VideoMeasured_delSave1.Count - 1][i].Clone();
                    }
                    // Pops the entry just restored so the next undo gets the one before it.
                    VideoMeasured_delSave1.RemoveAt(VideoMeasured_delSave1.Count - 1);//删除

                }
                if (v == 1)
                {
                    for (int i = 2; i < VideoMeasured_output2[e.nCalcIndex - 1].Length; i++)//3位开始
                    {
                        VideoMeasured_output2[e.nCalcIndex - 1][i] = (string)VideoMeasured_delSave2[VideoMeasured_delSave2.Count - 1][i].Clone();
                    }
                    VideoMeasured_delSave2.RemoveAt(VideoMeasured_delSave2.Count - 1);//删除

                }
            }

            //测量结果展示----------
            tbResult.Text = "";
            // Rebuilds the whole text box from the row list of the shown camera rather than
            // appending, so blanked rows drop out of the listing at once.
            int v1 = GetDispalyScreensIndex();
            if (v1 == 0)//idx画面 相机1
            {
                // Rows whose field 3 is empty are skipped. These include the rows blanked by a
                // delete, since the clear loop empties field 3 too.
                for (int j = 0; j < VideoMeasured_output1.Count; j++)// 第j个测量实体，先写上名称，再写上下面每一行的具体数值
                {     //获取杆件长度数据时候的bug专门加上这个过滤
                    if (!string.IsNullOrEmpty(VideoMeasured_output1[j][3]))
                    {
                        // The header shows only the name (field 2) in the DemoProduct build and
                        // number plus name otherwise. For example, row {.., .., "Line", "1",
                        // "L=12.3mm", ""} prints "1.Line", then "   L=12.3mm", then a blank line.
                        if (Application.ProductName == "DemoProduct")
                        {
                            tbResult.AppendText(VideoMeasured_output1[j][2]);//每一个名称 + 换行       
                        }
                        else
                        {
                            tbResult.AppendText(VideoMeasured_output1[j][3] + "." + VideoMeasured_output1[j][2]);//每一个名称 + 换行
                        }
                        tbResult.AppendText("\r\n");
                        // Values start at field 4, and empty fields are skipped, so rows of
                        // different lengths list only their filled values.
                        for (int k = 4; k < VideoMeasured_output1[j].Length; k++)//过滤点3，开始输出  idx描点
                        {
                            if (!string.IsNullOrEmpty(VideoMeasured_output1[j][k]))
                            {
                                tbResult.AppendText("   " + VideoMeasured_output1[j][k]);//每一个名称 + 换行
                                tbResult.AppendText("\r\n");
                            }
                        }
                        tbResult.AppendText("\r\n");//结尾 + 换行
                    }
                }
            }
            if (v1 == 1)//idx画面 相机2
            {
                for (int j = 0; j < VideoMeasured_output2.Count; j++)// 第j个测量实体，先写上名称，再写上下面每一行的具体数值
                {       //获取杆件长度数据时候的bug专门加上这个过滤
                    if (!string.IsNullOrEmpty(VideoMeasured_output2[j][3]))
                    {
                        if (Application.ProductName == "DemoProduct")
                        {
                            tbResult.AppendText(VideoMeasured_output2[j][2]);//每一个名称 + 换行       
                        }
                        else
                        {
                            tbResult.AppendText(VideoMeasured_output2[j][3] + "" + VideoMeasured_output2[j][2]);//每一个名称 + 换行
                        }
                        tbResult.AppendText("\r\n");
                        for (int k = 4; k < VideoMeasured_output2[j].Length; k++)//过滤点3，开始输出  idx描点
                        {
                            if (!string.IsNullOrEmpty(VideoMeasured_output2[j][k]))
                            {
                                tbResult.AppendText(VideoMeasured_output2[j][k]);//每一个名称 + 换行
                                tbResult.AppendText("\r\n");
                            }
                        }
                        tbResult.AppendText("\r\n");//结尾 + 换行
                    }
                }
            }
        }
        //测量调用----------------------v1.0.56
        private void rightMenu_Exit_Click(object sender, EventArgs e)//右击导出菜单
        {
            // Does nothing when no camera is selected.
            CamUi selectedCam = frame.SelectedCam;
            if (selectedCam == null) { return; }           //空
            FindControl(objectTool);
            FindControl(DocobjectTool);
            FindControl(tabPage);
            ((oButton)objectTool.Bt3).Selected = true;
            // Selects the objectTool Bt3 button, puts the selected KoDraw window into function
            // mode 6, routes system messages to the video handle and shows the hand cursor.
            selectedCam.KoWnd.KoSetFunctionMode(6);
            selectedCam.HwndSystemMsg = selectedCam.HwndVideo;
            selectedCam.CursorFunction = CursorFunction.Hand;
        }

        /// <summary>
        /// Turns off whichever user mode (white balance or exposure) currently owns the redraw
        /// mode. The white-balance check runs first, so when both qualify, only white balance is
        /// turned off on this click.
        /// </summary>
        private void RightMenu_userEXP_WB_Click(object sender, EventArgs e)//右击菜单演示模式
        {
            CamUi selectedCam = frame.SelectedCam;
            if (selectedCam == null) { return; }           //空
            if (selectedCam.UserWB_Mode == UserWB_Mode.E_User_WB && selectedCam.UserExp_WB_Draw_Refish_Mode == UserExp_WB_Draw_Refish_Mode.E_User_WBRefish)
            {
                // If the other user mode is still on, the redraw mode is handed to it so its
                // drawing continues; otherwise edge checking is stopped and no redraw mode is
                // left.
                if (frame.SelectedCam.UserExp_Mode == UserExp_Mode.E_User_Exp)//同时开启演示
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
                ((oButton)videoParam.btUserWB).Selected = false;
            }
            else if (selectedCam.UserExp_Mode == UserExp_Mode.E_User_Exp && selectedCam.UserExp_WB_Draw_Refish_Mode == UserExp_WB_Draw_Refish_Mode.E_User_ExpRefish)
            {
                // Mirror of the branch above: exposure is turned off and the refresh mode passes
                // to white balance when that is still active.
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
                ((oButton)videoParam.btUserExp).Selected = false;
            }
        }

        /// <summary>
        /// A right-button release on an entity (nonzero entityId) opens the single-measurement form
        /// at the current screen mouse position.
        /// </summary>
        private void KoWnd_OnRButtonUP(object sender, _DKoDrawEvents_OnRButtonUPEvent e)
        {
            CamUi selectedCam = frame.SelectedCam;
            if (selectedCam == null) { return; }           //空
            if (e.entityId != 0)
            {
                OneMeasuringShowForm(e.entityId, e.entityType, Control.MousePosition.X, Control.MousePosition.Y);
            }
            else
            {
                if (((oButton)objectTool.Bt0).Selected || ((oButton)DocobjectTool.Bt0).Selected)
                { }// 无实体，要量测

            }
        }

        /// <summary>
        /// The calibration form shows the screen length of the marked segment in pixels and clears
        /// its length, name and text fields, so the user enters the real values against the new
        /// pixel count. This expects cf to exist, which SetScaleformbtbiaoding_Click ensures before
        /// it switches a window into demarcate mode.
        /// </summary>
        private void KoWnd_OnCreateDemarcate(object sender, _DKoDrawEvents_OnCreateDemarcateEvent e)
        {
            // 标长确定时(MouseUP)
            cf.cfleangth.Text = "";
            cf.cfname.Text = "";
            cf.cfPix.Text = e.screen_length.ToString();
            cf.cftxt.Text = "";
        }

        /// <summary>
        /// Does the same as OnCreateDemarcate while dragging, so the pixel field always shows the
        /// latest length whether the mouse is still down or released.
        /// </summary>
        private void KoWnd_OnDemarcateChanged(object sender, _DKoDrawEvents_OnDemarcateChangedEvent e)
        {
            // 标长拖动时
            cf.cfleangth.Text = "";
            cf.cfname.Text = "";
            cf.cfPix.Text = e.screen_length.ToString();
            cf.cftxt.Text = "";
        }

        /// <summary>
        /// When the measure button is still selected in either toolbar, closing this form resets
        /// all tools and switches to drag mode through _edit_drag_Click, as if t_draw were clicked.
        /// </summary>
        private void frf_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (((oButton)measure.Bt0).Selected || ((oButton)Docmeasure.Bt0).Selected)
            {
                ReSetInitAlltools();
                _edit_drag_Click(t_draw, null);
            }
        }

        /// <summary>
        /// 窗体间交互 当鼠标跨窗体移动是 使该主窗体获得焦点 而不是子窗体获得焦点  
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frf_MouseMove(object sender, EventArgs e)
        {
            this.Focus();
        }


        /// <summary>
        /// 设置标尺 初始化
        /// </summary>
        public void SetScaleFormInit()
        {
            // Styles the scale-bar dialog from the main form's colors and font, loads its captions
            // from the language ini, hooks its buttons and text boxes, and then restores the last
            // saved scale settings.
            this.SetScaleform.BackColor = this.measure.BackColor;//背景色
            this.SetScaleform.ForeColor = this.ForeColor;//标识色

            this.SetScaleform.cbScaleUnit.BackColor = this.SetScaleform.BackColor;
            this.SetScaleform.cbScaleUnit.ForeColor = this.ForeColor;

            this.SetScaleform.lbScaleUnit.ForeColor = this.ForeColor;
            this.SetScaleform.panel1.BackColor = this.SetScaleform.BackColor;
            // Only direct child controls get the font; controls nested in containers such as
            // panel1 keep their own font.
            foreach (Control ctr in this.SetScaleform.Controls)
            {
                ctr.Font = frame.CurFont; //设置这个窗体所有控件的字体
            }
            this.SetScaleform.lbLength.Text = oLang.oReadLangFromIni("SetScaleForm", "Text_lblength");
            this.SetScaleform.lbWidth.Text = oLang.oReadLangFromIni("SetScaleForm", "Text_lbWidth");

            this.SetScaleform.lbbackdropColor.Text = this.SetScaleform.lbColor.Text = oLang.oReadLangFromIni("SetScaleForm", "Text_lbColor");
            this.SetScaleform.lbScaleUnit.Text = oLang.oReadLangFromIni("SetScaleForm", "Text_lbScaleUnit");
            this.SetScaleform.ckbackdrop.Text = oLang.oReadLangFromIni("SetScaleForm", "Text_ckbackdrop");

            this.SetScaleform.btOK.Text = oLang.oReadLangFromIni("SetScaleForm", "Text_btOK");
            this.SetScaleform.btCancel.Text = oLang.oReadLangFromIni("SetScaleForm", "Text_btCancel");
            this.SetScaleform.Text = oLang.oReadLangFromIni("SetScaleForm", "Text_SetScaleForm");

            // The redraw button reuses the caption of objectTool.Bt1. Width defaults to 3 and unit
            // to the first entry until the saved values below replace them.
            this.SetScaleform.btRedo.Text = this.objectTool.Bt1.Text;//重绘
            this.SetScaleform.txtWidth.Text = "3";//默认宽度3
            this.SetScaleform.btbiaoding.Visible = false;//隐藏标尺按钮
            this.SetScaleform.cbScaleUnit.SelectedIndex = 0;

            // Remove then add, so repeated calls to SetScaleFormInit leave exactly one
            // subscription per event.
            this.SetScaleform.btOK.Click -= new EventHandler(SetScaleformbtOK_Click);
            this.SetScaleform.btOK.Click += new EventHandler(SetScaleformbtOK_Click);
            this.SetScaleform.btCancel.Click -= new EventHandler(SetScaleformbtCancel_Click);
            this.SetScaleform.btCancel.Click += new EventHandler(SetScaleformbtCancel_Click);

            this.SetScaleform.txtLength.KeyPress -= new KeyPressEventHandler(txtLength_KeyPress);
            this.SetScaleform.txtLength.KeyPress += new KeyPressEventHandler(txtLength_KeyPress);

            this.SetScaleform.txtWidth.KeyPress -= new KeyPressEventHandler(txtWidth_KeyPress);
            this.SetScaleform.txtWidth.KeyPress += new KeyPressEventHandler(txtWidth_KeyPress);

            this.SetScaleform.btRedo.Click -= new EventHandler(SetScaleform_btRedo_Click);
            this.SetScaleform.btRedo.Click += new EventHandler(SetScaleform_btRedo_Click);//绑定重绘

            // Outside IP camera mode, opening the dialog in Preview also switches the drawing
            // tools to drag mode.
            if (this.IsIPCAM_mode == 0)
            {
                if (frame.AppMode == AppMode.Preview)
                    _edit_drag_Click(t_draw, null);
            }
            #region v1.0.51 写入另外的setting里面
            // Settings are read from setting\app\<product>.ini under the settings path. The first
            // failed read or parse, such as a missing key, skips every later read; values set
            // before it stay, and the rest keep the defaults above.
            try
            {
                // The checkbox is set only when the stored text equals "true" ignoring case; any
                // other value leaves it unchecked.
                string cc = oTool.oLang.oReadStringFromIni("ScaleParam", "ckbackdrop", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                if (cc.ToLower() == "true")
                    this.SetScaleform.ckbackdrop.Checked = true;
                else
                    this.SetScaleform.ckbackdrop.Checked = false;

                string cd = oTool.oLang.oReadStringFromIni("ScaleParam", "cbScaleUnit", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                this.SetScaleform.cbScaleUnit.SelectedIndex = int.Parse(cd);

                string ce = oTool.oLang.oReadStringFromIni("ScaleParam", "ScaleLength", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                this.SetScaleform.txtLength.Text = ce;

                // The local string named cf shadows the CalibrationForm field cf for the rest of
                // this try block.
                string cf = oTool.oLang.oReadStringFromIni("ScaleParam", "ScaleWidht", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                this.SetScaleform.txtWidth.Text = cf;

                string vA = oTool.oLang.oReadStringFromIni("ScaleParam", "ScaleColorA", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini"); ;
                string vR = oTool.oLang.oReadStringFromIni("ScaleParam", "ScaleColorR", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini"); ;
                string vG = oTool.oLang.oReadStringFromIni("ScaleParam", "ScaleColorG", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini"); ;
                string vB = oTool.oLang.oReadStringFromIni("ScaleParam", "ScaleColorB", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini"); ;
                // Color channels are stored as four decimal keys. Color.FromArgb throws for any
                // value outside 0..255, which also ends the block.
                int iA = int.Parse(vA);
                int iR = int.Parse(vR);
                int iG = int.Parse(vG);
                int iB = int.Parse(vB);

                this.SetScaleform.colorControl1.SelectedColor = Color.FromArgb(iA, iR, iG, iB);


                string v1 = oTool.oLang.oReadStringFromIni("ScaleParam", "backdropScaleColorA", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini"); ;
                string v2 = oTool.oLang.oReadStringFromIni("ScaleParam", "backdropScaleColorR", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini"); ;
                string v3 = oTool.oLang.oReadStringFromIni("ScaleParam", "backdropScaleColorG", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini"); ;
                string v4 = oTool.oLang.oReadStringFromIni("ScaleParam", "backdropScaleColorB", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini"); ;
                int s1 = int.Parse(v1);
                int s2 = int.Parse(v2);
                int s3 = int.Parse(v3);
                int s4 = int.Parse(v4);

                this.SetScaleform.colorControl2.SelectedColor = Color.FromArgb(s1, s2, s3, s4);
            }
            catch (Exception)
            { }
            // Enables the background color picker to match the restored checkbox. The handler is
            // detached during the change and attached again, so it ends up subscribed exactly
            // once.
            if (SetScaleform.ckbackdrop.Checked)
            {
                SetScaleform.ckbackdrop.CheckedChanged -= new EventHandler(SetScaleformckbackdrop_CheckedChanged);//写入无需触发事件SetScaleformckbackdrop_CheckedChanged
                SetScaleform.colorControl2.Enabled = true;
                SetScaleform.ckbackdrop.CheckedChanged += new EventHandler(SetScaleformckbackdrop_CheckedChanged);
            }
            else
            {
                SetScaleform.ckbackdrop.CheckedChanged -= new EventHandler(SetScaleformckbackdrop_CheckedChanged);//写入无需触发事件SetScaleformckbackdrop_CheckedChanged
                SetScaleform.colorControl2.Enabled = false;
                SetScaleform.ckbackdrop.CheckedChanged += new EventHandler(SetScaleformckbackdrop_CheckedChanged);
            }
            #endregion
        }

        /// <summary>
        /// 重绘按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SetScaleform_btRedo_Click(object sender, EventArgs e)
        {
            // Redraw calls KoShowScale(0) on the target window, while OK uses KoShowScale(1) to
            // update without redrawing. Preview without an IP camera targets MultipleScreen and
            // also switches to drag mode; in IP camera mode the selected camera's window is used.
            if (frame.AppMode == AppMode.Preview)
            {
                if (this.IsIPCAM_mode == 0)
                {
                    MultipleScreen.KoShowScale(0);
                    _edit_drag_Click(t_draw, null);
                }
                else
                {
                    CamUi selectedCam = frame.SelectedCam;
                    if (selectedCam == null) { return; }           //空
                    selectedCam.KoWnd.KoShowScale(0);
                }
            }
            else if (frame.AppMode == AppMode.Doc)
            {
                // Doc mode acts only on the currently selected document window.
                wnds.KoWindows[wnds.SelectedWindowIndex].KoShowScale(0);

            }
        }
        /// <summary>
        /// checked是否变化时，背景颜色选择是否允许操作
        /// </summary>
        private void SetScaleformckbackdrop_CheckedChanged(object sender, EventArgs e)
        {
            // Background color can be chosen only while the background checkbox is ticked.
            if (SetScaleform.ckbackdrop.Checked)
                SetScaleform.colorControl2.Enabled = true;
            else
                SetScaleform.colorControl2.Enabled = false;
        }
        /// <summary>
        /// v1.0.51 颜色值转换，存储到setting中，用于下次的加载
        /// </summary>
        private int GetCustomARGBColor(Color color)
        {
            // Swaps the red and blue bytes of an ARGB value and keeps alpha and green. For
            // example, 0xFF123456 (R=0x12, G=0x34, B=0x56) becomes 0xFF563412.
            int argb_color = color.ToArgb();
            // 颜色输出与 Win32.ColorRef颜色输入不统一，
            int g_blue = (argb_color & 0x00FF);
            // ToArgb packs alpha, red, green and blue from the high byte down, so shifts by 8 and
            // 16 isolate green and red, and the low byte (argb_color & 0x00FF) is blue.
            int g_green = (argb_color >> (8)) & 0xFF;
            int g_red = (argb_color >> (16)) & 0xFF;
            byte g_cc = (byte)((argb_color >> (24)) & 0xFF);
            // With alpha in the top byte, the result is negative as an int whenever alpha is 128
            // or more.
            return (g_cc << 24 | g_blue << 16 | g_green << 8 | g_red);
        }


        /// <summary>
        /// Width accepts only control keys and the digits 0..9; the byte cast check rejects any
        /// char above 255, which also drops Unicode digits from other scripts.
        /// </summary>
        private void txtWidth_KeyPress(object sender, KeyPressEventArgs e)
        {
            // 只允许输入数字，退格消息除外
            // Check for valid characters is a control character or digit.
            if (Char.IsControl(e.KeyChar))
                return;
            else if (Char.IsDigit(e.KeyChar) && ((byte)e.KeyChar == e.KeyChar))
                return;
            // Handled = true drops the key so it never reaches the text box.
            e.Handled = true;
        }

        /// <summary>
        /// Length accepts control keys, the digits 0..9 and one decimal point.
        /// </summary>
        private void txtLength_KeyPress(object sender, KeyPressEventArgs e)
        {
            // 只允许输入数字，退格消息除外
            // Check for valid characters is a control character or digit.
            if (Char.IsControl(e.KeyChar))
                return;
            else if (Char.IsDigit(e.KeyChar) && ((byte)e.KeyChar == e.KeyChar))
                return;
            else if (e.KeyChar == '.')
            {
                // Split('.') returns two or more parts only when the text already holds a dot, so
                // a second dot is rejected. The check looks at the whole text, not at the
                // selection being replaced.
                if (SetScaleform.txtLength.Text.Split('.').Length < 2)
                    return;
            }

            e.Handled = true;
        }

        /// <summary>
        ///标定 
        /// </summary>
        private void SetScaleformbtbiaoding_Click(object sender, EventArgs e)
        {
            //Preview 模式下标定 对标尺感兴趣走 SetScaleformbtOK_Click
            if (frame.AppMode == AppMode.Preview)
            {
                // In Preview only the selected camera's window enters calibration, and nothing
                // happens without a selected camera.
                CamUi selectedCam = frame.SelectedCam;
                if (selectedCam == null) { return; }           //空

                FindControl(objectTool);
                FindControl(DocobjectTool);
                FindControl(tabPage);
                // The calibration form is created only when none exists or the old one was closed,
                // so repeated clicks reuse the open form. CalibrationSetting runs before Show.
                if (cf == null || cf.IsDisposed)
                {
                    cf = new CalibrationForm();
                    CalibrationSetting();
                    cf.Show(this);
                    // Places the form at the main form's lower right, using the form's own size,
                    // after Show has given it that size.
                    cf.Location = new Point(this.Width - cf.Width, this.Height - cf.Height);
                }
                // Function mode 0 with entity type Entity_Demarcate makes the next drawn line a
                // demarcation, which raises OnCreateDemarcate and OnDemarcateChanged.
                selectedCam.KoWnd.KoSetFunctionMode(0);
                selectedCam.KoWnd.KoSetEntityType((int)EntityType.Entity_Demarcate);
            }
            else
            {
                FindControl(objectTool);
                FindControl(DocobjectTool);
                FindControl(tabPage);
                if (cf == null || cf.IsDisposed)
                {
                    cf = new CalibrationForm();
                    CalibrationSetting();
                    cf.Show(this);
                    // In Doc mode the form is placed at fixed offsets of 764 by 347 from the main
                    // form's size instead of the calibration form's own size.
                    cf.Location = new Point(this.Width - 764, this.Height - 347);
                }
                // Every open document window, not only the selected one, is put into demarcate
                // mode.
                foreach (AxKoDraw item in wnds.KoWindows)
                {
                    item.KoSetFunctionMode(0);
                    item.KoSetEntityType((int)EntityType.Entity_Demarcate);
                }
            }
        }
        /// <summary>
        /// Validates the dialog input in order: empty length (message 73), empty width (74), then
        /// width outside 1..20 (76). Only when all pass is the scale applied and saved.
        /// </summary>
        private void SetScaleformbtOK_Click(object sender, EventArgs e)
        {
            //Doc模式下标尺设置 对标定感兴趣 走SetScaleformbtbiaoding_Click
            if (this.SetScaleform.txtLength.Text.ToString() == "")
                MsgFromIni2(73);
            else if (this.SetScaleform.txtWidth.Text.ToString() == "")
                MsgFromIni2(74);
            else if (int.Parse(SetScaleform.txtWidth.Text.ToString()) > 20 || int.Parse(SetScaleform.txtWidth.Text.ToString()) < 1)
                MsgFromIni2(76);
            else
            {
                // A leading dot gets a 0 in front, so ".5" becomes "0.5"; the saved text ss keeps
                // that zero.
                if (this.SetScaleform.txtLength.Text.ToString().Substring(0, 1) == ".")
                    this.SetScaleform.txtLength.Text = "0" + this.SetScaleform.txtLength.Text.ToString();
                string ss = SetScaleform.txtLength.Text.ToString();//显示的文本

                //  遇到小数引起的无法转float
                string px1 = this.SetScaleform.txtLength.Text.ToString();
                float rs;
                // The length is parsed by hand from its integer and fraction parts: "12.5" gives
                // 12 + 5/10^1 = 12.5, "1.05" gives 1 + 5/10^2 = 1.05, and "3." gives 3 because an
                // empty fraction counts as 0.
                if (!px1.Contains("."))
                {
                    rs = int.Parse(px1.ToString());
                }
                else
                {
                    string[] px2 = px1.Split('.');
                    #region render xiaoshu
                    int k2 = px2[1].Length;
                    int ls2 = int.Parse(px2[0].ToString());
                    int over2 = k2 == 0 ? 0 : int.Parse(px2[1].ToString());
                    // int.Parse on each part limits both the whole and the fractional digits to
                    // the int range.
                    rs = ls2 + over2 / (float)Math.Pow(10, k2);
                    #endregion
                }

                #region 调用
                // Length, unit index and width go to the target window with the same call sequence
                // in every mode: without an IP camera, MultipleScreen; with one, the selected
                // camera's window; in Doc mode, the selected document window.
                if (frame.AppMode == AppMode.Preview)
                {
                    if (this.IsIPCAM_mode == 0)
                    {
                        MultipleScreen.KoSetFloatParam(59, rs);
                        this.MultipleScreen.KoSetParam(63, 0, this.SetScaleform.cbScaleUnit.SelectedIndex);
                        this.MultipleScreen.KoSetParam(62, 0, int.Parse(SetScaleform.txtWidth.Text.ToString()));
                        // KoUpdateAllEntity(3) runs after the three parameters are set, so
                        // existing entities are updated with the new values.
                        this.MultipleScreen.KoUpdateAllEntity(3);

                        this.MultipleScreen.KoShowScale(1);//不重绘，直接更新
                    }
                    else
                    {
                        CamUi selectedCam = frame.SelectedCam;
                        if (selectedCam == null) { return; }           //空

                        selectedCam.KoWnd.KoSetFloatParam(59, rs);//缓存下次使用
                        selectedCam.KoWnd.KoSetParam(63, 0, this.SetScaleform.cbScaleUnit.SelectedIndex);
                        selectedCam.KoWnd.KoSetParam(62, 0, int.Parse(SetScaleform.txtWidth.Text.ToString()));
                        selectedCam.KoWnd.KoUpdateAllEntity(3);
                        selectedCam.KoWnd.KoShowScale(1);//不重绘，直接更新
                    }

                }
                else if (frame.AppMode == AppMode.Doc)
                {
                    wnds.KoWindows[wnds.SelectedWindowIndex].KoSetFloatParam(59, rs);//缓存下次使用
                    wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(63, 0, this.SetScaleform.cbScaleUnit.SelectedIndex);
                    wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(62, 0, int.Parse(SetScaleform.txtWidth.Text.ToString()));
                    wnds.KoWindows[wnds.SelectedWindowIndex].KoUpdateAllEntity(3);
                    wnds.KoWindows[wnds.SelectedWindowIndex].KoShowScale(1);//不重绘，直接更新
                }
                #endregion
                // Saves the checkbox, unit index, length text and width text to the same ini
                // section and keys that SetScaleFormInit reads; any failure while writing is
                // ignored.
                try
                {
                    #region v1.0.50 标尺文本设置应该存储以下参数
                    oTool.oLang.WritePrivateProfileString("ScaleParam", "ckbackdrop", this.SetScaleform.ckbackdrop.Checked.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");

                    oTool.oLang.WritePrivateProfileString("ScaleParam", "cbScaleUnit", this.SetScaleform.cbScaleUnit.SelectedIndex.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                    oTool.oLang.WritePrivateProfileString("ScaleParam", "ScaleLength", ss, AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");

                    oTool.oLang.WritePrivateProfileString("ScaleParam", "ScaleWidht", SetScaleform.txtWidth.Text.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                    #endregion
                }
                catch (Exception)
                { }
            }
        }
        /// <summary>
        /// Closes the scale dialog only if it exists and has not been disposed.
        /// </summary>
        private void SetScaleformbtCancel_Click(object sender, EventArgs e)
        {
            if (SetScaleform != null)
            {
                if (!SetScaleform.IsDisposed)
                {
                    SetScaleform.Close();
                }
            }
        }
        #region 拍照设置功能函数
        /// <summary>
        /// 拍照设置功能 初始化
        /// </summary>
        public void showformSetting()
        {
            // Prepares the two-sided snapshot dialog: styling and captions from the language ini,
            // then handler wiring. OK2 starts hidden, so the sequence always begins with the first
            // side.
            this.showform.Owner = this;
            this.showform.BackColor = this.BackColor;
            this.showform.ForeColor = this.ForeColor;
            this.showform.Label1.ForeColor = this.ForeColor;
            this.showform.Label1.BackColor = this.BackColor;
            this.showform.Font = frame.CurFont;
            this.showform.Text = this.Text;
            this.showform.Label1.Font = frame.CurFont;
            this.showform.Label1.Text = oLang.oReadLangFromIni("ShowMessageForm", "Text_Label777");

            this.showform.OK.Font = frame.CurFont;
            this.showform.OK.Text = oLang.oReadLangFromIni("ShowMessageForm", "Text_OK");
            this.showform.OK2.Font = frame.CurFont;
            this.showform.OK2.Text = oLang.oReadLangFromIni("ShowMessageForm", "Text_OK2");
            //添加为 手动拍单
            this.showform.ManualSingleClip.Font = frame.CurFont;
            this.showform.ManualSingleClip.Text = oLang.oReadLangFromIni("ShowMessageForm", "Text_ManualSingleClip");

            this.showform.OK2.Visible = false;
            // Each handler is removed before it is added, so calling showformSetting again leaves
            // a single subscription.
            this.showform.OK.Click -= new EventHandler(OK_Click);
            this.showform.OK.Click += new EventHandler(OK_Click);
            this.showform.OK2.Click -= new EventHandler(OK2_Click);
            this.showform.OK2.Click += new EventHandler(OK2_Click);
            //手动拍单
            this.showform.ManualSingleClip.CheckedChanged -= new EventHandler(ManualSingleClip_CheckedChanged);
            this.showform.ManualSingleClip.CheckedChanged += new EventHandler(ManualSingleClip_CheckedChanged);
            this.showform.FormClosing -= new FormClosingEventHandler(showform_FormClosing);
            this.showform.FormClosing += new FormClosingEventHandler(showform_FormClosing);

            // Visible resolution combos are disabled while the dialog is in use, so the snapshot
            // resolution cannot change between the two sides.
            if (videoAdj.CbPreviewRes.Visible)
            {
                videoAdj.CbPreviewRes.Enabled = false;
            }
            if (videoAdj.CbSnapRes.Visible)
            {
                videoAdj.CbSnapRes.Enabled = false;
            }
            // The camera starts in automatic edge checking with the SingleClip snapshot region.
            // frame.SelectedCam is used without a null check, so a camera must be selected before
            // this call.
            frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.Auto;
            frame.SelectedCam.SnapShotRegion = SnapShotRegion.SingleClip;
        }
        /// <summary>
        /// 设置手动拍单状态
        /// </summary>
        private void ManualSingleClip_CheckedChanged(object sender, EventArgs e)
        {
            // Manual mode routes system messages to the video handle and shows the hand cursor, as
            // rightMenu_Exit_Click does; unchecking returns to automatic edge checking.
            if (showform.ManualSingleClip.Checked)
            {
                frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.Manual;
                frame.SelectedCam.HwndSystemMsg = frame.SelectedCam.HwndVideo;
                frame.SelectedCam.CursorFunction = CursorFunction.Hand;
            }
            else
            {
                frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.Auto;
            }
        }
        /// <summary>
        /// 拍摄第一面照片
        /// </summary>
        private void OK_Click(object sender, EventArgs e)
        {
            // PDF is refused as the snapshot file type, and the dialog state is left unchanged.
            if (videoAdj.CbSnapFileType.SelectedItem.ToString() == ".pdf")
            {
                MsgFromIni2(18);
                return;
            }
            // OK is disabled while the shot runs and enabled again at the end, so a click during
            // the 300 ms pause and the sound does not start a second capture.
            this.showform.OK.Enabled = false;
            System.Threading.Thread.Sleep(300);
            if (videoAdj.CbSnapRes.SelectedItem != null)
            {
                frame.SelectedCam.SnapRes = videoAdj.CbSnapRes.SelectedItem.ToString();
            }
            // The first side is taken with the IdentityCard region, which OK2_Click keeps for the
            // second side.
            frame.SelectedCam.SnapShotRegion = SnapShotRegion.IdentityCard;

            if (File.Exists(".\\Res\\SnapVoice.wav"))
            {
                System.Media.SoundPlayer sp = new System.Media.SoundPlayer(Application.StartupPath + "\\Res\\SnapVoice.wav");
                // PlaySync blocks the UI thread until the shutter sound finishes, so the capture
                // happens after the sound.
                sp.PlaySync();
            }
            frame.SelectedCam.SnapShot();
            
            // After the first side the dialog offers OK2 and shows the prompt for the second side.
            this.showform.OK.Visible = false;
            this.showform.OK2.Visible = true;
            this.showform.Label1.Text = oLang.oReadLangFromIni("ShowMessageForm", "Text_Label888");

            this.showform.OK.Enabled = true;
        }
        /// <summary>
        /// 拍摄第二面照片
        /// </summary>
        private void OK2_Click(object sender, EventArgs e)
        {
            // The second side uses the current resolution selection and the region already set by
            // OK_Click.
            this.showform.OK2.Enabled = false;
            if (videoAdj.CbSnapRes.SelectedItem != null)
            {
                frame.SelectedCam.SnapRes = videoAdj.CbSnapRes.SelectedItem.ToString();
            }
            if (File.Exists(".\\Res\\SnapVoice.wav"))
            {
                System.Media.SoundPlayer sp = new System.Media.SoundPlayer(Application.StartupPath + "\\Res\\SnapVoice.wav");
                sp.PlaySync();
            }
            frame.SelectedCam.SnapShot();
            
            // After the second side the buttons swap back, so the next press of OK starts a new
            // pair.
            this.showform.Label1.Text = oLang.oReadLangFromIni("ShowMessageForm", "Text_Label999");
            this.showform.OK.Visible = true;
            this.showform.OK2.Visible = false;

            this.showform.OK2.Enabled = true;
        }
        #endregion
    }
}
