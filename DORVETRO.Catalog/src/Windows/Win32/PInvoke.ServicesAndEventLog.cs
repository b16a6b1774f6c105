using System;
using System.Runtime.InteropServices;
using Windows.Win32.Foundation;
using Windows.Win32.Security;

namespace Windows.Win32
{
    internal static partial class PInvoke
    {
        /// <summary>
        /// Pins the two out counters and holds a reference on hService for the length of the native
        /// call. cbBufSize must describe the memory behind lpServices, because this wrapper cannot
        /// check it.
        /// </summary>
        internal static unsafe BOOL EnumDependentServices(global::System.Runtime.InteropServices.SafeHandle hService, global::Windows.Win32.System.Services.ENUM_SERVICE_STATE dwServiceState, global::Windows.Win32.System.Services.ENUM_SERVICE_STATUSW* lpServices, uint cbBufSize, out uint pcbBytesNeeded, out uint lpServicesReturned)
        {
            // This is set to true only by DangerousAddRef. The finally block releases the handle
            // only if the reference was actually taken, so a null handle or a failed AddRef never
            // causes a release.
            bool hService_addref = false;
            try
            {
            fixed (uint* lpServicesReturned2 = &lpServicesReturned)
            {
            fixed (uint* pcbBytesNeeded2 = &pcbBytesNeeded)
            {
            global::Windows.Win32.System.Services.SC_HANDLE __local_hService;
            if (hService is not null)
            {
                // The added reference keeps the SafeHandle from being closed and its value reused
                // by another thread while the raw value is in native use. It must come before
                // DangerousGetHandle.
                hService.DangerousAddRef(ref hService_addref);
                __local_hService = (global::Windows.Win32.System.Services.SC_HANDLE)hService.DangerousGetHandle();
            }
            else
            {
            // This throws inside the try block with the flag still false, so the finally block
            // runs without releasing anything.
            throw new global::System.ArgumentNullException(nameof(hService));
            }
            BOOL __result = EnumDependentServices(__local_hService, dwServiceState, lpServices, cbBufSize, pcbBytesNeeded2, lpServicesReturned2);
            return __result;
            }
            }
            }
            finally
            {
            // The release pairs with the DangerousAddRef above and runs even if the native call
            // throws.
            if (hService_addref)
            {
            hService.DangerousRelease();
            }
            }
        }

        /// <summary>
        /// lpResumeHandle is passed as given. When it is not null, the caller keeps the enumeration
        /// position in it between repeated calls.
        /// </summary>
        internal static unsafe BOOL EnumServicesStatus(global::System.Runtime.InteropServices.SafeHandle hSCManager, global::Windows.Win32.System.Services.ENUM_SERVICE_TYPE dwServiceType, global::Windows.Win32.System.Services.ENUM_SERVICE_STATE dwServiceState, global::Windows.Win32.System.Services.ENUM_SERVICE_STATUSW* lpServices, uint cbBufSize, out uint pcbBytesNeeded, out uint lpServicesReturned, uint* lpResumeHandle)
        {
            bool hSCManager_addref = false;
            try
            {
            fixed (uint* lpServicesReturned2 = &lpServicesReturned)
            {
            fixed (uint* pcbBytesNeeded2 = &pcbBytesNeeded)
            {
            global::Windows.Win32.System.Services.SC_HANDLE __local_hSCManager;
            if (hSCManager is not null)
            {
                hSCManager.DangerousAddRef(ref hSCManager_addref);
                __local_hSCManager = (global::Windows.Win32.System.Services.SC_HANDLE)hSCManager.DangerousGetHandle();
            }
            else
            {
            throw new global::System.ArgumentNullException(nameof(hSCManager));
            }
            BOOL __result = EnumServicesStatus(__local_hSCManager, dwServiceType, dwServiceState, lpServices, cbBufSize, pcbBytesNeeded2, lpServicesReturned2, lpResumeHandle);
            return __result;
            }
            }
            }
            finally
            {
            if (hSCManager_addref)
            {
            hSCManager.DangerousRelease();
            }
            }
        }

        /// <summary>
        /// The buffer size comes from lpServices.Length, so the span's length is the only size the
        /// native side sees. An empty span pins to a null pointer with size 0, which is how the
        /// required size in pcbBytesNeeded is usually obtained.
        /// </summary>
        internal static unsafe BOOL EnumServicesStatusEx(global::System.Runtime.InteropServices.SafeHandle hSCManager, global::Windows.Win32.System.Services.SC_ENUM_TYPE InfoLevel, global::Windows.Win32.System.Services.ENUM_SERVICE_TYPE dwServiceType, global::Windows.Win32.System.Services.ENUM_SERVICE_STATE dwServiceState, global::System.Span<byte> lpServices, out uint pcbBytesNeeded, out uint lpServicesReturned, uint* lpResumeHandle, string? pszGroupName)
        {
            bool hSCManager_addref = false;
            try
            {
            // For a null pszGroupName, fixed yields a null pointer, which is passed as a null
            // group name. An empty string instead yields a pointer to a terminating zero.
            fixed (char* pszGroupName2 = pszGroupName)
            {
            fixed (uint* lpServicesReturned2 = &lpServicesReturned)
            {
            fixed (uint* pcbBytesNeeded2 = &pcbBytesNeeded)
            {
            // The span is pinned through GetPinnableReference. For an empty span this gives a null
            // pointer rather than throwing.
            fixed (byte* lpServices2 = &lpServices.GetPinnableReference())
            {
            global::Windows.Win32.System.Services.SC_HANDLE __local_hSCManager;
            if (hSCManager is not null)
            {
                hSCManager.DangerousAddRef(ref hSCManager_addref);
                __local_hSCManager = (global::Windows.Win32.System.Services.SC_HANDLE)hSCManager.DangerousGetHandle();
            }
            else
            {
            throw new global::System.ArgumentNullException(nameof(hSCManager));
            }
            // The cast to uint is lossless because a span length is never negative.
            BOOL __result = EnumServicesStatusEx(__local_hSCManager, InfoLevel, dwServiceType, dwServiceState, lpServices2, (uint)lpServices.Length, pcbBytesNeeded2, lpServicesReturned2, lpResumeHandle, (PCWSTR)pszGroupName2);
            return __result;
            }
            }
            }
            }
            }
            finally
            {
            if (hSCManager_addref)
            {
            hSCManager.DangerousRelease();
            }
            }
        }

