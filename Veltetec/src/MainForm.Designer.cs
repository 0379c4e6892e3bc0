using System;
using System.Drawing;
using System.Windows.Forms;

namespace Veltetec
{
    /// <summary>
    /// MainForm 的设计器部分: 其它分部文件使用而没有声明的控件字段, 以及创建全部控件的 InitializeComponent.
    /// 布局: 顶部菜单 (toolStrip1) 与工具条面板 (myToolStrip1..6); 中间 spEx1 左列为工具选择 (tabTool) 与
    /// 工具页 (tabPage, 0..9 预览页、10..20 文档页), 右边 spEx3: Panel1 为画布区 (pnDoc1..4、摄像头窗口),
    /// Panel2 为文件列表 lvDoc 与测量结果 tbResult (TabPicMes); 画布区上下是上/下工具栏 (各两页: 0 预览, 1 文档).
    /// </summary>
    partial class MainForm
    {
        #region 控件字段 (其它分部文件未声明的)

        // 菜单
        private System.Windows.Forms.ToolStripMenuItem MenuFile, btEdit, btView, btAcquire, btProcess, btMeasure, btReport, btlayform, btsetup, btAbort, M_Language, mnGlobaSet, SkinFormLangSetting;
        private System.Windows.Forms.ToolStripMenuItem Menu1OpenFile, btFileMenu1SavePicture, btFileMenu1SaveAs, btFileMenu1PDF, btInputVideoParam, btoutputVideoParam, btExit;
        private System.Windows.Forms.ToolStripMenuItem _edit_select, _edit_drag, _edit_undo, _edit_redo, _edit_bringforward, _edit_sendbackword, _edit_copy, _edit_crop, _edit_paste, _edit_delete;
        private System.Windows.Forms.ToolStripMenuItem view_zoomin, view_zoomout, view_zoom100, view_zoomfit, view_aptertoscreen, view_fullscreen, view_counterclockwise, view_clockwise, view_mirror, view_filp;
        private System.Windows.Forms.ToolStripMenuItem acquire_Preview, Process_drawTools, process_annotationtools, process_eraser;
        private System.Windows.Forms.ToolStripMenuItem m_calibration, m_scale, m_corss, m_mesaure, m_mesaureSetting, btWord, btExcel;
        private System.Windows.Forms.ToolStripMenuItem mnSetting, mnGlassQMSetting, M_PicthurePath, btDistortionSetting;
        private System.Windows.Forms.ToolStripMenuItem tsmnChinesePRC, tsmnEgnlish, tsmnChineseTai, tsmnJapanese, tsmnSweden, tsmnDeutsch, tsmnRussian, tsmnPolish, tsmnGerman, tsmnFrench, tsmnCzech, tsmnHelp, tsmnAbout;
        // 右键菜单: 文件列表, 幻灯片, 全屏
        private System.Windows.Forms.ContextMenuStrip mnListViewRight, mnRightSlideshow, mnFullScreenRight;
        private System.Windows.Forms.ToolStripMenuItem mnRightOpen, mnRightOpenPath, mnRightCut, mnRightCopy, mnRightPaste, mnRightDel, mnRightRename, mnRightrefresh, mnRightEmail, mnRightToPdf, mnRightOCR;
        private System.Windows.Forms.ToolStripMenuItem mnRightPlay, mnRightPause, mnRightStop;
        private System.Windows.Forms.ToolStripMenuItem mnRightFullScreenActual, mnRightFullScreenFitWidthScale, mnRightFullScreenFitSizeScale, mnRightFullScreenQuit;
        /// <summary>
        /// 放 myToolStrip1..6 的面板: 每条在自己的 ToolStripPanel 里 (可拖出浮动), 一行放不下就换行.
        /// (Mono 的 ToolStripPanel 把同一行的几条叠在一起, 所以不共用一个 ToolStripPanel.)
        /// </summary>
        private System.Windows.Forms.FlowLayoutPanel toolStripPanel1;
        // 工具条 (myToolStrip1..6) 的按钮
        private System.Windows.Forms.ToolStripButton t_Open, t_Save, t_SaveExcel, t_SaveWord, t_DelectImage, t_Snapshot, t_timerSnapshot;
        private System.Windows.Forms.ToolStripButton t_zoomin, t_zoomout, t_widthscreen, t_ActualSize, t_AdaptSize, t_fullscreen;
        private System.Windows.Forms.ToolStripLabel t_zoomdisp;
        private System.Windows.Forms.ToolStripButton t_leftRota, t_rightRota, t_filp, t_mirror, t_undo, t_redo, t_top, t_booton, t_deltelOdjte, t_copy, t_pase, t_cut;
        private System.Windows.Forms.ToolStripButton t_imagefilters, t_drawTools, t_annotationtools, t_eraser, mm_fontSetting;
        private System.Windows.Forms.ToolStripDropDownButton mm_lineWidth, mm_LinePirlt, mm_lineColor;
        // 布局
        private Veltetec.oComponent.SplitContainerEx spEx1, spEx3;
        /// <summary>构造函数在 InitializeComponent 之前就用到它 (CollapseStatus), 所以在此创建</summary>
        private Veltetec.oComponent.SplitContainerEx spEx2 = new Veltetec.oComponent.SplitContainerEx();
        private Veltetec.oComponent.TabControlEx tabTool, tabUpperToolbar, tabUpperToolbar1, tabLowerToolbar, TabPicMes;
        private System.Windows.Forms.TabPage Page0, Page1, Page3;
        private Veltetec.oComponent.PanelEx panelEx1, panelEx2, panelEx3;
        private System.Windows.Forms.Panel plBottom;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1, SSHDK_VideoPram;
        // 画布与画面
        private AxKoDrawLib.AxKoDraw pnDoc1, pnDoc2, pnDoc3, pnDoc4;
        /// <summary>网络相机的画面面板 (SetWindowMode 按视频大小摆放 Panel)</summary>
        private System.Windows.Forms.Panel pb_SSKDK0, pb_FullScreenMain, pb_FullScreen;
        private System.Windows.Forms.PictureBox pbOCRwait;
        private System.Windows.Forms.TextBox txtInsertText;
        // 工具面板与按钮条
        private Veltetec.oTool.TheLowerToolbar.LowerToolbar theLowerToolbar;
        private Veltetec.oTool.TheLowerToolbar.DocLowerToolbar DoctheLowerToolbar;
        private Veltetec.oTool.ExportTool ExportTool;
        private Veltetec.oTool.DrawTool drawTool, DocdrawTool;
        private Veltetec.oTool.measure Docmeasure;
        private Veltetec.oTool.TheUpperToolbar.FunctionTool function, Docfunction;
        private Veltetec.oTool.TheUpperToolbar.MarkingTools MarkingTools, DocmarkingTools;
        private Veltetec.oTool.TheUpperToolbar.ToolEdit ToolEdit, DoctoolEdit;
        private Veltetec.oTool.TheUpperToolbar.ToolEarse toolEarse, DoctoolEarse;
        private Veltetec.oTool.toolsBox.ToolsBar toolsbar, Doctoolsbar;
        private Veltetec.oTool.DocUpperbarbox.SpecialEffects DocspecialEffects;
        private Veltetec.oTool.DocUpperbarbox.ClipSizeAdj clipSizeAdj;
        private Veltetec.oTool.DocUpperbarbox.MacpicTab tabMacpic;
        private Veltetec.oTool.DoclistView.ListThumbnail DoclistThumbnail;
        private Veltetec.oTool.DoclistView.NextPicture btNextPicture;
        private Veltetec.oTool.DoclistView.PrePicture btPrePictrue;
        private Veltetec.oComponent.oButton btWorkingMode, btCameraSetting, btm_tools;
        // 测量与标定
        private System.Windows.Forms.ComboBox cbMeasureUnit, DoccbMeasureUnit, cbSelectDiaoding;
        private System.Windows.Forms.Label lbmest, lbbiaoding, lbbiaodingdanwei, lbSle, lbDocbiaoding, lbDocbiaodingdanwei;
        // 网络相机参数 (SSHDK_VideoPram)
        private Veltetec.oComponent.TrackEditBarEx IPCam_teBrightness, IPCam_teContrast, IPCam_teSaturation, IPCam_teExp, IPCam_teR, IPCam_teG, IPCam_teB, teGAMMA, teSHARPNESS, teBLCLEVEL;
        private System.Windows.Forms.Label IPCam_lbG, lbGAMMA, lbSHARPNESS, lbBLCLEVEL, IPCam_lbZoom;
        private System.Windows.Forms.CheckBox CK_ANTIFOG, CK_ColorToBlack, DocCkRemoveBackground1;
        private Veltetec.oComponent.ColorControl _360UserColor;
        // 提示与状态
        private System.Windows.Forms.Label lbWiFiConond, lbRecordTime;
        private System.Windows.Forms.Button button1, button3;
        // 窗体与组件
        private ShowMessageForm camFullopBottom;
        private m_measureSettingForm m_meaureSettingform;
        private ToolTipForm toolTipForm;
        private System.Windows.Forms.Timer trmAFtrue, AfOK, ProScopeButtonTimer, tmrZoom, WifiLedTimer;
        private System.Drawing.Printing.PrintDocument printDt1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.FontDialog fontDialog1;
        private System.Windows.Forms.ToolTip toolTip2;

