/*
 * Switches the main window's interface to Traditional Chinese when the matching menu item is
 * clicked. The handler picks a MingLiU font at the current size and style and saves the language
 * file name to the product's setting ini. It then reloads the UI strings through oLang and points
 * every drawing control, plus the selected camera's window, at that same language file. Captions
 * and fonts for sub-panels, list headers, colour pickers and the file-type filter are then set one
 * by one, and the captions of the selected video-tool buttons are copied into a shared label. The
 * shared state is frame.CurFont and frame.LangFileName, which are set first and read by every
 * later step.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Drawing.Printing;
using System.Timers;
using System.Media;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Veltetec.oComponent;
using System.Drawing.Imaging;
using AxKoDrawLib;
#region USING ZKSNOWHEIGHT_SDK
#endregion

namespace Veltetec
{
    public partial class MainForm : Veltetec.oComponent.KoPaLayoutForm, IMessageFilter
    {
        /// <summary>
        /// Its KoWindows collection is walked by the language handler so that every AxKoDraw
        /// control loads the new language file.
        /// </summary>
        public Veltetec.KoWindow wnds;
        public Veltetec.oTool.InsertFontPic insertFontPic;
        public Veltetec.oTool.DocVideoTool docVideoTool;
        /// <summary>
        /// A second InsertFontPic panel; its colour picker reads its captions from the
        /// "DocinsertFontPic" section rather than "insertFontPic".
        /// </summary>
        public Veltetec.oTool.InsertFontPic DocinsertFontPic;
        /// <summary>
        /// Shared caption label written by both video-tool switches; the docVideoTool switch runs
        /// last, so its caption wins whenever its SelectedIndex is 0 to 10.
        /// </summary>
        public System.Windows.Forms.Label lbVideoToolsText;
        public Veltetec.oTool.VideoAdj videoAdj;
        public Veltetec.oTool.VideoParam videoParam;

        /// <summary>
        /// The three drawsetting panels each get the new font on their TeLineParent, and their
        /// colour pickers read captions from a section named after the panel.
        /// </summary>
        public Veltetec.oTool.drawsetting drawset;
        public Veltetec.oTool.drawsetting measureset;
        public Veltetec.oTool.drawsetting Docdrawset;
        /// <summary>
        /// Holds up to five filter entries whose captions are replaced by index during a language
        /// switch.
        /// </summary>
        public Veltetec.oComponent.ComboBoxEx cbFileTypeFilter;
        private Veltetec.oComponent.TrackEditBarEx TeLineParent;
        public Veltetec.oComponent.ListViewEx lvDoc;

        public System.Windows.Forms.TextBox tbResult;

        public System.Windows.Forms.ToolStripMenuItem mnAdVancedSetting;
        public Veltetec.oTool.VideoAdj DocvideoAdj;
        /// <summary>
        /// Positioned by offset from videoAdj.CbPreviewRes rather than by absolute coordinates.
        /// </summary>
        public Veltetec.oComponent.TipButton btResLock;
        /// <summary>
        /// Both cross-rule panels have their colour picker captions read from a section named after
        /// the field.
        /// </summary>
        public Veltetec.oTool.CrossRulesetting crossRulesetting;
        public Veltetec.oTool.CrossRulesetting DoccrossRulesetting;
        
        /// <summary>
        /// These IP camera controls take their captions from the matching videoParam controls
        /// instead of from the language file.
        /// </summary>
        private Label IPCam_lbBrightness;
        private CheckBox IPCam_ckAwb;
        private CheckBox IPCam_ckExp;
        private Label IPCam_lbSaturation;
        private Label IPCam_lbContrast;
        private CheckBox ckHeightSnapShot;
        private CheckBox ck_hdr;
        private Label G3_Hdr_sanpshot_Msg;
        private Label TopMsgText;
        private ToolStrip toolStrip1;
        private Label plBottom_Pre_Rs;
        private Label lbrd4000;
        private Label lbrdlowlight;


        #region Events


        #region ChangeSkin
        /// <summary>
        /// Applies Traditional Chinese throughout the form: it sets the font, saves and loads the
        /// language file, updates the embedded drawing controls, then refreshes captions and fonts
        /// control by control.
        /// </summary>
        private void tsmnChineseTai_Click(object sender, EventArgs e)
        {
            // Only the font family changes; size and style are taken from the form's current Font.
            frame.CurFont = new System.Drawing.Font("MingLiU", Font.Size, Font.Style);
            // The same file name is reused below in the full path given to each drawing control.
            frame.LangFileName = "0x0404.ini";
            // Saves the choice under section AppProductName, key "Language", in the product's ini
            // inside the setting\app folder.
            oLang.WritePrivateProfileString(frame.AppProductName, "Language", frame.LangFileName, AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
            // The value returned by oInitUILang replaces LangFileName, so frame ends up holding
            // whatever name that call reports rather than the literal set above.
            frame.LangFileName = oLang.oInitUILang(Path.Combine(Application.StartupPath, "setting\\Lang\\"), frame.LangFileName, this, frame.CurFont);
            // Every drawing window receives the full path under the startup folder's setting\Lang
            // directory.
            foreach (AxKoDraw axkodraw in wnds.KoWindows)
            {
                axkodraw.KoSetLanguageFile(Path.Combine(Application.StartupPath, "setting\\Lang\\0x0404.ini"));
            }
            // The selected camera's window is updated separately; the two null checks skip this
            // when no camera is selected or the camera has no window.
            if (frame.SelectedCam != null)
            {
                if (frame.SelectedCam.KoWnd != null)
                {
                    frame.SelectedCam.KoWnd.KoSetLanguageFile(Path.Combine(Application.StartupPath, "setting\\Lang\\0x0404.ini"));
                }                
            }
            // OcrStart runs on a new thread; IsBackground keeps it from holding the process open
            // when the form closes.
            oThread = new Thread(OcrStart);
            oThread.IsBackground = true;
            oThread.Start(); 
            // The resolution caption is rebuilt only when IsIPCAM_mode is 0, for example width
            // 1920 and height 1080 give "<localized prefix>:1920×1080".
            if (IsIPCAM_mode == 0)
            {
                plBottom_Pre_Rs.Text = oLang.oReadLangFromIni("toolStrip1", "Text_plBottom_Pre_Rs") + ":" + IPCam_Width.ToString() + "×" + IPCam_Height.ToString();
            }
            G3_fw_mode_GBox.Text = oLang.oReadLangFromIni("MainForm", "Text_G3_fw_mode_GBox");
            RdShenWu.Text = oLang.oReadLangFromIni("MainForm", "Text_RdShenWu");
            RdGongYe.Text = oLang.oReadLangFromIni("MainForm", "Text_RdGongYe");
            ck_hdr.Text = oLang.oReadLangFromIni("MainForm", "Text_ck_hdr");
            G3_WBfanWeiBox.Text = oLang.oReadLangFromIni("MainForm", "Text_G3_WBfanWeiBox");
            rd4000.Text = oLang.oReadLangFromIni("MainForm", "Text_rd4000");
            rd7500.Text = oLang.oReadLangFromIni("MainForm", "Text_rd7500");
            rdlowlight.Text = oLang.oReadLangFromIni("MainForm", "Text_rdlowlight");
            // These labels use the same keys as rd4000 and rdlowlight, so each label shows the
            // same text as its radio button.
            lbrd4000.Text = oLang.oReadLangFromIni("MainForm", "Text_rd4000");
            lbrdlowlight.Text = oLang.oReadLangFromIni("MainForm", "Text_rdlowlight");
            ReSet_KOWndClipBox_Location();
            TopMsgText.Text = oLang.oReadLangFromIni("MainForm", "Text_TopMsgText");
            G3_Hdr_sanpshot_Msg.Text = oLang.oReadLangFromIni("MainForm", "Text_G3_Hdr_sanpshot_Msg");
            videoAdj.Ck_ImageAdd_4K_3840.Text = oLang.oReadLangFromIni("MainForm", "Text_Ck_ImageAdd_4K_3840");
            ReadIniFile();
            // AutoSize lets these panels and labels grow or shrink to fit captions of a different
            // length in the new font.
            videoParam.plSaveVideoParam.AutoSize = true;
            videoParam.CkSaveVideoParam.AutoSize = true;
            videoParam.plOneWB.AutoSize = true;
            videoParam.lbbtOneWB.AutoSize = true;
            videoParam.plUserWB.AutoSize = true;
            videoParam.lbbtUserWB.AutoSize = true;

            // The preview and snapshot resolution label panels are fixed at 202 by 22 pixels with
            // a 160 by 12 inner label.
            videoAdj.pllbcbPreviewRes.Width = 202;
            videoAdj.pllbcbPreviewRes.Height = 22;
            videoAdj.lbcbPreviewRes.Width = 160;
            videoAdj.lbcbPreviewRes.Height = 12;
            videoAdj.pllbcbSnapRes.Width = 202;
            videoAdj.pllbcbSnapRes.Height = 22;
            videoAdj.lbcbSnapRes.Width = 160;
            videoAdj.lbcbSnapRes.Height = 12;
            videoAdj.Ck_ImageAdd_4K_3840.AutoSize = true;

            // Offsets are relative to the preview-resolution combo, for example a combo at (10,
            // 40) puts the lock button at (137, 70) and pictureBox2 at (118, 54).
            btResLock.Location = new Point(videoAdj.CbPreviewRes.Location.X + 127, videoAdj.CbPreviewRes.Location.Y + 30);
            pictureBox2.Location = new Point(videoAdj.CbPreviewRes.Location.X + 108, videoAdj.CbPreviewRes.Location.Y + 14);
            // The filter handler is detached while the selection and item captions are changed, so
            // that resetting SelectedIndex and replacing items does not run filtering midway; it
            // is reattached once all captions are set.
            cbFileTypeFilter.SelectedIndexChanged -= new EventHandler(this.cbFileTypeFilter_SelectedIndexChanged);
            cbFileTypeFilter.Font = frame.CurFont;
            cbFileTypeFilter.SelectedIndex = 0;
            // Each Count guard skips a slot the combo does not have, so a combo with three items
            // only gets the all, picture and PDF captions.
            if (cbFileTypeFilter.Items.Count > 0) cbFileTypeFilter.Items[0] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterAll");
            if (cbFileTypeFilter.Items.Count > 1) cbFileTypeFilter.Items[1] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterPic");
            if (cbFileTypeFilter.Items.Count > 2) cbFileTypeFilter.Items[2] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterPdf");
            if (cbFileTypeFilter.Items.Count > 3) cbFileTypeFilter.Items[3] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterVideo");
            if (cbFileTypeFilter.Items.Count > 4) cbFileTypeFilter.Items[4] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterOcr");
            cbFileTypeFilter.SelectedIndexChanged += new EventHandler(this.cbFileTypeFilter_SelectedIndexChanged);
            IPCam_BtSpeedMode.Text = oLang.oReadLangFromIni("MainForm", "Text_IPCam_BtSpeedMode");
            IPCam_BtHeightMode.Text = oLang.oReadLangFromIni("MainForm", "Text_IPCam_BtHeightMode");
            ckHeightSnapShot.Text = oLang.oReadLangFromIni("MainForm", "Text_ckHeightSnapShot");

            #region AdjustColorCurve
            // Each region below gives one settings panel's own child control the new font.
            videoAdj.TzColorCurves.Font = frame.CurFont;
            #endregion

            #region DrawSet
            this.drawset.TeLineParent.Font = frame.CurFont;
            #endregion

            #region WordMeasureSetting
            this.measureset.TeLineParent.Font = frame.CurFont;
            #endregion

            #region DocAdjustColorCurve
            this.DocvideoAdj.TzColorCurves.Font = frame.CurFont;
            #endregion

            #region DocDrawSet
            this.Docdrawset.TeLineParent.Font = frame.CurFont;
            #endregion

            #region DocMeasureSet 
            this.Docmeasureset.TeLineParent.Font = frame.CurFont;
            #endregion
            this.lvDoc.Font = frame.CurFont;
            // Column headers of the document list read their text from the ListViewDoc section.
            Header1.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_Name");
            Header2.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_Type");
            Header3.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_LastEditTime");
            Header4.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_Size");
            Header5.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_Resolution");
            this.mnAdVancedSetting.Font = frame.CurFont;
            // The form's own font is set after the sub-panels, then the result box, tab bar and
            // language-setting item follow.
            this.Font = frame.CurFont;
            this.tbResult.Font = frame.CurFont;
            this.tabBar.Font = frame.CurFont;
            this.tabBar.Text = oLang.oReadLangFromIni("MainForm", "Text_tabbar");
            this.SkinFormLangSetting.Font = frame.CurFont;
            this.SkinFormLangSetting.Text = oLang.oReadLangFromIni("MainForm", "Text_SkinFormLangSetting");
            this.drawset.ccColor.Font = frame.CurFont;
            // Every colour picker reads Tiltle and Text from a section named after the panel that
            // owns it, with the same two keys each time.
            this.drawset.ccColor.Tiltle = oLang.oReadLangFromIni("drawset", "Text_ColorTiltle");
            this.drawset.ccColor.Text = oLang.oReadLangFromIni("drawset", "Text_ColorText");
            this.measureset.ccColor.Tiltle = oLang.oReadLangFromIni("measureset", "Text_ColorTiltle");
            this.measureset.ccColor.Text = oLang.oReadLangFromIni("measureset", "Text_ColorText");
            this.insertFontPic.FontColorset.Font = frame.CurFont;
            this.insertFontPic.FontColorset.Tiltle = oLang.oReadLangFromIni("insertFontPic", "Text_ColorTiltle");
            this.insertFontPic.FontColorset.Text = oLang.oReadLangFromIni("insertFontPic", "Text_ColorText");
            this.Docdrawset.ccColor.Font = frame.CurFont;
            this.Docdrawset.ccColor.Tiltle = oLang.oReadLangFromIni("Docdrawset", "Text_ColorTiltle");
            this.Docdrawset.ccColor.Text = oLang.oReadLangFromIni("Docdrawset", "Text_ColorText");
            this.Docmeasureset.ccColor.Font = frame.CurFont;
            this.Docmeasureset.ccColor.Tiltle = oLang.oReadLangFromIni("Docmeasureset", "Text_ColorTiltle");
            this.Docmeasureset.ccColor.Text = oLang.oReadLangFromIni("Docmeasureset", "Text_ColorText");
            this.DocinsertFontPic.FontColorset.Font = frame.CurFont;
            this.DocinsertFontPic.FontColorset.Tiltle = oLang.oReadLangFromIni("DocinsertFontPic", "Text_ColorTiltle");
            this.DocinsertFontPic.FontColorset.Text = oLang.oReadLangFromIni("DocinsertFontPic", "Text_ColorText");
            crossRulesetting.ccColor.Font = frame.CurFont;
            crossRulesetting.ccColor.Tiltle = oLang.oReadLangFromIni("crossRulesetting", "Text_ColorTiltle");
            crossRulesetting.ccColor.Text = oLang.oReadLangFromIni("crossRulesetting", "Text_ColorText");
            DoccrossRulesetting.ccColor.Font = frame.CurFont;
            DoccrossRulesetting.ccColor.Tiltle = oLang.oReadLangFromIni("DoccrossRulesetting", "Text_ColorTiltle");
            DoccrossRulesetting.ccColor.Text = oLang.oReadLangFromIni("DoccrossRulesetting", "Text_ColorText");
            this.videoTool.Font = frame.CurFont;
            // Copies the caption of the currently selected videoTool button (Bt0 to Bt10) into the
            // shared label; an index outside 0 to 10 leaves the label unchanged.
            switch (videoTool.SelectedIndex)
            {
                case 0:
                    lbVideoToolsText.Font = frame.CurFont;
                    lbVideoToolsText.Text = videoTool.Bt0.Text;
                    break;
                case 1:
                    lbVideoToolsText.Font = frame.CurFont;
                    lbVideoToolsText.Text = videoTool.Bt1.Text;
                    break;
                case 2:
                    lbVideoToolsText.Font = frame.CurFont;
                    lbVideoToolsText.Text = videoTool.Bt2.Text;
                    break;
                case 3:
                    lbVideoToolsText.Font = frame.CurFont;
                    lbVideoToolsText.Text = videoTool.Bt3.Text;
                    break;
                case 4:
                    lbVideoToolsText.Font = frame.CurFont;
                    lbVideoToolsText.Text = videoTool.Bt4.Text;
                    break;
                case 5:
                    lbVideoToolsText.Text = videoTool.Bt5.Text;
                    break;
                case 6:
                    lbVideoToolsText.Font = frame.CurFont;
                    lbVideoToolsText.Text = videoTool.Bt6.Text;
                    break;
                case 7:
                    lbVideoToolsText.Font = frame.CurFont;
                    lbVideoToolsText.Text = videoTool.Bt7.Text;
                    break;
                case 8:
                    lbVideoToolsText.Font = frame.CurFont;
                    lbVideoToolsText.Text = videoTool.Bt8.Text;
                    break;
                case 9:
                    lbVideoToolsText.Font = frame.CurFont;
                    lbVideoToolsText.Text = videoTool.Bt9.Text;
                    break;
                case 10:
                    lbVideoToolsText.Font = frame.CurFont;
                    lbVideoToolsText.Text = videoTool.Bt10.Text;
                    break;
            }
            this.docVideoTool.Font = frame.CurFont;
            // Writes the same label as the switch above, so a docVideoTool index of 0 to 10
            // overwrites whatever videoTool set.
            switch (docVideoTool.SelectedIndex)
            {
                case 0:
                    lbVideoToolsText.Font = frame.CurFont;
                    lbVideoToolsText.Text = docVideoTool.Bt0.Text;
                    break;
                case 1:
                    lbVideoToolsText.Font = frame.CurFont;
                    lbVideoToolsText.Text = docVideoTool.Bt1.Text;
                    break;
                case 2:
                    lbVideoToolsText.Font = frame.CurFont;
                    lbVideoToolsText.Text = docVideoTool.Bt2.Text;
                    break;
                case 3:
                    lbVideoToolsText.Font = frame.CurFont;
                    lbVideoToolsText.Text = docVideoTool.Bt3.Text;
                    break;
                case 4:
                    lbVideoToolsText.Font = frame.CurFont;
                    lbVideoToolsText.Text = docVideoTool.Bt4.Text;
                    break;
                case 5:
                    lbVideoToolsText.Font = frame.CurFont;
                    lbVideoToolsText.Text = docVideoTool.Bt5.Text;
                    break;
                case 6:
                    lbVideoToolsText.Font = frame.CurFont;
                    lbVideoToolsText.Text = docVideoTool.Bt6.Text;
                    break;
                case 7:
                    lbVideoToolsText.Font = frame.CurFont;
                    lbVideoToolsText.Text = docVideoTool.Bt7.Text;
                    break;
                case 8:
                    lbVideoToolsText.Font = frame.CurFont;
                    lbVideoToolsText.Text = docVideoTool.Bt8.Text;
                    break;
                case 9:
                    lbVideoToolsText.Font = frame.CurFont;
                    lbVideoToolsText.Text = docVideoTool.Bt9.Text;
                    break;
                case 10:
                    lbVideoToolsText.Font = frame.CurFont;
                    lbVideoToolsText.Text = docVideoTool.Bt10.Text;
                    break;
            }
            // The IP camera controls mirror the captions of the matching videoParam controls as
            // those controls read at this point, keeping both panels' wording the same.
            IPCam_ckExp.Text = videoParam.CkExposure.Text;
            IPCam_ckAwb.Text = videoParam.CkWb.Text;
            IPCam_lbBrightness.Text = videoParam.Label4.Text;
            IPCam_lbContrast.Text = videoParam.Label6.Text;
            IPCam_lbSaturation.Text = videoParam.Label7.Text;
            IPCam_btDefaultPam.Text = videoParam.btDefaultVideoParma.Text;

        }
        #endregion
        #endregion

    }
}