        /// <summary>
        /// The name is written into lpServiceName. lpcchBuffer carries the buffer length in
        /// characters on input and is updated by the native call, so the caller must size
        /// lpServiceName to match it.
        /// </summary>
        internal static unsafe BOOL GetServiceKeyName(global::System.Runtime.InteropServices.SafeHandle hSCManager, string lpDisplayName, PWSTR lpServiceName, ref uint lpcchBuffer)
        {
            bool hSCManager_addref = false;
            try
            {
            fixed (uint* lpcchBuffer2 = &lpcchBuffer)
            {
            // Pinning a string gives a pointer to its characters followed by a terminating zero,
            // which is the form the native call reads.
            fixed (char* lpDisplayName2 = lpDisplayName)
            {
            global::Windows.Win32.System.Services.SC_HANDLE __local_hSCManager;
            if (hSCManager is not null)
            {
                hSCManager.DangerousAddRef(ref hSCManager_addref);
                __local_hSCManager = (global::Windows.Win32.System.Services.SC_HANDLE)hSCManager.DangerousGetHandle();
            }
            else
            {
            throw new global::System.ArgumentNullException(nameof(hSCManager));
            }
            BOOL __result = GetServiceKeyName(__local_hSCManager, (PCWSTR)lpDisplayName2, lpServiceName, lpcchBuffer2);
            return __result;
            }
            }
            }
            finally
            {
            if (hSCManager_addref)
            {
            hSCManager.DangerousRelease();
            }
            }
        }

        /// <summary>
        /// This mirrors GetServiceKeyName in the other direction. lpcchBuffer is both input
        /// capacity and output count, in characters.
        /// </summary>
        internal static unsafe BOOL GetServiceDisplayName(global::System.Runtime.InteropServices.SafeHandle hSCManager, string lpServiceName, PWSTR lpDisplayName, ref uint lpcchBuffer)
        {
            bool hSCManager_addref = false;
            try
            {
            fixed (uint* lpcchBuffer2 = &lpcchBuffer)
            {
            fixed (char* lpServiceName2 = lpServiceName)
            {
            global::Windows.Win32.System.Services.SC_HANDLE __local_hSCManager;
            if (hSCManager is not null)
            {
                hSCManager.DangerousAddRef(ref hSCManager_addref);
                __local_hSCManager = (global::Windows.Win32.System.Services.SC_HANDLE)hSCManager.DangerousGetHandle();
            }
            else
            {
            throw new global::System.ArgumentNullException(nameof(hSCManager));
            }
            BOOL __result = GetServiceDisplayName(__local_hSCManager, (PCWSTR)lpServiceName2, lpDisplayName, lpcchBuffer2);
            return __result;
            }
            }
            }
            finally
            {
            if (hSCManager_addref)
            {
            hSCManager.DangerousRelease();
            }
            }
        }

        /// <summary>
        /// The returned lock is a raw pointer, not wrapped in a SafeHandle, so the caller is
        /// responsible for releasing it. The reference on hSCManager lasts only for this call.
        /// </summary>
        internal static unsafe void* LockServiceDatabase(global::System.Runtime.InteropServices.SafeHandle hSCManager)
        {
            bool hSCManager_addref = false;
            try
            {
            global::Windows.Win32.System.Services.SC_HANDLE __local_hSCManager;
            if (hSCManager is not null)
            {
                hSCManager.DangerousAddRef(ref hSCManager_addref);
                __local_hSCManager = (global::Windows.Win32.System.Services.SC_HANDLE)hSCManager.DangerousGetHandle();
            }
            else
            {
            throw new global::System.ArgumentNullException(nameof(hSCManager));
            }
            void* __result = LockServiceDatabase(__local_hSCManager);
            return __result;
            }
            finally
            {
            if (hSCManager_addref)
            {
            hSCManager.DangerousRelease();
            }
            }
        }

        /// <summary>
        /// A null machine name or database name pins to a null pointer, which is passed through as
        /// null to the native call.
        /// </summary>
        internal static unsafe CloseServiceHandleSafeHandle OpenSCManager(string? lpMachineName, string? lpDatabaseName, uint dwDesiredAccess)
        {
            fixed (char* lpDatabaseName2 = lpDatabaseName)
            {
            fixed (char* lpMachineName2 = lpMachineName)
            {
            global::Windows.Win32.System.Services.SC_HANDLE __result = OpenSCManager((PCWSTR)lpMachineName2, (PCWSTR)lpDatabaseName2, dwDesiredAccess);
            // The result is always wrapped with ownsHandle true, so disposing the wrapper closes
            // the handle. The caller has to check the wrapper itself for an invalid value.
            return new CloseServiceHandleSafeHandle(__result, true);
            }
            }
        }

