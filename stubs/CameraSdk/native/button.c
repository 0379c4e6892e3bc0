/*
 * Stand-in for the ProScope USB button library (UsbButton.dll: RegisterCallbackForButtonPress,
 * StartButtonPressDetection; declared in Veltetec/src/MainForm.Native.cs). The callback is
 * kept; no ProScope button is attached to this host, so detection does not start (-1) and the
 * callback is never called.
 */
typedef void (*button_callback)(void);

static button_callback g_callback;

int RegisterCallbackForButtonPress(button_callback callback)
{
    g_callback = callback;
    return callback ? 0 : -1;
}

int StartButtonPressDetection(void)
{
    return -1;
}
