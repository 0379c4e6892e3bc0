using System;

namespace Veltetec
{
    /// <summary>
    /// The user window procedure a camera hands to the camera library (oDshowEx.SetUserWndProc,
    /// oUvc.CallbackUserWndProc): the library passes it the messages of the camera's video window,
    /// as to a Windows window procedure, and takes its result.
    /// </summary>
    public delegate int CallbackDelegateUserWndProc(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
}