        /// <summary>
        /// The returned service handle is independent of hSCManager's reference count; that
        /// reference is held only for the duration of this call.
        /// </summary>
        internal static unsafe CloseServiceHandleSafeHandle OpenService(global::System.Runtime.InteropServices.SafeHandle hSCManager, string lpServiceName, uint dwDesiredAccess)
        {
            bool hSCManager_addref = false;
            try
            {
            fixed (char* lpServiceName2 = lpServiceName)
            {
            global::Windows.Win32.System.Services.SC_HANDLE __local_hSCManager;
            if (hSCManager is not null)
            {
                hSCManager.DangerousAddRef(ref hSCManager_addref);
                __local_hSCManager = (global::Windows.Win32.System.Services.SC_HANDLE)hSCManager.DangerousGetHandle();
            }
            else
            {
            throw new global::System.ArgumentNullException(nameof(hSCManager));
            }
            global::Windows.Win32.System.Services.SC_HANDLE __result = OpenService(__local_hSCManager, (PCWSTR)lpServiceName2, dwDesiredAccess);
            // The result is owned by the new wrapper, as with OpenSCManager, and the caller checks
            // it for an invalid value.
            return new CloseServiceHandleSafeHandle(__result, true);
            }
            }
            finally
            {
            if (hSCManager_addref)
            {
            hSCManager.DangerousRelease();
            }
            }
        }

        /// <summary>
        /// lpServiceConfig must point to at least cbBufSize bytes. When the buffer is too small,
        /// pcbBytesNeeded reports the size to retry with.
        /// </summary>
        internal static unsafe BOOL QueryServiceConfig(global::System.Runtime.InteropServices.SafeHandle hService, global::Windows.Win32.System.Services.QUERY_SERVICE_CONFIGW* lpServiceConfig, uint cbBufSize, out uint pcbBytesNeeded)
        {
            bool hService_addref = false;
            try
            {
            fixed (uint* pcbBytesNeeded2 = &pcbBytesNeeded)
            {
            global::Windows.Win32.System.Services.SC_HANDLE __local_hService;
            if (hService is not null)
            {
                hService.DangerousAddRef(ref hService_addref);
                __local_hService = (global::Windows.Win32.System.Services.SC_HANDLE)hService.DangerousGetHandle();
            }
            else
            {
            throw new global::System.ArgumentNullException(nameof(hService));
            }
            BOOL __result = QueryServiceConfig(__local_hService, lpServiceConfig, cbBufSize, pcbBytesNeeded2);
            return __result;
            }
            }
            finally
            {
            if (hService_addref)
            {
            hService.DangerousRelease();
            }
            }
        }

        /// <summary>
        /// The buffer length is taken from the span. An empty span passes a null pointer with size
        /// 0 so that the required size can be queried.
        /// </summary>
        internal static unsafe BOOL QueryServiceConfig2A(global::System.Runtime.InteropServices.SafeHandle hService, global::Windows.Win32.System.Services.SERVICE_CONFIG dwInfoLevel, global::System.Span<byte> lpBuffer, out uint pcbBytesNeeded)
        {
            bool hService_addref = false;
            try
            {
            fixed (uint* pcbBytesNeeded2 = &pcbBytesNeeded)
            {
            fixed (byte* lpBuffer2 = &lpBuffer.GetPinnableReference())
            {
            global::Windows.Win32.System.Services.SC_HANDLE __local_hService;
            if (hService is not null)
            {
                hService.DangerousAddRef(ref hService_addref);
                __local_hService = (global::Windows.Win32.System.Services.SC_HANDLE)hService.DangerousGetHandle();
            }
            else
            {
            throw new global::System.ArgumentNullException(nameof(hService));
            }
            BOOL __result = QueryServiceConfig2A(__local_hService, dwInfoLevel, lpBuffer2, (uint)lpBuffer.Length, pcbBytesNeeded2);
            return __result;
            }
            }
            }
            finally
            {
            if (hService_addref)
            {
            hService.DangerousRelease();
            }
            }
        }

        /// <summary>
        /// This is the same pinning and size rule as QueryServiceConfig2A, using the wide-character
        /// entry point.
        /// </summary>
        internal static unsafe BOOL QueryServiceConfig2W(global::System.Runtime.InteropServices.SafeHandle hService, global::Windows.Win32.System.Services.SERVICE_CONFIG dwInfoLevel, global::System.Span<byte> lpBuffer, out uint pcbBytesNeeded)
        {
            bool hService_addref = false;
            try
            {
            fixed (uint* pcbBytesNeeded2 = &pcbBytesNeeded)
            {
            fixed (byte* lpBuffer2 = &lpBuffer.GetPinnableReference())
            {
            global::Windows.Win32.System.Services.SC_HANDLE __local_hService;
            if (hService is not null)
            {
                hService.DangerousAddRef(ref hService_addref);
                __local_hService = (global::Windows.Win32.System.Services.SC_HANDLE)hService.DangerousGetHandle();
            }
            else
            {
            throw new global::System.ArgumentNullException(nameof(hService));
            }
            BOOL __result = QueryServiceConfig2W(__local_hService, dwInfoLevel, lpBuffer2, (uint)lpBuffer.Length, pcbBytesNeeded2);
            return __result;
            }
            }
            }
            finally
            {
            if (hService_addref)
            {
            hService.DangerousRelease();
            }
            }
        }

