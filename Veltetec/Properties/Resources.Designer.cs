// 手写的强类型资源类 (Properties/Resources.resx): 程序的图标 (Icon) 与图片 (Bitmap).
namespace Veltetec.Properties
{
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// 程序的资源: 按名字从 Veltetec.Properties.Resources.resources 读出图标与图片.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager resourceMan;

        /// <summary>本类使用的 ResourceManager</summary>
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("Veltetec.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>查资源时用的区域 (null 为当前界面区域)</summary>
        internal static CultureInfo Culture { get; set; }

        private static Icon GetIcon(string name)
        {
            return (Icon)ResourceManager.GetObject(name, Culture);
        }

        private static Bitmap GetBitmap(string name)
        {
            return (Bitmap)ResourceManager.GetObject(name, Culture);
        }

        #region 图标 (Icon)

        internal static Icon AnytyScope { get { return GetIcon("AnytyScope"); } }
        internal static Icon Anyty_Microscope { get { return GetIcon("Anyty_Microscope"); } }
        internal static Icon Anyty_Microscope_1 { get { return GetIcon("Anyty_Microscope_1"); } }
        internal static Icon Anyty_Mini_ScanIco { get { return GetIcon("Anyty_Mini_ScanIco"); } }
        internal static Icon AppLogo { get { return GetIcon("AppLogo"); } }
        internal static Icon CL_Scanner { get { return GetIcon("CL_Scanner"); } }
        internal static Icon DECUT_WIFI { get { return GetIcon("DECUT_WIFI"); } }
        internal static Icon D_eyes { get { return GetIcon("D_eyes"); } }
        internal static Icon EduSkan { get { return GetIcon("EduSkan"); } }
        internal static Icon FenYe_Micro_Capture_1 { get { return GetIcon("FenYe_Micro_Capture_1"); } }
        internal static Icon GlassQM { get { return GetIcon("GlassQM"); } }
        internal static Icon INSIZE_ISM_DM40Ico透明 { get { return GetIcon("INSIZE_ISM_DM40Ico透明"); } }
        internal static Icon JC_Cam { get { return GetIcon("JC_Cam"); } }
        internal static Icon JinSong { get { return GetIcon("JinSong"); } }
        internal static Icon KoPa_WiFi_Lab_桌面图标50 { get { return GetIcon("KoPa_WiFi_Lab_桌面图标50"); } }
        internal static Icon LIOO光学 { get { return GetIcon("LIOO光学"); } }
        internal static Icon LIOO光学显微镜相机 { get { return GetIcon("LIOO光学显微镜相机"); } }
        internal static Icon MELBETOR_O_Icon { get { return GetIcon("MELBETOR_O_Icon"); } }
        internal static Icon Micro_Capture { get { return GetIcon("Micro_Capture"); } }
        internal static Icon Oasis1 { get { return GetIcon("Oasis1"); } }
        internal static Icon PTI_Micro_Capture { get { return GetIcon("PTI_Micro_Capture"); } }
        internal static Icon Pixit_Pro_New { get { return GetIcon("Pixit_Pro_New"); } }
        internal static Icon Pixit_Sync { get { return GetIcon("Pixit_Sync"); } }
        internal static Icon Proscope_CaptureICO { get { return GetIcon("Proscope_CaptureICO"); } }
        internal static Icon SKYE_View { get { return GetIcon("SKYE_View"); } }
        internal static Icon SPI_MicroscopeICO666 { get { return GetIcon("SPI_MicroscopeICO666"); } }
        internal static Icon UCamIco { get { return GetIcon("UCamIco"); } }
        internal static Icon WiFi_Lab_桌面图标50 { get { return GetIcon("WiFi_Lab_桌面图标50"); } }
        internal static Icon petmed { get { return GetIcon("petmed"); } }
        internal static Icon 友谊体育ICO { get { return GetIcon("友谊体育ICO"); } }
        internal static Icon 西格显微镜相机 { get { return GetIcon("西格显微镜相机"); } }

        #endregion

        #region 图片 (Bitmap)

        internal static Bitmap BelveVio_Micro_Capture_1_PNG { get { return GetBitmap("BelveVio_Micro_Capture_1_PNG"); } }
        internal static Bitmap CL_Scanner1 { get { return GetBitmap("CL_Scanner1"); } }
        internal static Bitmap CYDEVIO_LOGO { get { return GetBitmap("CYDEVIO_LOGO"); } }
        internal static Bitmap DaldaRoPng { get { return GetBitmap("DaldaRoPng"); } }
        internal static Bitmap ELRILOR_ISM_DM40 { get { return GetBitmap("ELRILOR_ISM_DM40"); } }
        internal static Bitmap GARVENEX_WIFI_Png { get { return GetBitmap("GARVENEX_WIFI_Png"); } }
        internal static Bitmap JC_CamPng { get { return GetBitmap("JC_CamPng"); } }
        internal static Bitmap LIOO光学png { get { return GetBitmap("LIOO光学png"); } }
        internal static Bitmap MELBETOR_O_LOGO { get { return GetBitmap("MELBETOR_O_LOGO"); } }
        internal static Bitmap NewLock1A { get { return GetBitmap("NewLock1A"); } }
        internal static Bitmap NewLock1B { get { return GetBitmap("NewLock1B"); } }
        internal static Bitmap NewLock_RRR { get { return GetBitmap("NewLock_RRR"); } }
        internal static Bitmap Oasis { get { return GetBitmap("Oasis"); } }
        internal static Bitmap PTI_Micro_CaptureLoGo { get { return GetBitmap("PTI_Micro_CaptureLoGo"); } }
        internal static Bitmap SPI_Microscope { get { return GetBitmap("SPI_Microscope"); } }
        internal static Bitmap Selvalix_Capture { get { return GetBitmap("Selvalix_Capture"); } }
        internal static Bitmap SkypeViewSplashscreen { get { return GetBitmap("SkypeViewSplashscreen"); } }
        internal static Bitmap Symerix_Pro_Png { get { return GetBitmap("Symerix_Pro_Png"); } }
        internal static Bitmap TalmeLixPng { get { return GetBitmap("TalmeLixPng"); } }
        internal static Bitmap UCam { get { return GetBitmap("UCam"); } }
        internal static Bitmap Valmelin_Mini_ScanPng { get { return GetBitmap("Valmelin_Mini_ScanPng"); } }
        internal static Bitmap Veltetec { get { return GetBitmap("Veltetec"); } }
        internal static Bitmap 友谊体育APP图标White { get { return GetBitmap("友谊体育APP图标White"); } }
        internal static Bitmap 派特美 { get { return GetBitmap("派特美"); } }

        #endregion
    }
}
