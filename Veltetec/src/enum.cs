namespace Veltetec
{
    /// <summary>
    /// 作为外部函数的参数进如面板的类型.
    /// </summary>
    enum eInsertType
    {
        /// <summary>
        /// These members have implicit values 0 to 7 in declaration order. Inserting or reordering
        /// entries renumbers every later member, which matters wherever the numbers are stored or
        /// compared.
        /// </summary>
        eInsertImage,               // 插入图片
        eInsertChart,               // 统计图.
        eInsertVideo,               // 插入视频
        eInsertAudio,               // 插入音频
        eInsertFlash,               // 插入FLASH
        eInsertWatermark,           // 插入文字水印
        eInsertSignature,           // 插入文字签名
        eInsertPdf,                 // 插叙PDF.
    }

    /// <summary>
    /// 记录方式.
    /// </summary>
    enum eRecordType
    {
        RecordType_Fit,             // 跟随鼠标
        RecordType_Free,            // 选择框
        RecordType_FullScreen,      // 全屏
    }
    /// <summary>
    /// 工具的类型.
    /// </summary>
    enum eToolType
    {
        /// <summary>
        /// Values run from 0 in this order, so new tools belong at the end to keep existing
        /// numbers.
        /// </summary>
        eToolSpotlight,             // 聚光灯
        eToolScreenbaffle,          // 屏幕遮帘
        eToolScreenemergence,       // 屏幕显露
        eToolBlankscreen,           // 空白屏幕
        eTool45triangle,            // 45度直角三角板
        eTool30triangle,            // 30度直角三角板
        eToolRuler,                 // 尺子
        eToolCompasses,             // 圆规
        eToolProtractor,            // 量角器.
        eToolCapturewindow,         // 窗口截图
        eToolCapturerect,           // 矩形截图
        eToolCapturescreen,         // 屏幕截图
        eToolCapturearea,           // 获取区域截图
        eToolRecorder,              // 录屏
        eToolCalculator,            // 计算器
        eToolMagnifier,             // 放大镜
        eToolClock,                 // 倒计时.
        eToolRandom,                // 随机数器件
        eToolKeyboard               // 虚拟键盘
    }

    /// <summary>
    /// 页码改变或者改变的方式.
    /// </summary>
    enum ePageOperate
    {
        ePageAdd,
        ePageDelete,
        ePageHome,
        ePageEnd,
        ePageNext,
        ePagePre,
        ePageColor,
        ePageGridLine,
        ePageImage
    }

    /// <summary>
    /// 标尺size单位.
    /// </summary>
    enum eSizeUnit
    {
        /// <summary>
        /// Each comment gives the step to the neighbouring unit. In millimetres that is 1 cm = 10,
        /// 1 inch = 25.4, 1 um = 0.001 and 1 nm = 0.000001.
        /// </summary>
        eSizeUnit_MM,               // 1cm = 10mm
        eSizeUnit_CM,               // 1m = 100cm
        eSizeUnit_INCH,             // 1inch = 2.54cm
        eSizeUnit_UM,               // 1mm = 1000um
        eSizeUnit_NM                // 1um = 1000nm
    }

    /// <summary>
    /// 文件图片缩放的相对位置.
    /// </summary>
    enum eScalePosition
    {
        eScalePosition_BottomRight, // 右下
        eScalePosition_BottomLeft,  // 左下
        eScalePosition_TopRight,    // 右上
        eScalePosition_TopLeft,     // 左上
    }
    /// <summary>
    /// 文件图片旋转方式.
    /// </summary>
    enum eRotateMode
    {
        eRotateMode_Normal,         // 正常
        eRotateMode_ContentOnly
    }

    /// <summary>
    /// 工作的模式.
    /// </summary>
    enum eWorkingMode
    {
        eWorkingMode_Normal,
        /// <summary>
        /// The spelling "Wroking" is part of the member name. Any code that refers to it must use
        /// that spelling.
        /// </summary>
        eWrokingMode_Preview,
        eWorkingMode_FullScreenDraw,
        eWorkingMode_AnyScreenDraw,
        eWorkingMode_AnyVideoDraw,
    }

    /// <summary>
    /// 全屏批踢状态.
    /// </summary>
    enum eFullScreenDrawMouseState
    {
        eFullScreenDrawMouseState_Normal,
        eFullScreenDrawMouseState_Through
    }

    /// <summary>
    /// Values are distinct bits (1, 2, 4), so functions can be combined with bitwise OR; Rotate |
    /// DistortionCorrect is 0x05. A new member must take the next unused bit, 0x08.
    /// </summary>
    public enum oISPFunction
    {
        /// <summary>旋转.</summary>
        Rotate = 0x01,
 
        /// <summary>帧率.</summary>
        FrameRate = 0x02,
 
        /// <summary>WarpPerspective(GPU image change).</summary>
        DistortionCorrect = 0x04

    }

    enum eUpdateAllEntityType
    {
        /// <summary>
        /// Explicit values start at 1, so a zero or default value matches no member. Code that
        /// stores or compares these numbers depends on the exact values.
        /// </summary>
        eUpdateAllEntityType_Text = 1,                  // 文字:
        eUpdateAllEntityType_Calc = 2,                  // 公式.
        eUpdateAllEntityType_Scale = 3,
        eUpdateAllEntityType_Normal = 4,                // 其他不进行处理.
    }
}