        /// <summary>
        /// lpLockStatus must cover cbBufSize bytes, and pcbBytesNeeded receives the required size.
        /// </summary>
        internal static unsafe BOOL QueryServiceLockStatus(global::System.Runtime.InteropServices.SafeHandle hSCManager, global::Windows.Win32.System.Services.QUERY_SERVICE_LOCK_STATUSW* lpLockStatus, uint cbBufSize, out uint pcbBytesNeeded)
        {
            bool hSCManager_addref = false;
            try
            {
            fixed (uint* pcbBytesNeeded2 = &pcbBytesNeeded)
            {
            global::Windows.Win32.System.Services.SC_HANDLE __local_hSCManager;
            if (hSCManager is not null)
            {
                hSCManager.DangerousAddRef(ref hSCManager_addref);
                __local_hSCManager = (global::Windows.Win32.System.Services.SC_HANDLE)hSCManager.DangerousGetHandle();
            }
            else
            {
            throw new global::System.ArgumentNullException(nameof(hSCManager));
            }
            BOOL __result = QueryServiceLockStatus(__local_hSCManager, lpLockStatus, cbBufSize, pcbBytesNeeded2);
            return __result;
            }
            }
            finally
            {
            if (hSCManager_addref)
            {
            hSCManager.DangerousRelease();
            }
            }
        }

        /// <summary>
        /// lpSecurityDescriptor is passed unpinned as given, so it must stay valid for cbBufSize
        /// bytes until the call returns.
        /// </summary>
        internal static unsafe BOOL QueryServiceObjectSecurity(global::System.Runtime.InteropServices.SafeHandle hService, uint dwSecurityInformation, global::Windows.Win32.Security.PSECURITY_DESCRIPTOR lpSecurityDescriptor, uint cbBufSize, out uint pcbBytesNeeded)
        {
            bool hService_addref = false;
            try
            {
            fixed (uint* pcbBytesNeeded2 = &pcbBytesNeeded)
            {
            global::Windows.Win32.System.Services.SC_HANDLE __local_hService;
            if (hService is not null)
            {
                hService.DangerousAddRef(ref hService_addref);
                __local_hService = (global::Windows.Win32.System.Services.SC_HANDLE)hService.DangerousGetHandle();
            }
            else
            {
            throw new global::System.ArgumentNullException(nameof(hService));
            }
            BOOL __result = QueryServiceObjectSecurity(__local_hService, dwSecurityInformation, lpSecurityDescriptor, cbBufSize, pcbBytesNeeded2);
            return __result;
            }
            }
            finally
            {
            if (hService_addref)
            {
            hService.DangerousRelease();
            }
            }
        }

        /// <summary>
        /// The out struct is pinned so that the native call writes straight into the caller's
        /// variable.
        /// </summary>
        internal static unsafe BOOL QueryServiceStatus(global::System.Runtime.InteropServices.SafeHandle hService, out global::Windows.Win32.System.Services.SERVICE_STATUS lpServiceStatus)
        {
            bool hService_addref = false;
            try
            {
            fixed (global::Windows.Win32.System.Services.SERVICE_STATUS* lpServiceStatus2 = &lpServiceStatus)
            {
            global::Windows.Win32.System.Services.SC_HANDLE __local_hService;
            if (hService is not null)
            {
                hService.DangerousAddRef(ref hService_addref);
                __local_hService = (global::Windows.Win32.System.Services.SC_HANDLE)hService.DangerousGetHandle();
            }
            else
            {
            throw new global::System.ArgumentNullException(nameof(hService));
            }
            BOOL __result = QueryServiceStatus(__local_hService, lpServiceStatus2);
            return __result;
            }
            }
            finally
            {
            if (hService_addref)
            {
            hService.DangerousRelease();
            }
            }
        }

        /// <summary>
        /// The buffer size is lpBuffer.Length in bytes, and the layout depends on InfoLevel. An
        /// empty span passes a null pointer with size 0.
        /// </summary>
        internal static unsafe BOOL QueryServiceStatusEx(global::System.Runtime.InteropServices.SafeHandle hService, global::Windows.Win32.System.Services.SC_STATUS_TYPE InfoLevel, global::System.Span<byte> lpBuffer, out uint pcbBytesNeeded)
        {
            bool hService_addref = false;
            try
            {
            fixed (uint* pcbBytesNeeded2 = &pcbBytesNeeded)
            {
            fixed (byte* lpBuffer2 = &lpBuffer.GetPinnableReference())
            {
            global::Windows.Win32.System.Services.SC_HANDLE __local_hService;
            if (hService is not null)
            {
                hService.DangerousAddRef(ref hService_addref);
                __local_hService = (global::Windows.Win32.System.Services.SC_HANDLE)hService.DangerousGetHandle();
            }
            else
            {
            throw new global::System.ArgumentNullException(nameof(hService));
            }
            BOOL __result = QueryServiceStatusEx(__local_hService, InfoLevel, lpBuffer2, (uint)lpBuffer.Length, pcbBytesNeeded2);
            return __result;
            }
            }
            }
            finally
            {
            if (hService_addref)
            {
            hService.DangerousRelease();
            }
            }
        }

        /// <summary>
        /// No SafeHandle is involved: the returned status handle is passed back unwrapped, and the
        /// string is pinned only for the call.
        /// </summary>
        internal static unsafe global::Windows.Win32.System.Services.SERVICE_STATUS_HANDLE RegisterServiceCtrlHandler(string lpServiceName, global::Windows.Win32.System.Services.LPHANDLER_FUNCTION lpHandlerProc)
        {
            fixed (char* lpServiceName2 = lpServiceName)
            {
            global::Windows.Win32.System.Services.SERVICE_STATUS_HANDLE __result = RegisterServiceCtrlHandler((PCWSTR)lpServiceName2, lpHandlerProc);
            return __result;
            }
        }

        /// <summary>
        /// lpContext is forwarded untouched to the native call.
        /// </summary>
        internal static unsafe global::Windows.Win32.System.Services.SERVICE_STATUS_HANDLE RegisterServiceCtrlHandlerEx(string lpServiceName, global::Windows.Win32.System.Services.LPHANDLER_FUNCTION_EX lpHandlerProc, void* lpContext)
        {
            fixed (char* lpServiceName2 = lpServiceName)
            {
            global::Windows.Win32.System.Services.SERVICE_STATUS_HANDLE __result = RegisterServiceCtrlHandlerEx((PCWSTR)lpServiceName2, lpHandlerProc, lpContext);
            return __result;
            }
        }