        #endregion

        /// <summary>
        /// 清理所有正在使用的资源.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.SuspendLayout();

            #region 组件
            this.trmAFtrue = new System.Windows.Forms.Timer(this.components) { Interval = 3000 };
            this.AfOK = new System.Windows.Forms.Timer(this.components) { Interval = 5000 };
            this.ProScopeButtonTimer = new System.Windows.Forms.Timer(this.components) { Interval = 1000 };
            this.tmrZoom = new System.Windows.Forms.Timer(this.components) { Interval = 100 };
            this.WifiLedTimer = new System.Windows.Forms.Timer(this.components) { Interval = 1000 };
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.toolTip2 = new System.Windows.Forms.ToolTip(this.components);
            this.toolTip3 = new System.Windows.Forms.ToolTip(this.components);
            this.printDt1 = new System.Drawing.Printing.PrintDocument();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.fontDialog1 = new System.Windows.Forms.FontDialog();
            this.camFullopBottom = new ShowMessageForm();
            this.m_meaureSettingform = new m_measureSettingForm();
            this.toolTipForm = new ToolTipForm();
            this.ZentatoColorWnd = new Veltetec.oComponent.FormEx.ColorPickerDialog();
            #endregion

            #region 菜单 (toolStrip1)
            this.MenuFile = NewMenuItem("MenuFile", "File",
                this.Menu1OpenFile = NewMenuItem("Menu1OpenFile"),
                this.btFileMenu1SavePicture = NewMenuItem("btFileMenu1SavePicture"),
                this.btFileMenu1SaveAs = NewMenuItem("btFileMenu1SaveAs"),
                this.btFileMenu1PDF = NewMenuItem("btFileMenu1PDF"),
                this.btInputVideoParam = NewMenuItem("btInputVideoParam"),
                this.btoutputVideoParam = NewMenuItem("btoutputVideoParam"),
                this.btExit = NewMenuItem("btExit"));
            this.btEdit = NewMenuItem("btEdit", "Edit",
                this._edit_select = NewMenuItem("_edit_select"),
                this._edit_drag = NewMenuItem("_edit_drag"),
                this._edit_undo = NewMenuItem("_edit_undo"),
                this._edit_redo = NewMenuItem("_edit_redo"),
                this._edit_bringforward = NewMenuItem("_edit_bringforward"),
                this._edit_sendbackword = NewMenuItem("_edit_sendbackword"),
                this._edit_copy = NewMenuItem("_edit_copy"),
                this._edit_crop = NewMenuItem("_edit_crop"),
                this._edit_paste = NewMenuItem("_edit_paste"),
                this._edit_delete = NewMenuItem("_edit_delete"));
            this.btView = NewMenuItem("btView", "View",
                this.view_zoomin = NewMenuItem("view_zoomin"),
                this.view_zoomout = NewMenuItem("view_zoomout"),
                this.view_zoom100 = NewMenuItem("view_zoom100"),
                this.view_zoomfit = NewMenuItem("view_zoomfit"),
                this.view_aptertoscreen = NewMenuItem("view_aptertoscreen"),
                this.view_fullscreen = NewMenuItem("view_fullscreen"),
                this.view_counterclockwise = NewMenuItem("view_counterclockwise"),
                this.view_clockwise = NewMenuItem("view_clockwise"),
                this.view_mirror = NewMenuItem("view_mirror"),
                this.view_filp = NewMenuItem("view_filp"));
            this.btAcquire = NewMenuItem("btAcquire", "Acquire",
                this.acquire_Preview = NewMenuItem("acquire_Preview"),
                this.acquire_ = NewMenuItem("acquire_"),
                this.acquire_capture = NewMenuItem("acquire_capture"),
                this.acquire_timecapture = NewMenuItem("acquire_timecapture"),
                this.view_record = NewMenuItem("view_record"),
                this.view_setupDevice = NewMenuItem("view_setupDevice"));
            this.btProcess = NewMenuItem("btProcess", "Process",
                this.Process_imagefilters = NewMenuItem("Process_imagefilters"),
                this.Process_drawTools = NewMenuItem("Process_drawTools"),
                this.process_annotationtools = NewMenuItem("process_annotationtools"),
                this.process_eraser = NewMenuItem("process_eraser"));
            this.btMeasure = NewMenuItem("btMeasure", "Measure",
                this.m_calibration = NewMenuItem("m_calibration"),
                this.m_scale = NewMenuItem("m_scale"),
                this.m_corss = NewMenuItem("m_corss"),
                this.m_mesaure = NewMenuItem("m_mesaure"),
                this.m_mesaureSetting = NewMenuItem("m_mesaureSetting"));
            this.btReport = NewMenuItem("btReport", "Report",
                this.btWord = NewMenuItem("btWord"),
                this.btExcel = NewMenuItem("btExcel"));
            this.btlayform = NewMenuItem("btlayform", "Layout",
                this.disp_myToolStrip1 = NewMenuItem("disp_myToolStrip1"),
                this.disp_myToolStrip2 = NewMenuItem("disp_myToolStrip2"),
                this.disp_myToolStrip3 = NewMenuItem("disp_myToolStrip3"),
                this.disp_myToolStrip4 = NewMenuItem("disp_myToolStrip4"),
                this.disp_myToolStrip5 = NewMenuItem("disp_myToolStrip5"),
                this.disp_myToolStrip6 = NewMenuItem("disp_myToolStrip6"),
                this.disp_lifttools = NewMenuItem("disp_lifttools"),
                this.disp_righttools = NewMenuItem("disp_righttools"));
            this.btsetup = NewMenuItem("btsetup", "Setup",
                this.mnSetting = NewMenuItem("mnSetting"),
                this.mnAdVancedSetting = NewMenuItem("mnAdVancedSetting"),
                this.mnGlassQMSetting = NewMenuItem("mnGlassQMSetting"),
                this.M_PicthurePath = NewMenuItem("M_PicthurePath"),
                this.btDistortionSetting = NewMenuItem("btDistortionSetting"));
            this.btDistortionSetting.Visible = false;
            // 出厂标定 (密码) 只给 GlassQM; 其它产品的 GlassQMword 未读, 密码为空
            this.mnGlassQMSetting.Visible = Application.ProductName == "GlassQM";
            this.M_Language = NewMenuItem("M_Language", "Language",
                this.M_China = NewMenuItem("M_China"),
                this.M_Engish = NewMenuItem("M_Engish"),
                this.M_French = NewMenuItem("M_French"),
                this.M_ChineseTai = NewMenuItem("M_ChineseTai"),
                this.M_PuTaoYa = NewMenuItem("M_PuTaoYa"));
            this.SkinFormLangSetting = NewMenuItem("SkinFormLangSetting", "Languages",
                this.tsmnChinesePRC = NewMenuItem("tsmnChinesePRC"),
                this.tsmnEgnlish = NewMenuItem("tsmnEgnlish"),
                this.tsmnChineseTai = NewMenuItem("tsmnChineseTai"),
                this.tsmnJapanese = NewMenuItem("tsmnJapanese"),
                this.tsmnSweden = NewMenuItem("tsmnSweden"),
                this.tsmnDeutsch = NewMenuItem("tsmnDeutsch"),
                this.tsmnRussian = NewMenuItem("tsmnRussian"),
                this.tsmnPolish = NewMenuItem("tsmnPolish"),
                this.tsmnGerman = NewMenuItem("tsmnGerman"),
                this.tsmnFrench = NewMenuItem("tsmnFrench"),
                this.tsmnCzech = NewMenuItem("tsmnCzech"));
            this.mnGlobaSet = NewMenuItem("mnGlobaSet", "Options",
                this.SkinFormLangSetting,
                this.tsmnHelp = NewMenuItem("tsmnHelp"),
                this.tsmnAbout = NewMenuItem("tsmnAbout"));
            // 关于: 单击即打开关于窗口 (ReadIniFile 接 Click), 没有下拉项
            this.btAbort = NewMenuItem("btAbort", "About");
            System.Windows.Forms.MenuStrip menu = new System.Windows.Forms.MenuStrip();
            menu.Name = "toolStrip1";
            menu.Dock = DockStyle.Top;
            menu.Items.AddRange(new ToolStripItem[] {
                this.MenuFile, this.btEdit, this.btView, this.btAcquire, this.btProcess, this.btMeasure, this.btReport,
                this.btlayform, this.btsetup, this.M_Language, this.mnGlobaSet, this.btAbort });
            this.toolStrip1 = menu;
            this.MainMenuStrip = menu;
            #endregion

