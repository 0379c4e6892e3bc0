// Stand-in for HHSDK, the IP-camera SDK class (logon, sensor settings, device enumeration) the
// program calls with its nested types, delegates and enums. It talks to no network: the IP
// cameras are those listed in the environment setting VELTETEC_IPCAMS (none when unset), entries
// "ip[:port[:user:password]]" split by ';' (port 80 when left out; a camera listed without user
// and password takes any). Each listed camera keeps the sensor settings SetServerConfig stores
// for as long as the program runs, and GetServerConfig returns them. A listed camera's web
// interface (native/web.c) comes up with it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;

public class HHSDK
{
    public enum HHERR_CODE
    {
        HHERR_SUCCESS = 0,
        HHERR_FAILURE = -1,
    }

    public enum HHCMD_NET
    {
        NETCMD_GET_VI_SENSOR = 0,
        NETCMD_SET_VI_SENSOR = 1,
    }

    /// <summary>Which fields of VIDEO_IN_SENSOR_S a SetServerConfig applies.</summary>
    [Flags]
    public enum VIDEO_IN_SENSOR_E : uint
    {
        VI_SENSOR_NONE = 0,
        VCT_BRIGHTNESS = 0x0001,
        VCT_CONTRAST = 0x0002,
        VCT_HUE = 0x0004,
        VCT_SATURATION = 0x0008,
        VCT_SHARPNESS = 0x0010,
        VCT_GAMMA = 0x0100,
        VCT_AWB = 0x0200,
        VCT_AUTOEXPOSUREEX = 0x0400,
        VCT_EXPOSUREEX = 0x0800,
        VCT_MANUALEXP = 0x1000,
        VCT_BLCLEVEL = 0x4000,
        VCT_ANTIFOG = 0x8000,
    }

    public enum NET_PROTOCOL_TYPE
    {
    }

    public enum DVS_MACHINE_TYPE
    {
    }

    /// <summary>
    /// Sensor settings of a camera. byAutoExposureEx and byAutoAwb: 0 automatic, 1 manual;
    /// wExpTimeMax is the exposure time; the white balance gains are in the camera's scale (16 times
    /// the panel's); the *Default fields are the camera's own defaults.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct VIDEO_IN_SENSOR_S
    {
        public VIDEO_IN_SENSOR_E eValidSetting;
        public byte byBrightness;
        public byte byContrast;
        public byte byHue;
        public byte bySaturation;
        public byte bySharpness;
        public byte bySharpnessDefault;
        public byte byGamma;
        public byte byGammaDefault;
        public byte byAutoAwb;
        public ushort byAwbRed;
        public ushort byAwbGreen;
        public ushort byAwBblue;
        public byte byAutoExposureEx;
        public byte byAgcLevel;
        public ushort wExpTimeMax;
        public byte byAutoBlc;
        public byte byBlcLevel;
        public byte byBlcLevelDefault;
        public byte byAntiFog;
    }