        /// <summary>
        /// The security descriptor is passed through as given. Only hService gets a reference held
        /// for the call.
        /// </summary>
        internal static BOOL SetServiceObjectSecurity(global::System.Runtime.InteropServices.SafeHandle hService, global::Windows.Win32.Security.OBJECT_SECURITY_INFORMATION dwSecurityInformation, global::Windows.Win32.Security.PSECURITY_DESCRIPTOR lpSecurityDescriptor)
        {
            bool hService_addref = false;
            try
            {
            global::Windows.Win32.System.Services.SC_HANDLE __local_hService;
            if (hService is not null)
            {
                hService.DangerousAddRef(ref hService_addref);
                __local_hService = (global::Windows.Win32.System.Services.SC_HANDLE)hService.DangerousGetHandle();
            }
            else
            {
            throw new global::System.ArgumentNullException(nameof(hService));
            }
            BOOL __result = SetServiceObjectSecurity(__local_hService, dwSecurityInformation, lpSecurityDescriptor);
            return __result;
            }
            finally
            {
            if (hService_addref)
            {
            hService.DangerousRelease();
            }
            }
        }

        /// <summary>
        /// The in argument is pinned and passed by address, so the native call reads the caller's
        /// struct without a copy being made here.
        /// </summary>
        internal static unsafe BOOL SetServiceStatus(global::Windows.Win32.System.Services.SERVICE_STATUS_HANDLE hServiceStatus, in global::Windows.Win32.System.Services.SERVICE_STATUS lpServiceStatus)
        {
            fixed (global::Windows.Win32.System.Services.SERVICE_STATUS* lpServiceStatus2 = &lpServiceStatus)
            {
            BOOL __result = SetServiceStatus(hServiceStatus, lpServiceStatus2);
            return __result;
            }
        }

        /// <summary>
        /// The argument count comes from the span length. An empty span pins to a null pointer with
        /// a count of 0.
        /// </summary>
        internal static unsafe BOOL StartService(global::System.Runtime.InteropServices.SafeHandle hService, global::System.ReadOnlySpan<PCWSTR> lpServiceArgVectors)
        {
            bool hService_addref = false;
            try
            {
            fixed (PCWSTR* lpServiceArgVectors2 = &lpServiceArgVectors.GetPinnableReference())
            {
            global::Windows.Win32.System.Services.SC_HANDLE __local_hService;
            if (hService is not null)
            {
                hService.DangerousAddRef(ref hService_addref);
                __local_hService = (global::Windows.Win32.System.Services.SC_HANDLE)hService.DangerousGetHandle();
            }
            else
            {
            throw new global::System.ArgumentNullException(nameof(hService));
            }
            BOOL __result = StartService(__local_hService, (uint)lpServiceArgVectors.Length, lpServiceArgVectors2);
            return __result;
            }
            }
            finally
            {
            if (hService_addref)
            {
            hService.DangerousRelease();
            }
            }
        }

        /// <summary>
        /// pNotifyBuffer goes to the native overload with in, so it refers to the caller's struct.
        /// Only hService gets a reference, and that reference is released once this call returns.
        /// </summary>
        internal static unsafe uint NotifyServiceStatusChange(global::System.Runtime.InteropServices.SafeHandle hService, global::Windows.Win32.System.Services.SERVICE_NOTIFY dwNotifyMask, in global::Windows.Win32.System.Services.SERVICE_NOTIFY_2W pNotifyBuffer)
        {
            bool hService_addref = false;
            try
            {
            global::Windows.Win32.System.Services.SC_HANDLE __local_hService;
            if (hService is not null)
            {
                hService.DangerousAddRef(ref hService_addref);
                __local_hService = (global::Windows.Win32.System.Services.SC_HANDLE)hService.DangerousGetHandle();
            }
            else
            {
            throw new global::System.ArgumentNullException(nameof(hService));
            }
            uint __result = NotifyServiceStatusChange(__local_hService, dwNotifyMask, in pNotifyBuffer);
            return __result;
            }
            finally
            {
            if (hService_addref)
            {
            hService.DangerousRelease();
            }
            }
        }

        /// <summary>
        /// pControlParams is forwarded unpinned, and its layout must match dwControl and
        /// dwInfoLevel.
        /// </summary>
        internal static unsafe BOOL ControlServiceEx(global::System.Runtime.InteropServices.SafeHandle hService, uint dwControl, uint dwInfoLevel, void* pControlParams)
        {
            bool hService_addref = false;
            try
            {
            global::Windows.Win32.System.Services.SC_HANDLE __local_hService;
            if (hService is not null)
            {
                hService.DangerousAddRef(ref hService_addref);
                __local_hService = (global::Windows.Win32.System.Services.SC_HANDLE)hService.DangerousGetHandle();
            }
            else
            {
            throw new global::System.ArgumentNullException(nameof(hService));
            }
            BOOL __result = ControlServiceEx(__local_hService, dwControl, dwInfoLevel, pControlParams);
            return __result;
            }
            finally
            {
            if (hService_addref)
            {
            hService.DangerousRelease();
            }
            }
        }

        /// <summary>
        /// The address of the caller's out pointer is pinned so the native call can store the
        /// result pointer into it.
        /// </summary>
        internal static unsafe BOOL QueryServiceDynamicInformation(global::Windows.Win32.System.Services.SERVICE_STATUS_HANDLE hServiceStatus, uint dwInfoLevel, out void* ppDynamicInfo)
        {
            fixed (void** ppDynamicInfo2 = &ppDynamicInfo)
            {
            BOOL __result = QueryServiceDynamicInformation(hServiceStatus, dwInfoLevel, ppDynamicInfo2);
            return __result;
            }
        }

