using global::System;

namespace Windows.Win32.System.Diagnostics.Debug
{
    /// <summary>
    /// Flags enum with no named members; values are combined from uint casts.
    /// </summary>
    [Flags]
    internal enum FORMAT_MESSAGE_OPTIONS : uint
    {
    }
}
