/*
 * Switches the main form to another language file at runtime when the Russian or Polish menu item
 * is clicked. Each handler builds an Arial font at the form's current size and style, stores the
 * chosen file name in the application's ini file, and has oLang load strings and apply them with
 * that font. It then points every drawing window and the selected camera's window at the same
 * file, and starts the OCR worker on a new thread. Next it reads captions key by key from sections
 * such as MainForm, ListViewDoc and drawset, and copies some captions from other controls. Both
 * handlers run the same steps in the same order, and the Polish one also applies the new font to
 * more controls.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Threading;
using System.Windows.Forms;
using AxKoDrawLib;
using KoDrawLib;
using Veltetec.oComponent;
using Veltetec.oTool;
using Newtonsoft.Json;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm , IMessageFilter 
    {
        #region Variables


        #endregion






        /// <summary>
        /// Controls whose captions both language handlers reload from the MainForm section of the
        /// language file.
        /// </summary>
        private Veltetec.oComponent.TipButton IPCam_btDefaultPam;
        private Veltetec.oComponent.GroupBoxEx G3_fw_mode_GBox;
        private Veltetec.oComponent.RadioButtonEx RdGongYe;
        private Veltetec.oComponent.RadioButtonEx RdShenWu;
        private Veltetec.oComponent.GroupBoxEx G3_WBfanWeiBox;
        private Veltetec.oComponent.RadioButtonEx rd7500;
        private Veltetec.oComponent.RadioButtonEx rd4000;

        //OCR

        #region Methods
        #region Menu Click
        private void tsmnRussian_Click(object sender, EventArgs e)
        {

            // Only the font family changes; size and style are kept. A form at 9pt bold gets a 9pt
            // bold Arial, and every later Font assignment in this handler reuses this one object.
            frame.CurFont = new Font("Arial", base.Font.Size, base.Font.Style);
            // The name is set before the write below because that call stores frame.LangFileName
            // as the saved language setting.
            frame.LangFileName = "0x0419.ini";
            // Passes section AppProductName, key Language and the file name. The path is plain
            // string concatenation, so a product name P gives SettingIniFilePath followed by
            // .\setting\app\P.ini.
            oLang.WritePrivateProfileString(frame.AppProductName, "Language", frame.LangFileName, AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
            // oLang reads from the setting\Lang folder under the executable's directory and
            // applies the strings and font to this form. Its return value then replaces
            // frame.LangFileName, so the name kept afterwards is whatever oLang reports.
            frame.LangFileName = oLang.oInitUILang(Path.Combine(Application.StartupPath, @"setting\Lang\"), frame.LangFileName, this, frame.CurFont);

            // Each window in wnds.KoWindows keeps its own language file, so each one is given this
            // file by full path. The path is a literal and does not read frame.LangFileName.
            foreach (AxKoDrawLib.AxKoDraw wnd in wnds.KoWindows)
            {
                wnd.KoSetLanguageFile(Path.Combine(Application.StartupPath, @"setting\Lang\0x0419.ini"));
            }
            // Both checks are needed: there may be no selected camera, or a camera without a
            // drawing window, and either case would throw a NullReferenceException on the call
            // below.
            if (frame.SelectedCam != null)
            {
                if (frame.SelectedCam.KoWnd != null)
                {
                    frame.SelectedCam.KoWnd.KoSetLanguageFile(Path.Combine(Application.StartupPath, @"setting\Lang\0x0419.ini"));
                }

            }

            //OCR
            oThread = new Thread(OcrStart);
            // A new thread running OcrStart replaces the reference held in oThread. As a
            // background thread it does not keep the process alive after the last foreground
            // thread ends. It starts before the captions below are read, so it runs alongside
            // them.
            oThread.IsBackground = true;
            oThread.Start();

            // These captions are read by key one at a time, after oInitUILang has loaded the file
            // above, so they take text from the newly chosen language file.
            G3_fw_mode_GBox.Text = oLang.oReadLangFromIni("MainForm", "Text_G3_fw_mode_GBox");
            RdShenWu.Text = oLang.oReadLangFromIni("MainForm", "Text_RdShenWu");
            RdGongYe.Text = oLang.oReadLangFromIni("MainForm", "Text_RdGongYe");
            ck_hdr.Text = oLang.oReadLangFromIni("MainForm", "Text_ck_hdr");

            // The group box caption and its two radio buttons are reloaded together, followed by
            // rdlowlight and the top message texts.
            G3_WBfanWeiBox.Text = oLang.oReadLangFromIni("MainForm", "Text_G3_WBfanWeiBox");
            rd4000.Text = oLang.oReadLangFromIni("MainForm", "Text_rd4000");
            rd7500.Text = oLang.oReadLangFromIni("MainForm", "Text_rd7500");
            rdlowlight.Text = oLang.oReadLangFromIni("MainForm", "Text_rdlowlight");
            TopMsgText.Text = oLang.oReadLangFromIni("MainForm", "Text_TopMsgText");
            G3_Hdr_sanpshot_Msg.Text = oLang.oReadLangFromIni("MainForm", "Text_G3_Hdr_sanpshot_Msg");

            // The 4K option on the videoAdj panel reads its caption from the MainForm section, not
            // from a section named after the panel.
            videoAdj.Ck_ImageAdd_4K_3840.Text = oLang.oReadLangFromIni("MainForm", "Text_Ck_ImageAdd_4K_3840");
            // Called here, after the MainForm captions are set and before the file-type filter
            // list is rewritten.
            ReadIniFile();


            // Detaching first keeps the assignment of SelectedIndex below from raising
            // SelectedIndexChanged and running the filter handler in the middle of the update.
            cbFileTypeFilter.SelectedIndexChanged -= new System.EventHandler(this.cbFileTypeFilter_SelectedIndexChanged);

            // Selection returns to index 0, the entry that receives the all-files caption.
            cbFileTypeFilter.SelectedIndex = 0;
            // Each slot is rewritten only if it exists. A list of three entries gets the all,
            // picture and PDF captions, and indexes 3 and 4 are skipped without an out-of-range
            // error.
            if (cbFileTypeFilter.Items.Count > 0) cbFileTypeFilter.Items[0] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterAll");
            if (cbFileTypeFilter.Items.Count > 1) cbFileTypeFilter.Items[1] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterPic");
            if (cbFileTypeFilter.Items.Count > 2) cbFileTypeFilter.Items[2] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterPdf");
            if (cbFileTypeFilter.Items.Count > 3) cbFileTypeFilter.Items[3] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterVideo");
            if (cbFileTypeFilter.Items.Count > 4) cbFileTypeFilter.Items[4] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterOcr");

            // Because the same handler was removed with -= above, this += leaves the subscription
            // count as it was before the click, which is one if it was attached once.
            cbFileTypeFilter.SelectedIndexChanged += new System.EventHandler(this.cbFileTypeFilter_SelectedIndexChanged);

            // Captions for the two IPCam mode buttons and the snapshot check box.
            IPCam_BtSpeedMode.Text = oLang.oReadLangFromIni("MainForm", "Text_IPCam_BtSpeedMode");
            IPCam_BtHeightMode.Text = oLang.oReadLangFromIni("MainForm", "Text_IPCam_BtHeightMode");

            ckHeightSnapShot.Text = oLang.oReadLangFromIni("MainForm", "Text_ckHeightSnapShot");

            // The color-curve control and line panels in both the video and the document sets take
            // the shared font object directly.
            videoAdj.TzColorCurves.Font = frame.CurFont;
            drawset.TeLineParent.Font = frame.CurFont;
            measureset.TeLineParent.Font = frame.CurFont;

            DocvideoAdj.TzColorCurves.Font = frame.CurFont;
            Docdrawset.TeLineParent.Font = frame.CurFont;
            Docmeasureset.TeLineParent.Font = frame.CurFont;

            //----------------------------列表区-------------------------------
            Header1.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_Name");
            // These column headers come from the ListViewDoc section, not from MainForm.
            Header2.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_Type");
            Header3.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_LastEditTime");
            Header4.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_Size");
            Header5.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_Resolution");

            //----------------------------------------------------
            tabBar.Text = oLang.oReadLangFromIni("MainForm", "Text_tabbar");//标签头
            // The caption of the language-setting form is reloaded along with the tab bar text.
            SkinFormLangSetting.Text = oLang.oReadLangFromIni("MainForm", "Text_SkinFormLangSetting");

            drawset.ccColor.Font = frame.CurFont;

            // Tiltle is spelled as the control's property defines it. Each color picker reads its
            // title and text from a section named after the panel that owns it, such as drawset
            // here or Docdrawset below.
            drawset.ccColor.Tiltle = oLang.oReadLangFromIni("drawset", "Text_ColorTiltle");
            drawset.ccColor.Text = oLang.oReadLangFromIni("drawset", "Text_ColorText");

            // For this picker only the title and text are reloaded; its font is not set in this
            // handler.
            measureset.ccColor.Tiltle = oLang.oReadLangFromIni("measureset", "Text_ColorTiltle");
            measureset.ccColor.Text = oLang.oReadLangFromIni("measureset", "Text_ColorText");

            // The text-insertion panels use FontColorset rather than ccColor, and they follow the
            // same pattern of font first, then title and text.
            insertFontPic.FontColorset.Font = frame.CurFont;

            insertFontPic.FontColorset.Tiltle = oLang.oReadLangFromIni("insertFontPic", "Text_ColorTiltle");
            insertFontPic.FontColorset.Text = oLang.oReadLangFromIni("insertFontPic", "Text_ColorText");

            // Document-side pickers read from their own Doc-prefixed sections, so the two sets can
            // carry different strings.
            Docdrawset.ccColor.Font = frame.CurFont;

            Docdrawset.ccColor.Tiltle = oLang.oReadLangFromIni("Docdrawset", "Text_ColorTiltle");
            Docdrawset.ccColor.Text = oLang.oReadLangFromIni("Docdrawset", "Text_ColorText");

            // Font is set before the title and text, matching the other pickers.
            Docmeasureset.ccColor.Font = frame.CurFont;

            Docmeasureset.ccColor.Tiltle = oLang.oReadLangFromIni("Docmeasureset", "Text_ColorTiltle");
            Docmeasureset.ccColor.Text = oLang.oReadLangFromIni("Docmeasureset", "Text_ColorText");

            // Document-side picker of the text-insertion panel.
            DocinsertFontPic.FontColorset.Font = frame.CurFont;

            DocinsertFontPic.FontColorset.Tiltle = oLang.oReadLangFromIni("DocinsertFontPic", "Text_ColorTiltle");
            DocinsertFontPic.FontColorset.Text = oLang.oReadLangFromIni("DocinsertFontPic", "Text_ColorText");

            //------------十字线颜色------------------
            crossRulesetting.ccColor.Font = frame.CurFont;
            // The color picker of the cross-line settings reads from the crossRulesetting section.
            crossRulesetting.ccColor.Tiltle = oLang.oReadLangFromIni("crossRulesetting", "Text_ColorTiltle");
            crossRulesetting.ccColor.Text = oLang.oReadLangFromIni("crossRulesetting", "Text_ColorText");

            // Same for the document-side cross-line panel, using its own section.
            DoccrossRulesetting.ccColor.Font = frame.CurFont;
            DoccrossRulesetting.ccColor.Tiltle = oLang.oReadLangFromIni("DoccrossRulesetting", "Text_ColorTiltle");
            DoccrossRulesetting.ccColor.Text = oLang.oReadLangFromIni("DoccrossRulesetting", "Text_ColorText");


            // videoToolBar
            switch (videoTool.SelectedIndex)
            {
                // The label shows the caption of the button that matches the selected index, from
                // 0 to 10. An index outside that range, such as -1, leaves the label as it was.
                case 0:
                    lbVideoToolsText.Text = videoTool.Bt0.Text;
                    break;
                case 1:
                    lbVideoToolsText.Text = videoTool.Bt1.Text;
                    break;
                case 2:
                    lbVideoToolsText.Text = videoTool.Bt2.Text;
                    break;
                case 3:
                    lbVideoToolsText.Text = videoTool.Bt3.Text;
                    break;
                case 4:
                    lbVideoToolsText.Text = videoTool.Bt4.Text;
                    break;
                case 5:
                    lbVideoToolsText.Text = videoTool.Bt5.Text;
                    break;
                case 6:
                    lbVideoToolsText.Text = videoTool.Bt6.Text;
                    break;
                case 7:
                    lbVideoToolsText.Text = videoTool.Bt7.Text;
                    break;
                case 8:
                    lbVideoToolsText.Text = videoTool.Bt8.Text;
                    break;
                case 9:
                    lbVideoToolsText.Text = videoTool.Bt9.Text;
                    break;
                case 10:
                    lbVideoToolsText.Text = videoTool.Bt10.Text;
                    break;
            }

            // This switch runs after the one above and writes the same label. When docVideoTool
            // also has an index from 0 to 10, its button caption is the one the label keeps.
            switch (docVideoTool.SelectedIndex)
            {
                case 0:
                    lbVideoToolsText.Text = docVideoTool.Bt0.Text;
                    break;
                case 1:
                    lbVideoToolsText.Text = docVideoTool.Bt1.Text;
                    break;
                case 2:
                    lbVideoToolsText.Text = docVideoTool.Bt2.Text;
                    break;
                case 3:
                    lbVideoToolsText.Text = docVideoTool.Bt3.Text;
                    break;
                case 4:
                    lbVideoToolsText.Text = docVideoTool.Bt4.Text;
                    break;
                case 5:
                    lbVideoToolsText.Text = docVideoTool.Bt5.Text;
                    break;
                case 6:
                    lbVideoToolsText.Text = docVideoTool.Bt6.Text;
                    break;
                case 7:
                    lbVideoToolsText.Text = docVideoTool.Bt7.Text;
                    break;
                case 8:
                    lbVideoToolsText.Text = docVideoTool.Bt8.Text;
                    break;
                case 9:
                    lbVideoToolsText.Text = docVideoTool.Bt9.Text;
                    break;
                case 10:
                    lbVideoToolsText.Text = docVideoTool.Bt10.Text;
                    break;
            }

            // The IPCam controls copy captions from the videoParam panel instead of reading the
            // ini, so they show whatever text those controls hold at this point.
            IPCam_ckExp.Text = videoParam.CkExposure.Text;
            IPCam_ckAwb.Text = videoParam.CkWb.Text;
            IPCam_lbBrightness.Text = videoParam.Label4.Text;
            IPCam_lbContrast.Text = videoParam.Label6.Text;
            IPCam_lbSaturation.Text = videoParam.Label7.Text;
            IPCam_btDefaultPam.Text = videoParam.btDefaultVideoParma.Text;//设置默认

        }

        /// <summary>
        /// Runs the same steps as the Russian handler with a different language file. It also
        /// applies frame.CurFont to the filter box, the document list, the advanced-settings menu,
        /// the form itself, tbResult, the tab bar, the language-setting form, both tool bars and
        /// the tool label.
        /// </summary>
        private void tsmnPolish_Click(object sender, EventArgs e)
        {
            // base.Font is read before this.Font is reassigned further down, so the size and style
            // come from the font the form had when the item was clicked.
            frame.CurFont = new Font("Arial", base.Font.Size, base.Font.Style);
            // Set before the write below, which stores this name under the Language key.
            frame.LangFileName = "0x0415.ini";
            oLang.WritePrivateProfileString(frame.AppProductName, "Language", frame.LangFileName, AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
            // The name that oLang returns replaces the one assigned above.
            frame.LangFileName = oLang.oInitUILang(Path.Combine(Application.StartupPath, @"setting\Lang\"), frame.LangFileName, this, frame.CurFont);

            // The drawing windows are given the file by a literal full path, not through
            // frame.LangFileName.
            foreach (AxKoDrawLib.AxKoDraw wnd in wnds.KoWindows)
            {
                wnd.KoSetLanguageFile(Path.Combine(Application.StartupPath, @"setting\Lang\0x0415.ini"));
            }

            // Guards against there being no selected camera, or a camera that has no drawing
            // window.
            if (frame.SelectedCam != null)
            {
                if (frame.SelectedCam.KoWnd != null)
                {
                    frame.SelectedCam.KoWnd.KoSetLanguageFile(Path.Combine(Application.StartupPath, @"setting\Lang\0x0415.ini"));
                }

            }

            //OCR
            oThread = new Thread(OcrStart);
            // As a background thread it will not keep the process running on exit. Like the
            // Russian handler, this one assigns a new thread to oThread on every click.
            oThread.IsBackground = true;
            oThread.Start();

            // Read after the language file has been loaded above, so these captions come from the
            // new file.
            G3_fw_mode_GBox.Text = oLang.oReadLangFromIni("MainForm", "Text_G3_fw_mode_GBox");
            RdShenWu.Text = oLang.oReadLangFromIni("MainForm", "Text_RdShenWu");
            RdGongYe.Text = oLang.oReadLangFromIni("MainForm", "Text_RdGongYe");
            ck_hdr.Text = oLang.oReadLangFromIni("MainForm", "Text_ck_hdr");

            G3_WBfanWeiBox.Text = oLang.oReadLangFromIni("MainForm", "Text_G3_WBfanWeiBox");
            rd4000.Text = oLang.oReadLangFromIni("MainForm", "Text_rd4000");
            rd7500.Text = oLang.oReadLangFromIni("MainForm", "Text_rd7500");
            rdlowlight.Text = oLang.oReadLangFromIni("MainForm", "Text_rdlowlight");
            TopMsgText.Text = oLang.oReadLangFromIni("MainForm", "Text_TopMsgText");

            G3_Hdr_sanpshot_Msg.Text = oLang.oReadLangFromIni("MainForm", "Text_G3_Hdr_sanpshot_Msg");

            videoAdj.Ck_ImageAdd_4K_3840.Text = oLang.oReadLangFromIni("MainForm", "Text_Ck_ImageAdd_4K_3840");
            // Called at the same point in the sequence as in the Russian handler.
            ReadIniFile();

            // Detached so that setting SelectedIndex below does not run the filter handler partway
            // through.
            cbFileTypeFilter.SelectedIndexChanged -= new System.EventHandler(this.cbFileTypeFilter_SelectedIndexChanged);

            // Unlike the Russian handler, the filter box also takes the new font here.
            cbFileTypeFilter.Font = frame.CurFont;
            cbFileTypeFilter.SelectedIndex = 0;
            // Guarded by Count, so a shorter list is only partly renamed and never indexed past
            // its end.
            if (cbFileTypeFilter.Items.Count > 0) cbFileTypeFilter.Items[0] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterAll");
            if (cbFileTypeFilter.Items.Count > 1) cbFileTypeFilter.Items[1] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterPic");
            if (cbFileTypeFilter.Items.Count > 2) cbFileTypeFilter.Items[2] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterPdf");
            if (cbFileTypeFilter.Items.Count > 3) cbFileTypeFilter.Items[3] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterVideo");
            if (cbFileTypeFilter.Items.Count > 4) cbFileTypeFilter.Items[4] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterOcr");
            // Re-subscribed once, which matches the single -= above.
            cbFileTypeFilter.SelectedIndexChanged += new System.EventHandler(this.cbFileTypeFilter_SelectedIndexChanged);
            IPCam_BtSpeedMode.Text = oLang.oReadLangFromIni("MainForm", "Text_IPCam_BtSpeedMode");
            IPCam_BtHeightMode.Text = oLang.oReadLangFromIni("MainForm", "Text_IPCam_BtHeightMode");
            ckHeightSnapShot.Text = oLang.oReadLangFromIni("MainForm", "Text_ckHeightSnapShot");

            // Both the video and the document panel sets share the same font object.
            videoAdj.TzColorCurves.Font = frame.CurFont;
            drawset.TeLineParent.Font = frame.CurFont;
            measureset.TeLineParent.Font = frame.CurFont;

            DocvideoAdj.TzColorCurves.Font = frame.CurFont;
            Docdrawset.TeLineParent.Font = frame.CurFont;
            Docmeasureset.TeLineParent.Font = frame.CurFont;
            //------------------------Tb 字体修改-----------------------
            lvDoc.Font = frame.CurFont;

            //----------------------------列表区-------------------------------
            Header1.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_Name");
            // These column headers are read from the ListViewDoc section.
            Header2.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_Type");
            Header3.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_LastEditTime");
            Header4.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_Size");
            Header5.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_Resolution");

            // Setting this.Font changes the form's own font. Child controls that have not set
            // their own font inherit it as the ambient font in Windows Forms.
            mnAdVancedSetting.Font = frame.CurFont;
            this.Font = frame.CurFont;
            tbResult.Font = frame.CurFont;
            //----------------------------------------------------
            tabBar.Font = frame.CurFont;
            // The font is applied before the tab bar caption is replaced.
            tabBar.Text = oLang.oReadLangFromIni("MainForm", "Text_tabbar");//标签头
            // The language-setting form gets the font and then its caption.
            SkinFormLangSetting.Font = frame.CurFont;
            SkinFormLangSetting.Text = oLang.oReadLangFromIni("MainForm", "Text_SkinFormLangSetting");
            drawset.ccColor.Font = frame.CurFont;
            drawset.ccColor.Tiltle = oLang.oReadLangFromIni("drawset", "Text_ColorTiltle");
            drawset.ccColor.Text = oLang.oReadLangFromIni("drawset", "Text_ColorText");

            // As in the Russian handler, this picker's font is left unchanged; only its title and
            // text are reloaded.
            measureset.ccColor.Tiltle = oLang.oReadLangFromIni("measureset", "Text_ColorTiltle");
            measureset.ccColor.Text = oLang.oReadLangFromIni("measureset", "Text_ColorText");

            // The text-insertion picker gets its font first, then its title and text.
            insertFontPic.FontColorset.Font = frame.CurFont;
            insertFontPic.FontColorset.Tiltle = oLang.oReadLangFromIni("insertFontPic", "Text_ColorTiltle");
            insertFontPic.FontColorset.Text = oLang.oReadLangFromIni("insertFontPic", "Text_ColorText");

            // The document-side pickers read from their own Doc-prefixed sections.
            Docdrawset.ccColor.Font = frame.CurFont;
            Docdrawset.ccColor.Tiltle = oLang.oReadLangFromIni("Docdrawset", "Text_ColorTiltle");
            Docdrawset.ccColor.Text = oLang.oReadLangFromIni("Docdrawset", "Text_ColorText");

            Docmeasureset.ccColor.Font = frame.CurFont;
            Docmeasureset.ccColor.Tiltle = oLang.oReadLangFromIni("Docmeasureset", "Text_ColorTiltle");
            Docmeasureset.ccColor.Text = oLang.oReadLangFromIni("Docmeasureset", "Text_ColorText");

            DocinsertFontPic.FontColorset.Font = frame.CurFont;
            DocinsertFontPic.FontColorset.Tiltle = oLang.oReadLangFromIni("DocinsertFontPic", "Text_ColorTiltle");
            DocinsertFontPic.FontColorset.Text = oLang.oReadLangFromIni("DocinsertFontPic", "Text_ColorText");

            //-------------------十字线颜色选择---------------------------------------
            crossRulesetting.ccColor.Font = frame.CurFont;
            // The cross-line picker reads from the crossRulesetting section.
            crossRulesetting.ccColor.Tiltle = oLang.oReadLangFromIni("crossRulesetting", "Text_ColorTiltle");
            crossRulesetting.ccColor.Text = oLang.oReadLangFromIni("crossRulesetting", "Text_ColorText");

            DoccrossRulesetting.ccColor.Font = frame.CurFont;
            DoccrossRulesetting.ccColor.Tiltle = oLang.oReadLangFromIni("DoccrossRulesetting", "Text_ColorTiltle");
            DoccrossRulesetting.ccColor.Text = oLang.oReadLangFromIni("DoccrossRulesetting", "Text_ColorText");

            // The tool bar gets the font before its button caption is copied into the label below.
            videoTool.Font = frame.CurFont;
            // videoToolBar
            switch (videoTool.SelectedIndex)
            {
                // Every case here except 5 also sets the label font. With index 5 the label text
                // changes, but its font stays whatever it already was.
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

            // This switch runs second and writes the same label, so a valid docVideoTool index
            // decides the final caption and font of the label.
            docVideoTool.Font = frame.CurFont;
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

            // Captions are copied from the videoParam controls as they stand after the language
            // reload above.
            IPCam_ckExp.Text = videoParam.CkExposure.Text;
            IPCam_ckAwb.Text = videoParam.CkWb.Text;
            IPCam_lbBrightness.Text = videoParam.Label4.Text;
            IPCam_lbContrast.Text = videoParam.Label6.Text;
            IPCam_lbSaturation.Text = videoParam.Label7.Text;
            IPCam_btDefaultPam.Text = videoParam.btDefaultVideoParma.Text;//设置默认

        }


        #endregion
        #endregion
    }
}