        /// <summary>
        /// Unlike hService, hCancelEvent may be null. In that case a zero handle is passed, and
        /// nothing is added to or released from a reference count for it.
        /// </summary>
        internal static unsafe uint WaitServiceState(global::System.Runtime.InteropServices.SafeHandle hService, uint dwNotify, uint dwTimeout, global::System.Runtime.InteropServices.SafeHandle hCancelEvent)
        {
            bool hService_addref = false;
            bool hCancelEvent_addref = false;
            try
            {
            global::Windows.Win32.System.Services.SC_HANDLE __local_hService;
            if (hService is not null)
            {
                hService.DangerousAddRef(ref hService_addref);
                __local_hService = (global::Windows.Win32.System.Services.SC_HANDLE)hService.DangerousGetHandle();
            }
            else
            {
            throw new global::System.ArgumentNullException(nameof(hService));
            }
            HANDLE __local_hCancelEvent;
            if (hCancelEvent is not null)
            {
                hCancelEvent.DangerousAddRef(ref hCancelEvent_addref);
                __local_hCancelEvent = (HANDLE)hCancelEvent.DangerousGetHandle();
            }
            else
            {
            // A zero handle stands for "no cancel event". No reference is taken, so
            // hCancelEvent_addref stays false and the finally block skips it.
            __local_hCancelEvent = (HANDLE)new global::System.IntPtr(0);
            }
            uint __result = WaitServiceState(__local_hService, dwNotify, dwTimeout, __local_hCancelEvent);
            return __result;
            }
            finally
            {
            if (hService_addref)
            {
            hService.DangerousRelease();
            }
            if (hCancelEvent_addref)
            {
            hCancelEvent.DangerousRelease();
            }
            }
        }

        /// <summary>
        /// The parameter is declared nullable, but a null handle still throws. A null
        /// lpBackupFileName pins to a null pointer.
        /// </summary>
        internal static unsafe BOOL ClearEventLog(global::System.Runtime.InteropServices.SafeHandle? hEventLog, string? lpBackupFileName)
        {
            bool hEventLog_addref = false;
            try
            {
            fixed (char* lpBackupFileName2 = lpBackupFileName)
            {
            HANDLE __local_hEventLog;
            if (hEventLog is not null)
            {
                hEventLog.DangerousAddRef(ref hEventLog_addref);
                __local_hEventLog = (HANDLE)hEventLog.DangerousGetHandle();
            }
            else
            {
            throw new global::System.ArgumentNullException(nameof(hEventLog));
            }
            BOOL __result = ClearEventLog(__local_hEventLog, (PCWSTR)lpBackupFileName2);
            return __result;
            }
            }
            finally
            {
            if (hEventLog_addref)
            {
            hEventLog.DangerousRelease();
            }
            }
        }

        /// <summary>
        /// A null hEventLog throws, as it does in ClearEventLog.
        /// </summary>
        internal static unsafe BOOL BackupEventLog(global::System.Runtime.InteropServices.SafeHandle? hEventLog, string lpBackupFileName)
        {
            bool hEventLog_addref = false;
            try
            {
            fixed (char* lpBackupFileName2 = lpBackupFileName)
            {
            HANDLE __local_hEventLog;
            if (hEventLog is not null)
            {
                hEventLog.DangerousAddRef(ref hEventLog_addref);
                __local_hEventLog = (HANDLE)hEventLog.DangerousGetHandle();
            }
            else
            {
            throw new global::System.ArgumentNullException(nameof(hEventLog));
            }
            BOOL __result = BackupEventLog(__local_hEventLog, (PCWSTR)lpBackupFileName2);
            return __result;
            }
            }
            finally
            {
            if (hEventLog_addref)
            {
            hEventLog.DangerousRelease();
            }
            }
        }

        /// <summary>
        /// This passes the raw value to the close call while holding a reference. The SafeHandle
        /// itself is not marked closed by this method.
        /// </summary>
        internal static BOOL CloseEventLog(global::System.Runtime.InteropServices.SafeHandle hEventLog)
        {
            bool hEventLog_addref = false;
            try
            {
            HANDLE __local_hEventLog;
            if (hEventLog is not null)
            {
                hEventLog.DangerousAddRef(ref hEventLog_addref);
                __local_hEventLog = (HANDLE)hEventLog.DangerousGetHandle();
            }
            else
            {
            throw new global::System.ArgumentNullException(nameof(hEventLog));
            }
            BOOL __result = CloseEventLog(__local_hEventLog);
            return __result;
            }
            finally
            {
            if (hEventLog_addref)
            {
            hEventLog.DangerousRelease();
            }
            }
        }

        /// <summary>
        /// Like CloseEventLog, this takes a reference for the call only and leaves the SafeHandle's
        /// own state untouched.
        /// </summary>
        internal static BOOL DeregisterEventSource(global::System.Runtime.InteropServices.SafeHandle hEventLog)
        {
            bool hEventLog_addref = false;
            try
            {
            HANDLE __local_hEventLog;
            if (hEventLog is not null)
            {
                hEventLog.DangerousAddRef(ref hEventLog_addref);
                __local_hEventLog = (HANDLE)hEventLog.DangerousGetHandle();
            }
            else
            {
            throw new global::System.ArgumentNullException(nameof(hEventLog));
            }
            BOOL __result = DeregisterEventSource(__local_hEventLog);
            return __result;
            }
            finally
            {
            if (hEventLog_addref)
            {
            hEventLog.DangerousRelease();
            }
            }
        }

