using global::System;

namespace Windows.Win32.System.EventLog
{
    [Flags]
    internal enum READ_EVENT_LOG_READ_FLAGS : uint
    {
    }

    /// <summary>
    /// The ushort base means values above 65535 cannot be represented.
    /// </summary>
    internal enum REPORT_EVENT_TYPE : ushort
    {
    }
}
