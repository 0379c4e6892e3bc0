/*
 * Exports measurement results together with a picture to a Word .doc or an Excel .xls file that
 * the user picks in a save dialog. The Word exports start Word through COM interop and build a
 * landscape page with a bordered table whose header comes from the language INI. They write one
 * row per result item whose field 3 is not empty, then place the picture in a merged row under the
 * items as a square-wrapped floating shape before saving, closing Word and opening the saved file.
 * The picture is the file shown in the selected window, the selected camera's snapshot path, or,
 * in one branch, a new composite of a downloaded camera snapshot and a screen overlay; a PDF
 * source is first saved as a JPG in the temp folder. The Excel exports write the same items
 * through ToExcel and anchor the picture two rows below the data, and every failure shows only a
 * numbered message from MsgFromIni2.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Data;
using System.Threading;
using System.Diagnostics;
using System.Windows.Forms;
using Word = Microsoft.Office.Interop.Word;
using ExcelReport;
using AxKoDrawLib;
using KoDrawLib;
using Veltetec.oTool;
using Veltetec.oComponent;

namespace Veltetec {
public partial class MainForm : KoPaLayoutForm, IMessageFilter
    {
        /// <summary>
        /// Exports the selected window's result list to a two-column Word table followed by that
        /// window's image. Without a current file it shows message 30 and stops before any dialog
        /// or Word instance is created.
        /// </summary>
        private void btDocOpenword_TalmeLix()//msword
        {
            if (string.IsNullOrEmpty(frame.CurFilePath[wnds.SelectedWindowIndex]))
            {
                MsgFromIni2(30);
                return;
            }
            // The window is saved to its current file first, so the non-PDF branch below embeds
            // the file as just saved, and the file list is then told that the file changed.
            wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(frame.CurFilePath[wnds.SelectedWindowIndex], 0);
            olv.WhenFileBeChangedInFolder(frame.CurFilePath[wnds.SelectedWindowIndex]);
            string SnapPicture_path = null;
            string[][] arr2 = null;
            // Windows 0 to 3 each have their own result list, copied to an array here. Any other
            // index leaves arr2 null, and its first use is inside the try, so that case ends with
            // message 42.
            switch (wnds.SelectedWindowIndex)
            {
                case 0: arr2 = Measured_output1.ToArray(); break;
                case 1: arr2 = Measured_output2.ToArray(); break;
                case 2: arr2 = Measured_output3.ToArray(); break;
                case 3: arr2 = Measured_output4.ToArray(); break;
            }
            try
            {
                System.Windows.Forms.SaveFileDialog LHSaveFileDialog = new System.Windows.Forms.SaveFileDialog();
                LHSaveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                LHSaveFileDialog.Filter = "*.doc|*.doc";
                LHSaveFileDialog.FilterIndex = 1;//filterIndex属性用于指示【*.doc|*.doc】为文件类型过滤下拉列表的默认项
                LHSaveFileDialog.Title = "Word导出";
                LHSaveFileDialog.FileName = "";

                // Cancelling returns before Word is started, so nothing is created or saved.
                if (LHSaveFileDialog.ShowDialog() != DialogResult.OK) return;

                // Missing.Value fills each optional COM parameter so that Word uses its own
                // default for it.
                object missing = System.Reflection.Missing.Value;
                object filename = LHSaveFileDialog.FileName;
                Word._Application wd = new Word.ApplicationClass();//引用Microsoft.Office.Interop.Word
                Word._Document doc = wd.Documents.Add(ref missing, ref missing, ref missing, ref missing);//添加一个文档
                // The orientation is set first, then the page width and height are given in
                // centimetres, which Word converts to points.
                doc.PageSetup.Orientation = Word.WdOrientation.wdOrientLandscape;//纸张方向
                doc.PageSetup.PageWidth = wd.CentimetersToPoints((float)21);
                doc.PageSetup.PageHeight = wd.CentimetersToPoints((float)29.7);
                //所有段落行距1.5倍
                wd.Selection.ParagraphFormat.LineSpacing = 15f;//设置该键值等效于选中该段落文本，右击→段落→选择段落间距1.5倍行距
                object start = 14;//start为Selection的开始位置
                object unit = Word.WdUnits.wdLine;//Word.WdUnits.wdLine:表示单
                // The typed paragraph comes before the table is added at the selection, so an
                // empty paragraph sits above the table.
                wd.Selection.MoveDown(ref unit, ref start, ref missing);//表示将光标向下移动
                wd.Selection.TypeParagraph();//插入段落
                //生成表格
                Word.Table tb = doc.Tables.Add(wd.Selection.Range, 2, 2, ref missing, ref missing);
                tb.Borders.OutsideLineStyle = Word.WdLineStyle.wdLineStyleThickThinLargeGap;//设置表格外边框双线
                tb.Borders.InsideLineStyle = Word.WdLineStyle.wdLineStyleSingle;//设置表格内边框单线
                tb.Columns[1].Width = (float)180;
                tb.Columns[2].Width = (float)250;
                wd.Selection.Cells.VerticalAlignment = Word.WdCellVerticalAlignment.wdCellAlignVerticalCenter;//设置文本垂直对齐方式
                // Header texts are read through oLang from the ExportText section, keys text2 and
                // text3.
                tb.Cell(1, 1).Range.Text = oLang.oReadLangFromIni("ExportText", "text2");//序号
                tb.Cell(1, 2).Range.Text = oLang.oReadLangFromIni("ExportText", "text3");//判读值
                // Result items fill the table from row 2 on; an item whose field 3 is empty is
                // skipped and takes no row. Field 2 goes in the first column, and fields 4 onward
                // are joined with no separator before they go in (a cell's text read back ends
                // with its end-of-cell mark). For example, an item whose fields 4 and 5 are "12.5"
                // and "mm" shows as "12.5mm".
                int row = 2;
                // r runs from 2 to arr2.Length + 1, so r - 2 visits each item once, while row
                // counts only the items that are written.
                for (int r = 2; r < arr2.Length + 2; r++)
                {
                    if (arr2[r - 2][3] == "")
                    {
                        continue;
                    }
                    else
                    {
                        tb.Cell(row, 1).Range.Text = arr2[r - 2][2];//序号
                        // An item with exactly four fields gets an empty value cell, because the
                        // join then takes zero fields.
                        tb.Cell(row, 2).Range.Text = string.Join("", arr2[r - 2], 4, arr2[r - 2].Length - 4);//判读值
                        // The table starts with two rows, a header and one data row. Each written
                        // item appends a row, so the next Cell(row, …) exists.
                        doc.Content.Tables[1].Rows.Add(ref missing);
                        row++;
                    }
                }

                //充回图
                string TrgPicture;
                // The extension is compared on the lower-cased path, so ".PDF" matches too. For a
                // PDF, the window is saved again as a JPG in the temp folder under the PDF's name,
                // and that copy is the picture Word embeds.
                if (Path.GetExtension(frame.CurFilePath[wnds.SelectedWindowIndex].ToLower()) == ".pdf")
                {
                    SnapPicture_path = System.IO.Path.GetTempPath() + Path.GetFileNameWithoutExtension(frame.CurFilePath[wnds.SelectedWindowIndex]) + ".jpg";
                    wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(SnapPicture_path, 0);//pdf 另存为jpg格式方便导出
                }
                else
                    SnapPicture_path = frame.CurFilePath[wnds.SelectedWindowIndex];
                // After the loop, row is the spare row appended after the last written item, or
                // row 2 if no item was written, and its two cells become one. Example: three
                // written items fill rows 2 to 4, so the picture goes into row 5.
                tb.Cell(row, 1).Merge(tb.Cell(row, 2));//将第3行合并成一个单元格，用于显示图像
                tb.Cell(row, 1).Select();     //选中第三行第一列的单元
                wd.Selection.Cells.VerticalAlignment = Word.WdCellVerticalAlignment.wdCellAlignVerticalCenter;
                // The selection is now the merged cell, so the picture added at its range is
                // centred in that cell.
                wd.Selection.ParagraphFormat.Alignment = Word.WdParagraphAlignment.wdAlignParagraphCenter;
                TrgPicture = SnapPicture_path;
                object LinkToFile = false;  //链接到文件
                object SaveWithDocument = true;   //保存到文档中
                object Anchor = doc.Application.Selection.Range;   //保存位置
                // LinkToFile false with SaveWithDocument true embeds the picture, so the saved
                // document no longer needs the image file.
                doc.Application.ActiveDocument.InlineShapes.AddPicture(TrgPicture, ref LinkToFile, ref SaveWithDocument, ref Anchor);
                // The document holds no other inline shape, so index 1 is the picture just added.
                // It is sized to 300 by 200 points before it becomes a floating shape.
                doc.Application.ActiveDocument.InlineShapes[1].Width = 300;   //设置图片的大小
                doc.Application.ActiveDocument.InlineShapes[1].Height = 200;
                Word.Shape s = doc.Application.ActiveDocument.InlineShapes[1].ConvertToShape();   //最关键的是转换的代码,该代码把InlineShape转换为Shape，变成了Shape就可以设置环绕方式了
                s.WrapFormat.Type = Word.WdWrapType.wdWrapSquare;//设置文本环绕方式

                // Saving, closing, quitting, deleting the temp JPG and opening the result share
                // one catch, so a failure in any of them shows message 41 and skips the steps
                // after it.
                try
                {
                    //参照word文档另存为的VBA代码录制方法
                    //一定要记得在另存完毕后，关闭打开的文档，退出word，这两步骤一定要做。
                    doc.SaveAs(ref filename,
                       ref missing, ref missing, ref missing, ref missing, ref missing, ref missing,
                       ref missing, ref missing, ref missing, ref missing, ref missing, ref missing,
                       ref missing, ref missing, ref missing);

                    doc.Close(ref missing, ref missing, ref missing);//另存为完毕，现在关闭
                    wd.Quit(ref missing, ref missing, ref missing);//保存完毕，退出word

                    // The two paths differ only when the PDF branch made a temp JPG, so only that
                    // copy is deleted and a non-PDF source is left in place. Because the picture
                    // is embedded, the deletion does not touch the saved document.
                    if (SnapPicture_path != frame.CurFilePath[wnds.SelectedWindowIndex])
                    { File.Delete(SnapPicture_path); }
                    //保存完毕，打开文档
                    System.Diagnostics.Process.Start(LHSaveFileDialog.FileName);
                }
                catch { MsgFromIni2(41); } //文件保存失败，请关闭已经打开的文件

            }
            catch { MsgFromIni2(42); }
        }
        /// <summary>
        /// Exports the camera measurement list for the current display screen to a two-column Word
        /// table, with the selected camera's snapshot as the picture. Unlike the window export, it
        /// neither needs nor saves a current file.
        /// </summary>
        private void btOpenword_TalmeLix()//msword
        {
            string SnapPicture_path = null;
            try
            {
                // The dialog's file name is not reset here, so it opens with whatever default the
                // new dialog has.
                System.Windows.Forms.SaveFileDialog LHSaveFileDialog = new System.Windows.Forms.SaveFileDialog();
                LHSaveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                LHSaveFileDialog.Filter = "*.doc|*.doc";
                LHSaveFileDialog.FilterIndex = 1;//filterIndex属性用于指示【*.doc|*.doc】为文件类型过滤下拉列表的默认项
                LHSaveFileDialog.Title = "Word导出";

                if (LHSaveFileDialog.ShowDialog() != DialogResult.OK) return;

                object missing = System.Reflection.Missing.Value;
                object filename = LHSaveFileDialog.FileName;
                Word._Application wd = new Word.ApplicationClass();//引用Microsoft.Office.Interop.Word
                Word._Document doc = wd.Documents.Add(ref missing, ref missing, ref missing, ref missing);//添加一个文档
                doc.PageSetup.Orientation = Word.WdOrientation.wdOrientLandscape;//纸张方向
                doc.PageSetup.PageWidth = wd.CentimetersToPoints((float)21);
                doc.PageSetup.PageHeight = wd.CentimetersToPoints((float)29.7);
                //所有段落行距1.5倍
                wd.Selection.ParagraphFormat.LineSpacing = 15f;//设置该键值等效于选中该段落文本，右击→段落→选择段落间距1.5倍行距
                object start = 14;//start为Selection的开始位置
                object unit = Word.WdUnits.wdLine;//Word.WdUnits.wdLine:表示单
                wd.Selection.MoveDown(ref unit, ref start, ref missing);//表示将光标向下移动
                wd.Selection.TypeParagraph();//插入段落
                //生成表格
                Word.Table tb = doc.Tables.Add(wd.Selection.Range, 2, 2, ref missing, ref missing);
                tb.Borders.OutsideLineStyle = Word.WdLineStyle.wdLineStyleThickThinLargeGap;//设置表格外边框双线
                tb.Borders.InsideLineStyle = Word.WdLineStyle.wdLineStyleSingle;//设置表格内边框单线
                tb.Columns[1].Width = (float)180;
                tb.Columns[2].Width = (float)250;
                wd.Selection.Cells.VerticalAlignment = Word.WdCellVerticalAlignment.wdCellAlignVerticalCenter;//设置文本垂直对齐方式
                tb.Cell(1, 1).Range.Text = oLang.oReadLangFromIni("ExportText", "text2");//序号
                tb.Cell(1, 2).Range.Text = oLang.oReadLangFromIni("ExportText", "text3");//判读值
                // The screen index picks result list 0 or 1. Any other value leaves the table with
                // the header and one empty row. Skipped items take no row.
                int row = 2;
                int dispalyScreensIndex = GetDispalyScreensIndex();
                if (dispalyScreensIndex == 0)
                {
                    // The source is a list, so Count bounds the loop. Each written item gives
                    // field 2 and the joined fields 4 onward, and each one appends a spare row.
                    for (int r = 2; r < VideoMeasured_output1.Count + 2; r++)
                    {
                        if (VideoMeasured_output1[r - 2][3] == "")
                        {
                            continue;
                        }
                        else
                        {
                            tb.Cell(row, 1).Range.Text = VideoMeasured_output1[r - 2][2];//序号
                            tb.Cell(row, 2).Range.Text = string.Join("", VideoMeasured_output1[r - 2], 4, VideoMeasured_output1[r - 2].Length - 4);//判读值
                            doc.Content.Tables[1].Rows.Add(ref missing);
                            row++;
                        }
                    }
                }
                if (dispalyScreensIndex == 1)
                {
                    for (int r = 2; r < VideoMeasured_output2.Count + 2; r++)
                    {
                        if (VideoMeasured_output2[r - 2][3] == "")
                        {
                            continue;
                        }
                        else
                        {
                            tb.Cell(row, 1).Range.Text = VideoMeasured_output2[r - 2][2];//序号
                            tb.Cell(row, 2).Range.Text = string.Join("", VideoMeasured_output2[r - 2], 4, VideoMeasured_output2[r - 2].Length - 4);//判读值
                            doc.Content.Tables[1].Rows.Add(ref missing);
                            row++;
                        }
                    }
                }
                //获取图片存储路径
                StringBuilder devname = new StringBuilder(260);
                // GetSnapFilePath writes the path into the 260-character buffer. devname keeps
                // that text, so the check after saving can tell whether a temp JPG replaced it.
                oDshowEx.GetSnapFilePath(frame.SelectedCam.DevPtr, devname);
                SnapPicture_path = devname.ToString();

                string TrgPicture;
                if (Path.GetExtension(SnapPicture_path.ToLower()) == ".pdf")
                {
                    // The JPG goes to the temp folder, named after the PDF, and is deleted after
                    // saving. The 300 ms pause comes before Word reads that file.
                    SnapPicture_path = System.IO.Path.GetTempPath() + System.IO.Path.GetFileNameWithoutExtension(SnapPicture_path) + ".jpg";
                    // The camera's window is saved as the JPG, so the file Word embeds is the
                    // camera view, not the PDF.
                    frame.SelectedCam.KoWnd.KoSaveFile(SnapPicture_path, 0);//pdf 另存为jpg格式方便导出
                    Thread.Sleep(300);
                }

                // The index is read again here. The row that gets merged is the spare row after
                // the last one that was filled.
                dispalyScreensIndex = GetDispalyScreensIndex();
                if (dispalyScreensIndex == 0)
                {
                    // Cell 1 is merged with cell 2, the last column, so the picture row spans the
                    // whole two-column table.
                    tb.Cell(row, 1).Merge(tb.Cell(row, 1 + 1));//将第3行合并成一个单元格，用于显示图像
                    tb.Cell(row, 1).Select();     //选中第三行第一列的单元
                }
                if (dispalyScreensIndex == 1)
                {
                    tb.Cell(row, 1).Merge(tb.Cell(row, 1 + 1));//将第3行合并成一个单元格，用于显示图像
                    tb.Cell(row, 1).Select();     //选中第三行第一列的单元
                }
                // For a screen index other than 0 or 1, no cell was merged or selected, so the
                // alignment and the picture apply wherever the selection already is.
                wd.Selection.Cells.VerticalAlignment = Word.WdCellVerticalAlignment.wdCellAlignVerticalCenter;
                wd.Selection.ParagraphFormat.Alignment = Word.WdParagraphAlignment.wdAlignParagraphCenter;
                TrgPicture = SnapPicture_path;
                object LinkToFile = false;  //链接到文件
                object SaveWithDocument = true;   //保存到文档中
                object Anchor = doc.Application.Selection.Range;   //保存位置
                // Embedding and sizing are the same as in the window export: 300 by 200 points,
                // then a square-wrapped shape.
                doc.Application.ActiveDocument.InlineShapes.AddPicture(TrgPicture, ref LinkToFile, ref SaveWithDocument, ref Anchor);
                doc.Application.ActiveDocument.InlineShapes[1].Width = 300;   //设置图片的大小
                doc.Application.ActiveDocument.InlineShapes[1].Height = 200;
                Word.Shape s = doc.Application.ActiveDocument.InlineShapes[1].ConvertToShape();   //最关键的是转换的代码,该代码把InlineShape转换为Shape，变成了Shape就可以设置环绕方式了
                s.WrapFormat.Type = Word.WdWrapType.wdWrapSquare;//设置文本环绕方式

                try
                {
                    //参照word文档另存为的VBA代码录制方法
                    //一定要记得在另存完毕后，关闭打开的文档，退出word，这两步骤一定要做。
                    doc.SaveAs(ref filename,
                       ref missing, ref missing, ref missing, ref missing, ref missing, ref missing,
                       ref missing, ref missing, ref missing, ref missing, ref missing, ref missing,
                       ref missing, ref missing, ref missing);

                    doc.Close(ref missing, ref missing, ref missing);//另存为完毕，现在关闭
                    wd.Quit(ref missing, ref missing, ref missing);//保存完毕，退出word
                    // devname still holds the original snapshot path, so only a temp JPG made from
                    // a PDF is deleted.
                    if (SnapPicture_path != devname.ToString())
                    { File.Delete(SnapPicture_path); }

                    //保存完毕，打开文档
                    System.Diagnostics.Process.Start(LHSaveFileDialog.FileName);
                }
                catch { MsgFromIni2(41); } //文件保存失败，请关闭已经打开的文件

            }
            catch { MsgFromIni2(42); }
        }

        /// <summary>
        /// Exports the camera measurement list to a three-column Word table and adds a picture
        /// sized from a video resolution. When IsIPCAM_mode is 0, the picture is a new composite of
        /// a downloaded camera snapshot under a screen image; otherwise it is the selected camera's
        /// snapshot, as in the two-column camera export.
        /// </summary>
        private void btOpenword()//msword
        {
            string SnapPicture_path = null;
            try
            {
                System.Windows.Forms.SaveFileDialog LHSaveFileDialog = new System.Windows.Forms.SaveFileDialog();
                LHSaveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                LHSaveFileDialog.Filter = "*.doc|*.doc";
                LHSaveFileDialog.FilterIndex = 1;//filterIndex属性用于指示【*.doc|*.doc】为文件类型过滤下拉列表的默认项
                LHSaveFileDialog.Title = "Word导出";

                if (LHSaveFileDialog.ShowDialog() != DialogResult.OK) return;

                object missing = System.Reflection.Missing.Value;
                object filename = LHSaveFileDialog.FileName;
                Word._Application wd = new Word.ApplicationClass();//引用Microsoft.Office.Interop.Word
                Word._Document doc = wd.Documents.Add(ref missing, ref missing, ref missing, ref missing);//添加一个文档
                doc.PageSetup.Orientation = Word.WdOrientation.wdOrientLandscape;//纸张方向
                doc.PageSetup.PageWidth = wd.CentimetersToPoints((float)21);
                doc.PageSetup.PageHeight = wd.CentimetersToPoints((float)29.7);
                //所有段落行距1.5倍
                wd.Selection.ParagraphFormat.LineSpacing = 15f;//设置该键值等效于选中该段落文本，右击→段落→选择段落间距1.5倍行距
                object start = 14;//start为Selection的开始位置
                object unit = Word.WdUnits.wdLine;//Word.WdUnits.wdLine:表示单
                wd.Selection.MoveDown(ref unit, ref start, ref missing);//表示将光标向下移动
                wd.Selection.TypeParagraph();//插入段落
                //生成表格
                Word.Table tb = doc.Tables.Add(wd.Selection.Range, 2, 3, ref missing, ref missing);
                tb.Borders.OutsideLineStyle = Word.WdLineStyle.wdLineStyleThickThinLargeGap;//设置表格外边框双线
                tb.Borders.InsideLineStyle = Word.WdLineStyle.wdLineStyleSingle;//设置表格内边框单线
                tb.Columns[1].Width = (float)40;
                tb.Columns[2].Width = (float)180;
                tb.Columns[3].Width = (float)250;
                wd.Selection.Cells.VerticalAlignment = Word.WdCellVerticalAlignment.wdCellAlignVerticalCenter;//设置文本垂直对齐方式
                // The header uses all three keys, text1 to text3, one per column.
                tb.Cell(1, 1).Range.Text = oLang.oReadLangFromIni("ExportText", "text1");//序号
                tb.Cell(1, 2).Range.Text = oLang.oReadLangFromIni("ExportText", "text2");//项目
                tb.Cell(1, 3).Range.Text = oLang.oReadLangFromIni("ExportText", "text3");//判读值
                int row = 2;
                int dispalyScreensIndex = GetDispalyScreensIndex();
                if (dispalyScreensIndex == 0)
                {
                    for (int r = 2; r < VideoMeasured_output1.Count + 2; r++)
                    {
                        if (VideoMeasured_output1[r - 2][3] == "")
                        {
                            continue;
                        }
                        else
                        {
                            // Field 3 is both the skip test and the first column's text, so every
                            // written row has a non-empty first cell.
                            tb.Cell(row, 1).Range.Text = VideoMeasured_output1[r - 2][3];//序号
                            tb.Cell(row, 2).Range.Text = VideoMeasured_output1[r - 2][2];//判读项名称
                            tb.Cell(row, 3).Range.Text = string.Join("", VideoMeasured_output1[r - 2], 4, VideoMeasured_output1[r - 2].Length - 4);//判读值
                            doc.Content.Tables[1].Rows.Add(ref missing);
                            row++;
                        }
                    }
                }
                if (dispalyScreensIndex == 1)
                {
                    for (int r = 2; r < VideoMeasured_output2.Count + 2; r++)
                    {
                        if (VideoMeasured_output2[r - 2][3] == "")
                        {
                            continue;
                        }
                        else
                        {
                            tb.Cell(row, 1).Range.Text = VideoMeasured_output2[r - 2][3];//序号
                            tb.Cell(row, 2).Range.Text = VideoMeasured_output2[r - 2][2];//判读项名称
                            tb.Cell(row, 3).Range.Text = string.Join("", VideoMeasured_output2[r - 2], 4, VideoMeasured_output2[r - 2].Length - 4);//判读值
                            doc.Content.Tables[1].Rows.Add(ref missing);
                            row++;
                        }
                    }
                }

                // The snapshot and capture controls are disabled while the composite is built.
                // They are re-enabled before either early return and again after the composite is
                // saved.
                if (IsIPCAM_mode == 0)
                {
                    this.t_Snapshot.Enabled = this.acquire_capture.Enabled = false;//禁用拍照
                    StringBuilder sbCamTakePictureUrl = new StringBuilder(260);//抓拍图片URL地址
                    StringBuilder sbAPath = new StringBuilder(260);
                    StringBuilder sbAname = new StringBuilder(260);
                    StringBuilder sbATemp = new StringBuilder(260);
                    StringBuilder sbATempPath = new StringBuilder(260);
                    StringBuilder sbPath_iPCAM = new StringBuilder(260);
                    StringBuilder sbATempPath_re = new StringBuilder(260);
                    bool returnFlag;
                    sbCamTakePictureUrl.Append("http://" + this.selectIPCam_IP + "/cgi-bin/images_cgi?channel=0&user=admin&pwd=CAMERA_PASSWORD");
                    sbAPath.Append(frame.PictureSavePath);
                    // The picture folder is created when missing, because the download, the
                    // overlay and the composite are all written there.
                    if (!Directory.Exists(sbAPath.ToString()))
                        Directory.CreateDirectory(sbAPath.ToString());
                    // The download goes to the fixed name a1 plus the text selected in the
                    // snapshot type box, or ".jpg" when that text is empty. For example, a
                    // selected ".bmp" gives a1.bmp in the picture folder.
                    sbAname.Append("a1");
                    sbATemp.Append(this.videoAdj.CbSnapFileType.SelectedItem.ToString());
                    if (sbATemp.ToString() == "")
                    {
                        sbATemp.Length = 0;
                        sbATemp.Append(".jpg");
                    }
                    sbATempPath.Append(sbAPath.ToString() + "\\" + sbAname.ToString() + sbATemp.ToString());
                    returnFlag = DownloadPicture(sbCamTakePictureUrl.ToString(), sbATempPath.ToString(), 12000);
                    // A failed first request is retried once with the second URL to the same path.
                    // Whether either request succeeded is judged below only by whether the file
                    // exists.
                    if (!returnFlag)
                    {
                        sbCamTakePictureUrl.Length = 0;
                        sbCamTakePictureUrl.Append("http://" + this.selectIPCam_IP + "/cgi-bin/images_cgi?channel=0&user=admin&pwd=CAMERA_FALLBACK_PASSWORD");
                        returnFlag = DownloadPicture(sbCamTakePictureUrl.ToString(), sbATempPath.ToString(), 12000);
                    }
                    sbPath_iPCAM.Length = 0;
                    sbPath_iPCAM.Append(sbAPath + "\\a2.png");
                    // The image saved by MultipleScreen as a2.png is the overlay drawn over the
                    // snapshot below.
                    MultipleScreen.KoSaveAnyScreenDrawImage(sbPath_iPCAM.ToString(), 0);
                    // Without both files there is nothing to combine, so the method returns after
                    // re-enabling the controls, and no document is saved.
                    if (!File.Exists(sbATempPath.ToString()))
                    {
                        this.t_Snapshot.Enabled = this.acquire_capture.Enabled = true;//开启拍照
                        return;
                    }
                    else if (!File.Exists(sbPath_iPCAM.ToString()))
                    {
                        this.t_Snapshot.Enabled = this.acquire_capture.Enabled = true;//开启拍照
                        return;
                    }
                    else
                    {
                        // The composite takes the snapshot's size: first a white fill, then the
                        // snapshot, then the overlay stretched to the same width and height, so an
                        // overlay of another size is scaled to fit.
                        Bitmap img1 = (Bitmap)Bitmap.FromFile(sbATempPath.ToString());
                        Bitmap img2 = (Bitmap)Bitmap.FromFile(sbPath_iPCAM.ToString());
                        Rectangle fullRect = new Rectangle();
                        fullRect.X = 0;
                        fullRect.Y = 0;
                        fullRect.Width = img1.Width;
                        fullRect.Height = img1.Height;
                        Bitmap img3 = new Bitmap(img1.Width, img1.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                        Graphics g = Graphics.FromImage(img3);
                        SolidBrush backbursh = new SolidBrush(Color.White);
                        g.FillRectangle(backbursh, fullRect);
                        g.DrawImage(img1, 0, 0, img1.Width, img1.Height);       //原图要在iPCAM下面,所以先覆原图
                        g.DrawImage(img2, 0, 0, img1.Width, img1.Height);
                        sbAname.Length = 0;
                        // The composite is named by the current time to the second as
                        // yyyyMMddHHmmss, and its extension follows the same rule as the download.
                        sbAname.Append(System.DateTime.Now.ToString("yyyyMMddHHmmss"));
                        sbATemp.Length = 0;
                        sbATemp.Append(this.videoAdj.CbSnapFileType.SelectedItem.ToString());
                        if (sbATemp.ToString() == "")
                        {
                            sbATemp.Length = 0;
                            sbATemp.Append(".jpg");
                        }
                        sbATempPath_re.Length = 0;
                        sbATempPath_re.Append(sbAPath.ToString() + "\\" + sbAname.ToString() + sbATemp.ToString());
                        img3.Save(sbATempPath_re.ToString());
                        // All three bitmaps are disposed before the deletes below, because
                        // Bitmap.FromFile keeps its source file locked while the image is alive.
                        img1.Dispose();
                        img1 = null;
                        img2.Dispose();
                        img2 = null;
                        img3.Dispose();
                        img3 = null;
                        if (File.Exists(sbATempPath.ToString()))
                            File.Delete(sbATempPath.ToString());
                        if (File.Exists(sbPath_iPCAM.ToString()))
                            File.Delete(sbPath_iPCAM.ToString());
                        // Only a composite that was actually written is added to the file list.
                        // Its path becomes the document's picture either way.
                        if (File.Exists(sbATempPath_re.ToString()))
                            olv.LoadDoc2ListView(sbATempPath_re.ToString(), IntPtr.Zero);
                        this.t_Snapshot.Enabled = this.acquire_capture.Enabled = true;//开启拍照
                        SnapPicture_path = sbATempPath_re.ToString();
                    }
                }
                else
                {
                    StringBuilder devname = new StringBuilder(260);
                    // Outside that mode, the picture is the selected camera's snapshot path, and a
                    // PDF is first saved as a JPG in the temp folder.
                    oDshowEx.GetSnapFilePath(frame.SelectedCam.DevPtr, devname);
                    SnapPicture_path = devname.ToString();
                    if (Path.GetExtension(SnapPicture_path.ToLower()) == ".pdf")
                    {
                        SnapPicture_path = System.IO.Path.GetTempPath() + System.IO.Path.GetFileNameWithoutExtension(SnapPicture_path) + ".jpg";
                        // The JPG goes to the temp folder, named after the PDF, and is deleted
                        // after saving.
                        frame.SelectedCam.KoWnd.KoSaveFile(SnapPicture_path, 0);
                        // The pause comes before Word reads the JPG that was just saved.
                        Thread.Sleep(300);
                    }
                }

                // The index is read again. Only screens 0 or 1 merge and select the spare row
                // after the last written item.
                dispalyScreensIndex = GetDispalyScreensIndex();
                if (dispalyScreensIndex == 0)
                {
                    // The merge runs from cell 1 to cell 3, so the picture row spans all three
                    // columns.
                    tb.Cell(row, 1).Merge(tb.Cell(row, 2 + 1));//将第3行合并成一个单元格，用于显示图像
                    tb.Cell(row, 1).Select();     //选中第三行第一列的单元
                }
                if (dispalyScreensIndex == 1)
                {
                    tb.Cell(row, 1).Merge(tb.Cell(row, 2 + 1));//将第3行合并成一个单元格，用于显示图像
                    tb.Cell(row, 1).Select();     //选中第三行第一列的单元
                }
                wd.Selection.Cells.VerticalAlignment = Word.WdCellVerticalAlignment.wdCellAlignVerticalCenter;
                wd.Selection.ParagraphFormat.Alignment = Word.WdParagraphAlignment.wdAlignParagraphCenter;
                string TrgPicture = SnapPicture_path;
                object LinkToFile = false;  //链接到文件
                object SaveWithDocument = true;   //保存到文档中
                object Anchor = doc.Application.Selection.Range;   //保存位置
                if (IsIPCAM_mode == 0)
                {
                    doc.Application.ActiveDocument.InlineShapes.AddPicture(TrgPicture, ref LinkToFile, ref SaveWithDocument, ref Anchor);
                    // The picture is 30 percent of the first video's width and height; if either
                    // one exceeds 500, both drop to 10 percent. For example, 1920 by 1080 gives
                    // 576 by 324, which is too wide, so 192 by 108 is used; 1280 by 720 keeps 384
                    // by 216. The casts drop any fraction.
                    int width = (int)(this.videoInfo[0].avInfo.nVideoWidth * 0.3);
                    int height = (int)(this.videoInfo[0].avInfo.nVideoHeight * 0.3);
                    if (width > 500 || height > 500)
                    {
                        width = (int)(this.videoInfo[0].avInfo.nVideoWidth * 0.1);
                        height = (int)(this.videoInfo[0].avInfo.nVideoHeight * 0.1);
                    }
                    doc.Application.ActiveDocument.InlineShapes[1].Width = width;   //设置图片的大小
                    doc.Application.ActiveDocument.InlineShapes[1].Height = height;
                }
                else
                {
                    int width = 0;
                    int height = 0;
                    // Here the size comes from the selected preview resolution text, which
                    // ReadResToInt turns into width and height, and the same 30 and 10 percent
                    // rule is applied.
                    ReadResToInt(this.videoAdj.CbPreviewRes.SelectedItem.ToString(), ref width, ref height);
                    int insert_width = (int)(width * 0.3);
                    int insert_height = (int)(height * 0.3);
                    if (insert_width > 500 || insert_height > 500)
                    {
                        insert_width = (int)(width * 0.1);
                        insert_height = (int)(height * 0.1);
                    }
                    doc.Application.ActiveDocument.InlineShapes.AddPicture(TrgPicture, ref LinkToFile, ref SaveWithDocument, ref Anchor);
                    doc.Application.ActiveDocument.InlineShapes[1].Width = insert_width;   //设置图片的大小
                    doc.Application.ActiveDocument.InlineShapes[1].Height = insert_height;
                }

                Word.Shape s = doc.Application.ActiveDocument.InlineShapes[1].ConvertToShape();   //最关键的是转换的代码,该代码把InlineShape转换为Shape，变成了Shape就可以设置环绕方式了
                s.WrapFormat.Type = Word.WdWrapType.wdWrapSquare;//设置文本环绕方式

                try
                {
                    //参照word文档另存为的VBA代码录制方法
                    //一定要记得在另存完毕后，关闭打开的文档，退出word，这两步骤一定要做。
                    doc.SaveAs(ref filename,
                       ref missing, ref missing, ref missing, ref missing, ref missing, ref missing,
                       ref missing, ref missing, ref missing, ref missing, ref missing, ref missing,
                       ref missing, ref missing, ref missing);

                    doc.Close(ref missing, ref missing, ref missing);//另存为完毕，现在关闭
                    wd.Quit(ref missing, ref missing, ref missing);//保存完毕，退出word
                    // Only a picture under the temp folder, the JPG made from a PDF, is deleted. A
                    // composite or an original snapshot outside the temp folder is kept.
                    if (SnapPicture_path.StartsWith(System.IO.Path.GetTempPath()))
                    { File.Delete(SnapPicture_path); }

                    //保存完毕，打开文档
                    System.Diagnostics.Process.Start(LHSaveFileDialog.FileName);
                }
                catch { MsgFromIni2(41); } //文件保存失败，请关闭已经打开的文件

            }
            catch { MsgFromIni2(42); }
        }

        /// <summary>
        /// Exports the selected window's results to a three-column Excel sheet through ToExcel,
        /// then places the window's image below them. Like the Word window export, it needs a
        /// current file, saves the window to that file first and picks the list by window index.
        /// </summary>
        private void btDocOpenExcel()
        {//msexcel
            if (string.IsNullOrEmpty(frame.CurFilePath[wnds.SelectedWindowIndex]))
            {
                MsgFromIni2(30);
                return;
            }
            wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(frame.CurFilePath[wnds.SelectedWindowIndex], 0);
            olv.WhenFileBeChangedInFolder(frame.CurFilePath[wnds.SelectedWindowIndex]);  
            string[][] arr2 = null;
            switch (wnds.SelectedWindowIndex)
            {
                case 0: arr2 = Measured_output1.ToArray(); break;
                case 1: arr2 = Measured_output2.ToArray(); break;
                case 2: arr2 = Measured_output3.ToArray(); break;
                case 3: arr2 = Measured_output4.ToArray(); break;
            }
            // Any failure outside the save step, ToExcel included, shows message 43.
            try
            {//msexcel
                System.Windows.Forms.SaveFileDialog LHSaveFileDialog = new System.Windows.Forms.SaveFileDialog();
                LHSaveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                LHSaveFileDialog.Filter = "*.xls|*.xls";
                LHSaveFileDialog.FilterIndex = 1;
                LHSaveFileDialog.Title = "Excel导出";
                if (LHSaveFileDialog.ShowDialog() != DialogResult.OK) return;

                object missing = System.Reflection.Missing.Value;
                string filename = LHSaveFileDialog.FileName;

                // ToExcel is opened before any text or picture is inserted. Dispose follows the
                // save attempt even when saving fails, because the inner catch handles that
                // failure.
                ToExcel excl = new ToExcel();
                excl.Open();
                string text1 = oLang.oReadLangFromIni("ExportText", "text1");//序号
                string text2 = oLang.oReadLangFromIni("ExportText", "text2");//项目
                string text3 = oLang.oReadLangFromIni("ExportText", "text3");//判读值
                // Row 1 holds the header from keys text1, text2 and text3, and data starts at row
                // 2.
                excl.InsertText("A1", 1, 1, text1);
                excl.InsertText("A1", 1, 2, text2);
                excl.InsertText("A1", 1, 3, text3);

                int m = 2;
                for (int r = 2; r < arr2.Length + 2; r++)
                {
                    if (arr2[r - 2][3] == "")
                    {
                        continue;
                    }
                    else
                    {
                        string _r3 = "";

                        // The columns are field 3, field 2, then fields 4 onward, each followed by
                        // a line break. For example, fields "12.5" and "mm" give "12.5\r\nmm\r\n",
                        // while the Word table joins them with nothing.
                        excl.InsertText("A1", m, 1, arr2[r - 2][3]);
                        excl.InsertText("A1", m, 2, arr2[r - 2][2]);
                        for (int i = 4; i < arr2[r - 2].Length; i++)
                        {
                            _r3 += arr2[r - 2][i] + "\r\n";
                        }
                        excl.InsertText("A1", m, 3, _r3);
                        m++;
                    }
                }

                //充回图
                string imagepath = null;
                // As in the Word export, a PDF is shown through a JPG of the window saved in the
                // temp folder under the PDF's name.
                if (Path.GetExtension(frame.CurFilePath[wnds.SelectedWindowIndex].ToLower()) == ".pdf")
                {
                    imagepath = System.IO.Path.GetTempPath() + Path.GetFileNameWithoutExtension(frame.CurFilePath[wnds.SelectedWindowIndex]) + ".jpg";
                    wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(imagepath, 0);//pdf 另存为jpg格式方便导出
                }
                else
                    imagepath = frame.CurFilePath[wnds.SelectedWindowIndex];
                // m is the first row after the data, and the picture is anchored two rows below it
                // in column B, with 300 and 200 passed as its size. Example: three written items
                // fill rows 2 to 4, m is 5, and the picture goes to B7, leaving rows 5 and 6
                // empty.
                int picr = m + 2;             
                excl.InsertPicture("B" + picr, imagepath,300,200);

                try
                {
                    excl.SaveFile(filename);
                    // The workbook is shown only after SaveFile returns, so a failed save skips
                    // showing it and gives message 41.
                    excl.DispPlayExcel();
                }
                catch { MsgFromIni2(41); } //文件保存失败，请关闭已经打开的文件
                excl.Dispose(); 
            }
            catch { MsgFromIni2(43); }//无法识别的表格文件格式，目前只支持xls，xlsx
        }

        /// <summary>
        /// Two-column form of the Excel export. The header comes from keys text2 and text3, each
        /// written item gives field 2 and the line-broken fields 4 onward, and the picture goes two
        /// rows below the data in column B.
        /// </summary>
        private void btDocOpenExcel_TalmeLix()
        {//msexcel
            if (string.IsNullOrEmpty(frame.CurFilePath[wnds.SelectedWindowIndex]))
            {
                MsgFromIni2(30);
                return;
            }
            wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(frame.CurFilePath[wnds.SelectedWindowIndex], 0);
            olv.WhenFileBeChangedInFolder(frame.CurFilePath[wnds.SelectedWindowIndex]);
            string[][] arr2 = null;
            switch (wnds.SelectedWindowIndex)
            {
                case 0: arr2 = Measured_output1.ToArray(); break;
                case 1: arr2 = Measured_output2.ToArray(); break;
                case 2: arr2 = Measured_output3.ToArray(); break;
                case 3: arr2 = Measured_output4.ToArray(); break;
            }
            try
            {//msexcel
                System.Windows.Forms.SaveFileDialog LHSaveFileDialog = new System.Windows.Forms.SaveFileDialog();
                LHSaveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                LHSaveFileDialog.Filter = "*.xls|*.xls";
                LHSaveFileDialog.FilterIndex = 1;
                LHSaveFileDialog.Title = "Excel导出";
                if (LHSaveFileDialog.ShowDialog() != DialogResult.OK) return;

                object missing = System.Reflection.Missing.Value;
                string filename = LHSaveFileDialog.FileName;

                ToExcel excl = new ToExcel();
                excl.Open();
                // The variable names do not match the keys: text1 holds the text2 entry and text2
                // holds the text3 entry.
                string text1 = oLang.oReadLangFromIni("ExportText", "text2");//序号
                string text2 = oLang.oReadLangFromIni("ExportText", "text3");//项目
                excl.InsertText("A1", 1, 1, text1);
                excl.InsertText("A1", 1, 2, text2);

                int m = 2;
                for (int r = 2; r < arr2.Length + 2; r++)
                {
                    if (arr2[r - 2][3] == "")
                    {
                        continue;
                    }
                    else
                    {
                        string _r3 = "";
                        // Field 3 is only the skip test here and is not written. Column 1 takes
                        // field 2.
                        excl.InsertText("A1", m, 1, arr2[r - 2][2]);
                        for (int i = 4; i < arr2[r - 2].Length; i++)
                        {
                            _r3 += arr2[r - 2][i] + "\r\n";
                        }
                        excl.InsertText("A1", m, 2, _r3);
                        m++;
                    }
                }

                //充回图
                string imagepath = null;
                if (Path.GetExtension(frame.CurFilePath[wnds.SelectedWindowIndex].ToLower()) == ".pdf")
                {
                    imagepath = System.IO.Path.GetTempPath() + Path.GetFileNameWithoutExtension(frame.CurFilePath[wnds.SelectedWindowIndex]) + ".jpg";
                    wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(imagepath, 0);//pdf 另存为jpg格式方便导出
                }
                else
                    imagepath = frame.CurFilePath[wnds.SelectedWindowIndex];
                // Same placement as the three-column export: for example, two written items fill
                // rows 2 and 3, m is 4, and the picture anchors at B6.
                int picr = m + 2;
                excl.InsertPicture("B" + picr, imagepath, 300, 200);

                try
                {
                    excl.SaveFile(filename);
                    excl.DispPlayExcel();
                }
                catch { MsgFromIni2(41); } //文件保存失败，请关闭已经打开的文件
                excl.Dispose(); 
            }
            catch { MsgFromIni2(43); }//无法识别的表格文件格式，目前只支持xls，xlsx
        }
    }
}