            #region 右键菜单
            this.mnListViewRight = NewContextMenu("mnListViewRight",
                this.mnRightOpen = NewMenuItem("mnRightOpen"),
                this.mnRightOpenPath = NewMenuItem("mnRightOpenPath"),
                this.mnRightCut = NewMenuItem("mnRightCut"),
                this.mnRightCopy = NewMenuItem("mnRightCopy"),
                this.mnRightPaste = NewMenuItem("mnRightPaste"),
                this.mnRightDel = NewMenuItem("mnRightDel"),
                this.mnRightRename = NewMenuItem("mnRightRename"),
                this.mnRightrefresh = NewMenuItem("mnRightrefresh"),
                this.mnRightEmail = NewMenuItem("mnRightEmail"),
                this.mnRightToPdf = NewMenuItem("mnRightToPdf"),
                this.mnRightOCR = NewMenuItem("mnRightOCR"));
            this.mnRightSlideshow = NewContextMenu("mnRightSlideshow",
                this.mnRightPlay = NewMenuItem("mnRightPlay"),
                this.mnRightPause = NewMenuItem("mnRightPause"),
                this.mnRightStop = NewMenuItem("mnRightStop"));
            this.mnFullScreenRight = NewContextMenu("mnFullScreenRight",
                this.mnRightFullScreenActual = NewMenuItem("mnRightFullScreenActual"),
                this.mnRightFullScreenFitWidthScale = NewMenuItem("mnRightFullScreenFitWidthScale"),
                this.mnRightFullScreenFitSizeScale = NewMenuItem("mnRightFullScreenFitSizeScale"),
                this.mnRightFullScreenQuit = NewMenuItem("mnRightFullScreenQuit"));
            #endregion

            #region 工具条 (toolStripPanel1: myToolStrip1..6)
            this.myToolStrip1 = NewToolStrip("myToolStrip1",
                this.t_Open = NewToolButton("t_Open"),
                this.t_Save = NewToolButton("t_Save"),
                this.t_SaveExcel = NewToolButton("t_SaveExcel"),
                this.t_SaveWord = NewToolButton("t_SaveWord"),
                this.t_DelectImage = NewToolButton("t_DelectImage"),
                this.t_Preview = NewToolButton("t_Preview"),
                this.t_StopPreview = NewToolButton("t_StopPreview"),
                this.t_Snapshot = NewToolButton("t_Snapshot"),
                this.t_timerSnapshot = NewToolButton("t_timerSnapshot"));
            this.myToolStrip2 = NewToolStrip("myToolStrip2",
                this.t_zoomin = NewToolButton("t_zoomin"),
                this.t_zoomout = NewToolButton("t_zoomout"),
                this.t_zoomdisp = new System.Windows.Forms.ToolStripLabel("100%") { Name = "t_zoomdisp" },
                this.t_widthscreen = NewToolButton("t_widthscreen"),
                this.t_ActualSize = NewToolButton("t_ActualSize"),
                this.t_AdaptSize = NewToolButton("t_AdaptSize"),
                this.t_fullscreen = NewToolButton("t_fullscreen"));
            this.myToolStrip3 = NewToolStrip("myToolStrip3",
                this.t_leftRota = NewToolButton("t_leftRota"),
                this.t_rightRota = NewToolButton("t_rightRota"),
                this.t_filp = NewToolButton("t_filp"),
                this.t_mirror = NewToolButton("t_mirror"),
                this.t_undo = NewToolButton("t_undo"),
                this.t_redo = NewToolButton("t_redo"),
                this.t_selcet = NewToolButton("t_selcet"),
                this.t_draw = NewToolButton("t_draw"),
                this.t_top = NewToolButton("t_top"),
                this.t_booton = NewToolButton("t_booton"),
                this.t_deltelOdjte = NewToolButton("t_deltelOdjte"),
                this.t_copy = NewToolButton("t_copy"),
                this.t_pase = NewToolButton("t_pase"),
                this.t_cut = NewToolButton("t_cut"));
            this.myToolStrip4 = NewToolStrip("myToolStrip4",
                this.t_oneScreen = NewToolButton("t_oneScreen"),
                this.t_twoScreen = NewToolButton("t_twoScreen"),
                this.t_fourScreen = NewToolButton("t_fourScreen"),
                this.t_record = NewToolButton("t_record"));
            this.myToolStrip5 = NewToolStrip("myToolStrip5",
                this.t_imagefilters = NewToolButton("t_imagefilters"),
                this.t_drawTools = NewToolButton("t_drawTools"),
                this.t_annotationtools = NewToolButton("t_annotationtools"),
                this.t_eraser = NewToolButton("t_eraser"));
            // 测量线工具条: 代码在第 1 项后插入线型框, 并在三个下拉按钮里插入线宽/透明度/颜色控件
            this.myToolStrip6 = NewToolStrip("myToolStrip6",
                this.mm_fontSetting = NewToolButton("mm_fontSetting"),
                this.mm_lineWidth = new System.Windows.Forms.ToolStripDropDownButton("mm_lineWidth") { Name = "mm_lineWidth" },
                this.mm_LinePirlt = new System.Windows.Forms.ToolStripDropDownButton("mm_LinePirlt") { Name = "mm_LinePirlt" },
                this.mm_lineColor = new System.Windows.Forms.ToolStripDropDownButton("mm_lineColor") { Name = "mm_lineColor" });
            this.toolStripPanel1 = NewFlow("toolStripPanel1", FlowDirection.LeftToRight);
            this.toolStripPanel1.Dock = DockStyle.Top;
            foreach (FloatingToolStrip.MyToolStrip strip in new[] { this.myToolStrip1, this.myToolStrip2, this.myToolStrip3, this.myToolStrip4, this.myToolStrip5, this.myToolStrip6 })
            {
                System.Windows.Forms.ToolStripPanel row = new System.Windows.Forms.ToolStripPanel();
                row.Name = "toolStripPanel" + strip.Name;
                row.Margin = Padding.Empty;
                row.Join(strip);
                this.toolStripPanel1.Controls.Add(row);
            }
            #endregion

