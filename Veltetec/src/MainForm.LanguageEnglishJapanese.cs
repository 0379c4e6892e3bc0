/*
 * Switches the main window's user interface between English and Japanese at runtime, with one menu
 * handler per language running much the same sequence. Each handler builds a font in the target
 * family at the form's current size and style, and writes the language file name into the
 * per-product settings ini. It hands that file to oInitUILang and points every AxKoDraw drawing
 * window at the matching file under setting\Lang. It then starts OcrStart on a background thread,
 * re-reads individual captions through oLang.oReadLangFromIni, applies frame.CurFont to separately
 * styled panels and copies labels from videoParam onto the IP camera controls. The English handler
 * also shows the IP camera resolution, relabels two extra labels, calls
 * ReSet_KOWndClipBox_Location and fixes sizes and positions of several videoAdj and videoParam
 * controls, none of which the Japanese handler touches.
 */
using System;
using System.Windows.Forms;
using AxKoDrawLib;
using System.IO;
using System.Threading;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Timers;
using System.Drawing;
using System.Drawing.Imaging;
using Microsoft.Win32;
using System.Security.Cryptography;
using System.Media;
using System.Runtime.CompilerServices;
using Veltetec.oComponent;
namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter
    {      
        /// <summary>
        /// Applies English to the whole form. frame.CurFont and frame.LangFileName are set before
        /// oInitUILang runs. The per-control captions come after it, because oReadLangFromIni is
        /// given only a section and a key, never a file name.
        /// </summary>
        private void tsmnEgnlish_Click(object sender, EventArgs e)
        {
            // Only the font family changes, since size and style come from this.Font. A form at 9
            // pt Bold yields Segoe UI 9 pt Bold, and the form gets this same font back further
            // down through this.Font = frame.CurFont.
            frame.CurFont = new System.Drawing.Font("Segoe UI", this.Font.Size, this.Font.Style);

            // This is a bare file name, not a path. It is both the value persisted below and the
            // name passed to oInitUILang, which is given the setting\Lang folder as a separate
            // argument.
            frame.LangFileName = "0x0409.ini";

            oLang.WritePrivateProfileString(frame.AppProductName, "Language", frame.LangFileName, AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");

            // frame.LangFileName takes whatever oInitUILang returns, which need not equal the
            // requested name. The drawing windows below are still given the literal English file
            // path, not this returned value.
            frame.LangFileName = oLang.oInitUILang(Path.Combine(Application.StartupPath, "setting\\Lang\\"), frame.LangFileName, this, frame.CurFont);

            // Each AxKoDraw in wnds.KoWindows gets an absolute path built from
            // Application.StartupPath, while oInitUILang was given the folder and the file name
            // separately.
            foreach (AxKoDraw axkw in wnds.KoWindows)
            {
                axkw.KoSetLanguageFile(Path.Combine(Application.StartupPath, "setting\\Lang\\0x0409.ini"));
            }

            // The selected camera's drawing window is handled on its own. Both SelectedCam and its
            // KoWnd are checked for null, so the call is skipped when either is missing.
            if (frame.SelectedCam != null)
            {
                if (frame.SelectedCam.KoWnd != null)
                {
                    frame.SelectedCam.KoWnd.KoSetLanguageFile(Path.Combine(Application.StartupPath, "setting\\Lang\\0x0409.ini"));
                }
            }
            // A new background thread running OcrStart is created on every language switch, and
            // its reference replaces whatever oThread held. IsBackground means this thread will
            // not keep the process alive once all foreground threads have ended.
            oThread = new Thread(OcrStart);
            oThread.IsBackground = true;
            oThread.Start();

            // The resolution caption is refreshed only when IsIPCAM_mode is 0. It joins the
            // localized label with the stored size, so a width of 1920 and a height of 1080 give
            // the label followed by ":1920×1080".
            if (IsIPCAM_mode == 0)
            {
                plBottom_Pre_Rs.Text = oLang.oReadLangFromIni("toolStrip1", "Text_plBottom_Pre_Rs") + ":" + IPCam_Width.ToString() + "×" + IPCam_Height.ToString();
            }

            // These captions are read one by one from the MainForm section, each keyed as Text_
            // plus the control's name.
            G3_fw_mode_GBox.Text = oLang.oReadLangFromIni("MainForm", "Text_G3_fw_mode_GBox");
            RdShenWu.Text = oLang.oReadLangFromIni("MainForm", "Text_RdShenWu");
            RdGongYe.Text = oLang.oReadLangFromIni("MainForm", "Text_RdGongYe");
            ck_hdr.Text = oLang.oReadLangFromIni("MainForm", "Text_ck_hdr");
            G3_WBfanWeiBox.Text = oLang.oReadLangFromIni("MainForm", "Text_G3_WBfanWeiBox");

            rd4000.Text = oLang.oReadLangFromIni("MainForm", "Text_rd4000");
            rd7500.Text = oLang.oReadLangFromIni("MainForm", "Text_rd7500");
            rdlowlight.Text = oLang.oReadLangFromIni("MainForm", "Text_rdlowlight");

            // lbrd4000 and lbrdlowlight reuse the keys of rd4000 and rdlowlight, so each label
            // shows the same text as its radio button.
            lbrd4000.Text = oLang.oReadLangFromIni("MainForm", "Text_rd4000");
            lbrdlowlight.Text = oLang.oReadLangFromIni("MainForm", "Text_rdlowlight");

            // Called in the English path only, after the radio button and label captions have been
            // replaced.
            ReSet_KOWndClipBox_Location();

            TopMsgText.Text = oLang.oReadLangFromIni("MainForm", "Text_TopMsgText");
            G3_Hdr_sanpshot_Msg.Text = oLang.oReadLangFromIni("MainForm", "Text_G3_Hdr_sanpshot_Msg");
            // videoAdj's 4K check box takes its caption from the MainForm section, not from a
            // section of its own.
            videoAdj.Ck_ImageAdd_4K_3840.Text = oLang.oReadLangFromIni("MainForm", "Text_Ck_ImageAdd_4K_3840");
           
            ReadIniFile();
            // With AutoSize on, WinForms resizes each of these panels, check boxes and labels to
            // fit its current content, which now includes the English captions.
            videoParam.plSaveVideoParam.AutoSize = true;
            videoParam.CkSaveVideoParam.AutoSize = true;
            videoParam.plOneWB.AutoSize = true;
            videoParam.lbbtOneWB.AutoSize = true;
            videoParam.plUserWB.AutoSize = true;
            videoParam.lbbtUserWB.AutoSize = true;
            // The two resolution label panels get fixed sizes: each outer panel is 202×22 and each
            // inner label is 160×12.
            videoAdj.pllbcbPreviewRes.Width = 202;
            videoAdj.pllbcbPreviewRes.Height = 22;
            videoAdj.lbcbPreviewRes.Width = 160;
            videoAdj.lbcbPreviewRes.Height = 12;
            videoAdj.pllbcbSnapRes.Width = 202;
            videoAdj.pllbcbSnapRes.Height = 22;
            videoAdj.lbcbSnapRes.Width = 160;
            videoAdj.lbcbSnapRes.Height = 12;
            videoAdj.Ck_ImageAdd_4K_3840.AutoSize = true;
            // Both positions are offsets from videoAdj.CbPreviewRes. With the combo box at (10,
            // 40), btResLock lands at (137, 70) and pictureBox2 at (118, 54).
            btResLock.Location = new Point(videoAdj.CbPreviewRes.Location.X + 127, videoAdj.CbPreviewRes.Location.Y + 30);
            pictureBox2.Location = new Point(videoAdj.CbPreviewRes.Location.X + 108, videoAdj.CbPreviewRes.Location.Y + 14);
            // The SelectedIndexChanged handler is detached while the selection is reset to 0 and
            // the items are replaced, so cbFileTypeFilter_SelectedIndexChanged does not run for
            // these programmatic changes. Removing with a new delegate instance works because
            // delegates compare equal by target and method, and the handler is attached again
            // right after.
            cbFileTypeFilter.SelectedIndexChanged -= new System.EventHandler(this.cbFileTypeFilter_SelectedIndexChanged);
            cbFileTypeFilter.Font = frame.CurFont;
            cbFileTypeFilter.SelectedIndex = 0;
            // Each replacement is guarded by the item count. A list of three entries gets only
            // All, Pic and Pdf relabelled, and the remaining keys are never read.
            if (cbFileTypeFilter.Items.Count > 0)
                cbFileTypeFilter.Items[0] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterAll");
            if (cbFileTypeFilter.Items.Count > 1)
                cbFileTypeFilter.Items[1] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterPic");
            if (cbFileTypeFilter.Items.Count > 2)
                cbFileTypeFilter.Items[2] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterPdf");
            if (cbFileTypeFilter.Items.Count > 3)
                cbFileTypeFilter.Items[3] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterVideo");
            if (cbFileTypeFilter.Items.Count > 4)
                cbFileTypeFilter.Items[4] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterOcr");
            cbFileTypeFilter.SelectedIndexChanged += new System.EventHandler(this.cbFileTypeFilter_SelectedIndexChanged);
            IPCam_BtSpeedMode.Text = oLang.oReadLangFromIni("MainForm", "Text_IPCam_BtSpeedMode");
            IPCam_BtHeightMode.Text = oLang.oReadLangFromIni("MainForm", "Text_IPCam_BtHeightMode");
            ckHeightSnapShot.Text = oLang.oReadLangFromIni("MainForm", "Text_ckHeightSnapShot");

            // These nested controls get frame.CurFont assigned directly, one set for the video
            // views and a Doc-prefixed set for the document views.
            videoAdj.TzColorCurves.Font = frame.CurFont;
            drawset.TeLineParent.Font = frame.CurFont;
            measureset.TeLineParent.Font = frame.CurFont;

            DocvideoAdj.TzColorCurves.Font = frame.CurFont;
            Docdrawset.TeLineParent.Font = frame.CurFont;
            Docmeasureset.TeLineParent.Font = frame.CurFont;

            // The document list view takes the new font, and its five column headers are read from
            // the ListViewDoc section: name, type, last edit time, size and resolution.
            lvDoc.Font = frame.CurFont;
            Header1.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_Name");
            Header2.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_Type");
            Header3.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_LastEditTime");
            Header4.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_Size");
            Header5.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_Resolution");
            mnAdVancedSetting.Font = frame.CurFont;
            // The form's own Font is set after the explicit assignments above. Child controls that
            // do not set a font of their own inherit it through the WinForms ambient font.
            this.Font = frame.CurFont;

            tbResult.Font = frame.CurFont;
            tabBar.Font = frame.CurFont;
            tabBar.Text = oLang.oReadLangFromIni("MainForm", "Text_tabbar");

            SkinFormLangSetting.Font = frame.CurFont;
            SkinFormLangSetting.Text = oLang.oReadLangFromIni("MainForm", "Text_SkinFormLangSetting");

            drawset.ccColor.Font = frame.CurFont;
            // Each colour chooser gets its Tiltle and Text from a section named after its owning
            // panel, so the video and document panels can carry different wording under the same
            // keys.
            drawset.ccColor.Tiltle = oLang.oReadLangFromIni("drawset", "Text_ColorTiltle");
            drawset.ccColor.Text = oLang.oReadLangFromIni("drawset", "Text_ColorText");

            measureset.ccColor.Tiltle = oLang.oReadLangFromIni("measureset", "Text_ColorTiltle");
            measureset.ccColor.Text = oLang.oReadLangFromIni("measureset", "Text_ColorText");

            insertFontPic.FontColorset.Font = frame.CurFont;
            insertFontPic.FontColorset.Tiltle = oLang.oReadLangFromIni("insertFontPic", "Text_ColorTiltle");
            insertFontPic.FontColorset.Text = oLang.oReadLangFromIni("insertFontPic", "Text_ColorText");

            Docdrawset.ccColor.Font = frame.CurFont;
            Docdrawset.ccColor.Tiltle = oLang.oReadLangFromIni("Docdrawset", "Text_ColorTiltle");
            Docdrawset.ccColor.Text = oLang.oReadLangFromIni("Docdrawset", "Text_ColorText");

            Docmeasureset.ccColor.Font = frame.CurFont;
            Docmeasureset.ccColor.Tiltle = oLang.oReadLangFromIni("Docmeasureset", "Text_ColorTiltle");
            Docmeasureset.ccColor.Text = oLang.oReadLangFromIni("Docmeasureset", "Text_ColorText");

            DocinsertFontPic.FontColorset.Font = frame.CurFont;
            DocinsertFontPic.FontColorset.Tiltle = oLang.oReadLangFromIni("DocinsertFontPic", "Text_ColorTiltle");
            DocinsertFontPic.FontColorset.Text = oLang.oReadLangFromIni("DocinsertFontPic", "Text_ColorText");

            crossRulesetting.ccColor.Font = frame.CurFont;
            crossRulesetting.ccColor.Tiltle = oLang.oReadLangFromIni("crossRulesetting", "Text_ColorTiltle");
            crossRulesetting.ccColor.Text = oLang.oReadLangFromIni("crossRulesetting", "Text_ColorText");

            DoccrossRulesetting.ccColor.Font = frame.CurFont;
            DoccrossRulesetting.ccColor.Tiltle = oLang.oReadLangFromIni("DoccrossRulesetting", "Text_ColorTiltle");
            DoccrossRulesetting.ccColor.Text = oLang.oReadLangFromIni("DoccrossRulesetting", "Text_ColorText");


            // Only the tool whose index is selected has its button caption copied into
            // lbVideoToolsText, read as it stands after the language change above. Any index
            // outside 0 to 10, such as -1, leaves the label unchanged here.
            videoTool.Font = frame.CurFont; //工具选择界面
            if(videoTool.SelectedIndex == 0)
            {
                lbVideoToolsText.Font = frame.CurFont;
                lbVideoToolsText.Text =  videoTool.Bt0.Text;
            }
            else if(videoTool.SelectedIndex == 1)
            {
                lbVideoToolsText.Font = frame.CurFont;
                lbVideoToolsText.Text = videoTool.Bt1.Text;
            }
            else if(videoTool.SelectedIndex == 2)
            {
                lbVideoToolsText.Font = frame.CurFont;
                lbVideoToolsText.Text =  videoTool.Bt2.Text;
            }
            else if(videoTool.SelectedIndex == 3)
            {
                lbVideoToolsText.Font = frame.CurFont;
                lbVideoToolsText.Text = videoTool.Bt3.Text;
            }
            else if(videoTool.SelectedIndex == 4)
            {
                lbVideoToolsText.Font = frame.CurFont;
                lbVideoToolsText.Text = videoTool.Bt4.Text;
            }
            else if(videoTool.SelectedIndex == 5)
            {
                lbVideoToolsText.Text = videoTool.Bt5.Text;
            }
            else if(videoTool.SelectedIndex == 6)
            {
                lbVideoToolsText.Font = frame.CurFont;
                lbVideoToolsText.Text = videoTool.Bt6.Text;

            }
            else if(videoTool.SelectedIndex == 7)
            {
                lbVideoToolsText.Font = frame.CurFont;
                lbVideoToolsText.Text = videoTool.Bt7.Text;
            }
            else if(videoTool.SelectedIndex == 8)
            {
                lbVideoToolsText.Font = frame.CurFont;
                lbVideoToolsText.Text = videoTool.Bt8.Text;
            }
            else if(videoTool.SelectedIndex == 9)
            {
                lbVideoToolsText.Font = frame.CurFont;
                lbVideoToolsText.Text = videoTool.Bt9.Text;
            }
            else if(videoTool.SelectedIndex == 10)
            {
                lbVideoToolsText.Font = frame.CurFont;
                lbVideoToolsText.Text = videoTool.Bt10.Text;
            }

            // This block runs after the video tool block and writes the same lbVideoToolsText.
            // When docVideoTool also has an index from 0 to 10, its button caption replaces the
            // one just set.
            docVideoTool.Font = frame.CurFont; //文档工具选择界面
            if (docVideoTool.SelectedIndex == 0)
            {
                lbVideoToolsText.Font = frame.CurFont;
                lbVideoToolsText.Text = docVideoTool.Bt0.Text;
            }
            else if (docVideoTool.SelectedIndex == 1)
            {
                lbVideoToolsText.Font = frame.CurFont;
                lbVideoToolsText.Text = docVideoTool.Bt1.Text;
            }
            else if (docVideoTool.SelectedIndex == 2)
            {
                lbVideoToolsText.Font = frame.CurFont;
                lbVideoToolsText.Text = docVideoTool.Bt2.Text;
            }
            else if (docVideoTool.SelectedIndex == 3)
            {
                lbVideoToolsText.Font = frame.CurFont;
                lbVideoToolsText.Text = docVideoTool.Bt3.Text;
            }
            else if (docVideoTool.SelectedIndex == 4)
            {
                lbVideoToolsText.Font = frame.CurFont;
                lbVideoToolsText.Text = docVideoTool.Bt4.Text;
            }
            else if (docVideoTool.SelectedIndex == 5)
            {
                lbVideoToolsText.Font = frame.CurFont;
                lbVideoToolsText.Text = docVideoTool.Bt5.Text;
            }
            else if (docVideoTool.SelectedIndex == 6)
            {
                lbVideoToolsText.Font = frame.CurFont;
                lbVideoToolsText.Text = docVideoTool.Bt6.Text;

            }
            else if (docVideoTool.SelectedIndex == 7)
            {
                lbVideoToolsText.Font = frame.CurFont;
                lbVideoToolsText.Text = docVideoTool.Bt7.Text;
            }
            else if (docVideoTool.SelectedIndex == 8)
            {
                lbVideoToolsText.Font = frame.CurFont;
                lbVideoToolsText.Text = docVideoTool.Bt8.Text;
            }
            else if (docVideoTool.SelectedIndex == 9)
            {
                lbVideoToolsText.Font = frame.CurFont;
                lbVideoToolsText.Text = docVideoTool.Bt9.Text;
            }
            else if (docVideoTool.SelectedIndex == 10)
            {
                lbVideoToolsText.Font = frame.CurFont;
                lbVideoToolsText.Text = docVideoTool.Bt10.Text;
            }

            // The IP camera controls copy text from their counterparts in videoParam instead of
            // reading keys. They show whatever those controls hold after oInitUILang and
            // ReadIniFile have run.
            IPCam_ckExp.Text = videoParam.CkExposure.Text;
            IPCam_ckAwb.Text = videoParam.CkWb.Text;
            IPCam_lbBrightness.Text = videoParam.Label4.Text;
            IPCam_lbContrast.Text = videoParam.Label6.Text;
            IPCam_lbSaturation.Text = videoParam.Label7.Text;
            IPCam_btDefaultPam.Text = videoParam.btDefaultVideoParma.Text;
        }

        /// <summary>
        /// Runs the English handler's sequence with the Japanese font and file. It does not touch
        /// the resolution caption, the lbrd labels, ReSet_KOWndClipBox_Location, or the fixed
        /// control sizes and positions.
        /// </summary>
        private void tsmnJapanese_Click(object sender, EventArgs e)
        {
            // The family changes to ms mincho while size and style are kept from this.Font, the
            // same way the English font is built.
            frame.CurFont = new System.Drawing.Font("ms mincho", this.Font.Size, this.Font.Style);

            // The Japanese language file name, used both for the settings write and for
            // oInitUILang below.
            frame.LangFileName = "0x0411.ini";

            // Persists the Japanese file name under the Language key before oInitUILang runs,
            // exactly as the English handler does.
            oLang.WritePrivateProfileString(frame.AppProductName, "Language", frame.LangFileName, AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");

            // The returned name replaces frame.LangFileName, while the drawing windows below still
            // receive the literal Japanese file path.
            frame.LangFileName = oLang.oInitUILang(Path.Combine(Application.StartupPath, "setting\\Lang\\"), frame.LangFileName, this, frame.CurFont);

            // Each AxKoDraw window, and the selected camera's KoWnd when present, loads the
            // Japanese file by absolute path under the startup folder.
            foreach (AxKoDraw axkw in wnds.KoWindows)
            {
                axkw.KoSetLanguageFile(Path.Combine(Application.StartupPath, "setting\\Lang\\0x0411.ini"));
            }
            if (frame.SelectedCam != null)
            {
                if (frame.SelectedCam.KoWnd != null)
                {
                    frame.SelectedCam.KoWnd.KoSetLanguageFile(Path.Combine(Application.StartupPath, "setting\\Lang\\0x0411.ini"));
                }
            }
            // As in the English path, another background OcrStart thread is started and oThread is
            // repointed to it.
            oThread = new Thread(OcrStart);
            oThread.IsBackground = true;
            oThread.Start();


            // MainForm captions are re-read after oInitUILang. Unlike the English path, there is
            // no IsIPCAM_mode resolution caption here.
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
           
            // No AutoSize, size or location changes follow ReadIniFile in this handler, so those
            // controls keep their current layout.
            ReadIniFile();
            // The handler is detached around the reset and relabelling, as in the English path,
            // and reattached afterwards.
            cbFileTypeFilter.SelectedIndexChanged -= new System.EventHandler(this.cbFileTypeFilter_SelectedIndexChanged);
            cbFileTypeFilter.Font = frame.CurFont;
            cbFileTypeFilter.SelectedIndex = 0;
            // The same count guards apply: a list of five or more items gets all five keys, and a
            // list of two gets only the first two.
            if (cbFileTypeFilter.Items.Count > 0)
                cbFileTypeFilter.Items[0] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterAll");
            if (cbFileTypeFilter.Items.Count > 1)
                cbFileTypeFilter.Items[1] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterPic");
            if (cbFileTypeFilter.Items.Count > 2)
                cbFileTypeFilter.Items[2] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterPdf");
            if (cbFileTypeFilter.Items.Count > 3)
                cbFileTypeFilter.Items[3] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterVideo");
            if (cbFileTypeFilter.Items.Count > 4)
                cbFileTypeFilter.Items[4] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterOcr");
            cbFileTypeFilter.SelectedIndexChanged += new System.EventHandler(this.cbFileTypeFilter_SelectedIndexChanged);

            IPCam_BtSpeedMode.Text = oLang.oReadLangFromIni("MainForm", "Text_IPCam_BtSpeedMode");
            IPCam_BtHeightMode.Text = oLang.oReadLangFromIni("MainForm", "Text_IPCam_BtHeightMode");
            ckHeightSnapShot.Text = oLang.oReadLangFromIni("MainForm", "Text_ckHeightSnapShot");

            // Fonts for the nested curve and line controls, for the video and document sets alike.
            videoAdj.TzColorCurves.Font = frame.CurFont;
            drawset.TeLineParent.Font = frame.CurFont;
            measureset.TeLineParent.Font = frame.CurFont;

            DocvideoAdj.TzColorCurves.Font = frame.CurFont;
            Docdrawset.TeLineParent.Font = frame.CurFont;
            Docmeasureset.TeLineParent.Font = frame.CurFont;

            lvDoc.Font = frame.CurFont;
            Header1.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_Name");
            Header2.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_Type");
            Header3.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_LastEditTime");
            Header4.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_Size");
            Header5.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_Resolution");
            mnAdVancedSetting.Font = frame.CurFont;
            // The form font is set after the explicit per-control assignments, as in the English
            // handler.
            this.Font = frame.CurFont;

            tbResult.Font = frame.CurFont;
            tabBar.Font = frame.CurFont;
            tabBar.Text = oLang.oReadLangFromIni("MainForm", "Text_tabbar");

            SkinFormLangSetting.Font = frame.CurFont;
            SkinFormLangSetting.Text = oLang.oReadLangFromIni("MainForm", "Text_SkinFormLangSetting");


            // Colour chooser captions come from sections named after each owning panel.
            drawset.ccColor.Font = frame.CurFont;
            drawset.ccColor.Tiltle = oLang.oReadLangFromIni("drawset", "Text_ColorTiltle");
            drawset.ccColor.Text = oLang.oReadLangFromIni("drawset", "Text_ColorText");

            measureset.ccColor.Tiltle = oLang.oReadLangFromIni("measureset", "Text_ColorTiltle");
            measureset.ccColor.Text = oLang.oReadLangFromIni("measureset", "Text_ColorText");

            insertFontPic.FontColorset.Font = frame.CurFont;
            insertFontPic.FontColorset.Tiltle = oLang.oReadLangFromIni("insertFontPic", "Text_ColorTiltle");
            insertFontPic.FontColorset.Text = oLang.oReadLangFromIni("insertFontPic", "Text_ColorText");

            Docdrawset.ccColor.Font = frame.CurFont;
            Docdrawset.ccColor.Tiltle = oLang.oReadLangFromIni("Docdrawset", "Text_ColorTiltle");
            Docdrawset.ccColor.Text = oLang.oReadLangFromIni("Docdrawset", "Text_ColorText");

            Docmeasureset.ccColor.Font = frame.CurFont;
            Docmeasureset.ccColor.Tiltle = oLang.oReadLangFromIni("Docmeasureset", "Text_ColorTiltle");
            Docmeasureset.ccColor.Text = oLang.oReadLangFromIni("Docmeasureset", "Text_ColorText");

            DocinsertFontPic.FontColorset.Font = frame.CurFont;
            DocinsertFontPic.FontColorset.Tiltle = oLang.oReadLangFromIni("DocinsertFontPic", "Text_ColorTiltle");
            DocinsertFontPic.FontColorset.Text = oLang.oReadLangFromIni("DocinsertFontPic", "Text_ColorText");

            crossRulesetting.ccColor.Font = frame.CurFont;
            crossRulesetting.ccColor.Tiltle = oLang.oReadLangFromIni("crossRulesetting", "Text_ColorTiltle");
            crossRulesetting.ccColor.Text = oLang.oReadLangFromIni("crossRulesetting", "Text_ColorText");


            DoccrossRulesetting.ccColor.Font = frame.CurFont;
            DoccrossRulesetting.ccColor.Tiltle = oLang.oReadLangFromIni("DoccrossRulesetting", "Text_ColorTiltle");
            DoccrossRulesetting.ccColor.Text = oLang.oReadLangFromIni("DoccrossRulesetting", "Text_ColorText");


            // Copies the selected video tool's button caption into lbVideoToolsText. A selection
            // outside 0 to 10 leaves the label alone.
            videoTool.Font = frame.CurFont;
            if (videoTool.SelectedIndex == 0)
            {
                lbVideoToolsText.Font = frame.CurFont;
                lbVideoToolsText.Text = videoTool.Bt0.Text;
            }
            else if (videoTool.SelectedIndex == 1)
            {
                lbVideoToolsText.Font = frame.CurFont;
                lbVideoToolsText.Text = videoTool.Bt1.Text;

            }
            else if (videoTool.SelectedIndex == 2)
            {
                lbVideoToolsText.Font = frame.CurFont;
                lbVideoToolsText.Text = videoTool.Bt2.Text;
            }
            else if (videoTool.SelectedIndex == 3)
            {
                lbVideoToolsText.Font = frame.CurFont;
                lbVideoToolsText.Text = videoTool.Bt3.Text;
            }
            else if (videoTool.SelectedIndex == 4)
            {
                lbVideoToolsText.Font = frame.CurFont;
                lbVideoToolsText.Text = videoTool.Bt4.Text;
            }
            else if (videoTool.SelectedIndex == 5)
            {
                lbVideoToolsText.Text = videoTool.Bt5.Text;
            }
            else if (videoTool.SelectedIndex == 6)
            {
                lbVideoToolsText.Font = frame.CurFont;
                lbVideoToolsText.Text = videoTool.Bt6.Text;

            }
            else if (videoTool.SelectedIndex == 7)
            {
                lbVideoToolsText.Font = frame.CurFont;
                lbVideoToolsText.Text = videoTool.Bt7.Text;
            }
            else if (videoTool.SelectedIndex == 8)
            {
                lbVideoToolsText.Font = frame.CurFont;
                lbVideoToolsText.Text = videoTool.Bt8.Text;
            }
            else if (videoTool.SelectedIndex == 9)
            {
                lbVideoToolsText.Font = frame.CurFont;
                lbVideoToolsText.Text = videoTool.Bt9.Text;
            }
            else if (videoTool.SelectedIndex == 10)
            {
                lbVideoToolsText.Font = frame.CurFont;
                lbVideoToolsText.Text = videoTool.Bt10.Text;
            }

            // Runs second, so a document tool selection from 0 to 10 overwrites the video tool
            // caption set just above.
            docVideoTool.Font = frame.CurFont; //文档工具选择界面
            if (docVideoTool.SelectedIndex == 0)
            {
                lbVideoToolsText.Font = frame.CurFont;
                lbVideoToolsText.Text = docVideoTool.Bt0.Text;
            }
            else if (docVideoTool.SelectedIndex == 1)
            {
                lbVideoToolsText.Font = frame.CurFont;
                lbVideoToolsText.Text = docVideoTool.Bt1.Text;

            }
            else if (docVideoTool.SelectedIndex == 2)
            {
                lbVideoToolsText.Font = frame.CurFont;
                lbVideoToolsText.Text = docVideoTool.Bt2.Text;
            }
            else if (docVideoTool.SelectedIndex == 3)
            {
                lbVideoToolsText.Font = frame.CurFont;
                lbVideoToolsText.Text = docVideoTool.Bt3.Text;
            }
            else if (docVideoTool.SelectedIndex == 4)
            {
                lbVideoToolsText.Font = frame.CurFont;
                lbVideoToolsText.Text = docVideoTool.Bt4.Text;
            }
            else if (docVideoTool.SelectedIndex == 5)
            {
                lbVideoToolsText.Font = frame.CurFont;
                lbVideoToolsText.Text = docVideoTool.Bt5.Text;
            }
            else if (docVideoTool.SelectedIndex == 6)
            {
                lbVideoToolsText.Font = frame.CurFont;
                lbVideoToolsText.Text = docVideoTool.Bt6.Text;

            }
            else if (docVideoTool.SelectedIndex == 7)
            {
                lbVideoToolsText.Font = frame.CurFont;
                lbVideoToolsText.Text = docVideoTool.Bt7.Text;
            }
            else if (docVideoTool.SelectedIndex == 8)
            {
                lbVideoToolsText.Font = frame.CurFont;
                lbVideoToolsText.Text = docVideoTool.Bt8.Text;
            }
            else if (docVideoTool.SelectedIndex == 9)
            {
                lbVideoToolsText.Font = frame.CurFont;
                lbVideoToolsText.Text = docVideoTool.Bt9.Text;
            }
            else if (docVideoTool.SelectedIndex == 10)
            {
                lbVideoToolsText.Font = frame.CurFont;
                lbVideoToolsText.Text = docVideoTool.Bt10.Text;
            }

            // Mirrors the videoParam captions onto the IP camera controls after the Japanese texts
            // are in place.
            IPCam_ckExp.Text = videoParam.CkExposure.Text;
            IPCam_ckAwb.Text = videoParam.CkWb.Text;
            IPCam_lbBrightness.Text = videoParam.Label4.Text;
            IPCam_lbContrast.Text = videoParam.Label6.Text;
            IPCam_lbSaturation.Text = videoParam.Label7.Text;
            IPCam_btDefaultPam.Text = videoParam.btDefaultVideoParma.Text;
        }

    }
}
