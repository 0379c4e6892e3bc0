namespace Veltetec
{
    /// <summary>
    /// A supported camera: the two parts of its device id (vendor and product id, or "wireless"
    /// and "cam" for the Wi-Fi camera), matched by oUvc.IsDevice(Key1, Key2), and an optional
    /// display name. The lists per product hold the ids the program's code names.
    /// </summary>
    public class KeyList
    {
        private readonly string key1;
        private readonly string key2;
        private readonly string name;

        public KeyList(string key1, string key2, string name)
        {
            this.key1 = key1;
            this.key2 = key2;
            this.name = name;
        }

        public string Key1 { get { return key1; } }
        public string Key2 { get { return key2; } }
        /// <summary>Display name; "" keeps the driver's name.</summary>
        public string Name { get { return name; } }

        /// <summary>Every camera the code names (MainForm, CamUi, ListCams).</summary>
        private static KeyList[] Named()
        {
            return new KeyList[]
            {
                new KeyList("wireless", "cam", "WiFiCamera"),
                new KeyList("04f2", "a002", ""),
                new KeyList("04f2", "a003", ""),
                new KeyList("04f2", "a007", ""),
                new KeyList("04f2", "a011", ""),
                new KeyList("04f2", "aa01", ""),
                new KeyList("04f2", "3008", ""),
                new KeyList("04f2", "300a", ""),
                new KeyList("04f2", "300b", ""),
                new KeyList("04f2", "3500", ""),
                new KeyList("04f2", "3501", ""),
                new KeyList("04f2", "3502", ""),
                new KeyList("04f2", "3503", ""),
                new KeyList("04f2", "9507", ""),
                new KeyList("0603", "8612", ""),
                new KeyList("0603", "4050", ""),
                new KeyList("0603", "4052", ""),
                new KeyList("0603", "4054", ""),
                new KeyList("0603", "4060", ""),
                new KeyList("0603", "4061", ""),
                new KeyList("0603", "4062", ""),
                new KeyList("0603", "4063", ""),
                new KeyList("0603", "4064", ""),
                new KeyList("0603", "4065", ""),
                new KeyList("0603", "4090", ""),
                new KeyList("19ab", "1000", ""),
                new KeyList("19ab", "1010", ""),
                new KeyList("19ab", "1015", ""),
                new KeyList("19ab", "1020", ""),
                new KeyList("19ab", "1050", ""),
                new KeyList("19ab", "2000", ""),
                new KeyList("19ab", "2010", ""),
                new KeyList("0c45", "6366", ""),
                new KeyList("0c45", "64ab", ""),
                new KeyList("0ac8", "c453", ""),
                new KeyList("1bcf", "8101", ""),
            };
        }

        // The code does not say which product ships which of these cameras, so every product
        // accepts all of them.
        public static KeyList[] camKeyList = Named();
        public static KeyList[] JCAMcamKeyList = Named();
        public static KeyList[] KoPaCamcamKeyList = Named();
        public static KeyList[] RGcamKeyList = Named();
        public static KeyList[] RRR_U_KeyList = Named();
        public static KeyList[] RRR_W_KeyList = Named();
        public static KeyList[] JinSongKeyList = Named();
        public static KeyList[] GXCAMKeyList = Named();
        public static KeyList[] ValmelinWiFiMicroscopeKeyList = Named();
        public static KeyList[] AnytyWiFiMicroscopeKeyList = Named();
        public static KeyList[] DIGIPHOTCAMKeyList = Named();
        public static KeyList[] MELBETORKeyList = Named();
        public static KeyList[] ProscopeCaptureKeyList = Named();
        public static KeyList[] PixitProKeyList = Named();
        public static KeyList[] INSIZEISMDM40CamKeyList = Named();
        public static KeyList[] MicroCamKeyList = Named();
        public static KeyList[] KoPaCaptureVersionKeyList = Named();
    }

    /// <summary>
    /// Hardware serials whose cameras get the library's check code (MainForm_Event-Video.cs). The
    /// code names none, so the list is empty and no camera is unlocked this way.
    /// </summary>
    public class SNList
    {
        private readonly string sn;

        public SNList(string sn)
        {
            this.sn = sn;
        }

        public string SN { get { return sn; } }

        public static SNList[] DevSN = new SNList[0];
    }

    /// <summary>
    /// Per-camera settings (CamUi.Param).
    /// </summary>
    public class Setting
    {
        public class Params
        {
            private string uvcPath = "";

            /// <summary>Device path of the camera these settings were made for ("" = none).</summary>
            public string UvcPath
            {
                get { return uvcPath; }
                set { uvcPath = value; }
            }
        }
    }
}
