using global::System;
using Windows.Win32.Foundation;

namespace Windows.Win32.Devices.Properties
{
    /// <summary>
    /// fmtid and pid together name one property; the same fmtid with another pid is a different
    /// property.
    /// </summary>
    internal struct DEVPROPKEY
    {
        internal Guid fmtid;
        internal uint pid;
    }

    internal struct DEVPROPCOMPKEY
    {
        internal DEVPROPKEY Key;
        /// <summary>DEVPROPSTORE.</summary>
        internal int Store;
        internal PCWSTR LocaleName;
    }

    internal unsafe struct DEVPROPERTY
    {
        internal DEVPROPCOMPKEY CompKey;
        internal DEVPROPTYPE Type;
        /// <summary>
        /// BufferSize is the byte count at Buffer, and Type decides how those bytes are read.
        /// </summary>
        internal uint BufferSize;
        internal void* Buffer;
    }

    internal enum DEVPROPTYPE : uint
    {
    }
}