        /// <summary>
        /// Both handles are required, and each one's reference is tracked by its own flag. A throw
        /// on hEvent after hEventLog was added still releases hEventLog.
        /// </summary>
        internal static BOOL NotifyChangeEventLog(global::System.Runtime.InteropServices.SafeHandle hEventLog, global::System.Runtime.InteropServices.SafeHandle hEvent)
        {
            bool hEventLog_addref = false;
            bool hEvent_addref = false;
            try
            {
            HANDLE __local_hEventLog;
            if (hEventLog is not null)
            {
                hEventLog.DangerousAddRef(ref hEventLog_addref);
                __local_hEventLog = (HANDLE)hEventLog.DangerousGetHandle();
            }
            else
            {
            throw new global::System.ArgumentNullException(nameof(hEventLog));
            }
            HANDLE __local_hEvent;
            if (hEvent is not null)
            {
                hEvent.DangerousAddRef(ref hEvent_addref);
                __local_hEvent = (HANDLE)hEvent.DangerousGetHandle();
            }
            else
            {
            throw new global::System.ArgumentNullException(nameof(hEvent));
            }
            BOOL __result = NotifyChangeEventLog(__local_hEventLog, __local_hEvent);
            return __result;
            }
            finally
            {
            if (hEventLog_addref)
            {
            hEventLog.DangerousRelease();
            }
            if (hEvent_addref)
            {
            hEvent.DangerousRelease();
            }
            }
        }

        /// <summary>
        /// The out value is pinned so the native call writes into it directly. It holds a
        /// meaningful value only when the result is true.
        /// </summary>
        internal static unsafe BOOL GetNumberOfEventLogRecords(global::System.Runtime.InteropServices.SafeHandle hEventLog, out uint NumberOfRecords)
        {
            bool hEventLog_addref = false;
            try
            {
            fixed (uint* NumberOfRecords2 = &NumberOfRecords)
            {
            HANDLE __local_hEventLog;
            if (hEventLog is not null)
            {
                hEventLog.DangerousAddRef(ref hEventLog_addref);
                __local_hEventLog = (HANDLE)hEventLog.DangerousGetHandle();
            }
            else
            {
            throw new global::System.ArgumentNullException(nameof(hEventLog));
            }
            BOOL __result = GetNumberOfEventLogRecords(__local_hEventLog, NumberOfRecords2);
            return __result;
            }
            }
            finally
            {
            if (hEventLog_addref)
            {
            hEventLog.DangerousRelease();
            }
            }
        }

        internal static unsafe BOOL GetOldestEventLogRecord(global::System.Runtime.InteropServices.SafeHandle hEventLog, out uint OldestRecord)
        {
            bool hEventLog_addref = false;
            try
            {
            fixed (uint* OldestRecord2 = &OldestRecord)
            {
            HANDLE __local_hEventLog;
            if (hEventLog is not null)
            {
                hEventLog.DangerousAddRef(ref hEventLog_addref);
                __local_hEventLog = (HANDLE)hEventLog.DangerousGetHandle();
            }
            else
            {
            throw new global::System.ArgumentNullException(nameof(hEventLog));
            }
            BOOL __result = GetOldestEventLogRecord(__local_hEventLog, OldestRecord2);
            return __result;
            }
            }
            finally
            {
            if (hEventLog_addref)
            {
            hEventLog.DangerousRelease();
            }
            }
        }

        /// <summary>
        /// The handle is wrapped with ownsHandle true, so disposing the wrapper closes it, and the
        /// caller must check for an invalid value. Null names pin to null pointers.
        /// </summary>
        internal static unsafe CloseEventLogSafeHandle OpenEventLog(string? lpUNCServerName, string? lpSourceName)
        {
            fixed (char* lpSourceName2 = lpSourceName)
            {
            fixed (char* lpUNCServerName2 = lpUNCServerName)
            {
            HANDLE __result = OpenEventLog((PCWSTR)lpUNCServerName2, (PCWSTR)lpSourceName2);
            return new CloseEventLogSafeHandle(__result, true);
            }
            }
        }

        /// <summary>
        /// The returned handle is owned by a DeregisterEventSourceSafeHandle, not the close-log
        /// kind, because the two are released through different calls.
        /// </summary>
        internal static unsafe DeregisterEventSourceSafeHandle RegisterEventSource(string? lpUNCServerName, string? lpSourceName)
        {
            fixed (char* lpSourceName2 = lpSourceName)
            {
            fixed (char* lpUNCServerName2 = lpUNCServerName)
            {
            HANDLE __result = RegisterEventSource((PCWSTR)lpUNCServerName2, (PCWSTR)lpSourceName2);
            return new DeregisterEventSourceSafeHandle(__result, true);
            }
            }
        }

        /// <summary>
        /// This is wrapped the same way as OpenEventLog; a null lpFileName pins to a null pointer.
        /// </summary>
        internal static unsafe CloseEventLogSafeHandle OpenBackupEventLog(string? lpUNCServerName, string? lpFileName)
        {
            fixed (char* lpFileName2 = lpFileName)
            {
            fixed (char* lpUNCServerName2 = lpUNCServerName)
            {
            HANDLE __result = OpenBackupEventLog((PCWSTR)lpUNCServerName2, (PCWSTR)lpFileName2);
            return new CloseEventLogSafeHandle(__result, true);
            }
            }
        }

