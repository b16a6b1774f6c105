using global::System;
using global::System.Runtime.InteropServices;
using Windows.Win32.Foundation;

namespace Windows.Win32.System.Services
{
    /// <summary>
    /// Converts implicitly to IntPtr but only explicitly from it.
    /// </summary>
    internal readonly struct SC_HANDLE
    {
        internal readonly IntPtr Value;

        internal SC_HANDLE(IntPtr value) => this.Value = value;

        public static implicit operator IntPtr(SC_HANDLE value) => value.Value;

        public static explicit operator SC_HANDLE(IntPtr value) => new SC_HANDLE(value);
    }

    internal readonly struct SERVICE_STATUS_HANDLE
    {
        internal readonly IntPtr Value;
    }

    /// <summary>
    /// A delegate passed to native code must stay referenced as long as the service control manager
    /// may call it.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Winapi)]
    internal delegate void LPHANDLER_FUNCTION(uint dwControl);

    /// <summary>
    /// The meaning of lpEventData depends on dwControl and dwEventType; lpContext is passed back as
    /// given.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Winapi)]
    internal unsafe delegate uint LPHANDLER_FUNCTION_EX(uint dwControl, uint dwEventType, void* lpEventData, void* lpContext);

    internal struct SERVICE_STATUS
    {
        internal ENUM_SERVICE_TYPE dwServiceType;
        /// <summary>SERVICE_STATUS_CURRENT_STATE.</summary>
        internal uint dwCurrentState;
        internal uint dwControlsAccepted;
        internal uint dwWin32ExitCode;
        internal uint dwServiceSpecificExitCode;
        internal uint dwCheckPoint;
        internal uint dwWaitHint;
    }

    /// <summary>
    /// Repeats SERVICE_STATUS's seven fields in the same order, then adds two; the shared order
    /// must stay matched.
    /// </summary>
    internal struct SERVICE_STATUS_PROCESS
    {
        internal ENUM_SERVICE_TYPE dwServiceType;
        /// <summary>SERVICE_STATUS_CURRENT_STATE.</summary>
        internal uint dwCurrentState;
        internal uint dwControlsAccepted;
        internal uint dwWin32ExitCode;
        internal uint dwServiceSpecificExitCode;
        internal uint dwCheckPoint;
        internal uint dwWaitHint;
        internal uint dwProcessId;
        internal uint dwServiceFlags;
    }

    internal struct ENUM_SERVICE_STATUSW
    {
        internal PWSTR lpServiceName;
        internal PWSTR lpDisplayName;
        /// <summary>
        /// Embedded by value, not a pointer.
        /// </summary>
        internal SERVICE_STATUS ServiceStatus;
    }

    internal struct QUERY_SERVICE_CONFIGW
    {
        internal ENUM_SERVICE_TYPE dwServiceType;
        /// <summary>SERVICE_START_TYPE.</summary>
        internal uint dwStartType;
        /// <summary>SERVICE_ERROR.</summary>
        internal uint dwErrorControl;
        internal PWSTR lpBinaryPathName;
        internal PWSTR lpLoadOrderGroup;
        internal uint dwTagId;
        /// <summary>
        /// As in the native struct, lpDependencies holds several null-terminated strings with an
        /// extra null at the end.
        /// </summary>
        internal PWSTR lpDependencies;
        internal PWSTR lpServiceStartName;
        internal PWSTR lpDisplayName;
    }

    internal struct QUERY_SERVICE_LOCK_STATUSW
    {
        internal uint fIsLocked;
        internal PWSTR lpLockOwner;
        internal uint dwLockDuration;
    }

    internal unsafe struct SERVICE_NOTIFY_2W
    {
        internal uint dwVersion;
        /// <summary>PFN_SC_NOTIFY_CALLBACK function pointer.</summary>
        internal nint pfnNotifyCallback;
        internal void* pContext;
        internal uint dwNotificationStatus;
        internal SERVICE_STATUS_PROCESS ServiceStatus;
        internal uint dwNotificationTriggered;
        internal PWSTR pszServiceNames;
    }

    /// <summary>
    /// Values come only from casts or default zero.
    /// </summary>
    internal enum ENUM_SERVICE_STATE : uint
    {
    }

    [Flags]
    internal enum ENUM_SERVICE_TYPE : uint
    {
    }

    internal enum SC_ENUM_TYPE
    {
    }

    internal enum SC_STATUS_TYPE
    {
    }

    internal enum SERVICE_CONFIG : uint
    {
    }

    [Flags]
    internal enum SERVICE_NOTIFY : uint
    {
    }
}
