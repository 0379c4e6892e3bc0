/*
 * Runs the main form's document commands against its drawing windows: arming the stamp tools,
 * starting a new document, opening, saving, saving under a new name, clipboard entity operations,
 * and printing. Every command works on `wnds.KoWindows[wnds.SelectedWindowIndex]`. The per-window
 * arrays `frame.CurFilePath` and `frame.rotateDegree` are kept in step with what that window
 * holds. Files that end up in `frame.PictureSavePath` or `frame.PDFSavePath` are reported to `olv`
 * so its list matches the folder. Printing depends on call order: `DocPrint` first writes the
 * window to its current file, and `printDt1_PrintPage` then reads that file back from disk to draw
 * the page.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Text;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using AxKoDrawLib;
using Newtonsoft.Json;
using Microsoft.Win32;

using Veltetec.oComponent;
using Veltetec.oTool.TheUpperToolbar;
using Veltetec.oTool;

using oPhotoAlbum2;


namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm,IMessageFilter
    {
        /// <summary>
        /// Handles a change of the stamp toolbar's selection. Indexes 0 to 12 are toggles that
        /// differ only in the button whose `Selected` state is read and the image file under
        /// `data\Stamp`. A selected button runs `FindControl` on three controls and then loads its
        /// stamp into every window. A deselected button puts every window into function mode 6.
        /// Index 13 works differently, and any other index falls through the switch with no effect.
        /// </summary>
        private void DocMarkingTools_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The locals are declared once, before the switch, because a switch block is a single
            // declaration space in C#. Declaring the same names again inside each case would not
            // compile.
            AxKoDrawLib.AxKoDraw curWnd;
            StringBuilder strBuilder;
            string strIniFilePath;
            // There is no default case, so an index above 13 or a value of -1 leaves all windows
            // exactly as they were.
            switch (DocmarkingTools.SelectedIndex)
            {
                #region 印章

                // The index-0 stamp. Its setup sequence below is the template that cases 1 to 12
                // repeat line for line; a change to one case has to be copied to the other twelve
                // to keep the stamps consistent.
                case 0:
                    if (DocmarkingTools.Bt0.Selected)
                    {
                        // Cases 0 to 12 call `FindControl` on the same three controls in the same
                        // order before any window is configured.
                        FindControl(objectTool);
                        FindControl(DocobjectTool);
                        FindControl(tabPage);


                        DocmarkingTools.Bt0.Selected = true;
                        // Loops over every window rather than only the selected one, so the same
                        // stamp stays armed after the user switches windows.
                        foreach (AxKoDrawLib.AxKoDraw curD in wnds.KoWindows)
                        {
                            curWnd = curD;
                            // Order of the calls: parameter 32 is set before the image path goes
                            // in as string parameter 33. Parameters 21 and 22 come next, then
                            // function mode 0, and entity type 11 is set last.
                            curWnd.KoSetParam(32, 0, 2);
                            strBuilder = new StringBuilder();
                            // Builds an absolute path from the startup folder, for example
                            // `<startup>\data\Stamp\dui.png`. Nothing checks here that the file
                            // exists before it is handed to the control.
                            strBuilder.AppendFormat(@"{0}\data\Stamp\dui.png", Application.StartupPath);
                            curWnd.KoSetStringParam(33, 0, strBuilder.ToString());
                            curWnd.KoSetParam(21, 0, 1);
                            curWnd.KoSetParam(22, 0, 1);
                            curWnd.KoSetFunctionMode(0);
                            curWnd.KoSetEntityType(11);
                        }
                    }
                    else
                    {
                        // Turning a stamp off resets every window to function mode 6, whichever
                        // window was active.
                        foreach (AxKoDrawLib.AxKoDraw curD in wnds.KoWindows)
                        {
                            curWnd = curD;
                            curWnd.KoSetFunctionMode(6);
                        }
                    }
                    break;
                #endregion

                #region 印章
                // Same sequence as index 0, reading `Bt1` and loading `cuo.png`.
                case 1:
                    if (DocmarkingTools.Bt1.Selected)
                    {
                        FindControl(objectTool);
                        FindControl(DocobjectTool);
                        FindControl(tabPage);


                        DocmarkingTools.Bt1.Selected = true;
                        foreach (AxKoDrawLib.AxKoDraw curD in wnds.KoWindows)
                        {
                            curWnd = curD;
                            curWnd.KoSetParam(32, 0, 2);
                            strBuilder = new StringBuilder();
                            strBuilder.AppendFormat(@"{0}\data\Stamp\cuo.png", Application.StartupPath);
                            curWnd.KoSetStringParam(33, 0, strBuilder.ToString());
                            curWnd.KoSetParam(21, 0, 1);
                            curWnd.KoSetParam(22, 0, 1);
                            curWnd.KoSetFunctionMode(0);
                            curWnd.KoSetEntityType(11);
                        }
                    }
                    else
                    {
                        foreach (AxKoDrawLib.AxKoDraw curD in wnds.KoWindows)
                        {
                            curWnd = curD;
                            // As with every toggle, deselecting only changes the function mode;
                            // the stamp image set earlier is not cleared from the windows.
                            curWnd.KoSetFunctionMode(6);
                        }
                    }
                    break;
                #endregion

                #region 印章
                // Same sequence as index 0, reading `Bt2` and loading `sanjiao.png`.
                case 2:
                    if (DocmarkingTools.Bt2.Selected)
                    {
                        FindControl(objectTool);
                        FindControl(DocobjectTool);
                        FindControl(tabPage);


                        DocmarkingTools.Bt2.Selected = true;
                        foreach (AxKoDrawLib.AxKoDraw curD in wnds.KoWindows)
                        {
                            curWnd = curD;
                            curWnd.KoSetParam(32, 0, 2);
                            strBuilder = new StringBuilder();
                            strBuilder.AppendFormat(@"{0}\data\Stamp\sanjiao.png", Application.StartupPath);
                            curWnd.KoSetStringParam(33, 0, strBuilder.ToString());
                            curWnd.KoSetParam(21, 0, 1);
                            curWnd.KoSetParam(22, 0, 1);
                            curWnd.KoSetFunctionMode(0);
                            curWnd.KoSetEntityType(11);
                        }
                    }
                    else
                    {
                        foreach (AxKoDrawLib.AxKoDraw curD in wnds.KoWindows)
                        {
                            curWnd = curD;
                            curWnd.KoSetFunctionMode(6);
                        }
                    }
                    break;
                #endregion

                #region 印章
                // Same sequence as index 0, reading `Bt3` and loading `yuan.png`.
                case 3:
                    if (DocmarkingTools.Bt3.Selected)
                    {
                        FindControl(objectTool);
                        FindControl(DocobjectTool);
                        FindControl(tabPage);


                        DocmarkingTools.Bt3.Selected = true;
                        foreach (AxKoDrawLib.AxKoDraw curD in wnds.KoWindows)
                        {
                            curWnd = curD;
                            curWnd.KoSetParam(32, 0, 2);
                            strBuilder = new StringBuilder();
                            strBuilder.AppendFormat(@"{0}\data\Stamp\yuan.png", Application.StartupPath);
                            curWnd.KoSetStringParam(33, 0, strBuilder.ToString());
                            curWnd.KoSetParam(21, 0, 1);
                            curWnd.KoSetParam(22, 0, 1);
                            curWnd.KoSetFunctionMode(0);
                            curWnd.KoSetEntityType(11);
                        }
                    }
                    else
                    {
                        foreach (AxKoDrawLib.AxKoDraw curD in wnds.KoWindows)
                        {
                            curWnd = curD;
                            curWnd.KoSetFunctionMode(6);
                        }
                    }
                    break;
                #endregion

                #region 印章
                // Same sequence as index 0, reading `Bt4` and loading `wenhao.png`.
                case 4:
                    if (DocmarkingTools.Bt4.Selected)
                    {
                        FindControl(objectTool);
                        FindControl(DocobjectTool);
                        FindControl(tabPage);


                        DocmarkingTools.Bt4.Selected = true;
                        foreach (AxKoDrawLib.AxKoDraw curD in wnds.KoWindows)
                        {
                            curWnd = curD;
                            curWnd.KoSetParam(32, 0, 2);
                            strBuilder = new StringBuilder();
                            strBuilder.AppendFormat(@"{0}\data\Stamp\wenhao.png", Application.StartupPath);
                            curWnd.KoSetStringParam(33, 0, strBuilder.ToString());
                            curWnd.KoSetParam(21, 0, 1);
                            curWnd.KoSetParam(22, 0, 1);
                            curWnd.KoSetFunctionMode(0);
                            curWnd.KoSetEntityType(11);
                        }
                    }
                    else
                    {
                        foreach (AxKoDrawLib.AxKoDraw curD in wnds.KoWindows)
                        {
                            curWnd = curD;
                            curWnd.KoSetFunctionMode(6);
                        }
                    }
                    break;
                #endregion

                #region 印章
                // Same sequence as index 0, reading `Bt5` and loading `gantan.png`.
                case 5:
                    if (DocmarkingTools.Bt5.Selected)
                    {
                        FindControl(objectTool);
                        FindControl(DocobjectTool);
                        FindControl(tabPage);

                        DocmarkingTools.Bt5.Selected = true;
                        foreach (AxKoDrawLib.AxKoDraw curD in wnds.KoWindows)
                        {
                            curWnd = curD;
                            curWnd.KoSetParam(32, 0, 2);
                            strBuilder = new StringBuilder();
                            strBuilder.AppendFormat(@"{0}\data\Stamp\gantan.png", Application.StartupPath);
                            curWnd.KoSetStringParam(33, 0, strBuilder.ToString());
                            curWnd.KoSetParam(21, 0, 1);
                            curWnd.KoSetParam(22, 0, 1);
                            curWnd.KoSetFunctionMode(0);
                            curWnd.KoSetEntityType(11);
                        }
                    }
                    else
                    {
                        foreach (AxKoDrawLib.AxKoDraw curD in wnds.KoWindows)
                        {
                            curWnd = curD;
                            curWnd.KoSetFunctionMode(6);
                        }
                    }
                    break;
                #endregion

                #region 印章
                // Same sequence as index 0, reading `Bt6` and loading `jiahao.png`.
                case 6:
                    if (DocmarkingTools.Bt6.Selected)
                    {

                        FindControl(objectTool);
                        FindControl(DocobjectTool);
                        FindControl(tabPage);

                        DocmarkingTools.Bt6.Selected = true;
                        foreach (AxKoDrawLib.AxKoDraw curD in wnds.KoWindows)
                        {
                            curWnd = curD;
                            curWnd.KoSetParam(32, 0, 2);
                            strBuilder = new StringBuilder();
                            strBuilder.AppendFormat(@"{0}\data\Stamp\jiahao.png", Application.StartupPath);
                            curWnd.KoSetStringParam(33, 0, strBuilder.ToString());
                            curWnd.KoSetParam(21, 0, 1);
                            curWnd.KoSetParam(22, 0, 1);
                            curWnd.KoSetFunctionMode(0);
                            curWnd.KoSetEntityType(11);
                        }
                    }
                    else
                    {
                        foreach (AxKoDrawLib.AxKoDraw curD in wnds.KoWindows)
                        {
                            curWnd = curD;
                            curWnd.KoSetFunctionMode(6);
                        }
                    }
                    break;
                #endregion

                #region 印章
                // Same sequence as index 0, reading `Bt7` and loading `jianhao.png`.
                case 7:
                    if (DocmarkingTools.Bt7.Selected)
                    {
                        FindControl(objectTool);
                        FindControl(DocobjectTool);
                        FindControl(tabPage);


                        DocmarkingTools.Bt7.Selected = true;
                        foreach (AxKoDrawLib.AxKoDraw curD in wnds.KoWindows)
                        {
                            curWnd = curD;
                            curWnd.KoSetParam(32, 0, 2);
                            strBuilder = new StringBuilder();
                            strBuilder.AppendFormat(@"{0}\data\Stamp\jianhao.png", Application.StartupPath);
                            curWnd.KoSetStringParam(33, 0, strBuilder.ToString());
                            curWnd.KoSetParam(21, 0, 1);
                            curWnd.KoSetParam(22, 0, 1);
                            curWnd.KoSetFunctionMode(0);
                            curWnd.KoSetEntityType(11);
                        }
                    }
                    else
                    {
                        foreach (AxKoDrawLib.AxKoDraw curD in wnds.KoWindows)
                        {
                            curWnd = curD;
                            curWnd.KoSetFunctionMode(6);
                        }
                    }
                    break;
                #endregion

                #region 印章
                // Same sequence as index 0, reading `Bt8` and loading `you.png`.
                case 8:
                    if (DocmarkingTools.Bt8.Selected)
                    {
                        FindControl(objectTool);
                        FindControl(DocobjectTool);
                        FindControl(tabPage);


                        DocmarkingTools.Bt8.Selected = true;
                        foreach (AxKoDrawLib.AxKoDraw curD in wnds.KoWindows)
                        {
                            curWnd = curD;
                            curWnd.KoSetParam(32, 0, 2);
                            strBuilder = new StringBuilder();
                            strBuilder.AppendFormat(@"{0}\data\Stamp\you.png", Application.StartupPath);
                            curWnd.KoSetStringParam(33, 0, strBuilder.ToString());
                            curWnd.KoSetParam(21, 0, 1);
                            curWnd.KoSetParam(22, 0, 1);
                            curWnd.KoSetFunctionMode(0);
                            curWnd.KoSetEntityType(11);
                        }
                    }
                    else
                    {
                        foreach (AxKoDrawLib.AxKoDraw curD in wnds.KoWindows)
                        {
                            curWnd = curD;
                            curWnd.KoSetFunctionMode(6);
                        }
                    }
                    break;
                #endregion

                #region 印章
                // Same sequence as index 0, reading `Bt9` and loading `liang.png`.
                case 9:
                    if (DocmarkingTools.Bt9.Selected)
                    {
                        FindControl(objectTool);
                        FindControl(DocobjectTool);
                        FindControl(tabPage);


                        DocmarkingTools.Bt9.Selected = true;
                        foreach (AxKoDrawLib.AxKoDraw curD in wnds.KoWindows)
                        {
                            curWnd = curD;
                            curWnd.KoSetParam(32, 0, 2);
                            strBuilder = new StringBuilder();
                            strBuilder.AppendFormat(@"{0}\data\Stamp\liang.png", Application.StartupPath);
                            curWnd.KoSetStringParam(33, 0, strBuilder.ToString());
                            curWnd.KoSetParam(21, 0, 1);
                            curWnd.KoSetParam(22, 0, 1);
                            curWnd.KoSetFunctionMode(0);
                            curWnd.KoSetEntityType(11);
                        }
                    }
                    else
                    {
                        foreach (AxKoDrawLib.AxKoDraw curD in wnds.KoWindows)
                        {
                            curWnd = curD;
                            curWnd.KoSetFunctionMode(6);
                        }
                    }
                    break;
                #endregion

                #region 印章
                // Same sequence as index 0, reading `Bt10` and loading `cha.png`.
                case 10:
                    if (DocmarkingTools.Bt10.Selected)
                    {
                        FindControl(objectTool);
                        FindControl(DocobjectTool);
                        FindControl(tabPage);


                        DocmarkingTools.Bt10.Selected = true;
                        foreach (AxKoDrawLib.AxKoDraw curD in wnds.KoWindows)
                        {
                            curWnd = curD;
                            curWnd.KoSetParam(32, 0, 2);
                            strBuilder = new StringBuilder();
                            strBuilder.AppendFormat(@"{0}\data\Stamp\cha.png", Application.StartupPath);
                            curWnd.KoSetStringParam(33, 0, strBuilder.ToString());
                            curWnd.KoSetParam(21, 0, 1);
                            curWnd.KoSetParam(22, 0, 1);
                            curWnd.KoSetFunctionMode(0);
                            curWnd.KoSetEntityType(11);
                        }
                    }
                    else
                    {
                        foreach (AxKoDrawLib.AxKoDraw curD in wnds.KoWindows)
                        {
                            curWnd = curD;
                            curWnd.KoSetFunctionMode(6);
                        }
                    }
                    break;
                #endregion

                #region 印章
                // Same sequence as index 0, reading `Bt11` and loading `jige.png`.
                case 11:
                    if (DocmarkingTools.Bt11.Selected)
                    {
                        FindControl(objectTool);
                        FindControl(DocobjectTool);
                        FindControl(tabPage);


                        DocmarkingTools.Bt11.Selected = true;
                        foreach (AxKoDrawLib.AxKoDraw curD in wnds.KoWindows)
                        {
                            curWnd = curD;
                            curWnd.KoSetParam(32, 0, 2);
                            strBuilder = new StringBuilder();
                            strBuilder.AppendFormat(@"{0}\data\Stamp\jige.png", Application.StartupPath);
                            curWnd.KoSetStringParam(33, 0, strBuilder.ToString());
                            curWnd.KoSetParam(21, 0, 1);
                            curWnd.KoSetParam(22, 0, 1);
                            curWnd.KoSetFunctionMode(0);
                            curWnd.KoSetEntityType(11);
                        }
                    }
                    else
                    {
                        foreach (AxKoDrawLib.AxKoDraw curD in wnds.KoWindows)
                        {
                            curWnd = curD;
                            curWnd.KoSetFunctionMode(6);
                        }
                    }
                    break;
                #endregion

                #region 印章
                // Same sequence as index 0, reading `Bt12` and loading `bujige.png`.
                case 12:
                    if (DocmarkingTools.Bt12.Selected)
                    {
                        FindControl(objectTool);
                        FindControl(DocobjectTool);
                        FindControl(tabPage);


                        DocmarkingTools.Bt12.Selected = true;
                        foreach (AxKoDrawLib.AxKoDraw curD in wnds.KoWindows)
                        {
                            curWnd = curD;
                            curWnd.KoSetParam(32, 0, 2);
                            strBuilder = new StringBuilder();
                            strBuilder.AppendFormat(@"{0}\data\Stamp\bujige.png", Application.StartupPath);
                            curWnd.KoSetStringParam(33, 0, strBuilder.ToString());
                            curWnd.KoSetParam(21, 0, 1);
                            curWnd.KoSetParam(22, 0, 1);
                            curWnd.KoSetFunctionMode(0);
                            curWnd.KoSetEntityType(11);
                        }
                    }
                    else
                    {
                        foreach (AxKoDrawLib.AxKoDraw curD in wnds.KoWindows)
                        {
                            curWnd = curD;
                            curWnd.KoSetFunctionMode(6);
                        }
                    }
                    break;
                #endregion

                #region 印章
                // Unlike indexes 0 to 12, this case reads no button state and changes no window.
                // It runs every time index 13 is selected.
                case 13:
                    FindControl(objectTool);
                    FindControl(DocobjectTool);
                    FindControl(tabPage);


                    // The folder name joins the product name straight onto `RegsvrDLL`. For
                    // example, product name `JCAM` gives `C:\Windows\JCAMRegsvrDLL\size.dat`.
                    strIniFilePath = @"C:\Windows\" + Application.ProductName + @"RegsvrDLL\size.dat";
                    // The file is deleted and message 66 is shown only when the file exists;
                    // otherwise this case does nothing visible.
                    if (File.Exists(strIniFilePath))
                    {
                        File.Delete(strIniFilePath);
                        this.MsgFromIni2(66);
                    }

                    break;
                    #endregion
            }
        }

        /// <summary>
        /// Replaces the selected window's content with an empty document. If the window has unsaved
        /// changes, the user is first asked whether to save. After the reset the window has no
        /// current file, its rotation is 0, and its measurement lists and the result box are
        /// cleared.
        /// </summary>
        private void DocNew()
        {
            // Any nonzero result from `KoCheckModify` leads to the save prompt. Zero skips
            // straight to the reset after this block.
            if (wnds.KoWindows[wnds.SelectedWindowIndex].KoCheckModify() != 0)
            {
                switch (this.MsgFromIni2(27))
                {
                    // Results 0 and 3 end the method with the window and its file path left
                    // untouched.
                    case 0:
                    case 3:
                        return;
                    case 2:
                        // Parameter 72 is set to 1 for product `JCAM` and to 0 for every other
                        // product. It is always set just before `KoNewDocument`, here and in
                        // `DocOpen`.
                        if (Application.ProductName == "JCAM")
                        {
                            wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(72, 0, 1);
                        }
                        else
                        {
                            wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(72, 0, 0);
                        }
                        // Result 2 resets the window here without saving. The shared code after
                        // the switch then runs the same reset a second time.
                        wnds.KoWindows[wnds.SelectedWindowIndex].KoNewDocument(string.Empty, -1);
                        frame.CurFilePath[wnds.SelectedWindowIndex] = string.Empty;
                        frame.rotateDegree[wnds.SelectedWindowIndex] = 0;
                        break;
                    case 1:
                        // Result 1 saves first. With no current path the user picks a file, and
                        // cancelling that dialog returns before the reset, so the unsaved content
                        // survives.
                        if (string.IsNullOrEmpty(frame.CurFilePath[wnds.SelectedWindowIndex]))
                        {
                            SaveFileDialog sFileDialog = new SaveFileDialog();
                            string sFilter = "*.jpg|*.jpg|*.bmp|*.bmp|*.png|*.png|*.pdf|*.pdf";
                            sFileDialog.InitialDirectory = frame.PictureSavePath;
                            sFileDialog.Filter = sFilter;

                            if (sFileDialog.ShowDialog() == DialogResult.OK)
                            {
                                // An existing target file is removed through `olv`, which also
                                // keeps its list in step, before the window writes a new file
                                // under that name.
                                if (File.Exists(sFileDialog.FileName))
                                {
                                    olv.DelteFilesFromFilePath(sFileDialog.FileName);
                                }

                                wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(sFileDialog.FileName, 0);
                                // The folder test is plain string equality on directory names. A
                                // trailing separator or different letter case in the save-path
                                // settings makes it fail; the file is still written but is neither
                                // listed nor recorded as current.
                                if (Path.GetDirectoryName(sFileDialog.FileName) == frame.PictureSavePath || Path.GetDirectoryName(sFileDialog.FileName) == frame.PDFSavePath)
                                {
                                    olv.LoadDoc2ListView(sFileDialog.FileName, IntPtr.Zero);
                                    frame.CurFilePath[wnds.SelectedWindowIndex] = sFileDialog.FileName;
                                }
                            }
                            else
                            {
                                return;
                            }
                        }
                        else
                        {
                            // With a known path the document is saved over its own file, and `olv`
                            // is told that the file changed rather than that a new one was added.
                            wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(frame.CurFilePath[wnds.SelectedWindowIndex], 0);
                            olv.WhenFileBeChangedInFolder(frame.CurFilePath[wnds.SelectedWindowIndex]);
                        }
                        break;
                }
            }
            // Shared reset, reached after a successful save, after result 2, or when there were no
            // changes to save.
            if (Application.ProductName=="JCAM")
            {
                wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(72, 0, 1);
            }else
            {
                wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(72, 0, 0);
            }

            wnds.KoWindows[wnds.SelectedWindowIndex].KoNewDocument(string.Empty, -1);
            // Clearing the current path makes a later `DocSave` open a file dialog. `DocSaveAs`
            // and `DocPrint` will show message 30 instead.
            frame.CurFilePath[wnds.SelectedWindowIndex] = string.Empty;
            frame.rotateDegree[wnds.SelectedWindowIndex]= 0;

            // Window indexes 0 to 3 each own one pair of measurement collections. Any other index
            // clears none of them, while `tbResult` is cleared in every case.
            switch (wnds.SelectedWindowIndex)
            {
                case 0:
                    Measured_output1.Clear();
                    Measured_delSave1.Clear();
                    break;

                case 1:
                    Measured_output2.Clear();
                    Measured_delSave2.Clear();
                    break;

                case 2:
                    Measured_output3.Clear();
                    Measured_delSave3.Clear();
                    break;

                case 3:
                    Measured_output4.Clear();
                    Measured_delSave4.Clear();
                    break;
            }
            tbResult.Text = "";
           
        }

        /// <summary>
        /// Loads an image or PDF into the selected window. A file already inside the application's
        /// save tree is opened where it is. A file from anywhere else is loaded and then saved as a
        /// copy into the PDF or picture folder, and the copy becomes the window's current file. The
        /// method refuses to run while the selected camera is recording.
        /// </summary>
        private void DocOpen()
        {
            // With no selected camera, the recording check is skipped entirely.
            if (frame.SelectedCam!=null)
            {
                if (frame.SelectedCam.VideoStatus == VideoStatus.Recording)
                {
                    // Message 3 is shown and the method returns before any prompt or dialog, so
                    // recording is not interrupted.
                    this.MsgFromIni2(3);
                    return; 
                }
            }
            if (wnds.KoWindows[wnds.SelectedWindowIndex].KoCheckModify() != 0)
            {
                switch (this.MsgFromIni2(20))
                {
                    // Unlike `DocNew`, no prompt result cancels the open. If the user cancels the
                    // save dialog, nothing is saved, but the open dialog below is still shown.
                    case 1:
                        if (string.IsNullOrEmpty(frame.CurFilePath[wnds.SelectedWindowIndex]))
                        {
                            SaveFileDialog sFileDialog = new SaveFileDialog();
                            // The first filter entry combines all four types, so the dialog lists
                            // every supported file by default.
                            string sFilter = "*.bmp;*.jpg;*.png;*.pdf|*.bmp;*.jpg;*.png;*.pdf|*.jpg|*.jpg|*.bmp|*.bmp|*.png|*.png|*.pdf|*.pdf";
                            sFileDialog.InitialDirectory = frame.PictureSavePath;
                            sFileDialog.Filter = sFilter;

                            if (sFileDialog.ShowDialog() == DialogResult.OK)
                            {
                                if (File.Exists(sFileDialog.FileName))
                                {
                                    olv.DelteFilesFromFilePath(sFileDialog.FileName);
                                }

                                wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(sFileDialog.FileName, 0);
                                if (Path.GetDirectoryName(sFileDialog.FileName) == frame.PictureSavePath || Path.GetDirectoryName(sFileDialog.FileName) == frame.PDFSavePath)
                                {
                                    olv.LoadDoc2ListView(sFileDialog.FileName, IntPtr.Zero);
                                    frame.CurFilePath[wnds.SelectedWindowIndex] = sFileDialog.FileName;
                                }
                            }
                        }
                        else
                        {
                            // Same known-path save as in `DocNew`: overwrite the file, then tell
                            // `olv` that it changed.
                            wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(frame.CurFilePath[wnds.SelectedWindowIndex], 0);
                            olv.WhenFileBeChangedInFolder(frame.CurFilePath[wnds.SelectedWindowIndex]);
                        }
                        break;
                    case 0:
                    case 2:
                    case 3:
                        break;
                }
            }
            // Opening also accepts `.tiff`, which none of the save filters in this file offer.
            string sF = "*.tiff;*.bmp;*.jpg;*.png;*.pdf|*.tiff;*.bmp;*.jpg;*.png;*.pdf|*.jpg|*.jpg|*.bmp|*.bmp|*.png|*.png|*.pdf|*.pdf|*.tiff|*.tiff";
            openFileDialog1.Filter = sF;
            // The file name is cleared so the shared `openFileDialog1` does not preselect the file
            // chosen last time.
            openFileDialog1.FileName = "";
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
              
                // Tests whether the file's grandparent folder is the parent of `PictureSavePath`.
                // For example, with `PictureSavePath` set to `D:\Data\Pictures`, both
                // `D:\Data\Pictures\a.jpg` and `D:\Data\Other\a.jpg` give `D:\Data` and are opened
                // in place. Any sibling folder of the picture folder passes, not only the PDF
                // folder.
                if (Path.GetDirectoryName(Path.GetDirectoryName(openFileDialog1.FileName)) == Path.GetDirectoryName(frame.PictureSavePath) ) 
                {
                    if (Application.ProductName == "JCAM")
                    {
                        wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(72, 0, 1);
                    }
                    else
                    {
                        wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(72, 0, 0);
                    }

                    // Loads straight from the chosen path and records that path as current, so
                    // later saves overwrite the original file.
                    wnds.KoWindows[wnds.SelectedWindowIndex].KoNewDocument(openFileDialog1.FileName, -1);
                    frame.CurFilePath[wnds.SelectedWindowIndex] =openFileDialog1.FileName;
                    frame.rotateDegree[wnds.SelectedWindowIndex] = 0;
                    // `SetKoaxMesure` receives the file path and the `igeWidth` and `igeHeigh`
                    // fields by reference, so those fields can change after every open.
                    SetKoaxMesure(openFileDialog1.FileName, ref igeWidth, ref igeHeigh);
                    // Switches the tab bar to index 1 once the document is loaded.
                    TabBarSelectedIndex = 1;
                    switch (wnds.SelectedWindowIndex)
                    {
                        case 0:
                            Measured_output1.Clear();
                            Measured_delSave1.Clear();
                            break;

                        case 1:
                            Measured_output2.Clear();
                            Measured_delSave2.Clear();
                            break;

                        case 2:
                            Measured_output3.Clear();
                            Measured_delSave3.Clear();
                            break;

                        case 3:
                            Measured_output4.Clear();
                            Measured_delSave4.Clear();
                            break;
                    }
                    // As in `DocNew`, the result box is cleared whatever the window index.
                    tbResult.Text = "";
                }
                else
                {
                    //目录根据扩展名来判断
                    #region 文件目录
                    string strDirectoryPath = Path.GetExtension(openFileDialog1.FileName).ToLower() == ".pdf" ? frame.PDFSavePath : frame.PictureSavePath;
                    #endregion

                    //如果文件已经存在，就弹出窗口，提示是否替换
                    #region 先判断文件的存在与否，如果存在需要再次提示
                    string strCopyfilePath = System.IO.Path.Combine(strDirectoryPath, System.IO.Path.GetFileName(openFileDialog1.FileName));

                    // The copy would overwrite a file of the same name in the target folder, so
                    // prompt 39 asks first. Only result 1 continues, and it removes the old file
                    // through `olv`. Every other result returns before the window is touched,
                    // leaving the current document in place.
                    if (System.IO.File.Exists(strCopyfilePath))
                    {
                        //弹出提示，是否替换
                        switch (this.MsgFromIni2(39))
                        {
                            case 0:
                            case 2:
                            case 3:
                                return;
                            case 1:

                                this.olv.DelteFilesFromFilePath(strCopyfilePath);
                                break;
                        }
                    }
                    #endregion

                    // Parameter 72 is set from the product name before loading, in the same way as
                    // in `DocNew`.
                    if (Application.ProductName == "JCAM")
                    {
                        wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(72, 0, 1);
                    }
                    else
                    {
                        wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(72, 0, 0);
                    }
                    //  文件在其他位置，复制到图片目录下
                    wnds.KoWindows[wnds.SelectedWindowIndex].KoNewDocument(openFileDialog1.FileName, -1);
                    // Computes the same destination as `strCopyfilePath`, taking the extension
                    // after lowering the whole name. For example, `C:\Scans\Page.PDF` maps to
                    // `PDFSavePath\Page.PDF` and `C:\Scans\p.jpg` maps to `PictureSavePath\p.jpg`.
                    string ss = Path.GetExtension(openFileDialog1.FileName.ToLower()) == ".pdf" ? Path.Combine(frame.PDFSavePath, Path.GetFileName(openFileDialog1.FileName)) : Path.Combine(frame.PictureSavePath, Path.GetFileName(openFileDialog1.FileName));
                    // The window loads the original and then writes it to the destination, so the
                    // source file is never modified by later saves.
                    wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(ss, 0);

                    // From here on, the window's current file is the copy, not the file the user
                    // picked.
                    frame.CurFilePath[wnds.SelectedWindowIndex] = ss;
                    frame.rotateDegree[wnds.SelectedWindowIndex] = 0;
                    // The copy is new to the folder, so it is added to the list rather than
                    // reported as changed.
                    olv.LoadDoc2ListView(ss, IntPtr.Zero);
                    SetKoaxMesure(ss, ref igeWidth, ref igeHeigh);
                    TabBarSelectedIndex = 1;
                    switch (wnds.SelectedWindowIndex)
                    {
                        case 0:
                            Measured_output1.Clear();
                            Measured_delSave1.Clear();
                            break;

                        case 1:
                            Measured_output2.Clear();
                            Measured_delSave2.Clear();
                            break;

                        case 2:
                            Measured_output3.Clear();
                            Measured_delSave3.Clear();
                            break;

                        case 3:
                            Measured_output4.Clear();
                            Measured_delSave4.Clear();
                            break;
                    }
                    tbResult.Text = "";
                }
                
            }
        }

        /// <summary>
        /// Saves the selected window. With a current path, the file is overwritten in place.
        /// Without one, the user picks a name, and the file is then forced into the PDF folder
        /// (filter 4) or the picture folder (any other filter), whatever folder was chosen in the
        /// dialog. In every path, including a cancelled dialog, all windows end in function mode 6.
        /// </summary>
        private void DocSave()
        {
            string fileFolder = Path.GetDirectoryName(frame.PictureSavePath);
            if (!string.IsNullOrEmpty(frame.CurFilePath[wnds.SelectedWindowIndex]))
            {
                // The known-path branch overwrites the file and only notifies `olv` of a change;
                // the current path is left unchanged.
                wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(frame.CurFilePath[wnds.SelectedWindowIndex], 0);
                olv.WhenFileBeChangedInFolder(frame.CurFilePath[wnds.SelectedWindowIndex]);
            }
            else
            {
                SaveFileDialog sFileDialog = new SaveFileDialog();
                string sFilter = "*.jpg|*.jpg|*.bmp|*.bmp|*.png|*.png|*.pdf|*.pdf";
                sFileDialog.InitialDirectory = frame.PictureSavePath;
                sFileDialog.Filter = sFilter;

                if (sFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // `FilterIndex` is 1-based, and 4 is the `*.pdf` entry in `sFilter`. Only that
                    // entry sends the file to `PDFSavePath`.
                    string outputPath = sFileDialog.FilterIndex==4 ? frame.PDFSavePath : frame.PictureSavePath;
                    // Keeps only the file name the user typed. For example, `E:\out\a.jpg` saved
                    // with filter 1 becomes `PictureSavePath\a.jpg`.
                    sFileDialog.FileName = System.IO.Path.Combine(outputPath, System.IO.Path.GetFileName(sFileDialog.FileName));
                    // An existing file of that name is removed through `olv` before the window
                    // writes over it, so the list does not hold a stale entry.
                    if (File.Exists(sFileDialog.FileName))
                    {
                        olv.DelteFilesFromFilePath(sFileDialog.FileName);
                    }
                    wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(sFileDialog.FileName, 0);
                    // Because of the relocation above, this test passes as long as the save-path
                    // settings carry no trailing separator. The file is then listed and becomes
                    // the window's current file.
                    if (Path.GetDirectoryName(sFileDialog.FileName) == frame.PictureSavePath || Path.GetDirectoryName(sFileDialog.FileName) == frame.PDFSavePath)
                    {
                        olv.LoadDoc2ListView(sFileDialog.FileName, IntPtr.Zero);
                        frame.CurFilePath[wnds.SelectedWindowIndex] = sFileDialog.FileName;
                    }
                }
            }

            // Every window, not only the selected one, is returned to function mode 6 after a
            // save.
            foreach (AxKoDraw o in wnds.KoWindows)
            {
                o.KoSetFunctionMode(6);
            }
        }

        /// <summary>
        /// Writes the selected window under a new name. A window with no current file only gets
        /// message 30. The dialog opens on the folder, filter and name that match the current file.
        /// `CurFilePath` is never updated here, so the window keeps pointing at its original file
        /// after the copy is written.
        /// </summary>
        private void DocSaveAs()
        {
            if (string.IsNullOrEmpty(frame.CurFilePath[wnds.SelectedWindowIndex]))
            {
                MsgFromIni2(30);
            }
            else
            {
                SaveFileDialog sFileDialog = new SaveFileDialog();
                string sFilter = "*.jpg|*.jpg|*.bmp|*.bmp|*.png|*.png|*.pdf|*.pdf";
                // The `.pdf` test is case-sensitive. A current file ending in `.PDF` opens in the
                // picture folder with filter 1.
                sFileDialog.InitialDirectory = Path.GetExtension(frame.CurFilePath[wnds.SelectedWindowIndex]) == ".pdf" ? frame.PDFSavePath : frame.PictureSavePath;
                sFileDialog.Filter = sFilter;
                sFileDialog.FilterIndex = Path.GetExtension(frame.CurFilePath[wnds.SelectedWindowIndex]) == ".pdf" ? 4 : 1;
                // The name is pre-filled without its extension, so the selected filter decides the
                // extension the dialog adds.
                sFileDialog.FileName = Path.GetFileNameWithoutExtension(frame.CurFilePath[wnds.SelectedWindowIndex]);

                if (sFileDialog.ShowDialog() == DialogResult.OK)
                {
                    //根据上一级目录判断文件来自照片文件夹，还是来自其他位置
                    if (Path.GetDirectoryName(Path.GetDirectoryName(sFileDialog.FileName)) == Path.GetDirectoryName(frame.PictureSavePath))
                    {
                        string f = Path.GetExtension(sFileDialog.FileName) == ".pdf" ? Path.Combine(frame.PDFSavePath, Path.GetFileName(sFileDialog.FileName)) : Path.Combine(frame.PictureSavePath, Path.GetFileName(sFileDialog.FileName));
                        // Existence is checked before saving so the list can be told whether the
                        // file replaced an entry or is a new one.
                        if (File.Exists(f))
                        {
                            wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(f, 0);
                            olv.WhenFileBeChangedInFolder(f);
                        }
                        else
                        {
                            wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(f, 0);
                            olv.LoadDoc2ListView(f, IntPtr.Zero);
                        }
                    }
                    else
                    {
                        // A name outside the save tree is written exactly where the user chose,
                        // and `olv` is not told about it.
                        wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(sFileDialog.FileName, 0);
                    }
                }
            }
        }

        /// <summary>
        /// Copy, cut and paste differ only in the operation code passed to `KoEntityOperate` (4, 5
        /// and 6). Each acts on the selected window alone, with 0 as the second argument.
        /// </summary>
        private void DocCopy()
        {
            wnds.KoWindows[wnds.SelectedWindowIndex].KoEntityOperate(4, 0);
        }

        private void DocCut()
        {
            wnds.KoWindows[wnds.SelectedWindowIndex].KoEntityOperate(5, 0);
        }

        private void DocPaste()
        {
            wnds.KoWindows[wnds.SelectedWindowIndex].KoEntityOperate(6, 0);
        }

        /// <summary>
        /// Prints the selected window's current file. Message 30 is shown when the window has no
        /// file. The window is saved to that file first, because `printDt1_PrintPage` reads the
        /// file from disk and would otherwise print the last saved state instead of the current
        /// edits.
        /// </summary>
        private void DocPrint()
        {
            if (string.IsNullOrEmpty(frame.CurFilePath[wnds.SelectedWindowIndex]))
            {
                MsgFromIni2(30);
            }
            else
            {
                wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(frame.CurFilePath[wnds.SelectedWindowIndex], 0);

                // Removing before adding keeps exactly one PrintPage handler, however many times
                // printing is started; the camera page's handler is removed too. With two handlers
                // each page would be drawn twice.
                printDt1.PrintPage -= VideoprintDt1_PrintPage;
                printDt1.PrintPage -= printDt1_PrintPage;
                printDt1.PrintPage += printDt1_PrintPage;

                // The print dialog is bound to `printDt1`, so the printer chosen there is the one
                // the preview uses.
                PrintDialog dlg = new PrintDialog();
                dlg.Document = printDt1;
                try
                {
                    // Cancelling returns after the save has already been written; only the
                    // printing is skipped.
                    if (dlg.ShowDialog() == DialogResult.Cancel)
                    { return; }

                    // After the printer is chosen, nothing is sent to the printer directly. The
                    // page is rendered in a preview window, and printing starts from there.
                    var ppd = new PrintPreviewDialog();
                    ppd.Document = printDt1;  
                    ppd.ShowDialog();

                }
                catch
                {
                    // Any exception thrown while the print or preview dialogs are shown, including
                    // one from the page handler during rendering, ends in message 53 instead of
                    // propagating.
                    MsgFromIni2(53);
                }
            }
        }
        /// <summary>
        /// Left empty, so subscribing it to `BeginPrint` has no effect on the job.
        /// </summary>
        public void printDt1_BeginPrint(object sender, PrintEventArgs e)
        {

        } 
        /// <summary>
        /// Lets the user choose a printer for `printDt1`. The dialog result is ignored; whatever
        /// the dialog left in the document's printer settings is used by later prints.
        /// </summary>
        private void PrinterSelection()
        {
            PrintDialog dlg = new PrintDialog();
            dlg.Document = printDt1;

            if (dlg.ShowDialog() == DialogResult.Cancel)
            { }
        }

        /// <summary>
        /// Prints without a preview, using whatever `PrintPage` handlers are attached to `printDt1`
        /// at that moment. This method neither adds nor removes any.
        /// </summary>
        private void btnPrint2_Click(object sender, EventArgs e)
        {
            PrintDialog dlg = new PrintDialog();
            dlg.Document = printDt1;

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                printDt1.Print();
            }
        }

        /// <summary>
        /// Page setup changes the page settings of `printDt1`, which decide the `MarginBounds` that
        /// `printDt1_PrintPage` fits the image into.
        /// </summary>
        private void btnPrintSet_Click(object sender, EventArgs e)
        {
            PageSetupDialog dlg = new PageSetupDialog();
            dlg.Document = printDt1;
            dlg.ShowDialog();
        }

        /// <summary>
        /// Draws one page: the selected window's current file, scaled by `ScaleToFit` into the page
        /// margins. `HasMorePages` is never set, so every job has exactly one page.
        /// </summary>
        private void printDt1_PrintPage(object sender, PrintPageEventArgs e)
        {
            float nMWidth = (float)e.MarginBounds.Left;
            float nMRight = (float)e.MarginBounds.Right;
            float nMTop = (float)e.MarginBounds.Top;
            float nMBuom = (float)e.MarginBounds.Bottom;

            float nMWidthHeigh = (float)e.MarginBounds.Width;
            float nMHeithHeigh = (float)e.MarginBounds.Height;

            // The margin rectangle is shifted by one unit right and down, keeping its size. For
            // example, margins with Left 100, Top 100, Width 650 and Height 900 give the rectangle
            // (101, 101, 650, 900), in hundredths of an inch.
            System.Drawing.Rectangle destRect = new System.Drawing.Rectangle((int)nMWidth + 1, (int)nMTop + 1, (int)nMWidthHeigh, (int)nMHeithHeigh);
            Graphics g = e.Graphics;
            string ss = frame.CurFilePath[wnds.SelectedWindowIndex];

            //PDF 需先另存为 JPG 再打印
            if (Path.GetExtension(frame.CurFilePath[wnds.SelectedWindowIndex]).ToLower() == ".pdf")
            {
                // The temporary image takes the PDF's base name, so `report.pdf` becomes
                // `report.jpg` in the temp folder. Each print overwrites the file of the same
                // name.
                string imageFile = Path.GetFileNameWithoutExtension(frame.CurFilePath[wnds.SelectedWindowIndex]) + ".jpg";
                var _tempFile = System.IO.Path.Combine(System.IO.Path.GetTempPath(), imageFile);

                // The window holding the PDF writes it out as JPEG through `KoSaveFile` with 100
                // as the second argument, and the page is drawn from that JPEG instead of the PDF.
                wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(_tempFile, 100);
                ss = _tempFile;
            }

            System.Drawing.Image img = null;
            // With an empty path nothing is drawn, and the page comes out blank.
            if (!string.IsNullOrEmpty(ss))
            {
                // `Image.FromFile` keeps the file locked until the image is disposed. The disposal
                // below releases it, so the next save to the same path can succeed.
                img = System.Drawing.Image.FromFile(ss);

                // A landscape image is turned to portrait: 4000×3000 becomes 3000×4000. A square
                // image is not rotated.
                if (img.Width > img.Height)
                { img.RotateFlip(System.Drawing.RotateFlipType.Rotate270FlipNone); }

                g.DrawImage(img, ScaleToFit(img, destRect));
            }

            // The image is disposed on the same call that loaded it, so no file stays locked
            // between pages or print jobs.
            if (img != null)
            {
                img.Dispose();
                img = null;
            }


        }

    }
}
