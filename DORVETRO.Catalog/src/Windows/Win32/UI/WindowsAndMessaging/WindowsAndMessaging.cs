using global::System;

namespace Windows.Win32.UI.WindowsAndMessaging
{
    /// <summary>
    /// Built only through its constructor; no IntPtr conversions.
    /// </summary>
    internal readonly struct HICON
    {
        internal readonly IntPtr Value;

        internal HICON(IntPtr value) => this.Value = value;
    }
}
