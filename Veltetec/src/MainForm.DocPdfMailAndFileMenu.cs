/*
 * Implements the document menu and toolbar actions for the main form: saving to PDF, starting an
 * external OCR program, mailing the current file, deleting it, dispatching toolbar selections,
 * switching the document list layout and running a timed slideshow. Most actions read the path
 * from frame.CurFilePath and the window from wnds.KoWindows using the same
 * wnds.SelectedWindowIndex, so those two collections are treated as parallel. After writing or
 * removing a file, several actions call olv so its list view matches the folder. The slideshow
 * state lives in showpictruePath, which DocSlideshow sets and the timer handler advances through
 * olv until no next path comes back.
 */
#region
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using AxKoDrawLib;
using Microsoft.Win32;
using Veltetec.oComponent;
using Veltetec.oTool;
using Veltetec.oTool.TheUpperToolbar;

#endregion

namespace Veltetec{
	public partial class MainForm : KoPaLayoutForm, IMessageFilter{
	#region
		/// <summary>
		/// Compares aspect ratios by cross-multiplying, which avoids floating-point division. If
		/// the target is relatively taller than the image, the width is kept, the height is shrunk
		/// and the result is centred vertically; otherwise the height is kept and the result is
		/// centred horizontally. Example: a 400x200 image in a 100x100 target gives 100*400 &gt;
		/// 100*200, so the height becomes 100*200/400 = 50 and Y moves down by (100-50)/2 = 25.
		/// Integer division truncates, and an image with zero width and zero height throws
		/// DivideByZeroException.
		/// </summary>
		public Rectangle ScaleToFit(Image image, Rectangle targetArea){
			var resultArea = new Rectangle(targetArea.Location, targetArea.Size);
			if (resultArea.Height*image.Width > resultArea.Width*image.Height){
				resultArea.Height = resultArea.Width*image.Height/image.Width;
				resultArea.Y += (targetArea.Height - resultArea.Height)/2;
			}
			else{
				resultArea.Width = resultArea.Height*image.Width/image.Height;
				resultArea.X += (targetArea.Width - resultArea.Width)/2;
			}
			return resultArea;
		}

		#region 文档-另存为PDF

		/// <summary>
		/// Writes the selected window's document to a user-chosen file through KoSaveFile with mode
		/// 0. An empty current path shows message 30 and returns.
		/// </summary>
		private void DocSaveAsPDF(){
			string fileName = frame.CurFilePath[wnds.SelectedWindowIndex];
			if (string.IsNullOrEmpty(fileName)){
				MsgFromIni2(30);
				return;
			}
			string ext1 = Path.GetExtension(fileName.ToLower());
			// Only .pdf, .avi and .mkv stop here. Because there is no default case, .jpg/.bmp/.png
			// and any unlisted extension all go on to the dialog.
			switch (ext1){
				case ".jpg":
				case ".bmp":
				case ".png":
					break;
				case ".pdf":
					MsgFromIni2(7);
					return;
				case ".avi":
				case ".mkv":
					MsgFromIni2(6);
					return;
			}
			string saveFileName = null;
			var saveFileDialog1 = new SaveFileDialog();
			saveFileDialog1.DefaultExt = "pdf";
			saveFileDialog1.Filter = "Pdf files (*.pdf)|*.pdf|All files|*.*";
			saveFileDialog1.InitialDirectory = frame.PDFSavePath;
			saveFileDialog1.RestoreDirectory = true; //保持Windows记住以前使用的文件夹位置。 

			if (saveFileDialog1.ShowDialog() == DialogResult.OK){
				// Path.Combine returns its second argument when that argument is rooted, and
				// GetFullPath always produces a rooted path, so saveFileName is simply the chosen
				// file.
				saveFileName = Path.Combine(frame.PDFSavePath, Path.GetFullPath(saveFileDialog1.FileName));
				// The list view is updated only when the file lands directly in PDFSavePath, which
				// is tested by exact string comparison. An overwritten file is reported as changed
				// and a new one is loaded into the list; saving anywhere else leaves the list
				// untouched.
				if (frame.PDFSavePath == Path.GetDirectoryName(saveFileDialog1.FileName)){
					if (File.Exists(saveFileName)){
						wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(saveFileName, 0);
						olv.WhenFileBeChangedInFolder(saveFileName);
					}
					else{
						wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(saveFileName, 0);
						olv.LoadDoc2ListView(saveFileName, IntPtr.Zero);
					}
				}
				else{
					wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(saveFileName, 0);
				}
			}
		}

