/*
 * Switches the main window's interface to the language file 0x0416.ini when its menu item is
 * clicked. The handler saves the choice to the application's settings INI and reloads the
 * interface strings through oLang.oInitUILang. It sends the same file to every drawing control and
 * to the selected camera's window, and starts the OCR worker again. It then reads captions from
 * the language INI one section at a time and applies frame.CurFont to panels, color pickers, list
 * headers and tool labels. Saving and reloading come before any caption lookup.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Web;
using System.Xml;           //xml读取
using System.Threading;
using AxKoDrawLib;
using Veltetec.oComponent;
using Veltetec.oTool;
using Newtonsoft.Json;


namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter
    {



        #region 视频编辑相关变量














        #endregion

        #region 文档资源管理控件




        #endregion





        #region 更换皮肤和多语言
        private void M_PuTaoYa_Click(object sender, EventArgs e)
        {
            // Only the family changes to Arial; size and style come from the form's current font,
            // and this one frame.CurFont object is then shared by every control below.
            frame.CurFont = new System.Drawing.Font("Arial", this.Font.Size, this.Font.Style);
            frame.LangFileName = "0x0416.ini"; //葡萄牙语 巴西
            // Saves the choice as key Language in the section named frame.AppProductName. The file
            // path is SettingIniFilePath followed by ".\setting\app\", the product name and
            // ".ini"; for a product named X that ends in "setting\app\X.ini".
            oLang.WritePrivateProfileString(frame.AppProductName, "Language", frame.LangFileName, @AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + frame.AppProductName + ".ini");
            // oInitUILang receives the Lang folder under the startup directory, the file name,
            // this form and the new font, and its return value replaces frame.LangFileName.
            frame.LangFileName = oLang.oInitUILang(Path.Combine(Application.StartupPath, @"setting\Lang\"), frame.LangFileName, this, frame.CurFont);

            // Each drawing control gets the full path of the language file, so its own text
            // follows the form's language.
            foreach (AxKoDraw k in wnds.KoWindows)
            {
                k.KoSetLanguageFile(Path.Combine(Application.StartupPath, @"setting\Lang\" + "0x0416.ini"));  //0x0416.ini 是 葡萄牙语 巴西
            }
            // The two checks skip the call when no camera is selected and when the selected camera
            // has no window.
            if (frame.SelectedCam != null)
            {
                if (frame.SelectedCam.KoWnd != null)//检查摄像头是否连接
                {
                    frame.SelectedCam.KoWnd.KoSetLanguageFile(Path.Combine(Application.StartupPath, @"setting\Lang\" + "0x0416.ini")); //0x0416.ini 是 葡萄牙语 巴西
                }
            }
            // The worker runs OcrStart on a new thread stored in oThread; IsBackground lets the
            // process exit without waiting for it.
            oThread = new Thread(new ThreadStart(OcrStart));
            oThread.IsBackground = true;
            oThread.Start();



            // Only when IsIPCAM_mode is 0 is the resolution label rebuilt as translated prefix, a
            // colon, then width×height; with 1920 and 1080 it reads "<text>:1920×1080".
            if (IsIPCAM_mode == 0)
            {
                plBottom_Pre_Rs.Text = oLang.oReadLangFromIni("toolStrip1", "Text_plBottom_Pre_Rs") + ":" +
                                      IPCam_Width + "×" + IPCam_Height;

            }







            // Lookups use the owning form or panel as section and "Text_" plus the control name as
            // key.
            G3_fw_mode_GBox.Text = oLang.oReadLangFromIni("MainForm", "Text_G3_fw_mode_GBox");
            RdShenWu.Text = oLang.oReadLangFromIni("MainForm", "Text_RdShenWu");
            RdGongYe.Text = oLang.oReadLangFromIni("MainForm", "Text_RdGongYe");
            ck_hdr.Text = oLang.oReadLangFromIni("MainForm", "Text_ck_hdr");


            G3_WBfanWeiBox.Text = oLang.oReadLangFromIni("MainForm", "Text_G3_WBfanWeiBox");
            rd4000.Text = oLang.oReadLangFromIni("MainForm", "Text_rd4000");
            rd7500.Text = oLang.oReadLangFromIni("MainForm", "Text_rd7500");
            rdlowlight.Text = oLang.oReadLangFromIni("MainForm", "Text_rdlowlight");
            // These labels use the same keys as the radio buttons, so each shows the same
            // translated text as its button.
            lbrd4000.Text = oLang.oReadLangFromIni("MainForm", "Text_rd4000");
            lbrdlowlight.Text = oLang.oReadLangFromIni("MainForm", "Text_rdlowlight");
            // Called after the captions above are set, so it runs against the new text.
            ReSet_KOWndClipBox_Location();



            TopMsgText.Text = oLang.oReadLangFromIni("MainForm", "Text_TopMsgText");

            G3_Hdr_sanpshot_Msg.Text = oLang.oReadLangFromIni("MainForm", "Text_G3_Hdr_sanpshot_Msg");

            videoAdj.Ck_ImageAdd_4K_3840.Text =
   oLang.oReadLangFromIni("MainForm", "Text_Ck_ImageAdd_4K_3840");

            // Runs after the caption updates and before the layout adjustments that follow.
            ReadIniFile();


            // AutoSize lets these panels and labels grow or shrink to fit the length of the
            // translated text.
            videoParam.plSaveVideoParam.AutoSize = true;
            videoParam.CkSaveVideoParam.AutoSize = true;

            videoParam.plOneWB.AutoSize = true;
            videoParam.lbbtOneWB.AutoSize = true;

            videoParam.plUserWB.AutoSize = true;
            videoParam.lbbtUserWB.AutoSize = true;

            // The resolution combo containers get fixed sizes: panels 202×22 and their labels
            // 160×12, for both preview and snapshot.
            videoAdj.pllbcbPreviewRes.Width = 202;
            videoAdj.pllbcbPreviewRes.Height = 22;

            videoAdj.lbcbPreviewRes.Width = 160;
            videoAdj.lbcbPreviewRes.Height = 12;

            videoAdj.pllbcbSnapRes.Width = 202;
            videoAdj.pllbcbSnapRes.Height = 22;

            videoAdj.lbcbSnapRes.Width = 160;
            videoAdj.lbcbSnapRes.Height = 12;


            videoAdj.Ck_ImageAdd_4K_3840.AutoSize = true;



            // Positions are offsets from CbPreviewRes; a combo at (10,50) puts btResLock at
            // (137,80) and pictureBox2 at (118,64).
            btResLock.Location = new Point(videoAdj.CbPreviewRes.Location.X + 127, videoAdj.CbPreviewRes.Location.Y + 30);

            pictureBox2.Location = new Point(videoAdj.CbPreviewRes.Location.X + 108, videoAdj.CbPreviewRes.Location.Y + 14);




            // The handler is detached so that setting SelectedIndex to 0 and replacing the items
            // does not run cbFileTypeFilter_SelectedIndexChanged; it is attached again after the
            // last item.
            cbFileTypeFilter.SelectedIndexChanged -= new EventHandler(cbFileTypeFilter_SelectedIndexChanged);
            cbFileTypeFilter.Font = frame.CurFont;
            cbFileTypeFilter.SelectedIndex = 0;

            // Each item is replaced only if it exists, so a list with fewer than five entries is
            // renamed up to its count and no index goes out of range.
            if (cbFileTypeFilter.Items.Count > 0) cbFileTypeFilter.Items[0] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterAll");
            if (cbFileTypeFilter.Items.Count > 1) cbFileTypeFilter.Items[1] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterPic");
            if (cbFileTypeFilter.Items.Count > 2) cbFileTypeFilter.Items[2] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterPdf");
            if (cbFileTypeFilter.Items.Count > 3) cbFileTypeFilter.Items[3] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterVideo");
            if (cbFileTypeFilter.Items.Count > 4) cbFileTypeFilter.Items[4] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterOcr");
            cbFileTypeFilter.SelectedIndexChanged += new EventHandler(cbFileTypeFilter_SelectedIndexChanged);



            IPCam_BtSpeedMode.Text = oLang.oReadLangFromIni("MainForm", "Text_IPCam_BtSpeedMode");
            IPCam_BtHeightMode.Text = oLang.oReadLangFromIni("MainForm", "Text_IPCam_BtHeightMode");
            ckHeightSnapShot.Text = oLang.oReadLangFromIni("MainForm", "Text_ckHeightSnapShot");


            videoAdj.TzColorCurves.Font = frame.CurFont;


            drawset.TeLineParent.Font = frame.CurFont;
            measureset.TeLineParent.Font = frame.CurFont;

            DocvideoAdj.TzColorCurves.Font = frame.CurFont;

            Docdrawset.TeLineParent.Font = frame.CurFont;
            Docmeasureset.TeLineParent.Font = frame.CurFont;

            //多语言文字显示问题
            lvDoc.Font = frame.CurFont;

            // The column headers of lvDoc come from the ListViewDoc section.
            Header1.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_Name");
            Header2.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_Type");
            Header3.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_LastEditTime");
            Header4.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_Size");
            Header5.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_Resolution");


            mnAdVancedSetting.Font = frame.CurFont;

            // The form's own Font is set after the child fonts above.
            this.Font = frame.CurFont;
            tbResult.Font = frame.CurFont;


            this.tabBar.Font = frame.CurFont;
            this.tabBar.Text = oLang.oReadLangFromIni("MainForm", "Text_tabbar");

            this.SkinFormLangSetting.Font = frame.CurFont;
            this.SkinFormLangSetting.Text = oLang.oReadLangFromIni("MainForm", "Text_SkinFormLangSetting"); //更改皮肤和多语言的tooltip菜单文字


            drawset.ccColor.Font = frame.CurFont;
            // Each color picker takes Tiltle and Text from a section named after its owning panel;
            // the measure, text, document and cross-rule panels below use the same two keys.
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

            videoTool.Font = frame.CurFont;
            // The label shows the caption of the videoTool button at the selected index, 0 to 10;
            // any other index leaves the label as it was.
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
                default:
                    break;
            }



            docVideoTool.Font = frame.CurFont;
            // This switch runs after the previous one and writes to the same lbVideoToolsText, so
            // when docVideoTool's index is 0 to 10 its button text replaces what the first switch
            // set.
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
                default:
                    break;
            }



            // The IP camera controls copy their captions from the matching videoParam controls
            // instead of reading the INI, so both sets show the same text.
            IPCam_ckExp.Text = videoParam.CkExposure.Text;
            IPCam_ckAwb.Text = videoParam.CkWb.Text;
            IPCam_lbBrightness.Text = videoParam.Label4.Text;
            IPCam_lbContrast.Text = videoParam.Label6.Text;
            IPCam_lbSaturation.Text = videoParam.Label7.Text;
            IPCam_btDefaultPam.Text = videoParam.btDefaultVideoParma.Text;
        }

        #endregion
    }
}