            #region 工具面板
            this.videoTool = new Veltetec.oTool.VideoTool { Name = "videoTool" };
            this.docVideoTool = new Veltetec.oTool.DocVideoTool { Name = "docVideoTool" };
            this.videoParam = new Veltetec.oTool.VideoParam { Name = "videoParam" };
            this.videoAdj = new Veltetec.oTool.VideoAdj { Name = "videoAdj" };
            this.DocvideoAdj = new Veltetec.oTool.VideoAdj { Name = "DocvideoAdj" };
            this.drawTool = new Veltetec.oTool.DrawTool { Name = "drawTool" };
            this.DocdrawTool = new Veltetec.oTool.DrawTool { Name = "DocdrawTool" };
            this.drawset = new Veltetec.oTool.drawsetting { Name = "drawset" };
            this.drawsetting = new Veltetec.oTool.drawsetting { Name = "drawsetting" };
            this.measureset = new Veltetec.oTool.drawsetting { Name = "measureset" };
            this.Docdrawset = new Veltetec.oTool.drawsetting { Name = "Docdrawset" };
            this.Docmeasureset = new Veltetec.oTool.drawsetting { Name = "Docmeasureset" };
            this.measure = new Veltetec.oTool.measure { Name = "measure" };
            this.Docmeasure = new Veltetec.oTool.measure { Name = "Docmeasure" };
            this.crossRulesetting = new Veltetec.oTool.CrossRulesetting { Name = "crossRulesetting" };
            this.DoccrossRulesetting = new Veltetec.oTool.CrossRulesetting { Name = "DoccrossRulesetting" };
            this.insertFontPic = new Veltetec.oTool.InsertFontPic { Name = "insertFontPic" };
            this.DocinsertFontPic = new Veltetec.oTool.InsertFontPic { Name = "DocinsertFontPic" };
            this.function = new Veltetec.oTool.TheUpperToolbar.FunctionTool { Name = "function" };
            this.Docfunction = new Veltetec.oTool.TheUpperToolbar.FunctionTool { Name = "Docfunction" };
            this.MarkingTools = new Veltetec.oTool.TheUpperToolbar.MarkingTools { Name = "MarkingTools" };
            this.DocmarkingTools = new Veltetec.oTool.TheUpperToolbar.MarkingTools { Name = "DocmarkingTools" };
            this.objectTool = new Veltetec.oTool.TheUpperToolbar.ObjectTool { Name = "objectTool" };
            this.DocobjectTool = new Veltetec.oTool.TheUpperToolbar.ObjectTool { Name = "DocobjectTool" };
            this.ToolEdit = new Veltetec.oTool.TheUpperToolbar.ToolEdit { Name = "ToolEdit" };
            this.DoctoolEdit = new Veltetec.oTool.TheUpperToolbar.ToolEdit { Name = "DoctoolEdit" };
            this.toolEarse = new Veltetec.oTool.TheUpperToolbar.ToolEarse { Name = "toolEarse" };
            this.DoctoolEarse = new Veltetec.oTool.TheUpperToolbar.ToolEarse { Name = "DoctoolEarse" };
            this.toolsbar = new Veltetec.oTool.toolsBox.ToolsBar { Name = "toolsbar" };
            this.Doctoolsbar = new Veltetec.oTool.toolsBox.ToolsBar { Name = "Doctoolsbar" };
            this.DocspecialEffects = new Veltetec.oTool.DocUpperbarbox.SpecialEffects { Name = "DocspecialEffects" };
            this.clipSizeAdj = new Veltetec.oTool.DocUpperbarbox.ClipSizeAdj { Name = "clipSizeAdj" };
            this.tabMacpic = new Veltetec.oTool.DocUpperbarbox.MacpicTab { Name = "tabMacpic", Dock = DockStyle.Fill };
            this.DoclistThumbnail = new Veltetec.oTool.DoclistView.ListThumbnail { Name = "DoclistThumbnail" };
            this.ExportTool = new Veltetec.oTool.ExportTool { Name = "ExportTool" };
            this.theLowerToolbar = new Veltetec.oTool.TheLowerToolbar.LowerToolbar { Name = "theLowerToolbar", Dock = DockStyle.Fill };
            this.DoctheLowerToolbar = new Veltetec.oTool.TheLowerToolbar.DocLowerToolbar { Name = "DoctheLowerToolbar", Dock = DockStyle.Fill };
            #endregion

            #region 视频参数页的其它控件: G3 模式、网络相机参数 (SSHDK_VideoPram)
            this.ck_hdr = NewControl<System.Windows.Forms.CheckBox>("ck_hdr", false);
            this.plck_hdr = NewPicture("plck_hdr", false);
            this.ckHeightSnapShot = NewControl<System.Windows.Forms.CheckBox>("ckHeightSnapShot", false);
            this.G3_fw_mode_GBox = NewGroup("G3_fw_mode_GBox",
                this.RdGongYe = NewControl<Veltetec.oComponent.RadioButtonEx>("RdGongYe"),
                this.RdShenWu = NewControl<Veltetec.oComponent.RadioButtonEx>("RdShenWu"));
            this.plG3_fw_mode_GBox = NewPicture("plG3_fw_mode_GBox", false);
            this.G3_WBfanWeiBox = NewGroup("G3_WBfanWeiBox",
                this.rd7500 = NewControl<Veltetec.oComponent.RadioButtonEx>("rd7500"),
                this.rd4000 = NewControl<Veltetec.oComponent.RadioButtonEx>("rd4000"),
                this.lbrd4000 = NewControl<System.Windows.Forms.Label>("lbrd4000"),
                this.rdlowlight = NewControl<Veltetec.oComponent.RadioButtonEx>("rdlowlight"),
                this.lbrdlowlight = NewControl<System.Windows.Forms.Label>("lbrdlowlight"));
            this.plG3_WBfanWeiBox = NewPicture("plG3_WBfanWeiBox", false);
            this._360UserColor = NewControl<Veltetec.oComponent.ColorControl>("_360UserColor");
            this.SSHDK_VideoPram = NewFlow("SSHDK_VideoPram", FlowDirection.TopDown,
                this.IPCam_btDefaultPam = NewControl<Veltetec.oComponent.TipButton>("IPCam_btDefaultPam"),
                this.IPCam_BtHeightMode = NewControl<Veltetec.oComponent.TipButton>("IPCam_BtHeightMode"),
                this.IPCam_BtSpeedMode = NewControl<Veltetec.oComponent.TipButton>("IPCam_BtSpeedMode"),
                this.IPCam_ckExp = NewControl<System.Windows.Forms.CheckBox>("IPCam_ckExp"),
                this.IPCam_teExp = NewTrack("IPCam_teExp"),
                this.IPCam_ckAwb = NewControl<System.Windows.Forms.CheckBox>("IPCam_ckAwb"),
                this.IPCam_teR = NewTrack("IPCam_teR"),
                this.IPCam_lbG = NewControl<System.Windows.Forms.Label>("IPCam_lbG"),
                this.IPCam_teG = NewTrack("IPCam_teG"),
                this.IPCam_teB = NewTrack("IPCam_teB"),
                this.IPCam_lbBrightness = NewControl<System.Windows.Forms.Label>("IPCam_lbBrightness"),
                this.IPCam_teBrightness = NewTrack("IPCam_teBrightness"),
                this.IPCam_lbContrast = NewControl<System.Windows.Forms.Label>("IPCam_lbContrast"),
                this.IPCam_teContrast = NewTrack("IPCam_teContrast"),
                this.IPCam_lbSaturation = NewControl<System.Windows.Forms.Label>("IPCam_lbSaturation"),
                this.IPCam_teSaturation = NewTrack("IPCam_teSaturation"),
                this.lbGAMMA = NewControl<System.Windows.Forms.Label>("lbGAMMA"),
                this.teGAMMA = NewTrack("teGAMMA"),
                this.lbSHARPNESS = NewControl<System.Windows.Forms.Label>("lbSHARPNESS"),
                this.teSHARPNESS = NewTrack("teSHARPNESS"),
                this.lbBLCLEVEL = NewControl<System.Windows.Forms.Label>("lbBLCLEVEL"),
                this.teBLCLEVEL = NewTrack("teBLCLEVEL"),
                this.CK_ANTIFOG = NewControl<System.Windows.Forms.CheckBox>("CK_ANTIFOG"),
                this.CK_ColorToBlack = NewControl<System.Windows.Forms.CheckBox>("CK_ColorToBlack"));
            this.SSHDK_VideoPram.AutoSize = false;
            this.SSHDK_VideoPram.Size = new Size(190, 600);
            this.SSHDK_VideoPram.Visible = false;
            this.btResLock = NewControl<Veltetec.oComponent.TipButton>("btResLock");
            this.btResLock.Size = new Size(24, 24);
            this.pictureBox2 = NewPicture("pictureBox2", true);
            #endregion