        /// <summary>
        /// lpBuffer is passed unpinned and must cover nNumberOfBytesToRead bytes.
        /// pnMinNumberOfBytesNeeded gives the size to retry with after a short buffer.
        /// </summary>
        internal static unsafe BOOL ReadEventLog(global::System.Runtime.InteropServices.SafeHandle hEventLog, global::Windows.Win32.System.EventLog.READ_EVENT_LOG_READ_FLAGS dwReadFlags, uint dwRecordOffset, void* lpBuffer, uint nNumberOfBytesToRead, out uint pnBytesRead, out uint pnMinNumberOfBytesNeeded)
        {
            bool hEventLog_addref = false;
            try
            {
            fixed (uint* pnMinNumberOfBytesNeeded2 = &pnMinNumberOfBytesNeeded)
            {
            fixed (uint* pnBytesRead2 = &pnBytesRead)
            {
            HANDLE __local_hEventLog;
            if (hEventLog is not null)
            {
                hEventLog.DangerousAddRef(ref hEventLog_addref);
                __local_hEventLog = (HANDLE)hEventLog.DangerousGetHandle();
            }
            else
            {
            throw new global::System.ArgumentNullException(nameof(hEventLog));
            }
            BOOL __result = ReadEventLog(__local_hEventLog, dwReadFlags, dwRecordOffset, lpBuffer, nNumberOfBytesToRead, pnBytesRead2, pnMinNumberOfBytesNeeded2);
            return __result;
            }
            }
            }
            finally
            {
            if (hEventLog_addref)
            {
            hEventLog.DangerousRelease();
            }
            }
        }

        /// <summary>
        /// The count of strings goes to the native call as a ushort, so lpStrings must hold at most
        /// 65535 entries; a span of 65536 would be passed as 0 and 65537 as 1.
        /// </summary>
        internal static unsafe BOOL ReportEvent(global::System.Runtime.InteropServices.SafeHandle hEventLog, global::Windows.Win32.System.EventLog.REPORT_EVENT_TYPE wType, ushort wCategory, uint dwEventID, global::System.Runtime.InteropServices.SafeHandle lpUserSid, uint dwDataSize, global::System.ReadOnlySpan<PCWSTR> lpStrings, void* lpRawData)
        {
            bool hEventLog_addref = false;
            bool lpUserSid_addref = false;
            try
            {
            fixed (PCWSTR* lpStrings2 = &lpStrings.GetPinnableReference())
            {
            HANDLE __local_hEventLog;
            if (hEventLog is not null)
            {
                hEventLog.DangerousAddRef(ref hEventLog_addref);
                __local_hEventLog = (HANDLE)hEventLog.DangerousGetHandle();
            }
            else
            {
            throw new global::System.ArgumentNullException(nameof(hEventLog));
            }
            // The user SID is required here: a null SafeHandle throws instead of being passed as a
            // null PSID.
            PSID __local_lpUserSid;
            // Both references are taken before the call and released separately in the finally
            // block, so if this one throws after the first succeeded, only the first is released.
            if (lpUserSid is not null)
            {
                lpUserSid.DangerousAddRef(ref lpUserSid_addref);
                __local_lpUserSid = (PSID)lpUserSid.DangerousGetHandle();
            }
            else
            {
            throw new global::System.ArgumentNullException(nameof(lpUserSid));
            }
            // lpStrings.Length is narrowed to ushort here, while dwDataSize is passed through
            // unchanged as the byte count of lpRawData.
            BOOL __result = ReportEvent(__local_hEventLog, wType, wCategory, dwEventID, __local_lpUserSid, (ushort)lpStrings.Length, dwDataSize, lpStrings2, lpRawData);
            return __result;
            }
            }
            finally
            {
            if (hEventLog_addref)
            {
            hEventLog.DangerousRelease();
            }
            if (lpUserSid_addref)
            {
            lpUserSid.DangerousRelease();
            }
            }
        }

        /// <summary>
        /// lpBuffer must cover cbBufSize bytes. pcbBytesNeeded receives the size the native side
        /// needs for dwInfoLevel.
        /// </summary>
        internal static unsafe BOOL GetEventLogInformation(global::System.Runtime.InteropServices.SafeHandle hEventLog, uint dwInfoLevel, void* lpBuffer, uint cbBufSize, out uint pcbBytesNeeded)
        {
            bool hEventLog_addref = false;
            try
            {
            fixed (uint* pcbBytesNeeded2 = &pcbBytesNeeded)
            {
            HANDLE __local_hEventLog;
            if (hEventLog is not null)
            {
                hEventLog.DangerousAddRef(ref hEventLog_addref);
                __local_hEventLog = (HANDLE)hEventLog.DangerousGetHandle();
            }
            else
            {
            throw new global::System.ArgumentNullException(nameof(hEventLog));
            }
            BOOL __result = GetEventLogInformation(__local_hEventLog, dwInfoLevel, lpBuffer, cbBufSize, pcbBytesNeeded2);
            return __result;
            }
            }
            finally
            {
            if (hEventLog_addref)
            {
            hEventLog.DangerousRelease();
            }
            }
        }

        /// <summary>
        /// The in struct is pinned and passed by address without a copy being made here.
        /// </summary>
        internal static unsafe uint InstallApplication(in global::Windows.Win32.System.GroupPolicy.INSTALLDATA pInstallInfo)
        {
            fixed (global::Windows.Win32.System.GroupPolicy.INSTALLDATA* pInstallInfo2 = &pInstallInfo)
            {
            uint __result = InstallApplication(pInstallInfo2);
            return __result;
            }
        }

        /// <summary>
        /// CommandLineLength is both the capacity of CommandLine on input and the value updated by
        /// the native call.
        /// </summary>
        internal static unsafe uint CommandLineFromMsiDescriptor(PWSTR Descriptor, PWSTR CommandLine, ref uint CommandLineLength)
        {
            fixed (uint* CommandLineLength2 = &CommandLineLength)
            {
            uint __result = CommandLineFromMsiDescriptor(Descriptor, CommandLine, CommandLineLength2);
            return __result;
            }
        }

    }
}
