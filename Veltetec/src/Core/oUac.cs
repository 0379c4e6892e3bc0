using System;
using System.Text;

namespace Veltetec
{
    /// <summary>
    /// An audio capture device of the camera library (oDshowEx.dll), by its index in the last
    /// oDshowEx.EnumAudios(). It is bound to a camera for recording (oUvc.BindedAudio).
    /// </summary>
    public class oUac : IDisposable
    {
        private readonly IntPtr devPtr;
        private readonly string deviceName;

        public oUac(int index)
        {
            devPtr = oDshowEx.GetAudioDevice(index);
            StringBuilder sb = new StringBuilder(260);
            deviceName = devPtr != IntPtr.Zero && oDshowEx.GetFriendlyName(devPtr, sb) ? sb.ToString() : "";
        }

        /// <summary>The library's handle of the device.</summary>
        public IntPtr DevPtr { get { return devPtr; } }

        /// <summary>The device's friendly name, as the system reports it.</summary>
        public string DeviceName { get { return deviceName; } }

        /// <summary>
        /// True when the name contains both parts, ignoring case ("usb" and "microphone" match
        /// "USB Microphone").
        /// </summary>
        public bool IsDevice(string key1, string key2)
        {
            string name = deviceName.ToLowerInvariant();
            return name.Contains(key1.ToLowerInvariant()) && name.Contains(key2.ToLowerInvariant());
        }

        /// <summary>
        /// Releases nothing in the library: the handle belongs to its device list (this object
        /// never opens the device), so a device already bound to a camera stays bound.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
}
