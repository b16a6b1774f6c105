using global::System;

namespace Windows.Win32.Graphics.Gdi
{
    /// <summary>
    /// Has no constructor here, so values come only from native calls or as default.
    /// </summary>
    internal readonly struct HGDIOBJ
    {
        internal readonly IntPtr Value;
    }

    internal readonly struct HDC
    {
        internal readonly IntPtr Value;
    }
}
