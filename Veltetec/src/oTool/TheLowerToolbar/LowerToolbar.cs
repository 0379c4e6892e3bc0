using System.Drawing;
using System.Windows.Forms;
using Veltetec.oComponent;

namespace Veltetec.oTool.TheLowerToolbar
{
    /// <summary>
    /// 预览页下方工具栏 (theLowerToolbar, frame.TheLowerToolbar): 拍照, 录像, 分屏, 缩放, 旋转, 翻转, 镜像,
    /// 全屏, 对焦, 画面移动, 视频尺寸. 控件从左到右排列.
    /// </summary>
    public class LowerToolbar : ToolPanel
    {
        public ScanOcr ScanOcr;
        public @record Record;
        public SplitVideoScreen SplitVideoScreen;
        public ChangeScreen ChangeScreen;
        public ZoomControl ZoomControl;
        public TrackEditBarEx Tezoom;
        /// <summary>画面旋转角度 -360..360</summary>
        public TrackEditBarEx TeRotate;
        public VideoTeRotate VideoTeRotate;
        public VideoRotate BtVideoRotate;
        public Flip Flip;
        public FitMirror FitMirror;
        public TipButton BtFullsen;
        /// <summary>对焦</summary>
        public TipButton BtTraf;
        public TipButton btVideoImageMove;
        public VideoAbout theVideoAbout;

        /// <summary>对焦按钮 (与 BtTraf 是同一个按钮)</summary>
        public TipButton btTraf { get { return BtTraf; } }

        public LowerToolbar()
        {
            SuspendLayout();
            Flow.FlowDirection = FlowDirection.LeftToRight;
            Flow.WrapContents = true;
            ScanOcr = Add<ScanOcr>("ScanOcr");
            Record = Add<@record>("Record");
            SplitVideoScreen = Add<SplitVideoScreen>("SplitVideoScreen");
            ChangeScreen = Add<ChangeScreen>("ChangeScreen");
            ZoomControl = Add<ZoomControl>("ZoomControl");
            Tezoom = Add<TrackEditBarEx>("Tezoom");
            TeRotate = Add<TrackEditBarEx>("TeRotate");
            VideoTeRotate = Add<VideoTeRotate>("VideoTeRotate");
            BtVideoRotate = Add<VideoRotate>("BtVideoRotate");
            Flip = Add<Flip>("Flip");
            FitMirror = Add<FitMirror>("FitMirror");
            BtFullsen = Add<TipButton>("BtFullsen");
            BtTraf = Add<TipButton>("BtTraf");
            btVideoImageMove = Add<TipButton>("btVideoImageMove");
            theVideoAbout = Add<VideoAbout>("theVideoAbout");
            theVideoAbout.Text = string.Empty;
            Tezoom.Min = 1;
            Tezoom.Max = 200;
            TeRotate.Min = -360;
            TeRotate.Max = 360;
            Size = new Size(900, 90);
            ResumeLayout(false);
        }
    }

    /// <summary>
    /// 文档页下方工具栏 (DoctheLowerToolbar): 分屏, 切换屏幕, 缩放, 旋转, 翻转, 镜像, 全屏, 同步.
    /// </summary>
    public class DocLowerToolbar : ToolPanel
    {
        public SplitDocScreen SplitDocScreen;
        public ChangeScreen ChangeScreen;
        public ZoomControl ZoomControl;
        public TrackEditBarEx Tezoom;
        /// <summary>画面旋转角度 -360..360</summary>
        public TrackEditBarEx TeRotate;
        public VideoTeRotate VideoTeRotate1;
        public Flip Flip;
        public FitMirror FitMirror;
        public TipButton BtFullsen;
        /// <summary>各屏同步</summary>
        public TipButton BtScreenSyn;

        public DocLowerToolbar()
        {
            SuspendLayout();
            Flow.FlowDirection = FlowDirection.LeftToRight;
            Flow.WrapContents = true;
            SplitDocScreen = Add<SplitDocScreen>("SplitDocScreen");
            ChangeScreen = Add<ChangeScreen>("ChangeScreen");
            ZoomControl = Add<ZoomControl>("ZoomControl");
            Tezoom = Add<TrackEditBarEx>("Tezoom");
            TeRotate = Add<TrackEditBarEx>("TeRotate");
            VideoTeRotate1 = Add<VideoTeRotate>("VideoTeRotate1");
            Flip = Add<Flip>("Flip");
            FitMirror = Add<FitMirror>("FitMirror");
            BtFullsen = Add<TipButton>("BtFullsen");
            BtScreenSyn = Add<TipButton>("BtScreenSyn");
            Tezoom.Min = 1;
            Tezoom.Max = 200;
            TeRotate.Min = -360;
            TeRotate.Max = 360;
            Size = new Size(900, 90);
            ResumeLayout(false);
        }
    }

    /// <summary>切换屏幕 (ChangeScreen): 0..2, 选中的按钮表示当前屏幕方式</summary>
    public class ChangeScreen : ButtonStrip
    {
        public ChangeScreen() : base(3, 0, false) { }
    }

    /// <summary>文档分屏 (SplitDocScreen): 0 一屏, 1 二屏 (横排), 2 四屏 (2x2)</summary>
    public class SplitDocScreen : ButtonStrip
    {
        public SplitDocScreen() : base(3, 0, false, "One screen", "Two screens", "Four screens") { }
    }

    /// <summary>画面旋转 ±30°: BtRotateLess, 当前角度 BtRotateValueTxt, BtRotateAdd</summary>
    public class VideoRotate : ToolPanel
    {
        public TipButton BtRotateLess;
        public Label BtRotateValueTxt;
        public TipButton BtRotateAdd;

        public VideoRotate()
        {
            SuspendLayout();
            Flow.FlowDirection = FlowDirection.LeftToRight;
            Flow.AutoScroll = false;
            BtRotateLess = Add<TipButton>("BtRotateLess");
            BtRotateValueTxt = Add<Label>("BtRotateValueTxt");
            BtRotateAdd = Add<TipButton>("BtRotateAdd");
            BtRotateLess.Text = "-30";
            BtRotateValueTxt.Text = "0";
            BtRotateAdd.Text = "+30";
            BtRotateLess.Size = BtRotateAdd.Size = new Size(40, 28);
            Size = new Size(150, 36);
            ResumeLayout(false);
        }
    }

    /// <summary>画面微调旋转: 滑动条 TrackEditBarEx1 (-180..180)</summary>
    public class VideoTeRotate : ToolPanel
    {
        public TrackEditBarEx TrackEditBarEx1;

        public VideoTeRotate()
        {
            SuspendLayout();
            Flow.AutoScroll = false;
            TrackEditBarEx1 = Add<TrackEditBarEx>("TrackEditBarEx1");
            TrackEditBarEx1.Min = -180;
            TrackEditBarEx1.Max = 180;
            Size = new Size(190, 30);
            ResumeLayout(false);
        }
    }

    /// <summary>视频尺寸: 显示相机的预览分辨率 (VideoSizeChang)</summary>
    public class VideoAbout : Label
    {
        public VideoAbout()
        {
            AutoSize = true;
            TextAlign = ContentAlignment.MiddleLeft;
        }

        /// <summary>显示 cam 的预览分辨率 ("W×H"); cam 为 null 时清空</summary>
        public void VideoSizeChang(oUvc cam)
        {
            Text = cam == null ? string.Empty : cam.PreviewRes;
        }
    }
}
