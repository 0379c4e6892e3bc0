/*
 * Resizes the image open in the selected window through a size dialog (`iss`), in either pixel or
 * percent mode with an optional locked aspect ratio. `ImageSizesetting` localises the dialog,
 * reads the current file's dimensions into `InitialSizeH`/`InitialSizeV` and wires the handlers.
 * The TextChanged handlers keep the height and width fields in step, and `BtImageSizeSetOk_Click`
 * writes the resized bitmap next to the original, moves it over the original path, then reloads
 * the window. The file also declares the link handlers for the about form and the data types and
 * delegates for device, mouse and video handling.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.IO.Ports;
using System.Resources;
using System.Threading;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Veltetec.oTool;
using oPhotoAlbum2;
using Veltetec.oComponent;
using static HHSDK;


namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter
    {
        /// <summary>
        /// List view whose `DelteFilesFromFilePath` is called on the original path before the
        /// resized file is moved onto it.
        /// </summary>
        public oPhotoAlbum2.oListView olv = null;
        /// <summary>
        /// Size dialog shared by every handler below; it must be assigned before `ImageSizesetting`
        /// or any of the handlers run.
        /// </summary>
        public ImageSizeSet iss;
        public AboutForm fmAboutSet;
        public Veltetec.oTool.measure measure;

        /// <summary>
        /// Despite the suffixes, `InitialSizeH` holds the image height and `InitialSizeV` the
        /// width; every ratio below relies on that pairing.
        /// </summary>
        int InitialSizeH;
        int InitialSizeV;

        /// <summary>
        /// Path of the image being resized; set in the OK handler and reused after the move to
        /// reload the window.
        /// </summary>
        string filename;


        void lklbWebSite_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Passes the label's visible text to `Process.Start`, so the text itself must be the
            // target to open.
            fmAboutSet.lklbWebSite.LinkVisited = true;
            System.Diagnostics.Process.Start(fmAboutSet.lklbWebSite.Text);
        }

        void DIGIPHOT7_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            fmAboutSet.DIGIPHOT7.LinkVisited = true;
            System.Diagnostics.Process.Start(fmAboutSet.DIGIPHOT7.Text);
        }

        #region 画像のサイズ設定画面

        public void ImageSizesetting()
        {
            iss.Owner = this;
            // The dialog's back colour comes from `measure` rather than from this form.
            iss.BackColor = measure.BackColor;
            iss.ForeColor = this.ForeColor;
            iss.TopMost = true;
            // `Controls` holds only direct children, so controls inside the group box get their
            // fonts set one by one below.
            foreach (Control c in iss.Controls)
            {
                c.Font = frame.CurFont;
            }
            iss.Font = frame.CurFont;
            iss.Text = oLang.oReadLangFromIni("ImageSizeSet", "Text_Formtext");
            iss.GroupBoxEx1.Font=frame.CurFont;
            iss.GroupBoxEx1.Text = oLang.oReadLangFromIni("ImageSizeSet", "Text_GroupBoxEx1");
            iss.RbPre.Font=frame.CurFont;
            iss.RbPre.Text = oLang.oReadLangFromIni("ImageSizeSet", "Text_RbPre");
            iss.RbPix.Font=frame.CurFont;
            iss.RbPix.Text = oLang.oReadLangFromIni("ImageSizeSet", "Text_RbPix");
            iss.LbH.Font =frame.CurFont;
            iss.LbH.Text = oLang.oReadLangFromIni("ImageSizeSet", "Text_LbH");
            iss.LbV.Font = frame.CurFont;
            iss.LbV.Text = oLang.oReadLangFromIni("ImageSizeSet", "Text_LbV");

            iss.cbKeepAspectRatio.Font = frame.CurFont;
            iss.cbKeepAspectRatio.Text = oLang.oReadLangFromIni("ImageSizeSet", "Text_cbKeepAspectRatio");


            iss.BtOk.Font = frame.CurFont;
            iss.BtOk.Text = oLang.oReadLangFromIni("ImageSizeSet", "Text_BtOk");
            iss.BtCencel.Font = frame.CurFont;
            iss.BtCencel.Text = oLang.oReadLangFromIni("ImageSizeSet", "Text_BtCencel");
            iss.LbB.Font = frame.CurFont;
            iss.LbB.Text = oLang.oReadLangFromIni("ImageSizeSet", "Text_lbB");

            // `Image.FromFile` keeps the file open until `Dispose`, so the size is copied out and
            // the image released at once.
            Image image = Image.FromFile(frame.CurFilePath[wnds.SelectedWindowIndex]);
            iss.TxVV.Text = image.Height.ToString();//画像の高さを取得して入力
            iss.TxHH.Text = image.Width.ToString();//画像の幅を取得して入力

            
            // The original size is the base for both the percent conversion and the aspect-ratio
            // sums.
            InitialSizeH = image.Height;
            InitialSizeV = image.Width;
            image.Dispose();

            // Removing each handler before adding it keeps exactly one subscription when this
            // method is called again for the same dialog.
            iss.RbPre.Click -= new EventHandler(this.RbPre_Click);
            iss.RbPre.Click += new EventHandler(this.RbPre_Click);

            iss.RbPix.Click -= new EventHandler(this.RbPix_Click);
            iss.RbPix.Click += new EventHandler(this.RbPix_Click);

            iss.BtOk.Click -= new EventHandler(this.BtImageSizeSetOk_Click);
            iss.BtOk.Click += new EventHandler(this.BtImageSizeSetOk_Click);

            iss.txV.KeyPress -= new KeyPressEventHandler(this.txV_KeyPress);
            iss.txV.KeyPress += new KeyPressEventHandler(this.txV_KeyPress);

            iss.txH.KeyPress -= new KeyPressEventHandler(this.txH_KeyPress);
            iss.txH.KeyPress += new KeyPressEventHandler(this.txH_KeyPress);

            iss.TxVV.TextChanged -= new EventHandler(this.txVV_TextChanged);
            iss.TxVV.TextChanged += new EventHandler(this.txVV_TextChanged);

            iss.TxHH.TextChanged -= new EventHandler(this.txHH_TextChanged);
            iss.TxHH.TextChanged += new EventHandler(this.txHH_TextChanged);

        }

        /// <summary>
        /// Switching to pixel mode refills both fields with the image's real size; `TxHH` is
        /// assigned last, so it ends as the true width whatever the aspect handler computed from
        /// `TxVV`.
        /// </summary>
        void RbPix_Click(object sender,System.EventArgs e)
        {
            Image image = Image.FromFile(frame.CurFilePath[wnds.SelectedWindowIndex]);
            iss.TxVV.Text = image.Height.ToString();//画像の高さを取得して入力
            iss.TxHH.Text = image.Width.ToString();//画像の幅を取得して入力
            image.Dispose();

        }

        /// <summary>
        /// Both fields are set to 100 with their TextChanged handlers detached, so no range check
        /// or mirroring runs during the reset.
        /// </summary>
        void RbPre_Click(object sender,System.EventArgs e)
        {
            iss.TxVV.TextChanged -= new EventHandler(this.txVV_TextChanged);
            iss.TxVV.Text = "100";
            iss.TxVV.TextChanged += new EventHandler(this.txVV_TextChanged);

            iss.TxHH.TextChanged -= new EventHandler(this.txHH_TextChanged);
            iss.TxHH.Text = "100";
            iss.TxHH.TextChanged += new EventHandler(this.txHH_TextChanged);

        }



        /// <summary>
        /// Builds `&lt;dir&gt;\&lt;name&gt;_1&lt;ext&gt;`, saves the resized bitmap there in the
        /// source's own format, then moves it over the original path and reloads the selected
        /// window from it.
        /// </summary>
        void BtImageSizeSetOk_Click(object sender, System.EventArgs e)
        {
            // An empty field cancels silently; non-numeric text would make `Convert.ToInt32`
            // throw.
            if (iss.TxVV.Text == null || iss.TxVV.Text == "") return;
            if (iss.TxHH.Text == null || iss.TxHH.Text == "") return;

            int v = Convert.ToInt32(iss.TxVV.Text);
            int h = Convert.ToInt32(iss.TxHH.Text);

            filename = frame.CurFilePath[wnds.SelectedWindowIndex];
            string filename2 = Path.GetDirectoryName(filename) + "\\"
                + Path.GetFileNameWithoutExtension(filename) + "_1";
            string filename3 = Path.GetExtension(filename);
            filename2 += filename3;

            

            float ReSizeBaseV;
            float ReSizeBaseH;
            // In percent mode the entered values become pixels. Example: an 800×600 image at 50
            // gives v = 50/100×600 = 300 and h = 50/100×800 = 400. `Convert.ToInt32(float)` rounds
            // to the nearest integer, with halves going to the even value.
            if (iss.RbPre.Checked == true)
            {
                ReSizeBaseV = (float)v / 100 * (float)InitialSizeH;
                ReSizeBaseH = (float)h / 100 * (float)InitialSizeV;
                v = Convert.ToInt32(ReSizeBaseV);
                h = Convert.ToInt32(ReSizeBaseH);
            }

            // The source bitmap keeps the file open until it is disposed, which has to happen
            // before `File.Move` touches that path.
            Bitmap bitmap1 = new Bitmap(filename);
            Bitmap bitmap2;

            //画像リサイズ
            try
            {
                // The `Bitmap` constructor takes width then height, so `h` is the width and `v`
                // the height. A zero size makes it throw, which lands in the catch.
                bitmap2 = new Bitmap(bitmap1, h, v);
            }
            catch
            {   
                // On failure the source is released and no file is written.
                MsgFromIni2(62);
                bitmap1.Dispose();
                return; 
            }
            // Bitmapを保存する
            bitmap2.Save(filename2, bitmap1.RawFormat);

            bitmap1.Dispose();
            bitmap2.Dispose();

            if (!string.IsNullOrEmpty(filename)) { olv.DelteFilesFromFilePath(filename); }
            // `File.Move` throws if a file already exists at the destination, so this depends on
            // the preceding call having cleared the original path.
            File.Move(filename2, filename);

            // The parameter set before reloading depends on the product name.
            if (Application.ProductName == "JCAM")
            {
                wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(72, 0, 1);
            }
            else
            {
                wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(72, 0, 0);
            }

            // The window reopens the file at the same path, now holding the resized pixels, then
            // zooms and centres it.
            wnds.KoWindows[wnds.SelectedWindowIndex].KoNewDocument(filename, -1);
            wnds.KoWindows[wnds.SelectedWindowIndex].KoCanvasZoom(-1, 200);
            wnds.KoWindows[wnds.SelectedWindowIndex].KoCenterCanvas(0);
            frame.CurFilePath[wnds.SelectedWindowIndex] = filename;

            // Clears the previous result, resets picture values and re-measures the new size into
            // `igeWidth`/`igeHeigh`.
            tbResult.Text = null;
            PictureRefreshValueReset();
            SetKoaxMesure(filename, ref igeWidth, ref igeHeigh);

            // The document load runs on a background thread, so it does not keep the process alive
            // at exit.
            oThread = new Thread(this.Tread_LoadDoc);
            oThread.IsBackground = true;
            oThread.Start();

            iss.Close();

        }

        /// <summary>
        /// Width changed: in pixel mode with the aspect lock on, height follows the same ratio.
        /// Example: 800×600 with width 400 gives 400/800 = 0.5 and height 600×0.5 = 300.
        /// </summary>
        void txHH_TextChanged(object sender, System.EventArgs e)
        {
            if (iss.CbKeepAspectRatio.Checked == true)
            {
                if (iss.RbPix.Checked == true)
                {
                    if (iss.TxHH.Text == "")
                        return;

                    float ReSize;
                    int iReSize;
                    int sh = Convert.ToInt32(iss.TxHH.Text);

                    ReSize = (float)sh / (float)InitialSizeV;
                    iReSize = Convert.ToInt32(InitialSizeH * ReSize);

                    // Detaching `txVV_TextChanged` while writing `TxVV` stops it recomputing
                    // `TxHH` and the two handlers firing each other.
                    iss.TxVV.TextChanged -= new EventHandler(this.txVV_TextChanged);
                    iss.TxVV.Text = iReSize.ToString();
                    iss.TxVV.TextChanged += new EventHandler(this.txVV_TextChanged);

                }
            }

            // In percent mode both fields always hold the same value. Values outside 1..200 show
            // message 61, but the value is still copied.
            if (iss.RbPre.Checked == true)
            {
                if (iss.TxHH.Text == "")
                    return;
                // `TxVV` may still be empty while typing, so its range is checked only when it
                // holds text.
                if (iss.TxVV.Text != "" && (Convert.ToInt32(iss.TxVV.Text) < 1 || Convert.ToInt32(iss.TxVV.Text) > 200))
                {
                    MsgFromIni2(61);
                }
                if (Convert.ToInt32(iss.TxHH.Text) < 1 || Convert.ToInt32(iss.TxHH.Text) > 200)
                {
                    MsgFromIni2(61);
                }

                iss.TxVV.TextChanged -= new EventHandler(this.txVV_TextChanged);
                iss.TxVV.Text = iss.TxHH.Text;
                iss.TxVV.TextChanged += new EventHandler(this.txVV_TextChanged);
            }
        }

        /// <summary>
        /// Mirror of `txHH_TextChanged`: a height change drives the width. Example: 800×600 with
        /// height 150 gives 150/600 = 0.25 and width 800×0.25 = 200.
        /// </summary>
        void txVV_TextChanged(object sender, System.EventArgs e)
        {
            if (iss.CbKeepAspectRatio.Checked == true)
            {
                if (iss.RbPix.Checked == true)
                {
                    if (iss.TxVV.Text == "")
                        return;

                    float ReSize;

                    int sv = Convert.ToInt32(iss.TxVV.Text);

                    
                    ReSize = (float)sv / (float)InitialSizeH;
                    int iReSize = Convert.ToInt32(InitialSizeV * ReSize);

                    // Same detach-and-reattach pattern, here guarding against `txHH_TextChanged`
                    // firing back.
                    iss.TxHH.TextChanged -= new EventHandler(this.txHH_TextChanged);
                    iss.TxHH.Text = iReSize.ToString();
                    iss.TxHH.TextChanged += new EventHandler(this.txHH_TextChanged);
                    
                }
            }
            if (iss.RbPre.Checked == true)
            {
                if (iss.TxVV.Text == "")
                    return;
                if (Convert.ToInt32(iss.TxVV.Text) < 1 || Convert.ToInt32(iss.TxVV.Text) > 200)
                {
                    MsgFromIni2(61);
                }

                if (iss.TxHH.Text != "" && (Convert.ToInt32(iss.TxHH.Text) < 1 || Convert.ToInt32(iss.TxHH.Text) > 200))
                {
                    MsgFromIni2(61);
                }

                iss.TxHH.TextChanged -= new EventHandler(this.txHH_TextChanged);
                iss.TxHH.Text = iss.TxVV.Text;
                iss.TxHH.TextChanged += new EventHandler(this.txHH_TextChanged);
            }

        }
   

        /// <summary>
        /// Suppresses every key except numeric characters and backspace (char 8). `Char.IsNumber`
        /// also accepts non-ASCII numeric characters.
        /// </summary>
        void txH_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (Char.IsNumber(e.KeyChar) == false && e.KeyChar != (char)8)
            {
                e.Handled = true;
            }
        }

        void txV_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (Char.IsNumber(e.KeyChar) == false && e.KeyChar != (char)8)
            {
                e.Handled = true;

            }
        }

        #endregion




        #region IPカメラ


        #region Show device physical information

        /// <summary>
        /// Per-node record for a device or channel in a tree, holding connection details,
        /// credentials and native handles as `IntPtr`.
        /// </summary>
        private class NodeProperty
        {
            // 设备基本属性
            public DVS_MACHINE_TYPE DeviceType;						// 设备类型
            public bool bDecodeDevice;					// 解码设备
            public bool bChannel;						// 该设备节点是通道节点
            public TreeNode hSelf;                       // 指向该节点对象，树中
            public String szIp;						// 设备IP，对于通道节点时该属性为所属设备ip
            public int port;

            // 设备扩展属性
            public String szDeviceName;					// 设备名称
            public int dwChannelNum;					// 设备通道个数 备用
            public int dwDeviceID;						// 设备id  备用
            public int dwChannelNo;						// 通道号，使用通道句柄时必须指定

            // 通道属性
            public HHSDK.NET_PROTOCOL_TYPE protocolType;		// 通道所属设备的传输协议
            public int	dwPlayWndNo;					// 播放窗口
            public bool bDDNS;							// 此路设备是否通过ddns连接

            public String szUserName;					// 设备用户名
            public String szUserPsw;					// 设用户密码

            public IntPtr hRecord;						// 录像文件句柄
            public bool bFirst;							// 判断一个断流窗口是第一次播放且未报警还是掉线
            public bool bListen;						// 对于报警设备标识是否开启了报警监听功能
            public IntPtr hCaptrue;						// 抓图句柄
            public String szRecordFile;					// 录像文件名
            public IntPtr hRecordFile;					// 录像文件句柄

            public IntPtr hOpen;						// 记录通道打开状态，已经设备打开状态

            public IntPtr pParentProperty;				// 所属父结点指针
            public String DisplayUserName;
            public int ScreenNo;						// 大屏上显示的画面索引
        }
        /// <summary>
        /// Small record pairing a screen index with a device IP and a display name.
        /// </summary>
        private class NNNproe
        {
            public int ScreenNo;
            public String Ip;						// 设备IP，对于通道节点时该属性为所属设备ip
            public String DisplayUserName;
        }

        #endregion


        //マウスの記述 
        #region MouseMessage

        public enum MouseEventFlags
        {
            /// <summary>
            /// Each value is a separate bit, so flags combine with OR. For example, Move | Absolute
            /// = 0x8001.
            /// </summary>
            Move = 0x0001,
            LeftDown = 0x0002,
            LeftUp = 0x0004,
            RightDown = 0x0008,
            RightUp = 0x0010,
            MiddleDown = 0x0020,
            MiddleUp = 0x0040,
            Wheel = 0x0800,
            Absolute = 0x8000
        }


        /// <summary>
        /// Sequential layout keeps x then y as two consecutive ints when the struct is marshalled
        /// to native code.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct POINTAPI
        {
            public int x;
            public int y;
        }

#endregion


        #region play video

        /// <summary>
        /// Per-stream playback state: decoder context pointer, target screen and draw slot, stream
        /// URLs and the frame size.
        /// </summary>
        public class hw
        {
            public bool IsPlaying = false;
            public IntPtr m_pH264DecCtxl;
            public int DisplayScreenNo;
            public int KodrawNo;
            public bool mDisplay = false;
            public String IP;
            public String Pull_url = "";
            public String Push_url = "";
            public String Play_url = "";
            public int Maliu;
            public int nwidth;
            public int nheight;
            public String userDisplayName = "";
        }

        /// <summary>
        /// Zoom choices stored per stream in `VideoInfo.ZoomMode`.
        /// </summary>
        public enum IPCamZoomMode
        {
            FitSize = 0,
            FitSizeScale = 1,
            Actual = 2,
            FitWidth = 3,
            FitWidthScale = 4,
            FitHeight = 5,
            FitHeightScale = 6
        }

        /// <summary>
        /// Groups the native channel handle, SDK channel and AV info, the window index and the zoom
        /// settings for one stream.
        /// </summary>
        private struct VideoInfo
        {
            public IntPtr handleChannel;
            public HH_CHANNEL_INFO_SIMPLE chInfo;
            public HHAV_INFO avInfo;
            public int wndIndex;
            public int ZoomValue;
            public IPCamZoomMode ZoomMode;
        }
        /// <summary>
        /// 视频参数节点id
        /// </summary>
        public enum VideoParamid
        {
            /// <summary>
            /// Values are the hexadecimal identifiers named in the trailing comments.
            /// </summary>
            Brightness = 0x980900,    //KS_CID_BRIGHTNESS 
            Contrast = 0x980901,  //KS_CID_CONTRAST
            Saturation = 0x980902,    //KS_CID_SATURATION
            Hue = 0x980903,  //KS_CID_HUE


                
            Gamma = 0x980910, // KS_CID_GAMMA
            Gain = 0x980913, //KS_CID_GAIN
            Sharpness = 0x98091B,  //KS_CID_SHARPNESS
            BacklightCompensation = 0x98091C,  //KS_CID_BACKLIGHT
            Pan = 0x9A0908, // KS_CID_PAN
            Tilt = 0x9A0909 // KS_CID_TILT

        }

        /// <summary>
        /// 视频参数范围
        /// </summary>
        public class hwVideoParam
        {
            /// <summary>
            /// Each property is kept as a current value plus its Max and Min bounds.
            /// </summary>
            public int Brightness;
            public int BrightnessMax;
            public int BrightnessMin;

            public int Contrast;
            public int ContrastMax;
            public int ContrastMin;

            public int Saturation;
            public int SaturationMax;
            public int SaturationMin;

            public int Hue;
            public int HueMax;
            public int HueMin;

            public int WhiteBalanceTemperature;
            public int WhiteBalanceTemperatureMax;
            public int WhiteBalanceTemperatureMin;

            public int Gamma;
            public int GammaMax;
            public int GammaMin;

            public int Gain;
            public int GainMax;
            public int GainMin;

            public int PowerLineFrequency;
            public int PowerLineFrequencyMax;
            public int PowerLineFrequencyMin;

            public int Sharpness;
            public int SharpnessMax;
            public int SharpnessMin;

            public int BacklightCompensation;
            public int BacklightCompensationMax;
            public int BacklightCompensationMin;

            public int Exposure;
            public int ExposureMax;
            public int ExposureMin;

            public int Pan;
            public int PanMax;
            public int PanMin;

            public int Tilt;
            public int TiltMax;
            public int TiltMin;

            public int Iris;
            public int IrisMax;
            public int IrisMin;
        };

        /// <summary>
        /// Edges as four ints in Left, Top, Right, Bottom order. C# structs default to sequential
        /// layout, so this is the order used when marshalled.
        /// </summary>
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        public struct POINT
        {
            public int X;
            public int Y;
        }

        /// <summary>
        /// Nested enum with the same name as the `HHSDK` one; unqualified uses inside `MainForm`
        /// resolve to this one.
        /// </summary>
        public enum NET_PROTOCOL_TYPE
        {
            NET_PROTOCOL_TCP = 0,
            NET_PROTOCOL_UDP = 1,
            NET_PROTOCOL_MULTI = 2//单播模式（传输过程音视频保证同步）
        }
        /// <summary>
        /// 显示尺寸画面
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void CallbackDelegateVideoSizeCB(int width, int height, IntPtr context);
        #endregion

        #endregion
     
        /// <summary>
        /// Parameterless void callback type.
        /// </summary>
        public delegate void CallbackDelegate();

    }
}
