using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Veltetec
{
    /// <summary>
    /// State of a camera's video (oUvc.VideoStatus), in the camera library's codes
    /// (oDSEX_GetVideoStatus).
    /// </summary>
    public enum VideoStatus
    {
        Stoping = 0,
        Previewing = 1,
        Pausing = 2,
        Recording = 3,
    }

    /// <summary>
    /// Whether a camera is opened in the camera library (oUvc.OpenStatus).
    /// </summary>
    public enum OpenStatus
    {
        Close = 0,
        Open = 1,
    }

    /// <summary>
    /// Screen mode of a camera's video window (oDSEX_SetWindowMode / oDSEX_GetScreenMode).
    /// </summary>
    public enum ScreenMode
    {
        Normal = 0,
        FullScreen = 1,
    }

    /// <summary>
    /// Zoom mode of a camera's video window, in the library's codes (oDSEX_SetWindowMode /
    /// oDSEX_GetWindowMode; its other codes fit without keeping the aspect or fit the height).
    /// </summary>
    public enum ZoomMode
    {
        FitSizeScale = 1,
        Actual = 2,
        FitWidthScale = 4,
    }

    /// <summary>
    /// Part of the image a snapshot takes (oDSEX_SetSnapShotRegion).
    /// </summary>
    public enum SnapShotRegion
    {
        Full = 0,
        SingleClip = 1,
        MutilClip = 2,
        IdentityCard = 3,
        DCamFull_LeftRight = 4,
        DCamFull_TopBottom = 5,
        SingleCamFull_TopBottom = 6,
    }

    /// <summary>
    /// Preview graph the camera library builds (oDSEX_SetPreviewGraphType); 0 is its plain graph.
    /// </summary>
    public enum PreGraphType
    {
        FrameDynamicEditClip = 1,
        DynamicEditClip_F1 = 2,
        EditClipDistortion = 3,
    }

    /// <summary>
    /// Capture (recording) graph the camera library builds (oDSEX_SetCaptureGraphType).
    /// </summary>
    public enum RecordGraphType
    {
        Avi = 0,
        AviF1 = 1,
        AviNoCom = 2,
    }

    /// <summary>
    /// Image processing steps the camera library runs on each frame (oDSEX_SetExternalPipeFunc);
    /// the callers combine them with |.
    /// </summary>
    [Flags]
    public enum ExternalPipeFunction
    {
        None = 0,
        IspDpc = 1,
        IspGamma = 2,
        IspLS = 4,
        IspWhiteBlance = 8,
    }

    /// <summary>
    /// Functions the camera hardware does itself (oDSEX_SetExternalHardFunc); combined with |.
    /// </summary>
    [Flags]
    public enum HardwareFunction
    {
        None = 0,
        FrameRateFixed = 1,
        ImageSensorInvert = 2,
        ImageSensorMirror = 4,
        Led1BrightnessHard = 8,
        Led1FanHard = 16,
        LedOn = 32,
    }

    /// <summary>
    /// User exposure area on or off (oDSEX_SetUserExp_Mode).
    /// </summary>
    public enum UserExp_Mode
    {
        E_None_Exp = 0,
        E_User_Exp = 1,
    }

    /// <summary>
    /// User white-balance area on or off (oDSEX_SetUserWB_Mode).
    /// </summary>
    public enum UserWB_Mode
    {
        E_None_WB = 0,
        E_User_WB = 1,
    }

    /// <summary>
    /// Which user area the video window draws and refreshes (oDSEX_SetUserExp_WB_Draw_Refish_Mode).
    /// </summary>
    public enum UserExp_WB_Draw_Refish_Mode
    {
        E_None_NoRefish = 0,
        E_User_ExpRefish = 1,
        E_User_WBRefish = 2,
    }

    /// <summary>
    /// What the mouse does over a camera's video window (oDSEX_SetCursorFunction).
    /// </summary>
    public enum CursorFunction
    {
        Arrow = 0,
        Hand = 1,
        CursorFunc_KodrawMouseIco = 2,
    }

    /// <summary>
    /// Result of oDSEX_OnFilterDeviceChange for a WM_DEVICECHANGE message; 0 means the change
    /// concerns no capture device.
    /// </summary>
    public enum HotPlugMsg
    {
        CaptureVideoDeviceArrival = 1,
        CaptureVideoDeviceRemove = 2,
        CaptureAudioDeviceArrival = 3,
        CaptureAudioDeviceRemove = 4,
    }

    /// <summary>
    /// Window messages MainForm.WndProc handles. WM_COPYDATA and WM_DEVICECHANGE are the Windows
    /// numbers; the others are the camera library's and the canvas's own messages (WM_USER based,
    /// clear of the numbers WndProc compares literally: 1034, 1035, 1040, 1125, 1224, 0x1003,
    /// 24577, 24579, 24580).
    /// </summary>
    public enum WM
    {
        WM_COPYDATA = 0x004A,
        _WM_DEVICECHANGE = 0x0219,
        /// <summary>The camera library's message that an opened device went away (WParam = device).</summary>
        __WM_DEVICECHANGE = 0x0408,
        WM_CAMERA_SNAP = 0x0420,
        WM_CAMERA_PROPPAGECHANGED = 0x0430,
        WM_DELETEOBJECT = 0x0440,
        WM_DRAW_ATTACH_PROC = 0x0441,
    }

    /// <summary>
    /// Messages the camera library sends for the camera's hardware keys (the key number is the
    /// last part of the name).
    /// </summary>
    public enum UserMsg
    {
        SnapKey_Aperture1 = 0x0501,
        ZoomOutKey_Aperture2 = 0x0502,
        ZoomInKey_Aperture3 = 0x0503,
        LedKey_Aperture7 = 0x0507,
        FrozenKey_Aperture8 = 0x0508,
        RotateKey_Aperture9 = 0x0509,
        SmallExposureKey = 0x050A,
        SmallWBKey = 0x050B,
    }

    /// <summary>
    /// The page the program shows: the tab index of tabBar (MainForm.cs casts it).
    /// </summary>
    public enum AppMode
    {
        Preview = 0,
        Doc = 1,
        FormatHD = 2,
    }

    /// <summary>
    /// The tool page of the preview page; the value is the index of the VideoTool button.
    /// </summary>
    public enum VideoToolType
    {
        VideoParam = 0,
    }

    /// <summary>
    /// Measuring units in the order of the unit combo boxes (cbMeasureUnit, DoccbMeasureUnit).
    /// </summary>
    public enum MeasureUnit
    {
        mm = 0,
        cm = 1,
        inch = 2,
        μm = 3,
        mil = 4,
        thou = 5,
    }

    /// <summary>
    /// Answers of the program's message box (MainForm.MsgFromIni2).
    /// </summary>
    public enum msgboxResult
    {
        mrYes = 1,
        mrNo = 2,
        mrCancel = 3,
    }

    /// <summary>
    /// The canvas's boolean answers (KoCheckModify returns EscBool.True when a document changed).
    /// </summary>
    public enum EscBool
    {
        True = 1,
    }

    /// <summary>
    /// Control ids of the Wi-Fi camera's video parameters, sent as the id of its command_ng
    /// request: they are the camera's V4L2 control ids.
    /// </summary>
    public static class hwVideoParaCmd
    {
        public const int HW_VPCMD_BRIGHTNESS = 0x00980900;
        public const int HW_VPCMD_GAMMA = 0x00980910;
    }

    /// <summary>
    /// Values written to a G3 camera's Aperture control to choose what its Pan control then
    /// reports (current value, minimum, maximum of exposure and gain).
    /// </summary>
    public enum MotorizedControllerApertureId
    {
        HW_ACTION_ABS_PAN = 10,
        HW_ACTION_ABS_PAN_MIN = 11,
        HW_ACTION_ABS_PAN_MAX = 12,
        HW_ACTION_ABS_GAIN = 13,
        HW_ACTION_ABS_GAIN_MIN = 14,
        HW_ACTION_ABS_GAIN_MAX = 15,
    }

    /// <summary>
    /// Names of the canvas's working modes and parameters (KoSetWorkingMode, KoGetParam).
    /// It is a class of this namespace so that MainForm.StartPreview.cs finds it before System.ValueType.
    /// </summary>
    public static class ValueType
    {
        public enum KoDrawMode
        {
            KO_EDITMODE = 1,
        }

        public enum KoDrawParamID
        {
            /// <summary>Whether the cross rule is shown (1) or not (0), as KoShowCrossRule sets it.</summary>
            KO_CROSSLINE_VISIBLE = 80,
        }
    }

    /// <summary>
    /// Windows LOGFONT, passed to the canvas as a pointer. A class, because the callers fill it
    /// with Font.ToLogFont and Marshal.PtrToStructure(IntPtr, object).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public class LOGFONT
    {
        public int lfHeight;
        public int lfWidth;
        public int lfEscapement;
        public int lfOrientation;
        public int lfWeight;
        public byte lfItalic;
        public byte lfUnderline;
        public byte lfStrikeOut;
        public byte lfCharSet;
        public byte lfOutPrecision;
        public byte lfClipPrecision;
        public byte lfQuality;
        public byte lfPitchAndFamily;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string lfFaceName;

        /// <summary>
        /// The Font it names (face, height in pixels, weight, italic, underline, strike-out), as
        /// Font.FromLogFont builds it; under Mono that takes only System.Drawing's own LOGFONT.
        /// </summary>
        public Font ToFont()
        {
            FontStyle style = (lfWeight >= 600 ? FontStyle.Bold : 0) | (lfItalic != 0 ? FontStyle.Italic : 0) | (lfUnderline != 0 ? FontStyle.Underline : 0) | (lfStrikeOut != 0 ? FontStyle.Strikeout : 0);
            return new Font(lfFaceName, Math.Abs(lfHeight), style, GraphicsUnit.Pixel);
        }
    }

    /// <summary>
    /// Windows RECT, filled by the canvas through a pointer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class CRect
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }

    /// <summary>
    /// The Wi-Fi camera's answer to its parameter query, read with JsonConvert (MainForm.UserExposureAndEdf.cs).
    /// </summary>
    public class UtilJson
    {
        public class ControlsItem
        {
            public string name { get; set; }
            public string value { get; set; }
            public string min { get; set; }
            public string max { get; set; }
        }

        public class Root
        {
            public List<ControlsItem> controls { get; set; }
        }
    }
}
