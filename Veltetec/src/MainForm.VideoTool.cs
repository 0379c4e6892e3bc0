/*
 * Keeps the main form's video tool strip, tab pages and camera drawing window in step, and lays
 * out the G3 camera adjustment panel for the current language. When the tool index changes, the
 * handler stores the new tool type, clears any user exposure or white balance mode on a G3 camera,
 * moves the highlight to the matching button and tab, and re-hooks the drawing window events for
 * tool 3. It then closes `iss` if it is open and puts the camera's drawing window into a fixed
 * hand-cursor mode. `ReSet_KOWndClipBox_Location` only runs on G3 firmware and positions controls
 * from the language file name and whether the clip box is visible.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Veltetec.oComponent;
using Veltetec.oTool;
using AxKoDrawLib;
using Veltetec.oTool.TheUpperToolbar;


namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter
    {
        private void VideoTool_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The index is cast straight to `VideoToolType`, so the enum values must follow the
            // same order as the buttons and tab pages; index 3 becomes whatever enum member has
            // value 3.
            frame.VideoToolType = (VideoToolType)frame.VideoTool.SelectedIndex;
            this.OnSetVideoTool(frame);
            //---------------------------相机功能模式，与测量模式的切换----------------------------------begin
            if (IsG3_FW)
            {
                if (frame.SelectedCam != null)
                {
                    // If either user exposure or user white balance mode is active, all four
                    // related modes are reset together, so the camera leaves its function mode
                    // before a measurement tool takes over.
                    if (frame.SelectedCam.UserExp_Mode == UserExp_Mode.E_User_Exp
                        || frame.SelectedCam.UserWB_Mode == UserWB_Mode.E_User_WB)
                    {
                        frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.None;
                        frame.SelectedCam.UserExp_Mode = UserExp_Mode.E_None_Exp;
                        frame.SelectedCam.UserWB_Mode = UserWB_Mode.E_None_WB;
                        frame.SelectedCam.UserExp_WB_Draw_Refish_Mode = UserExp_WB_Draw_Refish_Mode.E_None_NoRefish;
                    }
                }
            }
            //---------------------------相机功能模式，与测量模式的切换----------------------------------end
            if (((Control)videoTool.Bt0).Enabled) ((oButton)videoTool.Bt0).Selected = false;

            // With the Bt0 line above, this chain clears `Selected` on each enabled button Bt0 to
            // Bt10, so only the button chosen in the switch below stays highlighted. A disabled
            // button keeps whatever state it had.
            if (((Control)videoTool.Bt1).Enabled) ((oButton)videoTool.Bt1).Selected = false;

            if (((Control)videoTool.Bt2).Enabled) ((oButton)videoTool.Bt2).Selected = false;

            if (((Control)videoTool.Bt3).Enabled) ((oButton)videoTool.Bt3).Selected = false;

            if (((Control)videoTool.Bt4).Enabled) ((oButton)videoTool.Bt4).Selected = false;

            if (((Control)videoTool.Bt5).Enabled) ((oButton)videoTool.Bt5).Selected = false;

            if (((Control)videoTool.Bt6).Enabled) ((oButton)videoTool.Bt6).Selected = false;

            if (((Control)videoTool.Bt7).Enabled) ((oButton)videoTool.Bt7).Selected = false;

            if (((Control)videoTool.Bt8).Enabled) ((oButton)videoTool.Bt8).Selected = false;

            if (((Control)videoTool.Bt9).Enabled) ((oButton)videoTool.Bt9).Selected = false;

            if (((Control)videoTool.Bt10).Enabled) ((oButton)videoTool.Bt10).Selected = false;

            // `TabPages` is indexed by the same value as the buttons, so `tabPage` needs at least
            // eleven pages in matching order; an index past the last page throws
            // `ArgumentOutOfRangeException`.
            tabPage.SelectedTab = ((TabControl)tabPage).TabPages[frame.VideoTool.SelectedIndex];
            // Each case highlights its button and copies that button's text into
            // `lbVideoToolsText`. Only tool 3 shows `TabPicMes` page 1; every other tool shows
            // page 0. An index outside 0 to 10 matches no case and leaves both unchanged.
            switch (frame.VideoTool.SelectedIndex)
            {
                case 0:
                    ((oButton)((VideoTool)videoTool).Bt0).Selected = true;
                    lbVideoToolsText.Text = ((Control)frame.VideoTool.Bt0).Text;

                    ((TabControl)TabPicMes).SelectedIndex = 0;
                    break;
                case 1:
                    ((oButton)((VideoTool)videoTool).Bt1).Selected = true;
                    lbVideoToolsText.Text = ((Control)frame.VideoTool.Bt1).Text;

                    ((TabControl)TabPicMes).SelectedIndex = 0;
                    break;
                case 2:
                    ((oButton)((VideoTool)videoTool).Bt2).Selected = true;
                    lbVideoToolsText.Text = ((Control)frame.VideoTool.Bt2).Text;

                    ((TabControl)TabPicMes).SelectedIndex = 0;
                    break;

                case 3:
                    ((oButton)((VideoTool)videoTool).Bt3).Selected = true;
                    lbVideoToolsText.Text = ((Control)frame.VideoTool.Bt3).Text;
                    if (frame.SelectedCam != null)
                    {
                        // The `object` cast makes this a plain reference null check on the ActiveX
                        // drawing control.
                        if ((object)frame.SelectedCam.KoWnd != null)
                        {
                            // Each handler is removed before it is added, so choosing tool 3 many
                            // times leaves one subscription per event instead of stacking
                            // duplicates. Removing a delegate that was never added does nothing.
                            frame.SelectedCam.KoWnd.OnAddCalcEntity -= new _DKoDrawEvents_OnAddCalcEntityEventHandler(KoWnd_OnAddCalcEntity);
                            frame.SelectedCam.KoWnd.OnAddCalcEntity += new _DKoDrawEvents_OnAddCalcEntityEventHandler(KoWnd_OnAddCalcEntity);
                            frame.SelectedCam.KoWnd.OnCreateDemarcate -= new _DKoDrawEvents_OnCreateDemarcateEventHandler(KoWnd_OnCreateDemarcate);
                            frame.SelectedCam.KoWnd.OnCreateDemarcate += new _DKoDrawEvents_OnCreateDemarcateEventHandler(KoWnd_OnCreateDemarcate);
                            frame.SelectedCam.KoWnd.OnCalcEntityChanged -= new _DKoDrawEvents_OnCalcEntityChangedEventHandler(KoWnd_OnCalcEntityChanged);
                            frame.SelectedCam.KoWnd.OnCalcEntityChanged += new _DKoDrawEvents_OnCalcEntityChangedEventHandler(KoWnd_OnCalcEntityChanged);

                            // The right-button-up and demarcate-changed events use the same
                            // remove-then-add pattern, so repeated visits keep one handler each.
                            frame.SelectedCam.KoWnd.OnRButtonUP -= new _DKoDrawEvents_OnRButtonUPEventHandler(KoWnd_OnRButtonUP);
                            frame.SelectedCam.KoWnd.OnRButtonUP += new _DKoDrawEvents_OnRButtonUPEventHandler(KoWnd_OnRButtonUP);

                            frame.SelectedCam.KoWnd.OnDemarcateChanged -= new _DKoDrawEvents_OnDemarcateChangedEventHandler(KoWnd_OnDemarcateChanged);
                            frame.SelectedCam.KoWnd.OnDemarcateChanged += new _DKoDrawEvents_OnDemarcateChangedEventHandler(KoWnd_OnDemarcateChanged);
                        }
                    }

                    ((TabControl)TabPicMes).SelectedIndex = 1;
                    break;
                case 4:
                    ((oButton)((VideoTool)videoTool).Bt4).Selected = true;
                    lbVideoToolsText.Text = ((Control)frame.VideoTool.Bt4).Text;

                    ((TabControl)TabPicMes).SelectedIndex = 0;
                    break;
                case 5:
                    ((oButton)((VideoTool)videoTool).Bt5).Selected = true;
                    lbVideoToolsText.Text = ((Control)frame.VideoTool.Bt5).Text;

                    ((TabControl)TabPicMes).SelectedIndex = 0;
                    break;
                case 6:
                    ((oButton)((VideoTool)videoTool).Bt6).Selected = true;
                    lbVideoToolsText.Text = ((Control)frame.VideoTool.Bt6).Text;

                    ((TabControl)TabPicMes).SelectedIndex = 0;
                    break;
                case 7:
                    ((oButton)((VideoTool)videoTool).Bt7).Selected = true;
                    lbVideoToolsText.Text = ((Control)frame.VideoTool.Bt7).Text;

                    ((TabControl)TabPicMes).SelectedIndex = 0;
                    break;
                case 8:
                    ((oButton)((VideoTool)videoTool).Bt8).Selected = true;
                    lbVideoToolsText.Text = ((Control)frame.VideoTool.Bt8).Text;

                    ((TabControl)TabPicMes).SelectedIndex = 0;
                    break;
                case 9:
                    ((oButton)((VideoTool)videoTool).Bt9).Selected = true;
                    lbVideoToolsText.Text = ((Control)frame.VideoTool.Bt9).Text;

                    ((TabControl)TabPicMes).SelectedIndex = 0;
                    break;
                case 10:
                    ((oButton)((VideoTool)videoTool).Bt10).Selected = true;
                    lbVideoToolsText.Text = ((Control)frame.VideoTool.Bt10).Text;

                    ((TabControl)TabPicMes).SelectedIndex = 0;
                    break;

            }

            // `iss` is closed only when it exists and is not yet disposed, because calling `Close`
            // on a disposed form would throw `ObjectDisposedException`.
            if ((object)this.iss != null)
            {
                if (!((Control)this.iss).IsDisposed)
                    ((Form)this.iss).Close();
            }
            // `FindControl` runs over the object toolbar, the document object toolbar and the tab
            // control after the new tab has been selected.
            FindControl(this.objectTool);
            FindControl(this.DocobjectTool);
            FindControl(this.tabPage);
            CamUi Cam = frame.SelectedCam;

            if (Cam != null)
            {
                if ((object)Cam.KoWnd != null)
                {
                    // Whichever case ran, every tool change ends with the drawing window in
                    // function mode 6, system messages routed to the video handle and the hand
                    // cursor shown.
                    Cam.KoWnd.KoSetFunctionMode(6);
                    Cam.HwndSystemMsg = Cam.HwndVideo;
                    Cam.CursorFunction = CursorFunction.Hand;
                }
            }
        }

        //根据不同语言， 调整 不同参数 的界面
        private void ReSet_KOWndClipBox_Location()
        {
            // Non-G3 firmware returns at once and keeps its layout untouched.
            if (IsG3_FW == false)
                return;

            // `addvalue` pushes the preview margin and the HDR box down. It is 0 for "0x0804.ini"
            // and 25 for "0x0409.ini" or "0x040c.ini". Any other file keeps 0 and leaves the label
            // visibility and `rd4000` unchanged.
            int addvalue = 0;
            if (frame.LangFileName == "0x0804.ini")
            {
                addvalue = 0;
                lbrd4000.Visible = lbrdlowlight.Visible = false;
                // With its label hidden, `rd4000` sits 20 below `rdlowlight`. In the branch below,
                // with the labels shown, it sits 32 below.
                rd4000.Location = new Point(rd4000.Location.X, rdlowlight.Location.Y + 20);
            }
            else if (frame.LangFileName == "0x0409.ini" || frame.LangFileName == "0x040c.ini")
            {
                addvalue = 25;
                lbrd4000.Visible = lbrdlowlight.Visible = true;
                rd4000.Location = new Point(rd4000.Location.X, rdlowlight.Location.Y + 32);
            }

            // When the clip box is hidden, `videoAdj` moves to x = -7 and the mode group sits near
            // the top at y 9. When it is shown, the groups move 186 px lower: the mode group from
            // 9 to 195, the white balance group from 92 to 275, and HDR from 184 to 364. For
            // example, "0x0409.ini" with the clip box visible puts `ck_hdr` at y 364 + 25 = 389.
            if (videoAdj.KOWndClipBox.Visible == false)
            {
                videoAdj.Location = new Point(-7, videoAdj.Location.Y);
                videoAdj.pllbcbPreviewRes.Margin = new System.Windows.Forms.Padding(3, 200 + addvalue, 3, 3);
                G3_fw_mode_GBox.Visible = true;
                G3_fw_mode_GBox.Location = new Point(26, 9);
                G3_WBfanWeiBox.Location = new Point(26, 92);
                ck_hdr.Location = new Point(39, 184 + addvalue);
                ck_hdr.Visible = false;
            }
            else
            {
                videoAdj.pllbcbPreviewRes.Margin = new System.Windows.Forms.Padding(3, 200 + addvalue, 3, 3);
                G3_fw_mode_GBox.Visible = true;
                G3_fw_mode_GBox.Location = new Point(26, 195);
                G3_WBfanWeiBox.Location = new Point(26, 275);
                ck_hdr.Location = new Point(39, 364 + addvalue);
                ck_hdr.Visible = false;
            }
            // `btResLock` and `pictureBox2` follow the preview resolution combo box at offsets
            // (127, 30) and (108, 14). A box at (10, 50) puts them at (137, 80) and (118, 64).
            btResLock.Location = new Point(videoAdj.CbPreviewRes.Location.X + 127, videoAdj.CbPreviewRes.Location.Y + 30);
            pictureBox2.Location = new Point(videoAdj.CbPreviewRes.Location.X + 108, videoAdj.CbPreviewRes.Location.Y + 14);
        }
    }
}
