/*
 * Turns the cross-rule, screen-capture, object-tool and colour controls of the main form into
 * calls on the KoDraw drawing controls. Most handlers act on frame.SelectedCam and its KoWnd, and
 * they return early when no camera is selected. Colour and cross-rule settings are also pushed to
 * every window in wnds.KoWindows and to MultipleScreen so that all views match. Colours pass
 * through GetCustomColor, which reorders a .NET Color into 0x00BBGGRR order, and the cross-rule
 * value comes from a 0–100 slider scaled to 255–0. Capture starts in BtToClipBoard_Click, which
 * opens a Clip form; the save handlers then write the clipboard bitmap under a free name, close
 * the form and unsubscribe.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using AxKoDrawLib;
using Veltetec.oComponent;
using ZentatoType;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter
    {
        #region Function Event(Menu Lighting-BtCrossRule_Click)
        /// <summary>
        /// Toggles the cross rule for the selected display screen. The per-screen flag in
        /// frame.bShowCrossRule is flipped, and the new state goes to the selected camera's KoWnd
        /// as 1 when set and 0 when cleared.
        /// </summary>
        private void BtCrossRule_Click(object sender, EventArgs e)
        {

            CamUi openCam = frame.SelectedCam;
 
            if (openCam == null) return;
            // Defaults to screen 0 when no panel is marked selected; if several are selected, the
            // loop leaves the index of the last one found.
            int nScreenIndex = 0;
            foreach (PanelEx m_panel in frame.openCams.DispalyScreens)
            {
                if (m_panel.Selected)
                {
                    nScreenIndex = m_panel.Index;
                }
            }

            // The flag array is indexed by panel Index, so it must have an entry for every Index
            // value a panel can carry.
            frame.bShowCrossRule[nScreenIndex] = !frame.bShowCrossRule[nScreenIndex];
            if (frame.bShowCrossRule[nScreenIndex])
            {
                openCam.KoWnd.KoShowCrossRule(1);
            }
            else
            {
                openCam.KoWnd.KoShowCrossRule(0);
            }  
        }

        /// <summary>
        /// Forwards to CrossRuleColor_SetValue, with the picker that raised the event as the colour
        /// source.
        /// </summary>
        private void CrossRulesettingCcColor_SelectedColorIndexChanged(object sender, EventArgs e)
        {
            CrossRuleColor_SetValue(sender);
        }

        /// <summary>
        /// Forwards to crossRuleParent_SetValue, passing the slider that changed.
        /// </summary>
        private void TeCrossRuleParent_ValueChaned(object sender, EventArgs e)
        {
            crossRuleParent_SetValue(sender);
        }


        /// <summary>
        /// Sends parameter 82 to the selected camera's KoWnd: 1 when the box is checked and 0 when
        /// it is cleared. Nothing is sent when there is no selected camera or KoWnd.
        /// </summary>
        private void ck_crossRulese_visble_CheckedChanged(object sender, EventArgs e)
        {
            CamUi openCam = frame.SelectedCam;
            if (openCam == null) return;
            if (openCam.KoWnd == null) return;
            // sender is cast with as, so this handler must only be wired to a CheckBox; any other
            // sender leaves the variable null and the Checked read throws.
            CheckBox ck_CrossRulese_Visble = sender as CheckBox;         
            if (ck_CrossRulese_Visble.Checked)
            {
                openCam.KoWnd.KoSetParam(82, 0, 1);
            }
            else
            {
                openCam.KoWnd.KoSetParam(82, 0, 0);
            }
        }


        /// <summary>
        /// Lets the user pick the cross-rule font and passes it to the selected camera's KoWnd as a
        /// native LOGFONT. It then resends the cross-rule parameters with the new size.
        /// </summary>
        private void BtSetCrossRuleFontSize_Click(object sender, EventArgs e)
        {

            CamUi openCam = frame.SelectedCam; 
            if (openCam == null) return;
            // The dialog opens preset to 36 point in the named font; on Cancel nothing is changed.
            fontDialog1.Font = new Font("黑体", 36);
            LOGFONT lf = new LOGFONT();
            if (fontDialog1.ShowDialog() == DialogResult.OK)
            {
                m_localFont = fontDialog1.Font;
                // ToLogFont fills lf from the chosen Font so that it can be marshalled in the
                // Win32 LOGFONT layout.
                m_localFont.ToLogFont(lf);
                // The structure is copied into unmanaged memory sized by Marshal.SizeOf, and its
                // address is passed as an int. It is freed right after KoSetCrossRuleFont returns,
                // so the pointer is only valid during that call.
                IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf(lf));
                Marshal.StructureToPtr(lf, p, false);
                openCam.KoWnd.KoSetCrossRuleFont((int)p);
                Marshal.FreeHGlobal(p);

                // The size is truncated to an int, so 10.5 points is stored as 10.
                // SaveCrossRuleFontSize is the size sent with every later cross-rule colour
                // change.
                SaveCrossRuleFontSize = (int)m_localFont.Size;
                double value = crossRulesetting.TeCrossRuleParent.Value;
                // Maps the 0–100 slider value to 255–0: 0 gives 255, 40 gives 153 and 100 gives 0.
                // The int cast below truncates, so 33 gives 170.85 and is sent as 170.
                value = (1 - (value / 100)) * 255;
                // The same converted colour is passed in both colour slots.
                openCam.KoWnd.KoSetCrossRuleParam((int)(value), (int)GetCustomColor(crossRulesetting.ccColor.SelectedColor), (int)GetCustomColor(crossRulesetting.ccColor.SelectedColor), SaveCrossRuleFontSize);
            }
        }

        #endregion

        #region Function Event(Menu Image Capture-BtToClipBoard_Click)
        /// <summary>
        /// Opens a new Clip capture form for the selected camera with localized tooltips, and
        /// routes the form's SaveClick event to capForm_SaveClick.
        /// </summary>
        private void BtToClipBoard_Click(object sender, EventArgs e)
        {

            CamUi openCam = frame.SelectedCam;
            if (openCam == null) return;

            FindControl(tabPage);
            FindControl(objectTool);
            FindControl(tabUpperToolbar);

            capForm = new Clip();
            // Removing the handler before adding it keeps it subscribed at most once on this
            // instance.
            capForm.SaveClick -= new System.EventHandler(capForm_SaveClick);
            capForm.SaveClick += new System.EventHandler(capForm_SaveClick);

            // Tooltip texts come from the MainForm section of the language INI, keyed by button.
            capForm.tbtnClose.ToolTipText = oLang.oReadLangFromIni("MainForm", "ToolTipText_tbtnClose");
            capForm.tbtnSave.ToolTipText = oLang.oReadLangFromIni("MainForm", "ToolTipText_tbtnSave");
            capForm.tbtnOK.ToolTipText = oLang.oReadLangFromIni("MainForm", "ToolTipText_tbtnOK");

            capForm.Show();
        }

        /// <summary>
        /// Saves the clipboard image straight into frame.PictureSavePath under a timestamp name,
        /// with no dialog. It then closes the capture form and lists the new file.
        /// </summary>
        private void capForm_PreviewOKClick(object sender, EventArgs e)
        {
            string strCapFileName = null;

            // The name is the current local time to the second plus .jpg, so two captures within
            // the same second share a name; the loop below resolves the clash.
            strCapFileName = frame.PictureSavePath + "\\" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".jpg";
            int num;
            string strFilePath;
            // Each pass inserts _1 before the extension until the path is free: photo.jpg becomes
            // photo_1.jpg, then photo_1_1.jpg. num only counts the passes.
            for (num = 1; File.Exists(strCapFileName); num++)
            {
                strFilePath = System.IO.Path.GetDirectoryName(strCapFileName);
                strCapFileName = Path.GetFileNameWithoutExtension(strCapFileName) + "_1" + Path.GetExtension(strCapFileName);
                strCapFileName = Path.Combine(strFilePath, strCapFileName);
            }

            Image img;
            IDataObject iData = Clipboard.GetDataObject();   /**读取剪贴板中的内容**/
            // Precondition: the clipboard must hold a bitmap; otherwise GetData yields null and
            // the calls that follow throw.
            img = (Image)iData.GetData(typeof(Bitmap));
            Graphics g = Graphics.FromImage(img);
            // Calling GetThumbnailImage with the image's own width and height produces a full-size
            // copy, and that copy is what gets saved.
            Image shrinkImg = img.GetThumbnailImage(img.Width, img.Height, null, new System.IntPtr());
            string ext = Path.GetExtension(strCapFileName).ToUpper();
            // The extension is compared in upper case, so .jpg and .JPG both match. Any other
            // extension falls to default, and no file is written.
            switch (ext)
            {
                case ".JPG":
                    shrinkImg.Save(strCapFileName, System.Drawing.Imaging.ImageFormat.Jpeg);
                    break;
                case ".BMP":
                    shrinkImg.Save(strCapFileName, System.Drawing.Imaging.ImageFormat.Bmp);
                    break;
                case ".PNG":
                    shrinkImg.Save(strCapFileName, System.Drawing.Imaging.ImageFormat.Png);
                    break;
                default:
                    break;
            }

            img = null;
            shrinkImg = null;

            capForm.Close();

            if (strCapFileName != null)
            {
                // Only files saved directly inside PictureSavePath are added to the list view. The
                // comparison ignores case, so a difference in letter case in the folder name still
                // matches.
                if (Path.GetDirectoryName(strCapFileName).ToLower() == frame.PictureSavePath.ToLower())
                    olv.LoadDoc2ListView(strCapFileName, System.IntPtr.Zero);
            }
            // Detaches capForm_SaveClick from the capture form's SaveClick event.
            capForm.SaveClick -= capForm_SaveClick;

        }

        /// <summary>
        /// Works like capForm_SaveClick, but first requires a selected camera and rejects a blank
        /// file name. The user picks the path, and the name is made unique before anything is
        /// written.
        /// </summary>
        private void capForm_PreviewSaveClick(object sender, EventArgs e)
        {
            CamUi openCam = frame.SelectedCam;
            if (openCam == null) return;

            string strCapFileName = null;
            SaveFileDialog sfile = new SaveFileDialog();
            // The filter order is JPG, BMP, PNG; DefaultExt supplies .jpg when the typed name has
            // no extension.
            sfile.Filter = "Files(*.JPG)|*.jpg|Files(*.BMP)|*.bmp|Files(*.PNG)|*.png";
            sfile.DefaultExt = "jpg";
            sfile.InitialDirectory = frame.PictureSavePath;
            sfile.RestoreDirectory = true;
            // OverwritePrompt is off because an existing file is never overwritten: the loop below
            // picks a new name instead.
            sfile.OverwritePrompt = false;

            if (sfile.ShowDialog(this) == DialogResult.OK)
            {

                // A name made only of spaces ends the handler without saving or closing the form.
                if (sfile.FileName.Trim() == "") return;
                strCapFileName = sfile.FileName;
                int num;
                string strFilePath;
                for (num = 1; File.Exists(strCapFileName); num++)
                {
                    strFilePath = System.IO.Path.GetDirectoryName(strCapFileName);
                    strCapFileName = Path.GetFileNameWithoutExtension(strCapFileName) + "_1" + Path.GetExtension(strCapFileName);
                    strCapFileName = Path.Combine(strFilePath, strCapFileName);
                }
            }
            else
            {
                // Cancelling the dialog leaves the capture form open and saves nothing.
                return;
            }
            Image img;
            IDataObject iData = Clipboard.GetDataObject();   /**读取剪贴板中的内容**/
            img = (Image)iData.GetData(typeof(Bitmap));
            Graphics g = Graphics.FromImage(img);
            Image shrinkImg = img.GetThumbnailImage(img.Width, img.Height, null, new System.IntPtr());
            string strExt = Path.GetExtension(strCapFileName);
            string ext = Path.GetExtension(strCapFileName).ToUpper();
            ext = Path.GetExtension(strCapFileName).ToUpper();
            // Same extension dispatch as the OK path. An extension other than the three listed
            // writes nothing, yet the form still closes.
            switch (ext)
            {
                case ".JPG":
                    shrinkImg.Save(strCapFileName, System.Drawing.Imaging.ImageFormat.Jpeg);
                    break;
                case ".BMP":
                    shrinkImg.Save(strCapFileName, System.Drawing.Imaging.ImageFormat.Bmp);
                    break;
                case ".PNG":
                    shrinkImg.Save(strCapFileName, System.Drawing.Imaging.ImageFormat.Png);
                    break;
                default:
                    break;
            }

            img = null;
            shrinkImg = null;

            capForm.Close();

            if (strCapFileName != null)
            {
                if (Path.GetDirectoryName(strCapFileName).ToLower() == frame.PictureSavePath.ToLower())
                    olv.LoadDoc2ListView(strCapFileName, System.IntPtr.Zero);
            }
            // Detaches capForm_PreviewSaveClick from the capture form's SaveClick event.
            capForm.SaveClick -= capForm_PreviewSaveClick;

        }

        /// <summary>
        /// Handler subscribed by BtToClipBoard_Click. It asks for a path, saves the clipboard
        /// bitmap there under a free name, closes the capture form and unsubscribes itself from
        /// SaveClick.
        /// </summary>
        private void capForm_SaveClick(object sender, EventArgs e)
        {
            string strCapFileName = null;

            SaveFileDialog sfile = new SaveFileDialog();
            sfile.Filter = "Files(*.JPG)|*.jpg|Files(*.BMP)|*.bmp|Files(*.PNG)|*.png";
            sfile.DefaultExt = "jpg";
            sfile.InitialDirectory = frame.PictureSavePath;
            sfile.RestoreDirectory = true;
            sfile.OverwritePrompt = false;

            // Unlike capForm_PreviewSaveClick, this handler has no selected-camera check and no
            // blank-name check.
            if (sfile.ShowDialog(this) == DialogResult.OK)
            {
                strCapFileName = sfile.FileName;
                int num;
                string strFilePath;
                // Same renaming loop as above: an existing a.png becomes a_1.png, and a_1_1.png if
                // that exists too.
                for (num = 1; File.Exists(strCapFileName); num++)
                {
                    strFilePath = System.IO.Path.GetDirectoryName(strCapFileName);
                    strCapFileName = Path.GetFileNameWithoutExtension(strCapFileName) + "_1" + Path.GetExtension(strCapFileName);
                    strCapFileName = Path.Combine(strFilePath, strCapFileName);
                }
            }
            else
            {
                return;
            }
            Image img;
            IDataObject iData = Clipboard.GetDataObject();   /**读取剪贴板中的内容**/
            img = (Image)iData.GetData(typeof(Bitmap));
            Graphics g = Graphics.FromImage(img);
            Image shrinkImg = img.GetThumbnailImage(img.Width, img.Height, null, new System.IntPtr());
            string strExt = Path.GetExtension(strCapFileName);
            string ext = Path.GetExtension(strCapFileName).ToUpper();
            ext = Path.GetExtension(strCapFileName).ToUpper();
            switch (ext)
            {
                case ".JPG":
                    shrinkImg.Save(strCapFileName, System.Drawing.Imaging.ImageFormat.Jpeg);
                    break;
                case ".BMP":
                    shrinkImg.Save(strCapFileName, System.Drawing.Imaging.ImageFormat.Bmp);
                    break;
                case ".PNG":
                    shrinkImg.Save(strCapFileName, System.Drawing.Imaging.ImageFormat.Png);
                    break;
                default:
                    break;
            }

            img = null;
            shrinkImg = null;
            // The dialog is disposed only after the file has been written.
            sfile.Dispose();
            capForm.Close();
            // strCapFileName is set on this path, so the list view is updated whenever the target
            // folder equals PictureSavePath, ignoring case.
            if (strCapFileName != null)
            {
                if (Path.GetDirectoryName(strCapFileName).ToLower() == frame.PictureSavePath.ToLower())
                    olv.LoadDoc2ListView(strCapFileName, System.IntPtr.Zero);
            }
            capForm.SaveClick -= capForm_SaveClick;
        }
        #endregion

        /// <summary>
        /// Runs the object-toolbar command for the chosen index. In mode 0 it drives
        /// MultipleScreen; otherwise it drives the selected camera's KoWnd. Both branches use the
        /// same case layout: select, raise one layer, lower one layer, pan, delete selected and
        /// delete all.
        /// </summary>
        private void objectTool_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (IsIPCAM_mode == 0)
                {
                    // MultipleScreen is switched to working mode 4 only if it is not already in
                    // it. Its mouse state is then reset to 0 before every command.
                    if (MultipleScreen.KoGetWorkingMode() != 4) MultipleScreen.KoSetWorkingMode(4);
                    MultipleScreen.KoSetMouseState(0);
                    switch (objectTool.SelectedIndex)
                    {
                        case 0://选择                           
                            ReSetInitAlltools();
                            objectTool.Bt0.Selected = true;
                            t_selcet.Checked = true;
                            MultipleScreen.KoSetFunctionMode(1);                           
                            break;
                        case 1://上移一层
                            // The layer commands start Tread_ButtonReset on a new background
                            // thread before the entity operation runs. IsBackground keeps that
                            // thread from holding the process open at exit, and each click
                            // replaces oThread with a new thread.
                            oThread = new System.Threading.Thread(new System.Threading.ThreadStart(Tread_ButtonReset));
                            oThread.IsBackground = true;
                            oThread.Start();       
                            // The operation codes match the case labels on both targets: 16
                            // raises, 17 lowers, 2 deletes the selected target and 3 deletes all
                            // targets.
                            MultipleScreen.KoEntityOperate(16, 0);
                            break;
                        case 2://下移一层                           
                            oThread = new System.Threading.Thread(new System.Threading.ThreadStart(Tread_ButtonReset));
                            oThread.IsBackground = true;
                            oThread.Start();
                            MultipleScreen.KoEntityOperate(17, 0);
                            break;
                        case 3://平移
                            ReSetInitAlltools();
                            objectTool.Bt3.Selected = true;
                            t_draw.Checked = true;
                            // Pan in this branch also sets mouse state 1, whereas the other cases
                            // keep the 0 set above.
                            MultipleScreen.KoSetMouseState(1);
                            MultipleScreen.KoSetFunctionMode(10);
                            break;
                        case 4://删除选中目标
                            FindControl(objectTool);
                            FindControl(DocobjectTool);
                            FindControl(tabPage);
                            objectTool.Bt4.Selected = true;
                            MultipleScreen.KoEntityOperate(2, 0);
                            break;
                        case 5://删除所有目标                          
                            FindControl(objectTool);
                            FindControl(DocobjectTool);
                            FindControl(tabPage);
                            objectTool.Bt5.Selected = true;
                            MultipleScreen.KoEntityOperate(3, 0);
                            break;
                    }
                }
                else
                {
                    // In the camera branch, the camera's system-message window is reset to its
                    // KoWnd view, and its zoom rate is sent as parameter 23 before any command
                    // runs.
                    CamUi openCam = frame.SelectedCam;
                    if (openCam == null) return;
                    openCam.HwndSystemMsg = (IntPtr)openCam.KoWnd.KoGetViewHWnd();
                    openCam.KoWnd.KoSetParam(23, 0, openCam.GetZoomRateToKodraw);
                    switch (objectTool.SelectedIndex)
                    {
                        //选择
                        case 0:
                            ReSetInitAlltools();
                            objectTool.Bt0.Selected = true;
                            t_selcet.Checked = true;
                            {
                                // Realigns the KoWnd with the video window: the video window's
                                // screen position is converted to client coordinates of the first
                                // selected screen, then moved one pixel up and one pixel left.
                                IntPtr handle = frame.SelectedCam.HwndVideo;
                                Rectangle lprect = new Rectangle();
                                // GetWindowRect writes left, top, right and bottom; only Location,
                                // which takes left and top, is used.
                                GetWindowRect(handle, ref lprect);
                                Point p = frame.openCams.SelectedScreens[0].PointToClient(lprect.Location);
                                p.X = p.X - 1;
                                p.Y = p.Y - 1;
                                frame.SelectedCam.KoWnd.Location = p;
                                // Parameter 23 is sent again after the move, so the overlay uses
                                // the current zoom rate at its new place.
                                openCam.KoWnd.KoSetParam(23, 0, openCam.GetZoomRateToKodraw);
                                openCam.KoWnd.KoSetFunctionMode(1);
                                // On G3 firmware, choosing select leaves user exposure or user
                                // white-balance mode: the edge check, both modes and the refresh
                                // mode go back to their none values.
                                if (IsG3_FW)
                                {
                                    if (openCam.UserExp_Mode == UserExp_Mode.E_User_Exp || openCam.UserWB_Mode == UserWB_Mode.E_User_WB)
                                    {
                                        //选择工具，设置为默认的处理
                                        openCam.EdgeCheckStatus = EdgeCheckStatus.None;
                                        openCam.UserExp_Mode = UserExp_Mode.E_None_Exp;
                                        openCam.UserWB_Mode = UserWB_Mode.E_None_WB;
                                        openCam.UserExp_WB_Draw_Refish_Mode = UserExp_WB_Draw_Refish_Mode.E_None_NoRefish;
                                    }
                                }
                            }
                            break;
                        //上移一层
                        case 1:
                            oThread = new System.Threading.Thread(new System.Threading.ThreadStart(Tread_ButtonReset));
                            oThread.IsBackground = true;
                            oThread.Start();
                            openCam.KoWnd.KoEntityOperate(16, 0);
                            break;
                        //下移一层
                        case 2:
                            oThread = new System.Threading.Thread(new System.Threading.ThreadStart(Tread_ButtonReset));
                            oThread.IsBackground = true;
                            oThread.Start();
                            openCam.KoWnd.KoEntityOperate(17, 0);
                            break;
                        case 3://平移
                            ReSetInitAlltools();
                            objectTool.Bt3.Selected = true;
                            t_draw.Checked = true;
                            // Pan puts KoWnd in function mode 6, hands system messages to the
                            // video window and shows the hand cursor.
                            openCam.KoWnd.KoSetFunctionMode(6);
                            openCam.HwndSystemMsg = openCam.HwndVideo;
                            openCam.CursorFunction = CursorFunction.Hand;
                            break;
                        case 4://删除选中目标
                            FindControl(objectTool);
                            FindControl(DocobjectTool);
                            FindControl(tabPage);
                            objectTool.Bt4.Selected = true;
                            openCam.KoWnd.KoEntityOperate(2, 0);
                            break;
                        case 5://删除所有目标
                            FindControl(objectTool);
                            FindControl(DocobjectTool);
                            FindControl(tabPage);
                            objectTool.Bt5.Selected = true;
                            openCam.KoWnd.KoEntityOperate(3, 0);
                            break;
                    }

                    // After any command on G3 firmware, a remaining user exposure or white-balance
                    // mode is cleared, and the exposure, white-balance and pan buttons are
                    // deselected. After case 0 the modes are already cleared, so this block finds
                    // nothing to do.
                    if (IsG3_FW)
                    {
                        if (openCam.UserExp_Mode == UserExp_Mode.E_User_Exp || openCam.UserWB_Mode == UserWB_Mode.E_User_WB)
                        {
                            //选择工具，设置为默认的处理
                            openCam.EdgeCheckStatus = EdgeCheckStatus.None;
                            openCam.UserExp_Mode = UserExp_Mode.E_None_Exp;
                            openCam.UserWB_Mode = UserWB_Mode.E_None_WB;
                            openCam.UserExp_WB_Draw_Refish_Mode = UserExp_WB_Draw_Refish_Mode.E_None_NoRefish;
                            TipButton btUserExp = videoParam.btUserExp;
                            TipButton btUserWb = videoParam.btUserWB;

                            // b is true, so each Selected below is set to false.
                            bool b = true;
                            btUserWb.Selected = !b;
                            btUserExp.Selected = !b;
                            objectTool.Bt3.Selected = !b;
                        }
                    }
                }
            }
            catch
            {
                // An exception from either branch is caught here and reported through MsgFromIni2
                // with 55.
                MsgFromIni2(55);
            }
        }


        /// <summary>
        /// Raises the selected entity on the selected camera's KoWnd with operation 16, then sets
        /// function mode 6, the same mode the pan tool uses.
        /// </summary>
        private void Btuplayer_Click(object sender, EventArgs e)
        {
            CamUi openCam = frame.SelectedCam;
            if (openCam == null) return;
            FindControl(objectTool);
            FindControl(DocobjectTool);
            FindControl(tabPage);
            openCam.KoWnd.KoEntityOperate(16, 0);
            openCam.KoWnd.KoSetFunctionMode(6);
        }
        /// <summary>
        /// Lowers the selected entity with operation 17; otherwise identical to Btuplayer_Click.
        /// </summary>
        private void Btdownlayer_Click(object sender, EventArgs e)
        {
            CamUi openCam = frame.SelectedCam;
            if (openCam == null) return;
            FindControl(objectTool);
            FindControl(DocobjectTool);
            FindControl(tabPage);
            openCam.KoWnd.KoEntityOperate(17, 0);
            openCam.KoWnd.KoSetFunctionMode(6);
        }

        /// <summary>
        /// 十进制颜色值
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns> 
        uint GetCustomColor(Color color)
        {
            // Reorders the ARGB value into 0x00BBGGRR and drops alpha. Color.Red, 0xFFFF0000,
            // gives r 255, g 0 and b 0, and returns 0x000000FF, which is 255; pure blue returns
            // 0x00FF0000.
            int value = color.ToArgb();
            int b = value & 0x000000FF;
            int g = (value >> 8) & 0x000000FF;
            int r = (value >> 16) & 0x000000FF;
            // The sum is at most 0x00FFFFFF, so it always fits an int and the uint conversion
            // cannot overflow; callers cast the result back to int.
            return Convert.ToUInt32((b << 16) + (g << 8) + r);
        }

        /// <summary>
        /// Copies a chosen cross-rule colour into the live and document cross-rule pickers. It then
        /// sends the colour, the document slider value and SaveCrossRuleFontSize to every KoDraw
        /// target.
        /// </summary>
        private void CrossRuleColor_SetValue(object sender)
        {
            // sender must be a ColorControl; any other type gives null, and the first
            // SelectedColor read throws.
            ColorControl source = sender as ColorControl;
            // The picker's handler is detached while its colour is set, so the programmatic change
            // does not re-enter this method, and is reattached afterwards.
            crossRulesetting.ccColor.SelectedColorIndexChanged -= new System.EventHandler(CrossRulesettingCcColor_SelectedColorIndexChanged);
            crossRulesetting.ccColor.SelectedColor = source.SelectedColor;
            // If the picker still differs after the assignment, the colour is added to its table
            // as a custom colour.
            if (crossRulesetting.ccColor.SelectedColor != source.SelectedColor)
            {
                crossRulesetting.ccColor.colorTable.AddCustomColor(source.SelectedColor);
            }
            crossRulesetting.ccColor.SelectedColorIndexChanged += new System.EventHandler(CrossRulesettingCcColor_SelectedColorIndexChanged);

            // The document picker gets the same treatment, with its own handler
            // DocCrossRulesettingCcColor_SelectedColorIndexChanged.
            DoccrossRulesetting.ccColor.SelectedColorIndexChanged -= new System.EventHandler(DocCrossRulesettingCcColor_SelectedColorIndexChanged);
            DoccrossRulesetting.ccColor.SelectedColor = source.SelectedColor;
            if (DoccrossRulesetting.ccColor.SelectedColor != source.SelectedColor)
            {
                DoccrossRulesetting.ccColor.colorTable.AddCustomColor(source.SelectedColor);
            }
            DoccrossRulesetting.ccColor.SelectedColorIndexChanged += new System.EventHandler(DocCrossRulesettingCcColor_SelectedColorIndexChanged);



            // Unlike the font button, which reads crossRulesetting, this reads the document
            // slider. A value of 25 gives (1 − 0.25) × 255 = 191.25, sent as 191.
            double value = DoccrossRulesetting.TeCrossRuleParent.Value;
            value = (1 - (value / 100)) * 255;
            // The window at SelectedWindowIndex is set first and then set again inside the loop
            // over all windows.
            wnds.KoWindows[wnds.SelectedWindowIndex].KoSetCrossRuleParam((int)(value), (int)GetCustomColor(source.SelectedColor), (int)GetCustomColor(source.SelectedColor), SaveCrossRuleFontSize);
            foreach (AxKoDraw cam in wnds.KoWindows)
            {
                cam.KoSetCrossRuleParam((int)(value), (int)GetCustomColor(source.SelectedColor), (int)GetCustomColor(source.SelectedColor), SaveCrossRuleFontSize);
            }
            value = DoccrossRulesetting.TeCrossRuleParent.Value;
            value = (1 - (value / 100)) * 255;
            // MultipleScreen gets the same values, and so does the selected camera's KoWnd when
            // present.
            MultipleScreen.KoSetCrossRuleParam((int)(value), (int)GetCustomColor(source.SelectedColor), (int)GetCustomColor(source.SelectedColor), SaveCrossRuleFontSize);
            if (frame.SelectedCam != null)
            {
                if (frame.SelectedCam.KoWnd != null)
                {
                    value = DoccrossRulesetting.TeCrossRuleParent.Value;
                    value = (1 - (value / 100)) * 255;
                    frame.SelectedCam.KoWnd.KoSetCrossRuleParam((int)(value), (int)GetCustomColor(source.SelectedColor), (int)GetCustomColor(source.SelectedColor), SaveCrossRuleFontSize);
                }
            }
        }

        /// <summary>
        /// Applies one picked colour everywhere drawing colours are kept. That covers the live and
        /// document draw, measure and text-colour pickers and the optional line picker. It then
        /// covers all KoDraw windows, MultipleScreen and the selected camera's KoWnd.
        /// </summary>
        private void AllColor_SetValue(object sender)
        {
            ColorControl source = sender as ColorControl;
            // Each picker follows the same pattern: detach its change handler, set the colour, add
            // it as a custom colour if the picker did not take it, then reattach the handler.
            drawset.ccColor.SelectedColorIndexChanged -= drawsetccColor_SelectedColorIndexChanged;
            drawset.ccColor.SelectedColor = source.SelectedColor;
            if (drawset.ccColor.SelectedColor != source.SelectedColor)
            {
                drawset.ccColor.colorTable.AddCustomColor(source.SelectedColor);
            }
            drawset.ccColor.SelectedColorIndexChanged += drawsetccColor_SelectedColorIndexChanged;

            measureset.ccColor.SelectedColorIndexChanged -= measuresetccColor_SelectedColorIndexChanged;
            measureset.ccColor.SelectedColor = source.SelectedColor;
            if (measureset.ccColor.SelectedColor != source.SelectedColor)
            {
                measureset.ccColor.colorTable.AddCustomColor(source.SelectedColor);
            }
            measureset.ccColor.SelectedColorIndexChanged += measuresetccColor_SelectedColorIndexChanged;

            insertFontPic.FontColorset.SelectedColorIndexChanged -= FontColorSet_SelectedColorIndexChanged;
            insertFontPic.FontColorset.SelectedColor = source.SelectedColor;
            if (insertFontPic.FontColorset.SelectedColor != source.SelectedColor)
            {
                insertFontPic.FontColorset.colorTable.AddCustomColor(source.SelectedColor);
            }
            insertFontPic.FontColorset.SelectedColorIndexChanged += FontColorSet_SelectedColorIndexChanged;

            //Doc
            Docdrawset.ccColor.SelectedColorIndexChanged -= DocdrawsetccColor_ColorChanged;
            Docdrawset.ccColor.SelectedColor = source.SelectedColor;
            if (Docdrawset.ccColor.SelectedColor != source.SelectedColor)
            {
                Docdrawset.ccColor.colorTable.AddCustomColor(source.SelectedColor);
            }
            Docdrawset.ccColor.SelectedColorIndexChanged += DocdrawsetccColor_ColorChanged;
            Docmeasureset.ccColor.SelectedColorIndexChanged -= this.DocmeasuresetccColor_ColorChanged;
            Docmeasureset.ccColor.SelectedColor = source.SelectedColor;
            if (Docmeasureset.ccColor.SelectedColor != source.SelectedColor)
            {
                Docmeasureset.ccColor.colorTable.AddCustomColor(source.SelectedColor);
            }
            Docmeasureset.ccColor.SelectedColorIndexChanged += this.DocmeasuresetccColor_ColorChanged;

            DocinsertFontPic.FontColorset.SelectedColorIndexChanged -= this.DocFontColorSet_ColorChanged;
            DocinsertFontPic.FontColorset.SelectedColor = source.SelectedColor;
            if (DocinsertFontPic.FontColorset.SelectedColor != source.SelectedColor)
            {
                DocinsertFontPic.FontColorset.colorTable.AddCustomColor(source.SelectedColor);
            }
            DocinsertFontPic.FontColorset.SelectedColorIndexChanged += this.DocFontColorSet_ColorChanged;

            // LineColor's handler is detached and reattached as DocmeasuresetccColor_ColorChanged.
            // LineColor (Pixit line toolbar) exists only for the Pixit products.
            if (LineColor != null)
            {
                LineColor.SelectedColorIndexChanged -= DocmeasuresetccColor_ColorChanged;
                LineColor.SelectedColor = source.SelectedColor;
                if (LineColor.SelectedColor != source.SelectedColor)
                {
                    LineColor.colorTable.AddCustomColor(source.SelectedColor);
                }
                LineColor.SelectedColorIndexChanged += DocmeasuresetccColor_ColorChanged;
            }

            // Builds the argument pair for the first KoSetParam. It is normally (KodarwParam,
            // argSetForeColor); when KodarwParam is argSetBackColor, the pair becomes
            // (argSetForeColor, argSetBackColor).
            EDrawArgument eDrawArg = KodarwParam;
            EDrawArgument eDrawArgB = EDrawArgument.argSetForeColor;
            if (KodarwParam == EDrawArgument.argSetBackColor)
            {
                eDrawArg = EDrawArgument.argSetForeColor;
                eDrawArgB = EDrawArgument.argSetBackColor;
            }
            int value;
            foreach (AxKoDraw cam in wnds.KoWindows)
            {
                cam.KoSetParam(((int)eDrawArg), ((int)eDrawArgB), ((int)GetCustomColor(source.SelectedColor)));
            }
            // This value comes from DocGetCustomColor and is sent with code 0 to each window,
            // right after code 38 with 1.
            value = (int)(DocGetCustomColor(source.SelectedColor));
            foreach (AxKoDraw cam in wnds.KoWindows)
            {
                cam.KoSetParam(38, 0, 1);
                cam.KoSetParam(0, 0, value);
            }
            // Codes 24 to 28 all receive the same colour, each with second argument 1.
            foreach (AxKoDraw cam in wnds.KoWindows)
            {
                cam.KoSetParam(25, 1, (int)GetCustomColor(source.SelectedColor));//画笔颜色
                cam.KoSetParam(24, 1, (int)GetCustomColor(source.SelectedColor));//背景颜色
                cam.KoSetParam(27, 1, (int)GetCustomColor(source.SelectedColor));//填充颜色
                cam.KoSetParam(26, 1, (int)GetCustomColor(source.SelectedColor));//线段颜色
                cam.KoSetParam(28, 1, (int)GetCustomColor(source.SelectedColor));//文字颜色
            }
            //KodarwParam
            eDrawArg = KodarwParam;
            eDrawArgB = EDrawArgument.argSetForeColor;
            if (KodarwParam == EDrawArgument.argSetBackColor)
            {
                eDrawArg = EDrawArgument.argSetForeColor;
                eDrawArgB = EDrawArgument.argSetBackColor;
            }
            // MultipleScreen receives the same sequence as the windows, using the pair computed
            // just above.
            MultipleScreen.KoSetParam(((int)eDrawArg), ((int)eDrawArgB), ((int)GetCustomColor(source.SelectedColor)));
            value = (int)(DocGetCustomColor(source.SelectedColor));
            MultipleScreen.KoSetParam(38, 0, 1);
            MultipleScreen.KoSetParam(0, 0, value);
            if (KodarwParam == EDrawArgument.argSetBackColor)
            {
                eDrawArg = EDrawArgument.argSetForeColor;
                eDrawArgB = EDrawArgument.argSetBackColor;
            }
            MultipleScreen.KoSetParam(25, 1, (int)GetCustomColor(source.SelectedColor));//画笔颜色
            MultipleScreen.KoSetParam(24, 1, (int)GetCustomColor(source.SelectedColor));//背景颜色
            MultipleScreen.KoSetParam(27, 1, (int)GetCustomColor(source.SelectedColor));//填充颜色
            MultipleScreen.KoSetParam(26, 1, (int)GetCustomColor(source.SelectedColor));//线颜色
            MultipleScreen.KoSetParam(28, 1, (int)GetCustomColor(source.SelectedColor));//文字颜色
            eDrawArg = KodarwParam;
            eDrawArgB = EDrawArgument.argSetCalcFontColor;
            if (KodarwParam == EDrawArgument.argSetBackColor)
            {
                eDrawArg = EDrawArgument.argSetCalcFontColor;
                eDrawArgB = EDrawArgument.argSetBackColor;
            }
            // Codes 52 and 48 and selected-entity parameters 1 and 54 get the colour on every
            // window, and then on MultipleScreen.
            foreach (AxKoDraw cam in wnds.KoWindows)
            {
                cam.KoSetParam(52, 0, (int)GetCustomColor(source.SelectedColor));
                cam.KoSetParam(48, 0, (int)GetCustomColor(source.SelectedColor));
                cam.KoSetSelectedEntityParam(1, (int)GetCustomColor(source.SelectedColor), 0);
                cam.KoSetSelectedEntityParam(54, (int)GetCustomColor(source.SelectedColor), 0);
            }
            eDrawArg = KodarwParam;
            eDrawArgB = EDrawArgument.argSetCalcFontColor;
            if (KodarwParam == EDrawArgument.argSetBackColor)
            {
                eDrawArg = EDrawArgument.argSetCalcFontColor;
                eDrawArgB = EDrawArgument.argSetBackColor;
            }
            MultipleScreen.KoSetParam(52, 0, (int)GetCustomColor(source.SelectedColor));
            MultipleScreen.KoSetParam(48, 0, (int)GetCustomColor(source.SelectedColor));
            MultipleScreen.KoSetSelectedEntityParam(1, (int)GetCustomColor(source.SelectedColor), 0);
            MultipleScreen.KoSetSelectedEntityParam(54, (int)GetCustomColor(source.SelectedColor), 0);
            // Builds the text pair: (KodarwParam, argSetTextColor), or (argSetTextColor,
            // argSetBackColor) when KodarwParam is argSetBackColor.
            eDrawArg = KodarwParam;
            eDrawArgB = EDrawArgument.argSetTextColor;
            if (KodarwParam == EDrawArgument.argSetBackColor)
            {
                eDrawArg = EDrawArgument.argSetTextColor;
                eDrawArgB = EDrawArgument.argSetBackColor;
            }
            foreach (AxKoDraw cam in wnds.KoWindows)
            {
                cam.KoSetParam(((int)eDrawArg), ((int)eDrawArgB), ((int)GetCustomColor(source.SelectedColor)));
            }
            MultipleScreen.KoSetParam(((int)eDrawArg), ((int)eDrawArgB), ((int)GetCustomColor(source.SelectedColor)));
            // The selected camera's KoWnd, when there is one, gets the whole sequence; here code 0
            // is sent the GetCustomColor value.
            if (frame.SelectedCam != null)
            {
                if (frame.SelectedCam.KoWnd != null)
                {
                    eDrawArg = KodarwParam;
                    eDrawArgB = EDrawArgument.argSetForeColor;
                    if (KodarwParam == EDrawArgument.argSetBackColor)
                    {
                        eDrawArg = EDrawArgument.argSetForeColor;
                        eDrawArgB = EDrawArgument.argSetBackColor;
                    }
                    frame.SelectedCam.KoWnd.KoSetParam(((int)eDrawArg), ((int)eDrawArgB), ((int)GetCustomColor(source.SelectedColor)));
                    value = (int)(GetCustomColor(source.SelectedColor));
                    frame.SelectedCam.KoWnd.KoSetParam(38, 0, 1);
                    frame.SelectedCam.KoWnd.KoSetParam(0, 0, value);
                    frame.SelectedCam.KoWnd.KoSetParam(25, 1, (int)GetCustomColor(source.SelectedColor));//画笔颜色
                    frame.SelectedCam.KoWnd.KoSetParam(24, 1, (int)GetCustomColor(source.SelectedColor));//背景颜色
                    frame.SelectedCam.KoWnd.KoSetParam(27, 1, (int)GetCustomColor(source.SelectedColor));//填充颜色
                    frame.SelectedCam.KoWnd.KoSetParam(26, 1, (int)GetCustomColor(source.SelectedColor));//线段颜色
                    frame.SelectedCam.KoWnd.KoSetParam(28, 1, (int)GetCustomColor(source.SelectedColor));//文字颜色
                    eDrawArg = KodarwParam;
                    eDrawArgB = EDrawArgument.argSetCalcFontColor;
                    if (KodarwParam == EDrawArgument.argSetBackColor)
                    {
                        eDrawArg = EDrawArgument.argSetCalcFontColor;
                        eDrawArgB = EDrawArgument.argSetBackColor;
                    }
                    frame.SelectedCam.KoWnd.KoSetParam(52, 0, (int)GetCustomColor(source.SelectedColor));
                    frame.SelectedCam.KoWnd.KoSetParam(48, 0, (int)GetCustomColor(source.SelectedColor));
                    frame.SelectedCam.KoWnd.KoSetSelectedEntityParam(1, (int)GetCustomColor(source.SelectedColor), 0);
                    frame.SelectedCam.KoWnd.KoSetSelectedEntityParam(54, (int)GetCustomColor(source.SelectedColor), 0);

                    eDrawArg = KodarwParam;
                    eDrawArgB = EDrawArgument.argSetTextColor;
                    if (KodarwParam == EDrawArgument.argSetBackColor)
                    {
                        eDrawArg = EDrawArgument.argSetTextColor;
                        eDrawArgB = EDrawArgument.argSetBackColor;
                    }
                    frame.SelectedCam.KoWnd.KoSetParam(((int)eDrawArg), ((int)eDrawArgB), ((int)GetCustomColor(source.SelectedColor)));
                }
            }
        }

        /// <summary>
        /// Both handlers route into AllColor_SetValue. That method detaches them before setting
        /// their pickers, so its own updates do not call back here.
        /// </summary>
        private void measuresetccColor_SelectedColorIndexChanged(object sender, EventArgs e)
        {
            AllColor_SetValue(sender);
        }
        private void drawsetccColor_SelectedColorIndexChanged(object sender, EventArgs e)
        {
            AllColor_SetValue(sender);
        }
    }
}
