using System.IO.Ports;
using System.Windows.Forms;
using Veltetec.oFaceInitClass;
using Veltetec.oComponent;
using AxKoDrawLib;
namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter
    {
        /// <summary>
        /// Holds the current font, the language file name and the selected camera that the language
        /// switch uses.
        /// </summary>
        public FrameClass frame;
        public KoWindow wnds;
        TrackEditBarEx TeLineParent;
        public oTool.InsertFontPic insertFontPic;
        public oTool.VideoTool videoTool;
        public oTool.DocVideoTool docVideoTool;
        public oTool.InsertFontPic DocinsertFontPic;
        public Label lbVideoToolsText;
        public oTool.VideoAdj videoAdj;
        public oTool.VideoParam videoParam;
        public oTool.drawsetting drawset;
        public oTool.drawsetting measureset;
        public oTool.drawsetting Docdrawset;
        public ComboBoxEx cbFileTypeFilter;
        public ListViewEx lvDoc;
        public System.Windows.Forms.ColumnHeader Header1;
        public System.Windows.Forms.ColumnHeader Header2;
        public System.Windows.Forms.ColumnHeader Header3;
        public System.Windows.Forms.ColumnHeader Header4;
        public System.Windows.Forms.ColumnHeader Header5;
        public TextBox tbResult;
        public ToolStripMenuItem mnAdVancedSetting;
        public oTool.VideoAdj DocvideoAdj;
        public PictureBox pictureBox2;
        public TipButton btResLock;
        public oTool.CrossRulesetting crossRulesetting;
        public oTool.CrossRulesetting DoccrossRulesetting;

        /// <summary>
        /// IPCamera page controls. Their captions are copied from videoParam controls during a
        /// language switch.
        /// </summary>
        Label IPCam_lbBrightness;

        CheckBox IPCam_ckAwb;
        CheckBox IPCam_ckExp;

        Label IPCam_lbSaturation;
        Label IPCam_lbContrast;
        TipButton IPCam_btDefaultPam;

        public TipButton IPCam_BtHeightMode;
        public TipButton IPCam_BtSpeedMode;

        CheckBox ckHeightSnapShot;

        GroupBoxEx G3_fw_mode_GBox;//fw mode
        RadioButtonEx RdGongYe;
        RadioButtonEx RdShenWu;

        GroupBoxEx G3_WBfanWeiBox;
        RadioButtonEx rd7500;
        RadioButtonEx rd4000;

        CheckBox ck_hdr;
        Label G3_Hdr_sanpshot_Msg;
        Label TopMsgText;

        ToolStrip toolStrip1;
        RadioButtonEx rdlowlight;
        Label plBottom_Pre_Rs;

        Label lbrd4000;
        Label lbrdlowlight;

        public oTool.drawsetting Docmeasureset;

        /// <summary>
        /// When this is 0, a language switch rebuilds the resolution text in plBottom_Pre_Rs.
        /// </summary>
        public int IsIPCAM_mode = 0;//当前制式是否为IPCamera制式
        /// <summary>
        /// Thread running OcrStart. Each language switch replaces this reference with a new thread.
        /// </summary>
        public System.Threading.Thread oThread;



        /// <summary>
        /// Starting at 1 means the resolution text shows 1×1 until real values are stored.
        /// </summary>
        int IPCam_Width = 1;
        int IPCam_Height = 1;

       
    }
}
