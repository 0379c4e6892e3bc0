/*
 * Handles the main form's document list. Double-clicking an entry either starts videos and .rtf
 * files with Process.Start or loads an image or PDF into the selected drawing window. The
 * right-click menu enables its items from the current selection, and opens, copies, cuts, pastes,
 * deletes, renames and combines the selected files. Loading a file, and deleting the file a window
 * shows, both end in PictureRefreshValueReset. That method zeroes the colour, rotation and
 * measurement controls and refills the calibration combo box from the text the drawing control
 * returns. The handlers share frame.CurFilePath and frame.rotateDegree, indexed by
 * wnds.SelectedWindowIndex or 0 to 3, with file operations going through the olv object.
 */
using System;
using System.IO;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Collections.Specialized;
using Veltetec.oComponent;
using Veltetec.oTool;
using AxKoDrawLib;
using KoDrawLib;
using System.Resources;
using Microsoft.Win32;
using oPhotoAlbum2;
using System.Net.Sockets;
using System.Net.Mail;
namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter
    {
        #region DocListView

        /// <summary>
        /// .avi, .mkv and .rtf entries are handed to Process.Start, which opens them with the
        /// program Windows associates with them. .jpg, .bmp, .png, .pdf and .tiff entries are
        /// loaded into the selected drawing window, and Doc mode asks about unsaved changes first.
        /// Any other extension does nothing. Every exception is caught and dropped, so a failure
        /// leaves the form as the steps before it left it.
        /// </summary>
        private void lvDoc_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                // For this product name the handler returns at once and nothing is opened.
                if (Application.ProductName == "GlassQM")
                    return;
                // While the selected camera records, a message is shown and nothing opens; while
                // it is pausing, the double-click is ignored without a message.
                if (frame.SelectedCam != null)
                {
                    if (frame.SelectedCam.VideoStatus == VideoStatus.Recording)
                    {
                        this.MsgFromIni2(3);
                        return;
                    }
                    else if (frame.SelectedCam.VideoStatus == VideoStatus.Pausing)
                        return;
                }
                // SelectedItems[0] below depends on this check, so an empty selection must return
                // here.
                if (lvDoc.SelectedItems.Count<=0)
                    return;
                FindControl(this.objectTool);
                FindControl(this.DocobjectTool);
                FindControl(tabPage);
                DoctheLowerToolbar.ChangeScreen.Bt2.Selected = true;
                // When Bt0 of the document object tool is selected, every drawing window is put
                // into function mode 6 before the file loads.
                if (DocobjectTool.Bt0.Selected)
                {
                    foreach (AxKoDrawLib.AxKoDraw d in wnds.KoWindows)
                    {
                        d.KoSetFunctionMode(6);
                    }
                }
                #region 获取文件路径
                // The item text is the name as listed; each branch below turns it into a full path
                // under the save folder for its type. EndsWith with ignoreCase true and a null
                // culture matches ".AVI" and ".avi" alike.
                string fname = lvDoc.SelectedItems[0].Text;
                if (fname.EndsWith(".avi", true, null))
                {
                    // Only the name part is kept, so both "clip.avi" and "sub\\clip.avi" resolve
                    // to VideoSavePath\\clip.avi.
                    FileInfo fi = new FileInfo(fname);
                    fname = Path.Combine(frame.VideoSavePath, fi.Name);
                    // Videos are not loaded into a drawing window, so the form's state is left
                    // untouched.
                    Process.Start(fname);
                    return;
                }
                if (fname.EndsWith(".mkv", true, null))
                {
                    FileInfo fi = new FileInfo(fname);
                    fname = Path.Combine(frame.VideoSavePath, fi.Name);
                    Process.Start(fname);
                    return;
                }
                if (fname.EndsWith(".rtf", true, null))
                {
                    // Unlike the video branches, the whole text is combined, so any subfolder in
                    // it stays part of the path.
                    fname = Path.Combine(frame.OCRSavePath, fname);
                    Process.Start(fname);
                    return;
                }
                else if (fname.EndsWith(".jpg", true, null) ||
                    fname.EndsWith(".bmp", true, null) ||
                    fname.EndsWith(".png", true, null) ||
                    fname.EndsWith(".pdf", true, null) ||
                    fname.EndsWith(".tiff", true, null))
                {

                    // A PDF name is first combined with PDFSavePath, and the result is then
                    // combined with PictureSavePath. Path.Combine returns its second argument
                    // unchanged when that argument is rooted. So when PDFSavePath is absolute, a
                    // PDF stays under it, while image names end up under PictureSavePath.
                    if (fname.EndsWith(".pdf", true, null))
                        fname = Path.Combine(frame.PDFSavePath, fname);
                    fname = Path.Combine(frame.PictureSavePath, fname);
                    #endregion

                    // If a thumbnail button is active, it is cleared and the list switches to
                    // details view (Bt0) or large-icon view (Bt1), and the tools are re-enabled
                    // before the file is shown.
                    if (DoclistThumbnail.Bt1.Selected || DoclistThumbnail.Bt0.Selected)
                    {
                        if (DoclistThumbnail.Bt0.Selected)
                        {
                            DoclistThumbnail.Bt0.Selected = false;
                            DoclistViewDetails();
                        }
                        if (DoclistThumbnail.Bt1.Selected)
                        {
                            DoclistThumbnail.Bt1.Selected = false;
                            DoclistViewLargeIcon();
                        }

                        SetToolEnabled_True();
                    }
                    // In Doc mode the file replaces what the selected window shows, so edits there
                    // must be resolved first. In any other mode the measurement text is swapped
                    // and the file is loaded without a prompt.
                    if (frame.AppMode == AppMode.Doc)
                    {
                        // For the file already shown, an unmodified window returns with nothing
                        // changed, and a modified one asks through message 25 whether to reload
                        // it.
                        if (fname == frame.CurFilePath[wnds.SelectedWindowIndex])
                        {
                            if (wnds.KoWindows[wnds.SelectedWindowIndex].KoCheckModify() != 0)
                            {
                                // Answers 0 and 2 cancel. Answer 1 reloads the same path through
                                // KoNewDocument, fits and centres the canvas, and resets the
                                // result box and controls.
                                switch (this.MsgFromIni2(25))
                                {
                                    case 0:
                                    case 2:                                      
                                        return;
                                    case 1:
                                        // Parameter 72 is set to 1 for this product name and to 0
                                        // otherwise before each KoNewDocument call in this file;
                                        // the same pair of branches recurs below.
                                        if (Application.ProductName == "JCAM")
                                            wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(72, 0, 1);
                                        else
                                            wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(72, 0, 0);
                                        wnds.KoWindows[wnds.SelectedWindowIndex].KoNewDocument(frame.CurFilePath[wnds.SelectedWindowIndex], -1);
                                        // Every load here follows with KoCanvasZoom(-1, 200) and
                                        // KoCenterCanvas(0); the non-Doc branch also uses the zoom
                                        // call's return value for the zoom slider.
                                        wnds.KoWindows[wnds.SelectedWindowIndex].KoCanvasZoom(-1, 200);
                                        wnds.KoWindows[wnds.SelectedWindowIndex].KoCenterCanvas(0);
                                        // The path is recorded after the load, so the comparison
                                        // on the next double-click sees the file now shown.
                                        frame.CurFilePath[wnds.SelectedWindowIndex] = fname;
                                        tbResult.Text = null;
                                        this.PictureRefreshValueReset();

                                        break;
                                    default:
                                        break;
                                }
                            }
                            else
                                return;
                        }
                        else
                        {
                            // An empty CurFilePath means the window holds nothing to keep, so the
                            // new file loads without a prompt. Otherwise a modified window gets
                            // message 17 with four answers.
                            if (!string.IsNullOrEmpty(frame.CurFilePath[wnds.SelectedWindowIndex]))
                            {
                                if (wnds.KoWindows[wnds.SelectedWindowIndex].KoCheckModify() != 0)
                                {
                                    switch (this.MsgFromIni2(17))
                                    {
                                        // Answers 0 and 3 leave the current file open. Answer 1
                                        // passes the current path to KoSaveFile and
                                        // WhenFileBeChangedInFolder, then loads fname. Answer 2
                                        // loads fname without the save call.
                                        case 0:
                                            return;
                                        case 1:
                                            if (Application.ProductName == "JCAM")
                                            {
                                                wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(frame.CurFilePath[wnds.SelectedWindowIndex], 0);
                                                // This call and KoSaveFile read CurFilePath before
                                                // it is overwritten with fname further down, so they
                                                // still get the old file's path.
                                                olv.WhenFileBeChangedInFolder(frame.CurFilePath[wnds.SelectedWindowIndex]);
                                                wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(72, 0, 1);
                                                wnds.KoWindows[wnds.SelectedWindowIndex].KoNewDocument(fname, -1);                                               
                                            }
                                            else
                                            {
                                                wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(frame.CurFilePath[wnds.SelectedWindowIndex], 0);
                                                olv.WhenFileBeChangedInFolder(frame.CurFilePath[wnds.SelectedWindowIndex]);
                                                wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(72, 0, 0);
                                                wnds.KoWindows[wnds.SelectedWindowIndex].KoNewDocument(fname, -1);                                                
                                            }
                                            wnds.KoWindows[wnds.SelectedWindowIndex].KoCanvasZoom(-1, 200);
                                            wnds.KoWindows[wnds.SelectedWindowIndex].KoCenterCanvas(0);
                                            frame.CurFilePath[wnds.SelectedWindowIndex] = fname;

                                            tbResult.Text = null;
                                            this.PictureRefreshValueReset();
                                            break;
                                        case 2:
                                            if (Application.ProductName == "JCAM")
                                            {
                                                wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(72, 0, 1);
                                                wnds.KoWindows[wnds.SelectedWindowIndex].KoNewDocument(fname, -1);
                                            }
                                            else
                                            {
                                                wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(72, 0, 0);
                                                wnds.KoWindows[wnds.SelectedWindowIndex].KoNewDocument(fname, -1);
                                            }
                                            wnds.KoWindows[wnds.SelectedWindowIndex].KoCanvasZoom(-1, 200);
                                            wnds.KoWindows[wnds.SelectedWindowIndex].KoCenterCanvas(0);
                                            frame.CurFilePath[wnds.SelectedWindowIndex] = fname;
                                            tbResult.Text = null;
                                            this.PictureRefreshValueReset();
                                            break;
                                        case 3:                                          
                                            return;
                                    }
                                }
                                else
                                {
                                    
                                    // The window has a file but no modifications, so the new file
                                    // replaces it directly.
                                    if (Application.ProductName == "JCAM")
                                    {
                                        wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(72, 0, 1);
                                        wnds.KoWindows[wnds.SelectedWindowIndex].KoNewDocument(fname, -1);                                       
                                    }
                                    else
                                    {
                                        wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(72, 0, 0);
                                        wnds.KoWindows[wnds.SelectedWindowIndex].KoNewDocument(fname, -1);                                       
                                    }
                                    wnds.KoWindows[wnds.SelectedWindowIndex].KoCanvasZoom(-1, 200);
                                    wnds.KoWindows[wnds.SelectedWindowIndex].KoCenterCanvas(0);
                                    frame.CurFilePath[wnds.SelectedWindowIndex] = fname;                                  
                                    tbResult.Text = null;
                                    this.PictureRefreshValueReset();
                                }
                            }
                            else
                            {
                                // No path is recorded for this window, for example after its file
                                // was deleted through the menu.
                                if (Application.ProductName == "JCAM")
                                {
                                    wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(72, 0, 1);
                                    wnds.KoWindows[wnds.SelectedWindowIndex].KoNewDocument(fname, -1);                                   
                                }
                                else
                                {
                                    wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(72, 0, 0);
                                    wnds.KoWindows[wnds.SelectedWindowIndex].KoNewDocument(fname, -1);                                  
                                }
                                wnds.KoWindows[wnds.SelectedWindowIndex].KoCanvasZoom(-1, 200);
                                wnds.KoWindows[wnds.SelectedWindowIndex].KoCenterCanvas(0);
                                frame.CurFilePath[wnds.SelectedWindowIndex] = fname;                              
                                tbResult.Text = null;
                                this.PictureRefreshValueReset();
                            }
                        }
                    }
                    else
                    {
                        
                        // Outside Doc mode, the result box text is stored in
                        // frame.VideoSaveMeasuringData and frame.DocSaveMeasuringData is shown in
                        // its place. Tab index 1 is then selected.
                        if (tbResult.Text!= null)
                        {
                            frame.VideoSaveMeasuringData = tbResult.Text.ToString();
                        }
                        tbResult.Text = frame.DocSaveMeasuringData;
                        this.TabBarSelectedIndex = 1;
                        // This branch loads without checking for unsaved changes, and unlike the
                        // Doc branch it calls KoUpdateAllCalc itself after the load.
                        if (Application.ProductName == "JCAM")
                        {
                            wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(72, 0, 1);
                        }
                        else
                        {
                            wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(72, 0, 0);
                        }
                        wnds.KoWindows[wnds.SelectedWindowIndex].KoNewDocument(fname, -1);
                        // The slider's change handler is detached while Max, Min and Value are
                        // set, so these settings do not run DocTezoom_ValueChaned; the handler is
                        // attached again once the canvas is fitted and centred.
                        DoctheLowerToolbar.Tezoom.TrackValueChaned -= DocTezoom_ValueChaned;
                        DoctheLowerToolbar.Tezoom.Max = 200;
                        DoctheLowerToolbar.Tezoom.Min = 1;
                        DoctheLowerToolbar.Tezoom.Value = wnds.KoWindows[wnds.SelectedWindowIndex].KoCanvasZoom(-1, 200);//适应窗口大小
                        wnds.KoWindows[wnds.SelectedWindowIndex].KoCenterCanvas(0);
                        wnds.KoWindows[wnds.SelectedWindowIndex].KoUpdateAllCalc();
                        DoctheLowerToolbar.Tezoom.TrackValueChaned += DocTezoom_ValueChaned;
                        // Recording the path is what lets a later Doc-mode double-click recognise
                        // this file as the one shown.
                        frame.CurFilePath[wnds.SelectedWindowIndex] = fname;
                    }

                    // These steps run for every image or PDF branch that did not return early; the
                    // window's rotation starts again at 0.
                    frame.rotateDegree[wnds.SelectedWindowIndex] = 0;
                    // igeWidth and igeHeigh are passed by ref, so SetKoaxMesure can update them
                    // from the file just loaded.
                    SetKoaxMesure(fname, ref igeWidth, ref igeHeigh);
                    SetDocFontSizeAndLineWidth();
                    // Each of the four windows has its own pair of measurement collections; an
                    // index outside 0 to 3 clears nothing.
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
                }
            }
            catch (Exception ss)
            {
            }
        }

        #endregion
        #region DocListView右键事件
        //右键菜单打开事件：打开
        private void mnRight_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {

            // Delete is hidden while either thumbnail button is selected, and shown otherwise.
            if (DoclistThumbnail.Bt0.Selected || DoclistThumbnail.Bt1.Selected)
            {
                mnRightDel.Visible = false;
            }
            else
            {
                mnRightDel.Visible = true;
            }
            // Most items follow whether the list has any selection at all.
            bool isSelectItem = olv.IsSelectedItem();
            //有选择
            mnRightOpen.Enabled = isSelectItem;
            mnRightOpenPath.Enabled = isSelectItem;
            mnRightCopy.Enabled = isSelectItem;
            mnRightCut.Enabled = isSelectItem;
            mnRightDel.Enabled = isSelectItem;
            mnRightRename.Enabled = isSelectItem;
            //多选的时候需要做一些额外的动作
            SelectedFilePathsOlv = olv.GetSlectedFilePaths();
            if (SelectedFilePathsOlv != null)
            {
                if (SelectedFilePathsOlv.Count > 1)
                {
                    mnRightEmail.Enabled = false;
                    mnRightToPdf.Enabled = true;
                }
                else
                {
                    mnRightEmail.Enabled = isSelectItem;
                    mnRightToPdf.Enabled = false;
                }
            }
            else
            {
                mnRightEmail.Enabled = false;
                mnRightToPdf.Enabled = false;
            }

            // Refresh can still be enabled further down, whatever the selection.
            mnRightrefresh.Enabled = isSelectItem;

            //剪切板中是图片及视频
            isSelectItem = fs.IsFilesInClipBoard(new string[] { ".pdf", ".bmp", ".jpg", ".png",".avi",".mkv"});
            // Paste is enabled only when the clipboard holds files with one of the six listed
            // extensions.
            mnRightPaste.Enabled = isSelectItem;

            //鼠标右键OCR功能隐藏
            isSelectItem = olv.IsCanOcrFile();
            // The OCR item is always hidden. IsCanOcrFile only decides whether Refresh is forced
            // on: a false result enables it, overriding the selection-based setting.
            mnRightOCR.Visible = false;
            if (!isSelectItem)
            {
               
                mnRightrefresh.Enabled = true;
            }

        }


        //打开文件
        private void mnRightOpen_Click(object sender, EventArgs e)
        {
            try
            {
                // Failures from opening with the default program are caught and ignored, so no
                // message appears.
                olv.OpenFileWithDefaulSystemApp();
            }
            catch (Exception ss)
            {
            }
        }

        //打开路径
        private void mnRightOpenPath_Click(object sender, EventArgs e)
        {
            olv.OpenWindwosDirectoryFromSelect();
        }

        //剪切
        private void mnRightCut_Click(object sender, EventArgs e)
        {
            // True marks a cut; the copy handler below passes false to the same call.
            olv.CopyCutFiles2Clipboard(true);
        }

        //复制
        private void mnRightCopy_Click(object sender, EventArgs e)
        {
            olv.CopyCutFiles2Clipboard(false);
        }

        //粘贴
        private void mnRightPaste_Click(object sender, EventArgs e)
        {
            try
            {
                // The picture, PDF, video and OCR save folders are passed in that order; any
                // exception while pasting is reported with message 8.
                olv.PasteFilesFromClipboard(false, new string[] { frame.PictureSavePath, frame.PDFSavePath, frame.VideoSavePath,frame.OCRSavePath });
            }
            catch (Exception)
            {

                MsgFromIni2(8);
            }
        }

        //删除
        private void mnRightDel_Click(object sender, EventArgs e)
        {


            // Before each selected path is deleted, every window showing it is moved to another
            // file or emptied, so CurFilePath keeps no entry for it.
            StringCollection file = null;
            file = olv.GetSlectedFilePaths();
            if (file != null)
            {
                foreach (string f in file)
                {

                    // The next list entry is preferred, and the previous one is used only when
                    // there is no next. For example, deleting b from a, b, c moves its windows to
                    // c, and deleting c moves them to b.
                    string n = olv.GetNextFilePath(f);
                    if (string.IsNullOrEmpty(n))
                        n = olv.GetPreFilePath(f);
                    // The loop checks four windows, so CurFilePath and KoWindows must have at
                    // least four entries.
                    for (int index = 0; index < 4; index++)
                    {
                        if (frame.CurFilePath[index] == f)
                        {

                            // With no neighbour, an empty path is passed to KoNewDocument and
                            // stored. This matches the IsNullOrEmpty check lvDoc_MouseDoubleClick
                            // uses to skip the unsaved-changes prompt.
                            if (!string.IsNullOrEmpty(n))
                            {
                                if (Application.ProductName == "JCAM")
                                {
                                    wnds.KoWindows[index].KoSetParam(72, 0, 1);
                                }
                                else
                                {
                                    wnds.KoWindows[index].KoSetParam(72, 0, 0);
                                }
                                wnds.KoWindows[index].KoNewDocument(n, -1);
                                wnds.KoWindows[wnds.SelectedWindowIndex].KoCanvasZoom(-1, 200);//适应窗口大小
                                wnds.KoWindows[wnds.SelectedWindowIndex].KoCenterCanvas(0);
                                frame.CurFilePath[index] = n;
                                // The replacement file starts unrotated, just as after a
                                // double-click.
                                frame.rotateDegree[index] = 0;
                            }
                            else
                            {
                                if (Application.ProductName == "JCAM")
                                {
                                    wnds.KoWindows[index].KoSetParam(72, 0, 1);
                                }
                                else
                                {
                                    wnds.KoWindows[index].KoSetParam(72, 0, 0);
                                }
                                wnds.KoWindows[index].KoNewDocument(string.Empty, -1);
                                frame.CurFilePath[index] = string.Empty;

                            }
                        }
                    }
                    // DeleteFiles takes no path and runs inside the loop, once for each selected
                    // path.
                    olv.DeleteFiles();
                }
             
                // The reset runs once after the loop, and only when GetSlectedFilePaths returned a
                // collection.
                PictureRefreshValueReset();
            }
        }

        /// <summary>
        /// 截图后，一这些参数进行初始化
        /// </summary>
        private void PictureRefreshValueReset()
        {
            // Each control is set with its change handler detached and then reattached, so the
            // reset to false or 0 does not run CkDoctextCorler_CheckedChanged or the other
            // handlers. Resetting the value alone would otherwise trigger them.
            DocvideoAdj.CktextCorler.CheckedChanged -= this.CkDoctextCorler_CheckedChanged;
            DocvideoAdj.CktextCorler.Checked = false;
            DocvideoAdj.CktextCorler.CheckedChanged += this.CkDoctextCorler_CheckedChanged;

            DocvideoAdj.TzColorCurves.TrackValueChaned -= DoctzPicColorCurves_ValueChaned;
            DocvideoAdj.TzColorCurves.Value = 0;
            DocvideoAdj.TzColorCurves.TrackValueChaned += DoctzPicColorCurves_ValueChaned;

            DoctheLowerToolbar.TeRotate.TrackValueChaned -= DocTeRotate_ValueChaned;
            DoctheLowerToolbar.TeRotate.Value = 0;
            DoctheLowerToolbar.TeRotate.TrackValueChaned += DocTeRotate_ValueChaned;

            DoctheLowerToolbar.VideoTeRotate1.TrackEditBarEx1.TrackValueChaned -= VideoTeRotate1_ValueChaned;
            DoctheLowerToolbar.VideoTeRotate1.TrackEditBarEx1.Value = 0;
            DoctheLowerToolbar.VideoTeRotate1.TrackEditBarEx1.TrackValueChaned += VideoTeRotate1_ValueChaned;

            // The measurements kept for the selected window are discarded together with the result
            // text.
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
            // Recalculation runs after the lists are cleared, for the selected window only.
            wnds.KoWindows[wnds.SelectedWindowIndex].KoUpdateAllCalc();
            #region  //加载标定比列表
            // Refills cbSelectDiaoding from calibration text made of '\n'-separated lines. The
            // first line starts with a camera id and a magnification. Each later line has comma
            // fields: 0 is the id, 1 and 3 are conversions, 2 is parsed by StringToFloat, 4 is a
            // unit code, 5 is the text shown, and 8 is a magnification. The source is
            // MultipleScreen or the selected camera in Preview mode, and window 0 in Doc mode.
            if (frame.AppMode == AppMode.Preview)
            {
                if (this.IsIPCAM_mode == 0)
                {
                    string result = wnds.KoWindows[0].KoGetDemarcate();
                    result = MultipleScreen.KoGetDemarcate();
                    // Empty text means no calibrations, and the combo box keeps its existing
                    // items.
                    if (result != "")
                    {
                        string[] DemarcateInfo = result.Split('\n');
                        string[] GetDemarcateItemx = DemarcateInfo[0].Split(',');
                        int CameraId = int.Parse(GetDemarcateItemx[0]);
                        string Magnification = GetDemarcateItemx[1];
                        float MagnificationValues;
                        // Text without a dot is parsed as an integer. Otherwise the digits before
                        // and after the dot are parsed separately and joined, so "2.05" gives 2 +
                        // 5/10^2 = 2.05 and "3" gives 3. Non-numeric text throws FormatException,
                        // which this method does not catch.
                        if (!Magnification.Contains("."))
                        {
                            MagnificationValues = int.Parse(GetDemarcateItemx[1]);
                        }
                        else
                        {
                            string[] MagnificationProcessing = Magnification.Split('.');
                            int Value_length = MagnificationProcessing[1].Length;
                            int Magnification_front = int.Parse(MagnificationProcessing[0].ToString());
                            int Magnification_behind = int.Parse(MagnificationProcessing[1].ToString());
                            MagnificationValues = (Magnification_front) + Magnification_behind / (float)Math.Pow(10, Value_length);
                        }
                        // Starting at 1 skips the header line, and stopping before the last
                        // element skips the empty piece left by a trailing '\n'. For example,
                        // "1,2.5\nA…\nB…\n" splits into four pieces, and only A and B are read.
                        for (int i = 1; i < DemarcateInfo.Length - 1; i++)
                        {
                            // A line with fewer than nine fields throws IndexOutOfRangeException
                            // when items[8] is read.
                            string[] items = DemarcateInfo[i].Split(',');
                            string Id = items[0];
                            string Identify_Id = i.ToString();
                            string xConversion = items[1];
                            string xUnit = StringToFloat(items[2]).ToString();
                            string yConversion = items[3];
                            string yUnit = items[4];
                            // Codes 0 to 5 become mm, cm, inch, μm, mil and thou. Any other
                            // integer keeps its digits as the text, and a non-integer code throws
                            // from int.Parse.
                            switch (int.Parse(items[4]))
                            {
                                case 0:
                                    yUnit = "mm";
                                    break;
                                case 1:
                                    yUnit = "cm";
                                    break;
                                case 2:
                                    yUnit = "inch";
                                    break;
                                case 3:
                                    yUnit = "μm";
                                    break;
                                case 4:
                                    yUnit = "mil";
                                    break;
                                case 5:
                                    yUnit = "thou";
                                    break;
                            }
                            string unitconversion = items[5];
                            string Magnifications = items[8];
                            object[] obj = new object[] { Id, unitconversion, xUnit, xConversion, yUnit, 0, 0, Magnifications, yConversion };//暂不添加是否标定
                            bool flag = false;
                            // An entry "Id_text" is added only if no existing entry has the same
                            // text before its first '_'. So a repeated refresh does not duplicate
                            // an id, and an id already present keeps its old text. For example,
                            // with "3_0.5" listed, a line with id 3 is skipped.
                            for (int j = 0; j < this.cbSelectDiaoding.Items.Count; j++)
                            {
                                string[] ItemNum = this.cbSelectDiaoding.Items[j].ToString().Split('_');
                                if (ItemNum[0].ToString() == Id.ToString())
                                {
                                    flag = true;
                                    break;
                                }
                            }
                            if (flag)
                                continue;
                            else
                                this.cbSelectDiaoding.Items.Add(Id.ToString() + "_" + unitconversion.ToString());
                        }
                    }

                }
                else
                {
                    // With no selected camera the method returns here, which also skips restoring
                    // the combo box selection below.
                    string result = wnds.KoWindows[0].KoGetDemarcate();
                    CamUi cam = frame.SelectedCam;
                    if (cam == null)
                        return;
                    result = cam.KoWnd.KoGetDemarcate();
                    if (result != "")
                    {
                        string[] DemarcateInfo = result.Split('\n');
                        string[] GetDemarcateItemx = DemarcateInfo[0].Split(',');
                        int CameraId = int.Parse(GetDemarcateItemx[0]);
                        string Magnification = GetDemarcateItemx[1];
                        float MagnificationValues;
                        if (!Magnification.Contains("."))
                        {
                            MagnificationValues = int.Parse(GetDemarcateItemx[1]);
                        }
                        else
                        {
                            string[] MagnificationProcessing = Magnification.Split('.');
                            int Value_length = MagnificationProcessing[1].Length;
                            int Magnification_front = int.Parse(MagnificationProcessing[0].ToString());
                            int Magnification_behind = int.Parse(MagnificationProcessing[1].ToString());
                            MagnificationValues = (Magnification_front) + Magnification_behind / (float)Math.Pow(10, Value_length);
                        }
                        // This loop parses the same line format as the loop in the other camera
                        // branch.
                        for (int i = 1; i < DemarcateInfo.Length - 1; i++)
                        {
                            string[] items = DemarcateInfo[i].Split(',');
                            string Id = items[0];
                            string Identify_Id = i.ToString();
                            string xConversion = items[1];
                            string xUnit = StringToFloat(items[2]).ToString();
                            string yConversion = items[3];
                            string yUnit = items[4];
                            switch (int.Parse(items[4]))
                            {
                                case 0:
                                    yUnit = "mm";
                                    break;
                                case 1:
                                    yUnit = "cm";
                                    break;
                                case 2:
                                    yUnit = "inch";
                                    break;
                                case 3:
                                    yUnit = "μm";
                                    break;
                                case 4:
                                    yUnit = "mil";
                                    break;
                                case 5:
                                    yUnit = "thou";
                                    break;
                            }
                            string unitconversion = items[5];
                            string Magnifications = items[8];
                            object[] obj = new object[] { Id, unitconversion, xUnit, xConversion, yUnit, 0, 0, Magnifications, yConversion };//暂不添加是否标定
                            bool flag = false;
                            for (int j = 0; j < this.cbSelectDiaoding.Items.Count; j++)
                            {
                                string[] ItemNum = this.cbSelectDiaoding.Items[j].ToString().Split('_');
                                if (ItemNum[0].ToString() == Id.ToString())
                                {
                                    flag = true;
                                    break;
                                }
                            }
                            if (flag)
                                continue;
                            else
                                this.cbSelectDiaoding.Items.Add(Id.ToString() + "_" + unitconversion.ToString());
                        }
                    }
                }
                // After the first open, the entry whose id equals VideoIdflag is selected again.
                // The loop does not stop at a match, so the last match wins, and no match leaves
                // the selection unchanged.
                if (!IsFirstOpenVideDis)
                {
                    for (int i = 0; i < this.cbSelectDiaoding.Items.Count; i++)
                    {
                        string[] ItemNum = this.cbSelectDiaoding.Items[i].ToString().Split('_');
                        if (ItemNum[0].ToString() == VideoIdflag.ToString())
                        {
                            this.cbSelectDiaoding.SelectedIndex = i;
                        }
                    }
                }
            }
            else if (frame.AppMode == AppMode.Doc)
            {
                // Doc mode reads from window 0 whatever window is selected, and keeps the raw text
                // in strDemarcate.
                strDemarcate = wnds.KoWindows[0].KoGetDemarcate();
                if (strDemarcate != "")
                {
                    string[] DemarcateInfo = strDemarcate.Split('\n');
                    string[] GetDemarcateItemx = DemarcateInfo[0].Split(',');
                    int CameraId = int.Parse(GetDemarcateItemx[0]);
                    string Magnification = GetDemarcateItemx[1];
                    float MagnificationValues;
                    if (!Magnification.Contains("."))
                    {
                        MagnificationValues = int.Parse(GetDemarcateItemx[1]);
                    }
                    else
                    {
                        string[] MagnificationProcessing = Magnification.Split('.');
                        int Value_length = MagnificationProcessing[1].Length;
                        int Magnification_front = int.Parse(MagnificationProcessing[0].ToString());
                        int Magnification_behind = int.Parse(MagnificationProcessing[1].ToString());
                        MagnificationValues = (Magnification_front) + Magnification_behind / (float)Math.Pow(10, Value_length);
                    }
                    // Same field layout and duplicate rule as in Preview mode.
                    for (int i = 1; i < DemarcateInfo.Length - 1; i++)
                    {
                        string[] items = DemarcateInfo[i].Split(',');
                        string Id = items[0];
                        string Identify_Id = i.ToString();
                        string xConversion = items[1];
                        string xUnit = StringToFloat(items[2]).ToString();
                        string yConversion = items[3];
                        string yUnit = items[4];
                        switch (int.Parse(items[4]))
                        {
                            case 0:
                                yUnit = "mm";
                                break;
                            case 1:
                                yUnit = "cm";
                                break;
                            case 2:
                                yUnit = "inch";
                                break;
                            case 3:
                                yUnit = "μm";
                                break;
                            case 4:
                                yUnit = "mil";
                                break;
                            case 5:
                                yUnit = "thou";
                                break;
                        }
                        string unitconversion = items[5];
                        string Magnifications = items[8];
                        object[] obj = new object[] { Id, unitconversion, xUnit, xConversion, yUnit, 0, 0, Magnifications, yConversion };//暂不添加是否标定
                        bool flag = false;
                        for (int j = 0; j < this.cbSelectDiaoding.Items.Count; j++)
                        {
                            string[] ItemNum = this.cbSelectDiaoding.Items[j].ToString().Split('_');
                            if (ItemNum[0].ToString() == Id.ToString())
                            {
                                flag = true;
                                break;
                            }
                        }
                        if (flag)
                            continue;
                        else
                            this.cbSelectDiaoding.Items.Add(Id.ToString() + "_" + unitconversion.ToString());
                    }
                    
                }
                // Same restore as in Preview mode, matched against DocIdflag.
                if (!IsFirstOpenDocDis)
                {
                    for (int i = 0; i < this.cbSelectDiaoding.Items.Count; i++)
                    {
                        string[] ItemNum = this.cbSelectDiaoding.Items[i].ToString().Split('_');
                        if (ItemNum[0].ToString() == DocIdflag.ToString())
                        {
                            this.cbSelectDiaoding.SelectedIndex = i;
                        }
                    }
                }
            }
            #endregion
        }
        #endregion

        #region   Doc和Video模式下，右键生成PDF

        public void mnRightToPdf_Click(object sender, EventArgs e)
        {
            // Combines all selected files into one PDF in PDFSavePath, named from the current time
            // as yyyyMMddHHmmss. If that file exists afterwards, it is added to the list. At least
            // one path must be selected, since an empty collection makes Remove(-1, 1) throw;
            // mnRight_Opening enables this item only for two or more paths.
            StringBuilder f = new StringBuilder();
            SelectedFilePathsOlv = olv.GetSlectedFilePaths();
            foreach (string f2 in SelectedFilePathsOlv)
                f.AppendFormat("{0};", f2);
            // Removes the trailing separator, so "a.jpg;b.jpg;" becomes "a.jpg;b.jpg".
            f.Remove(f.Length - 1, 1);
            string pdfSaveFolder = frame.PDFSavePath + "\\" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".pdf";
            // Preview mode uses the selected camera's window and does nothing without one; Doc
            // mode uses window 0; any other mode does nothing.
            if (frame.AppMode == AppMode.Preview)
            {
                if (frame.SelectedCam != null)
                {
                    if (frame.SelectedCam.KoWnd != null)
                    {
                        frame.SelectedCam.KoWnd.KoMergeImageEx(f.ToString(), pdfSaveFolder, 0, 20);
                        // The existence check keeps a failed merge from adding a list entry for a
                        // file that was not written.
                        if (File.Exists(pdfSaveFolder.ToString()))
                        {
                            olv.LoadDoc2ListView(pdfSaveFolder.ToString(), IntPtr.Zero);
                        }
                    }
                }
            }
            else if (frame.AppMode == AppMode.Doc)
            {
                wnds.KoWindows[0].KoMergeImageEx(f.ToString(), pdfSaveFolder, 0, 20);
                if (File.Exists(pdfSaveFolder.ToString()))
                {
                    olv.LoadDoc2ListView(pdfSaveFolder.ToString(), IntPtr.Zero);
                }
            }
        }
        #endregion
        //重命名
        public void mnRightRename_Click(object sender, EventArgs e)
        {
            olv.RenameFIles();
        }
        #region 切换左边菜单栏

        public void tabMacpictable1_Click(object sender, EventArgs e)
        {

            TabPicMes.SelectedIndex = 0;
        }
        public void tabMacpictable2_Click(object sender, EventArgs e)
        {

            TabPicMes.SelectedIndex = 1;
        }
        #endregion
        //OCR
        public void mnRightOCR_Click(object sender, EventArgs e)
        {
            string file = null;
            file = olv.GetFirstSelectedFilePath();
            // Path.GetExtension keeps the leading dot, so "Scan.PNG" gives ".png".
            string strExt = Path.GetExtension(file).ToLower();

        }
    }
}
