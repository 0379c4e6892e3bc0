/*
 * Switches the main window's user interface to the language stored in the file "0x0804.ini" when
 * the matching menu item is clicked. The handler saves the choice to the product's settings file
 * and loads the language file through oLang. It then points every drawing window at the same file
 * and restarts the OCR thread. Next it rereads captions from named sections and keys and applies
 * the shared font frame.CurFont to many child controls. Last, it copies texts that other controls
 * already hold into the tool label and the IP camera page.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using Veltetec.oComponent;

namespace Veltetec
{
 public partial class MainForm
    {
        /// <summary>
        /// Later steps depend on frame.CurFont and frame.LangFileName set at the top, because every
        /// Font assignment below uses CurFont and oLang reads from the file that oInitUILang loads.
        /// </summary>
        private void tsmnChinesePRC_Click(object sender, EventArgs e)
        {

            // The new font keeps the form's current size and style and changes only the face, so
            // switching language does not resize the text.
            frame.CurFont = new System.Drawing.Font("宋体", this.Font.Size, this.Font.Style);
            frame.LangFileName = "0x0804.ini";
            // Win32 WritePrivateProfileString stores the file name under key "Language" in the
            // section named after the product. The choice is saved before anything is loaded, so
            // it is on disk even if a later step throws.
            oLang.WritePrivateProfileString(frame.AppProductName, "Language", frame.LangFileName, AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");

            //文字
            frame.LangFileName = oLang.oInitUILang(System.IO.Path.Combine(Application.StartupPath, @"setting\Lang\"), frame.LangFileName, this, frame.CurFont);

            // Each AxKoDraw control keeps its own language file, so the form's text reload does
            // not reach it and each one is told directly.
            foreach (AxKoDrawLib.AxKoDraw c in this.wnds.KoWindows)
            {
                c.KoSetLanguageFile(System.IO.Path.Combine(Application.StartupPath, @"setting\Lang\0x0804.ini"));
            }
            // Both levels are null-checked because there may be no selected camera, or the camera
            // may have no window yet; in either case this step is skipped.
            if (frame.SelectedCam != null)
            {
                if (frame.SelectedCam.KoWnd != null)
                {
                    frame.SelectedCam.KoWnd.KoSetLanguageFile(System.IO.Path.Combine(Application.StartupPath, @"setting\Lang\0x0804.ini"));
                }
            }

            // A new thread running OcrStart is created and started on every click. IsBackground
            // means it will not keep the process alive when the form closes.
            oThread = new System.Threading.Thread(new System.Threading.ThreadStart(OcrStart));
            this.oThread.IsBackground = true;
            this.oThread.Start();


            // The resolution caption is rebuilt only when IsIPCAM_mode is 0. For example, with
            // IPCam_Width 1920 and IPCam_Height 1080 it reads the translated prefix followed by
            // ":1920×1080".
            if (IsIPCAM_mode == 0)
            {
                this.plBottom_Pre_Rs.Text = oLang.oReadLangFromIni("toolStrip1", "Text_plBottom_Pre_Rs") + ":" + IPCam_Width + "×" + IPCam_Height;
            }

            this.G3_fw_mode_GBox.Text = oLang.oReadLangFromIni("MainForm", "Text_G3_fw_mode_GBox");
            this.RdShenWu.Text = oLang.oReadLangFromIni("MainForm", "Text_RdShenWu");
            this.RdGongYe.Text = oLang.oReadLangFromIni("MainForm", "Text_RdGongYe");
            this.ck_hdr.Text = oLang.oReadLangFromIni("MainForm", "Text_ck_hdr");
            this.G3_WBfanWeiBox.Text = oLang.oReadLangFromIni("MainForm", "Text_G3_WBfanWeiBox");
            this.rd4000.Text = oLang.oReadLangFromIni("MainForm", "Text_rd4000");
            this.rd7500.Text = oLang.oReadLangFromIni("MainForm", "Text_rd7500");
            this.rdlowlight.Text = oLang.oReadLangFromIni("MainForm", "Text_rdlowlight");
            // These two labels reuse the same keys as the radio buttons rd4000 and rdlowlight, so
            // each label shows the same text as its button.
            this.lbrd4000.Text = oLang.oReadLangFromIni("MainForm", "Text_rd4000");
            this.lbrdlowlight.Text = oLang.oReadLangFromIni("MainForm", "Text_rdlowlight");

            ReSet_KOWndClipBox_Location();//重设高拍仪预览区域的位置

            TopMsgText.Text = oLang.oReadLangFromIni("MainForm", "Text_TopMsgText");
            this.G3_Hdr_sanpshot_Msg.Text = oLang.oReadLangFromIni("MainForm", "Text_G3_Hdr_sanpshot_Msg");
            this.videoAdj.Ck_ImageAdd_4K_3840.Text = oLang.oReadLangFromIni("MainForm", "Text_Ck_ImageAdd_4K_3840");

            //设置ini中读到的数值
            this.ReadIniFile();

            //解决选项label问题
            this.videoParam.plSaveVideoParam.AutoSize = true;
            // With AutoSize, each panel and label resizes to fit the new text, whose length
            // changes with the language.
            this.videoParam.CkSaveVideoParam.AutoSize = true;
            this.videoParam.plOneWB.AutoSize = true;
            this.videoParam.lbbtOneWB.AutoSize = true;
            this.videoParam.plUserWB.AutoSize = true;
            this.videoParam.lbbtUserWB.AutoSize = true;


            // The resolution panels and their labels get fixed sizes (panel 202×22, label 160×12)
            // instead of AutoSize.
            this.videoAdj.pllbcbPreviewRes.Width = 202;
            this.videoAdj.pllbcbPreviewRes.Height = 22;
            this.videoAdj.lbcbPreviewRes.Width = 160;
            this.videoAdj.lbcbPreviewRes.Height = 12;

            this.videoAdj.pllbcbSnapRes.Width = 202;
            this.videoAdj.pllbcbSnapRes.Height = 22;
            this.videoAdj.lbcbSnapRes.Width = 160;
            this.videoAdj.lbcbSnapRes.Height = 12;

            this.videoAdj.Ck_ImageAdd_4K_3840.AutoSize = true;


            // The lock button and pictureBox2 are placed relative to CbPreviewRes. If the combo
            // box sits at (10, 40), the button goes to (137, 70) and the picture to (118, 54).
            this.btResLock.Location = new System.Drawing.Point(this.videoAdj.CbPreviewRes.Location.X + 127, this.videoAdj.CbPreviewRes.Location.Y + 30);
            this.pictureBox2.Location = new System.Drawing.Point(this.videoAdj.CbPreviewRes.Location.X + 108, this.videoAdj.CbPreviewRes.Location.Y + 14);
            // The handler is detached so that resetting the selection and replacing items does not
            // run cbFileTypeFilter_SelectedIndexChanged. It is attached again once the captions
            // are in place.
            cbFileTypeFilter.SelectedIndexChanged -= new EventHandler(cbFileTypeFilter_SelectedIndexChanged);
            cbFileTypeFilter.Font = frame.CurFont;
            cbFileTypeFilter.SelectedIndex = 0;
            // Each item is renamed only if it exists. A list with three items gets only the All,
            // Pic and Pdf captions, and any items past the fifth keep their old text.
            if (cbFileTypeFilter.Items.Count > 0) cbFileTypeFilter.Items[0] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterAll");
            if (cbFileTypeFilter.Items.Count > 1) cbFileTypeFilter.Items[1] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterPic");
            if (cbFileTypeFilter.Items.Count > 2) cbFileTypeFilter.Items[2] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterPdf");
            if (cbFileTypeFilter.Items.Count > 3) cbFileTypeFilter.Items[3] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterVideo");
            if (cbFileTypeFilter.Items.Count > 4) cbFileTypeFilter.Items[4] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterOcr");
            cbFileTypeFilter.SelectedIndexChanged += new EventHandler(cbFileTypeFilter_SelectedIndexChanged);
            this.IPCam_BtSpeedMode.Text = oLang.oReadLangFromIni("MainForm", "Text_IPCam_BtSpeedMode");
            this.IPCam_BtHeightMode.Text = oLang.oReadLangFromIni("MainForm", "Text_IPCam_BtHeightMode");
            this.ckHeightSnapShot.Text = oLang.oReadLangFromIni("MainForm", "Text_ckHeightSnapShot");

            // These sub-controls are given the font directly rather than relying on the form's
            // font assigned further down.
            videoAdj.TzColorCurves.Font = frame.CurFont;//videoAdj

            drawset.TeLineParent.Font = frame.CurFont;//drawset
            measureset.TeLineParent.Font = frame.CurFont;//measureset

            DocvideoAdj.TzColorCurves.Font = frame.CurFont;//DocvideoAdj

            Docdrawset.TeLineParent.Font = frame.CurFont;//Docdrawset
            Docmeasureset.TeLineParent.Font = frame.CurFont;//Docmeasureset

            lvDoc.Font = frame.CurFont;//listview

            // The document list headers come from the "ListViewDoc" section, not "MainForm".
            Header1.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_Name");
            Header2.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_Type");
            Header3.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_LastEditTime");
            Header4.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_Size");
            Header5.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_Resolution");

            mnAdVancedSetting.Font = frame.CurFont;
            // In WinForms, a child control that has no font of its own takes the form's font, so
            // this one assignment also reaches every such child.
            this.Font = frame.CurFont;
            tbResult.Font = frame.CurFont;
            tabBar.Font = frame.CurFont;
            tabBar.Text = oLang.oReadLangFromIni("MainForm", "Text_tabbar");
            SkinFormLangSetting.Font = frame.CurFont;
            SkinFormLangSetting.Text = oLang.oReadLangFromIni("MainForm", "Text_SkinFormLangSetting");

            //--------------------------------------------------线色--文字--------------------------------------------
            drawset.ccColor.Font = frame.CurFont;
            // Each color picker has a title and a body text, read from a section named after its
            // owning panel, such as "drawset" or "Docdrawset".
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





            //----------------------------------------------视频工具条-----------------------------------

            videoTool.Font = frame.CurFont;

            // lbVideoToolsText takes the text of the selected tool button. Those buttons get their
            // text elsewhere, not in this method. Any SelectedIndex outside 0 to 10, such as -1,
            // matches no case and leaves the label unchanged.
            switch (videoTool.SelectedIndex)
            {
                case 0:
                    lbVideoToolsText.Font = frame.CurFont;
                    lbVideoToolsText.Text = videoTool.Bt0.Text; break;
                case 1:
                    lbVideoToolsText.Font = frame.CurFont;
                    lbVideoToolsText.Text = videoTool.Bt1.Text; break;
                case 2:
                    lbVideoToolsText.Font = frame.CurFont;
                    lbVideoToolsText.Text = videoTool.Bt2.Text; break;
                case 3:
                    lbVideoToolsText.Font = frame.CurFont;
                    lbVideoToolsText.Text = videoTool.Bt3.Text; break;
                case 4:
                    lbVideoToolsText.Font = frame.CurFont;
                    lbVideoToolsText.Text = videoTool.Bt4.Text; break;
                case 5:
                    lbVideoToolsText.Text = videoTool.Bt5.Text; break;
                case 6:
                    lbVideoToolsText.Font = frame.CurFont;
                    lbVideoToolsText.Text = videoTool.Bt6.Text; break;
                case 7:
                    lbVideoToolsText.Font = frame.CurFont;
                    lbVideoToolsText.Text = videoTool.Bt7.Text; break;
                case 8:
                    lbVideoToolsText.Font = frame.CurFont;
                    lbVideoToolsText.Text = videoTool.Bt8.Text; break;
                case 9:
                    lbVideoToolsText.Font = frame.CurFont;
                    lbVideoToolsText.Text = videoTool.Bt9.Text; break;
                case 10:
                    lbVideoToolsText.Font = frame.CurFont;
                    lbVideoToolsText.Text = videoTool.Bt10.Text; break;
            }
            //----------------------------DOC视频工具条------------------------
            docVideoTool.Font = frame.CurFont;
            // This switch writes to the same lbVideoToolsText label and runs second. When
            // docVideoTool.SelectedIndex is between 0 and 10, its button text replaces whatever
            // the video tool switch set.
            switch (docVideoTool.SelectedIndex)
            {
                case 0:
                    lbVideoToolsText.Font = frame.CurFont;
                    lbVideoToolsText.Text = docVideoTool.Bt0.Text; break;
                case 1:
                    lbVideoToolsText.Font = frame.CurFont;
                    lbVideoToolsText.Text = docVideoTool.Bt1.Text; break;
                case 2:
                    lbVideoToolsText.Font = frame.CurFont;
                    lbVideoToolsText.Text = docVideoTool.Bt2.Text; break;
                case 3:
                    lbVideoToolsText.Font = frame.CurFont;
                    lbVideoToolsText.Text = docVideoTool.Bt3.Text; break;
                case 4:
                    lbVideoToolsText.Font = frame.CurFont;
                    lbVideoToolsText.Text = docVideoTool.Bt4.Text; break;
                case 5:
                    lbVideoToolsText.Font = frame.CurFont;
                    lbVideoToolsText.Text = docVideoTool.Bt5.Text; break;
                case 6:
                    lbVideoToolsText.Font = frame.CurFont;
                    lbVideoToolsText.Text = docVideoTool.Bt6.Text; break;
                case 7:
                    lbVideoToolsText.Font = frame.CurFont;
                    lbVideoToolsText.Text = docVideoTool.Bt7.Text; break;
                case 8:
                    lbVideoToolsText.Font = frame.CurFont;
                    lbVideoToolsText.Text = docVideoTool.Bt8.Text; break;
                case 9:
                    lbVideoToolsText.Font = frame.CurFont;
                    lbVideoToolsText.Text = docVideoTool.Bt9.Text; break;
                case 10:
                    lbVideoToolsText.Font = frame.CurFont;
                    lbVideoToolsText.Text = docVideoTool.Bt10.Text; break;
            }
            //-------------------------------------------------------IPCamera制式页面语言-----------------------------------
            IPCam_ckExp.Text = videoParam.CkExposure.Text;
            IPCam_ckAwb.Text = videoParam.CkWb.Text;
            IPCam_lbBrightness.Text = videoParam.Label4.Text;
            IPCam_lbContrast.Text = videoParam.Label6.Text;
            IPCam_lbSaturation.Text = videoParam.Label7.Text;
            IPCam_btDefaultPam.Text = videoParam.btDefaultVideoParma.Text;
        }




    }
}
