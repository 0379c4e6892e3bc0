/*
 * Switches the user interface to one of two language files when a menu item is clicked. There is
 * one handler per language, and the two differ only in the file name they use. Each handler builds
 * an Arial font at the form's current size and style, saves the chosen file name in the product's
 * ini settings, and passes both to oLang.oInitUILang to relabel the form. It points every drawing
 * window and the selected camera's window at the same file, starts a new background thread running
 * OcrStart, and calls ReadIniFile. Last, it resets controls that are labeled by hand, and those
 * reads all come after oInitUILang has taken the new file name.
 */
namespace Veltetec
{
    using System;
    using System.IO;
    using System.Windows.Forms;
    using Veltetec.oTool;
    using Veltetec.oComponent;

    using AxKoDrawLib;

    using System.Drawing;
    using System.Management;
    using System.Threading;

    using System.Net.Sockets;

    using System.Drawing.Design;
    using Newtonsoft.Json.Linq;

    using System.Drawing.Drawing2D;



    using Newtonsoft.Json;
    using Keys = System.Windows.Forms.Keys;

    using Microsoft.Win32;


    public partial class MainForm : KoPaLayoutForm, IMessageFilter
    {
        /// <summary>
        /// Menu handler that applies the language file 0x041D.ini. The steps run in a fixed order:
        /// font, saved setting, form relabeling, drawing windows, OCR thread, then the hand-set
        /// texts.
        /// </summary>
        private void tsmnSweden_Click(object sender, EventArgs e)
        {
            // Keeps the form's current size and style and changes only the family to Arial. This
            // is done first because frame.CurFont is passed to oInitUILang and reused for every
            // Font assignment below.
            frame.CurFont = new Font("Arial", Font.Size, this.Font.Style);

            frame.LangFileName = "0x041D.ini";

            // WritePrivateProfileString stores the file name under the key Language, in the
            // section named by frame.AppProductName, in the product's ini file. This is the value
            // the app can read back for its language choice.
            oLang.WritePrivateProfileString(frame.AppProductName, "Language", frame.LangFileName, AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
            // The return value replaces frame.LangFileName. Later code that reads that field sees
            // whatever name oInitUILang hands back, not necessarily the literal set two lines
            // above.
            frame.LangFileName = oLang.oInitUILang(Path.Combine(Application.StartupPath, "setting\\Lang\\"), frame.LangFileName, this, frame.CurFont);


            // Every AxKoDraw window is given the full path built from the literal file name, not
            // from frame.LangFileName. These windows therefore load 0x041D.ini whatever
            // oInitUILang returned.
            foreach (AxKoDraw w in wnds.KoWindows)
            {
                w.KoSetLanguageFile(Path.Combine(Application.StartupPath, "setting\\Lang\\0x041D.ini"));
            }
            // Either guard skips the call. This covers both no selected camera and a selected
            // camera with no KoWnd.
            if (frame.SelectedCam != null)
            {
                if (frame.SelectedCam.KoWnd != null)
                {
                    frame.SelectedCam.KoWnd.KoSetLanguageFile(Path.Combine(Application.StartupPath, "setting\\Lang\\0x041D.ini"));
                }
            }

            // Each click creates and starts a fresh thread and overwrites the oThread reference.
            // Because IsBackground is true, the thread does not keep the process alive when the
            // app exits.
            oThread = new Thread(OcrStart);
            oThread.IsBackground = true;
            oThread.Start();

            #region G3新增
            // These controls get their text directly from the MainForm section by key, one lookup
            // per control.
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
            #endregion

            #region 从配置文件中读取语言启动情况
            ReadIniFile();
            #endregion
            // The handler is detached so that forcing SelectedIndex to 0 and replacing item texts
            // cannot fire cbFileTypeFilter_SelectedIndexChanged partway through the relabeling.
            cbFileTypeFilter.SelectedIndexChanged -= new EventHandler(cbFileTypeFilter_SelectedIndexChanged);
            cbFileTypeFilter.SelectedIndex = 0;
            // Each slot is rewritten only if it exists. For example, with three items only the
            // All, Pic and Pdf entries are relabeled, and the Video and Ocr keys are never read.
            if (cbFileTypeFilter.Items.Count > 0) cbFileTypeFilter.Items[0] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterAll");
            if (cbFileTypeFilter.Items.Count > 1) cbFileTypeFilter.Items[1] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterPic");
            if (cbFileTypeFilter.Items.Count > 2) cbFileTypeFilter.Items[2] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterPdf");
            if (cbFileTypeFilter.Items.Count > 3) cbFileTypeFilter.Items[3] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterVideo");
            if (cbFileTypeFilter.Items.Count > 4) cbFileTypeFilter.Items[4] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterOcr");
            // Reattached only after all item edits, so later user selections raise the handler
            // again.
            cbFileTypeFilter.SelectedIndexChanged += new EventHandler(cbFileTypeFilter_SelectedIndexChanged);

            #region IP摄像头工具栏
            IPCam_BtSpeedMode.Text = oLang.oReadLangFromIni("MainForm", "Text_IPCam_BtSpeedMode");
            IPCam_BtHeightMode.Text = oLang.oReadLangFromIni("MainForm", "Text_IPCam_BtHeightMode");
            ckHeightSnapShot.Text = oLang.oReadLangFromIni("MainForm", "Text_ckHeightSnapShot");

            #endregion

            // Applies the new Arial font to nested panels in both the live-video and document
            // sets.
            videoAdj.TzColorCurves.Font = frame.CurFont;
            drawset.TeLineParent.Font = frame.CurFont;
            measureset.TeLineParent.Font = frame.CurFont;
            DocvideoAdj.TzColorCurves.Font = frame.CurFont;
            Docdrawset.TeLineParent.Font = frame.CurFont;
            Docmeasureset.TeLineParent.Font = frame.CurFont;

            // Column headers of the document list come from the ListViewDoc section.
            Header1.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_Name");
            Header2.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_Type");
            Header3.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_LastEditTime");
            Header4.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_Size");
            Header5.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_Resolution");

            tabBar.Text = oLang.oReadLangFromIni("MainForm", "Text_tabbar");
            SkinFormLangSetting.Text = oLang.oReadLangFromIni("MainForm", "Text_SkinFormLangSetting");

            // Each color picker reads the section named after its owning panel, using the same two
            // keys, Text_ColorTiltle and Text_ColorText. Only some of these pickers also get
            // frame.CurFont.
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

            // Copies the caption of the currently selected video tool button into
            // lbVideoToolsText. An index outside 0 to 10, such as -1 when nothing is selected,
            // leaves the label unchanged.
            switch (videoTool.SelectedIndex)
            {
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
                default:
                    break;
            }
            // This runs after the first switch and writes to the same label. If both toolbars have
            // an index in range, the document toolbar's button text wins. For example, videoTool
            // at 3 and docVideoTool at 5 leaves the label showing docVideoTool.Bt5.Text.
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
                default:
                    break;
            }

            // The IP camera toolbar mirrors the current text of the matching videoParam controls
            // rather than reading the language file. It therefore shows whatever those controls
            // hold after the steps above.
            IPCam_ckExp.Text = videoParam.CkExposure.Text;
            IPCam_ckAwb.Text = videoParam.CkWb.Text;
            IPCam_lbBrightness.Text = videoParam.Label4.Text;
            IPCam_lbContrast.Text = videoParam.Label6.Text;
            IPCam_lbSaturation.Text = videoParam.Label7.Text;
            IPCam_btDefaultPam.Text = videoParam.btDefaultVideoParma.Text;
        }
        /// <summary>
        /// Menu handler that applies the language file 0x0407.ini. It repeats the Swedish handler
        /// step for step, so a change to one usually has to be made in both.
        /// </summary>
        private void tsmnDeutsch_Click(object sender, EventArgs e)
        {
            frame.CurFont = new Font("Arial", Font.Size, this.Font.Style);

            // The literal is stored first so that the ini write and oInitUILang both receive it.
            frame.LangFileName = "0x0407.ini";

            oLang.WritePrivateProfileString(frame.AppProductName, "Language", frame.LangFileName, AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
            // As in the other handler, frame.LangFileName is overwritten with the name returned by
            // oInitUILang.
            frame.LangFileName = oLang.oInitUILang(Path.Combine(Application.StartupPath, "setting\\Lang\\"), frame.LangFileName, this, frame.CurFont);


            // The path is built from the literal 0x0407.ini, so the drawing windows do not depend
            // on the value returned above.
            foreach (AxKoDraw w in wnds.KoWindows)
            {
                w.KoSetLanguageFile(Path.Combine(Application.StartupPath, "setting\\Lang\\0x0407.ini"));
            }
            // The camera window is updated only when a camera is selected and it has a KoWnd.
            if (frame.SelectedCam != null)
            {
                if (frame.SelectedCam.KoWnd != null)
                {
                    frame.SelectedCam.KoWnd.KoSetLanguageFile(Path.Combine(Application.StartupPath, "setting\\Lang\\0x0407.ini"));
                }
            }
            // Another OcrStart thread is started on every click, and oThread keeps only the newest
            // one.
            oThread = new Thread(OcrStart);
            oThread.IsBackground = true;
            oThread.Start();

            #region G3新增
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
            #endregion

            #region 从配置文件中读取语言启动情况
            // ReadIniFile is called after the MainForm texts above are set and before the file
            // filter is relabeled.
            ReadIniFile();
            #endregion
            // Detaching before the SelectedIndex and item changes keeps the filter handler from
            // running on a half-relabeled list. It is added back once the edits are finished.
            cbFileTypeFilter.SelectedIndexChanged -= new EventHandler(cbFileTypeFilter_SelectedIndexChanged);
            cbFileTypeFilter.SelectedIndex = 0;
            // The Count checks mean a filter list with fewer than five entries is relabeled only
            // as far as it goes, without an index error.
            if (cbFileTypeFilter.Items.Count > 0) cbFileTypeFilter.Items[0] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterAll");
            if (cbFileTypeFilter.Items.Count > 1) cbFileTypeFilter.Items[1] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterPic");
            if (cbFileTypeFilter.Items.Count > 2) cbFileTypeFilter.Items[2] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterPdf");
            if (cbFileTypeFilter.Items.Count > 3) cbFileTypeFilter.Items[3] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterVideo");
            if (cbFileTypeFilter.Items.Count > 4) cbFileTypeFilter.Items[4] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterOcr");
            cbFileTypeFilter.SelectedIndexChanged += new EventHandler(cbFileTypeFilter_SelectedIndexChanged);

            #region IP摄像头工具栏
            IPCam_BtSpeedMode.Text = oLang.oReadLangFromIni("MainForm", "Text_IPCam_BtSpeedMode");
            IPCam_BtHeightMode.Text = oLang.oReadLangFromIni("MainForm", "Text_IPCam_BtHeightMode");
            ckHeightSnapShot.Text = oLang.oReadLangFromIni("MainForm", "Text_ckHeightSnapShot");

            #endregion

            // The font is set on the same six nested panels as in the Swedish handler.
            videoAdj.TzColorCurves.Font = frame.CurFont;
            drawset.TeLineParent.Font = frame.CurFont;
            measureset.TeLineParent.Font = frame.CurFont;
            DocvideoAdj.TzColorCurves.Font = frame.CurFont;
            Docdrawset.TeLineParent.Font = frame.CurFont;
            Docmeasureset.TeLineParent.Font = frame.CurFont;

            // The document list headers are relabeled in column order from the ListViewDoc
            // section.
            Header1.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_Name");
            Header2.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_Type");
            Header3.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_LastEditTime");
            Header4.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_Size");
            Header5.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_Resolution");


            tabBar.Text = oLang.oReadLangFromIni("MainForm", "Text_tabbar");
            SkinFormLangSetting.Text = oLang.oReadLangFromIni("MainForm", "Text_SkinFormLangSetting");

            // Color picker captions come from per-panel sections. measureset.ccColor gets new text
            // but not frame.CurFont.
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

            // Shows the caption of the selected live-video tool. An index outside 0 to 10 leaves
            // the label as it was.
            switch (videoTool.SelectedIndex)
            {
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
                default:
                    break;
            }
            // Because this switch comes second, a document toolbar index from 0 to 10 replaces any
            // text set by the live-video switch.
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
                default:
                    break;
            }

            // These labels copy their text from videoParam controls, so they follow those controls
            // rather than the language file.
            IPCam_ckExp.Text = videoParam.CkExposure.Text;
            IPCam_ckAwb.Text = videoParam.CkWb.Text;
            IPCam_lbBrightness.Text = videoParam.Label4.Text;
            IPCam_lbContrast.Text = videoParam.Label6.Text;
            IPCam_lbSaturation.Text = videoParam.Label7.Text;
            IPCam_btDefaultPam.Text = videoParam.btDefaultVideoParma.Text;
        }
    }
}