            #region 测量与标定
            this.lbmest = NewControl<System.Windows.Forms.Label>("lbmest");
            this.lbbiaoding = NewControl<System.Windows.Forms.Label>("lbbiaoding");
            this.cbSelectDiaoding = NewCombo("cbSelectDiaoding");
            this.lbSle = NewControl<System.Windows.Forms.Label>("lbSle");
            this.lbbiaodingdanwei = NewControl<System.Windows.Forms.Label>("lbbiaodingdanwei");
            this.cbMeasureUnit = NewCombo("cbMeasureUnit", "mm", "cm", "inch", "μm");
            this.lbDocbiaoding = NewControl<System.Windows.Forms.Label>("lbDocbiaoding");
            this.lbDocbiaodingdanwei = NewControl<System.Windows.Forms.Label>("lbDocbiaodingdanwei");
            this.DoccbMeasureUnit = NewCombo("DoccbMeasureUnit", "mm", "cm", "inch", "μm");
            this.DocCkRemoveBackground1 = NewControl<System.Windows.Forms.CheckBox>("DocCkRemoveBackground1");
            this.flowLayoutPanel1 = NewFlow("flowLayoutPanel1", FlowDirection.TopDown, this.DocspecialEffects, this.clipSizeAdj);
            #endregion

            #region 工具页 tabPage: 0..9 预览页 (VideoTool 的序号), 10..20 文档页 (DocVideoTool 的序号 + 10)
            this.tabPage = new Veltetec.oComponent.TabControlEx();
            this.tabPage.Name = "tabPage";
            this.tabPage.Dock = DockStyle.Fill;
            this.Page0 = NewPage(this.tabPage, "Page0", this.videoParam, this.SSHDK_VideoPram, this.G3_fw_mode_GBox, this.plG3_fw_mode_GBox,
                this.G3_WBfanWeiBox, this.plG3_WBfanWeiBox, this.ck_hdr, this.plck_hdr, this.ckHeightSnapShot, this._360UserColor);
            this.Page1 = NewPage(this.tabPage, "Page1", this.videoAdj, this.btResLock, this.pictureBox2);
            NewPage(this.tabPage, "Page2", this.drawTool, this.drawset, this.drawsetting);
            this.Page3 = NewPage(this.tabPage, "Page3", this.measure, this.lbmest, this.lbbiaoding, this.cbSelectDiaoding, this.lbSle,
                this.lbbiaodingdanwei, this.cbMeasureUnit, this.measureset);
            NewPage(this.tabPage, "Page4", this.crossRulesetting);
            NewPage(this.tabPage, "Page5", this.insertFontPic);
            NewPage(this.tabPage, "Page6", this.function);
            NewPage(this.tabPage, "Page7", this.MarkingTools);
            NewPage(this.tabPage, "Page8", this.toolsbar);
            NewPage(this.tabPage, "Page9", this.toolEarse);
            NewPage(this.tabPage, "Page10", this.DocvideoAdj, this.DocCkRemoveBackground1, this.flowLayoutPanel1);
            NewPage(this.tabPage, "Page11", this.ExportTool);
            NewPage(this.tabPage, "Page12", this.DocdrawTool, this.Docdrawset);
            NewPage(this.tabPage, "Page13", this.Docmeasure, this.lbDocbiaoding, this.lbDocbiaodingdanwei, this.DoccbMeasureUnit, this.Docmeasureset);
            NewPage(this.tabPage, "Page14", this.DoccrossRulesetting);
            NewPage(this.tabPage, "Page15", this.DocinsertFontPic);
            NewPage(this.tabPage, "Page16", this.Docfunction);
            NewPage(this.tabPage, "Page17", this.DocmarkingTools);
            NewPage(this.tabPage, "Page18", this.Doctoolsbar);
            NewPage(this.tabPage, "Page19", this.DoctoolEarse);
            NewPage(this.tabPage, "Page20");
            #endregion

            #region 左列: spEx2 (上: 顶部工具按钮与工具选择 tabTool, 下: 当前工具名与工具页)
            this.btWorkingMode = NewControl<Veltetec.oComponent.oButton>("btWorkingMode");
            this.btCameraSetting = NewControl<Veltetec.oComponent.oButton>("btCameraSetting");
            this.btm_tools = NewControl<Veltetec.oComponent.oButton>("btm_tools");
            this.btWorkingMode.Size = this.btCameraSetting.Size = this.btm_tools.Size = new Size(56, 32);
            FlowLayoutPanel topTools = NewFlow("plTopTools", FlowDirection.LeftToRight, this.btWorkingMode, this.btCameraSetting, this.btm_tools);
            topTools.Dock = DockStyle.Top;
            this.plcb_image = new System.Windows.Forms.Panel { Name = "plcb_image", Size = new Size(24, 24) };
            this.cbVideoDevice = new Veltetec.oComponent.ComboBoxEx { Name = "cbVideoDevice", Width = 150, DropDownStyle = ComboBoxStyle.DropDownList };
            FlowLayoutPanel device = NewFlow("plVideoDevice", FlowDirection.LeftToRight, this.plcb_image, this.cbVideoDevice);
            device.Dock = DockStyle.Top;
            this.tabTool = NewTabs("tabTool", DockStyle.Fill);
            NewPage(this.tabTool, "tabToolPreview", this.videoTool);
            NewPage(this.tabTool, "tabToolDoc", this.docVideoTool);
            this.lbVideoToolsText = new System.Windows.Forms.Label { Name = "lbVideoToolsText", Text = "lbVideoToolsText", Dock = DockStyle.Top, Height = 22, TextAlign = ContentAlignment.MiddleLeft };

            this.spEx2.SuspendLayout();
            this.spEx2.Name = "spEx2";
            this.spEx2.Dock = DockStyle.Fill;
            this.spEx2.Orientation = Orientation.Horizontal;
            this.spEx2.Size = new Size(200, 640);
            this.spEx2.SplitterDistance = 240;
            this.spEx2.FixedPanel = FixedPanel.Panel1;
            this.spEx2.Panel1.Controls.Add(this.tabTool);
            this.spEx2.Panel1.Controls.Add(device);
            this.spEx2.Panel1.Controls.Add(topTools);
            this.spEx2.Panel2.Controls.Add(this.tabPage);
            this.spEx2.Panel2.Controls.Add(this.lbVideoToolsText);
            #endregion

            #region 画布区: spEx3.Panel1 (文档画布 pnDoc1..4, 网络相机画面与画布, 提示)
            this.pnDoc1 = NewCanvas("pnDoc1");
            this.pnDoc2 = NewCanvas("pnDoc2");
            this.pnDoc3 = NewCanvas("pnDoc3");
            this.pnDoc4 = NewCanvas("pnDoc4");
            this.MultipleScreen = NewCanvas("MultipleScreen");
            this.pb_SSKDK0 = new System.Windows.Forms.Panel { Name = "pb_SSKDK0", Size = new Size(320, 240), Visible = false };
            this.pb_FullScreenMain = new System.Windows.Forms.Panel { Name = "pb_FullScreenMain", Size = new Size(320, 240), Visible = false };
            this.pb_FullScreen = new System.Windows.Forms.Panel { Name = "pb_FullScreen", Size = new Size(320, 240), Visible = false };
            this.pbOCRwait = NewPicture("pbOCRwait", false);
            this.lbWiFiConond = NewControl<System.Windows.Forms.Label>("lbWiFiConond", false);
            this.G3_Hdr_sanpshot_Msg = NewControl<System.Windows.Forms.Label>("G3_Hdr_sanpshot_Msg", false);
            this.lbRecordTime = NewControl<System.Windows.Forms.Label>("lbRecordTime", false);
            this.IPCam_lbZoom = NewControl<System.Windows.Forms.Label>("IPCam_lbZoom", false);
            this.txtInsertText = new System.Windows.Forms.TextBox { Name = "txtInsertText", Multiline = true, Visible = false, Size = new Size(400, 60) };
            this.btPrePictrue = new Veltetec.oTool.DoclistView.PrePicture { Name = "btPrePictrue", Visible = false, Dock = DockStyle.Left };
            this.btNextPicture = new Veltetec.oTool.DoclistView.NextPicture { Name = "btNextPicture", Visible = false, Dock = DockStyle.Right };