		#endregion

		#region 文档-文本识别

		/// <summary>
		/// When the selected window has no file yet, the document is first saved under a name from
		/// a dialog. The stored path is then run through OCR.exe unless its extension is a video or
		/// PDF type.
		/// </summary>
		public void DocOCR(){
			if (string.IsNullOrEmpty(frame.CurFilePath[wnds.SelectedWindowIndex])){
				var dlg = new SaveFileDialog();
				string filter = "*.jpg|*.jpg|*.bmp|*.bmp|*.png|*.png|*.pdf|*.pdf";

				dlg.InitialDirectory = frame.PictureSavePath;
				dlg.Filter = filter;
				if (dlg.ShowDialog() == DialogResult.OK){
					// FilterIndex is 1-based, so 4 is the *.pdf entry; every other choice goes to
					// the picture folder.
					string direcroy = dlg.FilterIndex == 4 ? frame.PDFSavePath : frame.PictureSavePath;
					// Only the file name typed by the user is kept. The directory is replaced with
					// the configured folder for the chosen type.
					dlg.FileName = Path.Combine(direcroy, Path.GetFileName(dlg.FileName));
					// An existing file of that name is removed through olv before it is
					// overwritten, so the list does not keep a stale entry.
					if (File.Exists(dlg.FileName)){
						string filename1 = dlg.FileName;
						olv.DelteFilesFromFilePath(filename1);
					}
					wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(dlg.FileName, 0);
					// The directory was just set to one of these two folders, so this normally
					// holds, and the new path becomes the window's current file.
					if (Path.GetDirectoryName(dlg.FileName) == frame.PictureSavePath || Path.GetDirectoryName(dlg.FileName) == frame.PDFSavePath){
						olv.LoadDoc2ListView(dlg.FileName, IntPtr.Zero);
						frame.CurFilePath[wnds.SelectedWindowIndex] = dlg.FileName;
					}
				}
			}
			// The document is saved again so the external tool reads what is on screen. If the
			// dialog was cancelled, the path is still empty and the method returns below.
			wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(frame.CurFilePath[wnds.SelectedWindowIndex], 0);
			string filename = frame.CurFilePath[wnds.SelectedWindowIndex];
			if (string.IsNullOrEmpty(filename)){
				return;
			}
			// With HiddenOCR false, RunCmd starts OCR.exe in a visible window and leaves Param[3]
			// unquoted.
			HiddenOCR = false;
			switch (Path.GetExtension(filename).ToLower()){
				case ".avi":
				case ".pdf":
				case ".mkv":
					MsgFromIni2(33);
					return;
			}
			string langfile = frame.LangFileName;
			// The first element is passed unchanged as the first command-line token. It is
			// followed by the file, two "NO" flags and the language file name.
			var param = new[]{"bjdcbxl33-#3", filename, "NO", "NO", langfile};
			RunCmd(param);
		}