    /// <summary>A channel of a camera as the SDK reports it (MessageCallback, lParam of message 1).</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct HH_CHANNEL_INFO
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szServerIP;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct HH_CHANNEL_INFO_SIMPLE
    {
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct HHAV_INFO
    {
        public int nVideoWidth;
        public int nVideoHeight;
    }

    /// <summary>SDK messages: wParam is the message, lParam its data.</summary>
    public delegate int CallbackDelegateMessageCB(int wParam, int lParam);

    /// <summary>One camera found by EnumDevices2.</summary>
    public delegate void CallbackDelegateEnumCB(string szServerIP, int port, string szDeviceName);

    /// <summary>Stream data of an open channel.</summary>
    public delegate void CallbackDelegateChannelStreamCB(IntPtr hChannel, IntPtr pData, int nSize, IntPtr pContext);

    private class Camera
    {
        public string Ip;
        public int Port;
        public string User;
        public string Password;
        public VIDEO_IN_SENSOR_S Sensor;
    }

    private static readonly object sync = new object();
    private static readonly Dictionary<string, Camera> cameras = new Dictionary<string, Camera>();
    private static readonly Dictionary<IntPtr, Camera> sessions = new Dictionary<IntPtr, Camera>();
    private static long lastHandle;
    private static CallbackDelegateMessageCB messageCallback;

    /// <summary>The cameras of VELTETEC_IPCAMS, each kept once with its settings.</summary>
    private static List<Camera> ListedCameras()
    {
        List<Camera> list = new List<Camera>();
        string setting = Environment.GetEnvironmentVariable("VELTETEC_IPCAMS");
        if (string.IsNullOrEmpty(setting)) return list;
        foreach (string entry in setting.Split(';'))
        {
            string[] parts = entry.Trim().Split(':');
            if (parts[0].Length == 0) continue;
            int port = 80;
            if (parts.Length > 1 && !int.TryParse(parts[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out port)) continue;
            Camera camera;
            if (!cameras.TryGetValue(parts[0], out camera))
            {
                camera = new Camera { Ip = parts[0], Sensor = DefaultSensor() };
                cameras[parts[0]] = camera;
            }
            camera.Port = port;
            camera.User = parts.Length > 2 ? parts[2] : null;
            camera.Password = parts.Length > 3 ? parts[3] : null;
            list.Add(camera);
            IPCamWeb_Start(camera.Ip);
        }
        return list;
    }

    /// <summary>Brings up the camera's web interface (port 80 of ip), once a process; 0 when it serves.</summary>
    [DllImport("libVeltetecCameraSdk.so")]
    private static extern int IPCamWeb_Start(string ip);

    private static VIDEO_IN_SENSOR_S DefaultSensor()
    {
        VIDEO_IN_SENSOR_S s = new VIDEO_IN_SENSOR_S();
        s.byBrightness = s.byContrast = s.byHue = s.bySaturation = 128;
        s.bySharpness = s.bySharpnessDefault = 128;
        s.byGamma = s.byGammaDefault = 128;
        s.byAwbRed = s.byAwbGreen = s.byAwBblue = 2048;
        s.byAgcLevel = 64;
        s.wExpTimeMax = 1000;
        s.byBlcLevel = s.byBlcLevelDefault = 0;
        return s;
    }

    private static VIDEO_IN_SENSOR_E AllSettings()
    {
        VIDEO_IN_SENSOR_E all = VIDEO_IN_SENSOR_E.VI_SENSOR_NONE;
        foreach (VIDEO_IN_SENSOR_E e in Enum.GetValues(typeof(VIDEO_IN_SENSOR_E))) all |= e;
        return all;
    }

    public static HHERR_CODE MessageCallback(CallbackDelegateMessageCB callback)
    {
        lock (sync) messageCallback = callback;
        return HHERR_CODE.HHERR_SUCCESS;
    }

    /// <summary>Reports every listed camera to callback; timeout (ms) is not needed here.</summary>
    public static HHERR_CODE EnumDevices2(int timeout, CallbackDelegateEnumCB callback)
    {
        List<Camera> found;
        lock (sync) found = ListedCameras();
        if (callback != null)
        {
            foreach (Camera camera in found) callback(camera.Ip, camera.Port, "IPCam " + camera.Ip);
        }
        return HHERR_CODE.HHERR_SUCCESS;
    }

    /// <summary>Logs on to a listed camera at ip and port with its user and password.</summary>
    public static HHERR_CODE LogonServer(string ip, int port, string deviceName, string userName, string password, int loginType, out IntPtr serverHandle, IntPtr context)
    {
        serverHandle = IntPtr.Zero;
        lock (sync)
        {
            foreach (Camera camera in ListedCameras())
            {
                if (camera.Ip != ip || camera.Port != port) continue;
                if (camera.User != null && (camera.User != userName || camera.Password != password)) return HHERR_CODE.HHERR_FAILURE;
                serverHandle = new IntPtr(++lastHandle);
                sessions[serverHandle] = camera;
                return HHERR_CODE.HHERR_SUCCESS;
            }
        }
        return HHERR_CODE.HHERR_FAILURE;
    }

    public static HHERR_CODE LogoffServer(IntPtr serverHandle)
    {
        lock (sync) return sessions.Remove(serverHandle) ? HHERR_CODE.HHERR_SUCCESS : HHERR_CODE.HHERR_FAILURE;
    }

    /// <summary>Channels are the decoder's (Decode_* in MainForm); the SDK has nothing open for them.</summary>
    public static HHERR_CODE CloseChannel(IntPtr hOpenChannel)
    {
        return hOpenChannel != IntPtr.Zero ? HHERR_CODE.HHERR_SUCCESS : HHERR_CODE.HHERR_FAILURE;
    }

    public static HHERR_CODE Cleanup()
    {
        lock (sync)
        {
            sessions.Clear();
            messageCallback = null;
        }
        return HHERR_CODE.HHERR_SUCCESS;
    }

    /// <summary>The camera's sensor settings (NETCMD_GET_VI_SENSOR), all fields valid.</summary>
    public static HHERR_CODE GetServerConfig(IntPtr serverHandle, HHCMD_NET command, ref VIDEO_IN_SENSOR_S sensor, out int structSize, out byte apiVersion)
    {
        structSize = 0;
        apiVersion = 0;
        Camera camera;
        lock (sync)
        {
            if (command != HHCMD_NET.NETCMD_GET_VI_SENSOR || !sessions.TryGetValue(serverHandle, out camera)) return HHERR_CODE.HHERR_FAILURE;
            sensor = camera.Sensor;
        }
        sensor.eValidSetting = AllSettings();
        structSize = Marshal.SizeOf(typeof(VIDEO_IN_SENSOR_S));
        return HHERR_CODE.HHERR_SUCCESS;
    }

    /// <summary>Stores the fields eValidSetting names (NETCMD_SET_VI_SENSOR); the defaults stay the camera's.</summary>
    public static HHERR_CODE SetServerConfig(IntPtr serverHandle, HHCMD_NET command, ref VIDEO_IN_SENSOR_S sensor, int structSize, byte apiVersion)
    {
        Camera camera;
        lock (sync)
        {
            if (command != HHCMD_NET.NETCMD_SET_VI_SENSOR || structSize != Marshal.SizeOf(typeof(VIDEO_IN_SENSOR_S))
                || !sessions.TryGetValue(serverHandle, out camera)) return HHERR_CODE.HHERR_FAILURE;
            VIDEO_IN_SENSOR_E valid = sensor.eValidSetting;
            VIDEO_IN_SENSOR_S s = camera.Sensor;
            if ((valid & VIDEO_IN_SENSOR_E.VCT_BRIGHTNESS) != 0) s.byBrightness = sensor.byBrightness;
            if ((valid & VIDEO_IN_SENSOR_E.VCT_CONTRAST) != 0) s.byContrast = sensor.byContrast;
            if ((valid & VIDEO_IN_SENSOR_E.VCT_HUE) != 0) s.byHue = sensor.byHue;
            if ((valid & VIDEO_IN_SENSOR_E.VCT_SATURATION) != 0) s.bySaturation = sensor.bySaturation;
            if ((valid & VIDEO_IN_SENSOR_E.VCT_SHARPNESS) != 0) s.bySharpness = sensor.bySharpness;
            if ((valid & VIDEO_IN_SENSOR_E.VCT_GAMMA) != 0) s.byGamma = sensor.byGamma;
            if ((valid & VIDEO_IN_SENSOR_E.VCT_AWB) != 0)
            {
                s.byAutoAwb = sensor.byAutoAwb;
                s.byAwbRed = sensor.byAwbRed;
                s.byAwbGreen = sensor.byAwbGreen;
                s.byAwBblue = sensor.byAwBblue;
            }
            if ((valid & (VIDEO_IN_SENSOR_E.VCT_AUTOEXPOSUREEX | VIDEO_IN_SENSOR_E.VCT_EXPOSUREEX | VIDEO_IN_SENSOR_E.VCT_MANUALEXP)) != 0)
            {
                s.byAutoExposureEx = sensor.byAutoExposureEx;
                s.wExpTimeMax = sensor.wExpTimeMax;
                s.byAgcLevel = sensor.byAgcLevel;
            }
            if ((valid & VIDEO_IN_SENSOR_E.VCT_BLCLEVEL) != 0)
            {
                s.byAutoBlc = sensor.byAutoBlc;
                s.byBlcLevel = sensor.byBlcLevel;
            }
            if ((valid & VIDEO_IN_SENSOR_E.VCT_ANTIFOG) != 0) s.byAntiFog = sensor.byAntiFog;
            camera.Sensor = s;
        }
        return HHERR_CODE.HHERR_SUCCESS;
    }
}
