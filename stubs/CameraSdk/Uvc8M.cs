// Stand-in for Uvc8M, the library of the 8-megapixel camera (class M8, opened by vendor and
// product id). No such camera is attached to this host: OpenDeviceByID finds none, so preview
// does not start; the settings given are only checked.
using System;
using System.Drawing;

namespace Uvc8M
{
    public static class M8
    {
        public enum VIEW_MODE
        {
            ViewImageMode_Adapt = 0,
        }

        public enum PHOTO_FORMAT
        {
            Photo_Format_JPG = 0,
        }

        private static bool opened;
        private static bool previewing;
        private static IntPtr videoWindow;

        /// <summary>Opens the index-th camera with the vendor and product id; there is none here.</summary>
        public static bool OpenDeviceByID(int vid, int pid, int index)
        {
            opened = false;
            return opened;
        }

        public static bool CloseDevice()
        {
            previewing = false;
            bool was = opened;
            opened = false;
            return was;
        }

        public static bool StartPreview()
        {
            previewing = opened && videoWindow != IntPtr.Zero;
            return previewing;
        }

        public static bool StopPrevew()
        {
            bool was = previewing;
            previewing = false;
            return was;
        }

        public static bool InitPreviewMediaType(int format, int width, int height)
        {
            return width > 0 && height > 0;
        }

        public static bool InitVideoWindow(IntPtr hwnd, VIEW_MODE mode, Rectangle rect)
        {
            videoWindow = hwnd;
            return hwnd != IntPtr.Zero && rect.Width > 0 && rect.Height > 0;
        }

        public static bool InitSnapMediaType(int format, int width, int height)
        {
            return width > 0 && height > 0;
        }

        public static bool InitSnapFileParams(PHOTO_FORMAT format, int quality, string dir, string name, IntPtr hwndMsg)
        {
            return quality >= 1 && quality <= 100 && !string.IsNullOrEmpty(dir);
        }

        /// <summary>No recording (what the program sets).</summary>
        public static bool InitRecordParam()
        {
            return true;
        }

        /// <summary>Frame overlay on or off, and its type.</summary>
        public static bool InitFrameParam(bool enable, int type)
        {
            return type >= 0;
        }
    }
}
