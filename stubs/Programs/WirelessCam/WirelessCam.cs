// Stand-in for WirelessCam.dll, the Wi-Fi camera's capture filter that the program registers with
// regsvr32 (MainForm.InitVariable, ckWireless_CheckedChanged). The program calls nothing in it; it
// only tests whether its COM class is registered (HKCR\CLSID\{C88BC18a-...}). This module declares
// that class so that the regsvr32 stand-in registers and unregisters what the module holds.
using System.Runtime.InteropServices;

namespace WirelessCam
{
    /// <summary>The filter's COM class; the CLSID is the one the program looks up.</summary>
    [ComVisible(true)]
    [Guid("C88BC18A-0C98-469A-ABC7-E0A8D2B5C308")]
    [ClassInterface(ClassInterfaceType.None)]
    public class WirelessCam
    {
    }
}
