/*
 * Handlers for the main window's menus, the file-type filter and the save folders, all reading and
 * writing settings held in the shared frame object. The right-click email item copies the selected
 * file, starts the registered mailto program with that copy attached, and then deletes the copy.
 * Refresh and the filter combo both rebuild the document list from one or all of the four save
 * folders (picture, PDF, video, OCR) and then call LoadDocs2ListView(false).
 * SoftwareUiLangueAndFont picks a language file and font from the product's ini file, stores any
 * fallback back into the ini, and pushes the result to the form, the child panels and every KoDraw
 * window. InitAdSeting makes sure the save folders exist before it wires the menu click handlers,
 * detaching each handler before attaching it so a repeated call never doubles one.
 */
#region 命名空间
using AxKoDrawLib;
using System;
using System.Text;
using System.IO;
using System.Threading;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Diagnostics;
using System.Security.AccessControl;
using System.Text.RegularExpressions;
using System.Globalization;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;
using AppSetZentatoId;
using Veltetec.oTool;
using Veltetec.oComponent;
#endregion

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter
    {
        #region 菜单功能
        /// <summary>
        /// 邮件推送功能
        /// </summary>
        private void mnRightEmail_Click(object sender, EventArgs e)
        {
            try
            {
                System.Collections.Specialized.StringCollection scFiles = null;
                string sFilePath = null;
                scFiles = olv.GetSlectedFilePaths();
                if (scFiles == null)
                {
                    return;
                }
                if (scFiles != null)
                {
                    // The loop overwrites sFilePath on each pass, so only the last selected path
                    // is sent: with three files selected, just the third is attached. If the
                    // collection is empty, sFilePath stays null, both copy attempts throw, and the
                    // outer catch shows message 28.
                    foreach (string s in scFiles)
                    {
                        sFilePath = s;
                    }
                    // The copy keeps the original file name, so the attachment shows the same name
                    // as the file in the list. The source file itself is never changed or deleted.
                    string filename = Path.GetFileName(sFilePath);
                    string fileExt = Path.GetExtension(sFilePath);
                    try
                    {
                        // Any earlier copy with this name at the drive root is removed first. Copy
                        // is also given overwrite = true, so a leftover file does not stop the
                        // copy.
                        if (File.Exists(@"c:\" + filename))
                        {
                            File.Delete(@"c:\" + filename);
                        }
                        File.Copy(sFilePath, @"c:\" + filename, true);
                        sFilePath = @"c:\" + filename;


                    }
                    catch
                    {
                        // If copying to the drive root fails, for example for lack of rights, the
                        // copy goes to the common Documents folder. A failure here goes to the outer
                        // catch and shows message 28.
                        StringBuilder strb = new StringBuilder(260);
                        // StrCommonDocumentsPath holds whatever path the call writes into the
                        // 260-character buffer. A final argument of 1 asks Windows to create the
                        // folder if it is missing.
                        SHGetSpecialFolderPath(IntPtr.Zero, strb, CSIDL_COMMON_DOCUMENTS, 1);
                        string StrCommonDocumentsPath = strb.ToString();  //得到赋值的Document文件夹
                        string StrPath = StrCommonDocumentsPath + "\\" + filename;
                        File.Copy(sFilePath, StrPath, true);
                        sFilePath = StrPath;
                    }
                }
                else
                {
                    MsgFromIni2(30);
                    return;
                }
                // Execution reaches this test only after one of the two copies has succeeded. If
                // the copy is missing anyway, the method ends without a message.
                if (File.Exists(sFilePath))
                {
                    // The mailto open command under HKEY_CLASSES_ROOT gives the program that
                    // handles mail links. If the key is absent, message 28 is shown instead.
                    RegistryKey therk = Registry.ClassesRoot.OpenSubKey("mailto\\shell\\open\\command");
                    if (therk != null)
                    {
                        string strmailprogramname = therk.GetValue("").ToString() + " ";
                        // The registry value is the mail client's open command; appending a space
                        // guarantees IndexOf finds one, so a value with no arguments keeps the
                        // whole string. A quoted executable is kept up to its closing quote, otherwise
                        // cutting at the first space keeps only the executable, so "\"C:\\app.exe\" -x"
                        // becomes C:\app.exe.
                        strmailprogramname = strmailprogramname.StartsWith("\"") ? strmailprogramname.Substring(1, strmailprogramname.IndexOf("\"", 1) - 1) : strmailprogramname.Substring(0, strmailprogramname.IndexOf(" "));
                        // Any quote left after the split is stripped, so Process.Start gets a bare
                        // executable path.
                        strmailprogramname = strmailprogramname.Replace("\"", "");
                        therk.Close();
                        try
                        {
                            // The program is started with the switches in this string: IPM.Note
                            // after -c, and the quoted path of the copy after /a. A path
                            // containing spaces stays one argument because it is wrapped in
                            // quotes.
                            Process myprocess = Process.Start(strmailprogramname, "-c IPM.Note /a \"" + sFilePath + "\"");
                            // Before the copy is deleted, the method waits until the started
                            // program is idle for input and then one more second, so the copy
                            // still exists while the program picks it up. Any exception from
                            // starting, waiting or deleting shows message 28.
                            myprocess.WaitForInputIdle();
                            System.Threading.Thread.Sleep(1000);
                            // Deleting here means the copy at the root or in common Documents
                            // lasts only as long as the send takes to start.
                            File.Delete(sFilePath);
                        }
                        catch
                        {
                            MsgFromIni2(28);
                        }
                    }
                    else
                    {
                        MsgFromIni2(28);
                    }
                }
            }
            catch (Exception)
            {
                MsgFromIni2(28);
            }
        }

        /// <summary>
        /// This does the same reload as the filter combo's handler, but it reads the combo's
        /// current index directly. It does not reset TabPicMes or move focus.
        /// </summary>
        private void mnRightrefresh_Click(object sender, EventArgs e)
        {
            // Index 0 loads all four save folders. Indexes 1 to 4 load one folder under the type
            // tags "Photo", "PDF", "Video" and "OCR". Any other index adds nothing here, but the
            // list is still reloaded.
            switch (cbFileTypeFilter.SelectedIndex)
            {
                case 0:
                    olv.AddItems2ListView(this.Handle, new string[] { frame.PictureSavePath, frame.PDFSavePath, frame.VideoSavePath, frame.OCRSavePath });
                    break;
                case 1:
                    olv.AddItems2ListViewType(this.Handle, "Photo", true, frame.PictureSavePath);
                    break;
                case 2:
                    olv.AddItems2ListViewType(this.Handle, "PDF", true, frame.PDFSavePath);
                    break;
                case 3:
                    olv.AddItems2ListViewType(this.Handle, "Video", true, frame.VideoSavePath);
                    break;
                case 4:
                    olv.AddItems2ListViewType(this.Handle, "OCR", true, frame.OCRSavePath);
                    break;
            }
            olv.LoadDocs2ListView(false);
        }

        /// <summary>
        /// 菜单设置
        /// </summary>
        private void mnSetting_Click(object sender, EventArgs e)
        {
            // A new settings form is built on every click. InitAdvancedSetting runs after the
            // assignment and before ShowDialog, so it works on this fresh instance, and the dialog
            // blocks the main window until it is closed.
            fmCamAdSet = new AdSetForm();
            InitAdvancedSetting();
            fmCamAdSet.ShowDialog();
        }

        /// <summary>
        /// 菜单帮助
        /// </summary>
        private void tsmnAbout_Click(object sender, EventArgs e)
        {
            // The about form is also rebuilt on each click, but Show is modeless. Clicking again
            // opens another window, and the field then points at the newest one.
            fmAboutSet = new AboutForm();
            InitAboutSetting();
            fmAboutSet.Show();
        }
        #endregion

        #region 菜单帮助文档
        private void tsmnHelp_Click(object sender, EventArgs e)
        {
            try
            {
                // The manual is opened by file name, so Windows starts whatever program is
                // associated with PDF files. If the file is missing or no program is associated,
                // the exception is swallowed and nothing is shown.
                string filename = Application.StartupPath + "\\help\\"+ "User Manual of Micro Scanner Simplified Chinese_V2.1.pdf";
                Process.Start(filename);
            } 
            catch (Exception)
            {
            }

        }
        #endregion

        #region 菜单国际化
        private void mnGlassQMSetting_Click(object sender, EventArgs e)
        {
            // The flag is cleared before the password dialog opens, so a success from an earlier
            // visit cannot open the calibration window. Only a handler wired in
            // GlassQmPassWordFormInit can set it back to true while the modal dialog is open.
            IsGlassQmPassWord = false;
            glassQmPassWordform = new GlassQmPassWordForm();  //出厂密码窗口实例化
            GlassQmPassWordFormInit(); //出厂密码窗口初始化
            glassQmPassWordform.ShowDialog();  //GlassQM不是校准后的调用此功能先输入出厂密码来设置
            // The calibration form opens only once the password dialog has closed with the flag
            // set, and it is itself modal.
            if (IsGlassQmPassWord)
            {
                glassQmCalibration = new GlassQMCalibrationForm();
                GlassQMCalibrationFormInit();
                glassQmCalibration.ShowDialog();   //GlassQM已经经过校准后调用出校准窗口
            }
        }
        public void Tread_LoadDoc()
        {
            // The loading thread hands the work to the window's thread, the only one that may
            // change its controls, and ends. The filter handler is called directly with the combo
            // as sender, because the handler casts sender to ComboBox and would fail on null. The
            // index is set afterwards, which raises the event again if the index actually changes.
            BeginInvoke(new MethodInvoker(delegate
            {
                cbFileTypeFilter_SelectedIndexChanged(cbFileTypeFilter, null);
                cbFileTypeFilter.SelectedIndex = 0;
            }));
        }
        public void Tread_LedSetting()
        {
            // For the two devices matched by these IsDevice checks, the LED value and the LED
            // controls are left untouched.
            if (frame.SelectedCam.IsDevice("04f2", "3008") || frame.SelectedCam.IsDevice("04f2", "300b"))
            {
                return;
            }

            //设置相机Led值
            if (frame.CurrentLEDValue != 0)
            {
                // The camera receives the value first. The trackbar and checkbox are then only
                // updated to match it.
                frame.SelectedCam.LedValue.Val = frame.CurrentLEDValue;
                // Each handler is detached while its control is set in code and reattached
                // afterwards. This keeps TeLed_ValueChaned and CkLed_CheckedChanged from running
                // for this change.
                this.videoParam.TeLed.TrackValueChaned -= this.TeLed_ValueChaned;
                this.videoParam.TeLed.Value = frame.CurrentLEDValue;
                this.videoParam.TeLed.TrackValueChaned += this.TeLed_ValueChaned;
                this.videoParam.CkLed.CheckedChanged -= new System.EventHandler(this.CkLed_CheckedChanged);
                videoParam.CkLed.Checked = true;
                this.videoParam.CkLed.CheckedChanged += new System.EventHandler(this.CkLed_CheckedChanged);
            }
        }

        /// <summary>
        /// 软件界面语言及字体
        /// </summary>
        public void SoftwareUiLangueAndFont()
        {
            #region 界面设置
            // The EduSkan build accepts only three language files. Every other product accepts
            // five. In both branches, anything else is rewritten to 0x0409.ini with Segoe UI.
            if (Application.ProductName == "EduSkan")
            {
                // The language setting is the Language key in the product-name section of
                // setting\app\<product>.ini under Variables.SettingIniFilePath. A missing key
                // falls through to the default branch.
                string currentLang = oLang.oReadStringFromIni(frame.AppProductName, "Language", Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                if (currentLang != null && currentLang.Equals("0x0411.ini"))
                {
                    frame.CurFont = new Font("ms gothic", this.Font.Size, this.Font.Style);
                }
                else if (currentLang != null && currentLang.Equals("0x0409.ini"))
                {
                    frame.CurFont = new Font("Segoe UI", this.Font.Size, this.Font.Style);
                }
                else if (currentLang != null && currentLang.Equals("0x0415.ini"))
                {
                    frame.CurFont = new Font("Arial", this.Font.Size, this.Font.Style);
                }
                else if (currentLang != null && currentLang.Equals("99999"))
                {
                    // The value 99999 is replaced by a file name built from the current UI
                    // culture's LCID as four lowercase hex digits. For example, LCID 1033 gives
                    // 0x0409.ini. The font for this case is the system default.
                    oLang.WritePrivateProfileString(frame.AppProductName, "Language", String.Format("0x{0:x4}.ini", System.Globalization.CultureInfo.CurrentUICulture.LCID), System.IO.Path.Combine(Variables.SettingIniFilePath + "\\setting\\app\\", frame.AppProductName + ".ini"));
                    frame.CurFont = System.Drawing.SystemFonts.DefaultFont;
                }
                else
                {
                    frame.LangFileName = "0x0409.ini";
                    oLang.WritePrivateProfileString(frame.AppProductName, "Language", "0x0409.ini", System.IO.Path.Combine(Variables.SettingIniFilePath + "\\setting\\app\\", frame.AppProductName + ".ini"));
                    frame.CurFont = new Font("Segoe UI", this.Font.Size, this.Font.Style);
                }
                // The ini is read again so the name just written for 99999 is checked too. For
                // example, LCID 1031 would have written 0x0407.ini, which is not in this list, so
                // it is replaced by 0x0409.ini and Segoe UI.
                currentLang = oLang.oReadStringFromIni(frame.AppProductName, "Language", Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                if (currentLang != null && (currentLang.Equals("0x0411.ini") || currentLang.Equals("0x0409.ini") || currentLang.Equals("0x0415.ini")))
                {

                }
                else
                {
                    frame.LangFileName = "0x0409.ini";
                    oLang.WritePrivateProfileString(frame.AppProductName, "Language", "0x0409.ini", System.IO.Path.Combine(Variables.SettingIniFilePath + "\\setting\\app\\", frame.AppProductName + ".ini"));
                    frame.CurFont = new Font("Segoe UI", this.Font.Size, this.Font.Style);
                }
                // The form's texts are loaded from the Lang folder under the program's setting
                // folder, using the name now in the ini and the chosen font. The name oInitUILang
                // returns becomes frame.LangFileName, which the KoDraw windows use below.
                frame.LangFileName = oLang.oInitUILang(System.IO.Path.Combine(Application.StartupPath + "\\setting\\", "Lang\\"), oLang.oReadStringFromIni(frame.AppProductName, "Language", Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini"), this, frame.CurFont);
            }
            else
            {
                string currentLang = oLang.oReadStringFromIni(frame.AppProductName, "Language", Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                // The cases compare exact strings, so a value differing only in case, such as
                // 0x040C.ini, goes to the default branch.
                switch (currentLang)
                {
                    case "0x0404.ini":
                        frame.CurFont = new Font("MingLiU", this.Font.Size, this.Font.Style);
                        break;
                    case "0x0804.ini":
                        frame.CurFont = new Font("宋体", this.Font.Size, this.Font.Style);
                        break;
                    case "0x0409.ini":
                        frame.CurFont = new Font("Segoe UI", this.Font.Size, this.Font.Style);
                        break;
                    case "0x040c.ini":
                        frame.CurFont = new Font("Arial", this.Font.Size, this.Font.Style);
                        break;
                    case "0x0416.ini":
                        frame.CurFont = new Font("Arial", this.Font.Size, this.Font.Style);
                        break;
                    case "99999":
                        oLang.WritePrivateProfileString(frame.AppProductName, "Language", String.Format("0x{0:x4}.ini", System.Globalization.CultureInfo.CurrentUICulture.LCID), System.IO.Path.Combine(Variables.SettingIniFilePath + "\\setting\\app\\", frame.AppProductName + ".ini"));
                        frame.CurFont = System.Drawing.SystemFonts.DefaultFont;
                        break;
                    default:
                        frame.LangFileName = "0x0409.ini";
                        oLang.WritePrivateProfileString(frame.AppProductName, "Language", "0x0409.ini", System.IO.Path.Combine(Variables.SettingIniFilePath + "\\setting\\app\\", frame.AppProductName + ".ini"));
                        frame.CurFont = new Font("Segoe UI", this.Font.Size, this.Font.Style);
                        break;
                }
                // This check works like the EduSkan one above, but against the five accepted
                // names. It catches a culture-derived name that has no matching language file.
                currentLang = oLang.oReadStringFromIni(frame.AppProductName, "Language", Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
                if (currentLang != null && (currentLang.Equals("0x0404.ini") || currentLang.Equals("0x0804.ini") || currentLang.Equals("0x0409.ini") || currentLang.Equals("0x040c.ini") || currentLang.Equals("0x0416.ini")))
                {

                }
                else
                {
                    frame.LangFileName = "0x0409.ini";
                    oLang.WritePrivateProfileString(frame.AppProductName, "Language", "0x0409.ini", System.IO.Path.Combine(Variables.SettingIniFilePath + "\\setting\\app\\", frame.AppProductName + ".ini"));
                    frame.CurFont = new Font("Segoe UI", this.Font.Size, this.Font.Style);
                }
                // As in the EduSkan branch, the returned file name overrides whatever LangFileName
                // was set to above.
                frame.LangFileName = oLang.oInitUILang(System.IO.Path.Combine(Application.StartupPath + "\\setting\\", "Lang\\"), oLang.oReadStringFromIni(frame.AppProductName, "Language", Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini"), this, frame.CurFont);
            }

            // While the handler is detached, setting the font, the index and the item texts does
            // not reload the document list or switch TabPicMes. It is reattached once the texts
            // are in place.
            cbFileTypeFilter.SelectedIndexChanged -= cbFileTypeFilter_SelectedIndexChanged;
            cbFileTypeFilter.Font = frame.CurFont;
            cbFileTypeFilter.SelectedIndex = 0;
            // Each item is renamed only if it exists, so a combo with fewer than five items does
            // not throw. Writing an item keeps its position, so the selected index stays 0.
            if (cbFileTypeFilter.Items.Count > 0) cbFileTypeFilter.Items[0] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterAll");
            if (cbFileTypeFilter.Items.Count > 1) cbFileTypeFilter.Items[1] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterPic");
            if (cbFileTypeFilter.Items.Count > 2) cbFileTypeFilter.Items[2] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterPdf");
            if (cbFileTypeFilter.Items.Count > 3) cbFileTypeFilter.Items[3] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterVideo");
            if (cbFileTypeFilter.Items.Count > 4) cbFileTypeFilter.Items[4] = oLang.oReadLangFromIni("MainForm", "Text_cbFileTypeFilterOcr");
            cbFileTypeFilter.SelectedIndexChanged += cbFileTypeFilter_SelectedIndexChanged;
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
            Header4.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_Size"); ;
            Header5.Text = oLang.oReadLangFromIni("ListViewDoc", "Text_Resolution");
            mnAdVancedSetting.Font = frame.CurFont;
            this.Font = frame.CurFont;
            tbResult.Font = frame.CurFont;
            tabBar.Font = frame.CurFont;
            tabBar.Text = oLang.oReadLangFromIni("MainForm", "Text_tabbar");
            SkinFormLangSetting.Font = frame.CurFont;
            SkinFormLangSetting.Text = oLang.oReadLangFromIni("MainForm", "Text_SkinFormLangSetting");
            drawset.ccColor.Font= frame.CurFont;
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
            // Each KoDraw window is given the full path of the same language file the form now
            // uses.
            foreach (AxKoDraw koDraw in wnds.KoWindows)
            {
                koDraw.KoSetLanguageFile(System.IO.Path.Combine(Application.StartupPath, "setting\\Lang\\" + frame.LangFileName));
            }
            // SetKoWindowDefValue is called last, after the language file has been set on every
            // window.
            SetKoWindowDefValue();
            #endregion
        }


        /// <summary>
        /// 文件类型过滤
        /// </summary>
        private void cbFileTypeFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The first tab of TabPicMes is selected before the list is rebuilt.
            TabPicMes.SelectedIndex = 0;
            // The handler needs the ComboBox as sender and fails on a null sender. Tread_LoadDoc
            // therefore calls it with cbFileTypeFilter.
            ComboBox cb = sender as ComboBox;
            switch (cb.SelectedIndex)
            {
                case 0:
                    olv.AddItems2ListView(this.Handle, new string[] { frame.PictureSavePath, frame.PDFSavePath, frame.VideoSavePath, frame.OCRSavePath });
                    break;
                case 1:
                    olv.AddItems2ListViewType(this.Handle, "Photo", true, frame.PictureSavePath);
                    break;
                case 2:
                    olv.AddItems2ListViewType(this.Handle, "PDF", true, frame.PDFSavePath);
                    break;
                case 3:
                    olv.AddItems2ListViewType(this.Handle, "Video", true, frame.VideoSavePath);
                    break;
                case 4:
                    olv.AddItems2ListViewType(this.Handle, "OCR", true, frame.OCRSavePath);
                    break;
            }
            olv.LoadDocs2ListView(false);
            // Focus moves to the lower toolbar after loading, so it does not stay on the combo.
            tabLowerToolbar.Focus();
        }
        #endregion
        /// <summary>
        /// 初始化汇编信息
        /// </summary>
        private void InitAsemblyInformation()
        {
            // The other fields are derived from these. The icon and logo paths are built from the
            // assembly title, and the company logo path from the trademark.
            frame.AppProductName = Application.ProductName;
            // Each GetCustomAttribute cast assumes the executing assembly carries that attribute.
            // If one is absent, the call returns null and reading its property throws.
            frame.AppMainTilte = ((AssemblyTitleAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyTitleAttribute))).Title;
            Version version = new Version(Application.ProductVersion);
            // The version numbers shown come from the product name, not from
            // Application.ProductVersion. For example, "JCAM" gives 7 and 9, and any name other
            // than the two listed gives 8 and 1.
            if (Application.ProductName == "TP Capture")
            {
                frame.VerMajor = "2";
                frame.VerMinor = "0";
            }
            else if (Application.ProductName == "JCAM")
            {
                frame.VerMajor = "7";
                frame.VerMinor = "9";
            }
            else
            {
                frame.VerMajor = "8";
                frame.VerMinor = "1";
            }
            frame.CompanyName = ((AssemblyTrademarkAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyTrademarkAttribute))).Trademark;
            frame.CompanyNameFull = ((AssemblyCompanyAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyCompanyAttribute))).Company;
            // The application icon and the logo both point to the same .ico file in the Res
            // folder, named after the assembly title.
            frame.AppIconPath = Application.StartupPath + "\\Res\\" + frame.AppMainTilte + ".ico";
            frame.AppLogoPath = Application.StartupPath + "\\Res\\" + frame.AppMainTilte + ".ico";
            frame.CompanyLogoPath = Application.StartupPath + "\\Res\\" + frame.CompanyName + ".png";
            frame.WebSite = "http://www.vendor.example/";
            frame.AppCopyRight = ((AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyCopyrightAttribute))).Copyright;
            if (frame.LimitedPasswordSW=="8888")
            {
            }
        }
        /// <summary>
        /// 初始化菜单事件
        /// </summary>
        /// <param name="frame"></param>
        private void InitAdSeting(FrameClass frame)
        {
            // The save folders are checked or created before any menu is wired.
            IsFilePathExist();
            // Removing a handler that is not attached does nothing. The -= then += pair therefore
            // leaves exactly one subscription, however often this method runs.
            mnSetting.Click -= mnSetting_Click;
            mnSetting.Click += mnSetting_Click;
            mnGlassQMSetting.Click -= mnGlassQMSetting_Click;
            mnGlassQMSetting.Click += mnGlassQMSetting_Click;
            tsmnAbout.Click -= tsmnAbout_Click;
            tsmnAbout.Click += tsmnAbout_Click;
            tsmnHelp.Click -= tsmnHelp_Click;
            tsmnHelp.Click += tsmnHelp_Click;
            tsmnChinesePRC.Click -= tsmnChinesePRC_Click;
            tsmnChinesePRC.Click += tsmnChinesePRC_Click;
            tsmnEgnlish.Click -= tsmnEgnlish_Click;
            tsmnEgnlish.Click += tsmnEgnlish_Click;
            tsmnChineseTai.Click -= tsmnChineseTai_Click;
            tsmnChineseTai.Click += tsmnChineseTai_Click;
            tsmnJapanese.Click -= tsmnJapanese_Click;
            tsmnJapanese.Click += tsmnJapanese_Click;
            tsmnSweden.Click -= tsmnSweden_Click;
            tsmnSweden.Click += tsmnSweden_Click;
            tsmnDeutsch.Click -= tsmnDeutsch_Click;
            tsmnDeutsch.Click += tsmnDeutsch_Click;
            tsmnRussian.Click -= tsmnRussian_Click;
            tsmnRussian.Click += tsmnRussian_Click;
            tsmnPolish.Click -= tsmnPolish_Click;
            tsmnPolish.Click += tsmnPolish_Click;
            tsmnGerman.Click -= tsmnGerman_Click;
            tsmnGerman.Click += tsmnGerman_Click;
            tsmnFrench.Click -= tsmnFrench_Click;
            tsmnFrench.Click += tsmnFrench_Click;
            tsmnCzech.Click -= tsmnCzech_Click;
            tsmnCzech.Click += tsmnCzech_Click;
        }


        public void IsFilePathExist()
        {
            #region 判断带保存照片的文件路径是否存在
            // The same steps repeat for the picture, video, PDF and OCR paths. An empty or null
            // path is left as it is and is not created.
            if (!string.IsNullOrEmpty(frame.PictureSavePath))
            {
                if (!System.IO.Directory.Exists(frame.PictureSavePath))
                {
                    try
                    {
                        // CreateDirectory also creates any missing parent folders, so a path
                        // several levels deep is built in one call.
                        System.IO.Directory.CreateDirectory(frame.PictureSavePath);//如果路径不存在则创建
                    }
                    catch (Exception ex)
                    {
                        // The fallback replaces the stored path in frame, so later saves and list
                        // loads use the public Documents folder. An exception from creating the
                        // fallback folder is not caught here and leaves the method.
                        frame.PictureSavePath = @"C:\Users\Public\Documents\picture";//如果创建失败则使用默认路径
                        if (!System.IO.Directory.Exists(frame.PictureSavePath))
                        {
                            System.IO.Directory.CreateDirectory(frame.PictureSavePath);
                        }
                    }
                }
            }
            #endregion

            #region 判断带保存视频的文件路径是否存在
            if (!string.IsNullOrEmpty(frame.VideoSavePath))
            {
                if (!System.IO.Directory.Exists(frame.VideoSavePath))
                {
                    try
                    {
                        System.IO.Directory.CreateDirectory(frame.VideoSavePath);//如果路径不存在则创建
                    }
                    catch (Exception ex)
                    {
                        frame.VideoSavePath = @"C:\Users\Public\Documents\video";//如果创建失败则使用默认路径
                        if (!System.IO.Directory.Exists(frame.VideoSavePath))
                        {
                            System.IO.Directory.CreateDirectory(frame.VideoSavePath);
                        }
                    }
                }
            }
            #endregion

            #region 判断带保存PDF的文件路径是否存在
            if (!string.IsNullOrEmpty(frame.PDFSavePath))
            {
                if (!System.IO.Directory.Exists(frame.PDFSavePath))
                {
                    try
                    {
                        System.IO.Directory.CreateDirectory(frame.PDFSavePath);//如果路径不存在则创建
                    }
                    catch (Exception ex)
                    {
                        frame.PDFSavePath = @"C:\Users\Public\Documents\pdf";//如果创建失败则使用默认路径
                        if (!System.IO.Directory.Exists(frame.PDFSavePath))
                        {
                            System.IO.Directory.CreateDirectory(frame.PDFSavePath);
                        }
                    }
                }
            }
            #endregion

            #region 判断带保存OCR的文件路径是否存在
            if (!string.IsNullOrEmpty(frame.OCRSavePath))
            {
                if (!System.IO.Directory.Exists(frame.OCRSavePath))
                {
                    try
                    {
                        System.IO.Directory.CreateDirectory(frame.OCRSavePath);//如果路径不存在则创建
                    }
                    catch (Exception ex)
                    {
                        frame.OCRSavePath = @"C:\Users\Public\Documents\ocr";//如果创建失败则使用默认路径
                        if (!System.IO.Directory.Exists(frame.OCRSavePath))
                        {
                            System.IO.Directory.CreateDirectory(frame.OCRSavePath);
                        }
                    }
                }
            }
            #endregion

        }
    }
}