            this.spEx3 = new Veltetec.oComponent.SplitContainerEx();
            this.spEx3.SuspendLayout();
            this.spEx3.Name = "spEx3";
            this.spEx3.Dock = DockStyle.Fill;
            this.spEx3.Size = new Size(1076, 430);
            this.spEx3.SplitterDistance = 846;
            this.spEx3.FixedPanel = FixedPanel.Panel2;
            this.spEx3.CollapsePanel = Veltetec.oComponent.CollapsePanel.Panel2;
            this.spEx3.Panel1.BackColor = Color.FromArgb(64, 64, 64);
            // 提示与翻页按钮在画布之上 (先加的在上层)
            this.spEx3.Panel1.Controls.AddRange(new Control[] {
                this.btPrePictrue, this.btNextPicture, this.txtInsertText, this.lbWiFiConond, this.G3_Hdr_sanpshot_Msg,
                this.lbRecordTime, this.IPCam_lbZoom, this.pbOCRwait, this.MultipleScreen, this.pb_SSKDK0,
                this.pb_FullScreenMain, this.pb_FullScreen, this.pnDoc1, this.pnDoc2, this.pnDoc3, this.pnDoc4 });
            #endregion

            #region 右列: spEx3.Panel2 (TabPicMes: 0 文件列表, 1 测量结果; 下方 tabMacpic 切换)
            this.Header1 = new System.Windows.Forms.ColumnHeader { Name = "Header1", Text = "Name", Width = 160 };
            this.Header2 = new System.Windows.Forms.ColumnHeader { Name = "Header2", Text = "Type", Width = 60 };
            this.Header3 = new System.Windows.Forms.ColumnHeader { Name = "Header3", Text = "LastEditTime", Width = 130 };
            this.Header4 = new System.Windows.Forms.ColumnHeader { Name = "Header4", Text = "Size", Width = 70 };
            this.Header5 = new System.Windows.Forms.ColumnHeader { Name = "Header5", Text = "Resolution", Width = 90 };
            this.lvDoc = new Veltetec.oComponent.ListViewEx();
            this.lvDoc.Name = "lvDoc";
            this.lvDoc.Dock = DockStyle.Fill;
            this.lvDoc.View = View.Details;
            this.lvDoc.FullRowSelect = true;
            this.lvDoc.HideSelection = false;
            this.lvDoc.Columns.AddRange(new ColumnHeader[] { this.Header1, this.Header2, this.Header3, this.Header4, this.Header5 });
            this.lvDoc.ContextMenuStrip = this.mnListViewRight;
            this.cbFileTypeFilter = new Veltetec.oComponent.ComboBoxEx { Name = "cbFileTypeFilter", Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
            this.cbFileTypeFilter.Items.AddRange(new object[] { "All", "Picture", "PDF", "Video", "OCR" });
            this.cbFileTypeFilter.SelectedIndex = 0;
            this.tbResult = new System.Windows.Forms.TextBox { Name = "tbResult", Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false };
            this.TabPicMes = NewTabs("TabPicMes", DockStyle.Fill);
            this.TabPicMes.TabPages.Add(NewFillPage("TabPicMesPicture", this.lvDoc, this.cbFileTypeFilter));
            this.TabPicMes.TabPages.Add(NewFillPage("TabPicMesMeasure", this.tbResult));
            this.panelEx3 = new Veltetec.oComponent.PanelEx { Name = "panelEx3", Dock = DockStyle.Bottom, Height = 40 };
            this.panelEx3.Controls.Add(this.tabMacpic);
            this.panelEx2 = new Veltetec.oComponent.PanelEx { Name = "panelEx2", Dock = DockStyle.Fill };
            this.panelEx2.Controls.Add(this.TabPicMes);
            this.panelEx2.Controls.Add(this.panelEx3);
            this.spEx3.Panel2.Controls.Add(this.panelEx2);
            #endregion

            #region 中间列: 上工具栏 (panelEx1) + spEx3 + 下工具栏 (tabLowerToolbar)
            this.tabUpperToolbar = NewTabs("tabUpperToolbar", DockStyle.Top);
            this.tabUpperToolbar.Height = 80;
            NewPage(this.tabUpperToolbar, "tabUpperPreview", FlowDirection.LeftToRight, this.objectTool, this.ToolEdit);
            NewPage(this.tabUpperToolbar, "tabUpperDoc", FlowDirection.LeftToRight, this.DocobjectTool, this.DoctoolEdit, this.DoclistThumbnail);
            this.tabUpperToolbar1 = NewTabs("tabUpperToolbar1", DockStyle.Top);
            this.tabUpperToolbar1.Height = 40;
            this.plBottom_Pre_Rs = NewControl<System.Windows.Forms.Label>("plBottom_Pre_Rs");
            this.TopMsgText = NewControl<System.Windows.Forms.Label>("TopMsgText");
            NewPage(this.tabUpperToolbar1, "tabUpper1Preview", FlowDirection.LeftToRight, this.TopMsgText);
            NewPage(this.tabUpperToolbar1, "tabUpper1Doc", FlowDirection.LeftToRight);
            this.panelEx1 = new Veltetec.oComponent.PanelEx { Name = "panelEx1", Dock = DockStyle.Top, Height = 122 };
            this.panelEx1.Controls.Add(this.tabUpperToolbar1);
            this.panelEx1.Controls.Add(this.tabUpperToolbar);
            this.tabLowerToolbar = NewTabs("tabLowerToolbar", DockStyle.Bottom);
            this.tabLowerToolbar.Height = 96;
            this.tabLowerToolbar.TabPages.Add(NewFillPage("tabLowerPreview", this.theLowerToolbar));
            this.tabLowerToolbar.TabPages.Add(NewFillPage("tabLowerDoc", this.DoctheLowerToolbar));
            #endregion

            #region 主区域 spEx1 (左: spEx2, 右: 中间列) 与底栏
            this.spEx1 = new Veltetec.oComponent.SplitContainerEx();
            this.spEx1.SuspendLayout();
            this.spEx1.Name = "spEx1";
            this.spEx1.Dock = DockStyle.Fill;
            this.spEx1.Size = new Size(1280, 640);
            this.spEx1.SplitterDistance = 200;
            this.spEx1.FixedPanel = FixedPanel.Panel1;
            this.spEx1.CollapsePanel = Veltetec.oComponent.CollapsePanel.Panel1;
            this.spEx1.Panel1.Controls.Add(this.spEx2);
            this.spEx1.Panel2.Controls.Add(this.spEx3);
            this.spEx1.Panel2.Controls.Add(this.panelEx1);
            this.spEx1.Panel2.Controls.Add(this.tabLowerToolbar);

            this.button1 = NewControl<System.Windows.Forms.Button>("button1", false);
            this.button3 = NewControl<System.Windows.Forms.Button>("button3", false);
            this.plBottom = new System.Windows.Forms.Panel { Name = "plBottom", Dock = DockStyle.Bottom, Height = 24 };
            FlowLayoutPanel status = NewFlow("plBottomFlow", FlowDirection.LeftToRight, this.plBottom_Pre_Rs, this.button1, this.button3);
            status.Dock = DockStyle.Fill;
            this.plBottom.Controls.Add(status);
            #endregion

            #region 窗体
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(1280, 800);
            this.Name = "MainForm";
            this.Text = "Veltetec";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Controls.Add(this.spEx1);
            this.Controls.Add(this.plBottom);
            this.Controls.Add(this.toolStripPanel1);
            this.Controls.Add(this.toolStrip1);
            // 充满的控件最后停靠; 页签栏 (基类) 在工具条之下
            this.spEx1.BringToFront();
            #endregion

            #region 事件 (只有设计器接的那些)
            this.Shown += new EventHandler(this.MainForm_Shown);
            this.Scroll += new ScrollEventHandler(this.MainForm_Scroll);
            this.spEx2.SplitterMoved += new SplitterEventHandler(this.spEx2_SplitterMoved);
            this.panelEx1.Paint += new PaintEventHandler(this.panelEx1_Paint);
            this.tbResult.KeyPress += new KeyPressEventHandler(this.tbResult_KeyPress);
            this.pbOCRwait.Click += new EventHandler(this.pbOCRwait_Click);
            this.cbVideoDevice.VisibleChanged += new EventHandler(this.cbVideoDevice_VisibleChanged);
            this.G3_fw_mode_GBox.VisibleChanged += new EventHandler(this.G3_fw_mode_GBox_VisibleChanged);
            this.G3_fw_mode_GBox.LocationChanged += new EventHandler(this.G3_fw_mode_GBox_LocationChanged);
            this.G3_WBfanWeiBox.VisibleChanged += new EventHandler(this.G3_WBfanWeiBox_VisibleChanged);
            this.G3_WBfanWeiBox.LocationChanged += new EventHandler(this.G3_WBfanWeiBox_LocationChanged);
            this.ck_hdr.VisibleChanged += new EventHandler(this.ck_hdr_VisibleChanged);
            this.ck_hdr.LocationChanged += new EventHandler(this.ck_hdr_LocationChanged);
            this.videoParam.Load += new EventHandler(this.videoParam_Load);
            this.videoParam.TeGain.TrackValueChaned += new EventHandler(this.TeGain_ValueChaned);
            this.videoParam.TeBacklightComp.VisibleChanged += new EventHandler(this.videoParam_TeBacklightComp_VisibleChanged);
            this.drawsetting.KoColorPicker.ColorChanged += new EventHandler(this.KoColorPicker_ColorChanged);
            this.button1.Click += new EventHandler(this.button1_Click);
            this.button3.Click += new EventHandler(this.button3_Click_2);
            foreach (Veltetec.oComponent.oButton bt in new[] { this.btWorkingMode, this.btCameraSetting, this.btm_tools })
            {
                bt.MouseEnter += new EventHandler(this.btWorkingMode_MouseEnter);
                bt.MouseLeave += new EventHandler(this.btWorkingMode_MouseLeave);
            }
            this.WifiLedTimer.Tick += new EventHandler(this.WifiLedTimer_Tick);
            this.printDt1.BeginPrint += new System.Drawing.Printing.PrintEventHandler(this.printDt1_BeginPrint);

            // 菜单
            this.btAcquire.DropDownOpening += new EventHandler(this.btAcquire_DropDownOpening);
            this.btProcess.DropDownOpening += new EventHandler(this.btProcess_DropDownOpening);
            this.btlayform.DropDownOpening += new EventHandler(this.btlayform_DropDownOpening);
            this.M_Language.DropDownOpening += new EventHandler(this.M_Language_DropDownOpening);
            this.disp_myToolStrip1.Click += new EventHandler(this.disp_myToolStrip1_Click);
            this.disp_myToolStrip1.CheckedChanged += new EventHandler(this.disp_myToolStrip1_CheckedChanged);
            this.disp_myToolStrip2.Click += new EventHandler(this.disp_myToolStrip2_Click);
            this.disp_myToolStrip3.Click += new EventHandler(this.disp_myToolStrip3_Click);
            this.disp_myToolStrip4.Click += new EventHandler(this.disp_myToolStrip4_Click);
            this.disp_myToolStrip5.Click += new EventHandler(this.disp_myToolStrip5_Click);
            this.disp_myToolStrip6.Click += new EventHandler(this.disp_myToolStrip6_Click);
            this.disp_lifttools.Click += new EventHandler(this.disp_lifttools_Click);
            this.disp_righttools.Click += new EventHandler(this.disp_righttools_Click);

            // 工具条: 每条的按钮共用该条的提示 (MouseEnter); 选中状态改图片 (CheckedChanged)
            this.myToolStrip1.VisibleChanged += new EventHandler(this.myToolStrip1_VisibleChanged);
            this.t_Open.MouseEnter += new EventHandler(this.t_Save_MouseEnter);
            this.t_Save.MouseEnter += new EventHandler(this.t_Save_MouseEnter);
            this.t_SaveExcel.MouseEnter += new EventHandler(this.t_SaveExcel_MouseEnter);
            this.t_SaveWord.MouseEnter += new EventHandler(this.t_SaveWord_MouseEnter);
            this.t_DelectImage.MouseEnter += new EventHandler(this.t_DelectImage_MouseEnter);
            this.t_Preview.MouseEnter += new EventHandler(this.t_Preview_MouseEnter);
            this.t_StopPreview.MouseEnter += new EventHandler(this.t_StopPreview_MouseEnter);
            this.t_Snapshot.MouseEnter += new EventHandler(this.t_Snapshot_MouseEnter);
            this.t_timerSnapshot.MouseEnter += new EventHandler(this.t_timerSnapshot_MouseEnter);
            this.t_zoomdisp.MouseEnter += new EventHandler(this.t_zoomdisp_MouseEnter);
            foreach (ToolStripItem item in new ToolStripItem[] { this.t_zoomin, this.t_zoomout, this.t_widthscreen, this.t_ActualSize, this.t_AdaptSize, this.t_fullscreen })
                item.MouseEnter += new EventHandler(this.t_zoomin_MouseEnter);
            foreach (ToolStripItem item in this.myToolStrip3.Items)
                item.MouseEnter += new EventHandler(this.t_leftRota_MouseEnter);
            foreach (ToolStripItem item in this.myToolStrip4.Items)
                item.MouseEnter += new EventHandler(this.t_oneScreen_MouseEnter);
            foreach (ToolStripItem item in this.myToolStrip5.Items)
                item.MouseEnter += new EventHandler(this.t_imagefilters_MouseEnter);
            this.t_Preview.CheckedChanged += new EventHandler(this.t_Preview_CheckedChanged);
            this.t_StopPreview.CheckedChanged += new EventHandler(this.t_StopPreview_CheckedChanged);
            this.t_selcet.CheckedChanged += new EventHandler(this.t_selcet_CheckedChanged);
            this.t_draw.CheckedChanged += new EventHandler(this.t_draw_CheckedChanged);
            this.t_oneScreen.CheckedChanged += new EventHandler(this.t_oneScreen_CheckedChanged);
            this.t_twoScreen.CheckedChanged += new EventHandler(this.t_twoScreen_CheckedChanged);
            this.t_fourScreen.CheckedChanged += new EventHandler(this.t_fourScreen_CheckedChanged);
            this.t_record.CheckedChanged += new EventHandler(this.t_record_CheckedChanged);

            // 文档画布 (OnCreateDemarcate 由 CalibrationSetting 接; OnAddCalcEntity 在此接,
            // CalibrationSetting 先 -= 再 +=, 仍只接一次)
            this.pnDoc1.OnAddCalcEntity += this.pnDoc1_OnAddCalcEntity;
            this.pnDoc2.OnAddCalcEntity += this.pnDoc2_OnAddCalcEntity;
            this.pnDoc3.OnAddCalcEntity += this.pnDoc3_OnAddCalcEntity;
            this.pnDoc4.OnAddCalcEntity += this.pnDoc4_OnAddCalcEntity;
            this.pnDoc1.OnZoomChanged += this.pnDoc1_OnZoomChanged;
            this.pnDoc2.OnZoomChanged += this.pnDoc2_OnZoomChanged;
            this.pnDoc3.OnZoomChanged += this.pnDoc3_OnZoomChanged;
            this.pnDoc4.OnZoomChanged += this.pnDoc4_OnZoomChanged;
            this.pnDoc1.OnRButtonUP += this.pnDoc1_OnRButtonUP;
            this.pnDoc2.OnRButtonUP += this.pnDoc2_OnRButtonUP;
            this.pnDoc3.OnRButtonUP += this.pnDoc3_OnRButtonUP;
            this.pnDoc4.OnRButtonUP += this.pnDoc4_OnRButtonUP;
            this.pnDoc1.OnCanvasMoving += this.pnDoc1_OnCanvasMoving;
            this.pnDoc2.OnCanvasMoving += this.pnDoc2_OnCanvasMoving;
            this.pnDoc3.OnCanvasMoving += this.pnDoc3_OnCanvasMoving;
            this.pnDoc4.OnCanvasMoving += this.pnDoc4_OnCanvasMoving;
            this.pnDoc1.OnCalcEntityChanged += this.pnDoc1_OnCalcEntityChanged;
            this.pnDoc2.OnCalcEntityChanged += this.pnDoc2_OnCalcEntityChanged;
            this.pnDoc3.OnCalcEntityChanged += this.pnDoc3_OnCalcEntityChanged;
            this.pnDoc4.OnCalcEntityChanged += this.pnDoc4_OnCalcEntityChanged;
            this.pnDoc1.OnBeginCapture += this.pnDoc1_OnBeginCapture;
            this.pnDoc2.OnBeginCapture += this.pnDoc2_OnBeginCapture;
            this.pnDoc3.OnBeginCapture += this.pnDoc3_OnBeginCapture;
            this.pnDoc4.OnBeginCapture += this.pnDoc4_OnBeginCapture;
            this.pnDoc1.OnFinishedCapture += this.pnDoc1_OnFinishedCapture;
            this.pnDoc2.OnFinishedCapture += this.pnDoc2_OnFinishedCapture;
            this.pnDoc3.OnFinishedCapture += this.pnDoc3_OnFinishedCapture;
            this.pnDoc4.OnFinishedCapture += this.pnDoc4_OnFinishedCapture;
            this.pnDoc1.PreviewKeyDown += this.pnDoc1_PreviewKeyDown;
            this.pnDoc2.PreviewKeyDown += this.pnDoc2_PreviewKeyDown;
            this.pnDoc3.PreviewKeyDown += this.pnDoc3_PreviewKeyDown;
            this.pnDoc4.PreviewKeyDown += this.pnDoc4_PreviewKeyDown;
            this.pnDoc1.OnDemarcateChanged += this.pnDoc1_OnDemarcateChanged;
            this.pnDoc4.OnLButtonDown += this.pnDoc4_OnLButtonDown;
            this.MultipleScreen.OnRButtonUP += this.MultipleScreen_OnRButtonUP;
            #endregion

            this.spEx3.ResumeLayout(false);
            this.spEx2.ResumeLayout(false);
            this.spEx1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region 设计器助手

        /// <summary>菜单项 name (Text 先取 text 或名字, 由语言文件改写), 带下拉项 items</summary>
        private static ToolStripMenuItem NewMenuItem(string name, string text = null, params ToolStripItem[] items)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(text ?? name);
            item.Name = name;
            if (items.Length > 0) item.DropDownItems.AddRange(items);
            return item;
        }

