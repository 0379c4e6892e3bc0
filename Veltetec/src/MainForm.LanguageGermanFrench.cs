/*
 * Switches the running main form to one of two language files, with one click handler per menu
 * item. Each handler builds an Arial font at the form's current size and style, saves the language
 * file name to the product's INI, loads it through oLang, and points every KoDraw window, plus the
 * selected camera's window, at the same file under the startup folder. It then starts OcrStart on
 * a new background thread and sets control captions by section and key through oReadLangFromIni.
 * It applies the shared font to nested panels and copies captions from the video parameter panel
 * onto the camera controls. The French handler also refreshes a resolution label, fixes several
 * panel sizes and moves two controls next to the preview-resolution box.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using Microsoft.Win32;
using System.Drawing;
using System.ServiceProcess;
namespace Veltetec
{
    public partial class MainForm
    {

        /// <summary>
        /// Applies the language file 0x0407.ini to the whole window. The order is load, then read
        /// captions, then copy captions. The oReadLangFromIni calls take only a section and key,
        /// and the closing copies read text already set on videoParam controls, so moving a step
        /// ahead of oInitUILang changes which strings end up shown.
        /// </summary>
        private void tsmnGerman_Click(object sender, EventArgs e)
        {
            // Only the family changes to Arial. Size and style come from the form's current font,
            // so a 9pt bold form gets 9pt bold Arial, and every later Font assignment in this
            // method reuses this one object.
            frame.CurFont = new Font("Arial", this.Font.Size, this.Font.Style);
            // The name is stored before the INI write and the load, and both of those read it from
            // frame.LangFileName.
            frame.LangFileName = "0x0407.ini";
            // Saves the choice under key Language in the section named by the product. The file
            // path is the settings folder followed by ".\setting\app\" and the product name plus
            // ".ini", so a product named P writes to ...\.\setting\app\P.ini.
            oLang.WritePrivateProfileString(frame.AppProductName, "Language", frame.LangFileName, AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
            // The return value replaces frame.LangFileName, so afterwards the field holds whatever
            // name oInitUILang reports rather than the literal set above. The form and the shared
            // font are passed in along with the folder setting\Lang\ under the startup path.
            frame.LangFileName = oLang.oInitUILang(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, @"setting\Lang\"), frame.LangFileName, this, frame.CurFont);
            // Every drawing ActiveX window in wnds.KoWindows gets the full path of the same file,
            // built from the startup folder and not from frame.LangFileName.
            foreach (AxKoDrawLib.AxKoDraw wnd in wnds.KoWindows)
            {
                wnd.KoSetLanguageFile(Path.Combine(System.Windows.Forms.Application.StartupPath, @"setting\Lang\0x0407.ini"));
            }
            // The selected camera's window is updated separately. Both the camera and its KoWnd
            // are checked for null first, so with no camera selected this block does nothing.
            if (frame.SelectedCam != null)
            {
                if (frame.SelectedCam.KoWnd != null)
                {
                    frame.SelectedCam.KoWnd.KoSetLanguageFile(Path.Combine(System.Windows.Forms.Application.StartupPath, @"setting\Lang\0x0407.ini"));
                }
            }
            // Each language switch creates and starts a fresh OcrStart thread and overwrites the
            // oThread reference. IsBackground lets the process exit without waiting for it.
            oThread = new System.Threading.Thread(new System.Threading.ThreadStart(OcrStart));
            oThread.IsBackground = true;
            oThread.Start();
            //设备状态字符本地化
            this.G3_fw_mode_GBox.Text = oLang.oReadLangFromIni("MainForm", "Text_G3_fw_mode_GBox");
            this.RdShenWu.Text = oLang.oReadLangFromIni("MainForm", "Text_RdShenWu");
            this.RdGongYe.Text = oLang.oReadLangFromIni("MainForm", "Text_RdGongYe");
            this.ck_hdr.Text = oLang.oReadLangFromIni("MainForm", "Text_ck_hdr");
            this.G3_WBfanWeiBox.Text = oLang.oReadLangFromIni("MainForm", "Text_G3_WBfanWeiBox");
            this.rd4000.Text = oLang.oReadLangFromIni("MainForm", "Text_rd4000");
            this.rd7500.Text = oLang.oReadLangFromIni("MainForm", "Text_rd7500");
            this.rdlowlight.Text = oLang.oReadLangFromIni("MainForm", "Text_rdlowlight");
            this.TopMsgText.Text = oLang.oReadLangFromIni("MainForm", "Text_TopMsgText");
            this.G3_Hdr_sanpshot_Msg.Text = oLang.oReadLangFromIni("MainForm", "Text_G3_Hdr_sanpshot_Msg");
            this.videoAdj.Ck_ImageAdd_4K_3840.Text = oLang.oReadLangFromIni("MainForm", "Text_Ck_ImageAdd_4K_3840");
            // Runs after the captions above are set and before the file-type filter is refilled.
            ReadIniFile();

            // The handler is detached while the selection is reset and the item texts are
            // replaced. Otherwise these programmatic changes would run
            // cbFileTypeFilter_SelectedIndexChanged as if the user had picked a filter. It is
            // re-attached once the items are done.
            this.cbFileTypeFilter.SelectedIndexChanged -= new System.EventHandler(this.cbFileTypeFilter_SelectedIndexChanged);
            this.cbFileTypeFilter.Font = frame.CurFont;
            this.cbFileTypeFilter.SelectedIndex = 0;
            // Each item is replaced only if that index exists. A list with three items gets only
            // the All, Pic and Pdf texts, and an empty list is left untouched, although
            // SelectedIndex = 0 just above still runs.
            if (cbFileTypeFilter.Items.Count > 0)
                this.cbFileTypeFilter.Items[0] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterAll");
            if (cbFileTypeFilter.Items.Count > 1)
                this.cbFileTypeFilter.Items[1] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterPic");
            if (cbFileTypeFilter.Items.Count > 2)
                this.cbFileTypeFilter.Items[2] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterPdf");
            if (cbFileTypeFilter.Items.Count > 3)
                this.cbFileTypeFilter.Items[3] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterVideo");
            if (cbFileTypeFilter.Items.Count > 4)
                this.cbFileTypeFilter.Items[4] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterOcr");
            this.cbFileTypeFilter.SelectedIndexChanged += new System.EventHandler(this.cbFileTypeFilter_SelectedIndexChanged);
            this.IPCam_BtSpeedMode.Text = oLang.oReadLangFromIni("MainForm", "Text_IPCam_BtSpeedMode");
            this.IPCam_BtHeightMode.Text = oLang.oReadLangFromIni("MainForm", "Text_IPCam_BtHeightMode");
            this.ckHeightSnapShot.Text = oLang.oReadLangFromIni("MainForm", "Text_ckHeightSnapShot");
            // These nested panels and curve editors get the shared font set directly, alongside
            // the form-level assignment further down.
            this.videoAdj.TzColorCurves.Font = frame.CurFont;
            this.drawset.TeLineParent.Font = frame.CurFont;
            this.measureset.TeLineParent.Font = frame.CurFont;
            this.DocvideoAdj.TzColorCurves.Font = frame.CurFont;
            this.Docdrawset.TeLineParent.Font = frame.CurFont;
            this.Docmeasureset.TeLineParent.Font = frame.CurFont;
            this.lvDoc.Font = frame.CurFont;
            // The document list's five column headers are read from section ListViewDoc, not
            // MainForm.
            this.Header1.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_Name");
            this.Header2.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_Type");
            this.Header3.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_LastEditTime");
            this.Header4.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_Size");
            this.Header5.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_Resolution");
            this.mnAdVancedSetting.Font = frame.CurFont;
            // Sets the form's own Font through base, after the nested controls above have been
            // given the same font object.
            base.Font = frame.CurFont;
            tbResult.Font = frame.CurFont;
            this.tabBar.Font = frame.CurFont;
            this.tabBar.Text = oLang.oReadLangFromIni("MainForm", "Text_tabbar");
            this.SkinFormLangSetting.Font = frame.CurFont;
            this.SkinFormLangSetting.Text = oLang.oReadLangFromIni("MainForm", "Text_SkinFormLangSetting");

            // Each color chooser gets its title and body text from a section named after its
            // owning panel, using the same two keys Text_ColorTiltle and Text_ColorText.
            this.drawset.ccColor.Font = frame.CurFont;
            drawset.ccColor.Tiltle = oLang.oReadLangFromIni("drawset", "Text_ColorTiltle");
            drawset.ccColor.Text = oLang.oReadLangFromIni("drawset", "Text_ColorText");

            // Here only the texts are set; the measureset color chooser's font is not assigned in
            // this method.
            measureset.ccColor.Tiltle = oLang.oReadLangFromIni("measureset", "Text_ColorTiltle");
            measureset.ccColor.Text = oLang.oReadLangFromIni("measureset", "Text_ColorText");

            this.insertFontPic.FontColorset.Font = frame.CurFont;
            insertFontPic.FontColorset.Tiltle = oLang.oReadLangFromIni("insertFontPic", "Text_ColorTiltle");
            insertFontPic.FontColorset.Text = oLang.oReadLangFromIni("insertFontPic", "Text_ColorText");

            this.Docdrawset.ccColor.Font = frame.CurFont;
            Docdrawset.ccColor.Tiltle = oLang.oReadLangFromIni("Docdrawset", "Text_ColorTiltle");
            Docdrawset.ccColor.Text = oLang.oReadLangFromIni("Docdrawset", "Text_ColorText");

            this.Docmeasureset.ccColor.Font = frame.CurFont;
            Docmeasureset.ccColor.Tiltle = oLang.oReadLangFromIni("Docmeasureset", "Text_ColorTiltle");
            Docmeasureset.ccColor.Text = oLang.oReadLangFromIni("Docmeasureset", "Text_ColorText");

            this.DocinsertFontPic.FontColorset.Font = frame.CurFont;
            DocinsertFontPic.FontColorset.Tiltle = oLang.oReadLangFromIni("DocinsertFontPic", "Text_ColorTiltle");
            DocinsertFontPic.FontColorset.Text = oLang.oReadLangFromIni("DocinsertFontPic", "Text_ColorText");

            this.crossRulesetting.ccColor.Font = frame.CurFont;
            crossRulesetting.ccColor.Tiltle = oLang.oReadLangFromIni("crossRulesetting", "Text_ColorTiltle");
            crossRulesetting.ccColor.Text = oLang.oReadLangFromIni("crossRulesetting", "Text_ColorText");

            this.DoccrossRulesetting.ccColor.Font = frame.CurFont;
            DoccrossRulesetting.ccColor.Tiltle = oLang.oReadLangFromIni("DoccrossRulesetting", "Text_ColorTiltle");
            DoccrossRulesetting.ccColor.Text = oLang.oReadLangFromIni("DoccrossRulesetting", "Text_ColorText");

            this.videoTool.Font = frame.CurFont;
            // The label shows the text of the video tool button at the selected index, 0 through
            // 10. Any other index, such as -1, leaves the label as it was. Case 5 sets only the
            // text and keeps the label's current font.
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
            // This switch writes to the same lbVideoToolsText label as the one above and runs
            // after it. When both toolbars have an index from 0 to 10, the label ends with
            // docVideoTool's button text; for example, indexes 3 and 7 leave docVideoTool.Bt7's
            // text.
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

            //设备视频曝光将之前的自动曝光变为视频曝光
            IPCam_ckExp.Text = videoParam.CkExposure.Text;
            // These lines copy text from videoParam controls rather than reading the language
            // file. They depend on those controls already holding their new captions by this
            // point.
            IPCam_ckAwb.Text = videoParam.CkWb.Text;

            //亮度对比度
            IPCam_lbBrightness.Text = videoParam.Label4.Text;
            // The brightness, contrast and saturation labels mirror videoParam's Label4, Label6
            // and Label7 in that order.
            IPCam_lbContrast.Text = videoParam.Label6.Text;
            IPCam_lbSaturation.Text = videoParam.Label7.Text;
            //默认视频参数
            IPCam_btDefaultPam.Text = videoParam.btDefaultVideoParma.Text;
        }

        /// <summary>
        /// Same sequence as the German handler but with 0x040c.ini. It adds a resolution label
        /// refresh, two more captions, a clip-box relayout, and fixed sizes and positions for
        /// several video panels.
        /// </summary>
        private void tsmnFrench_Click(object sender, EventArgs e)
        {
            // Builds a new Arial font from the form's current size and style. The French captions
            // use the same font object as the rest of this handler.
            frame.CurFont = new Font("Arial", this.Font.Size, this.Font.Style);
            frame.LangFileName = "0x040c.ini";
            // Writes 0x040c.ini as the Language value to the same per-product INI path as the
            // German handler.
            oLang.WritePrivateProfileString(frame.AppProductName, "Language", frame.LangFileName, AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
            // frame.LangFileName is replaced by the value oInitUILang returns.
            frame.LangFileName = oLang.oInitUILang(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, @"setting\Lang\"), frame.LangFileName, this, frame.CurFont);
            // Each KoDraw window and, further down, the selected camera's window are pointed at
            // setting\Lang\0x040c.ini under the startup folder.
            foreach (AxKoDrawLib.AxKoDraw wnd in wnds.KoWindows)
            {
                wnd.KoSetLanguageFile(Path.Combine(System.Windows.Forms.Application.StartupPath, @"setting\Lang\0x040c.ini"));
            }
            if (frame.SelectedCam != null)
            {
                if (frame.SelectedCam.KoWnd != null)
                {
                    frame.SelectedCam.KoWnd.KoSetLanguageFile(Path.Combine(System.Windows.Forms.Application.StartupPath, @"setting\Lang\0x040c.ini"));
                }
            }
            // A new background OcrStart thread is started here too, replacing the reference held
            // in oThread.
            oThread = new System.Threading.Thread(new System.Threading.ThreadStart(OcrStart));
            oThread.IsBackground = true;
            oThread.Start();

            // The resolution label is rebuilt only when IsIPCAM_mode is 0. The result is the
            // localized prefix, a colon, then width×height; for width 1920 and height 1080 it
            // reads "<prefix>:1920×1080". In other modes the label keeps its old text.
            if (IsIPCAM_mode == 0)
            {
                this.plBottom_Pre_Rs.Text = oLang.oReadLangFromIni("toolStrip1", "Text_plBottom_Pre_Rs") + ":" + IPCam_Width.ToString() + "×" + IPCam_Height.ToString();
            }
            //设备状态字符本地化
            this.G3_fw_mode_GBox.Text = oLang.oReadLangFromIni("MainForm", "Text_G3_fw_mode_GBox");
            this.RdShenWu.Text = oLang.oReadLangFromIni("MainForm", "Text_RdShenWu");
            this.RdGongYe.Text = oLang.oReadLangFromIni("MainForm", "Text_RdGongYe");
            this.ck_hdr.Text = oLang.oReadLangFromIni("MainForm", "Text_ck_hdr");
            this.G3_WBfanWeiBox.Text = oLang.oReadLangFromIni("MainForm", "Text_G3_WBfanWeiBox");
            this.rd4000.Text = oLang.oReadLangFromIni("MainForm", "Text_rd4000");
            this.rd7500.Text = oLang.oReadLangFromIni("MainForm", "Text_rd7500");
            this.rdlowlight.Text = oLang.oReadLangFromIni("MainForm", "Text_rdlowlight");
            // These two labels reuse the same keys as the rd4000 and rdlowlight radio buttons, so
            // each pair shows identical text.
            this.lbrd4000.Text = oLang.oReadLangFromIni("MainForm", "Text_rd4000");
            this.lbrdlowlight.Text = oLang.oReadLangFromIni("MainForm", "Text_rdlowlight");
            // Called after lbrd4000 and lbrdlowlight receive their new text and before the
            // remaining captions are set.
            ReSet_KOWndClipBox_Location();
            this.TopMsgText.Text = oLang.oReadLangFromIni("MainForm", "Text_TopMsgText");
            this.G3_Hdr_sanpshot_Msg.Text = oLang.oReadLangFromIni("MainForm", "Text_G3_Hdr_sanpshot_Msg");
            this.videoAdj.Ck_ImageAdd_4K_3840.Text = oLang.oReadLangFromIni("MainForm", "Text_Ck_ImageAdd_4K_3840");
            // Reads the INI at the same point as in the German handler, after the status captions
            // and before the panel sizing below.
            ReadIniFile();

            // AutoSize is turned off before each Width and Height assignment, so the fixed sizes
            // stick and are not recomputed from the new caption text. The Save and one-touch white
            // balance panels use width 145, the user white balance pair uses 142, and heights are
            // 50 or 35.
            videoParam.plSaveVideoParam.AutoSize = false;
            videoParam.plSaveVideoParam.Width = 145;
            videoParam.plSaveVideoParam.Height = 50;
            videoParam.CkSaveVideoParam.AutoSize = false;
            videoParam.CkSaveVideoParam.Width = 145;
            videoParam.CkSaveVideoParam.Height = 50;
            videoParam.plOneWB.AutoSize = false;
            videoParam.plOneWB.Width = 145;
            videoParam.plOneWB.Height = 35;
            videoParam.lbbtOneWB.AutoSize = false;
            videoParam.lbbtOneWB.Width = 145;
            videoParam.lbbtOneWB.Height = 35;
            videoParam.plUserWB.AutoSize = false;
            videoParam.plUserWB.Width = 142;
            videoParam.plUserWB.Height = 35;
            videoParam.lbbtUserWB.AutoSize = false;
            videoParam.lbbtUserWB.Width = 142;
            videoParam.lbbtUserWB.Height = 35;
            // The preview and snapshot resolution panels and labels get a fixed 120 by 35 size.
            // AutoSize is not changed for them here.
            videoAdj.pllbcbPreviewRes.Width = 120;
            videoAdj.pllbcbPreviewRes.Height = 35;
            videoAdj.lbcbPreviewRes.Width = 120;
            videoAdj.lbcbPreviewRes.Height = 35;
            videoAdj.pllbcbSnapRes.Width = 120;
            videoAdj.pllbcbSnapRes.Height = 35;
            videoAdj.lbcbSnapRes.Width = 120;
            videoAdj.lbcbSnapRes.Height = 35;
            // The 4K checkbox is sized like the save-parameter checkbox, at 145 by 50.
            videoAdj.Ck_ImageAdd_4K_3840.AutoSize = false;
            videoAdj.Ck_ImageAdd_4K_3840.Width = 145;
            videoAdj.Ck_ImageAdd_4K_3840.Height = 50;
            // Positioned relative to the preview-resolution box: with CbPreviewRes at (10, 20),
            // btResLock goes to (137, 50). Because the offsets are added to CbPreviewRes.Location,
            // moving that box moves this button too.
            btResLock.Location = new Point(videoAdj.CbPreviewRes.Location.X + 127, videoAdj.CbPreviewRes.Location.Y + 30);
            // Uses smaller offsets from the same box, so a box at (10, 20) puts pictureBox2 at
            // (118, 34).
            pictureBox2.Location = new Point(videoAdj.CbPreviewRes.Location.X + 108, videoAdj.CbPreviewRes.Location.Y + 14);
            // As in the German handler, the filter's change handler is detached so that resetting
            // SelectedIndex and rewriting items does not run the filter logic. It is re-attached
            // after the last item.
            this.cbFileTypeFilter.SelectedIndexChanged -= new System.EventHandler(this.cbFileTypeFilter_SelectedIndexChanged);
            this.cbFileTypeFilter.Font = frame.CurFont;
            this.cbFileTypeFilter.SelectedIndex = 0;
            // Items are rewritten only up to the current item count, so a missing item is skipped
            // rather than added.
            if (cbFileTypeFilter.Items.Count > 0)
                this.cbFileTypeFilter.Items[0] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterAll");
            if (cbFileTypeFilter.Items.Count > 1)
                this.cbFileTypeFilter.Items[1] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterPic");
            if (cbFileTypeFilter.Items.Count > 2)
                this.cbFileTypeFilter.Items[2] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterPdf");
            if (cbFileTypeFilter.Items.Count > 3)
                this.cbFileTypeFilter.Items[3] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterVideo");
            if (cbFileTypeFilter.Items.Count > 4)
                this.cbFileTypeFilter.Items[4] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterOcr");
            this.cbFileTypeFilter.SelectedIndexChanged += new System.EventHandler(this.cbFileTypeFilter_SelectedIndexChanged);
            this.IPCam_BtSpeedMode.Text = oLang.oReadLangFromIni("MainForm", "Text_IPCam_BtSpeedMode");
            this.IPCam_BtHeightMode.Text = oLang.oReadLangFromIni("MainForm", "Text_IPCam_BtHeightMode");
            this.ckHeightSnapShot.Text = oLang.oReadLangFromIni("MainForm", "Text_ckHeightSnapShot");

            // The font assignments, column headers, tab bar and language-setting captions match
            // the German handler and use the same section and key names.
            this.videoAdj.TzColorCurves.Font = frame.CurFont;
            this.drawset.TeLineParent.Font = frame.CurFont;
            this.measureset.TeLineParent.Font = frame.CurFont;
            this.DocvideoAdj.TzColorCurves.Font = frame.CurFont;
            this.Docdrawset.TeLineParent.Font = frame.CurFont;
            this.Docmeasureset.TeLineParent.Font = frame.CurFont;
            this.lvDoc.Font = frame.CurFont;
            this.Header1.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_Name");
            this.Header2.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_Type");
            this.Header3.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_LastEditTime");
            this.Header4.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_Size");
            this.Header5.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_Resolution");
            this.mnAdVancedSetting.Font = frame.CurFont;
            // The form's own font is set after the nested panels, to the same Arial object created
            // at the top of this handler.
            base.Font = frame.CurFont;
            tbResult.Font = frame.CurFont;

            this.tabBar.Font = frame.CurFont;
            this.tabBar.Text = oLang.oReadLangFromIni("MainForm", "Text_tabbar");
            this.SkinFormLangSetting.Font = frame.CurFont;
            this.SkinFormLangSetting.Text = oLang.oReadLangFromIni("MainForm", "Text_SkinFormLangSetting");

            this.drawset.ccColor.Font = frame.CurFont;
            drawset.ccColor.Tiltle = oLang.oReadLangFromIni("drawset", "Text_ColorTiltle");
            drawset.ccColor.Text = oLang.oReadLangFromIni("drawset", "Text_ColorText");

            // The measureset color chooser gets only its title and text; its font is left as it
            // is.
            measureset.ccColor.Tiltle = oLang.oReadLangFromIni("measureset", "Text_ColorTiltle");
            measureset.ccColor.Text = oLang.oReadLangFromIni("measureset", "Text_ColorText");

            this.insertFontPic.FontColorset.Font = frame.CurFont;
            insertFontPic.FontColorset.Tiltle = oLang.oReadLangFromIni("insertFontPic", "Text_ColorTiltle");
            insertFontPic.FontColorset.Text = oLang.oReadLangFromIni("insertFontPic", "Text_ColorText");

            this.Docdrawset.ccColor.Font = frame.CurFont;
            Docdrawset.ccColor.Tiltle = oLang.oReadLangFromIni("Docdrawset", "Text_ColorTiltle");
            Docdrawset.ccColor.Text = oLang.oReadLangFromIni("Docdrawset", "Text_ColorText");

            this.Docmeasureset.ccColor.Font = frame.CurFont;
            Docmeasureset.ccColor.Tiltle = oLang.oReadLangFromIni("Docmeasureset", "Text_ColorTiltle");
            Docmeasureset.ccColor.Text = oLang.oReadLangFromIni("Docmeasureset", "Text_ColorText");

            this.DocinsertFontPic.FontColorset.Font = frame.CurFont;
            DocinsertFontPic.FontColorset.Tiltle = oLang.oReadLangFromIni("DocinsertFontPic", "Text_ColorTiltle");
            DocinsertFontPic.FontColorset.Text = oLang.oReadLangFromIni("DocinsertFontPic", "Text_ColorText");

            this.crossRulesetting.ccColor.Font = frame.CurFont;
            crossRulesetting.ccColor.Tiltle = oLang.oReadLangFromIni("crossRulesetting", "Text_ColorTiltle");
            crossRulesetting.ccColor.Text = oLang.oReadLangFromIni("crossRulesetting", "Text_ColorText");

            this.DoccrossRulesetting.ccColor.Font = frame.CurFont;
            DoccrossRulesetting.ccColor.Tiltle = oLang.oReadLangFromIni("DoccrossRulesetting", "Text_ColorTiltle");
            DoccrossRulesetting.ccColor.Text = oLang.oReadLangFromIni("DoccrossRulesetting", "Text_ColorText");

            this.videoTool.Font = frame.CurFont;
            // Copies the selected video tool button's text into the shared label for indexes 0 to
            // 10. Case 5 leaves the label's font unchanged, and an out-of-range index leaves the
            // label untouched.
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
            // Runs after the videoTool switch and writes to the same label, so a valid
            // docVideoTool index decides the label's final text.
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

            //设备视频曝光将之前的自动曝光变为视频曝光
            IPCam_ckExp.Text = videoParam.CkExposure.Text;
            // Camera exposure and white balance captions are copied from videoParam's checkboxes.
            // Like the German handler, they rely on those checkboxes having been relabeled earlier
            // in this method.
            IPCam_ckAwb.Text = videoParam.CkWb.Text;

            //亮度对比度
            IPCam_lbBrightness.Text = videoParam.Label4.Text;
            // Contrast and saturation follow brightness, mirroring videoParam's Label6 and Label7,
            // and then the default-parameters button copies btDefaultVideoParma's text.
            IPCam_lbContrast.Text = videoParam.Label6.Text;
            IPCam_lbSaturation.Text = videoParam.Label7.Text;
            //默认视频参数
            IPCam_btDefaultPam.Text = videoParam.btDefaultVideoParma.Text;
        }
    }

}