		/// <summary>
		/// Joins five parameters into one argument string: Param[0], then Param[1] in quotes, then
		/// Param[2], then Param[3] (quoted only when HiddenOCR is set), then Param[4]. Example:
		/// {"a", "C:\x y.jpg", "NO", "NO", "lang"} with HiddenOCR false gives a "C:\x y.jpg" NO NO
		/// lang. A shorter array, or a failure to start the program, ends in the catch and is shown
		/// in a message box. The started process is not waited on.
		/// </summary>
		public void RunCmd(string[] Param){
			try{
				var sb = new StringBuilder();
				sb.Append(Param[0]);
				sb.Append(" ");
				sb.Append("\"");
				sb.Append(Param[1]);
				sb.Append("\"");
				sb.Append(" ");
				sb.Append(Param[2]);
				sb.Append(" ");
				if (HiddenOCR){
					sb.Append("\"");
					sb.Append(Param[3]);
					sb.Append("\"");
					sb.Append(" ");
					sb.Append(Param[4]);
				}
				else{
					sb.Append(Param[3]);
					sb.Append(" ");
					sb.Append(Param[4]);
				}
				var p = new ProcessStartInfo();
				p.FileName = Application.StartupPath + "\\OCR\\OCR.exe";
				p.Arguments = sb.ToString();
				if (HiddenOCR){
					p.WindowStyle = ProcessWindowStyle.Hidden;
				}
				Process.Start(p);
			}
			catch (Exception e){
				MessageBox.Show(e.Message);
			}
		}

		#endregion

		#region 文档-发送邮件功能

