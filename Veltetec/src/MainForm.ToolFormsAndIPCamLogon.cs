/*
 * Runs a timed multi-shot capture countdown with guarded count and interval boxes, sets up
 * floating tool windows that hide instead of closing, and opens IP camera streams. Timerun is
 * driven by a timer: label2 holds the seconds left before the next shot and AllPic holds the shots
 * still to take, while the two TextChanged handlers keep those inputs in range. Each tool-window
 * Init styles its window, places a panel at (1,30), sizes the window to fit it, and re-registers
 * its handlers. The window's Is_..._show flag is what SetMainForm_Max_Min restores after the main
 * window is minimized. OnLoginIn and FullScreenOnLoginIn rebuild the decoder for a 1-based screen
 * slot in hw_Players, start an RTSP stream into a panel and log on through HHSDK.
 * FullScreenOnLoginIn also reads the stream resolution over HTTP through GetVideSize into
 * videoInfo, and DownloadPicture saves any non-text HTTP response to disk through SaveBinaryFile.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using Veltetec.oComponent;
using Veltetec.oTool;
using System.Media;
using System.Threading;
using System.IO;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DataTable = System.Data.DataTable;
using System.Data.OleDb;
namespace Veltetec
{	
	public partial class MainForm : KoPaLayoutForm, IMessageFilter	
    {
        /// <summary>
        /// Called on each timer tick, and takes one of three paths: when AllPic is zero the run
        /// ends; when the countdown in label2 is zero a shot is taken, AllPic drops by one and the
        /// countdown reloads from txtSetTime; otherwise the countdown drops by one. With an
        /// interval of 3 and AllPic 2, label2 reads 2, 1, 0, then a shot is taken and it reads 3
        /// again, and so on until AllPic reaches 0.
        /// </summary>
        public void Timerun(object source, System.Timers.ElapsedEventArgs e)
        {
            // int.Parse throws if label2 does not hold an integer, and nothing in this handler
            // catches it.
            int TimeCount = int.Parse(csf.label2.Text);
            // Both input boxes stay locked for the whole run and are unlocked again only in the
            // finishing branch below.
            csf.txtSetAllPic.Enabled = csf.txtSetTime.Enabled=false;
            if (AllPic == 0)
            {
                csf.txtSetAllPic.Enabled = csf.txtSetTime.Enabled = true;
                csf.fmSnapShot.SelectedIndex = 3;
                csf.fmSnapShot.Show();
                // After the final shot AllPic is set to 999 and the timer is stopped and disabled,
                // so this run raises no further ticks.
                AllPic = 999;
                csf.Timestart.Stop();
                csf.Timestart.Enabled = false; 
            }

            else
            if (TimeCount == 0)
            {
                // The timer is stopped before the blocking sound and capture, so no further tick
                // is raised while they run; it is restarted once the shot is done.
                csf.Timestart.Stop();
                System.Media.SoundPlayer sp = new System.Media.SoundPlayer(System.Windows.Forms.Application.StartupPath + "\\Res\\SnapVoice.wav");
                // PlaySync blocks until the sound finishes, so the shot is always taken after the
                // cue has played.
                sp.PlaySync();
                // When IsIPCAM_mode is 0 the shot goes through the same handler as the capture
                // button; otherwise the selected camera takes the snapshot itself.
                if (IsIPCAM_mode == 0)
                {
                    acquire_capture_Click(acquire_capture, null);
                }
                else
                {
                    // The snapshot folder follows the chosen file type: ".pdf" sends it to
                    // PDFSavePath and every other type to PictureSavePath. A null SelectedItem
                    // would throw here.
                    if (videoAdj.CbSnapFileType.SelectedItem.ToString() == ".pdf")
                    {
                        frame.SelectedCam.SnapDir = frame.PDFSavePath;
                    }
                    else
                    {
                        frame.SelectedCam.SnapDir = frame.PictureSavePath;
                    }
                    frame.SelectedCam.SnapShot();
                }
                // Once AllPic reaches 0, the next tick takes the finishing branch at the top.
                AllPic--;
                TimeCount = int.Parse(csf.txtSetTime.Text);
                csf.Timestart.Start();
            }
            else
            {
                TimeCount--;
            }
            // The countdown is written back to label2 because that label is the only place it is
            // stored between ticks.
            csf.label2.Text = TimeCount.ToString();
        }
        /// <summary>
        /// Lets through only digit keys and backspace. Every other key is marked handled so it
        /// never reaches the box, which means a minus sign cannot be typed.
        /// </summary>
        private void txtSetAllPic_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                int keyChar = (int)e.KeyChar;
                if ((keyChar < 48 || keyChar > 57) && (keyChar != 8))//48~57为0~9（数字），8是退格键
                    e.Handled = true;//经过这个代码，就不响应你输入的非数字键了。
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Clamps the shot count: a negative value becomes 20 and anything above 999 becomes 100,
        /// so typing 1500 leaves 100. Writing Text back raises TextChanged again, but the value is
        /// then in range and stays as it is. Empty or non-numeric text makes int.Parse throw, and
        /// the catch leaves the box unchanged.
        /// </summary>
        private void txtSetAllPic_TextChanged(object sender, EventArgs e)
        {
            try
            {
                int scans = int.Parse(csf.txtSetAllPic.Text);
                if (scans < 0)
                {
                    scans = 20;
                }
                else if (scans > 999)
                {
                    scans = 100;
                }

                csf.txtSetAllPic.Text = scans.ToString();
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Clamps the interval: a negative value becomes 3 and anything above 999 becomes 999.
        /// Empty or non-numeric text is left untouched because of the catch.
        /// </summary>
        private void txtSetTime_TextChanged(object sender, EventArgs e)
        {
            try
            {
                int scans = int.Parse(csf.txtSetTime.Text);
                if (scans < 0)
                {
                    scans = 3;
                }
                else if (scans > 999)
                {
                    scans = 999;
                }
                csf.txtSetTime.Text = scans.ToString();
                // label2 is the countdown that Timerun reads, so editing the interval also resets
                // the next countdown to the new value.
                csf.label2.Text = csf.txtSetTime.Text;
            }
            catch (Exception ex) { }
        }
        /// <summary>
        ///  初始化：标题栏工具窗体
        /// </summary>
        public void annotationtoolsFormInit()
        {
            // Styles the window from frame's current font and measure's back color, shows it, and
            // sets its flag to true so that SetMainForm_Max_Min brings it back after a minimize.
            annotationtoolsform.TopMost = true;
            annotationtoolsform.Font = frame.CurFont;
            annotationtoolsform.BackColor = measure.BackColor;
            annotationtoolsform.ForeColor = this.ForeColor;
            annotationtoolsform.Text = process_annotationtools.Text;
            this.Is_annotationtoolsform_show = annotationtoolsform.Visible = true;

            // This loop styles only the controls already in the window; DocinsertFontPic is added
            // afterwards, so its back color is set on its own line below.
            foreach (Control c in annotationtoolsform.Controls)
            {
                c.Font = frame.CurFont;
                c.BackColor = annotationtoolsform.BackColor;
                c.ForeColor = this.ForeColor;
            }
            DocinsertFontPic.FontColorset.syform = annotationtoolsform;
            DocinsertFontPic.FontColorset.BackColor = Color.Black;
            annotationtoolsform.Controls.Add(DocinsertFontPic);
            DocinsertFontPic.BackColor = annotationtoolsform.BackColor;
            DocinsertFontPic.Location = new System.Drawing.Point(1, 30);
            DocinsertFontPic.label1.Visible = false;
            DocinsertFontPic.BtSetFontSize.Visible = false;
            // The panel is 55 high when IsIPCAM_mode is 0 and 230 otherwise, so the window becomes
            // 30 + 55 + 2 = 87 or 30 + 230 + 2 = 262 high.
            if (IsIPCAM_mode == 0)
            {
                DocinsertFontPic.Height = 55;
            }
            else
            {
                DocinsertFontPic.Height = 230;
            }
            annotationtoolsform.Height = DocinsertFontPic.Location.Y + DocinsertFontPic.Height + 2;

            // Removing each handler before adding it keeps exactly one subscription, even when
            // this Init runs more than once on the same window.
            annotationtoolsform.FormClosing -= new FormClosingEventHandler(annotationtoolsform_FormClosing);
            annotationtoolsform.FormClosing += new FormClosingEventHandler(annotationtoolsform_FormClosing);

            DocinsertFontPic.MouseEnter -= new System.EventHandler(this.DocinsertFontPic_MouseEnter);
            DocinsertFontPic.MouseEnter += new System.EventHandler(this.DocinsertFontPic_MouseEnter);
        }
        /// <summary>
        /// 标题工具窗体的文本属性框控件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DocinsertFontPic_MouseEnter(object sender, EventArgs e)
        {
            // Hovering over the panel gives it focus, but only while the tool window still exists
            // and has not been disposed.
            if (annotationtoolsform != null)
                if (!annotationtoolsform.IsDisposed)
                {
                    DocinsertFontPic.Focus();
                }
        }

        private void annotationtoolsform_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The close is cancelled, so the window object survives and can be shown again. It is
            // only hidden, and its flag is cleared so that restoring the main window keeps it
            // hidden.
            Is_annotationtoolsform_show = annotationtoolsform.Visible = false;
            annotationtoolsform.CloseButtonStatus = ButtonStatus.None;
            e.Cancel = true;
        }

        /// <summary>
        /// 初始化：十字线工具窗体
        /// </summary>
        public void CrossRulesFormInit()
        {
            // Uses the same setup as the annotation window, but the cross-line panel has a fixed
            // size of 198 by 230, which makes the window 30 + 230 + 2 = 262 high.
            CrossRulesform.TopMost = true;
            CrossRulesform.Font = frame.CurFont;
            CrossRulesform.BackColor = measure.BackColor;
            CrossRulesform.ForeColor = this.ForeColor;
            CrossRulesform.Text = m_corss.Text;
            this.Is_CrossRulesform_show = CrossRulesform.Visible = true;

            foreach (Control c in CrossRulesform.Controls)
            {
                c.Font = frame.CurFont;
                c.BackColor = CrossRulesform.BackColor;
                c.ForeColor = this.ForeColor;
            }
            DoccrossRulesetting.ccColor.syform = CrossRulesform;
            DoccrossRulesetting.ccColor.BackColor = Color.Black;
            CrossRulesform.Controls.Add(DoccrossRulesetting);
            DoccrossRulesetting.BackColor = CrossRulesform.BackColor;
            DoccrossRulesetting.Location = new System.Drawing.Point(1, 30);
            DoccrossRulesetting.Width = 198;
            DoccrossRulesetting.Height = 230;
            CrossRulesform.Height = DoccrossRulesetting.Location.Y + DoccrossRulesetting.Height + 2;

            // The remove-then-add pattern keeps a single FormClosing and MouseEnter subscription
            // across repeated calls.
            CrossRulesform.FormClosing -= new FormClosingEventHandler(CrossRulesform_FormClosing);
            CrossRulesform.FormClosing += new FormClosingEventHandler(CrossRulesform_FormClosing);

            DoccrossRulesetting.MouseEnter -= new System.EventHandler(this.DoccrossRulesetting_MouseEnter);
            DoccrossRulesetting.MouseEnter += new System.EventHandler(this.DoccrossRulesetting_MouseEnter);
        }
        /// <summary>
        /// 十字线工具的具体操作控件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DoccrossRulesetting_MouseEnter(object sender, EventArgs e)
        {
            // Focus moves to the cross-line panel on hover only while its window is alive.
            if (CrossRulesform != null)
                if (!CrossRulesform.IsDisposed)
                {
                    DoccrossRulesetting.Focus();
                }
        }

        private void CrossRulesform_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The close is turned into a hide, and the flag is cleared so the window stays hidden
            // when the main window is restored.
            Is_CrossRulesform_show = CrossRulesform.Visible = false;
            CrossRulesform.CloseButtonStatus = ButtonStatus.None;
            e.Cancel = true;
        }

        /// <summary>
        /// 初始化：标注工具窗体
        /// </summary>
        public void DrawToolInit()
        {
            // Unlike the other Init methods, this one sets TopMost after styling. Docdrawset's
            // ccColor gets this window as its syform, but the panel actually added to the window
            // is DocdrawTool.
            drawToolform.Font = frame.CurFont;
            drawToolform.BackColor = measure.BackColor;
            drawToolform.ForeColor = this.ForeColor;
            drawToolform.Text = Process_drawTools.Text;
            drawToolform.TopMost = true;
            this.Is_drawToolform_show = drawToolform.Visible = true;
            Docdrawset.ccColor.syform = drawToolform;
            foreach (Control c in drawToolform.Controls)
            {
                c.Font = frame.CurFont;
                c.BackColor = drawToolform.BackColor;
                c.ForeColor = this.ForeColor;
            }

            drawToolform.Controls.Add(DocdrawTool);
            DocdrawTool.BackColor = drawToolform.BackColor;
            DocdrawTool.Location = new System.Drawing.Point(1, 30);
            // DocdrawTool is 280 high with a 5-pixel margin, so the window becomes 30 + 280 + 5 =
            // 315 high.
            DocdrawTool.Height = 280;
            drawToolform.Height = DocdrawTool.Location.Y + DocdrawTool.Height + 5;
            drawToolform.FormClosing -= new FormClosingEventHandler(drawToolform_FormClosing);
            drawToolform.FormClosing += new FormClosingEventHandler(drawToolform_FormClosing);
            // The handler named docVideoTool_bt1_MouseEnter is the one that serves DocdrawTool.
            DocdrawTool.MouseEnter -= new System.EventHandler(this.docVideoTool_bt1_MouseEnter);
            DocdrawTool.MouseEnter += new System.EventHandler(this.docVideoTool_bt1_MouseEnter);
        }

        /// <summary>
        /// Gives DocdrawTool focus on hover, but only while the drawing window still exists.
        /// </summary>
        private void docVideoTool_bt1_MouseEnter(object sender, EventArgs e)
        {
            if (drawToolform != null)
                if (!drawToolform.IsDisposed)
                {
                    DocdrawTool.Focus();
                }
        }
        /// <summary>
        /// 窗体显隐
        /// </summary>
        private void SetMainForm_Max_Min()
        {
            // While the main window is minimized, all five tool windows are hidden. Otherwise each
            // window takes back its own Is_..._show flag, so a window the user closed stays
            // hidden. Each window is skipped if it is null or disposed.
            if (this.WindowState == FormWindowState.Minimized)
            {
                if (drawToolform != null) if (!drawToolform.IsDisposed) drawToolform.Visible = false;
                if (CrossRulesform != null) if (!CrossRulesform.IsDisposed) CrossRulesform.Visible = false;
                if (annotationtoolsform != null) if (!annotationtoolsform.IsDisposed) annotationtoolsform.Visible = false;
                if (eraserform != null) if (!eraserform.IsDisposed) eraserform.Visible = false;
                if (Imagefiltersform != null) if (!Imagefiltersform.IsDisposed) Imagefiltersform.Visible = false;
            }
            else
            {
                if (drawToolform != null) if (!drawToolform.IsDisposed) drawToolform.Visible = Is_drawToolform_show;
                if (CrossRulesform != null) if (!CrossRulesform.IsDisposed) CrossRulesform.Visible = Is_CrossRulesform_show;
                if (annotationtoolsform != null) if (!annotationtoolsform.IsDisposed) annotationtoolsform.Visible = Is_annotationtoolsform_show;
                if (eraserform != null) if (!eraserform.IsDisposed) eraserform.Visible = Is_eraserform_show;
                if (Imagefiltersform != null) if (!Imagefiltersform.IsDisposed) Imagefiltersform.Visible = Is_Imagefiltersform_show;
            }
        }
        private void drawToolform_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancels the close and only hides the drawing window, clearing its flag to match.
            Is_drawToolform_show = drawToolform.Visible = false;
            drawToolform.CloseButtonStatus = ButtonStatus.None;
            e.Cancel = true;
        }


        /// <summary>
        /// 初始化：去除背景工具
        /// </summary>
        public void eraserFormInit()
        {
            // Uses the same setup as the other tool windows, with extra layout changes to the
            // eraser panel's own buttons and labels before the panel is added.
            eraserform.TopMost = true;
            eraserform.Font = frame.CurFont;
            eraserform.BackColor = measure.BackColor;
            eraserform.ForeColor = this.ForeColor;
            eraserform.Text = process_eraser.Text;
            this.Is_eraserform_show = eraserform.Visible = true;
            foreach (Control c in eraserform.Controls)
            {
                c.Font = frame.CurFont;
                c.BackColor = eraserform.BackColor;
                c.ForeColor = this.ForeColor;
            }
            DoctoolEarse.Bt0.Visible = false;
            DoctoolEarse.Bt0.Visible =true;
            // Bt2 and lb2 are hidden, and lb4 and Bt4 are moved left to x = 7 and x = 15 while
            // keeping their vertical positions.
            DoctoolEarse.Bt2.Visible = DoctoolEarse.lb2.Visible = false;
            DoctoolEarse.lb4.Location = new System.Drawing.Point(7, DoctoolEarse.lb4.Location.Y);
            DoctoolEarse.Bt4.Location = new System.Drawing.Point(15, DoctoolEarse.Bt4.Location.Y);
            eraserform.Controls.Add(DoctoolEarse);
            DoctoolEarse.BackColor = eraserform.BackColor;
            DoctoolEarse.Location = new System.Drawing.Point(1, 30);
            // DocCkRemoveBackground1 is placed at the same (1,30) spot, but this method does not
            // add it to the window.
            DocCkRemoveBackground1.Location = new System.Drawing.Point(1, 30);
            DoctoolEarse.Width = 197;
            DoctoolEarse.Height = 230;
            // The panel is 197 by 230, so the window becomes 30 + 230 + 2 = 262 high.
            eraserform.Height = DoctoolEarse.Location.Y + DoctoolEarse.Height + 2;
            eraserform.FormClosing -= new FormClosingEventHandler(eraserform_FormClosing);
            eraserform.FormClosing += new FormClosingEventHandler(eraserform_FormClosing);
            eraserform.VisibleChanged -= new System.EventHandler(eraserform_VisibleChanged);
            eraserform.VisibleChanged += new System.EventHandler(eraserform_VisibleChanged);
            DoctoolEarse.MouseEnter -= new System.EventHandler(this.DoctoolEarse_MouseEnter);
            DoctoolEarse.MouseEnter += new System.EventHandler(this.DoctoolEarse_MouseEnter);
        }

        private void eraserform_VisibleChanged(object sender, EventArgs e)
        {
        }
        private void DoctoolEarse_MouseEnter(object sender, EventArgs e)
        {
            // Focus moves to the eraser panel on hover only while its window is alive.
            if (eraserform != null)
                if (!eraserform.IsDisposed)
                {
                    DoctoolEarse.Focus();
                }
        }

        private void eraserform_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancels the close, hides the eraser window and clears its flag.
            Is_eraserform_show = eraserform.Visible = false;
            eraserform.CloseButtonStatus = ButtonStatus.None;
            e.Cancel = true;
        }


        public void HHSDKFormInit()
        {

        }

        public void hhsdkformbutton1_Click(object sender, EventArgs e)
        {



        }

        public void hhsdkformbtEnum_Click(object sender, EventArgs e)
        {
            // 枚举局域网内解码器
            OnEnumDevices();
        }
        private void OnEnumDevices()
        {
            // Device enumeration uses a 3000 ms window, and its results arrive through
            // mEnumCallback rather than the return value. Only a non-success return code is
            // reported, through a message box.
            HHSDK.HHERR_CODE hr =
            HHSDK.EnumDevices2(
            3000/*ms*/,
            mEnumCallback);
            if (HHSDK.HHERR_CODE.HHERR_SUCCESS != hr)
            {
                MessageBox.Show("枚举失败");
            }
        }
        private void hhsdkformtreeDevices_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Reads the selected node and returns when there is none; it has no other effect.
            TreeNode oSelectedNode = (sender as TreeView).SelectedNode;
            if (oSelectedNode == null)
            { return; }
        }

        public void hhsdkformbtLoginIn_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 登陆设备
        /// </summary>
        /// <param name="txtDeviceName">设备 ID</param>
        /// <param name="nSubChannel">子码流号</param>
        /// <param name="hOpenChannel">播放句柄</param>
        /// <param name="mServerHandle">登录返回句柄</param>
        private void OnLoginIn(
      string txtIP,
      string txtPort,
      string txtDeviceName,
      string txtUserName,
      string txtPassword,
      int nSubChannel,
      int ScreenNO,
      ref IntPtr hOpenChannel,
      ref IntPtr mServerHandle,
      Panel PLMain, Panel PL)
        {
            string StreamUrlTemp;
            StreamUrlTemp = "rtsp://" + txtIP.ToString() + "/av0_" + nSubChannel.ToString(); ;

            // Records this IP as the selected camera.
            selectIPCam_IP = txtIP.ToString();

            // ScreenNO is 1-based and indexes hw_Players at ScreenNO - 1. Any existing decoder in
            // that slot is destroyed first, so the slot never holds two.
            if (hw_Players[ScreenNO - 1].m_pH264DecCtxl != IntPtr.Zero)
            {
                Decode_DestroyCtrl(hw_Players[ScreenNO - 1].m_pH264DecCtxl);
                hw_Players[ScreenNO - 1].m_pH264DecCtxl = IntPtr.Zero;
                hw_Players[ScreenNO - 1].IsPlaying = false;
            }

            int times = 10;
            // The wait is staggered by screen number: screen 1 waits Delay(10) and screen 3 waits
            // Delay(50), which is 10 + 20 × 2.
            Delay(times + 20 * (ScreenNO - 1));

            // 创建链接控制句柄
            hw_Players[ScreenNO - 1].m_pH264DecCtxl = IntPtr.Zero;
            hw_Players[ScreenNO - 1].m_pH264DecCtxl = Decode_CreateCtrl();
            // A creation failure shows a message naming the zero-based slot, then the method
            // carries on.
            if (hw_Players[ScreenNO - 1].m_pH264DecCtxl == IntPtr.Zero)
            {
                MessageBox.Show("创建链接实例失败NO=" + (ScreenNO - 1).ToString());
            }

            // 设置视频尺寸回调函数 
            Decode_SetVideoSizeCallBack(hw_Players[ScreenNO - 1].m_pH264DecCtxl, mVideoSizeCallback, hw_Players[ScreenNO - 1].m_pH264DecCtxl);

            // Width and height are reset to 0, and the slot's screen, IP, sub-channel, playing
            // flags and both URLs are filled in before playback starts.
            hw_Players[ScreenNO - 1].nheight = hw_Players[ScreenNO - 1].nwidth = 0;
            hw_Players[ScreenNO - 1].DisplayScreenNo = ScreenNO;
            hw_Players[ScreenNO - 1].KodrawNo = ScreenNO - 1;
            hw_Players[ScreenNO - 1].IP = txtIP.ToString();
            hw_Players[ScreenNO - 1].Maliu = nSubChannel;
            hw_Players[ScreenNO - 1].IsPlaying = true;
            hw_Players[ScreenNO - 1].mDisplay = true;
            hw_Players[ScreenNO - 1].Pull_url = StreamUrlTemp;
            hw_Players[ScreenNO - 1].Play_url = StreamUrlTemp;

            // The handle returned to the caller through hOpenChannel is the new decoder handle.
            hOpenChannel = hw_Players[ScreenNO - 1].m_pH264DecCtxl;

            // 开始播放
            int returnNo;

            // The video is rendered into PLMain's window handle; PL is not used in this method.
            returnNo = Decode_StartVideo(hw_Players[ScreenNO - 1].m_pH264DecCtxl, 
                zheima_mode, PLMain.Handle, StreamUrlTemp.ToString());
            if (returnNo != 0)
            {
                MessageBox.Show("播放视频失败NO=" + (ScreenNO - 1).ToString());
            }

            times = 250;
            // The second wait is also staggered: 250 + 30 × (ScreenNO - 1), so screen 2 waits
            // Delay(280).
            Delay(times + 30 * (ScreenNO - 1));

            // 登陆流媒体服务器
            if (TCPMode == 0)
            {
                // Logon runs only when TCPMode is 0. It tries the given password first, then
                // retries once with a fixed fallback password; mServerHandle holds the result of
                // the last attempt.
                HHSDK.HHERR_CODE hr = HHSDK.LogonServer(
           txtIP,
           int.Parse(txtPort),
           txtDeviceName,
           txtUserName,
           txtPassword/*pwd*/,
           0/*blogintype*/,
           out mServerHandle,
           IntPtr.Zero);

                if (HHSDK.HHERR_CODE.HHERR_SUCCESS != hr)
                {
                    hr = HHSDK.LogonServer(
           txtIP,
           int.Parse(txtPort),
           txtDeviceName,
           txtUserName,
           "admin123"/*pwd*/,
           0/*blogintype*/,
           out mServerHandle,
           IntPtr.Zero);
                }

                // If both logon attempts fail, every entry in mIPCamApc with this IP is copied
                // into mLostIPCam, unless that IP is already listed there.
                if (HHSDK.HHERR_CODE.HHERR_SUCCESS != hr)
                {
                    bool ShowProblemIP = false;
                    for (int i = 0; i < mLostIPCam.Count; i++)
                    {
                        if (txtIP.ToString() == mLostIPCam[i].szIp.ToString())
                            ShowProblemIP = true;
                    }
                    if (!ShowProblemIP)
                    {
                        for (int i = 0; i < mIPCamApc.Count; i++)
                        {
                            if (mIPCamApc[i].szIp == txtIP.ToString())
                            {
                                mLostIPCam.Add(mIPCamApc[i]);
                            }
                        }
                    }
                }
                Delay(300);
            }
        }

        /// <summary>
        /// 全屏打开IPCAM
        /// </summary>
        private void FullScreenOnLoginIn(
      string txtIP,
      string txtPort,
      string txtDeviceName,
      string txtUserName,
      string txtPassword,
      int nSubChannel,
      int ScreenNO,
      ref IntPtr hOpenChannel,
      ref IntPtr mServerHandle,
      Panel PLMain, Panel PL)

        {

            // Follows the same steps as OnLoginIn up to the logon, except that selectIPCam_IP is
            // not set. It then works out the stream resolution and stores the slot's details in
            // videoInfo.
            string StreamUrlTemp;
            StreamUrlTemp = "rtsp://" + txtIP.ToString() + "/av0_" + nSubChannel.ToString(); ;

            if (hw_Players[ScreenNO - 1].m_pH264DecCtxl != IntPtr.Zero)
            {
                Decode_DestroyCtrl(hw_Players[ScreenNO - 1].m_pH264DecCtxl);
                hw_Players[ScreenNO - 1].m_pH264DecCtxl = IntPtr.Zero;
                hw_Players[ScreenNO - 1].IsPlaying = false;
            }

            int times = 10;
            Delay(times + 20 * (ScreenNO - 1));

            // 创建链接控制句柄
            hw_Players[ScreenNO - 1].m_pH264DecCtxl = IntPtr.Zero;
            hw_Players[ScreenNO - 1].m_pH264DecCtxl = Decode_CreateCtrl();
            if (hw_Players[ScreenNO - 1].m_pH264DecCtxl == IntPtr.Zero)
            {
                MessageBox.Show("创建链接实例失败NO=" + (ScreenNO - 1).ToString());
            }

            // 设置视频尺寸回调函数 
            Decode_SetVideoSizeCallBack(hw_Players[ScreenNO - 1].m_pH264DecCtxl, mVideoSizeCallback, hw_Players[ScreenNO - 1].m_pH264DecCtxl);

            hw_Players[ScreenNO - 1].nheight = hw_Players[ScreenNO - 1].nwidth = 0;
            hw_Players[ScreenNO - 1].DisplayScreenNo = ScreenNO;
            hw_Players[ScreenNO - 1].KodrawNo = ScreenNO - 1;
            hw_Players[ScreenNO - 1].IP = txtIP.ToString();
            hw_Players[ScreenNO - 1].Maliu = nSubChannel;
            hw_Players[ScreenNO - 1].IsPlaying = true;
            hw_Players[ScreenNO - 1].mDisplay = true;
            hw_Players[ScreenNO - 1].Pull_url = StreamUrlTemp;
            hw_Players[ScreenNO - 1].Play_url = StreamUrlTemp;

            hOpenChannel = hw_Players[ScreenNO - 1].m_pH264DecCtxl;

            // 开始播放
            int returnNo;

            returnNo = Decode_StartVideo(hw_Players[ScreenNO - 1].m_pH264DecCtxl, zheima_mode, PLMain.Handle, StreamUrlTemp.ToString());
            if (returnNo != 0)
            {
                MessageBox.Show("播放视频失败NO=" + (ScreenNO - 1).ToString());
            }

            times = 250;
            Delay(times + 30 * (ScreenNO - 1));

            // 登陆流媒体服务器
            if (TCPMode == 0)
            {
                HHSDK.HHERR_CODE hr = HHSDK.LogonServer(
           txtIP,
           int.Parse(txtPort),
           txtDeviceName,
           txtUserName,
           txtPassword/*pwd*/,
           0/*blogintype*/,
           out mServerHandle,
           IntPtr.Zero);

                if (HHSDK.HHERR_CODE.HHERR_SUCCESS != hr)
                {
                    hr = HHSDK.LogonServer(
           txtIP,
           int.Parse(txtPort),
           txtDeviceName,
           txtUserName,
           "admin123"/*pwd*/,
           0/*blogintype*/,
           out mServerHandle,
           IntPtr.Zero);
                }

                if (HHSDK.HHERR_CODE.HHERR_SUCCESS != hr)
                {
                    bool ShowProblemIP = false;
                    for (int i = 0; i < mLostIPCam.Count; i++)
                    {
                        if (txtIP.ToString() == mLostIPCam[i].szIp.ToString())
                            ShowProblemIP = true;
                    }
                    if (!ShowProblemIP)
                    {
                        for (int i = 0; i < mIPCamApc.Count; i++)
                        {
                            if (mIPCamApc[i].szIp == txtIP.ToString())
                            {
                                mLostIPCam.Add(mIPCamApc[i]);
                            }
                        }
                    }
                }
                Delay(300);
            }
            // chInfo is stored with its default values; nothing here fills it in.
            HHSDK.HH_CHANNEL_INFO_SIMPLE chInfo = new HHSDK.HH_CHANNEL_INFO_SIMPLE();
            HHSDK.HHAV_INFO avInfo = new HHSDK.HHAV_INFO();

            //服务器地址
            //正常服务器是80端口，如果可以测出，GetVideSize自动获取图片宽高
            string ip = txtIP.ToString();
            // The resolution is queried over HTTP with one credential pair and, if that fails,
            // with a second pair. nSubChannel is passed as GetVideSize's mode, which only parses
            // for 0 and 1.
            string picUrl = "http://"+ ip + "/cgi-bin/videocoding_cgi?action=get&channel=0&user=admin&pwd=admin123";
            avInfo.nVideoWidth = 0;
            avInfo.nVideoHeight = 0;
            bool isConn = GetVideSize(nSubChannel, picUrl, 2000, ref avInfo.nVideoWidth, ref avInfo.nVideoHeight);
            if (!isConn)
            {
                picUrl = "http://" + ip + "/cgi-bin/videocoding_cgi?action=get&channel=0&user=admin&pwd=admin";
                isConn = GetVideSize(nSubChannel, picUrl, 2000, ref avInfo.nVideoWidth, ref avInfo.nVideoHeight);
            }
            // If either dimension is still 0, because both queries failed or the mode matched no
            // parse branch, the size falls back to 1920 by 1080.
            if (avInfo.nVideoWidth == 0 || avInfo.nVideoHeight == 0)
            {
                avInfo.nVideoWidth = 1920;
                avInfo.nVideoHeight = 1080;
            }
            // ZoomValue is recomputed from the size only when IsUseFitSize is set;
            // old_IPCam_ZoomValue copies the slot's ZoomValue either way.
            if (IsUseFitSize)
            {
                videoInfo[ScreenNO - 1].ZoomValue = SetWindowMode(videoInfo[ScreenNO - 1].ZoomMode, avInfo.nVideoWidth, avInfo.nVideoHeight, PLMain, PL);
            }
            old_IPCam_ZoomValue = videoInfo[ScreenNO - 1].ZoomValue;

            // The slot's videoInfo entry ends up holding the size, the channel info, the decoder
            // handle and the zero-based window index.
            videoInfo[ScreenNO - 1].avInfo = avInfo;
            videoInfo[ScreenNO - 1].chInfo = chInfo;
            videoInfo[ScreenNO - 1].handleChannel = hOpenChannel;
            videoInfo[ScreenNO - 1].wndIndex = ScreenNO - 1;
        }

        public void IPCam_ReadResToInt(string res, ref int w, ref int h)
        {
            // Parses text of the form "W*H", so "1280*720" gives w = 1280 and h = 720. Text
            // without '*' throws IndexOutOfRangeException, and a non-numeric part throws
            // FormatException; w is already set if only h fails.
            string[] temp = res.Split('*');
            w = int.Parse(temp[0]);
            h = int.Parse(temp[1]);
        }

        public bool GetVideSize(int mode, string picUrl, int timeOut, ref int w, ref int h)
        {
            // Sends an HTTP/1.0 GET without keep-alive, with timeOut in milliseconds. Any
            // exception, such as a timeout, a short response or bad number text, makes it return
            // false, and w may already have been set by then.
            bool iscomplete = false;
            try
            {
                //创建http请求
                string url = picUrl;
                System.Net.HttpWebRequest webrequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);
                webrequest.Method = "GET";
                //内容类型
                webrequest.ContentType = "text/html;charset=UTF-8";
                //将是否和Web资源的持久链接
                webrequest.KeepAlive = false;
                //指定http版本
                webrequest.ProtocolVersion = HttpVersion.Version10;
                webrequest.Timeout = timeOut;
                //获得响应结果
                System.Net.HttpWebResponse webresponse = (System.Net.HttpWebResponse)webrequest.GetResponse();
                StreamReader streamReader = new StreamReader(webresponse.GetResponseStream(), true);
                //读取返回结果
                string result = streamReader.ReadToEnd();
                webresponse.Close();

                // Mode 0 reads the response line at index 2 and mode 1 the line at index 12,
                // taking the text after the first '=' as "W*H", so a line "key=1920*1080" gives
                // 1920 and 1080. A trailing '\r' left by splitting on '\n' is accepted by
                // int.Parse as trailing white space.
                if (mode == 0)
                {
                    string[] tempStr = result.Split('\n');
                    tempStr = tempStr[2].Split('=');
                    string resolution1 = tempStr[1];

                    IPCam_ReadResToInt(resolution1, ref w, ref h);
                }
                else if (mode == 1)
                {
                    string[] tempStr = result.Split('\n');
                    tempStr = tempStr[12].Split('=');
                    string resolution1 = tempStr[1];

                    IPCam_ReadResToInt(resolution1, ref w, ref h);
                }
                // Success is also reported for any other mode, even though w and h are then left
                // as they were.
                iscomplete = true;
            }
            catch (System.Exception ex)
            {
                return iscomplete;
            }
            return iscomplete;
        }

        public static bool DownloadPicture(string picUrl, string savePath, int timeOut)
        {
            // The body is saved only when the Content-Type does not start with "text/"; otherwise
            // the method returns false. Exceptions are not caught: they propagate after the
            // finally block closes the stream and the response.
            bool value = false;
            WebResponse response = null;
            Stream stream = null;
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(picUrl);
                // A timeOut of -1 keeps the request's default timeout.
                if (timeOut != -1) request.Timeout = timeOut;
                response = request.GetResponse();
                stream = response.GetResponseStream();
                if (!response.ContentType.ToLower().StartsWith("text/"))
                    value = SaveBinaryFile(response, savePath);
            }
            finally
            {
                if (stream != null) stream.Close();
                if (response != null) response.Close();
            }
            return value;
        }
        //保存二进制文件
        private static bool SaveBinaryFile(WebResponse response, string savePath)
        {
            // Replaces any existing file at savePath, then copies the response in 1024-byte chunks
            // until Read returns 0. It returns true only after the whole copy completes, and
            // exceptions propagate after both streams are closed.
            bool value = false;
            byte[] buffer = new byte[1024];
            Stream outStream = null;
            Stream inStream = null;
            try
            {
                if (System.IO.File.Exists(savePath))
                    System.IO.File.Delete(savePath);
                outStream = System.IO.File.Create(savePath);
                inStream = response.GetResponseStream();
                int l;
                do
                {
                    l = inStream.Read(buffer, 0, buffer.Length);
                    if (l > 0)
                        outStream.Write(buffer, 0, l);
                }
                while (l > 0);
                value = true;
            }
            finally
            {
                if (outStream != null) outStream.Close();
                if (inStream != null) inStream.Close();
            }
            return value;
        }
    }
}
