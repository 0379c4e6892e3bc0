/*
 * Adds three kinds of behaviour to the main form: a popup for editing one measuring or drawing
 * entity, a text-colour preview toggle in document mode, and the switch of the main window into
 * the document photo page. OneMeasuringShowForm maps an entity type code to a localized tooltip,
 * then creates and positions the settings form. OnRunDocPage runs InitDocPageUI, closes other
 * popups and syncs the split-screen selector with wnds.ScreenNumber. It then restores the
 * measurement result text and re-enables compass input on the visible windows. The methods share
 * the frame, wnds and tbResult state with the rest of MainForm.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Ports;
using System.Net.Sockets;
using System.Timers;
using System.Windows.Forms;
using AxKoDrawLib;
using FloatingToolStrip;
using Microsoft.Win32;
using System.Net.NetworkInformation;
using Veltetec.oComponent;
using Veltetec.oTool;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter

    {

        /// <summary>
        /// Opens the per-entity settings popup at a screen point, unless one is already open and
        /// not disposed. The entity id and the two type flags are written before that check. So a
        /// second call while the popup is open still changes m_nEntityId, Is_drawTool_ and
        /// Is_Text_, but shows no new window.
        /// </summary>
        public void OneMeasuringShowForm(int entityId,int entityType ,int screenX,int screenY )
        {
            // Stored before any check, so the id is updated even when the type is unknown or no
            // popup is created.
            m_nEntityId = entityId;

            //触发弹出单个工具更改窗口，默认为非绘图工具
            Is_drawTool_ = false;
            // Both flags are reset on every call, so a later case sets them only for drawing tools
            // and for text.
            Is_Text_ = false;
            //当前有长度把窗口为空或者已经被销毁，就创建
            if (OneMeasuringToolSettingsform == null || OneMeasuringToolSettingsform.IsDisposed)
            {
                // Stays false for any entity type code not listed below, and then no form is
                // created.
                bool isFormImplemented = false;
                // Filled from the language ini: measuring tools read section "measure" and drawing
                // tools read section "drawTool", each with its own button key.
                string tooltipText = "";
                // Codes 48 to 59, 83 and 85 to 91 are measuring entities, which leave Is_drawTool_
                // false. The remaining listed codes are drawing entities, which set it true. Keys
                // do not always follow code order: 57 and 91 both use ToolTipText_bt9.
                switch (entityType)
                {
                    case 48://圆形工具
                        isFormImplemented = true;
                        tooltipText = oLang.oReadLangFromIni("measure", "ToolTipText_bt1");
                        break;
                    case 49://线间距
                        isFormImplemented = true;
                        tooltipText = oLang.oReadLangFromIni("measure", "ToolTipText_bt5");
                        break;
                    case 50://垂线
                        isFormImplemented = true;
                        tooltipText = oLang.oReadLangFromIni("measure", "ToolTipText_bt12");
                        break;
                    case 51://角度
                        isFormImplemented = true;
                        tooltipText = oLang.oReadLangFromIni("measure", "ToolTipText_bt13");
                        break;
                    case 52://枪管
                        isFormImplemented = true;
                        tooltipText = oLang.oReadLangFromIni("measure", "ToolTipText_bt7");
                        break;
                    case 53://直线
                        isFormImplemented = true;
                        tooltipText = oLang.oReadLangFromIni("measure", "ToolTipText_bt6");
                        break;
                    case 54://坐标
                        isFormImplemented = true;
                        tooltipText = oLang.oReadLangFromIni("measure", "ToolTipText_bt4");
                        break;
                    case 55://四边形
                        isFormImplemented = true;
                        tooltipText = oLang.oReadLangFromIni("measure", "ToolTipText_bt0");
                        break;
                    case 56://多边形
                        isFormImplemented = true;
                        tooltipText = oLang.oReadLangFromIni("measure", "ToolTipText_bt10");
                        break;
                    case 57://手绘
                        isFormImplemented = true;
                        tooltipText = oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                        break;
                    case 58://红外线
                        isFormImplemented = true;
                        tooltipText = oLang.oReadLangFromIni("measure", "ToolTipText_bt16");
                        break;
                    case 59://点
                        isFormImplemented = true;
                        tooltipText = oLang.oReadLangFromIni("measure", "ToolTipText_bt2");
                        break;
                    case 83://椭圆工具
                        isFormImplemented = true;
                        tooltipText = oLang.oReadLangFromIni("measure", "ToolTipText_bt8");
                        break;
                    case 85://O框
                        isFormImplemented = true;
                        tooltipText = oLang.oReadLangFromIni("measure", "ToolTipText_bt15");
                        break;
                    case 86://C框
                        isFormImplemented = true;
                        tooltipText = oLang.oReadLangFromIni("measure", "ToolTipText_bt14");
                        break;
                    case 87://五角型
                        isFormImplemented = true;
                        tooltipText = oLang.oReadLangFromIni("measure", "ToolTipText_bt19");
                        break;
                    case 88://折线工具
                        isFormImplemented = true;
                        tooltipText = oLang.oReadLangFromIni("measure", "ToolTipText_bt18");
                        break;
                    case 89://三角形
                        isFormImplemented = true;
                        tooltipText = oLang.oReadLangFromIni("measure", "ToolTipText_bt17");
                        break;
                    case 90://任意点
                        isFormImplemented = true;
                        tooltipText = oLang.oReadLangFromIni("measure", "ToolTipText_bt3");
                        break;
                    case 91://开放曲线工具
                        isFormImplemented = true;
                        tooltipText = oLang.oReadLangFromIni("measure", "ToolTipText_bt9");
                        break;
                    //绘图工具
                    case 1://圆弧工具
                        isFormImplemented = true;
                        Is_drawTool_ = true;
                        tooltipText = oLang.oReadLangFromIni("drawTool", "ToolTipText_bt1");
                        break;
                    case 14://椭圆工具
                        isFormImplemented = true;
                        Is_drawTool_ = true;
                        tooltipText = oLang.oReadLangFromIni("drawTool", "ToolTipText_bt3");
                        break;
                    case 15://圆形工具
                        isFormImplemented = true;
                        Is_drawTool_ = true;
                        tooltipText = oLang.oReadLangFromIni("drawTool", "ToolTipText_bt2");
                        break;
                    case 16://正方形
                        isFormImplemented = true;
                        Is_drawTool_ = true;
                        tooltipText = oLang.oReadLangFromIni("drawTool", "ToolTipText_bt4");
                        break;
                    case 40://五角型
                        isFormImplemented = true;
                        Is_drawTool_ = true;
                        tooltipText = oLang.oReadLangFromIni("drawTool", "ToolTipText_bt5");
                        break;
                    case 12://三角型
                        isFormImplemented = true;
                        Is_drawTool_ = true;
                        tooltipText = oLang.oReadLangFromIni("drawTool", "ToolTipText_bt6");
                        break;
                    case 4://任意线
                        isFormImplemented = true;
                        Is_drawTool_ = true;
                        tooltipText = oLang.oReadLangFromIni("drawTool", "ToolTipText_bt7");
                        break;
                    case 17://长方形
                        isFormImplemented = true;
                        Is_drawTool_ = true;
                        tooltipText = oLang.oReadLangFromIni("drawTool", "ToolTipText_bt10");
                        break;
                    case 18://直线
                        isFormImplemented = true;
                        Is_drawTool_ = true;
                        tooltipText = oLang.oReadLangFromIni("drawTool", "ToolTipText_bt13");
                        break;
                    case 21://枪管
                        isFormImplemented = true;
                        Is_drawTool_ = true;
                        tooltipText = oLang.oReadLangFromIni("drawTool", "ToolTipText_bt15");
                        break;
                    case 7://任意形状
                        isFormImplemented = true;
                        Is_drawTool_ = true;
                        tooltipText = oLang.oReadLangFromIni("drawTool", "ToolTipText_bt16");
                        break;
                    case 22://O框
                        isFormImplemented = true;
                        Is_drawTool_ = true;
                        tooltipText = oLang.oReadLangFromIni("drawTool", "ToolTipText_bt17");
                        break;
                    case 19://垂线
                        isFormImplemented = true;
                        Is_drawTool_ = true;
                        tooltipText = oLang.oReadLangFromIni("drawTool", "ToolTipText_bt18");
                        break;
                    case 8://多边形
                        isFormImplemented = true;
                        Is_drawTool_ = true;
                        tooltipText = oLang.oReadLangFromIni("drawTool", "ToolTipText_bt19");
                        break;
                    case 24://坐标自动
                        isFormImplemented = true;
                        Is_drawTool_ = true;
                        tooltipText = oLang.oReadLangFromIni("drawTool", "ToolTipText_bt20");
                        break;
                    case 25://坐标手动
                        isFormImplemented = true;
                        Is_drawTool_ = true;
                        tooltipText = oLang.oReadLangFromIni("drawTool", "ToolTipText_bt21");
                        break;
                    case 33://十字线
                        isFormImplemented = true;
                        Is_drawTool_ = true;
                        tooltipText = oLang.oReadLangFromIni("drawTool", "ToolTipText_bt22");
                        break;
                    case 26://椭圆框
                        isFormImplemented = true;
                        Is_drawTool_ = true;
                        tooltipText = oLang.oReadLangFromIni("drawTool", "ToolTipText_bt23");
                        break;
                    case 28://C框
                        isFormImplemented = true;
                        Is_drawTool_ = true;
                        tooltipText = oLang.oReadLangFromIni("drawTool", "ToolTipText_bt24");
                        break;
                    case 29://组合1
                        isFormImplemented = true;
                        Is_drawTool_ = true;
                        tooltipText = oLang.oReadLangFromIni("drawTool", "ToolTipText_bt25");
                        break;
                    case 32://正弦曲线
                        isFormImplemented = true;
                        Is_drawTool_ = true;
                        tooltipText = oLang.oReadLangFromIni("drawTool", "ToolTipText_bt26");
                        break;
                    case 30://组合2
                        isFormImplemented = true;
                        Is_drawTool_ = true;
                        tooltipText = oLang.oReadLangFromIni("drawTool", "ToolTipText_bt27");
                        break;
                    case 38://平行线
                        isFormImplemented = true;
                        Is_drawTool_ = true;
                        tooltipText = oLang.oReadLangFromIni("drawTool", "ToolTipText_bt28");
                        break;
                    case 35://斜方型
                        isFormImplemented = true;
                        Is_drawTool_ = true;
                        tooltipText = oLang.oReadLangFromIni("drawTool", "ToolTipText_bt29");
                        break;
                    case 39://角度
                        isFormImplemented = true;
                        Is_drawTool_ = true;
                        tooltipText = oLang.oReadLangFromIni("drawTool", "ToolTipText_bt30");
                        break;
                    case 36://任意点
                        isFormImplemented = true;
                        Is_drawTool_ = true;
                        tooltipText = oLang.oReadLangFromIni("drawTool", "ToolTipText_bt31");
                        break;
                    case 31://动态框
                        isFormImplemented = true;
                        Is_drawTool_ = true;
                        tooltipText = oLang.oReadLangFromIni("drawTool", "ToolTipText_bt32");
                        break;
                    case 34://水平线
                        isFormImplemented = true;
                        Is_drawTool_ = true;
                        tooltipText = oLang.oReadLangFromIni("drawTool", "ToolTipText_bt33");
                        break;
                    case 27://菱形
                        isFormImplemented = true;
                        Is_drawTool_ = true;
                        tooltipText = oLang.oReadLangFromIni("drawTool", "ToolTipText_bt34");
                        break;
                    case 37://垂直线
                        isFormImplemented = true;
                        Is_drawTool_ = true;
                        tooltipText = oLang.oReadLangFromIni("drawTool", "ToolTipText_bt35");
                        break;
                    // Text is the only case that sets both Is_drawTool_ and Is_Text_.
                    case 9://文字
                        isFormImplemented = true;
                        Is_drawTool_ = true;
                        Is_Text_ = true;
                        tooltipText = oLang.oReadLangFromIni("drawTool", "");
                        break;
                }
                //判断工具内容是否实现
                if (isFormImplemented)
                {
                    // A new instance is built only on this path, so the popup is a single shared
                    // instance held in OneMeasuringToolSettingsform.
                    OneMeasuringToolSettingsform = new OneMeasuringToolSettingsForm();
                    // Runs after construction and before Show, so the form is set up before it
                    // first appears.
                    OneMeasuringToolSettingsFormInit();//初始化子窗口
                    // The window is moved 10 pixels up and left of the click so the cursor falls
                    // inside it. For example, a click at (500, 300) gives a top-left corner of
                    // (490, 290).
                    OneMeasuringToolSettingsform.Location = new System.Drawing.Point(screenX - 10, screenY - 10);//打开左上角角点位置，并且窗口在原点不动留10各像素用于鼠标激活
                    OneMeasuringToolSettingsform.Show();
                }
            }
        }





        #region 色彩平衡 明暗 文档
        /// <summary>
        /// Previews a text-colour curve on the current document image when the checkbox changes. It
        /// does nothing if the selected window has no file path.
        /// </summary>
        private void CkDoctextCorler_CheckedChanged(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(frame.CurFilePath[wnds.SelectedWindowIndex]))
                return;
            // The curve value comes from the product's ini file under
            // settingspath\setting\app\<AppProductName>.ini, section CktextCorlerValue, key
            // DefaultCorlerValue.
            string str = oLang.oReadStringFromIni("CktextCorlerValue", "DefaultCorlerValue", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
            if (DocvideoAdj.CktextCorler.Checked)
            {
                // Int32.Parse throws if the ini value is missing or not numeric. The later byte
                // cast keeps only the low 8 bits in an unchecked context, so 300 would become 44.
                int txtcker = Int32.Parse(str);
                // Applied as a preview only. The checked state passes the ini value and the
                // unchecked state passes 0, with all other arguments the same.
                PicColorCurves(0, 0, 255, 255, (byte)txtcker, 7, 1, false, EffectApplyType.EffectApplyType_Preview);
                // Set only when the preview is turned on; unchecking does not reset it.
                run = true;
            }
            else if (!DocvideoAdj.CktextCorler.Checked)
            {
                PicColorCurves(0, 0, 255, 255, 0, 7, 1, false, EffectApplyType.EffectApplyType_Preview);
            }
        }
        #endregion

        #region 文档拍照的双屏和其他方法
        private void OnSplitScreenDoc()
        {
           
        }

        /// <summary>
        /// 打开文档拍照页面
        /// </summary>
        /// <param name="frame"></param>
        private void OnRunDocPage(FrameClass frame)
        {
            
            // Switches the main form into the document photo page. The parameter frame and the
            // field this.frame are used side by side here, so a change to one call site must keep
            // them the same object or accept the difference.
            frame.IsDocToVideo = true;

            // Hides the calculation tool on the selected camera's window. Both the camera and its
            // KoWnd are checked for null first.
            if (this.frame.SelectedCam != null)
                if (this.frame.SelectedCam.KoWnd != null)
                    this.frame.SelectedCam.KoWnd.KoShowCalcTool(0);

            // UI setup runs before the popups are closed and before the split-screen index is set.
            InitDocPageUI(frame);

            // Closes the two other popup forms if they are still open, so they do not stay over
            // the document page.
            if (cf != null)
                if (!cf.IsDisposed)
                    cf.Close();

            if (showform != null)
                if (!showform.IsDisposed)
                    showform.Close();


            // Setting the index here raises SplitDocScreen_SelectedIndexChanged while the handler
            // is still attached, so the split logic runs once for layout 0. The switch below then
            // sets the final index with the handler detached.
            DoctheLowerToolbar.SplitDocScreen.SelectedIndex = 0;//调用了下面的事件。
 
 if (this.frame.SelectedCam != null)
                if (this.frame.SelectedCam.KoWnd != null)
                {
                    // Compass input is switched off on the selected camera window here. The loop
                    // at the end of this method switches it back on for every visible window.
                    this.frame.SelectedCam.KoWnd.KoAllowRecvCompasses(0);
                }

            wnds.BindWindow = true;

                // Maps the window count to the selector index: 1 to 0, 2 to 1, 4 to 2. Any other
                // count leaves the index at 0 from the earlier assignment.
                switch (wnds.ScreenNumber)
                {
                    case 1:
                        // The handler is detached around each assignment, so only the selector
                        // display changes and the split logic is not run again.
                        DoctheLowerToolbar.SplitDocScreen.SelectedIndexChanged -= SplitDocScreen_SelectedIndexChanged;
                        DoctheLowerToolbar.SplitDocScreen.SelectedIndex = 0;//横排
                        DoctheLowerToolbar.SplitDocScreen.SelectedIndexChanged += SplitDocScreen_SelectedIndexChanged;

                        //单屏显示提拉按钮
                        btNextPicture.Visible = btPrePictrue.Visible = true;
                        break;
                    case 2:
                        DoctheLowerToolbar.SplitDocScreen.SelectedIndexChanged -= SplitDocScreen_SelectedIndexChanged;
                        DoctheLowerToolbar.SplitDocScreen.SelectedIndex = 1;//横排
                        DoctheLowerToolbar.SplitDocScreen.SelectedIndexChanged += SplitDocScreen_SelectedIndexChanged;

                        // The previous and next picture buttons are shown only in single-screen
                        // layout.
                        btNextPicture.Visible = btPrePictrue.Visible = false;
                        break;
                    case 4:
                        DoctheLowerToolbar.SplitDocScreen.SelectedIndexChanged -= SplitDocScreen_SelectedIndexChanged;
                        DoctheLowerToolbar.SplitDocScreen.SelectedIndex = 2;//2x2
                        DoctheLowerToolbar.SplitDocScreen.SelectedIndexChanged += SplitDocScreen_SelectedIndexChanged;

                        btNextPicture.Visible = btPrePictrue.Visible = false;
                        break;
                }
           
            // Reloads the document pictures before the result text is chosen, so the thumbnail
            // selection checked below is the refreshed one.
            RefreshDocLoadPictrue(frame);

            if (tbResult.Text != null)
            {
                // Saves the current result text as the video page's measurement data before the
                // box is overwritten with document data.
                this.frame.VideoSaveMeasuringData = tbResult.Text;
            }
            //选中缩略图的才显示：
            if (lvDoc.SelectedItems.Count>0)
            {
            // Uses the text of the first selected thumbnail, which is compared with a bare file
            // name.
            String item = lvDoc.SelectedItems[0].Text;

            // Only the file name is compared, so the directory does not matter. For example, a
            // saved path dir\a.jpg matches a thumbnail titled a.jpg.
            String item1 = System.IO.Path.GetFileName(this.frame.DocSaveMeasuringDataPic);
            if (item1 == item)
            {
                // The saved document measurement is restored only for the picture it belongs to,
                // with the caret moved to the start.
                tbResult.Text = this.frame.DocSaveMeasuringData;
                tbResult.SelectionStart = 0;
                tbResult.SelectionLength = 0;
            }
            else
            {
                    // Another picture is selected, so no measurement text is shown for it.
                    tbResult.Text = "";

                }
            }
            else
            {
                // With no thumbnail selected, the saved document measurement is shown without any
                // file name check.
                tbResult.Text = this.frame.DocSaveMeasuringData;
                tbResult.SelectionStart = 0;
                tbResult.SelectionLength = 0;
            }
            

            // The flag is cleared before DocEventProc runs, so DocEventProc is called only on the
            // first entry into the page in this form's lifetime.
            if (IsFirstDocPage)
            {
                IsFirstDocPage = false;
                DocEventProc(frame);
            }
            // Every visible window is shown and accepts compass input again, which undoes the
            // earlier disable on the selected camera window.
            foreach (int it in wnds.VisibleWindowIndex)
            {
                wnds.KoWindows[it].Visible = true;
                wnds.KoWindows[it].KoAllowRecvCompasses(1);
            }
        }

        /// <summary>
        /// 初始化文档拍照需要显示的UI
        /// </summary>
        /// <param name="frame"></param>
        private void InitDocPageUI(FrameClass frame)
        {
            // Preview buttons and the MultipleScreen reset run only when IsIPCAM_mode is 0.
            if (IsIPCAM_mode == 0)//非网络摄像头模式
            {
                t_Preview.Enabled = acquire_Preview.Enabled = true;
                // Calls the redo-all-objects operation and resets the drawing state, then leaves
                // the mouse in object-selection mode.
                MultipleScreen.KoEntityOperate((int)EntityOperateConstant.KO_REDO_ALLOBJECT, 0);
                MultipleScreen.KoResetStatus(); // 清除画圆等的状态
                MultipleScreen.KoSetMouseState((int)MouseStateConstant.MS_CHOOSEOBJECT);
            }

            // Camera-only controls (device list, resolution and file type combos, wireless and
            // two-camera options) are hidden, and document controls are shown.
            myToolStrip4.Enabled = true;
            frame.DocVideoTool = docVideoTool;//设置文档支持的视频功能
            DocvideoAdj.twoCamBox.Visible = DocvideoAdj.CkWireless.Visible = DocvideoAdj.KOWndClipBox.Visible = false;
            DocvideoAdj.Label1.Visible = DocvideoAdj.Label2.Visible = DocvideoAdj.Label3.Visible = false;
            DocvideoAdj.CbPreviewRes.Visible = DocvideoAdj.CbSnapRes.Visible = DocvideoAdj.CbSnapFileType.Visible = false;
            DocinsertFontPic.BtInsertTable.Visible = true;
            
            cbVideoDevice.Visible = false;
            DoclistThumbnail.Visible = true;
            DoctoolEdit.Visible = true;
            // Runs after the visibility changes above and before the preview check states are set.
            ReSetInitAlltools();

            // Marks the page as not previewing: the stop button is checked and the preview button
            // is unchecked.
            t_StopPreview.Checked = true;
            t_Preview.Checked = false;


            // Same IsIPCAM_mode == 0 condition as above. Without braces, it guards only the single
            // assignment that follows.
            if (IsIPCAM_mode==0)
            pb_SSKDK0.Visible = MultipleScreen.Visible = false;//双屏文档按钮隐藏

            // The cross-rule button mirrors the stored flag for the currently selected window
            // only.
            if (frame.Doc_bShowCrossRule[wnds.SelectedWindowIndex])
            {
                DoccrossRulesetting.BtCrossRule.Selected = true;
            }
            else
            {
                DoccrossRulesetting.BtCrossRule.Selected = false;
            }
            // All four tab controls switch to their second page, so each needs at least two pages.
            tabTool.SelectedTab = tabTool.TabPages[1];
            tabLowerToolbar.SelectedTab = tabLowerToolbar.TabPages[1];
            tabUpperToolbar.SelectedTab = tabUpperToolbar.TabPages[1];
            tabUpperToolbar1.SelectedTab = tabUpperToolbar1.TabPages[1];
            
            t_imagefilters.Enabled = true;  //打开影像处理
            // Image filters are enabled while Page0 and Page1 are disabled for the document page.
            Page0.Enabled = Page1.Enabled = false;
           
        }

        /// <summary>
        /// 初始化文档拍照窗口
        /// </summary>
        /// <param name="frame"></param>
        private void InitDocSplitWindow(FrameClass frame)
        {
            // The split-window setup is delegated to SetDocPreviewRegion.
            SetDocPreviewRegion();
        }

        public void SetDocPreviewRegion()
        {
        }

        #endregion

    }
}
