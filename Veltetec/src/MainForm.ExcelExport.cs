/*
 * Collects measurement results from the drawing control into two per-screen lists and exports
 * them, with a snapshot image, to an Excel workbook. VideoChangeDemarcateUnitOutData rebuilds the
 * list for the selected display screen from the control's paged calc text. KoWnd_OnAddCalcEntity
 * appends one entry each time the control reports a new entity. Both translate keywords into
 * localized labels and echo each entry into tbResult. The two export methods read those lists
 * back: they write a header row and one row per entry whose field 3 is non-empty, place a picture
 * two rows below the last data row, then save and show the workbook.
 */
#region
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Veltetec.oComponent;
using Veltetec.oTool;
using System.Net.NetworkInformation;
using System.Data.OleDb;
using System.Data.Sql;
using AxKoDrawLib;
using System.Text.RegularExpressions;
using System.Runtime.Remoting.Messaging;

#endregion

namespace Veltetec
{
    /// <summary>
    ///     explain: Main window control
    /// </summary>
    public partial class MainForm : KoPaLayoutForm, IMessageFilter
    {
        /// <summary>
        /// Two-column export. Column 1 gets field 2 of each stored entry and column 2 gets fields 4
        /// onward. Unlike btOpenExcel, it has no IP-camera branch, and the picture is always
        /// inserted at 300 by 200.
        /// </summary>
        private void btOpenExcel_TalmeLix()
        {
            // Declared before the try so it is in scope for the whole method; it stays null until
            // the snapshot path is read from the capture device.
            string filepath = null;
            try
            {
                // The dialog starts on the desktop. Cancelling returns before any workbook is
                // created, so nothing has to be disposed on that path.
                SaveFileDialog Savedialog = new SaveFileDialog();
                Savedialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                Savedialog.Filter = "*.xls|*.xls";
                Savedialog.FilterIndex = 1;
                Savedialog.Title = "Excel导出";
                if (Savedialog.ShowDialog() != DialogResult.OK) return;
                object missing = System.Reflection.Missing.Value;
                string newFile = Savedialog.FileName;
                ExcelReport.ToExcel excelReport = new ExcelReport.ToExcel();

                // Open must run before every InsertText and InsertPicture call on this report.
                excelReport.Open();
                // Header captions come from the ExportText section of the language ini. This
                // variant uses text2 and text3, which btOpenExcel places in columns 2 and 3.
                string sPick = oLang.oReadLangFromIni("ExportText", "text2");
                string sContent = oLang.oReadLangFromIni("ExportText", "text3");
                // Row 1 is the header row; data rows start at row 2.
                excelReport.InsertText("A1", 1, 1, sPick);
                excelReport.InsertText("A1", 1, 2, sContent);

                // index picks which of the two per-screen lists is exported. Any value other than
                // 0 or 1 writes no data rows, but the picture is still inserted.
                int index = GetDispalyScreensIndex();
                //插标记和物体测量信息
                int curRow = 2;
                if (index==0)
                {
                    // The loop counter is offset by 2, so i - 2 is the list position; the loop
                    // still visits every entry from first to last.
                    for (int i = 2; i < VideoMeasured_output1.Count + 2; i++)
                    {
                        // Entries whose field 3 is empty are left out of the sheet entirely.
                        if (VideoMeasured_output1[i - 2][3] == "")
                            continue;
                        string s = "";
                        excelReport.InsertText("A1", curRow, 1, VideoMeasured_output1[i - 2][2]);
                        // Fields 4 onward are joined with a CRLF after each one, so the cell shows
                        // one value per line and ends with a line break.
                        for (int j = 4; j < VideoMeasured_output1[i - 2].Length; j++)
                        {
                            s += VideoMeasured_output1[i - 2][j] + "\r\n";
                        }
                        excelReport.InsertText("A1", curRow, 2, s);
                        curRow += 1;
                    }
                }
                if (index == 1)
                {
                    for (int i = 2; i < VideoMeasured_output2.Count + 2; i++)
                    {
                        if (VideoMeasured_output2[i - 2][3] == "")
                            continue;
                        string s = "";
                        excelReport.InsertText("A1", curRow, 1, VideoMeasured_output2[i - 2][2]);
                        for (int j = 4; j < VideoMeasured_output2[i - 2].Length; j++)
                        {
                            s += VideoMeasured_output2[i - 2][j] + "\r\n";
                        }
                        excelReport.InsertText("A1", curRow, 2, s);
                        curRow += 1;
                    }
                }

                // A 260-character buffer is handed to the native call, which writes the current
                // snapshot file path into it.
                StringBuilder catpure_path = new StringBuilder(260);
                oDshowEx.GetSnapFilePath(frame.SelectedCam.DevPtr, catpure_path);
                filepath = catpure_path.ToString();

                // When the capture path ends in .pdf (case-insensitive), the current frame is
                // saved as a JPG with the same name. That JPG is the file inserted as the picture.
                if (Path.GetExtension(filepath.ToLower()) == ".pdf")
                {
                    filepath = Path.ChangeExtension(filepath, ".jpg");
                    frame.SelectedCam.KoWnd.KoSaveFile(filepath, 0);
                }
                // The picture goes two rows below the next free row. For example, when curRow ends
                // at 4, it is anchored at B6, leaving row 5 blank.
                int curRow2 = curRow + 2;
                excelReport.InsertPicture("B" + curRow2, filepath, 300, 200);
                // A failure in saving or displaying shows message 41 and still reaches Dispose. An
                // exception anywhere earlier jumps to the outer catch, shows message 43, and skips
                // Dispose.
                try
                {

                    excelReport.SaveFile(newFile);


                    excelReport.DispPlayExcel();
                }
                catch
                {
                    MsgFromIni2(41);
                }
                // Dispose runs once the inner try/catch has finished, whether saving succeeded or
                // not.
                excelReport.Dispose();
            }
            catch
            {
                MsgFromIni2(43);
            }
        }