        private static ContextMenuStrip NewContextMenu(string name, params ToolStripItem[] items)
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Name = name;
            menu.Items.AddRange(items);
            return menu;
        }

        /// <summary>工具条按钮: 只显示文字 (提示与文字来自语言文件)</summary>
        private static ToolStripButton NewToolButton(string name)
        {
            ToolStripButton button = new ToolStripButton(name);
            button.Name = name;
            button.DisplayStyle = ToolStripItemDisplayStyle.Text;
            return button;
        }

        private static FloatingToolStrip.MyToolStrip NewToolStrip(string name, params ToolStripItem[] items)
        {
            FloatingToolStrip.MyToolStrip strip = new FloatingToolStrip.MyToolStrip();
            strip.Name = name;
            strip.Text = name;
            strip.Items.AddRange(items);
            return strip;
        }

        /// <summary>控件 T, Name 为 name; 标签、按钮、复选框的 Text 先取名字</summary>
        private static T NewControl<T>(string name, bool visible = true) where T : Control, new()
        {
            T c = new T();
            c.Name = name;
            if (c is Label || c is ButtonBase)
            {
                c.Text = name;
                c.AutoSize = true;
            }
            else if (c is Veltetec.oComponent.TipButton)
            {
                c.Text = name;
                c.Size = new Size(100, 28);
            }
            c.Visible = visible;
            return c;
        }

