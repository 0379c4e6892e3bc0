using System;

namespace Veltetec
{
    /// <summary>
    /// 一台网络相机: 枚举得到的地址与名称, 登录后的句柄与显示状态.
    /// </summary>
    public class IPCam
    {
        public string szIp;
        public int port;
        public string szDeviceName;
        public string szUserName;
        public string szUserPsw;
        public string DisplayUserName;
        public int dwDeviceID;
        public HHSDK.DVS_MACHINE_TYPE DeviceType;
        public bool bChannel;
        public bool bDecodeDevice;
        public int nSubChannel;
        public int ScreenNo;
        public IntPtr hOpenChannel;
        public IntPtr mServerHandle;
        public bool mVisbleDisplay;
    }
}