        /// <summary>
        ///     Export the Excel file, call and mark the record information.
        /// </summary>
        private void btOpenExcel() 
        {
            //插入记录数据
            string filepath=null;
            // Three-column export: index text, type label, and values. When IsIPCAM_mode is 0, the
            // picture is built by merging a camera still with the drawn overlay; otherwise it is
            // the capture device's snapshot file.
            try
            {
                SaveFileDialog Savedialog = new SaveFileDialog();
                Savedialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                Savedialog.Filter = "*.xls|*.xls";
                Savedialog.FilterIndex = 1;
                Savedialog.Title = "Excel导出";
                if (Savedialog.ShowDialog() != DialogResult.OK) return;
                object missing = System.Reflection.Missing.Value;
                string newFile = Savedialog.FileName;
                ExcelReport.ToExcel excelReport = new ExcelReport.ToExcel();

                //插入标题

                excelReport.Open();

                // Header captions text1, text2 and text3 from ExportText head columns 1 to 3.
                string sPick = oLang.oReadLangFromIni("ExportText", "text1");                
                string sContent = oLang.oReadLangFromIni("ExportText", "text2");
                string sResult = oLang.oReadLangFromIni("ExportText", "text3");
                excelReport.InsertText("A1", 1, 1, sPick);
                excelReport.InsertText("A1", 1, 2, sContent);
                excelReport.InsertText("A1", 1, 3, sResult);

                //插标记和物体测量信息
                
                int index = GetDispalyScreensIndex();
                // curRow counts only written rows; entries skipped for an empty field 3 do not
                // consume a row.
                int curRow = 2;
                if(index==0)
                {
                    for (int i = 2; i < VideoMeasured_output1.Count + 2; i++)
                    {
                        if (VideoMeasured_output1[i - 2][3] == "")
                        continue;
                        string s = "";
                        // Column 1 takes field 3 and column 2 takes field 2; values from field 4
                        // onward are joined below into column 3.
                        excelReport.InsertText("A1", curRow, 1, VideoMeasured_output1[i - 2][3]);
                        excelReport.InsertText("A1", curRow, 2, VideoMeasured_output1[i-2][2]);
                        for (int j = 4; j < VideoMeasured_output1[i - 2].Length; j++)
                        {
                            s += VideoMeasured_output1[i - 2][j] + "\r\n";
                        }
                        excelReport.InsertText("A1", curRow, 3, s);
                        curRow += 1;
                    }
                }
                if (index==1)
                {
                    for (int i = 2; i < VideoMeasured_output2.Count + 2; i++)
                    {
                        if (VideoMeasured_output2[i - 2][3] == "")
                            continue;
                        string s = "";
                        excelReport.InsertText("A1", curRow, 1, VideoMeasured_output2[i - 2][3]);
                        excelReport.InsertText("A1", curRow, 2, VideoMeasured_output2[i - 2][2]);
                        for (int j = 4; j < VideoMeasured_output2[i - 2].Length; j++)
                        {
                            s += VideoMeasured_output2[i - 2][j] + "\r\n";
                        }
                        excelReport.InsertText("A1", curRow, 3, s);
                        curRow += 1;
                    }
                }
                //针对IPCAM，在视频图像上，要叠加标记和物体测量的图形
                if (IsIPCAM_mode == 0)
                {
                    // acquire_capture and t_Snapshot are disabled while the composite image is
                    // built. The finally block re-enables them on every exit, including the early
                    // returns when a file is missing.
                    acquire_capture.Enabled = t_Snapshot.Enabled = false;
                    try
                    {
                    // StringBuilders serve as reusable string buffers. Each is cleared by setting
                    // Length to 0 before it is refilled.
                    StringBuilder ipcam_snapsot_url = new StringBuilder(260);
                    StringBuilder img_path = new StringBuilder(260);
                    StringBuilder img_name = new StringBuilder(260);
                    StringBuilder img_path_ext = new StringBuilder(260);
                    StringBuilder ipcam_snapsot = new StringBuilder(260);
                    StringBuilder image2_path = new StringBuilder(260);
                    StringBuilder image3_path = new StringBuilder(260);
                    
                    // Requests a still image from the camera's CGI endpoint at selectIPCam_IP,
                    // channel 0.
                    ipcam_snapsot_url.Append("http://" + selectIPCam_IP + "/cgi-bin/images_cgi?channel=0&user=admin&pwd=CAMERA_PASSWORD_PLACEHOLDER");
                    // The still is stored as a temporary file named a1 in the picture save folder,
                    // which is created first if it does not exist.
                    img_path.Append(frame.PictureSavePath);
                    if (!Directory.Exists(img_path.ToString())) Directory.CreateDirectory(img_path.ToString());
                    img_name.Append("a1");
                    img_path_ext.Append(videoAdj.CbSnapFileType.SelectedItem.ToString());
                    // When the snap file type selection is an empty string, the extension falls
                    // back to .jpg.
                    if (img_path_ext.ToString() == "")
                    {
                        img_path_ext.Length = 0;
                        img_path_ext.Append(".jpg");
                    }
                    ipcam_snapsot.Append(img_path.ToString() + "\\" + img_name.ToString() + img_path_ext.ToString());
                    bool IsDownloadPicOK;
                    // If the first download reports failure, one retry is made with a second URL.
                    // The retry's result is not checked here; instead, file existence is tested
                    // below.
                    IsDownloadPicOK=DownloadPicture(ipcam_snapsot_url.ToString(), ipcam_snapsot.ToString(),12000);
                    if (!IsDownloadPicOK )
                    {
                        ipcam_snapsot_url.Length = 0;
                        ipcam_snapsot_url.Append("http://" + selectIPCam_IP + "/cgi-bin/images_cgi?channel=0&user=admin&pwd=CAMERA_FALLBACK_PASSWORD_PLACEHOLDER");
                        DownloadPicture(ipcam_snapsot_url.ToString(), ipcam_snapsot.ToString(), 12000);
                    }
                    image2_path.Length = 0;
                    // The drawn marks and measurement graphics of screen 0 are saved as a2.png
                    // next to the temporary still.
                    image2_path.Append(img_path + "\\a2.png");
                    MultipleScreen.KoSaveAnyScreenDrawImage(image2_path.ToString(),0);
                    // If either the downloaded still or the overlay file is missing, the export
                    // stops here without saving a workbook.
                    if (!File.Exists(ipcam_snapsot.ToString()))
                    {
                        acquire_capture.Enabled = t_Snapshot.Enabled = true;
                        return;
                    }
                    if (!File.Exists(image2_path.ToString()))
                    {
                        acquire_capture.Enabled = t_Snapshot.Enabled = true;
                        return;
                    }
                    // Both images are loaded from disk. Image.FromFile keeps each file open until
                    // its bitmap is disposed.
                    System.Drawing.Bitmap oBitmapPic1 = (System.Drawing.Bitmap)System.Drawing.Image.FromFile(ipcam_snapsot.ToString());
                    System.Drawing.Bitmap oBitmapPic2 = (System.Drawing.Bitmap)System.Drawing.Image.FromFile(image2_path.ToString());
                    Rectangle bg = new Rectangle();
                    bg.X = 0;
                    bg.Y = 0;
                    bg.Width = oBitmapPic1.Width;
                    bg.Height = oBitmapPic1.Height;
                    // The canvas matches the still's size and uses 32-bit ARGB. It is filled
                    // white, the still is drawn, and the overlay is stretched to the same size
                    // over it, so the photo shows through the overlay's transparent areas.
                    System.Drawing.Bitmap FolderSave = new System.Drawing.Bitmap(oBitmapPic1.Width, oBitmapPic1.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                    Graphics g = Graphics.FromImage(FolderSave);
                    SolidBrush br = new SolidBrush(Color.White);

                    g.FillRectangle(br, bg);
                    g.DrawImage(oBitmapPic1, 0, 0, oBitmapPic1.Width, oBitmapPic1.Height);
                    g.DrawImage(oBitmapPic2, 0, 0, oBitmapPic1.Width, oBitmapPic1.Height);
                    // The merged image is named with the current time as yyyyMMddHHmmss plus the
                    // selected extension, falling back to .jpg when none is selected.
                    img_name.Length = 0; img_name.Append(DateTime.Now.ToString("yyyyMMddHHmmss"));
                    img_path_ext.Length = 0;
                    img_path_ext.Append(videoAdj.CbSnapFileType.SelectedItem.ToString());
                    if (img_path_ext.ToString() == "")
                    {
                        img_path_ext.Length = 0;
                        img_path_ext.Append(".jpg");
                    }
                    image3_path.Length = 0;
                    image3_path.Append(img_path + "\\" + img_name.ToString() + img_path_ext.ToString());
                    FolderSave.Save(image3_path.ToString());
                    // The bitmaps are disposed before the temporary files are deleted, because
                    // FromFile holds the source files open until disposal.
                    oBitmapPic1.Dispose(); oBitmapPic1 = null;
                    oBitmapPic2.Dispose(); oBitmapPic2 = null;
                    FolderSave.Dispose(); FolderSave = null;
                    if (File.Exists(ipcam_snapsot.ToString())) File.Delete(ipcam_snapsot.ToString());
                    if (File.Exists(image2_path.ToString())) File.Delete(image2_path.ToString());
                    // When the merged file exists, it is added to the olv list view alongside
                    // other saved pictures.
                    if (File.Exists(image3_path.ToString())) olv.LoadDoc2ListView(image3_path.ToString(), IntPtr.Zero);
                    acquire_capture.Enabled = t_Snapshot.Enabled = true;
                    // The merged image, rather than the raw still, is the file inserted into the
                    // workbook.
                    filepath = image3_path.ToString();
                    }
                    finally
                    {
                        acquire_capture.Enabled = t_Snapshot.Enabled = true;
                    }
                }
                else
                {
                    // Non-IP-camera path: the same snapshot lookup as the two-column export,
                    // including the PDF-to-JPG substitution.
                    StringBuilder catpure_path = new StringBuilder(260);
                    oDshowEx.GetSnapFilePath(frame.SelectedCam.DevPtr, catpure_path);
                    filepath = catpure_path.ToString();
                    if (Path.GetExtension(filepath.ToLower()) == ".pdf")
                    {
                        filepath = Path.ChangeExtension(filepath, ".jpg");
                        frame.SelectedCam.KoWnd.KoSaveFile(filepath, 0);
                    }
                }
   
                // The picture anchor is two rows below the next free row, e.g. B6 when curRow ends
                // at 4.
                int curRow2 = curRow + 2;
                //插入图片路径   
                if (IsIPCAM_mode == 0)
                {
                    // The picture size is 30% of the first stream's video size, or 10% if either
                    // side would exceed 500. For example, 1920x1080 gives 576x324; the width is
                    // over 500, so it becomes 192x108.
                    int sc_w = (int)(videoInfo[0].avInfo.nVideoWidth * 0.3);
                    int sc_h = (int)(videoInfo[0].avInfo.nVideoHeight * 0.3);
                    // The non-short-circuit | still yields true when either side is over 500.
                    if (sc_w > 500 | sc_h > 500)
                    {
                        sc_w = (int)(videoInfo[0].avInfo.nVideoWidth * 0.1);
                        sc_h = (int)(videoInfo[0].avInfo.nVideoHeight * 0.1);
                    }
                    excelReport.InsertPicture("B" + curRow2, filepath, sc_w, sc_h);
                }
                else
                {
                    int sc_w = 0;
                    int sc_h = 0;
                    // ReadResToInt parses the selected preview resolution string into width and
                    // height, which are then scaled to 30%. For example, 1280x720 gives 384x216
                    // and is kept.
                    ReadResToInt(videoAdj.CbPreviewRes.SelectedItem.ToString(), ref sc_w, ref sc_h);
                    sc_w = (int)(sc_w * 0.3);
                    sc_h = (int)(sc_h * 0.3);
                    if (sc_w > 500 | sc_h > 500)
                    {
                        // The resolution is parsed again because sc_w and sc_h already hold the
                        // 30% values; the 10% scale must start from the full size.
                        ReadResToInt(videoAdj.CbPreviewRes.SelectedItem.ToString(), ref sc_w, ref sc_h);
                        sc_w = (int)(sc_w * 0.1);
                        sc_h = (int)(sc_h * 0.1);
                    }
                    excelReport.InsertPicture("B" + curRow2, filepath, sc_w, sc_h);
                }

                try
                {

                    excelReport.SaveFile(newFile);


                    excelReport.DispPlayExcel();
                }
                catch
                {
                    MsgFromIni2(41);
                }
                excelReport.Dispose();
            }
            catch
            {
                MsgFromIni2(43);
            }
        }




        #region Functions

        //物体测量数据拼接
        private void VideoChangeDemarcateUnitOutData()
        {
            // Rebuilds the selected screen's entry list from the drawing control's calc text and
            // rewrites tbResult. The two branches differ only in the source: MultipleScreen when
            // IsIPCAM_mode is 0, otherwise the selected camera's KoWnd.
            if (IsIPCAM_mode == 0)
            {
                // Clearing both the text box and the selected screen's list makes them reflect
                // only the entities present now, instead of adding to earlier results.
                tbResult.Text = "";
                int index = 0;
                // index ends as the Index of the last selected panel, or stays 0 when none is
                // selected.
                PanelEx[] pexs = frame.openCams.DispalyScreens;
                foreach (PanelEx pex in pexs)
                {
                    if (pex.Selected)
                        index = pex.Index;
                }
                if (index == 0)
                {
                    VideoMeasured_output1.Clear();
                }
                if (index == 1)
                {
                    VideoMeasured_output2.Clear();
                }
                // Each page of calc text is fetched with the same argument 10 that was passed to
                // the page count call.
                int count = MultipleScreen.KoGetCalcTextPageCount(10);
                StringBuilder content = new StringBuilder();
                for (int i = 0; i < count; i++)
                {
                    string result = MultipleScreen.KoGetCalcText(i, 10);
                    // Splitting on "\r\nid" (case-insensitive) makes element 0 the text before the
                    // first entity, which the loop skips by starting at 1. The split removes the
                    // delimiter, so it is put back with an "entity" line in front.
                    string[] outdata = System.Text.RegularExpressions.Regex.Split(result, "\r\nid", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    for (int j = 1; j < outdata.Length; j++)
                    {
                        string data = outdata[j];
                        outdata[j] = "\r\nentity" + "\r\nid" + outdata[j];
                        // alreadyMesure becomes true as soon as any entity text is found, even one
                        // skipped just below.
                        alreadyMesure = true;
                        data = outdata[j];
                        // Any entity whose text contains type=55, type=94 or type=95 is left out
                        // of both the list and the text box.
                        int res = data.IndexOf("type=55");
                        if (res > -1)
                            continue;
                        int res2 = data.IndexOf("type=94");
                        if (res2 > -1)
                            continue;
                        int res3 = data.IndexOf("type=95");
                        if (res3 > -1)
                            continue;
                        // These are plain substring replacements, so order matters.
                        // "calcCircumference" is replaced before "circumference" so that the
                        // longer keyword is translated as a whole.
                        data=data.Replace("length", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
                        data=data.Replace("perimeter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Perimeter"));
                        data=data.Replace("calcCircumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_calcCircumference"));
                        data=data.Replace("circumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_circumference"));
                        data=data.Replace("radius", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Radius"));
                        data=data.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
                        data=data.Replace("width", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Width"));
                        data=data.Replace("height", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Height"));
                        data=data.Replace("l_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_LongDiameter"));
                        data=data.Replace("s_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_ShortDiameter"));
                        data=data.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
                        data=data.Replace("size", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Area"));
                        data=data.Replace("distance", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));

                        // Type codes become the measure tool tooltip texts, using the same
                        // code-to-key mapping as the switch in KoWnd_OnAddCalcEntity.
                        data=data.Replace("type=48", oLang.oReadLangFromIni("measure", "ToolTipText_bt1"));
                        data=data.Replace("type=49", oLang.oReadLangFromIni("measure", "ToolTipText_bt5"));
                        data=data.Replace("type=50", oLang.oReadLangFromIni("measure", "ToolTipText_bt12"));
                        data=data.Replace("type=51", oLang.oReadLangFromIni("measure", "ToolTipText_bt13"));
                        data=data.Replace("type=52", oLang.oReadLangFromIni("measure", "ToolTipText_bt7"));
                        data=data.Replace("type=53", oLang.oReadLangFromIni("measure", "ToolTipText_bt6"));
                        data=data.Replace("type=54", oLang.oReadLangFromIni("measure", "ToolTipText_bt4"));
                        data=data.Replace("type=55", oLang.oReadLangFromIni("measure", "ToolTipText_bt0"));
                        data=data.Replace("type=56", oLang.oReadLangFromIni("measure", "ToolTipText_bt10"));
                        data=data.Replace("type=57", oLang.oReadLangFromIni("measure", "ToolTipText_bt9"));
                        data=data.Replace("type=58", oLang.oReadLangFromIni("measure", "ToolTipText_bt16"));
                        data=data.Replace("type=59", oLang.oReadLangFromIni("measure", "ToolTipText_bt2"));
                        data=data.Replace("type=83", oLang.oReadLangFromIni("measure", "ToolTipText_bt8"));
                        data=data.Replace("type=85", oLang.oReadLangFromIni("measure", "ToolTipText_bt15"));
                        data=data.Replace("type=86", oLang.oReadLangFromIni("measure", "ToolTipText_bt14"));
                        data=data.Replace("type=87", oLang.oReadLangFromIni("measure", "ToolTipText_bt19"));
                        data=data.Replace("type=88", oLang.oReadLangFromIni("measure", "ToolTipText_bt18"));
                        data=data.Replace("type=89", oLang.oReadLangFromIni("measure", "ToolTipText_bt17"));
                        data=data.Replace("type=90", oLang.oReadLangFromIni("measure", "ToolTipText_bt3"));
                        data=data.Replace("type=91", oLang.oReadLangFromIni("measure", "ToolTipText_bt9"));
                        
                        // Removing "index=" leaves the bare index number on its line, and
                        // "[entity]" markers are dropped.
                        data = data.Replace("index=", "");
                        data = data.Replace("[entity]", "");
                        // Splitting on CRLF with empty entries removed gives the entry layout that
                        // the exports read: field 2 as label, field 3 as index, and fields 4
                        // onward as values.
                        string[] outdata1 = data.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                        if (index == 0)
                        {
                            VideoMeasured_output1.Add(outdata1);
                        }
                        if (index == 1)
                        {
                            VideoMeasured_output2.Add(outdata1);
                        }
                        // For the TalmeLix product, only the type label heads each block.
                        // Otherwise, field 3 is written directly in front of the label with no
                        // separator.
                        if (Application.ProductName == "TalmeLix")
                        {
                            tbResult.AppendText(outdata1[2]);
                        }
                        else
                        {
                            tbResult.AppendText(outdata1[3] + outdata1[2]);
                        }                       
                        tbResult.AppendText("\r\n");
                        // Each value from field 4 onward goes on its own line, and a blank line
                        // ends the entity's block.
                        for (int k = 4; k < outdata1.Length; k++)
                        {
                            tbResult.AppendText(outdata1[k]);
                            tbResult.AppendText("\r\n");
                        }
                        tbResult.AppendText("\r\n");
                    }
                }
            }
            else
            {
                // Same rebuild as above, but the page count and page text come from the selected
                // camera's KoWnd instead of MultipleScreen.
                tbResult.Text = "";
                int index = 0;
                PanelEx[] pexs = frame.openCams.DispalyScreens;
                foreach (PanelEx pex in pexs)
                {
                    if (pex.Selected)
                        index = pex.Index;
                }
                if (index == 0)
                {
                    VideoMeasured_output1.Clear();
                }
                if (index == 1)
                {
                    VideoMeasured_output2.Clear();
                }
                int count = frame.SelectedCam.KoWnd.KoGetCalcTextPageCount(10);
                StringBuilder content = new StringBuilder();
                // Each page is split and filtered exactly as in the branch above, including the
                // skipped types and the label replacements.
                for (int i = 0; i < count; i++)
                {
                    string result = frame.SelectedCam.KoWnd.KoGetCalcText(i, 10);
                    string[] outdata = System.Text.RegularExpressions.Regex.Split(result, "\r\nid", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    for (int j = 1; j < outdata.Length; j++)
                    {
                        string data = outdata[j];
                        outdata[j] = "\r\nentity" + "\r\nid" + outdata[j];
                        alreadyMesure = true;
                        data = outdata[j];
                        int res = data.IndexOf("type=55");
                        if (res > -1)
                            continue;
                        int res2 = data.IndexOf("type=94");
                        if (res2 > -1)
                            continue;
                        int res3 = data.IndexOf("type=95");
                        if (res3 > -1)
                            continue;
                        data=data.Replace("length", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
                        data=data.Replace("perimeter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Perimeter"));
                        data=data.Replace("calcCircumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_calcCircumference"));
                        data=data.Replace("circumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_circumference"));
                        data=data.Replace("radius", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Radius"));
                        data=data.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
                        data=data.Replace("width", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Width"));
                        data=data.Replace("height", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Height"));
                        data=data.Replace("l_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_LongDiameter"));
                        data=data.Replace("s_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_ShortDiameter"));
                        data=data.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
                        data=data.Replace("size", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Area"));
                        data=data.Replace("distance", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));

                        data=data.Replace("type=48", oLang.oReadLangFromIni("measure", "ToolTipText_bt1"));
                        data=data.Replace("type=49", oLang.oReadLangFromIni("measure", "ToolTipText_bt5"));
                        data=data.Replace("type=50", oLang.oReadLangFromIni("measure", "ToolTipText_bt12"));
                        data=data.Replace("type=51", oLang.oReadLangFromIni("measure", "ToolTipText_bt13"));
                        data=data.Replace("type=52", oLang.oReadLangFromIni("measure", "ToolTipText_bt7"));
                        data=data.Replace("type=53", oLang.oReadLangFromIni("measure", "ToolTipText_bt6"));
                        data=data.Replace("type=54", oLang.oReadLangFromIni("measure", "ToolTipText_bt4"));
                        data=data.Replace("type=55", oLang.oReadLangFromIni("measure", "ToolTipText_bt0"));
                        data=data.Replace("type=56", oLang.oReadLangFromIni("measure", "ToolTipText_bt10"));
                        data=data.Replace("type=57", oLang.oReadLangFromIni("measure", "ToolTipText_bt9"));
                        data=data.Replace("type=58", oLang.oReadLangFromIni("measure", "ToolTipText_bt16"));
                        data=data.Replace("type=59", oLang.oReadLangFromIni("measure", "ToolTipText_bt2"));
                        data=data.Replace("type=83", oLang.oReadLangFromIni("measure", "ToolTipText_bt8"));
                        data=data.Replace("type=85", oLang.oReadLangFromIni("measure", "ToolTipText_bt15"));
                        data=data.Replace("type=86", oLang.oReadLangFromIni("measure", "ToolTipText_bt14"));
                        data=data.Replace("type=87", oLang.oReadLangFromIni("measure", "ToolTipText_bt19"));
                        data=data.Replace("type=88", oLang.oReadLangFromIni("measure", "ToolTipText_bt18"));
                        data=data.Replace("type=89", oLang.oReadLangFromIni("measure", "ToolTipText_bt17"));
                        data=data.Replace("type=90", oLang.oReadLangFromIni("measure", "ToolTipText_bt3"));
                        data=data.Replace("type=91", oLang.oReadLangFromIni("measure", "ToolTipText_bt9"));
                        
                        data = data.Replace("index=", "");
                        data = data.Replace("[entity]", "");
                        string[] outdata1 = data.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                        // Entries go to the list of the selected screen; any index other than 0 or
                        // 1 stores nothing but still writes to tbResult.
                        if (index == 0)
                        {
                            VideoMeasured_output1.Add(outdata1);
                        }
                        if (index == 1)
                        {
                            VideoMeasured_output2.Add(outdata1);
                        }
                        if (Application.ProductName == "TalmeLix")
                        {
                            tbResult.AppendText(outdata1[2]);
                        }
                        else
                        { 
                            tbResult.AppendText(outdata1[3] + outdata1[2]);
                        }
                        tbResult.AppendText("\r\n");
                        for (int k = 4; k < outdata1.Length; k++)
                        {
                            tbResult.AppendText(outdata1[k]);
                            tbResult.AppendText("\r\n");
                        }
                        tbResult.AppendText("\r\n");
                    }
                }
            }
        }
        #endregion Functions

        #region Koplees
        /// <summary>
        /// Handles one new calculation entity from the drawing control and appends it without
        /// clearing earlier entries. Unlike the bulk rebuild, it skips no type codes. The type is
        /// translated only when field 2 exactly equals a listed code, so an unlisted code stays as
        /// its raw text.
        /// </summary>
        private void KoWnd_OnAddCalcEntity(object sender, AxKoDrawLib._DKoDrawEvents_OnAddCalcEntityEvent e)
        {
            // Marks that at least one measurement exists, as the bulk rebuild does.
            alreadyMesure = true;
            string s = e.sContent;
            // The keyword replacement order matches the bulk rebuild, so the same labels appear
            // whichever path produced an entry.
            s=s.Replace("length", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            s=s.Replace("perimeter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Perimeter"));
            s=s.Replace("calcCircumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_calcCircumference"));
            s=s.Replace("circumference", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_circumference"));
            s=s.Replace("radius", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Radius"));
            s=s.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            s=s.Replace("width", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Width"));
            s=s.Replace("height", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Height"));
            s=s.Replace("l_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_LongDiameter"));
            s=s.Replace("s_diameter", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_ShortDiameter"));
            s=s.Replace("angle", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Angle"));
            s=s.Replace("size", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Area"));
            s=s.Replace("distance", oLang.oReadLangFromIni("CalcEntity", "Text_Calc_Length"));
            // The split must yield at least four fields, because fields 2 and 3 are read directly;
            // shorter content throws here.
            string[] outdata1 = s.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);            
            switch (outdata1[2])
            {
                case ("type=48"): outdata1[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt1"); break;
                case ("type=49"): outdata1[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt5"); break;
                case ("type=50"): outdata1[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt12"); break;
                case ("type=51"): outdata1[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt13"); break;
                case ("type=52"): outdata1[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt7"); break;
                case ("type=53"): outdata1[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt6"); break;
                case ("type=54"): outdata1[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt4"); break;
                case ("type=55"): outdata1[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt0"); break;
                case ("type=56"): outdata1[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt10"); break;
                case ("type=57"): outdata1[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9"); break;
                case ("type=58"): outdata1[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt16"); break;
                case ("type=59"): outdata1[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt2"); break;
                case ("type=83"): outdata1[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt8"); break;
                case ("type=85"): outdata1[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt15"); break;
                case ("type=86"): outdata1[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt14"); break;
                case ("type=87"): outdata1[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt19"); break;
                case ("type=88"): outdata1[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt18"); break;
                case ("type=89"): outdata1[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt17"); break;
                case ("type=90"): outdata1[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt3"); break;
                case ("type=91"): outdata1[2] = oLang.oReadLangFromIni("measure", "ToolTipText_bt9"); break;
            }
            // Only field 3 has its "index=" prefix removed, leaving the bare index used as the
            // export's first column.
            outdata1[3] = outdata1[3].Replace("index=", "");
            // As in the bulk rebuild, the last selected panel decides which list receives the
            // entry, defaulting to 0.
            int index = 0;
            PanelEx[] pexs = frame.openCams.DispalyScreens;
            foreach (PanelEx pex in pexs)
            {
                if (pex.Selected)
                    index = pex.Index;
            }
            if (index == 0) VideoMeasured_output1.Add(outdata1);
            if (index == 1) VideoMeasured_output2.Add(outdata1);
            // The TalmeLix product shows just the label. Other products show index, a dot, and the
            // label, e.g. "3." followed by the label text.
            if (Application.ProductName == "TalmeLix")
            {
                tbResult.AppendText(outdata1[2]);
                tbResult.AppendText("\r\n");
            }
            else
            {
                tbResult.AppendText(outdata1[3] + "." + outdata1[2]);
                tbResult.AppendText("\r\n");
            }
            // Values from field 4 onward are indented three spaces under the heading, and a blank
            // line closes the block.
            for (int k = 4; k < outdata1.Length; k++)
            {
                tbResult.AppendText("   " + outdata1[k]);
                tbResult.AppendText("\r\n");
            }
            tbResult.AppendText("\r\n");
        }
        #endregion Koplees
    }
}
