using global::System;

namespace Windows.Win32.System.Registry
{
    /// <summary>
    /// No constructor, so Value is zero unless native code fills the struct.
    /// </summary>
    internal readonly struct HKEY
    {
        internal readonly IntPtr Value;
    }
}
