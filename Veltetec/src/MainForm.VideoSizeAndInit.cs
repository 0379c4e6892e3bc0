/*
 * Builds and wires the main window at startup, and sizes the live IP-camera preview whenever the
 * decoder reports a new frame size. The constructor uses the product name to pick the layout and
 * measurement units, and loads a per-product settings file. It then attaches the document panes,
 * the photo list and the camera SDK callbacks, starts a background auto-connect thread and
 * prepares a single decoder player slot. VideoSizeCallback matches a size change to that slot,
 * asks the camera for its configured size, picks a display size, updates the zoom readouts and
 * videoInfo, and starts a thread to rebuild the multi-screen view. SetWindowMode fits pb_SSKDK0
 * inside a chosen pane and returns the zoom rate. The remaining fields hold camera image-parameter
 * profiles and UI, measurement, thread and timer state that other parts of the form share.
 */
using System;
using System.IO.Ports;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Collections;
using System.Text;
using System.Threading;
using System.Timers;



using ZentatoType;





using AxKoDrawLib;//2020.09.04新增加金相显微镜
using Timer = System.Windows.Forms.Timer;
using Veltetec.oComponent;


namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter
    {
        public MainForm()
        {
            // Product-specific branches in this constructor are exact, case-sensitive string
            // matches on Application.ProductName, so a name differing only in spacing or case
            // falls through to the default layout.
            if (Application.ProductName == "Pixit Pro" || Application.ProductName == "KoPa Pro" || Application.ProductName == "KoPa Capture" || Application.ProductName == "Micro Capture" || Application.ProductName == "鑫丽维康" || Application.ProductName == "MelbeTor-O")
            {
                this.spEx2.CollapseStatus = Veltetec.oComponent.CollapseStatus.PanelA;
            }
            InitializeComponent();
          

            // With this off, Windows Forms does not raise InvalidOperationException when controls
            // are touched from non-UI threads such as the auto-connect thread started below.
            CheckForIllegalCrossThreadCalls = false;

            
            // As a registered message filter, the form's PreFilterMessage sees each message from
            // this thread's message loop before it is dispatched.
            Application.AddMessageFilter(this);

            // The settings file is chosen by product name, so each product reads its own ini under
            // the setting\app folder.
            frame = new FrameClass(AppSetZentatoId.Variables.SettingIniFilePath + ".\\setting\\app\\" + Application.ProductName + ".ini");
            
                      // Both unit boxes are cleared and refilled with the same six units in the
                      // same order, so a given index means the same unit in either box.
                      if (Application.ProductName == "Proscope Capture")
            {
                cbMeasureUnit.Items.Clear();
                cbMeasureUnit.Items.Add("mm");
                cbMeasureUnit.Items.Add("cm");
                cbMeasureUnit.Items.Add("inch");
                cbMeasureUnit.Items.Add("μm");
                cbMeasureUnit.Items.Add("mil");
                cbMeasureUnit.Items.Add("thou");
                DoccbMeasureUnit.Items.Clear();
                DoccbMeasureUnit.Items.Add("mm");
                DoccbMeasureUnit.Items.Add("cm");
                DoccbMeasureUnit.Items.Add("inch");
                DoccbMeasureUnit.Items.Add("μm");
                DoccbMeasureUnit.Items.Add("mil");
                DoccbMeasureUnit.Items.Add("thou");

            }
            

            InitForm();

            // ScreenNumber starts at 1, and VideoSizeCallback updates the document zoom slider
            // only while it is still 1.
            wnds = new KoWindow(spEx3.Panel1, new AxKoDraw[] { pnDoc1, pnDoc2, pnDoc3, pnDoc4 });
            wnds.ScreenNumber = 1 ;

            olv = new oPhotoAlbum2.oListView(lvDoc);

            // Reading Handle creates the form's window handle if it does not exist yet, so the
            // list view gets a valid target for its messages.
            olv.SetReceiveMsgWnd(Handle);

            fs = new oPhotoAlbum2.Files();
            if (Application.ProductName == "3R Anyty  Microscope 03U" || Application.ProductName == "3R Anyty  Microscope 03W" || Application.ProductName == "3R Anyty SSDT Microscope")
            {
                BackColor = Color.White;
                ForeColor = Color.Black;
                spEx1.Panel1.BackColor = Color.White;
            }

            // The delegates are kept in fields so they stay reachable as long as the form does. A
            // delegate held only by native code can be garbage-collected.
            mEnumCallback = new HHSDK.CallbackDelegateEnumCB(EnumCallback);
            mChannelStreamback = new HHSDK.CallbackDelegateChannelStreamCB(ChannelStreamCB);

            mMsgCB = new HHSDK.CallbackDelegateMessageCB(MessageCB);
            
            // TCPMode is still at its field initial value of 0 here, so the message callback is
            // registered. The returned error code is not checked.
            if (TCPMode == 0)
            {
                HHSDK.HHERR_CODE hhRet1 = HHSDK.MessageCallback(mMsgCB);
            }
            // There is one video parameter entry, matching the single player slot created below,
            // and it starts with brightness 0.
            wifiCameraVideoParm = new hwVideoParam[1];

            for (int but = 0; but < wifiCameraVideoParm.Length; but++)
            {
                hwVideoParam hw_Video = new hwVideoParam();
                hw_Video.Brightness = 0;
                wifiCameraVideoParm[but] = hw_Video;
            }


            // IPCamOnInit runs to completion before the auto-connect thread starts. The thread is
            // a background thread, so it does not keep the process alive after the foreground
            // threads end.
            IPCamOnInit();
            oThread_AutoApcConinte = new Thread(AutoApcConinte);//自动连接热拔插寻找IP摄像头线程

            oThread_AutoApcConinte.IsBackground = true;
            oThread_AutoApcConinte.Start();//启动线程
           
            // There is one player slot with a zero decoder context. VideoSizeCallback finds a
            // player by comparing the callback's context with m_pH264DecCtxl, so until that
            // pointer is set, only a zero context matches this slot.
            mVideoSizeCallback = new CallbackDelegateVideoSizeCB(VideoSizeCallback);
            hw_Players = new hw[1];
            for (int i = 0; i < hw_Players.Length; i++)
            {
                hw hw = new hw();
                hw.m_pH264DecCtxl = IntPtr.Zero;
                hw_Players[i] = hw;
            }
           
            
        }
        /// <summary>
        /// This is called by the decoder when the video size changes. It hides the Wi-Fi connecting
        /// label and fits the preview to the new size. When called on the decoder's thread it
        /// posts itself to the UI thread before touching controls or videoInfo.
        /// </summary>
        private void VideoSizeCallback(int width, int height, IntPtr context)
        {
            // BeginInvoke queues the call on the UI thread and returns at once, so the decoder
            // thread is not held up. The lambda carries width, height and context unchanged.
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => VideoSizeCallback(width, height, context)));
                return;
            }
            lbWiFiConond.Visible = false;
            bool is_ = false;
            for (int i = 0; i < hw_Players.Length; ++i)
            {
                // Empty slots are skipped so the context comparison below never dereferences null.
                if (null == hw_Players[i]) continue;

                if (context == hw_Players[i].m_pH264DecCtxl)
                {
                    is_ = true;
                    // If the stored size already equals the reported size, nothing is redone for
                    // that slot, including the HTTP queries and the thread start. Queued calls run
                    // one at a time on the UI thread, so a duplicate size is caught here.
                    if (hw_Players[i].nwidth == width && hw_Players[i].nheight == height)
                        continue;

                    hw_Players[i].nwidth = width;
                    hw_Players[i].nheight = height;

                    // This channel info is left at its default values and is stored into
                    // videoInfo[i].chInfo further down.
                    HHSDK.HH_CHANNEL_INFO_SIMPLE my_mInfo = new HHSDK.HH_CHANNEL_INFO_SIMPLE();
                    HHSDK.HHAV_INFO av_Info = new HHSDK.HHAV_INFO();

                    //设置新的视频大小
                    av_Info.nVideoWidth = width;
                    av_Info.nVideoHeight = height;

                    // Both start at 0 and keep that value unless GetVideSize writes them. The 0 is
                    // what triggers the 960x540 fallback below.
                    int my_nVideoWidth = 0, my_nVideoHeight = 0;
                    // The stream's configured size is queried over HTTP with a 1000 ms timeout,
                    // first with one password and then with a second one if that fails. The call
                    // runs on the UI thread and can block it for up to about two seconds.
                    string url = "http://" + hw_Players[i].IP.ToString() + "/cgi-bin/videocoding_cgi?action=get&channel=0&user=admin&pwd=admin123";
                    bool ff = GetVideSize(0, url, 1000, ref my_nVideoWidth, ref my_nVideoHeight);
                    if (!ff)
                    {
                        url = "http://" + hw_Players[i].IP.ToString() + "/cgi-bin/videocoding_cgi?action=get&channel=0&user=admin&pwd=admin";
                        ff = GetVideSize(0, url, 1000, ref my_nVideoWidth, ref my_nVideoHeight);
                    }
                    // The block runs only when the reported width equals neither the decoded width
                    // nor the decoded height. For example, with decoded 1920x1080 and reported
                    // 1920x1080 it is skipped, and av_Info keeps 1920x1080.
                    if (my_nVideoWidth != width && my_nVideoWidth != height)
                    {
                        // When the query yields nothing, 960x540 is assumed as the configured
                        // size.
                        if (my_nVideoWidth == 0 || my_nVideoHeight == 0)
                        {
                            my_nVideoWidth = 960; my_nVideoHeight = 540;
                        }
                        // d is the camera's aspect ratio and p is the decoded one, compared as
                        // exact doubles. Equal fractions such as 1920/1080 and 960/540 give the
                        // same double, so they compare equal.
                        double d = (double)my_nVideoWidth / (double)my_nVideoHeight;
                        double p = (double)width / (double)height;

                        // Example with decoded 1280x720 and nothing reported: the fallback gives
                        // d=960/540, which equals p=1280/720, so av_Info stays 1280x720. With
                        // decoded 1920x1080 and reported 960x720, the ratios differ and the next
                        // check applies.
                        if (d != p)//要求固件除16，并且要求获取的视频宽高相乘除16时，获取视频宽高是固件原本宽高，否则获取宽高是16的倍数宽高
                        {
                           
                            double d3 = (double)960 / (double)720;
                           
                            // A reported ratio of exactly 960/720 gives a display size of 960x750.
                            // Any other mismatched ratio gives 960x540.
                            if(d == d3)
                            {
                                av_Info.nVideoWidth = 960;
                                av_Info.nVideoHeight = 750;
                            }
                            else
                            {
                                av_Info.nVideoWidth = 960;
                                av_Info.nVideoHeight = 540;
                            }
                           
                        }
                       
                    }
                   
                    
                    // The zoom mode is read from videoInfo[i + 1] and the result is stored in
                    // videoInfo[i]. With the single player, i is 0, so the mode comes from entry
                    // 1. This SetWindowMode overload takes the preview control and panel, not the
                    // screen number used by the overload below.
                    videoInfo[i].ZoomValue = SetWindowMode(videoInfo[i + 1].ZoomMode, av_Info.nVideoWidth, av_Info.nVideoHeight, pb_SSKDK0, spEx3.Panel1);//根据图片视屏显示我模式设置参数大小

                    if (wnds.ScreenNumber == 1)
                    {
                        // The handler is detached while Value is set, so that if setting Value
                        // raises TrackValueChaned, DocTezoom_ValueChaned does not run for this
                        // programmatic change. It is reattached right after.
                        DoctheLowerToolbar.Tezoom.TrackValueChaned -=
                            new EventHandler(DocTezoom_ValueChaned);
                        DoctheLowerToolbar.Tezoom.Value = videoInfo[i].ZoomValue;
                        DoctheLowerToolbar.Tezoom.TrackValueChaned +=
                            new EventHandler(DocTezoom_ValueChaned);
                        videoInfo[i].avInfo = av_Info;
                    }
                   
                    // The zoom is remembered and shown in both readouts as a percent, e.g. a
                    // ZoomValue of 85 shows "85%".
                    old_IPCam_ZoomValue = videoInfo[i].ZoomValue;
                    IPCam_lbZoom.Text = videoInfo[i].ZoomValue.ToString() + "%";//底部栏显示窗口足屏大小
                    t_zoomdisp.Text = videoInfo[i].ZoomValue.ToString() + "%";//底部栏右上角大小设置显示窗口足屏大小
                    videoInfo[i].avInfo = av_Info;

                    videoInfo[i].chInfo = my_mInfo;
                    // The channel handle is cleared and the window index is set to the slot index
                    // before the init thread starts, so that thread reads the updated entry.
                    videoInfo[i].handleChannel = IntPtr.Zero;


                    videoInfo[i].wndIndex = i;

                    // Each accepted size change starts a new background thread that runs
                    // IPCam_MultipleScreen_KoInit.
                    Thread my_Thread = new Thread(IPCam_MultipleScreen_KoInit);
                    my_Thread.IsBackground = true;
                    my_Thread.Start();
                }
            }
        }

        private int SetWindowMode(IPCamZoomMode mode, int videoWidth, int videoHeight, int ScreenNo, ref Point VideoSourPlayerLocation, ref Size VideoSourPlayerSize)
        {
            // A zero width or height returns zoom 0 and leaves pb_SSKDK0 where it is.
            if (videoWidth == 0 || videoHeight == 0)
                return 0;

            SizeF videoSize = new SizeF(videoWidth, videoHeight);
            Rectangle playerRect = new Rectangle(pb_SSKDK0.Location, pb_SSKDK0.Size);
            // ScreenNo is one-based: ScreenNo 1 selects KoWindows[0].
            Control koWindow = (Control)wnds.KoWindows[ScreenNo - 1];
            Point screenLocation = PointToScreen(koWindow.Location);
            Rectangle windowRect = new Rectangle(screenLocation, koWindow.Size);
            // SetRectZoomMode computes the target rectangle for the video inside the pane for the
            // given mode. Its location and size are used as the first placement below.
            RectangleF zoomRect = SetRectZoomMode(mode, windowRect, playerRect, videoSize);

            pb_SSKDK0.Refresh();
            // pb_SSKDK0 goes to the zoom rectangle, then its top moves to 2 px below the pane's
            // screen top and it loses 2 px of height. It is then centred vertically: Y = top +
            // paneHeight/2 - height/2. For example, a 600 px pane and a 400 px player give an
            // offset of 300 - 200 = 100.
            pb_SSKDK0.Location = new Point(GetMaxInt(zoomRect.Location.X), GetMaxInt(zoomRect.Location.Y));
            pb_SSKDK0.Size = zoomRect.Size.ToSize();
            pb_SSKDK0.Location = new Point(pb_SSKDK0.Location.X, screenLocation.Y + 2);
            pb_SSKDK0.Height = pb_SSKDK0.Size.Height - 2;
            pb_SSKDK0.Location = new Point(pb_SSKDK0.Location.X, pb_SSKDK0.Location.Y + koWindow.Height / 2 - pb_SSKDK0.Height / 2);

            // A player at least as wide as the pane is narrowed to the pane width minus 10, e.g.
            // 820 in an 800 pane becomes 790.
            if (pb_SSKDK0.Width >= koWindow.Width)
            {
                pb_SSKDK0.Width = koWindow.Width - 10;
            }

            // If the left edge falls left of the pane's X + 2, the player is centred horizontally.
            // For example, an 800 pane with a 790 player gives offset 5, so X = paneX + 7.
            if (pb_SSKDK0.Location.X < koWindow.Location.X + 2)
            {
                int offsetX = koWindow.Width / 2 - pb_SSKDK0.Width / 2;
                pb_SSKDK0.Location = new Point(koWindow.Location.X + 2 + offsetX, pb_SSKDK0.Location.Y);
            }

            // This trims 2 more pixels from the height after the vertical centring above, which
            // used the earlier height.
            pb_SSKDK0.Height = pb_SSKDK0.Height - 2;
            Delay(2);
            // The returned zoom is computed from zoomRect and the video size, so the width cap and
            // height trims above do not change it.
            return GetCurrentZoomRate(zoomRect, videoSize);
        }

        private void InitForm()
        {
        }

        private void SetTabControlStyle(TabControl tab)
        {
            // In design mode, or when there are no pages, only the flat-button appearance is
            // applied.
            tab.Appearance = TabAppearance.FlatButtons;
            if (!DesignMode && tab.TabPages.Count > 0)
            {
                TabPage firstPage = tab.TabPages[0];
                // The region is the first page's bounds in the tab control's coordinates.
                // Everything outside it, including the tab header strip, is neither drawn nor
                // hit-tested.
                tab.Region = new Region(new RectangleF(firstPage.Left, firstPage.Top, firstPage.Width, firstPage.Height));
            }
        }


        /// <summary>
        /// Five dash styles, at indexes 0 to 4.
        /// </summary>
        private System.Drawing.Drawing2D.DashStyle[] adsLine = {
                                 System.Drawing.Drawing2D.DashStyle.Solid,
                                 System.Drawing.Drawing2D.DashStyle.Dash,
                                 System.Drawing.Drawing2D.DashStyle.Dot,
                                 System.Drawing.Drawing2D.DashStyle.DashDot,
                                 System.Drawing.Drawing2D.DashStyle.DashDotDot};

        StringCollection SelectedFilePathsOlv = null;

        public bool IsGlassQmPassWord = false;

        private bool IsOpenTwoCamera = false;

        public bool IsWifiMsgChcekOK = false;


        public Thread dd_start_get_oThread = null ;

        bool IsfirstStartPreview = true;
        private Veltetec.oComponent.FormEx.ColorPickerDialog ZentatoColorWnd = null;
        private ZentatoType.EDrawArgument KodarwParam = ZentatoType.EDrawArgument.argSetBackColor;
        public string pdfTojpgFilePath = "";

        private string G3_4K_Sn = "";
        private bool is_G3_ShenWu = false;

        /// <summary>
        /// 工业务
        /// </summary>
        private int xw32_GongYe_Brightness_DefalutVal = 0;
        /// <summary>
        /// Each camera profile in this block and the ones below has the same eleven settings in the
        /// same order: brightness, contrast, saturation, sharpness, gamma, gain, auto white
        /// balance, B, R, auto exposure and exposure.
        /// </summary>
        private int xw32_GongYe_Contrast_DefalutVal =48;
        private int xw32_GongYe_Saturation_DefalutVal = 56;
        private int xw32_GongYe_Sharpness_DefalutVal = 0;
        private int xw32_GongYe_Gamma_DefalutVal = 112;
        private int xw32_GongYe_Gain_DefalutVal = 32;
        private bool xw32_GongYe_autoWhiteBalance_DefalutVal = true;
        private int xw32_GongYe_B_DefalutVal =  0;
        private int xw32_GongYe_R_DefalutVal =  0;
        private bool xw32_GongYe_autoExposure_DefalutVal = true;
        private int xw32_GongYe_Exposure_DefalutVal =  0;

        /// <summary>
        /// 生物
        /// </summary>
        private int xw32_ShenWu_Brightness_DefalutVal = 5;
        private int xw32_ShenWu_Contrast_DefalutVal = 40;
        private int xw32_ShenWu_Saturation_DefalutVal = 64;
        private int xw32_ShenWu_Sharpness_DefalutVal = 80;
        private int xw32_ShenWu_Gamma_DefalutVal = 78;
        private int xw32_ShenWu_Gain_DefalutVal = 112;
        private bool xw32_ShenWu_autoWhiteBalance_DefalutVal = true;
        private int xw32_ShenWu_B_DefalutVal = 0;
        private int xw32_ShenWu_R_DefalutVal = 0;
        private bool xw32_ShenWu_autoExposure_DefalutVal = true;
        private int xw32_ShenWu_Exposure_DefalutVal = 0;

        /// <summary>
        /// 生物20210623
        /// </summary>
        private int xw32_ShenWu_2_Brightness_DefalutVal = 30;
        private int xw32_ShenWu_2_Contrast_DefalutVal = 32;
        private int xw32_ShenWu_2_Saturation_DefalutVal = 64;
        private int xw32_ShenWu_2_Sharpness_DefalutVal = 0;
        private int xw32_ShenWu_2_Gamma_DefalutVal = 78;
        private int xw32_ShenWu_2_Gain_DefalutVal = 68;
        private bool xw32_ShenWu_2_autoWhiteBalance_DefalutVal = true;
        private int xw32_ShenWu_2_B_DefalutVal = 0;
        private int xw32_ShenWu_2_R_DefalutVal = 0;
        private bool xw32_ShenWu_2_autoExposure_DefalutVal = true;
        private int xw32_ShenWu_2_Exposure_DefalutVal = 0;


        /// <summary>
        /// For each xw32 profile, the current values start equal to that profile's defaults above.
        /// </summary>
        private int xw32_GongYe_Brightness_Val = 0;
        private int xw32_GongYe_Contrast_Val = 48;
        private int xw32_GongYe_Saturation_Val = 56;
        private int xw32_GongYe_Sharpness_Val = 0;
        private int xw32_GongYe_Gamma_Val = 112;
        private int xw32_GongYe_Gain_Val = 32;
        private bool xw32_GongYe_autoWhiteBalance_Val = true;
        private int xw32_GongYe_B_Val = 0;
        private int xw32_GongYe_R_Val = 0;
        private bool xw32_GongYe_autoExposure_Val = true;
        private int xw32_GongYe_Exposure_Val = 0;
        

        /// <summary>
        /// 生物
        /// </summary>
        private int xw32_ShenWu_Brightness_Val = 5;
        private int xw32_ShenWu_Contrast_Val = 40;
        private int xw32_ShenWu_Saturation_Val = 64;
        private int xw32_ShenWu_Sharpness_Val = 80;
        private int xw32_ShenWu_Gamma_Val = 78;
        private int xw32_ShenWu_Gain_Val = 112;
        private bool xw32_ShenWu_autoWhiteBalance_Val = true;
        private int xw32_ShenWu_B_Val = 0;
        private int xw32_ShenWu_R_Val = 0;
        private bool xw32_ShenWu_autoExposure_Val = true;
        private int xw32_ShenWu_Exposure_Val = 0;

        /// <summary>
        /// 生物20210623
        /// </summary>
        private int xw32_ShenWu_2_Brightness_Val = 30;
        private int xw32_ShenWu_2_Contrast_Val = 32;
        private int xw32_ShenWu_2_Saturation_Val = 64;
        private int xw32_ShenWu_2_Sharpness_Val = 0;
        private int xw32_ShenWu_2_Gamma_Val = 78;
        private int xw32_ShenWu_2_Gain_Val = 68;
        private bool xw32_ShenWu_2_autoWhiteBalance_Val = true;
        private int xw32_ShenWu_2_B_Val = 0;
        private int xw32_ShenWu_2_R_Val = 0;
        private bool xw32_ShenWu_2_autoExposure_Val = true;
        private int xw32_ShenWu_2_Exposure_Val = 0;


        //4k相机
        private int G3_GongYe_Brightness_DefalutVal = 0;
        private int G3_GongYe_Contrast_DefalutVal = 40;
        private int G3_GongYe_Saturation_DefalutVal = 64;
        private int G3_GongYe_Sharpness_DefalutVal = 80;
        private int G3_GongYe_Gamma_DefalutVal = 100;
        private int G3_GongYe_Gain_DefalutVal = 32;
        private bool G3_GongYe_autoWhiteBalance_DefalutVal = true;
        private int G3_GongYe_B_DefalutVal = 0;
        private int G3_GongYe_R_DefalutVal = 0;
        private bool G3_GongYe_autoExposure_DefalutVal = true;
        private int G3_GongYe_Exposure_DefalutVal = 0;

        /// <summary>
        /// 生物
        /// </summary>
        private int G3_ShenWu_Brightness_DefalutVal = 5;
        private int G3_ShenWu_Contrast_DefalutVal = 40;
        private int G3_ShenWu_Saturation_DefalutVal = 60;
        private int G3_ShenWu_Sharpness_DefalutVal = 50;
        private int G3_ShenWu_Gamma_DefalutVal = 110;
        private int G3_ShenWu_Gain_DefalutVal = 112;
        private bool G3_ShenWu_autoWhiteBalance_DefalutVal = true;
        private int G3_ShenWu_B_DefalutVal = 0;
        private int G3_ShenWu_R_DefalutVal = 0;
        private bool G3_ShenWu_autoExposure_DefalutVal = true;
        private int G3_ShenWu_Exposure_DefalutVal = 0;

        /// <summary>
        /// 生物20210623
        /// </summary>
        private int G3_ShenWu_2_Brightness_DefalutVal=22;
        private int G3_ShenWu_2_Contrast_DefalutVal = 30;
        private int G3_ShenWu_2_Saturation_DefalutVal = 64;
        private int G3_ShenWu_2_Sharpness_DefalutVal = 0;
        private int G3_ShenWu_2_Gamma_DefalutVal = 78;
        private int G3_ShenWu_2_Gain_DefalutVal = 76;
        private bool G3_ShenWu_2_autoWhiteBalance_DefalutVal = true;
        private int G3_ShenWu_2_B_DefalutVal = 0;
        private int G3_ShenWu_2_R_DefalutVal = 0;
        private bool G3_ShenWu_2_autoExposure_DefalutVal = true;
        private int G3_ShenWu_2_Exposure_DefalutVal = 0;


        /// <summary>
        /// The G3 industrial current values do not start at their defaults: contrast 64 vs 40,
        /// sharpness 0 vs 80, gamma 112 vs 100 and gain 45 vs 32.
        /// </summary>
        private int G3_GongYe_Brightness_Val = 0;
        private int G3_GongYe_Contrast_Val = 64;
        private int G3_GongYe_Saturation_Val = 64;
        private int G3_GongYe_Sharpness_Val = 0;
        private int G3_GongYe_Gamma_Val = 112;
        private int G3_GongYe_Gain_Val = 45;
        private bool G3_GongYe_autoWhiteBalance_Val = true;
        private int G3_GongYe_B_Val = 0;
        private int G3_GongYe_R_Val = 0;
        private bool G3_GongYe_autoExposure_Val = true;
        private int G3_GongYe_Exposure_Val = 0;


        /// <summary>
        /// 生物
        /// </summary>
        private int G3_ShenWu_Brightness_Val = 5;
        private int G3_ShenWu_Contrast_Val = 40;
        private int G3_ShenWu_Saturation_Val = 60;
        private int G3_ShenWu_Sharpness_Val = 50;
        private int G3_ShenWu_Gamma_Val = 110;
        /// <summary>
        /// The G3 biological gain starts at 76 while its default is 112. The other G3 biological
        /// values match their defaults, as do all of the second G3 biological profile's.
        /// </summary>
        private int G3_ShenWu_Gain_Val =76;
        private bool G3_ShenWu_autoWhiteBalance_Val = true;
        private int G3_ShenWu_B_Val = 0;
        private int G3_ShenWu_R_Val = 0;
        private bool G3_ShenWu_autoExposure_Val = true;
        private int G3_ShenWu_Exposure_Val = 0;

        /// <summary>
        /// 生物20210623
        /// </summary>
        private int G3_ShenWu_2_Brightness_Val = 22;
        private int G3_ShenWu_2_Contrast_Val = 30;
        private int G3_ShenWu_2_Saturation_Val = 64;
        private int G3_ShenWu_2_Sharpness_Val = 0;
        private int G3_ShenWu_2_Gamma_Val = 78;
        private int G3_ShenWu_2_Gain_Val = 76;
        private bool G3_ShenWu_2_autoWhiteBalance_Val = true;
        private int G3_ShenWu_2_B_Val = 0;
        private int G3_ShenWu_2_R_Val = 0;
        private bool G3_ShenWu_2_autoExposure_Val = true;
        private int G3_ShenWu_2_Exposure_Val = 0;



        //是否分光系摄像头
        private bool Is_FenGuangXi = false;

        public Thread ddd_wifi_get_oThread = null;
        public Thread ddd_wifi_getgetmmm_oThread = null;

        private int workmod_Val = 0;//操作模式三种摄像头模式

        private bool IsWiFiCam = false;
        #region comment

        public POINTAPI pt = new POINTAPI();//鼠标位置

        private Clip capForm = null; //截图form

        /// <summary>
        /// The initial capacity is 260 characters, the classic Windows path length. A StringBuilder
        /// grows beyond it if needed.
        /// </summary>
        private StringBuilder Recordfilepath = new StringBuilder(260);
        private string old_PreviewRes = "";


        private bool Is5MRecord = false;

        public bool is_recordVideoing_ = false;

        Uvc8M.M8.PHOTO_FORMAT m8SnapFormat = Uvc8M.M8.PHOTO_FORMAT.Photo_Format_JPG;

        public bool OpenOcr = false;
        

        private int old_IPCam_ZoomValue = 0;
        #endregion

        int isConistCount = 0;
        int isFindCount = 1;

        int LineWith = 8;
        int LineType = 0;
        int LineParent = 0;
        private string MaSize = "";
        private string subSize = "";
        private string filpValue = "";
        private string mirrorValue = "";

        IntPtr Select_mServerHandle = IntPtr.Zero;
        IntPtr Select_hOpenChannel = IntPtr.Zero;
        int IPCam_Select_nSubChannel = 0;
        int IPCam_Select_Index = 0;


        /// <summary>
        /// The interval is 7000 ms. A System.Timers.Timer is created disabled, and its Elapsed
        /// event runs on a thread-pool thread unless a SynchronizingObject is set.
        /// </summary>
        public System.Timers.Timer AfFishChk = new System.Timers.Timer(7000);
        string selectIPCam_IP = "";

        IntPtr SelectFullScreenIPCam_hOpenChannel = IntPtr.Zero;
        IntPtr SelectFullScreenIPCam_mServerHandle = IntPtr.Zero;
      

        HHSDK.CallbackDelegateMessageCB mMsgCB = null;

        int ddddd = 0;
        private bool IsGongYe_first = true;
        private bool IsShenWu_2_first = true;

      
        bool run = false;
        public int SaveDemarcateUnit = 0;
        public bool HiddenOCR = false;
        /// <summary>
        /// Like the other System.Timers.Timer fields, Elapsed runs off the UI thread unless a
        /// SynchronizingObject is set.
        /// </summary>
        private System.Timers.Timer timerSlideshow = new System.Timers.Timer(3000);//3000ms

        private string showpictruePath = null;


        private bool Is_Imagefiltersform_show = false;
        LOGFONT dangchang_logFont = new LOGFONT();
        ArrayList brushArray = new ArrayList(); //画布列表

        private bool IsFullScreen = false;//16（原版为false）

        public int aa = 0;

       

        private int VideoImageMove_move_step = 1;//放大倍数步长


        #region comment 

        private int SaveSelectedWindowsIndex = 99;

        private List<string[]> Measured_output1 = new List<string[]>();
        private List<string[]> Measured_delSave1 = new List<string[]>();
        private List<string[]> Measured_output2 = new List<string[]>();
        private List<string[]> Measured_delSave2 = new List<string[]>();
        private List<string[]> Measured_output3 = new List<string[]>();
        private List<string[]> Measured_delSave3 = new List<string[]>();
        private List<string[]> Measured_output4 = new List<string[]>();
        private List<string[]> Measured_delSave4 = new List<string[]>();

        public int m_nEntityId = 0;
        public bool Is_drawTool_ = false;
        public bool Is_Text_ = false;
        public bool IsFirstDocPage = true;

        string pdfDir;
        string pidDir;
        string ocrDir;
        string recordDir;
        #endregion
        private String sectionName = "AdsetForm";
        private int backLight = 0;
        private int targetLight = 0;
        private int AllPic = 999; //定义图片总数为999，超出不达会提示
        public bool IsFirstOpenVideDis = true;//第一次视频显示标值
        public bool IsFirstOpenDocDis = true;//第一次文档显示标值

        private bool Is_annotationtoolsform_show = false;//注标工具form已经显示
        private bool Is_CrossRulesform_show = false;//十字线工具form已经显示
        private bool Is_drawToolform_show = false; //绘图工具form已经显示
        private bool Is_eraserform_show = false;//橡皮擦工具form已经显示

        public int IsIPCAM_mode = 2;//摄像头类型，默认单一IP摄像头
        /// <summary>
        /// The camera image settings here are bytes (0 to 255), the white-balance channels are
        /// ushort, and the exposure values are unsigned 32-bit.
        /// </summary>
        private byte isAec = 0;
        private byte isAwb = 0;
        private byte BRIGHTNESS = 0;
        private byte HUE = 0;
        private byte CONTRAST = 0;
        private byte SHARPNESS = 0;
        private byte GAMMA = 0;
        private byte SATURATION = 0;
        private byte AUTOBLC = 0;
        private byte BLCLEVEL = 0;
        private byte ANTIFOG = 0;
        private byte AGCLEVEL = 0;
        private ushort wbR = 0;
        private ushort wbG = 0;
        private ushort wbB = 0;
        private UInt32 expValue = 0;
        private UInt32 wExpTimeMax = 0;

        /// <summary>
        /// An 8000 ms timer, disabled until started, that sits next to the list of lost cameras
        /// declared below.
        /// </summary>
        public System.Timers.Timer mLostIPCamReTimer = new System.Timers.Timer(8000);

        /// <summary>
        /// There are 51 entries. VideoSizeCallback reads both index i and index i + 1, so i must
        /// stay below 50.
        /// </summary>
        VideoInfo[] videoInfo = new VideoInfo[51];
        IntPtr mServerHandle = IntPtr.Zero;
        TreeNode mSelectedNode = null;
        public int zheima_mode = -1; //左右护目镜模式
        private bool IsUseFitSize = true;
        private int frameIndex = -1;
        private int matchMode = 0;
        private bool bEdge = false;

        private byte[] pOut = null;
        private List<String> mEdofFilePaths = new List<String>();

        public bool IsAutoAPCConintaoThreadExit = true;

        private System.Collections.Generic.List<IPCam> mIPCamApc = new System.Collections.Generic.List<IPCam>();
        private System.Collections.Generic.List<IPCam> mLostIPCam = new System.Collections.Generic.List<IPCam>();


        int dd_xx = 0;
        int dd_yy = 0;

        bool dd_FF = false;
        private bool isddd = false;
        public int bClearResult = 0; //删除返回值

        public Thread oThreadIPCam_LbZoomTimer = null;

        public Thread oThreadAfok = null;
        public Thread oThreadPlBotton = null;
        
        /// <summary>
        /// Timer here is the Windows Forms timer, through the alias at the top. The alias is needed
        /// because System.Threading, System.Timers and System.Windows.Forms each define a Timer.
        /// Its Tick event runs on the UI thread.
        /// </summary>
        public Timer tm = new Timer();

        /// <summary>
        /// The constructor registers the SDK message callback only while this is 0.
        /// </summary>
        public int TCPMode = 0; 

        /// <summary>
        /// Set and started as a background thread in the constructor.
        /// </summary>
        public Thread oThread_AutoApcConinte = null;


        /// <summary>
        /// These calibration values are kept as strings, both starting at "100".
        /// </summary>
        public string SaveGlassQM_cfleangth = "100";
        public string SaveGlassQM_cfPix = "100";
        public string SaveGlassQM_PerRs_Width = "";
        public string SaveGlassQM_PerRs_Height = "";

        private bool IsControl_W = false;

        private List<String[]> VideoMeasured_output1 = new List<String[]>();
        private List<String[]> VideoMeasured_output2 = new List<String[]>();
        private List<String[]> VideoMeasured_delSave1 = new List<String[]>();
        private List<String[]> VideoMeasured_delSave2 = new List<String[]>();



        //华晟SDK
        private bool Is_hwDecodeSDK = true;

        private bool IsG3_FW = false;

        private bool is_wx32 = false;
        private int IPCam_Width = 0;
        private int IPCam_Height = 0;

        private bool Is_Wifi_VideoSizeChang = false;

       

        private int dd_width = 0;
        private int dd_height = 0;

        private bool IsFirst_Ext_UserExp = true;

        //GL信息

        private int Save_x1 = 0;
        private int Save_y1 = 0;
        private int Save_x2 = 0;
        private int Save_y2 = 0;


        private int Save_x3 = 0;
        private int Save_y3 = 0;
        private int Save_x4 = 0;
        private int Save_y4 = 0;

        private int SaveExp_val = 0;
        private int SaveExp_Falg = 0;



        private int SaveWB_B = 0;
        private int SaveWB_R = 0;
        private int SaveWB_Falg = 0;

        private int Save_WB_x1 = 0;
        private int Save_WB_y1 = 0;
        private int Save_WB_x2 = 0;
        private int Save_WB_y2 = 0;
        
        private int Save_WB_x3 = 0;
        private int Save_WB_y3 = 0;
        private int Save_WB_x4 = 0;
        private int Save_WB_y4 = 0;
        //GL信息
        public string GlassQMPassWordVaule = "";



        private oUac curAudio = null;


        private IContainer components = null;
        private bool bMesureFlag=false;
        /// <summary>
        /// This has no initializer, so it starts at 0.
        /// </summary>
        private int SetMesureSize;
        private string strDemarcate = "";
        private bool Is_cf_show = false;
        private int igeHeigh = 0;
        private int igeWidth = 0;
        private int SaveCrossRuleFontSize = 15;
        private bool alreadyMesure = false;
    }
}