        private static Veltetec.oComponent.TrackEditBarEx NewTrack(string name)
        {
            Veltetec.oComponent.TrackEditBarEx track = NewControl<Veltetec.oComponent.TrackEditBarEx>(name);
            track.Size = new Size(180, 22);
            return track;
        }

        private static ComboBox NewCombo(string name, params object[] items)
        {
            ComboBox combo = new ComboBox();
            combo.Name = name;
            combo.DropDownStyle = ComboBoxStyle.DropDownList;
            combo.Width = 120;
            combo.Items.AddRange(items);
            if (items.Length > 0) combo.SelectedIndex = 0;
            return combo;
        }

        private static PictureBox NewPicture(string name, bool visible)
        {
            PictureBox picture = new PictureBox();
            picture.Name = name;
            picture.Size = new Size(24, 24);
            picture.SizeMode = PictureBoxSizeMode.Zoom;
            picture.Visible = visible;
            return picture;
        }

        private static AxKoDrawLib.AxKoDraw NewCanvas(string name)
        {
            AxKoDrawLib.AxKoDraw canvas = new AxKoDrawLib.AxKoDraw();
            canvas.Name = name;
            canvas.Size = new Size(320, 240);
            canvas.Visible = false;
            return canvas;
        }

        /// <summary>分组框 (默认隐藏, G3 相机时显示), 里面的控件从上往下排</summary>
        private static Veltetec.oComponent.GroupBoxEx NewGroup(string name, params Control[] controls)
        {
            Veltetec.oComponent.GroupBoxEx group = new Veltetec.oComponent.GroupBoxEx();
            group.Name = name;
            group.Text = name;
            group.Size = new Size(190, 40 + 24 * controls.Length);
            FlowLayoutPanel flow = NewFlow(name + "Flow", FlowDirection.TopDown, controls);
            flow.Dock = DockStyle.Fill;
            group.Controls.Add(flow);
            group.Visible = false;
            return group;
        }

        private static FlowLayoutPanel NewFlow(string name, FlowDirection direction, params Control[] controls)
        {
            FlowLayoutPanel flow = new FlowLayoutPanel();
            flow.Name = name;
            flow.FlowDirection = direction;
            flow.WrapContents = direction == FlowDirection.LeftToRight;
            flow.AutoSize = true;
            flow.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            flow.Controls.AddRange(controls);
            return flow;
        }

        /// <summary>页签头隐藏的多页容器 (页由代码切换)</summary>
        private static Veltetec.oComponent.TabControlEx NewTabs(string name, DockStyle dock)
        {
            Veltetec.oComponent.TabControlEx tabs = new Veltetec.oComponent.TabControlEx();
            tabs.Name = name;
            tabs.Dock = dock;
            return tabs;
        }

        /// <summary>在 tabs 里加一页, 页里的控件从上往下排 (可滚动)</summary>
        private static TabPage NewPage(TabControl tabs, string name, params Control[] controls)
        {
            return NewPage(tabs, name, FlowDirection.TopDown, controls);
        }

        /// <summary>一页, 控件按各自的 Dock 放进页里 (先列充满的)</summary>
        private static TabPage NewFillPage(string name, params Control[] controls)
        {
            TabPage page = new TabPage(name);
            page.Name = name;
            page.Controls.AddRange(controls);
            return page;
        }

        private static TabPage NewPage(TabControl tabs, string name, FlowDirection direction, params Control[] controls)
        {
            TabPage page = new TabPage(name);
            page.Name = name;
            FlowLayoutPanel flow = NewFlow(name + "Flow", direction, controls);
            flow.AutoSize = false;
            flow.AutoScroll = true;
            flow.Dock = DockStyle.Fill;
            page.Controls.Add(flow);
            tabs.TabPages.Add(page);
            return page;
        }

        #endregion
    }
}
