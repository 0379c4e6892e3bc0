using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Veltetec.oComponent
{
    /// <summary>
    /// Win32 声明 (ComboBoxEx, ComboBoxExLineX)
    /// </summary>
    internal class NativeMethods
    {
        /// <summary>
        /// A nonzero IntPtr used as a TRUE result.
        /// </summary>
        public static readonly IntPtr TRUE = new IntPtr(1);

        public enum MessageSender
        {
            WM_PAINT = 0x000F
        }

        public enum ComboBoxButtonState
        {
            STATE_SYSTEM_NONE = 0,
            STATE_SYSTEM_PRESSED = 0x00000008,
            STATE_SYSTEM_INVISIBLE = 0x00008000
        }

        /// <summary>
        /// Sequential layout matches the Win32 RECT of four 32-bit ints; Rect converts it with
        /// FromLTRB, keeping Right and Bottom as edges.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;

            public Rectangle Rect
            {
                get { return Rectangle.FromLTRB(Left, Top, Right, Bottom); }
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct PAINTSTRUCT
        {
            public IntPtr hdc;
            public int fErase;
            public RECT rcPaint;
            public int fRestore;
            public int fIncUpdate;
            /// <summary>
            /// Marshalled as exactly 32 bytes so the struct size matches PAINTSTRUCT.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] rgbReserved;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct ComboBoxInfo
        {
            /// <summary>
            /// cbSize must be set to Marshal.SizeOf(typeof(ComboBoxInfo)) before GetComboBoxInfo is
            /// called.
            /// </summary>
            public int cbSize;
            public RECT rcItem;
            public RECT rcButton;
            public ComboBoxButtonState stateButton;
            public IntPtr hwndCombo;
            public IntPtr hwndEdit;
            public IntPtr hwndList;
        }

        [DllImport("user32.dll")]
        public static extern bool GetWindowRect(IntPtr hWnd, ref RECT lpRect);

        /// <summary>
        /// Each BeginPaint needs an EndPaint on the same window with the same PAINTSTRUCT.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr BeginPaint(IntPtr hWnd, ref PAINTSTRUCT ps);

        [DllImport("user32.dll")]
        public static extern bool EndPaint(IntPtr hWnd, ref PAINTSTRUCT ps);

        [DllImport("user32.dll")]
        public static extern bool GetComboBoxInfo(IntPtr hWnd, ref ComboBoxInfo pcbi);
    }

    /// <summary>
    /// Win32 窗口函数 (ScreenPanelEx)
    /// </summary>
    public static class Win32
    {
        /// <summary>
        /// CharSet.Auto selects the Unicode entry point on current Windows.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);
    }

    /// <summary>
    /// Windows 消息常量
    /// </summary>
    public static class Const
    {
        public const int WM_MOUSEMOVE = 0x0200;
        public const int WM_LBUTTONDOWN = 0x0201;
        public const int WM_LBUTTONUP = 0x0202;
        /// <summary>
        /// wParam flag of mouse messages, set while the left button is down.
        /// </summary>
        public const int MK_LBUTTON = 0x0001;
    }
}
