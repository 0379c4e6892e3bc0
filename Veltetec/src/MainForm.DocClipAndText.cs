/*
 * Handles the document page's toolbar for MainForm: region clipping, clipboard capture, screenshot
 * tools, font, colour, cross-rule, line settings and layer order. Most handlers first test
 * tabBar.SelectedIndex; at 0 they forward to the matching insertFontPic handler, otherwise they
 * drive the AxKoDraw windows in wnds, addressing the active one through SelectedWindowIndex and
 * the parallel frame.CurFilePath array. Clipping builds a Clip form over the active window and
 * subscribes MainForm handlers that crop, save and reload the file list. Font and colour changes
 * are pushed to every window and, for several settings, also to MultipleScreen and the selected
 * camera's window.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO.Ports;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Security.Cryptography;
using System.Net.Security;
using System.Runtime.InteropServices;
using System.Net.Sockets;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Microsoft.Win32;
using UColor = System.Drawing.Color;
using Veltetec.oComponent;
using ZentatoType;
namespace Veltetec
{
	public partial class MainForm : KoPaLayoutForm, IMessageFilter
	{


		#region 文档和多屏对比

		private void DocBtClip_Click(object sender, EventArgs e)
		{
			// Tab 0 forwards to the insertFontPic clip button; every other tab clips the active
			// document window.
			if (tabBar.SelectedIndex == 0)
			{
				BtClip_Click(insertFontPic.BtClip, null);
			}
			else
			{
				// GetExtension returns null for a null path, which the IsNullOrEmpty test below
				// then catches. The comparison is case-sensitive, so only a lowercase ".pdf" gets
				// message 32.
				String ext = Path.GetExtension(frame.CurFilePath[wnds.SelectedWindowIndex]);//判断是不是pdf
				if (ext == ".pdf")
				{
					MsgFromIni2(32);
				}
				else
				{
					if (string.IsNullOrEmpty(frame.CurFilePath[wnds.SelectedWindowIndex]))
					{
						MsgFromIni2(30);
					}
					else
					{
						// Saving first and then telling the list view that the file changed means
						// the clip starts from what is on disk, not from stale content.
						wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(frame.CurFilePath[wnds.SelectedWindowIndex], 0); //保存最新的文件再用于截图
						olv.WhenFileBeChangedInFolder(frame.CurFilePath[wnds.SelectedWindowIndex]);
						
						// A non-zero rotation makes the code reload the document from its path and
						// reset the zoom. The zoom arguments depend on which ChangeScreen button
						// is selected: 100,-1 for Bt0, -2,200 for Bt1 and -1,200 for Bt2. If no
						// button is selected, no reload happens, but the trackbars are still
						// reset.
						if (DoctheLowerToolbar.TeRotate.Value != 0)
						{
							if (((oComponent.oButton)(DoctheLowerToolbar.ChangeScreen.Bt0)).Selected)
							{
								// Parameter 72 gets 1 under one specific product name and 0 under
								// any other. The same choice is repeated in each branch.
								if (Application.ProductName == "JCAM")
									wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(72, 0, 1);
								else
									wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(72, 0, 0);
								wnds.KoWindows[wnds.SelectedWindowIndex].KoNewDocument(frame.CurFilePath[wnds.SelectedWindowIndex], -1);
								wnds.KoWindows[wnds.SelectedWindowIndex].KoCanvasZoom(100, -1);
								wnds.KoWindows[wnds.SelectedWindowIndex].KoCenterCanvas(0);
							}
							else if (((oComponent.oButton)(DoctheLowerToolbar.ChangeScreen.Bt1)).Selected)
							{
								if (Application.ProductName == "JCAM")
									wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(72, 0, 1);
							    else
									wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(72, 0, 0);
								wnds.KoWindows[wnds.SelectedWindowIndex].KoNewDocument(frame.CurFilePath[wnds.SelectedWindowIndex], -1);
								wnds.KoWindows[wnds.SelectedWindowIndex].KoCanvasZoom(-2, 200);
								wnds.KoWindows[wnds.SelectedWindowIndex].KoCenterCanvas(0);
							}
							else if (((oComponent.oButton)(DoctheLowerToolbar.ChangeScreen.Bt2)).Selected)
							{
								if (Application.ProductName == "JCAM")
									wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(72, 0, 1);
								else
									wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(72, 0, 0);
								wnds.KoWindows[wnds.SelectedWindowIndex].KoNewDocument(frame.CurFilePath[wnds.SelectedWindowIndex], -1);
								wnds.KoWindows[wnds.SelectedWindowIndex].KoCanvasZoom(-1, 200);
								wnds.KoWindows[wnds.SelectedWindowIndex].KoCenterCanvas(0);
							}

							// The handler is detached while Value is forced back to 0, so the
							// reset does not run DocTeRotate_ValueChaned. The handler is
							// reattached afterwards for later user input.
							DoctheLowerToolbar.TeRotate.TrackValueChaned -= DocTeRotate_ValueChaned;
							DoctheLowerToolbar.TeRotate.Value = 0;
							DoctheLowerToolbar.TeRotate.TrackValueChaned += DocTeRotate_ValueChaned;


							// The video rotation trackbar is reset the same way, so both rotation
							// controls show 0 after the reload.
							DoctheLowerToolbar.VideoTeRotate1.TrackEditBarEx1.TrackValueChaned -= VideoTeRotate1_ValueChaned;
							DoctheLowerToolbar.VideoTeRotate1.TrackEditBarEx1.Value = 0;
							DoctheLowerToolbar.VideoTeRotate1.TrackEditBarEx1.TrackValueChaned += VideoTeRotate1_ValueChaned;
						}

						// The PtrToStructure(IntPtr, object) overload copies the unmanaged block
						// back into this existing rect instance.
						CRect rect = new CRect();
						IntPtr lpRect = Marshal.AllocHGlobal(Marshal.SizeOf(rect));
						Marshal.StructureToPtr(rect, lpRect, false);
						wnds.KoWindows[wnds.SelectedWindowIndex].KoGetParam(46, (int)lpRect);//获取控件尺寸
						Marshal.PtrToStructure(lpRect, rect);

						// Client coordinates from KoGetParam are shifted by the window's screen
						// origin. For example, an origin of (100,50) and a rect of left 10, top
						// 20, right 610, bottom 420 gives a screen rectangle at (110,70) that is
						// 600 by 400.
						Point RealLocation = ((Control)wnds.KoWindows[wnds.SelectedWindowIndex]).PointToScreen(new Point(0, 0));
						Rectangle SelectedRect = new Rectangle(RealLocation.X + rect.left, RealLocation.Y + rect.top, rect.right - rect.left, rect.bottom - rect.top);

						// capForm is a MainForm field shared by the OK, save and draw handlers
						// below. Each click here replaces it with a new Clip and subscribes fresh
						// handlers.
						capForm = new Clip(frame.CurFilePath[wnds.SelectedWindowIndex], SelectedRect);
						capForm.DrawSelectedRectOk += new EventHandler(capForm_DrawSelectedRectOk);
						capForm.OKClick += new EventHandler(capForm_OKClick);
						capForm.SaveClick += new EventHandler(capForm_DocSaveClick);
						capForm.DefaultDir = frame.PictureSavePath;

						capForm.tbtnClose.ToolTipText = oLang.oReadLangFromIni("MainForm", "ToolTipText_tbtnClose");
						capForm.tbtnSave.ToolTipText = oLang.oReadLangFromIni("MainForm", "ToolTipText_tbtnSave");
						capForm.tbtnOK.ToolTipText = oLang.oReadLangFromIni("MainForm", "ToolTipText_tbtnOK");
						capForm.Show();
					}
				}
			}
		}
		/// <summary>
		/// Runs when the clip form's OK is pressed: crops the active window to the selection and
		/// saves the result under a timestamp name in the picture folder.
		/// </summary>
		private void capForm_OKClick(object sender, EventArgs e)
		{
			string snapFileName = null; string snapFileFullName = null;

			// The name is a 14-digit year-to-second timestamp, so two clips in the same second
			// produce the same file name.
			string ScreenshotName = DateTime.Now.ToString("yyyyMMddHHmmss");
			if (frame.SelectedCam != null)
			{
				// The extension comes from the selected camera's SnapFileType; with no camera
				// selected, ".jpg" is used.
				snapFileName = ScreenshotName + frame.SelectedCam.SnapFileType;
				snapFileFullName = System.IO.Path.Combine(frame.PictureSavePath, snapFileName);
			}


			else
			{
				snapFileName = ScreenshotName + ".jpg";
				snapFileFullName = System.IO.Path.Combine(frame.PictureSavePath, snapFileName);
			}

			// Width and height are passed through Math.Abs because a selection dragged up or left
			// can have negative size. X and Y are passed unchanged.
			wnds.KoWindows[wnds.SelectedWindowIndex].KoCrop(capForm.RectSelected.X, capForm.RectSelected.Y, Math.Abs(capForm.RectSelected.Width), Math.Abs(capForm.RectSelected.Height));
			wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(snapFileFullName, 0);
			wnds.KoWindows[wnds.SelectedWindowIndex].KoCanvasZoom(-1, 200);
			olv.LoadDoc2ListView(snapFileFullName, System.IntPtr.Zero);
			// Pointing CurFilePath at the saved crop makes later operations on this window use the
			// cropped file.
			frame.CurFilePath[wnds.SelectedWindowIndex] = snapFileFullName;

			// Unsubscribing makes this a one-shot handler for the current capForm.
			capForm.OKClick -= capForm_OKClick;

		}
		/// <summary>
		/// Performs the same crop, save, list reload and path update as capForm_OKClick, but is
		/// called directly rather than through the event.
		/// </summary>
		private void ClipOKClick()
		{
			string snapFileName = null; string snapFileFullName = null;

			string ScreenshotName = DateTime.Now.ToString("yyyyMMddHHmmss");
			if (frame.SelectedCam != null)
			{
				snapFileName = ScreenshotName + frame.SelectedCam.SnapFileType;
				snapFileFullName = System.IO.Path.Combine(frame.PictureSavePath, snapFileName);
			}
			else
			{
				snapFileName = ScreenshotName + ".jpg";
				snapFileFullName = System.IO.Path.Combine(frame.PictureSavePath, snapFileName);
			}

			wnds.KoWindows[wnds.SelectedWindowIndex].KoCrop(capForm.RectSelected.X, capForm.RectSelected.Y, Math.Abs(capForm.RectSelected.Width), Math.Abs(capForm.RectSelected.Height));
			wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(snapFileFullName, 0);
			wnds.KoWindows[wnds.SelectedWindowIndex].KoCanvasZoom(-1, 200);
			olv.LoadDoc2ListView(snapFileFullName, System.IntPtr.Zero);
			frame.CurFilePath[wnds.SelectedWindowIndex] = snapFileFullName;
			// Detaches capForm_OKClick so the event cannot repeat the crop already done here.
			capForm.OKClick -= capForm_OKClick;
		}
		/// <summary>
		/// Its only effect is to remove itself, so the subscription runs at most once per capForm.
		/// </summary>
		private void capForm_DrawSelectedRectOk(object sender, EventArgs e)
		{
			capForm.DrawSelectedRectOk -= capForm_DrawSelectedRectOk;
		}
		/// <summary>
		/// Forwards to the public capForm_DocSaveAs so the save path can also run without the
		/// event.
		/// </summary>
		private void capForm_DocSaveClick(object sender, EventArgs e)
		{
			capForm_DocSaveAs();
		}
		//保存截图
		public void capForm_DocSaveAs()
		{
			// NewFilePath stays null unless the user confirms with a non-blank name. The
			// list-refresh step below relies on that null.
			string NewFilePath = null;
			SaveFileDialog Sd = new SaveFileDialog();
			string FilterStr = "*.jpg|*.jpg|*.bmp|*.bmp|*.png|*.png";
			// PDF documents start the dialog in the PDF folder; any other file starts in the
			// picture folder.
			Sd.InitialDirectory = (Path.GetExtension(frame.CurFilePath[wnds.SelectedWindowIndex]) == ".pdf") ? frame.PDFSavePath : frame.PictureSavePath;//PDF文件
			Sd.Filter = FilterStr;
			Sd.FilterIndex = (Path.GetExtension(frame.CurFilePath[wnds.SelectedWindowIndex]) == ".pdf") ? 4 : 1;
			Sd.FileName = Path.GetFileNameWithoutExtension(frame.CurFilePath[wnds.SelectedWindowIndex]);
			DialogResult result = Sd.ShowDialog();
			if (result == DialogResult.OK)
			{
				if (Sd.FileName.Trim() == "") return;
				NewFilePath = Sd.FileName;
				// While the chosen name exists, "_1" is appended before the extension. For
				// example, a.jpg becomes a_1.jpg, then a_1_1.jpg if that also exists.
				for (int i = 1; File.Exists(NewFilePath); i++)
				{
					String Dir = Path.GetDirectoryName(NewFilePath);
					NewFilePath = Path.GetFileNameWithoutExtension(NewFilePath) + "_1" + Path.GetExtension(NewFilePath);
					NewFilePath = Path.Combine(Dir, NewFilePath);
				}
				// KoCrop2 receives the target path and writes the crop there. Unlike the OK path,
				// this leaves CurFilePath unchanged.
				wnds.KoWindows[wnds.SelectedWindowIndex].KoCrop2(capForm.RectSelected.X, capForm.RectSelected.Y, Math.Abs(capForm.RectSelected.Width), Math.Abs(capForm.RectSelected.Height), NewFilePath);//Zoom2控件截图方法  
			}
			Sd.Dispose();
			// The clip form is closed whether the dialog was confirmed or cancelled. A blank name,
			// however, returns earlier and skips this step.
			capForm.Close();

			if (NewFilePath != null)
			{
				// The list view is reloaded only when the file landed in the picture folder.
				// ToLower on both sides makes the folder comparison ignore case.
				if (Path.GetDirectoryName(NewFilePath).ToLower() == this.frame.PictureSavePath.ToLower())
					this.olv.LoadDoc2ListView(NewFilePath, IntPtr.Zero);
			}
			capForm.SaveClick -= capForm_DocSaveClick;
		}
		/// <summary>
		/// Captures to the clipboard. Outside tab 0, a Clip with no path or rectangle is shown and
		/// only the save event is wired, so OK is not handled here.
		/// </summary>
		private void DocBtToClipBoard_Click(object sender, EventArgs e)
		{
			if (tabBar.SelectedIndex == 0)
			{
				BtToClipBoard_Click(insertFontPic.BtToClipBoard, null);
			}
			else
			{
				capForm = new Clip();
				capForm.SaveClick += new EventHandler(capForm_DocSaveClick);

				capForm.tbtnClose.ToolTipText = oLang.oReadLangFromIni("MainForm", "ToolTipText_tbtnClose");
				capForm.tbtnSave.ToolTipText = oLang.oReadLangFromIni("MainForm", "ToolTipText_tbtnSave");
				capForm.tbtnOK.ToolTipText = oLang.oReadLangFromIni("MainForm", "ToolTipText_tbtnOK");
				capForm.Show();
			}
		}
		/// <summary>
		/// The four screenshot handlers differ only in the KoUseTool number: 12, 10, 9 and 11.
		/// </summary>
		private void DocBtScreenShots1_Click(object sender, EventArgs e)
		{
			ReSetInitAlltools();
			if (tabBar.SelectedIndex == 0)
			{
				BtScreenShots1_Click(insertFontPic.BtScreenShots1, null);
			}
			else
			{
				// With CkCapHide checked, the form is hidden and the UI thread sleeps 300 ms,
				// giving the form time to disappear before the capture tool starts.
				if (DocinsertFontPic.CkCapHide.Checked)
				{
					this.Hide();
					Thread.Sleep(300);
				}
				// When the form stays visible, AutoMouseLeftDown is called at the current cursor
				// position.
				if (!DocinsertFontPic.CkCapHide.Checked) AutoMouseLeftDown(MousePosition.X, MousePosition.Y);
				wnds.KoWindows[wnds.SelectedWindowIndex].KoUseTool(12);
				// Function mode 6 is set after the tool is chosen.
				wnds.KoWindows[wnds.SelectedWindowIndex].KoSetFunctionMode(6);

				if (DocinsertFontPic.CkCapHide.Checked)
				{
					this.Show();
					Thread.Sleep(300);
				}
			}
		}
		private void DocBtScreenShots2_Click(object sender, EventArgs e)
		{
			ReSetInitAlltools();
			if (tabBar.SelectedIndex == 0)
			{
				BtScreenShots2_Click(insertFontPic.BtScreenShots2, null);
			}
			else
			{
				if (DocinsertFontPic.CkCapHide.Checked)
				{
					this.Hide();
					Thread.Sleep(300);
				}
				if (!DocinsertFontPic.CkCapHide.Checked) AutoMouseLeftDown(MousePosition.X, MousePosition.Y);
				wnds.KoWindows[wnds.SelectedWindowIndex].KoUseTool(10);
				wnds.KoWindows[wnds.SelectedWindowIndex].KoSetFunctionMode(6);
				if (DocinsertFontPic.CkCapHide.Checked)
				{
					this.Show();
					Thread.Sleep(300);
				}
			}
		}
		private void DocBtScreenShots3_Click(object sender, EventArgs e)
		{
			ReSetInitAlltools();
			if (tabBar.SelectedIndex == 0)
			{
				BtScreenShots3_Click(insertFontPic.BtScreenShots3, null);
			}
			else
			{
				if (DocinsertFontPic.CkCapHide.Checked)
				{
					this.Hide();
					Thread.Sleep(300);
				}
				if (!DocinsertFontPic.CkCapHide.Checked) AutoMouseLeftDown(MousePosition.X, MousePosition.Y);
				wnds.KoWindows[wnds.SelectedWindowIndex].KoUseTool(9);
				wnds.KoWindows[wnds.SelectedWindowIndex].KoSetFunctionMode(6);

				if (DocinsertFontPic.CkCapHide.Checked)
				{
					this.Show();
					Thread.Sleep(300);
				}
			}
		}
		private void DocBtScreenShots4_Click(object sender, EventArgs e)
		{
			ReSetInitAlltools();
			if (tabBar.SelectedIndex == 0)
			{
				BtScreenShots4_Click(insertFontPic.BtScreenShots4, null);
			}
			else
			{
				if (DocinsertFontPic.CkCapHide.Checked)
				{
					this.Hide();
					Thread.Sleep(300);
				}
				if (!DocinsertFontPic.CkCapHide.Checked) AutoMouseLeftDown(MousePosition.X, MousePosition.Y);
				wnds.KoWindows[wnds.SelectedWindowIndex].KoUseTool(11);
				wnds.KoWindows[wnds.SelectedWindowIndex].KoSetFunctionMode(6);

				if (DocinsertFontPic.CkCapHide.Checked)
				{
					this.Show();
					Thread.Sleep(300);
				}
			}
		}
		/// <summary>
		/// Copies this checkbox's state to insertFontPic's checkbox, so both pages share one
		/// hide-on-capture setting.
		/// </summary>
		private void DocinsertFontPic_CkCapHide_CheckedChanged(object sender, EventArgs e)
		{
			insertFontPic.CkCapHide.Checked = DocinsertFontPic.CkCapHide.Checked;
		}
		private void DocFontColorSet_ColorChanged(object sender, EventArgs e)
		{
			//同时设置颜色
			AllColor_SetValue(sender);
		}
		/// <summary>
		/// Applies the font chosen in fontDialog1, together with the cross-rule transparency and
		/// colour, to every document window, MultipleScreen and, if present, the selected camera's
		/// window.
		/// </summary>
		private void CrossRuleFontSize_SetValue(object sender)
		{
			//文档
			LOGFONT LogFont = new LOGFONT();
			m_localFont = fontDialog1.Font;                     // 从对话框中获取字体数据
			// The font is converted to a LOGFONT and copied into unmanaged memory. The pointer is
			// passed as an int, so IntPtr.ToInt32 throws OverflowException if the address does not
			// fit in 32 bits.
			m_localFont.ToLogFont(LogFont);
			IntPtr localLogFont = Marshal.AllocHGlobal(Marshal.SizeOf(LogFont));
			Marshal.StructureToPtr(LogFont, localLogFont, false);
			wnds.KoWindows[wnds.SelectedWindowIndex].KoSetCrossRuleFont(localLogFont.ToInt32());
			// The block is freed as soon as the call returns, so it is only valid during that
			// call.
			Marshal.FreeHGlobal(localLogFont);
			SaveCrossRuleFontSize = (int)(m_localFont.Size);
			double transparency = DoccrossRulesetting.TeCrossRuleParent.Value;//透明度设置
			// A slider value v becomes (1 - v/100) * 255 and is truncated by the int cast. For
			// example, 0 gives 255, 20 gives 204 and 33 gives 170.
			transparency = (1.00 - transparency / 100) * 255;
			// The same selected colour is passed for both colour arguments.
			wnds.KoWindows[wnds.SelectedWindowIndex].KoSetCrossRuleParam((int)transparency, (int)GetCustomColor(DoccrossRulesetting.ccColor.SelectedColor), (int)GetCustomColor(DoccrossRulesetting.ccColor.SelectedColor), SaveCrossRuleFontSize);

			// The loop includes the selected window again, so it receives the parameters twice.
			foreach (AxKoDrawLib.AxKoDraw KoWnd in wnds.KoWindows)
			{
				KoWnd.KoSetCrossRuleParam((int)transparency, (int)GetCustomColor(DoccrossRulesetting.ccColor.SelectedColor), (int)GetCustomColor(DoccrossRulesetting.ccColor.SelectedColor), SaveCrossRuleFontSize);
			}



			//多屏对比
			m_localFont = fontDialog1.Font;                     // 从对话框中获取字体数据
			m_localFont.ToLogFont(LogFont);
			localLogFont = Marshal.AllocHGlobal(Marshal.SizeOf(LogFont));
			Marshal.StructureToPtr(LogFont, localLogFont, false);
			MultipleScreen.KoSetCrossRuleFont(localLogFont.ToInt32());
			Marshal.FreeHGlobal(localLogFont);
			SaveCrossRuleFontSize = (int)(m_localFont.Size);
			transparency = DoccrossRulesetting.TeCrossRuleParent.Value;//透明度设置
			transparency = (1.00 - transparency / 100) * 255;
			MultipleScreen.KoSetCrossRuleParam((int)transparency, (int)GetCustomColor(DoccrossRulesetting.ccColor.SelectedColor), (int)GetCustomColor(DoccrossRulesetting.ccColor.SelectedColor), SaveCrossRuleFontSize);


			//视频模块
			if (frame.SelectedCam != null)
			{
				if (frame.SelectedCam.KoWnd != null)
				{
					m_localFont = fontDialog1.Font;                     // 从对话框中获取字体数据
					m_localFont.ToLogFont(LogFont);
					localLogFont = Marshal.AllocHGlobal(Marshal.SizeOf(LogFont));
					Marshal.StructureToPtr(LogFont, localLogFont, false);
					frame.SelectedCam.KoWnd.KoSetCrossRuleFont(localLogFont.ToInt32());
					Marshal.FreeHGlobal(localLogFont);
					SaveCrossRuleFontSize = (int)(m_localFont.Size);
					transparency = DoccrossRulesetting.TeCrossRuleParent.Value;//透明度设置
					transparency = (1.00 - transparency / 100) * 255;
					frame.SelectedCam.KoWnd.KoSetCrossRuleParam((int)transparency, (int)GetCustomColor(DoccrossRulesetting.ccColor.SelectedColor), (int)GetCustomColor(DoccrossRulesetting.ccColor.SelectedColor), SaveCrossRuleFontSize);

				}
			}
		}
		/// <summary>
		/// Pushes fontDialog1's font to every document window, MultipleScreen and the selected
		/// camera's window. It also records the font in SaveDocFontSize and, for the camera, in
		/// SaveVideoFontSize.
		/// </summary>
		private void AllFontSize_SetValue(object sender)
		{
			LOGFONT LogFont = new LOGFONT();
			m_localFont = fontDialog1.Font;                     // 从对话框中获取字体数据
            
			m_localFont.ToLogFont(LogFont);
			IntPtr localLogFont = Marshal.AllocHGlobal(Marshal.SizeOf(LogFont));


			m_localFont = fontDialog1.Font;                     // 从对话框中获取字体数据
			SaveDocFontSize = fontDialog1.Font;
			m_localFont.ToLogFont(LogFont);

			localLogFont = Marshal.AllocHGlobal(Marshal.SizeOf(LogFont));
			Marshal.StructureToPtr(LogFont, localLogFont, false);
			// Each document window receives the LOGFONT pointer through parameters 6, 43 and 66,
			// and also as selected-entity parameter 6.
			foreach (AxKoDrawLib.AxKoDraw KoWnd in wnds.KoWindows)
			{
				KoWnd.KoSetParam(6, 0, localLogFont.ToInt32());
				KoWnd.KoSetParam(43, 1, localLogFont.ToInt32());
				KoWnd.KoSetParam(66, 0, localLogFont.ToInt32());
				KoWnd.KoSetSelectedEntityParam(6, localLogFont.ToInt32(), 0);
			}
			// MultipleScreen receives parameters 6 and 43 and the selected-entity setting, but not
			// parameter 66.
			MultipleScreen.KoSetParam(6, 0, localLogFont.ToInt32());
			MultipleScreen.KoSetParam(43, 1, localLogFont.ToInt32());
			MultipleScreen.KoSetSelectedEntityParam(6, localLogFont.ToInt32(), 0);

			Marshal.FreeHGlobal(localLogFont);
			if (frame.SelectedCam != null)
			{
				if (frame.SelectedCam.KoWnd != null)
				{
					m_localFont = fontDialog1.Font;                     // 从对话框中获取字体数据
					SaveVideoFontSize = fontDialog1.Font;
					m_localFont.ToLogFont(LogFont);
					localLogFont = Marshal.AllocHGlobal(Marshal.SizeOf(LogFont));
					Marshal.StructureToPtr(LogFont, localLogFont, false);
					frame.SelectedCam.KoWnd.KoSetParam(6, 0, localLogFont.ToInt32());
					frame.SelectedCam.KoWnd.KoSetParam(43, 1, localLogFont.ToInt32());
					frame.SelectedCam.KoWnd.KoSetParam(66, 0, localLogFont.ToInt32());
					frame.SelectedCam.KoWnd.KoSetSelectedEntityParam(6, localLogFont.ToInt32(), 0);
					Marshal.FreeHGlobal(localLogFont);
				}

			}
		}
		private void DocinsertFontPic_BtSetFontSize_MouseEnter(object sender, EventArgs e)
		{
		}
		private void DocinsertFontPic_BtSetFontSize_MouseLeave(object sender, EventArgs e)
		{
		}
		/// <summary>
		/// Seeds the font dialog with the active window's current font, read through KoGetFont(6).
		/// On OK, the chosen font is applied everywhere and the button images are set.
		/// </summary>
		private void DocBtSetFontSize_Click(object sender, EventArgs e)
		{
			LOGFONT LogFont = new LOGFONT();
			IntPtr localLogFont = Marshal.AllocHGlobal(Marshal.SizeOf(LogFont));
			Marshal.StructureToPtr(LogFont, localLogFont, false);
			wnds.KoWindows[wnds.SelectedWindowIndex].KoGetFont(6, localLogFont.ToInt32());
			// The LOGFONT is copied back before the memory is freed; ToFont then builds the
			// managed Font shown in the dialog.
			Marshal.PtrToStructure(localLogFont, LogFont);
			Marshal.FreeHGlobal(localLogFont);
			System.Drawing.Font LocalFont = LogFont.ToFont();
			fontDialog1.Font = LocalFont;
			if (fontDialog1.ShowDialog() == DialogResult.OK)
			{
				AllFontSize_SetValue(fontDialog1);
				string PreString = @"oTool.Resources.Pixit_Pro.InsertFontPic.";
				((oComponent.oButton)DocinsertFontPic.BtSetFontSize).ImageDefault = oTool.Rs.GetEmbeddedResourceImage(PreString + @"设置字体.png");
				((oComponent.oButton)DocinsertFontPic.BtSetFontSize).ImageOver = oTool.Rs.GetEmbeddedResourceImage(PreString + @"设置字体.png");
				DocinsertFontPic.Refresh();
			}
		}
		/// <summary>
		/// Inserts an image file into the active document window at position 0,0 with a third
		/// argument of 70.
		/// </summary>
		private void DocBtInsertPic_Click(object sender, EventArgs e)
		{
			ReSetInitAlltools();
			if (tabBar.SelectedIndex == 0)
			{
				BtInsertPic_Click(insertFontPic.BtInsertPic, null);
				ReSetInitAlltools();
			}
			else
			{
				string FilterStr = "*.bmp;*.jpg;*.png|*.bmp;*.jpg;*.png|*.bmp|*.bmp|*.jpg|*.jpg|*.png|*.png";
				openFileDialog1.Filter = FilterStr;
				openFileDialog1.FileName = "";
				if (openFileDialog1.ShowDialog() == DialogResult.OK)
				{
					wnds.KoWindows[wnds.SelectedWindowIndex].KoInsertImage(openFileDialog1.FileName, 0, 0, 70);//Zoom8控件图片插入方法InsertImage
				}
				// Function mode 6 is restored whether or not an image was chosen.
				wnds.KoWindows[wnds.SelectedWindowIndex].KoSetFunctionMode(6);
			}
		}
		/// <summary>
		/// The insert-font button is marked selected before the tab test, so it shows as active on
		/// both paths.
		/// </summary>
		private void DocBtInsertFont_Click(object sender, EventArgs e)
		{
			ReSetInitAlltools();
			((oComponent.oButton)DocinsertFontPic.BtInsertFont).Selected = true;
			if (tabBar.SelectedIndex == 0)//文档截图
			{
				BtInsertFont_Click(insertFontPic.BtInsertFont, null);
			}
			else
			{
				// Every window is switched to function mode 0 with entity type 9, so text can be
				// placed in whichever window the user clicks next.
				foreach (AxKoDrawLib.AxKoDraw KoWnd in wnds.KoWindows)
				{
					KoWnd.KoSetFunctionMode(0);
					KoWnd.KoSetEntityType(9);

				}
			}

		}
		private void DocBtuplayer_Click(object sender, System.EventArgs e)
		{
			// Each window raises the selected entity with operation 16, or lowers it with operation
			// 17. Function mode 6 is then restored.
			FindControl(objectTool);
			FindControl(DocobjectTool);
			FindControl(tabPage);
			foreach (AxKoDrawLib.AxKoDraw KoWnd in wnds.KoWindows)
			{
				KoWnd.KoEntityOperate(16, 0);
				KoWnd.KoSetFunctionMode(6);
			}
		}
		/// <summary>
		/// Mirrors DocBtuplayer_Click but sends operation 17 to every window.
		/// </summary>
		private void DocBtdownlayer_Click(object sender, System.EventArgs e)
		{
			FindControl(objectTool);
			FindControl(DocobjectTool);
			FindControl(tabPage);
			foreach (AxKoDrawLib.AxKoDraw KoWnd in wnds.KoWindows)
			{
				KoWnd.KoEntityOperate(17, 0);
				KoWnd.KoSetFunctionMode(6);
			}
		}
		/// <summary>
		/// Converts an ARGB colour to 0x00BBGGRR order with alpha dropped. For example, R=0x12,
		/// G=0x34, B=0x56 gives 0x563412.
		/// </summary>
		private uint DocGetCustomColor(System.Drawing.Color color)
		{
			int iColor = color.ToArgb();
			int blue = iColor & 0xff;
			iColor >>= 8;
			int g = iColor & 0xff;
			iColor >>= 8;
			int r = iColor & 0xff;
			return Convert.ToUInt32(blue << 16 | (g << 8) | (r));
		}

		private void DocmeasuresetccColor_ColorChanged(object sender, EventArgs e)
		{
			//同时设置颜色
			AllColor_SetValue(sender);
		}

		private void DocdrawsetccColor_ColorChanged(object sender, EventArgs e)
		{
			//同时设置颜色
			AllColor_SetValue(sender);
		}

		/// <summary>
		/// If KodarwParam is argSetBackColor, the arguments become (argSetForeColor,
		/// argSetBackColor). Otherwise they are (KodarwParam, argSetForeColor).
		/// </summary>
		private void DocKoColorPicker_ColorChanged(object sender, EventArgs e)
		{

			EDrawArgument colorIndex = KodarwParam;
			EDrawArgument setIndex = EDrawArgument.argSetForeColor;
			if (KodarwParam == EDrawArgument.argSetBackColor)
			{
				colorIndex = EDrawArgument.argSetForeColor;
				setIndex = EDrawArgument.argSetBackColor;
			}
			foreach (AxKoDrawLib.AxKoDraw KoWnd in wnds.KoWindows)
			{
				KoWnd.KoSetParam((int)colorIndex, (int)setIndex, (int)GetCustomColor(Docdrawsetting.KoColorPicker.SelectedRGBColor));
				// DocTeLineParentValue runs once for each window inside this loop.
				DocTeLineParentValue();
			}
			#region 此处一定要按原来的方法开设置
			// Parameter 0 gets the colour from DocGetCustomColor, while parameters 24 to 28 below
			// use GetCustomColor.
			int ColorNowArg = (int)DocGetCustomColor(Docdrawsetting.KoColorPicker.SelectedRGBColor);
			foreach (AxKoDrawLib.AxKoDraw KoWnd in wnds.KoWindows)
			{
				KoWnd.KoSetParam(38, 0, 1);
				KoWnd.KoSetParam(0, 0, ColorNowArg);
			}

			foreach (AxKoDrawLib.AxKoDraw KoWnd in wnds.KoWindows)
			{
				KoWnd.KoSetParam(25, 1, (int)GetCustomColor(Docdrawsetting.KoColorPicker.SelectedRGBColor));
				KoWnd.KoSetParam(24, 1, (int)GetCustomColor(Docdrawsetting.KoColorPicker.SelectedRGBColor));
				KoWnd.KoSetParam(27, 1, (int)GetCustomColor(Docdrawsetting.KoColorPicker.SelectedRGBColor));
				KoWnd.KoSetParam(26, 1, (int)GetCustomColor(Docdrawsetting.KoColorPicker.SelectedRGBColor));
				KoWnd.KoSetParam(28, 1, (int)GetCustomColor(Docdrawsetting.KoColorPicker.SelectedRGBColor));
			}
			#endregion
		}

		private void DocBtInsterTable_Click(object sender, EventArgs e)
		{
			foreach (AxKoDrawLib.AxKoDraw KoWnd in wnds.KoWindows)
			{
				KoWnd.KoSetFunctionMode(0);
				KoWnd.KoSetEntityType(43);
			}
		}

		/// <summary>
		/// Shows the colour window modally, then applies whatever SelectedRGBColor holds when it
		/// closes. The dialog result is not checked.
		/// </summary>
		private void DocBtColorPick_Click(object sender, EventArgs e)
		{
			ZentatoColorWnd.ShowDialog();
			EDrawArgument colorIndex = KodarwParam;
			EDrawArgument setIndex = EDrawArgument.argSetForeColor;
			if (KodarwParam == EDrawArgument.argSetBackColor)
			{
				colorIndex = EDrawArgument.argSetForeColor;
				setIndex = EDrawArgument.argSetBackColor;
			}
			foreach (AxKoDrawLib.AxKoDraw KoWnd in wnds.KoWindows)
			{
				KoWnd.KoSetParam((int)colorIndex, (int)setIndex, (int)GetCustomColor(ZentatoColorWnd.SelectedRGBColor));
			}
			DocTeLineParentValue();
			int ColorNowArg = (int)GetCustomColor(ZentatoColorWnd.SelectedRGBColor);
			foreach (AxKoDrawLib.AxKoDraw KoWnd in wnds.KoWindows)
			{
				KoWnd.KoSetParam(38, 0, 1);
				KoWnd.KoSetParam(0, 0, ColorNowArg);
			}
			foreach (AxKoDrawLib.AxKoDraw KoWnd in wnds.KoWindows)
			{
				KoWnd.KoSetParam(25, 1, (int)GetCustomColor(ZentatoColorWnd.SelectedRGBColor));
				KoWnd.KoSetParam(24, 1, (int)GetCustomColor(ZentatoColorWnd.SelectedRGBColor));
				KoWnd.KoSetParam(27, 1, (int)GetCustomColor(ZentatoColorWnd.SelectedRGBColor));
				KoWnd.KoSetParam(26, 1, (int)GetCustomColor(ZentatoColorWnd.SelectedRGBColor));
				KoWnd.KoSetParam(28, 1, (int)GetCustomColor(ZentatoColorWnd.SelectedRGBColor));
			}
			// The three drawing and measuring pickers are set to the chosen colour so their
			// displays match the windows.
			Docdrawsetting.KoColorPicker.SelectedRGBColor = ZentatoColorWnd.SelectedRGBColor;
			Docdrawset.KoColorPicker.SelectedRGBColor = ZentatoColorWnd.SelectedRGBColor;
			Docmeasureset.KoColorPicker.SelectedRGBColor = ZentatoColorWnd.SelectedRGBColor;

		}

		/// <summary>
		/// The line-type and line-width handlers below forward to shared setters, so the drawing
		/// and measuring controls change the same settings.
		/// </summary>
		private void DocdrawsetCblineType_SelectedIndexChanged(object sender, EventArgs e)
		{
			//同时设置线型
			AllLineType_SetValue(sender);
		}

		private void DocmeasuresetCblineType_SelectedIndexChanged(object sender, EventArgs e)
		{
			//同时设置线型
			AllLineType_SetValue(sender);
		}

		private void DocdrawsetTeLineWidth_ValueChaned(object sender, EventArgs e)
		{
			//同时设置线宽
			AllTeLineWidth_SetValue(sender);
		}

		private void DocmeasuresetTeLineWidth_ValueChaned(object sender, EventArgs e)
		{
			//同时设置线宽
			AllTeLineWidth_SetValue(sender);
		}
		#endregion

	}
}
