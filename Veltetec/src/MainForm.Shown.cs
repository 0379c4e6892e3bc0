/*
 * Runs the one-time setup of the main window when it is first shown, in a fixed order. It first
 * sets the window stage and reads fonts and ini settings. For one group of product names it then
 * restyles toolbars, menus and panels with a flat grey palette, and inserts three hosted editors
 * (line type, TeLineWidth, TeLineParent and a colour picker) into the drawing toolbar and menus.
 * After that it does product-specific start-up and launches the bottom-panel worker thread. It
 * ends by parsing the calibration text from the first window and filling cbSelectDiaoding with one
 * entry per distinct calibration name.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Newtonsoft.Json;
using Veltetec.oComponent;
using Veltetec.oTool;
using WindowsApplication1;
using Application = System.Windows.Forms.Application;
using Button = System.Windows.Forms.Button;
using Cursor = System.Windows.Forms.Cursor;
using DataGridView = System.Windows.Forms.DataGridView;
using Label = System.Windows.Forms.Label;
using File = System.IO.File;

namespace Veltetec
{
    /// <summary>
    /// 主窗口
    /// </summary>
    public partial class MainForm : KoPaLayoutForm, IMessageFilter
    {
        #region 窗口显示

        /// <summary>
        /// Handler for the form's Shown event. It is not guarded against running twice, so the -=
        /// before += pairs below keep a repeat run from attaching the same handler twice.
        /// </summary>
        private void MainForm_Shown(object sender, EventArgs e)
        {
            // The two nested ifs act as one AND: the stage becomes Demo only outside the designer
            // and only when frame.IsWindowNoShowOpenFail is false. Otherwise the stage keeps
            // whatever value it had.
            if (!DesignMode)
                if (!frame.IsWindowNoShowOpenFail)
                    WindowStage = WindowStage.Demo;
            // font_setup and ReadIniFile run before any styling, so everything below sees the
            // values they load.
            font_setup();
            ReadIniFile();
          
            #region 界面优化设置

            // Application.ProductName comes from the assembly's product attribute. The same
            // six-name list is tested again further down for the layout shift, so a product added
            // here should also be added there.
            if (Application.ProductName == "Pixit Pro" || Application.ProductName == "KoPa Pro" || Application.ProductName == "KoPa Capture" || Application.ProductName == "Micro Capture" ||
                Application.ProductName == "鑫丽维康" || Application.ProductName == "MelbeTor-O")
            {
                // Prefix of embedded resource names. Each image below is loaded by appending a
                // file name to it.
                var StrImgePath = "oTool.Resources.Pixit_Pro.";
                // btWorkingMode, btCameraSetting and btm_tools are configured the same way: a
                // 21x21 centred image, a light grey selected colour, the toolbar colour when
                // unselected, a darker grey for is_biangguan_Color, and one image for all four
                // states.
                btWorkingMode.isImage_Center = true;
                //设置图片居中
                btWorkingMode.isImage_size = new Size(21, 21);
                //设置图片大小
                btWorkingMode.isSelect_Color = Color.FromArgb(255, 217, 217, 217);
                //设置背景色
                btWorkingMode.isNo_Select_Color = m_Color_TopTools;
                // The default, hover, selected and disabled images are all the same resource, so
                // the button changes look only through its background colours.
                btWorkingMode.is_biangguan_Color = Color.FromArgb(255, 123, 123, 123);
                // Each assignment calls Rs.GetEmbeddedResourceImage separately, so this one image
                // is fetched four times.
                btWorkingMode.ImageDefault = Rs.GetEmbeddedResourceImage(StrImgePath + "microscope_64px.png");
                btWorkingMode.ImageOver = Rs.GetEmbeddedResourceImage(StrImgePath + "microscope_64px.png");
                btWorkingMode.ImageSelect = Rs.GetEmbeddedResourceImage(StrImgePath + "microscope_64px.png");
                btWorkingMode.ImageDisable = Rs.GetEmbeddedResourceImage(StrImgePath + "microscope_64px.png");

                // The working-mode button starts out as the selected tool.
                btWorkingMode.Selected = true;
                // Removing the handler before adding it means btWorkingMode_Click is attached
                // exactly once, even if this code runs again.
                btWorkingMode.Click -= btWorkingMode_Click;
                btWorkingMode.Click += btWorkingMode_Click;

                btCameraSetting.isImage_Center = true;
                //设置图片居中
                btCameraSetting.isImage_size = new Size(21, 21);
                //设置图片大小
                btCameraSetting.isSelect_Color = Color.FromArgb(255, 217, 217, 217);
                //设置背景色
                btCameraSetting.isNo_Select_Color = m_Color_TopTools;
                btCameraSetting.is_biangguan_Color = Color.FromArgb(255, 123, 123, 123);
                btCameraSetting.ImageDefault = Rs.GetEmbeddedResourceImage(StrImgePath + "horizontal_settings_mixer_64px.png");
                btCameraSetting.ImageOver = Rs.GetEmbeddedResourceImage(StrImgePath + "horizontal_settings_mixer_64px.png");
                btCameraSetting.ImageSelect = Rs.GetEmbeddedResourceImage(StrImgePath + "horizontal_settings_mixer_64px.png");
                btCameraSetting.ImageDisable = Rs.GetEmbeddedResourceImage(StrImgePath + "horizontal_settings_mixer_64px.png");

                // Same remove-then-add pattern, so btCameraSetting_Click stays attached once.
                btCameraSetting.Click -= btCameraSetting_Click;
                btCameraSetting.Click += btCameraSetting_Click;
                //测量设置工具点击
                btm_tools.isImage_Center = true;
                //设置图片居中
                btm_tools.isImage_size = new Size(21, 21);
                //设置图片大小
                btm_tools.isSelect_Color = Color.FromArgb(255, 217, 217, 217);
                //设置背景色
                cbMeasureUnit.BackColor = measureset.CblineType.BackColor = DoccbMeasureUnit.BackColor = Docmeasureset.CblineType.BackColor = Color.FromArgb(217, 217, 217);
                // Assigned after the combo box colours on the previous line. Only the order of
                // statements differs from the other two buttons; the settings are the same.
                btm_tools.isNo_Select_Color = m_Color_TopTools;
                btm_tools.is_biangguan_Color = Color.FromArgb(255, 123, 123, 123);
                btm_tools.ImageDefault = Rs.GetEmbeddedResourceImage(StrImgePath + "design_64px.png");
                btm_tools.ImageOver = Rs.GetEmbeddedResourceImage(StrImgePath + "design_64px.png");
                btm_tools.ImageSelect = Rs.GetEmbeddedResourceImage(StrImgePath + "design_64px.png");
                btm_tools.ImageDisable = Rs.GetEmbeddedResourceImage(StrImgePath + "design_64px.png");
                // btm_tools_Click is attached exactly once by the same pattern.
                btm_tools.Click -= btm_tools_Click;
                btm_tools.Click += btm_tools_Click;


                // The left panel of spEx3 gets a dark grey. Every strip below gets
                // m_Color_TopTools instead.
                spEx3.Panel1.BackColor = Color.FromArgb(64, 64, 64);
                plcb_image.BackColor = toolStripPanel1.BackColor = myToolStrip1.BackColor = myToolStrip2.BackColor =
                    myToolStrip3.BackColor = myToolStrip4.BackColor = myToolStrip5.BackColor = myToolStrip6.BackColor = m_Color_TopTools;
                // Hiding both upper tab toolbars and, below, tabBar and mnGlobaSet makes the menu
                // strip and the myToolStrip bars the only toolbars left in this layout.
                tabUpperToolbar.Visible = tabUpperToolbar1.Visible = false;
                // Every strip gets a MyMenuRender except myToolStrip2, which uses MyMenuRender2.
                toolStrip1.Renderer = new MyMenuRender();

                myToolStrip1.Renderer = new MyMenuRender();
                myToolStrip2.Renderer = new MyMenuRender2();
                myToolStrip3.Renderer = new MyMenuRender();
                myToolStrip4.Renderer = new MyMenuRender();
                myToolStrip5.Renderer = new MyMenuRender();
                myToolStrip6.Renderer = new MyMenuRender();
                mnGlobaSet.Visible = false;
                tabBar.Visible = false;
                //设置菜单字体颜色
                MenuFile.ForeColor = btEdit.ForeColor = btView.ForeColor = btAcquire.ForeColor = btProcess.ForeColor =
                    btMeasure.ForeColor = btReport.ForeColor = btAbort.ForeColor = toolStrip1.ForeColor =
                        btlayform.ForeColor = btsetup.ForeColor = M_Engish.ForeColor = M_French.ForeColor = M_China.ForeColor = M_Language.ForeColor = Color.Black;

                //设置菜单背景色
                MenuFile.BackColor = btEdit.BackColor = btView.BackColor = btAcquire.BackColor = btProcess.BackColor =
                    btMeasure.BackColor = btReport.BackColor = btAbort.BackColor = toolStrip1.BackColor =
                        btlayform.BackColor = btsetup.BackColor = M_Engish.BackColor = M_French.BackColor = M_China.BackColor = M_Language.BackColor = m_Color_TopTools;
                //设置菜单字体
                MenuFile.Font = frame.CurFont;
                // This and the following loops style only the direct DropDownItems of each
                // top-level menu. Items inside nested submenus keep their designer colours and
                // font.
                for (int i = 0; i < MenuFile.DropDownItems.Count; i++)
                {
                    MenuFile.DropDownItems[i].BackColor = m_Color_TopTools;
                    MenuFile.DropDownItems[i].ForeColor = Color.Black;
                    MenuFile.DropDownItems[i].Font = frame.CurFont;
                }
                btEdit.Font = frame.CurFont;
                for (int i = 0; i < btEdit.DropDownItems.Count; i++)
                {
                    btEdit.DropDownItems[i].BackColor = m_Color_TopTools;
                    btEdit.DropDownItems[i].ForeColor = Color.Black;
                    btEdit.DropDownItems[i].Font = frame.CurFont;
                }
                btView.Font = frame.CurFont;
                for (int i = 0; i < btView.DropDownItems.Count; i++)
                {
                    btView.DropDownItems[i].BackColor = m_Color_TopTools;
                    btView.DropDownItems[i].ForeColor = Color.Black;
                    btView.DropDownItems[i].Font = frame.CurFont;
                }
                btAcquire.Font = frame.CurFont;
                for (int i = 0; i < btAcquire.DropDownItems.Count; i++)
                {
                    btAcquire.DropDownItems[i].BackColor = m_Color_TopTools;
                    btAcquire.DropDownItems[i].ForeColor = Color.Black;
                    btAcquire.DropDownItems[i].Font = frame.CurFont;
                }
                btProcess.Font = frame.CurFont;
                for (int i = 0; i < btProcess.DropDownItems.Count; i++)
                {
                    btProcess.DropDownItems[i].BackColor = m_Color_TopTools;
                    btProcess.DropDownItems[i].ForeColor = Color.Black;
                    btProcess.DropDownItems[i].Font = frame.CurFont;
                }
                btMeasure.Font = frame.CurFont;
                for (int i = 0; i < btMeasure.DropDownItems.Count; i++)
                {
                    btMeasure.DropDownItems[i].BackColor = m_Color_TopTools;
                    btMeasure.DropDownItems[i].ForeColor = Color.Black;
                    btMeasure.DropDownItems[i].Font = frame.CurFont;
                }
                btReport.Font = frame.CurFont;
                for (int i = 0; i < btReport.DropDownItems.Count; i++)
                {
                    btReport.DropDownItems[i].BackColor = m_Color_TopTools;
                    btReport.DropDownItems[i].ForeColor = Color.Black;
                    btReport.DropDownItems[i].Font = frame.CurFont;
                }
                btlayform.Font = frame.CurFont;
                for (int i = 0; i < btlayform.DropDownItems.Count; i++)
                {
                    btlayform.DropDownItems[i].BackColor = m_Color_TopTools;
                    btlayform.DropDownItems[i].ForeColor = Color.Black;
                    btlayform.DropDownItems[i].Font = frame.CurFont;
                }
                btsetup.Font = frame.CurFont;
                for (int i = 0; i < btsetup.DropDownItems.Count; i++)
                {
                    btsetup.DropDownItems[i].BackColor = m_Color_TopTools;
                    btsetup.DropDownItems[i].ForeColor = Color.Black;
                    btsetup.DropDownItems[i].Font = frame.CurFont;
                }
                btAbort.Font = frame.CurFont;
                for (int i = 0; i < btAbort.DropDownItems.Count; i++)
                {
                    btAbort.DropDownItems[i].BackColor = m_Color_TopTools;
                    btAbort.DropDownItems[i].ForeColor = Color.Black;
                    btAbort.DropDownItems[i].Font = frame.CurFont;
                }
                // myToolStrip2 is a plain strip, so its Items are styled directly instead of
                // drop-down items.
                myToolStrip2.Font = frame.CurFont;
                for (int i = 0; i < myToolStrip2.Items.Count; i++)
                {
                    myToolStrip2.Items[i].BackColor = m_Color_TopTools;
                    myToolStrip2.Items[i].ForeColor = Color.Black;
                    myToolStrip2.Items[i].Font = frame.CurFont;
                }
                #region 修改测量图样控件的背景色、设置字体样式
                // The measurement panels take the form's own BackColor, not the grey used
                // elsewhere.
                panelEx3.BackColor = TabPicMes.BackColor = BackColor;
                // Only controls hosted directly in myToolStrip6 are recoloured to match the strip.
                foreach (Control item in myToolStrip6.Controls)
                {
                    item.BackColor = myToolStrip6.BackColor;
                }
                #endregion


                // mm_fontSetting reuses the document font handler DocBtSetFontSize_Click, attached
                // once by the remove-then-add pattern.
                mm_fontSetting.Click -= DocBtSetFontSize_Click;
                mm_fontSetting.Click += DocBtSetFontSize_Click;

                // A new line-type combo box is created on each run and stored in cmbLineType,
                // replacing any earlier instance.
                cmbLineType = new ComboBoxExLineX();
                cmbLineType.DropDownStyle = ComboBoxStyle.DropDownList;
                cmbLineType.FlatStyle = FlatStyle.Popup;
                // The change handler is removed before any items are added and before
                // SelectedIndex is set. It is re-attached only after the combo is placed in the
                // toolbar, so the initial selection of 0 does not run
                // DocdrawsetCblineType_SelectedIndexChanged.
                cmbLineType.SelectedIndexChanged -= DocdrawsetCblineType_SelectedIndexChanged;
                cmbLineType.Text = oLang.oReadLangFromIni("measureset", "Text_lblinetype");
                // Five placeholder items, all the value 0. With DrawMode set to OwnerDrawFixed,
                // what each row shows comes from cmbLineType_DrawItem rather than from the item
                // values.
                for (int i = 0; i < 5; i++)
                    cmbLineType.Items.Add(0);
                cmbLineType.DrawMode = DrawMode.OwnerDrawFixed;
                cmbLineType.DrawItem += cmbLineType_DrawItem;
                // Safe here because the five items already exist. With an empty list, setting
                // index 0 would throw.
                cmbLineType.SelectedIndex = 0;


                // Inserting at index 1 places the combo right after the first item of
                // myToolStrip6.
                var ct1 = new ToolStripControlHost(cmbLineType);
                myToolStrip6.Items.Insert(1, ct1);
                cmbLineType.SelectedIndexChanged += DocdrawsetCblineType_SelectedIndexChanged;
                // A slider limited to 1..10. Its value, font, size and fore colour are copied from
                // the document panel's TeLineWidth so the two start in step.
                TeLineWidth = new TrackEditBarEx();
                // The value-changed handler is detached while the value is copied and attached
                // again afterwards, so the copy does not fire
                // DocmeasuresetTeLineWidth_ValueChaned.
                TeLineWidth.TrackValueChaned -= DocmeasuresetTeLineWidth_ValueChaned;
                TeLineWidth.Max = 10;
                TeLineWidth.Min = 1;
                TeLineWidth.Value = Docmeasureset.TeLineWidth.Value;
                TeLineWidth.Font = Docmeasureset.TeLineWidth.Font;
                TeLineWidth.Width = Docmeasureset.TeLineWidth.Width;
                TeLineWidth.Height = Docmeasureset.TeLineWidth.Height;
                TeLineWidth.ForeColor = Docmeasureset.TeLineWidth.ForeColor;
                TeLineWidth.BackColor = Color.FromArgb(255, 217, 217, 217);
                TeLineWidth.TrackValueChaned += DocmeasuresetTeLineWidth_ValueChaned;
                var ct2 = new ToolStripControlHost(TeLineWidth);
                // Inserted at index 0, so the slider sits above any designer items in the
                // mm_lineWidth drop-down.
                mm_lineWidth.DropDownItems.Insert(0, ct2);


                // Same construction as TeLineWidth but with a 0..100 range, copying from
                // Docmeasureset.TeLineParent and inserted at the top of mm_LinePirlt.
                TeLineParent = new TrackEditBarEx();
                TeLineParent.TrackValueChaned -= DocmeasuresetTeLineParent_ValueChaned;
                TeLineParent.Max = 100;
                TeLineParent.Min = 0;
                TeLineParent.Value = Docmeasureset.TeLineParent.Value;
                TeLineParent.Font = Docmeasureset.TeLineParent.Font;
                TeLineParent.Width = Docmeasureset.TeLineParent.Width;
                TeLineParent.Height = Docmeasureset.TeLineParent.Height;
                TeLineParent.ForeColor = Docmeasureset.TeLineParent.ForeColor;
                TeLineParent.BackColor = Color.FromArgb(255, 217, 217, 217);
                TeLineParent.TrackValueChaned += DocmeasuresetTeLineParent_ValueChaned;
                var ct3 = new ToolStripControlHost(TeLineParent);
                mm_LinePirlt.DropDownItems.Insert(0, ct3);

                // The colour picker takes its width, height and fore colour from
                // Docmeasureset.TeLineParent, not from ccColor. Only its font comes from ccColor.
                LineColor = new ColorControl();
                LineColor.SelectedColorIndexChanged -= DocmeasuresetccColor_ColorChanged;
                LineColor.Font = Docmeasureset.ccColor.Font;
                LineColor.Width = Docmeasureset.TeLineParent.Width;
                LineColor.Height = Docmeasureset.TeLineParent.Height;
                LineColor.Iswinform = true;
                // The picker is handed this form and its window handle. Reading Handle creates the
                // handle if it does not exist yet, which it already does once the form is shown.
                LineColor.hand = Handle;
                LineColor.syform = this;
                LineColor.IstoolStripButton1 = false;
                LineColor.ForeColor = Docmeasureset.TeLineParent.ForeColor;
                LineColor.BackColor = Color.FromArgb(255, 217, 217, 217);
                // LineColor_MouseEnter and DocmeasuresetccColor_ColorChanged are each attached
                // once via remove-then-add.
                LineColor.MouseEnter -= LineColor_MouseEnter;
                LineColor.MouseEnter += LineColor_MouseEnter;
                LineColor.SelectedColorIndexChanged += DocmeasuresetccColor_ColorChanged;
                var ct4 = new ToolStripControlHost(LineColor);
                mm_lineColor.DropDownItems.Insert(0, ct4);
                // One light grey shared by the side panels, labels, result boxes and tab pages
                // below. The value equals the isSelect_Color used on the buttons.
                var operationColor = Color.FromArgb(255, 217, 217, 217);
                lvDoc.BackColor = operationColor;
                tabPage.BackColor =
                    spEx2.BackColor =
                        measureset.BackColor =
                            Docmeasureset.BackColor =
                                videoParam.BackColor =
                                videoAdj.BackColor =
                                    operationColor;
                panelEx2.BackColor =
                    lbbiaoding.BackColor =
                        lbSle.BackColor =
                            lbmest.BackColor =
                                lbbiaodingdanwei.BackColor =
                                    lbDocbiaoding.BackColor =
                                        lbDocbiaodingdanwei.BackColor = operationColor;
                tbResult.BackColor =
                    measure.BackColor =
                        pictureBox2.BackColor =
                            btResLock.BackColor = operationColor;
                // These group boxes keep the form's fore colour and get only the grey background.
                G3_fw_mode_GBox.ForeColor = ck_hdr.ForeColor = G3_WBfanWeiBox.ForeColor = ForeColor;
                G3_fw_mode_GBox.BackColor = G3_WBfanWeiBox.BackColor = ck_hdr.BackColor = operationColor;


                // Tab pages do not inherit the TabControl's BackColor, so each page is set one by
                // one.
                for (int i = 0; i < tabPage.TabPages.Count; i++)
                {
                    tabPage.TabPages[i].BackColor = operationColor;
                }
                for (int i = 0; i < TabPicMes.TabPages.Count; i++)
                {
                    TabPicMes.TabPages[i].BackColor = operationColor;
                }
                // Both splitters leave 196 pixels: spEx1 for its first panel and spEx3 for the
                // remainder. For example, a form 1280 wide gives spEx3 a distance of 1280 - 196 -
                // 196 = 888.
                spEx1.SplitterDistance = 196;
                spEx3.SplitterDistance = Width - spEx1.SplitterDistance - 196;

                // Repaints once the restyled branch finishes. The call after the region repaints
                // for every product.
                Refresh();
            }
            #endregion
            Refresh();
            // InitVariable runs after styling. The first-run flag is then cleared so later code
            // sees the software as already started.
            InitVariable();
            frame.IsFirstRunSoftware = false;
            // ChangDemarcateUnitName is called for every product except EduSkan.
            if (Application.ProductName != "EduSkan")
                ChangDemarcateUnitName();
            if (Application.ProductName == "Proscope Capture") ProScopeButtonTimer.Start();
            if (Application.ProductName == "GlassQM")

            {
                // Calibration data is loaded before the password value is read.
                GetCalibrationData();
                try
                {
                    // The value is read from
                    // <SettingIniFilePath>\setting\app\<AppProductName>.ini, section
                    // AppProductName, key GlassQMword. A blank result is replaced by a fixed
                    // default.
                    GlassQMPassWordVaule = oLang.oReadStringFromIni(frame.AppProductName, "GlassQMword", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                    // Any exception from the read is swallowed, so GlassQMPassWordVaule keeps its
                    // earlier value and start-up continues.
                    if (GlassQMPassWordVaule == "")
                        GlassQMPassWordVaule = "CHANGE_ME";
                }
                catch (Exception)
                {
                }
            }
            // Puts tabBar behind its sibling controls in the z-order.
            tabBar.SendToBack();

            if (Application.ProductName == "PTI Micro Capture" || Application.ProductName == "JossCam")
            {
                // Only when no camera is selected yet does the form try the wireless camera. A
                // camera that is already set is left alone.
                if (frame.SelectedCam == null)
                {
                    // A large red status label is shown, and Refresh paints it right away. The
                    // connection below runs on the UI thread, so the label would not appear
                    // otherwise.
                    lbWiFiConond.Font = new Font(frame.CurFont.Name, 18);
                    lbWiFiConond.ForeColor = Color.Red;
                    lbWiFiConond.Text = oLang.oReadLangFromIni("VideoAdj", "Text_ckWireless") + "...";
                    lbWiFiConond.Visible = true;
                    Refresh();
                    // The handler is detached while "WiFiCamera" is chosen, so choosing it does
                    // not trigger the handler. The handler is then called once directly, with
                    // cbVideoDevice as sender and null event args, which gives exactly one
                    // connection attempt.
                    frame.camUiCtl.cbUvcEnum.SelectionChangeCommitted -= cbUvcEnum_SelectionChangeCommitted;
                    frame.camUiCtl.cbUvcEnum.SelectedItem =(object) "WiFiCamera";
                    frame.camUiCtl.cbUvcEnum.SelectionChangeCommitted += cbUvcEnum_SelectionChangeCommitted;
                    cbUvcEnum_SelectionChangeCommitted(cbVideoDevice, null);
                    // The label is hidden only after the direct call returns, whatever its
                    // outcome.
                    lbWiFiConond.Visible = false;
                }
            }
            // The null check keeps plBottom_timeer from starting on a second thread. IsBackground
            // lets the process exit without waiting for the thread.
            if (oThreadPlBotton == null)
            {
                oThreadPlBotton = new Thread(plBottom_timeer);
                oThreadPlBotton.IsBackground = true;
                oThreadPlBotton.Start();
            }
            if (Application.ProductName == "Pixit Pro" || Application.ProductName == "KoPa Pro" ||
                Application.ProductName == "KoPa Capture" || Application.ProductName == "Micro Capture" ||
                Application.ProductName == "鑫丽维康" || Application.ProductName == "MelbeTor-O")
            {
                // For the same product list as the styling branch, several parameter controls are
                // moved 10 pixels left. videoParam is also moved 5 pixels up.
                var sizeLength = 10;
                videoParam.Location = new Point(videoParam.Location.X - sizeLength, videoParam.Location.Y-5);
                SSHDK_VideoPram.Location = new Point(SSHDK_VideoPram.Location.X - sizeLength, SSHDK_VideoPram.Location.Y);
                measure.Location = new Point(measure.Location.X - sizeLength, measure.Location.Y);
                lbbiaodingdanwei.Location = new Point(lbbiaodingdanwei.Location.X - sizeLength, lbbiaodingdanwei.Location.Y);
                cbMeasureUnit.Location = new Point(cbMeasureUnit.Location.X - sizeLength, cbMeasureUnit.Location.Y);
                measureset.Location = new Point(measureset.Location.X - sizeLength, measureset.Location.Y);
                //修改布局位置
                panelEx3.Width = tabMacpic.Width = spEx3.Panel2.Width;
                panelEx3.Height = tabMacpic.Height;
                tabMacpic.Location = new Point(0,0);
                
            }
            // Parameters are applied before the calibration list is built.
            SetAllParameters();
            // The calibration text comes from the first window in wnds.KoWindows. Its lines are
            // separated by '\n' and its fields by commas.
            strDemarcate = wnds.KoWindows[0].KoGetDemarcate();
            if (strDemarcate != "")
            {
                //读取Kolong.txt中的标定记录，将标定记录信息放入到下拉列表框中
                var strsLine = strDemarcate.Split('\n');

                // The first line holds an index and a scale value. The lines after it are the
                // calibration records.
                string[] strItems = strsLine[0].Split(',');
                int num;
                var demarcateValue = "";
                string[] strFistorNum;
                string[] substrings;
                var railScale = 0f;
                int precisionNum;
                int n1;
                int n2;
                // int.Parse throws if the first field is not an integer, and the exception ends
                // this handler.
                var firstIndex = int.Parse(strItems[0]);
                //标定值，如68.56
                if (!strItems[1].Contains("."))
                    railScale = int.Parse(strItems[1]);
                else
                {
                    // The scale is rebuilt from its integer and fraction parts. "68.56" gives 68 +
                    // 56/10^2 = 68.56, and "68.05" gives 68 + 5/10^2 = 68.05, because the digit
                    // count rather than the parsed value sets the divisor.
                    demarcateValue = strItems[1];
                    substrings = demarcateValue.Split('.');
                    precisionNum = substrings[1].Length;
                    n1 = int.Parse(substrings[0]);
                    n2 = int.Parse(substrings[1]);
                    railScale = n1 + (n2/(float) Math.Pow(10, precisionNum));
                }
                for (num = 1; num < strsLine.Length - 1; num++)
                {
                    // Each record needs at least nine comma-separated fields, because index 8 is
                    // read. Fields 6 and 7 are not used.
                    strFistorNum = strsLine[num].Split(',');
                    var demarcate = strFistorNum[0];
                    var strIndex = num.ToString();
                    var strMeasureUnit = strFistorNum[1];
                    // The magnification is passed through StringToFloat and turned back into text,
                    // so its format follows float.ToString.
                    var strMagnification = StringToFloat(strFistorNum[2]).ToString();
                    var strObject = strFistorNum[3];
                    var strDemarcateUnit = strFistorNum[4];
                    // Field 4 is a numeric unit code mapped to a unit name. A code outside 0..5
                    // leaves the raw text unchanged, and a non-numeric code makes Int32.Parse
                    // throw.
                    switch (Int32.Parse(strFistorNum[4]))
                    {
                        case 0://毫米
                            strDemarcateUnit = "mm";
                            break;
                        case 1://厘米
                            strDemarcateUnit = "cm";
                            break;
                        case 2://英寸
                            strDemarcateUnit = "inch";
                            break;
                        case 3://微米
                            strDemarcateUnit = "μm";
                            break;
                        case 4://mil
                            strDemarcateUnit = "mil";
                            break;
                        case 5://thou
                            strDemarcateUnit = "thou";
                               break;
                    }
                    var strTime = strFistorNum[5];
                    var strPrecisionNumber = strFistorNum[8];
                    var aRow = new object[9];
                    aRow[0] = demarcate;
                    aRow[1] = strTime;
                    aRow[2] = strMagnification;
                    aRow[3] = strMeasureUnit;
                    aRow[4] = strDemarcateUnit;
                    aRow[7] = strPrecisionNumber;
                    aRow[8] = strObject;
                      // A name counts as already listed when it equals the text before the first
                      // '_' of an existing entry. Only the first record for each calibration name
                      // is added, as "name_time".
                      bool bexit = false;
                        for (int i = 0; i < cbSelectDiaoding.Items.Count; i++)
                        {
                            string str = cbSelectDiaoding.Items[i].ToString();
                            string[] temp = str.Split('_');
                            if (temp[0].ToString() == demarcate.ToString())
                            {
                                bexit = true;
                                break;
                            }
                        }
                    if (!bexit)
                        cbSelectDiaoding.Items.Add(demarcate.ToString() + "_" + strTime.ToString());
                }
                // The handler is detached while the last entry is selected, so
                // cbSelectDiaoding_SelectedIndexChanged does not fire during start-up. If no
                // entries were added, the index becomes -1, which clears the selection.
                cbSelectDiaoding.SelectedIndexChanged -= cbSelectDiaoding_SelectedIndexChanged;
                cbSelectDiaoding.SelectedIndex = cbSelectDiaoding.Items.Count - 1;
                cbSelectDiaoding.SelectedIndexChanged += cbSelectDiaoding_SelectedIndexChanged;
            }

            #endregion  
        }
    }
}
