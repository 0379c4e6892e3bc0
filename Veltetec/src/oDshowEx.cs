/*
 * Declares managed P/Invoke entry points into the native oDshowEx.dll, one static extern method
 * per export. Nothing runs in managed code: each call goes straight to the library. The library
 * loads on the first call, and each export name is resolved then too, so a missing library or
 * entry point shows up as DllNotFoundException or EntryPointNotFoundException only when that
 * method is first used. Device handles come back as opaque IntPtr values and are passed back as
 * the first argument of most other calls. Results return through the return value, ref parameters,
 * or StringBuilder buffers the caller allocates.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows;
//---------------------------------------------------------------------

namespace Veltetec
{
    /// <summary>
    /// Holds only static extern declarations and no fields, so it keeps no state of its own;
    /// whatever a handle refers to lives inside the native library. Managed code checks no argument
    /// before the call, so null handles, undersized buffers and out-of-range codes reach native
    /// code unchanged.
    /// </summary>
    public class oDshowEx
    {
        /// <summary>
        /// Both byte arrays are pinned and passed as raw pointers for the duration of the call,
        /// without their lengths, so only inWidth and inHeight describe them to native code, and
        /// nothing here checks that the arrays are that large. The output size comes back through
        /// pOutWidth and pOutHeigth, and the result is a bare pointer that the marshaler neither
        /// copies nor frees; reading it takes Marshal.Copy with a length the caller works out from
        /// those sizes.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_StitchImage")]
        public static extern IntPtr StitchImage(ref int pOutWidth, ref int pOutHeigth, byte[] pInData1, byte[] pInData2, int inWidth, int inHeight, bool useCurSetting);

        /// <summary>
        /// Returns a double and also writes two destination sizes through pcxDest and pcyDest. No
        /// device handle is passed, so this call needs no opened device; zoomMode is an integer
        /// code whose values are not defined in this class.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_SetRectZoomMode")]
        public static extern double SetRectZoomMode(int zoomMode, double cxSrc, double cySrc, double cxRgn, double cyRgn, ref double pcxDest, ref double pcyDest);

        /// <summary>
        /// The first argument is an unsigned 32-bit value and the other nine are signed ints, all
        /// passed by value. The reserved ones are forwarded exactly as given. The native BOOL
        /// result is read as a 4-byte value, so any nonzero return, for example 1 or 2, arrives as
        /// true, and only 0 arrives as false.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_LibInit")]
        public static extern bool LibInit(UInt32 mainSN, int pdfSN, int dynamicSN, int clipSN, int reserved0, int reserved1, int reserved2, int reserved3, int reserved4, int reserved5);

        /// <summary>
        /// buf is pinned and passed as a pointer to its first byte with no length, so the runtime
        /// cannot bound what native code writes; the caller must allocate it large enough before
        /// the call. Because the array is pinned in place rather than copied, whatever the native
        /// side writes is visible in buf once the call returns.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_GrabberImageData")]
        public static extern bool GrabberImageData(IntPtr pDev, byte[] buf);

        /// <summary>
        /// Receives no handle from managed code, so it cannot be told which devices the caller
        /// still holds open.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_LibRelease")]
        public static extern bool LibRelease();

        /// <summary>
        /// Takes and returns nothing, so any effect stays inside the native library.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_SetDebugErrorInfo")]
        public static extern void SetDebugErrorInfo();

        //--------------------常规方法-------------

        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_SetCheckSN", CharSet = CharSet.Unicode)]
        public static extern bool SetCheckSN(IntPtr ptrDev, int unCheckSnCode, String wszSerialNums);

        /// <summary>
        /// Passes only the handle and an integer code. In SetCheckSN above, CharSet.Unicode makes
        /// the serial-number string a null-terminated UTF-16 copy; a null string arrives as a null
        /// pointer, and changes the native side makes to that copy are not returned.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_SetUnCheckSnCode")]
        public static extern bool oSetUnCheckSnCode(IntPtr ptrDev, int unCheckSnCode);

        /// <summary>
        /// The comparison is made inside the native library from the two handles; managed code does
        /// no comparison of its own.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_IsSameDevice")]
        public static extern bool IsSameDevice(IntPtr ptrDev1, IntPtr ptrDev2);

        //枚举设备列表
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_EnumVideos")]
        public static extern int EnumVideos();

        /// <summary>
        /// Like EnumVideos, returns a plain int; no exception is raised for any value, so a zero or
        /// negative result reaches the caller as is.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_EnumAudios")]
        public static extern int EnumAudios();

        /// <summary>
        /// Returns an opaque handle that the marshaler neither dereferences nor owns. A zero handle
        /// is returned as is, so callers test for IntPtr.Zero themselves before passing it on as
        /// ptrDev.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_GetVideoDevice")]
        public static extern IntPtr GetVideoDevice(int index);

        /// <summary>
        /// Audio handles are the same opaque IntPtr type as video handles, so the compiler cannot
        /// stop one being passed where the other is expected.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_GetAudioDevice")]
        public static extern IntPtr GetAudioDevice(int index);

        //获取设备索引
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_GetIndexFromDevice")]
        public static extern int GetIndexFromDevice(IntPtr ptrDev);

        //获取设备基本信息
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_GetFriendlyName", CharSet = CharSet.Unicode)]
        public static extern bool GetFriendlyName(IntPtr ptrDev, StringBuilder wszName);

        /// <summary>
        /// With CharSet.Unicode the StringBuilder is marshaled as a writable UTF-16 buffer sized
        /// from its Capacity, and the text native code writes is copied back after the call. No
        /// buffer length is passed, so the caller must create the builder large enough first; for
        /// example, new StringBuilder(260) gives the native side room for about 260 characters.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_GetDisplayName", CharSet = CharSet.Unicode)]
        public static extern bool GetDisplayName(IntPtr ptrDev, StringBuilder wszName);

        /// <summary>
        /// Follows the same buffer rule as GetFriendlyName and GetDisplayName: the capacity is
        /// fixed before the call and is not passed to native code.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_GetDevicePath", CharSet = CharSet.Unicode)]
        public static extern bool GetDevicePath(IntPtr ptrDev, StringBuilder wszPath);

        //打开或关闭设备
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_OpenVideoDevice")]
        public static extern bool OpenVideoDevice(IntPtr ptrDev);

        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_OpenAudioDevice")]
        public static extern bool OpenAudioDevice(IntPtr ptrDev);

        /// <summary>
        /// Returns void, so this declaration gives no signal of failure. Sps8M_CloseDevice below
        /// takes the same handle but returns a BOOL.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_CloseDevice")]
        public static extern void CloseDevice(IntPtr ptrDev);

        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_Sps8M_CloseDevice")]
        public static extern bool Sps8M_CloseDevice(IntPtr ptrDev);

        //判断设备视频是否正在运行
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_GetOpenStatus")]
        public static extern int GetOpenStatus(IntPtr ptrDev);

        /// <summary>
        /// Like GetOpenStatus, returns a plain int code rather than a bool, so callers compare it
        /// with the library's values instead of testing true or false.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_GetVideoStatus")]
        public static extern int GetVideoStatus(IntPtr ptrDev);



        //设置视频采样大小
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_GetMediaType")]
        public static extern bool GetMediaType(IntPtr ptrDev, Guid pinCategory, ref Guid pguidFormat, ref int plWidth, ref int plHeight);

        /// <summary>
        /// pinCategory and guidFormat are 16-byte Guid structures passed by value, and bRun is
        /// marshaled as a 4-byte BOOL. GetMediaType above reads the format and size back through
        /// ref parameters instead.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_SetMediaType")]
        public static extern bool SetMediaType(IntPtr ptrDev, Guid pinCategory, Guid guidFormat, int lWidth, int lHeight, bool bRun);

        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_GetMediaTypeCount")]
        public static extern int GetMediaTypeCount(IntPtr ptrDev, Guid pinCategory);

        /// <summary>
        /// C# requires ref arguments to be definitely assigned, so pguidFormat, pWidth and pHeight
        /// need initial values even though native code overwrites them.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_GetIndexMediaType")]
        public static extern bool GetIndexMediaType(IntPtr ptrDev, Guid pinCategory,
        int indexMediaType, ref Guid pguidFormat, ref int pWidth, ref int pHeight);

        /// <summary>
        /// hwndParent is any pointer-sized window handle, for example Control.Handle in Windows
        /// Forms; nothing checks that it refers to a live window.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_CallMediaTypePagePreview")]
        public static extern bool CallMediaTypePagePreview(IntPtr ptrDev, IntPtr hwndParent, bool bRun);

        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_SetPreviewGraphType")]
        public static extern bool SetPreviewGraphType(IntPtr ptrDev, int graphType);

        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_GetPreviewGraphType")]
        public static extern int GetPreviewGraphType(IntPtr ptrDev);

        /// <summary>
        /// bMultiThread is marshaled as a 4-byte BOOL, as is the result of GetPreviewThread below.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_SetPreviewThread")]
        public static extern bool SetPreviewThread(IntPtr ptrDev, bool bMultiThread);

        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_GetPreviewThread")]
        public static extern bool GetPreviewThread(IntPtr ptrDev);

        //预览相关操作函数;
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_StartPreview")]
        public static extern bool StartPreview(IntPtr ptrDev, IntPtr hwndParent);

        /// <summary>
        /// StopPreview, TearDownGraph and PausePreview each take only the handle and return a BOOL;
        /// any required order between them is set by the library, not by this class.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_StopPreview")]
        public static extern bool StopPreview(IntPtr ptrDev);

        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_TearDownGraph")]
        public static extern bool TearDownGraph(IntPtr ptrDev);

        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_PausePreview")]
        public static extern bool PausePreview(IntPtr ptrDev);

        [DllImport("oDshowEx.dll", EntryPoint = "GetWidthRenderPreview")]
        public static extern int GetWidthRenderPreview(IntPtr ptrDev);

        /// <summary>
        /// These render-size getters return plain ints with no failure flag, so a zero or negative
        /// value reaches the caller unchanged.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_GetHeightRenderPreview")]
        public static extern int GetHeightRenderPreview(IntPtr ptrDev);

        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_GetWidthRenderStill")]
        public static extern int GetWidthRenderStill(IntPtr ptrDev);

        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_GetHeightRenderStill")]
        public static extern int GetHeightRenderStill(IntPtr ptrDev);

        /// <summary>
        /// The delegate becomes a native function pointer that stays valid only while the delegate
        /// object is alive. The marshaler keeps no reference after this call returns, so the caller
        /// must hold the delegate, for example in a field, for as long as native code may invoke
        /// it; otherwise garbage collection can free it and a later callback fails.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_SetUserWndProc")]
        public static extern void SetUserWndProc(IntPtr ptrDev, CallbackDelegateUserWndProc userProc);

        /// <summary>
        /// Returns System.Drawing.Rectangle by value, so the four returned ints are read in that
        /// struct's field order: X, Y, Width, Height.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_GetParentBeforeFullRect")]
        public static extern Rectangle GetParentBeforeFullRect(IntPtr ptrDev);

        //视频窗口操作的函数
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_SetVideoWindowParent")]
        public static extern bool SetVideoWindowParent(IntPtr ptrDev, IntPtr hwndParent, bool bRun);

        /// <summary>
        /// Returns a raw window handle without ownership, so nothing on the managed side closes or
        /// tracks it.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_GetVideoWindow")]
        public static extern IntPtr GetVideoWindow(IntPtr ptrDev);

        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_GetVideoWindowParent")]
        public static extern IntPtr GetVideoWindowParent(IntPtr ptrDev);

        /// <summary>
        /// These message-window setters each take a plain pointer-sized handle; nothing here checks
        /// that it refers to an existing window.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_SetSystemMsgWindow")]
        public static extern bool SetSystemMsgWindow(IntPtr ptrDev, IntPtr hwndMsg);

        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_SetOtherSystemMsgWindow")]
        public static extern bool SetOtherSystemMsgWindow(IntPtr ptrDev, IntPtr hwndMsg);

        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_SetUserMsgWindow")]
        public static extern bool SetUserMsgWindow(IntPtr ptrDev, IntPtr hwndMsg);

        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_SetWindowRegion")]
        public static extern bool SetWindowRegion(IntPtr ptrDev, int x, int y, int cx, int cy, bool bRun);

        /// <summary>
        /// The four ref ints are written in the same order as SetWindowRegion's x, y, cx and cy.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_GetWindowRegion")]
        public static extern bool GetWindowRegion(IntPtr ptrDev, ref int px, ref int py, ref int pcx, ref int pcy);

        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_SetWindowMode")]
        public static extern bool SetWindowMode(IntPtr ptrDev, int screenMode, int zoomMode, bool bRun);

        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_GetScreenMode")]
        public static extern int GetScreenMode(IntPtr ptrDev);

        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_GetWindowMode")]
        public static extern int GetWindowMode(IntPtr ptrDev);

        /// <summary>
        /// Returns an int rather than a BOOL, unlike most setters here.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_ExitFullScreenMode")]
        public static extern int ExitFullScreenMode(IntPtr ptrDev);

        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_SetWindowPos")]
        public static extern bool SetWindowPos(IntPtr ptrDev, int x, int y, int cx, int cy, bool bRun);

        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_EnableSelfProc")]
        public static extern bool EnableSelfProc(IntPtr ptrDev, bool bEnable);

        /// <summary>
        /// sysMsgIds is passed by ref, so native code receives the address of that single int and
        /// can read or overwrite it.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_EnableSelfProc")]
        public static extern bool EnableSlefProcMsg(IntPtr ptrDev, ref int sysMsgIds, bool bEnable);

        /// <summary>
        /// Returns void, so the caller gets no status back.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_DragWindow")]
        public static extern void DragWindow(IntPtr ptrDev, int cxDelta, int cyDelta);

        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_SetCursorFunction")]
        public static extern void SetCursorFunction(IntPtr ptrDev, int cursorFunc);

        /// <summary>
        /// The cursor function travels as a bare int in both directions; its values are not defined
        /// in this class.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_GetCursorFunction")]
        public static extern int GetCursorFunction(IntPtr ptrDev);

        //开启或停止全局预览的函数
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_StartAerialPreview")]
        public static extern bool StartAerialPreview(IntPtr ptrDev, IntPtr hwndAriView);

        /// <summary>
        /// Returns void, while StartAerialPreview above returns a BOOL.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_StopAerialPreview")]
        public static extern void StopAerialPreview(IntPtr ptrDev);

        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_GetZoomRateToKodraw")]
        public static extern int GetZoomRateToKodraw(IntPtr ptrDev);
        
        //设置和获得是否显示预览的窗口
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_GetbShowZoomRateWnd")]
        public static extern int GetbShowZoomRateWnd(IntPtr ptrDev);

        /// <summary>
        /// NoShowZoomRate is marshaled as a 4-byte BOOL; GetbShowZoomRateWnd above returns an int,
        /// not a bool.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_SetbNoShowZoomRate")]
        public static extern bool SetbNoShowZoomRate(IntPtr ptrDev, bool NoShowZoomRate);

        //获取和设置设备属性
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_GetDeviceDefaultPropty")]
        public static extern bool GetDeviceDefaultPropty(IntPtr pMoniker, int type,
        int index, ref int pmin, ref int pmax, ref int pdefaultVal, ref int pdefaultFalg);

        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_GetDeviceProperty")]
        public static extern bool GetDeviceProperty(IntPtr ptrDev, int type,
        int index, ref int pval, ref int pflag);

        /// <summary>
        /// wifiKey is copied to a null-terminated UTF-16 buffer for the call only; a null string is
        /// passed as a null pointer, and nothing native code writes there is copied back.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_GetDeviceDefaultPropertyEx", CharSet = CharSet.Unicode)]
        public static extern bool GetDeviceDefaultPropertyEx(IntPtr ptrDev, int type,
        int index, ref int pval1, ref int pval2, ref int pval3, ref int pflag, ref int pmin, ref int pmax, String wifiKey);

        /// <summary>
        /// Reads three values and a flag through ref parameters, which must be assigned before the
        /// call.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_GetDevicePropertyEx", CharSet = CharSet.Unicode)]
        public static extern bool GetDevicePropertyEx(IntPtr ptrDev, int type,
        int index, ref int pval1, ref int pval2, ref int pval3, ref int pflag, String wifiKey);

        /// <summary>
        /// Writes the same three values and flag by value; type and iIndex are passed through
        /// unchecked.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_SetDevicePropertyEx", CharSet = CharSet.Unicode)]
        public static extern bool SetDevicePropertyEx(IntPtr ptrDev, int type, int iIndex,
        int val1, int val2, int val3, int flag, String wifiKey);

        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_SetDeviceProperty")]
        public static extern bool SetDeviceProperty(IntPtr ptrDev, int type, int iIndex, int val, int flag);

        /// <summary>
        /// Opens nothing by itself on the managed side; hwndParent is only forwarded as a
        /// pointer-sized value.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_CallDevicePropertyPage")]
        public static extern bool CallDevicePropertyPage(IntPtr ptrDev, IntPtr hwndParent);

        //以下函数提供图像抓拍函数
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_SetSnapDpi")]
        public static extern bool SetSnapDpi(IntPtr ptrDev, int dpiMode, System.Drawing.Size dpiSize);

        /// <summary>
        /// System.Drawing.Size is a struct of two ints, Width then Height. GetSnapDpi writes it
        /// through a ref, and SetSnapDpi above passes it by value.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_GetSnapDpi")]
        public static extern bool GetSnapDpi(IntPtr ptrDev, ref int pDpiMode, ref System.Drawing.Size pDpiSize);

        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_SetSnapCreateFile")]
        public static extern bool SetSnapCreateFile(IntPtr ptrDev, bool bCreatFile);

        /// <summary>
        /// Takes no path or buffer, so where or how its output goes depends on settings held inside
        /// the library.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_SnapShot")]
        public static extern bool SnapShot(IntPtr ptrDev);

        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_SetSnapShotRegion")]
        public static extern bool SetSnapShotRegion(IntPtr ptrDev, int regionType);

        /// <summary>
        /// Region type is exchanged as a bare int; the setter above returns a BOOL and this getter
        /// returns the int itself.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_GetSnapShotRegion")]
        public static extern int GetSnapShotRegion(IntPtr ptrDev);


        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_SetUserExp_Mode")]
        public static extern bool SetUserExp_Mode(IntPtr ptrDev, int regionType);

        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_GetUserExp_Mode")]
        public static extern int GetUserExp_Mode(IntPtr ptrDev);


        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_GetUserWB_Mode")]
        public static extern int GetUserWB_Mode(IntPtr ptrDev);

        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_SetUserWB_Mode")]
        public static extern bool SetUserWB_Mode(IntPtr ptrDev, int regionType);


        /// <summary>
        /// The getters in this group return bare int modes and the setters return BOOL; each
        /// setter's parameter is named regionType, whatever mode it sets.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_GetUserExp_WB_Draw_Refish_Mode")]
        public static extern int GetUserExp_WB_Draw_Refish_Mode(IntPtr ptrDev);

        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_SetUserExp_WB_Draw_Refish_Mode")]
        public static extern bool SetUserExp_WB_Draw_Refish_Mode(IntPtr ptrDev, int regionType);

        /// <summary>
        /// The path is copied in as UTF-16 and not written back; read it with GetSnapFilePath
        /// below, which needs a StringBuilder with enough capacity.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_SetSnapFilePath", CharSet = CharSet.Unicode)]
        public static extern bool SetSnapFilePath(IntPtr ptrDev, String wszFilePath);

        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_GetSnapFilePath", CharSet = CharSet.Unicode)]
        public static extern bool GetSnapFilePath(IntPtr ptrDev, StringBuilder wszFilePath);

        /// <summary>
        /// quality is passed unchecked, so the managed side rejects no value.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_SetJpgFileQuality")]
        public static extern bool SetJpgFileQuality(IntPtr ptrDev, int quality);

        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_GetJpgFileQuality")]
        public static extern int GetJpgFileQuality(IntPtr ptrDev);

        /// <summary>
        /// Like GetSnapFileDir below, fills a caller-sized UTF-16 buffer, so capacity must be set
        /// before the call.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_GetSnapFileType", CharSet = CharSet.Unicode)]
        public static extern bool GetSnapFileType(IntPtr ptrDev, StringBuilder wszFileType);

        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_GetSnapFileDir", CharSet = CharSet.Unicode)]
        public static extern bool GetSnapFileDir(IntPtr ptrDev, StringBuilder wszFileDir);

        //以下函数提供影像捕获函数
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_StartRecord")]
        public static extern bool StartRecord(IntPtr ptrDev, IntPtr hwndOwner);

        /// <summary>
        /// Takes only the handle; StartRecord above also took an owner window handle.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_StopRecord")]
        public static extern bool StopRecord(IntPtr ptrDev);

        /// <summary>
        /// Both handles are plain IntPtr values, so passing them in the wrong order is not caught
        /// at compile time; the video handle goes first.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_BindAudioToVideo")]
        public static extern bool BindAudioToVideo(IntPtr ptrvDev, IntPtr ptraDev);

        //以下函数获得本机的视频压缩设备列表
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_EnumVcms")]
        public static extern int EnumVcms(int vcmType);

        /// <summary>
        /// Returns an opaque IntPtr of the same type as device handles, so the compiler cannot tell
        /// the two apart when one is passed as ptrVcm.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_GetVideoCompressor")]
        public static extern IntPtr GetVideoCompressor(int index);

        //获取和设置图像采集图表的类型
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_SetCaptureGraphType")]
        public static extern bool SetCaptureGraphType(IntPtr ptrDev, int graphType);

        /// <summary>
        /// The graph type is exchanged as a bare int, and SetCaptureGraphType above returns a BOOL.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_GetCaptureGraphType")]
        public static extern int GetCaptureGraphType(IntPtr ptrDev);

        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_SetVideoCompressor")]
        public static extern bool SetVideoCompressor(IntPtr ptrDev, IntPtr ptrVcm);

        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_GetCurVideoCompressor")]
        public static extern IntPtr GetCurVideoCompressor(IntPtr ptrDev);

        /// <summary>
        /// Takes the device handle, the compressor handle and a parent window, all as untyped
        /// IntPtr values, in that order.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_CallVcmPropertyPage")]
        public static extern bool CallVcmPropertyPage(IntPtr ptrDev, IntPtr ptrVcm, IntPtr hwndParent);

        //影像文件的格式和保存位置信息
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_SetRecordFilePath", CharSet = CharSet.Unicode)]
        public static extern bool SetRecordFilePath(IntPtr ptrDev, String wszFilePath);

        /// <summary>
        /// Like the other record-file getters, fills a caller-sized UTF-16 StringBuilder whose
        /// capacity must be set beforehand.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_GetRecordFilePath", CharSet = CharSet.Unicode)]
        public static extern bool GetRecordFilePath(IntPtr ptrDev, StringBuilder wszFilePath);

        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_GetRecordFileType", CharSet = CharSet.Unicode)]
        public static extern bool GetRecordFileType(IntPtr ptrDev, StringBuilder wszFileType);

        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_GetRecordFileDir", CharSet = CharSet.Unicode)]
        public static extern bool GetRecordFileDir(IntPtr ptrDev, StringBuilder wszFileDir);

        //初始化和结束设备插拔的处理
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_InitHotPlug")]
        public static extern void InitHotPlug(IntPtr hwndNotify, int deviceType);

        /// <summary>
        /// Takes no arguments, so no window or device type from InitHotPlug above is passed again.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_EndHotPlug")]
        public static extern void EndHotPlug();

        /// <summary>
        /// wParam and lParam are pointer-sized, matching the two parameters of a Windows message,
        /// so values from a window procedure can be passed through unchanged. deviceName is a
        /// caller-sized UTF-16 buffer that native code fills.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_OnFilterDeviceChange", CharSet = CharSet.Unicode)]
        public static extern int OnFilterDeviceChange(IntPtr wParam, IntPtr lParam, StringBuilder deviceName);


        //判断视频事件处理
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_HandleVideoEvent")]
        public static extern void HandleVideoEvent(IntPtr ptrDev, bool bHandle);

        /// <summary>
        /// Returns void, so the caller gets no status back.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_RevmoveDevice")]
        public static extern void RevmoveDevice(IntPtr ptrDev);

        //取曝光和白平衡点
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_GetExpPoint")]
        public static extern bool oDSEX_GetExpPoint(IntPtr ptrDev, int index, ref int x, ref int y);

        //设置曝光和白平衡点
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_SetExpPoint")]
        public static extern bool oDSEX_SetExpPoint(IntPtr ptrDev, int index, int x, int y);

        /// <summary>
        /// Coordinates come back through ref ints that must be initialized before the call.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_GetWBPoint")]
        public static extern bool oDSEX_GetWBPoint(IntPtr ptrDev, int index, ref int x, ref int y);

        /// <summary>
        /// Returns a plain int rather than a BOOL, unlike the exposure-point and edge-point setters
        /// around it.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_SetWBPoint")]
        public static extern int oDSEX_SetWBPoint(IntPtr ptrDev, int index, int x, int y);

        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_SetClipReferencePoint")]
        public static extern bool SetClipReferencePoint(IntPtr ptrDev, int x, int y);

        /// <summary>
        /// The point is passed by value; oDSEX_GetEdgeCheckPoint below reads one back through ref
        /// ints.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_SetEdgeCheckPoint")]
        public static extern bool oDSEX_SetEdgeCheckPoint(IntPtr ptrDev, int index, int x, int y);

        //取出图像边缘点；
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_GetEdgeCheckPoint")]
        public static extern bool oDSEX_GetEdgeCheckPoint(IntPtr ptrDev, int index, ref int x, ref int y);

        //边缘检测
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_StartImageEdgeCheck")]
        public static extern bool StartImageEdgeCheck(IntPtr ptrDev, bool bAuto);

        /// <summary>
        /// bPaint is marshaled as a 4-byte BOOL; GetEdgeCheckStatus below returns the state as a
        /// bare int.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_StopImageEdgeCheck")]
        public static extern bool StopImageEdgeCheck(IntPtr ptrDev, bool bPaint);

        //取得边缘检测的当前状态
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_GetEdgeCheckStatus")]
        public static extern int GetEdgeCheckStatus(IntPtr ptrDev);
        //图像旋转功能 
		[DllImport("oDshowEx.dll", EntryPoint = "oDSEX_SetDegree")]
		public static extern int SetDegree(IntPtr ptrDev, int degree);
		/// <summary>
		/// SetDegree above returns an int rather than a BOOL, and degree is forwarded without any
		/// range check.
		/// </summary>
		[DllImport("oDshowEx.dll", EntryPoint = "oDSEX_GetDegree")]
		public static extern int GetDegree(IntPtr ptrDev);

        /// <summary>
        /// pinCategory is a 16-byte Guid passed by value, followed by the width and height.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_SetSourceRenderSize")]
        public static extern bool SetSourceRenderSize(IntPtr ptrDev, Guid pinCategory, int width, int height);

        //设置硬件编号功能
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_GetReadHardWareSN", CharSet = CharSet.Unicode)]
        public static extern bool GetReadHardWareSN(IntPtr ptrDev, StringBuilder wszDeviceSN);
        /// <summary>
        /// Both external-function setters take a bare int code and return a BOOL.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_SetExternalPipeFunc")]
        public static extern bool SetExternalPipeFunc(IntPtr ptrDev, int externalPipeFunc);
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_SetExternalHardFunc")]
        public static extern bool SetExternalHardFunc(IntPtr ptrDev, int hardwareFunc);

        //自动对焦
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_TrigAF")]
        public static extern bool TrigAF(IntPtr ptrDev);
        /// <summary>
        /// The processing id is exchanged as a bare int in both directions.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_SetImageProcId")]
        public static extern bool SetImageProcId(IntPtr ptrDev, int ImageProcId);
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_GetImageProcId")]
        public static extern int GetImageProcId(IntPtr ptrDev);

        //保持当前鼠标位置的图像内容不变，设置放大率
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_ZoomToAnyRate")]
        public static extern bool ZoomToAnyRate(IntPtr ptrDev, System.Drawing.Point oldPoint, int zoomRate);

        //相机图像方向及镜像
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_SetIspFunction")]
        public static extern bool SetIspFunction(IntPtr ptrDev, int function);

        /// <summary>
        /// 设置畸变矫正模式
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_SetDistortionCorrectType")]
        public static extern bool SetDistortionCorrectType(IntPtr ptrDev, int distortionCorrectType);

        //---------- 初始化镜头矫正 -----------
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_DistortionCorrectUseLensParams")]
        public static extern bool DistortionCorrectUseLensParams(IntPtr ptrDev, double[] RealH, double[] RefH, double[] yHalfAngle, int numPhotoHeight, int indexAngle, float focalLength);

        /// <summary>
        /// Takes two doubles by value. DistortionCorrectUseLensParams above pins its three double
        /// arrays and passes them without their lengths, so the caller must make each array long
        /// enough for what the native side reads.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_DistortionCorrectUseSphericalModel")]
        public static extern bool DistortionCorrectUseSphericalModel(IntPtr ptrDev, double inRadius, double Z_length);

        /// <summary>
        /// wszImgPrePath is copied in as a null-terminated UTF-16 string and is not written back;
        /// the image size, image count and grid limits are forwarded as plain ints.
        /// </summary>
        [DllImport("oDshowEx.dll", EntryPoint = "oDSEX_SetDistortionCorrectCalibrationParams", CharSet = CharSet.Unicode)]
        public static extern bool SetDistortionCorrectCalibrationParams(IntPtr ptrDev, String wszImgPrePath, int imgW, int imgH, int imgNum, int maxGridIndexW, int maxGridIndexH);

    }
}