		/// <summary>
		/// Saves unsaved edits and copies the file to the root of C:. If that fails, it copies to
		/// the common documents folder instead. It then starts the registered mailto handler with
		/// the copy attached and deletes the copy afterwards.
		/// </summary>
		private void SendEmail(){
			string strFileName = null;
			if (!string.IsNullOrEmpty(frame.CurFilePath[wnds.SelectedWindowIndex])){
				// A nonzero KoCheckModify is treated as unsaved changes, so the file on disk is
				// refreshed before it is copied.
				if (wnds.KoWindows[wnds.SelectedWindowIndex].KoCheckModify() != 0){
					wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(frame.CurFilePath[wnds.SelectedWindowIndex], 0);
					olv.WhenFileBeChangedInFolder(frame.CurFilePath[wnds.SelectedWindowIndex]);
				}
				strFileName = frame.CurFilePath[wnds.SelectedWindowIndex];
				string strTmpFileName = Path.GetFileName(strFileName);
				string strTmpFileExt = Path.GetExtension(strFileName);
				try{
					if (File.Exists(@"c:\" + strTmpFileName)){
						File.Delete(@"c:\" + strTmpFileName);
					}
					File.Copy(strFileName, @"c:\" + strTmpFileName, true);
					strFileName = @"c:\" + strTmpFileName;
				}
				catch{
					// 260 characters matches the Windows MAX_PATH buffer that
					// SHGetSpecialFolderPath expects. The last argument, when nonzero, asks the
					// shell to create the folder if it is missing.
					var path = new StringBuilder(260);
					SHGetSpecialFolderPath(IntPtr.Zero, path, CSIDL_COMMON_DOCUMENTS, 0x0001);
					string auPath = path + "\\" + strTmpFileName;
					// This second copy is outside any try block, so a failure here propagates out
					// of SendEmail.
					File.Copy(strFileName, auPath, true);
					strFileName = auPath;
				}
			}
			else{
				MsgFromIni2(30);
				return;
			}
			if (File.Exists(strFileName)){
				RegistryKey key = Registry.ClassesRoot.OpenSubKey(@"mailto\shell\open\command");
				if (key != null){
					// The mail handler command may carry arguments and quotes; a quoted leading
					// path is kept whole, otherwise the first space-separated token is kept as
					// the executable, with quotes removed.
					string toAdd = key.GetValue("").ToString() + " \"";
					// The space and quote appended just above make sure both IndexOf searches find
					// a match even for a bare command. Example: "C:\M\m.exe" /x %1 yields
					// C:\M\m.exe, and m.exe %1 yields m.exe.
					toAdd = toAdd.StartsWith("\"") ? toAdd.Substring(1, toAdd.IndexOf("\"", 1) - 1) : toAdd.Substring(0, toAdd.IndexOf(" "));
					toAdd = toAdd.Replace("\"", "");
					key.Close();
					try{
						Process proc2 = Process.Start(toAdd, "-c IPM.Note /a \"" + strFileName + "\"");
						// WaitForInputIdle and the one-second pause give the mail program time to
						// open the attachment before the temporary copy is deleted. If the handler
						// has no message loop, WaitForInputIdle throws, message 28 is shown and
						// the copy is left in place.
						proc2.WaitForInputIdle();
						Thread.Sleep(1000);
						File.Delete(strFileName);
					}
					catch{
						MsgFromIni2(28);
					}
				}
				else{
					MsgFromIni2(28);
				}
			}
		}

		#endregion

		#region 文档-删除功能

		private void DocDel(){
			// Reply 1 deletes the file, replies 2 and 3 cancel, and any other value does nothing.
			int ls_rc = MsgFromIni2(5);
			switch (ls_rc){
				case 2:
				case 3:
					return;
				case 1:
					string dFilePath = frame.CurFilePath[wnds.SelectedWindowIndex];
					// The next path is fetched before the file is removed from the list, while the
					// current entry can still be found there.
					string path = olv.GetNextFilePath(frame.CurFilePath[wnds.SelectedWindowIndex]);
					// Every one of the four windows showing the deleted file is moved to the next
					// file, or cleared if there is none, and its rotation is reset to 0.
					for (int i = 0; i < 4; i++){
						if (frame.CurFilePath[i] == dFilePath){
							if (!string.IsNullOrEmpty(path)){
								if (Application.ProductName == "JCAM"){
									wnds.KoWindows[i].KoSetParam(0x48, 0, 1);
								}
								else{
									wnds.KoWindows[i].KoSetParam(0x48, 0, 0);
								}
								wnds.KoWindows[i].KoNewDocument(path, -1);
								wnds.KoWindows[i].KoCanvasZoom(-1, 200);
								wnds.KoWindows[i].KoCenterCanvas(0);
								frame.CurFilePath[i] = path;
							}
							else{
								if (Application.ProductName == "JCAM"){
									wnds.KoWindows[i].KoSetParam(0x48, 0, 1);
								}
								else{
									wnds.KoWindows[i].KoSetParam(0x48, 0, 0);
								}
								wnds.KoWindows[i].KoNewDocument(string.Empty, -1);
								frame.CurFilePath[i] = string.Empty;
							}
							frame.rotateDegree[i] = 0;
						}
					}
					if (!string.IsNullOrEmpty(dFilePath)){
						olv.DelteFilesFromFilePath(dFilePath);
					}
					// Measurement lists are cleared only for the selected window index.
					switch (wnds.SelectedWindowIndex){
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
					DoctheLowerToolbar.TeRotate.Value = 0;
					// The handler is detached while the value is reset to 0, so the reset does not
					// fire VideoTeRotate1_ValueChaned, and is then attached again.
					DoctheLowerToolbar.VideoTeRotate1.TrackEditBarEx1.TrackValueChaned -= VideoTeRotate1_ValueChaned;
					DoctheLowerToolbar.VideoTeRotate1.TrackEditBarEx1.Value = 0;
					DoctheLowerToolbar.VideoTeRotate1.TrackEditBarEx1.TrackValueChaned += VideoTeRotate1_ValueChaned;
					break;
			}
		}

		#endregion

		#region 文档-编辑功能区

		/// <summary>
		/// Index 14 skips the first FindControl trio, but case 14 calls it anyway, and indexes 12
		/// and 13 call it twice. Indexes 0–11 map to the document methods. Indexes 12–14 apply
		/// entity operations 3, 2 and 7 to all windows, and 12 and 13 also switch them to function
		/// mode 6.
		/// </summary>
		private void DoctoolEdit_SelectedIndexChanged(object sender, EventArgs e){
			if (DoctoolEdit.SelectedIndex == 14){
			}
			else{
				FindControl(objectTool);
				FindControl(DocobjectTool);
				FindControl(tabPage);
			}
			switch (DoctoolEdit.SelectedIndex){
				case 0:
					DocNew();
					break;
				case 1:
					DocOpen();
					break;
				case 2:
					DocSave();
					break;
				case 3:
					DocSaveAs();
					break;
				case 4:
					DocCopy();
					break;
				case 5:
					DocCut();
					break;
				case 6:
					DocPaste();
					break;
				case 7:
					DocPrint();
					break;
				case 8:
					DocSaveAsPDF();
					break;
				case 9:
					DocOCR();
					break;
				case 10:
					SendEmail();
					break;
				case 11:
					DocDel();
					break;
				case 12:
					FindControl(objectTool);
					FindControl(DocobjectTool);
					FindControl(tabPage);
					foreach (AxKoDraw wnd in wnds.KoWindows){
						wnd.KoEntityOperate(3, 0);
						wnd.KoSetFunctionMode(6);
					}
					break;
				case 13:
					FindControl(objectTool);
					FindControl(DocobjectTool);
					FindControl(tabPage);
					foreach (AxKoDraw wnd in wnds.KoWindows){
						wnd.KoEntityOperate(2, 0);
						wnd.KoSetFunctionMode(6);
					}
					break;
				case 14:
					FindControl(objectTool);
					FindControl(DocobjectTool);
					FindControl(tabPage);
					foreach (AxKoDraw wnd in wnds.KoWindows){
						wnd.KoEntityOperate(7, 0);
					}
					break;
			}
		}

		#endregion

		#region 文档-画图功能区

		/// <summary>
		/// Indexes 0 and 3 reset all tools, mark their button and put every window in mode 1 or 6.
		/// Indexes 1 and 2 act only on the selected window, and indexes 4 and 5 act on all windows
		/// without changing the mode.
		/// </summary>
		private void DocobjectTool_SelectedIndexChanged(object sender, EventArgs e){
			switch (DocobjectTool.SelectedIndex){
				case 0:
					ReSetInitAlltools();
					((oButton)DocobjectTool.Bt0).Selected = true;

					t_selcet.Checked = true;
					foreach (AxKoDraw wnd in wnds.KoWindows){
						wnd.KoSetFunctionMode(1);
					}
					break;
				case 1:
					FindControl(objectTool);
					FindControl(DocobjectTool);
					FindControl(tabPage);
					wnds.KoWindows[wnds.SelectedWindowIndex].KoEntityOperate(0x10, 0);
					break;
				case 2:
					FindControl(objectTool);
					FindControl(DocobjectTool);
					FindControl(tabPage);
					wnds.KoWindows[wnds.SelectedWindowIndex].KoEntityOperate(0x11, 0);
					break;
				case 3:
					ReSetInitAlltools();
					((oButton)DocobjectTool.Bt3).Selected = true;

					t_draw.Checked = true;
					foreach (AxKoDraw wnd in wnds.KoWindows){
						wnd.KoSetFunctionMode(6);
					}
					break;
				case 4:
					FindControl(objectTool);
					FindControl(DocobjectTool);
					FindControl(tabPage);
					foreach (AxKoDraw wnd in wnds.KoWindows){
						wnd.KoEntityOperate(2, 0);
					}
					break;
				case 5:
					FindControl(objectTool);
					FindControl(DocobjectTool);
					FindControl(tabPage);
					foreach (AxKoDraw wnd in wnds.KoWindows){
						wnd.KoEntityOperate(3, 0);
					}
					break;
			}
		}

		#endregion

		#region 文档-按钮列表功能区

		/// <summary>
		/// Bt0 is the details toggle and Bt1 the large-icon toggle. When Bt0 is on and Bt1 is
		/// already on, only the view changes; otherwise the list is stretched to fill the area and
		/// the editing toolbars are hidden. Turning Bt0 off restores the saved splitter layout. Bt1
		/// is cleared at the end, so at most one toggle remains selected.
		/// </summary>
		private void DoclistViewDetails(){
			foreach (AxKoDraw wnd in wnds.KoWindows){
				wnd.KoSetFunctionMode(6);
			}
			if (((oButton)DoclistThumbnail.Bt0).Selected){
				spEx1.EnableDragSplitterLine = spEx2.EnableDragSplitterLine = spEx3.EnableDragSplitterLine = false;
				if (((oButton)DoclistThumbnail.Bt1).Selected){
					lvDoc.View = View.Details;
				}
				else{
					// The splitter values are saved only when the splitter is not already
					// collapsed, so a collapsed 0/0 state never overwrites the values needed for
					// restoring.
					if (spEx3.Panel1MinSize != 0 || spEx3.SplitterDistance != 0){
						frame.Before_spEx3_Panel1MinSize = spEx3.Panel1MinSize;
						frame.Before_spEx3_SplitterDistance = spEx3.SplitterDistance;
					}
					tabMacpictable1_Click(tabMacpic.Bttable1, null); //表格选择click
					spEx3.Panel1MinSize = 0;
					spEx3.SplitterDistance = 0;
					spEx3.Dock = DockStyle.Fill;
					TabPicMes.Dock = DockStyle.Fill;
					panelEx1.Visible = false;
					lvDoc.Dock = DockStyle.Fill;
					lvDoc.View = View.Details;
					lvDoc.SmallImageList.ImageSize = new Size(1, 1);
					DoctoolEdit.Visible = DoctheLowerToolbar.Visible = false;
				}
				SetToolEnabled_False();
			}
			else{
				spEx1.EnableDragSplitterLine = spEx2.EnableDragSplitterLine = spEx3.EnableDragSplitterLine = true;
				spEx3.Panel1MinSize = frame.Before_spEx3_Panel1MinSize;
				spEx3.SplitterDistance = frame.Before_spEx3_SplitterDistance;
				spEx3.Dock = DockStyle.Fill;
				TabPicMes.Dock = DockStyle.None;
				panelEx1.Visible = true;
				lvDoc.View = View.LargeIcon;
				lvDoc.SmallImageList.ImageSize = new Size(1, 1);
				DoctoolEdit.Visible = DoctheLowerToolbar.Visible = true;
				TabPicMes.Location = new Point(0, 0);
				TabPicMes.Width = panelEx2.Width;
				// The picture tab takes panelEx2's height minus panelEx3's, and panelEx3 sits
				// directly below it. For example, heights of 600 and 80 give a 520-high tab with
				// panelEx3 at y=520.
				TabPicMes.Height = panelEx2.Height - panelEx3.Height;
				panelEx3.Location = new Point(0, TabPicMes.Height);
				panelEx3.Width = panelEx2.Width;

				SetToolEnabled_True();
			}
			((oButton)DoclistThumbnail.Bt1).Selected = false;
		}

		/// <summary>
		/// Mirrors DoclistViewDetails with the roles of Bt0 and Bt1 swapped. The restore branch
		/// also ends in LargeIcon view, and Bt0 is cleared at the end.
		/// </summary>
		private void DoclistViewLargeIcon(){
			foreach (AxKoDraw wnd in wnds.KoWindows){
				wnd.KoSetFunctionMode(6);
			}
			if (((oButton)DoclistThumbnail.Bt1).Selected){
				spEx1.EnableDragSplitterLine = spEx2.EnableDragSplitterLine = spEx3.EnableDragSplitterLine = false;
				if (((oButton)DoclistThumbnail.Bt0).Selected){
					lvDoc.View = View.LargeIcon;
				}
				else{
					if (spEx3.Panel1MinSize != 0 || spEx3.SplitterDistance != 0){
						frame.Before_spEx3_Panel1MinSize = spEx3.Panel1MinSize;
						frame.Before_spEx3_SplitterDistance = spEx3.SplitterDistance;
					}
					tabMacpictable1_Click(tabMacpic.Bttable1, null); //表格选择click
					spEx3.Panel1MinSize = 0;
					spEx3.SplitterDistance = 0;
					spEx3.Dock = DockStyle.Fill;
					TabPicMes.Dock = DockStyle.Fill;
					panelEx1.Visible = false;
					lvDoc.Dock = DockStyle.Fill;
					lvDoc.View = View.LargeIcon;
					lvDoc.SmallImageList.ImageSize = new Size(1, 1);
					DoctoolEdit.Visible = DoctheLowerToolbar.Visible = false;
				}
				SetToolEnabled_False();
			}
			else{
				spEx1.EnableDragSplitterLine = spEx2.EnableDragSplitterLine = spEx3.EnableDragSplitterLine = true;
				spEx3.Panel1MinSize = frame.Before_spEx3_Panel1MinSize;
				spEx3.SplitterDistance = frame.Before_spEx3_SplitterDistance;
				spEx3.Dock = DockStyle.Fill;
				TabPicMes.Dock = DockStyle.None;
				panelEx1.Visible = true;
				lvDoc.View = View.LargeIcon;
				lvDoc.SmallImageList.ImageSize = new Size(1, 1);
				DoctoolEdit.Visible = DoctheLowerToolbar.Visible = true;
				TabPicMes.Location = new Point(0, 0);
				TabPicMes.Width = panelEx2.Width;
				TabPicMes.Height = panelEx2.Height - panelEx3.Height;
				panelEx3.Location = new Point(0, TabPicMes.Height);
				panelEx3.Width = panelEx2.Width;

				SetToolEnabled_True();
			}
			((oButton)DoclistThumbnail.Bt0).Selected = false;
		}

		#endregion

		#region 文档-幻灯片功能区

		private void DocSlideshow(){
			// Clearing a toggle before calling its method makes that method take its restore
			// branch, which leaves list mode before the slideshow starts.
			if (((oButton)DoclistThumbnail.Bt1).Selected || ((oButton)DoclistThumbnail.Bt0).Selected){
				if (((oButton)DoclistThumbnail.Bt0).Selected){
					((oButton)DoclistThumbnail.Bt0).Selected = false;
					DoclistViewDetails();
				}
				if (((oButton)DoclistThumbnail.Bt1).Selected){
					((oButton)DoclistThumbnail.Bt1).Selected = false;
					DoclistViewLargeIcon();
				}

				SetToolEnabled_True();
			}
			showpictruePath = olv.GetFirstFilePath();
			// With an empty list no path comes back and the timer is never enabled.
			if (!string.IsNullOrEmpty(showpictruePath)){
				// Removing the handler before adding it keeps exactly one subscription when the
				// slideshow is started repeatedly.
				timerSlideshow.Elapsed -= timerSlideshow_Tick;
				timerSlideshow.Elapsed += timerSlideshow_Tick;
				timerSlideshow.AutoReset = true;
				timerSlideshow.Enabled = true;
				// The window's own document is saved first because the timer loads other files
				// into this window and reloads frame.CurFilePath when it finishes.
				wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(frame.CurFilePath[wnds.SelectedWindowIndex], 0);
				wnds.KoWindows[wnds.SelectedWindowIndex].KoSetFullScreen(1);
				wnds.KoWindows[wnds.SelectedWindowIndex].KoCanvasZoom(-1, 200);
				wnds.KoWindows[wnds.SelectedWindowIndex].KoCenterCanvas(0);
			}
		}

		/// <summary>
		/// Each tick shows the current path and advances to the next one. Once the path is empty,
		/// the next tick leaves full screen, reloads the window's own file and stops the timer.
		/// </summary>
		private void timerSlideshow_Tick(object sender, EventArgs e){
			if (!string.IsNullOrEmpty(showpictruePath)){
				// The comparison is case-sensitive, so ".AVI" or ".RTF" would still be loaded.
				// Skipped files still advance the path below.
				if (Path.GetExtension(showpictruePath) != ".rtf" && Path.GetExtension(showpictruePath) != ".avi" &&
				    Path.GetExtension(showpictruePath) != ".mkv"){
					if (Application.ProductName == "JCAM"){
						wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(0x48, 0, 1);
					}
					else{
						wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(0x48, 0, 0);
					}
					wnds.KoWindows[wnds.SelectedWindowIndex].KoNewDocument(showpictruePath, -1);
					wnds.KoWindows[wnds.SelectedWindowIndex].KoCanvasZoom(-1, 200);
					wnds.KoWindows[wnds.SelectedWindowIndex].KoCenterCanvas(0);
				}
				showpictruePath = olv.GetNextFilePath(showpictruePath);
			}
			else{
				wnds.KoWindows[wnds.SelectedWindowIndex].KoSetFullScreen(0);
				if (Application.ProductName == "JCAM"){
					wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(0x48, 0, 1);
				}
				else{
					wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(0x48, 0, 0);
				}
				wnds.KoWindows[wnds.SelectedWindowIndex].KoNewDocument(frame.CurFilePath[wnds.SelectedWindowIndex], -1);
				wnds.KoWindows[wnds.SelectedWindowIndex].KoCanvasZoom(-1, 200);
				wnds.KoWindows[wnds.SelectedWindowIndex].KoCenterCanvas(0);
				showpictruePath = null;
				timerSlideshow.Enabled = false;
				timerSlideshow.Stop();
				timerSlideshow.Elapsed -= timerSlideshow_Tick;
			}
		}

		/// <summary>
		/// 右键菜单播放幻灯片
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mnRightPlay_Click(object sender, EventArgs e){
			// Start resumes from showpictruePath as left by the last tick, not from the first
			// file. Pause keeps the handler attached, so Play can continue from the same point.
			mnRightPause.Enabled = true;
			mnRightPlay.Enabled = false;
			timerSlideshow.Start();
		}

		/// <summary>
		/// 右键菜单暂停幻灯片
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mnRightPause_Click(object sender, EventArgs e){
			mnRightPause.Enabled = false;
			mnRightPlay.Enabled = true;
			timerSlideshow.Stop();
		}

		#endregion

		#region 打开文档功能区

		private void Menu1OpenFile_Click(object sender, EventArgs e){
			// These handlers call the same document methods as the edit toolbar, so both routes
			// behave alike.
			DocOpen();
		}

		private void btFileMenu1SavePicture_Click(object sender, EventArgs e){
			DocSave();
		}

		private void btFileMenu1SaveAs_Click(object sender, EventArgs e){
			DocSaveAs();
		}

		/// <summary>
		/// 另存为按钮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btFileMenu1PDF_Click(object sender, EventArgs e){
			DocSaveAsPDF();
		}

		#endregion

		#region PTZ透雾参数的按钮设置

		/// <summary>
		/// PTZ参数夹载按钮功能
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btInputVideoParam_Click(object sender, EventArgs e){
			// Nothing happens without a selected camera. The shared openFileDialog1 has its folder
			// and filter overwritten each time before the chosen .ini path is passed to
			// ReadParamFile.
			if (frame.SelectedCam == null)
				return;
			string filter = "*.ini|*.ini";
			openFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
			openFileDialog1.Filter = filter;
			if (openFileDialog1.ShowDialog() == DialogResult.OK){
				ReadParamFile(openFileDialog1.FileName.ToString());
			}
		}

		#endregion
	}
	#endregion
}
