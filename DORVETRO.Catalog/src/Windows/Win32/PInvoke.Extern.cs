using global::System;
using global::System.Runtime.InteropServices;
using Windows.Win32.Devices.DeviceAndDriverInstallation;
using Windows.Win32.Devices.Enumeration.Pnp;
using Windows.Win32.Foundation;
using Windows.Win32.Security;
using Windows.Win32.Security.AppLocker;
using Windows.Win32.Security.Authentication.Identity;
using Windows.Win32.Security.Authorization;
using Windows.Win32.Security.Credentials;
using Windows.Win32.Security.Cryptography;
using Windows.Win32.Storage.FileSystem;
using Windows.Win32.Storage.OperationRecorder;
using Windows.Win32.System.EventLog;
using Windows.Win32.System.GroupPolicy;
using Windows.Win32.System.PasswordManagement;
using Windows.Win32.System.Performance;
using Windows.Win32.System.Services;
using Windows.Win32.System.Threading;
using Windows.Win32.System.Time;
using Windows.Win32.System.WindowsProgramming;
using Windows.Win32.UI.Shell;

namespace Windows.Win32
{
    /// <content>
    /// The native entry points that the overloads in PInvoke call, and the release
    /// functions of its safe handles.
    /// </content>
    internal static partial class PInvoke
    {
        /// <summary>
        /// Every entry here loads its DLL only from System32, so a file with the same name next to
        /// the application is not picked up. ExactSpelling stops the runtime from probing A or W
        /// suffixes, which is why wide functions name their W entry point. Entries with
        /// SetLastError capture the last error right after the call for Marshal.GetLastWin32Error;
        /// the others report failure only through their return value. The array returned here is
        /// allocated by the system and freed with LocalFree.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "GetManagedApplications", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe uint GetManagedApplications(Guid* pCategory, uint dwQueryFlags, uint dwInfoLevel, uint* pdwApps, MANAGEDAPPLICATION** prgManagedApps);

        [DllImport("ADVAPI32.dll", EntryPoint = "GetLocalManagedApplications", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe uint GetLocalManagedApplications(BOOL bUserApps, uint* pdwApps, LOCALMANAGEDAPPLICATION** prgLocalApps);

        [DllImport("ADVAPI32.dll", EntryPoint = "GetLocalManagedApplicationData", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe void GetLocalManagedApplicationData(PWSTR ProductCode, PWSTR* DisplayName, PWSTR* SupportUrl);

        /// <summary>
        /// dwReserved must be zero.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "GetManagedApplicationCategories", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe uint GetManagedApplicationCategories(uint dwReserved, APPCATEGORYINFOLIST* pAppCategory);

        /// <summary>
        /// ControlCallback reaches native code as a function pointer that outlives this call. The
        /// delegate must stay referenced until PerfStopProvider has been called for the returned
        /// handle, or a later callback would run through a collected delegate.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "PerfStartProvider", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe uint PerfStartProvider(Guid* ProviderGuid, PERFLIBREQUEST ControlCallback, HANDLE* phProvider);

        [DllImport("ADVAPI32.dll", EntryPoint = "PerfStopProvider", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe uint PerfStopProvider(HANDLE ProviderHandle);

        /// <summary>
        /// ProviderContext.ContextSize must be set to the size of the struct.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "PerfStartProviderEx", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe uint PerfStartProviderEx(Guid* ProviderGuid, PERF_PROVIDER_CONTEXT* ProviderContext, HANDLE* Provider);

        /// <summary>
        /// TemplateSize covers the header plus the PERF_COUNTER_INFO entries that follow it, one
        /// per counter.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "PerfSetCounterSetInfo", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe uint PerfSetCounterSetInfo(HANDLE ProviderHandle, PERF_COUNTERSET_INFO* Template, uint TemplateSize);

        /// <summary>
        /// A null result means failure, with the reason in the last error. The instance is removed
        /// with PerfDeleteInstance.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "PerfCreateInstance", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe PERF_COUNTERSET_INSTANCE* PerfCreateInstance(HANDLE ProviderHandle, Guid* CounterSetGuid, PCWSTR Name, uint Id);

        [DllImport("ADVAPI32.dll", EntryPoint = "PerfDeleteInstance", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe uint PerfDeleteInstance(HANDLE Provider, PERF_COUNTERSET_INSTANCE* InstanceBlock);

        /// <summary>
        /// A null result means no instance matched.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "PerfQueryInstance", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe PERF_COUNTERSET_INSTANCE* PerfQueryInstance(HANDLE ProviderHandle, Guid* CounterSetGuid, PCWSTR Name, uint Id);

        /// <summary>
        /// Address is not copied. The counter is read from that memory whenever a consumer queries
        /// it, so the memory must stay valid and fixed until the instance is removed with
        /// PerfDeleteInstance.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "PerfSetCounterRefValue", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe uint PerfSetCounterRefValue(HANDLE Provider, PERF_COUNTERSET_INSTANCE* Instance, uint CounterId, void* Address);

        [DllImport("ADVAPI32.dll", EntryPoint = "PerfSetULongCounterValue", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe uint PerfSetULongCounterValue(HANDLE Provider, PERF_COUNTERSET_INSTANCE* Instance, uint CounterId, uint Value);

        [DllImport("ADVAPI32.dll", EntryPoint = "PerfSetULongLongCounterValue", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe uint PerfSetULongLongCounterValue(HANDLE Provider, PERF_COUNTERSET_INSTANCE* Instance, uint CounterId, ulong Value);

        [DllImport("ADVAPI32.dll", EntryPoint = "PerfIncrementULongCounterValue", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe uint PerfIncrementULongCounterValue(HANDLE Provider, PERF_COUNTERSET_INSTANCE* Instance, uint CounterId, uint Value);

        [DllImport("ADVAPI32.dll", EntryPoint = "PerfIncrementULongLongCounterValue", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe uint PerfIncrementULongLongCounterValue(HANDLE Provider, PERF_COUNTERSET_INSTANCE* Instance, uint CounterId, ulong Value);

        [DllImport("ADVAPI32.dll", EntryPoint = "PerfDecrementULongCounterValue", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe uint PerfDecrementULongCounterValue(HANDLE Provider, PERF_COUNTERSET_INSTANCE* Instance, uint CounterId, uint Value);

        [DllImport("ADVAPI32.dll", EntryPoint = "PerfDecrementULongLongCounterValue", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe uint PerfDecrementULongLongCounterValue(HANDLE Provider, PERF_COUNTERSET_INSTANCE* Instance, uint CounterId, ulong Value);

        /// <summary>
        /// An array that is too small fails, and pcCounterSetIdsActual holds the count needed.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "PerfEnumerateCounterSet", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe uint PerfEnumerateCounterSet(PCWSTR szMachine, Guid* pCounterSetIds, uint cCounterSetIds, uint* pcCounterSetIdsActual);

        [DllImport("ADVAPI32.dll", EntryPoint = "PerfEnumerateCounterSetInstances", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe uint PerfEnumerateCounterSetInstances(PCWSTR szMachine, Guid* pCounterSetId, PERF_INSTANCE_HEADER* pInstances, uint cbInstances, uint* pcbInstancesActual);

        [DllImport("ADVAPI32.dll", EntryPoint = "PerfQueryCounterSetRegistrationInfo", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe uint PerfQueryCounterSetRegistrationInfo(PCWSTR szMachine, Guid* pCounterSetId, PerfRegInfoType requestCode, uint requestLangId, byte* pbRegInfo, uint cbRegInfo, uint* pcbRegInfoActual);

        [DllImport("ADVAPI32.dll", EntryPoint = "PerfOpenQueryHandle", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe uint PerfOpenQueryHandle(PCWSTR pszMachine, HANDLE* phQuery);

        [DllImport("ADVAPI32.dll", EntryPoint = "PerfCloseQueryHandle", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe uint PerfCloseQueryHandle(HANDLE hQuery);

        [DllImport("ADVAPI32.dll", EntryPoint = "PerfQueryCounterInfo", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe uint PerfQueryCounterInfo(HANDLE hQuery, PERF_COUNTER_IDENTIFIER* pCounters, uint cbCounters, uint* pcbCountersActual);

        [DllImport("ADVAPI32.dll", EntryPoint = "PerfQueryCounterData", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe uint PerfQueryCounterData(HANDLE hQuery, PERF_DATA_HEADER* pCounterBlock, uint cbCounterBlock, uint* pcbCounterBlockActual);

        /// <summary>
        /// Each identifier receives its own Status. A successful call does not mean every counter
        /// was added.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "PerfAddCounters", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe uint PerfAddCounters(HANDLE hQuery, PERF_COUNTER_IDENTIFIER* pCounters, uint cbCounters);

        [DllImport("ADVAPI32.dll", EntryPoint = "PerfDeleteCounters", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe uint PerfDeleteCounters(HANDLE hQuery, PERF_COUNTER_IDENTIFIER* pCounters, uint cbCounters);

        /// <summary>
        /// On success the calling thread impersonates the pipe client until RevertToSelf.
        /// Everything in between runs with the client's rights.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "ImpersonateNamedPipeClient", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL ImpersonateNamedPipeClient(HANDLE hNamedPipe);

        [DllImport("ADVAPI32.dll", EntryPoint = "CheckForHiberboot", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe uint CheckForHiberboot(BOOLEAN* pHiberboot, BOOLEAN bClearFlag);

        [DllImport("ADVAPI32.dll", EntryPoint = "OpenProcessToken", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL OpenProcessToken(HANDLE ProcessHandle, TOKEN_ACCESS_MASK DesiredAccess, HANDLE* TokenHandle);

        /// <summary>
        /// When the thread is not impersonating, this fails with ERROR_NO_TOKEN instead of falling
        /// back to the process token. With OpenAsSelf true, access is checked against the process's
        /// security context instead of the impersonated one.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "OpenThreadToken", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL OpenThreadToken(HANDLE ThreadHandle, TOKEN_ACCESS_MASK DesiredAccess, BOOL OpenAsSelf, HANDLE* TokenHandle);

        /// <summary>
        /// lpCommandLine is PWSTR, not PCWSTR, so it must be a writable buffer rather than a string
        /// literal. On success, both handles in lpProcessInformation belong to the caller and must
        /// be closed.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "CreateProcessWithLogonW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL CreateProcessWithLogon(PCWSTR lpUsername, PCWSTR lpDomain, PCWSTR lpPassword, CREATE_PROCESS_LOGON_FLAGS dwLogonFlags, PCWSTR lpApplicationName, PWSTR lpCommandLine, PROCESS_CREATION_FLAGS dwCreationFlags, void* lpEnvironment, PCWSTR lpCurrentDirectory, STARTUPINFOW* lpStartupInfo, PROCESS_INFORMATION* lpProcessInformation);

        /// <summary>
        /// The command line must be writable here too, and both returned handles must be closed.
        /// hToken must be a primary token.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "CreateProcessWithTokenW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL CreateProcessWithToken(HANDLE hToken, CREATE_PROCESS_LOGON_FLAGS dwLogonFlags, PCWSTR lpApplicationName, PWSTR lpCommandLine, PROCESS_CREATION_FLAGS dwCreationFlags, void* lpEnvironment, PCWSTR lpCurrentDirectory, STARTUPINFOW* lpStartupInfo, PROCESS_INFORMATION* lpProcessInformation);

        /// <summary>
        /// The size counts characters, including the terminator. A buffer that is too small fails
        /// with ERROR_INSUFFICIENT_BUFFER, and the needed count is written back.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "GetUserNameW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL GetUserName(PWSTR lpBuffer, uint* pcbBuffer);

        [DllImport("ADVAPI32.dll", EntryPoint = "IsTokenUntrusted", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL IsTokenUntrusted(HANDLE TokenHandle);

        [DllImport("ADVAPI32.dll", EntryPoint = "GetCurrentHwProfileW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL GetCurrentHwProfile(HW_PROFILE_INFOW* lpHwProfileInfo);

        /// <summary>
        /// Enumerate with dwIndex from zero. ERROR_NO_MORE_ITEMS ends the list.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "EnumDynamicTimeZoneInformation", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe uint EnumDynamicTimeZoneInformation(uint dwIndex, DYNAMIC_TIME_ZONE_INFORMATION* lpTimeZoneInformation);

        [DllImport("ADVAPI32.dll", EntryPoint = "GetDynamicTimeZoneInformationEffectiveYears", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe uint GetDynamicTimeZoneInformationEffectiveYears(DYNAMIC_TIME_ZONE_INFORMATION* lpTimeZoneInformation, uint* FirstYear, uint* LastYear);

        [DllImport("ADVAPI32.dll", EntryPoint = "MSChapSrvChangePassword", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe uint MSChapSrvChangePassword(PWSTR ServerName, PWSTR UserName, BOOLEAN LmOldPresent, LM_OWF_PASSWORD* LmOldOwfPassword, LM_OWF_PASSWORD* LmNewOwfPassword, LM_OWF_PASSWORD* NtOldOwfPassword, LM_OWF_PASSWORD* NtNewOwfPassword);

        [DllImport("ADVAPI32.dll", EntryPoint = "MSChapSrvChangePassword2", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe uint MSChapSrvChangePassword2(PWSTR ServerName, PWSTR UserName, SAMPR_ENCRYPTED_USER_PASSWORD* NewPasswordEncryptedWithOldNt, ENCRYPTED_LM_OWF_PASSWORD* OldNtOwfPasswordEncryptedWithNewNt, BOOLEAN LmPresent, SAMPR_ENCRYPTED_USER_PASSWORD* NewPasswordEncryptedWithOldLm, ENCRYPTED_LM_OWF_PASSWORD* OldLmOwfPasswordEncryptedWithNewLmOrNt);

        /// <summary>
        /// The list is allocated by the system and released with FreeEncryptionCertificateHashList.
        /// The uint result is the error code.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "QueryUsersOnEncryptedFile", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe uint QueryUsersOnEncryptedFile(PCWSTR lpFileName, ENCRYPTION_CERTIFICATE_HASH_LIST** Users);

        /// <summary>
        /// The returned list is released with FreeEncryptionCertificateHashList.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "QueryRecoveryAgentsOnEncryptedFile", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe uint QueryRecoveryAgentsOnEncryptedFile(PCWSTR lpFileName, ENCRYPTION_CERTIFICATE_HASH_LIST** RecoveryAgents);

        [DllImport("ADVAPI32.dll", EntryPoint = "RemoveUsersFromEncryptedFile", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe uint RemoveUsersFromEncryptedFile(PCWSTR lpFileName, ENCRYPTION_CERTIFICATE_HASH_LIST* Hashes);

        [DllImport("ADVAPI32.dll", EntryPoint = "AddUsersToEncryptedFile", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe uint AddUsersToEncryptedFile(PCWSTR lpFileName, ENCRYPTION_CERTIFICATE_LIST* EncryptionCertificates);

        /// <summary>
        /// This frees only lists returned by QueryUsersOnEncryptedFile or
        /// QueryRecoveryAgentsOnEncryptedFile.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "FreeEncryptionCertificateHashList", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe void FreeEncryptionCertificateHashList(ENCRYPTION_CERTIFICATE_HASH_LIST* Users);

        [DllImport("ADVAPI32.dll", EntryPoint = "EncryptionDisable", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL EncryptionDisable(PCWSTR DirPath, BOOL Disable);

        /// <summary>
        /// pcbMetadata receives the byte length of the block. The block is released with
        /// FreeEncryptedFileMetadata.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "GetEncryptedFileMetadata", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe uint GetEncryptedFileMetadata(PCWSTR lpFileName, uint* pcbMetadata, byte** ppbMetadata);

        [DllImport("ADVAPI32.dll", EntryPoint = "FreeEncryptedFileMetadata", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe void FreeEncryptedFileMetadata(byte* pbMetadata);

        [DllImport("ADVAPI32.dll", EntryPoint = "EncryptFileW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL EncryptFile(PCWSTR lpFileName);

        /// <summary>
        /// dwReserved must be zero.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "DecryptFileW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL DecryptFile(PCWSTR lpFileName, uint dwReserved);

        [DllImport("ADVAPI32.dll", EntryPoint = "FileEncryptionStatusW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL FileEncryptionStatus(PCWSTR lpFileName, uint* lpStatus);

        /// <summary>
        /// The context written to pvContext is closed with CloseEncryptedFileRaw. The uint result
        /// is the error code.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "OpenEncryptedFileRawW", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe uint OpenEncryptedFileRaw(PCWSTR lpFileName, uint ulFlags, void** pvContext);

        [DllImport("ADVAPI32.dll", EntryPoint = "OperationStart", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL OperationStart(OPERATION_START_PARAMETERS* OperationStartParams);

        /// <summary>
        /// This closes an operation begun by OperationStart with the same operation id.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "OperationEnd", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL OperationEnd(OPERATION_END_PARAMETERS* OperationEndParams);

        /// <summary>
        /// A true return only means the check ran. Whether access was granted is in AccessStatus.
        /// ClientToken must be an impersonation token. PrivilegeSetLength is a byte count passed in
        /// and out: a buffer that is too small fails and reports the size needed.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "AccessCheck", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL AccessCheck(PSECURITY_DESCRIPTOR pSecurityDescriptor, HANDLE ClientToken, uint DesiredAccess, GENERIC_MAPPING* GenericMapping, PRIVILEGE_SET* PrivilegeSet, uint* PrivilegeSetLength, uint* GrantedAccess, BOOL* AccessStatus);

        [DllImport("ADVAPI32.dll", EntryPoint = "AccessCheckAndAuditAlarmW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL AccessCheckAndAuditAlarm(PCWSTR SubsystemName, void* HandleId, PWSTR ObjectTypeName, PWSTR ObjectName, PSECURITY_DESCRIPTOR SecurityDescriptor, uint DesiredAccess, GENERIC_MAPPING* GenericMapping, BOOL ObjectCreation, uint* GrantedAccess, BOOL* AccessStatus, BOOL* pfGenerateOnClose);

        [DllImport("ADVAPI32.dll", EntryPoint = "AccessCheckByType", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL AccessCheckByType(PSECURITY_DESCRIPTOR pSecurityDescriptor, PSID PrincipalSelfSid, HANDLE ClientToken, uint DesiredAccess, OBJECT_TYPE_LIST* ObjectTypeList, uint ObjectTypeListLength, GENERIC_MAPPING* GenericMapping, PRIVILEGE_SET* PrivilegeSet, uint* PrivilegeSetLength, uint* GrantedAccess, BOOL* AccessStatus);

        /// <summary>
        /// Results are reported per object type. GrantedAccessList and AccessStatusList must each
        /// hold ObjectTypeListLength entries.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "AccessCheckByTypeResultList", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL AccessCheckByTypeResultList(PSECURITY_DESCRIPTOR pSecurityDescriptor, PSID PrincipalSelfSid, HANDLE ClientToken, uint DesiredAccess, OBJECT_TYPE_LIST* ObjectTypeList, uint ObjectTypeListLength, GENERIC_MAPPING* GenericMapping, PRIVILEGE_SET* PrivilegeSet, uint* PrivilegeSetLength, uint* GrantedAccessList, uint* AccessStatusList);

        [DllImport("ADVAPI32.dll", EntryPoint = "AccessCheckByTypeAndAuditAlarmW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL AccessCheckByTypeAndAuditAlarm(PCWSTR SubsystemName, void* HandleId, PCWSTR ObjectTypeName, PCWSTR ObjectName, PSECURITY_DESCRIPTOR SecurityDescriptor, PSID PrincipalSelfSid, uint DesiredAccess, AUDIT_EVENT_TYPE AuditType, uint Flags, OBJECT_TYPE_LIST* ObjectTypeList, uint ObjectTypeListLength, GENERIC_MAPPING* GenericMapping, BOOL ObjectCreation, uint* GrantedAccess, BOOL* AccessStatus, BOOL* pfGenerateOnClose);

        /// <summary>
        /// The per-object-type result arrays must each hold ObjectTypeListLength entries.
        /// pfGenerateOnClose must later be passed to ObjectCloseAuditAlarm with the same HandleId.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "AccessCheckByTypeResultListAndAuditAlarmW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL AccessCheckByTypeResultListAndAuditAlarm(PCWSTR SubsystemName, void* HandleId, PCWSTR ObjectTypeName, PCWSTR ObjectName, PSECURITY_DESCRIPTOR SecurityDescriptor, PSID PrincipalSelfSid, uint DesiredAccess, AUDIT_EVENT_TYPE AuditType, uint Flags, OBJECT_TYPE_LIST* ObjectTypeList, uint ObjectTypeListLength, GENERIC_MAPPING* GenericMapping, BOOL ObjectCreation, uint* GrantedAccessList, uint* AccessStatusList, BOOL* pfGenerateOnClose);

        [DllImport("ADVAPI32.dll", EntryPoint = "AccessCheckByTypeResultListAndAuditAlarmByHandleW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL AccessCheckByTypeResultListAndAuditAlarmByHandle(PCWSTR SubsystemName, void* HandleId, HANDLE ClientToken, PCWSTR ObjectTypeName, PCWSTR ObjectName, PSECURITY_DESCRIPTOR SecurityDescriptor, PSID PrincipalSelfSid, uint DesiredAccess, AUDIT_EVENT_TYPE AuditType, uint Flags, OBJECT_TYPE_LIST* ObjectTypeList, uint ObjectTypeListLength, GENERIC_MAPPING* GenericMapping, BOOL ObjectCreation, uint* GrantedAccessList, uint* AccessStatusList, BOOL* pfGenerateOnClose);

        /// <summary>
        /// When the ACL has no room, this fails with ERROR_ALLOCATED_SPACE_EXCEEDED. The ACL is
        /// never grown.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "AddAccessAllowedAce", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL AddAccessAllowedAce(ACL* pAcl, ACE_REVISION dwAceRevision, uint AccessMask, PSID pSid);

        [DllImport("ADVAPI32.dll", EntryPoint = "AddAccessAllowedAceEx", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL AddAccessAllowedAceEx(ACL* pAcl, ACE_REVISION dwAceRevision, ACE_FLAGS AceFlags, uint AccessMask, PSID pSid);

        [DllImport("ADVAPI32.dll", EntryPoint = "AddAccessDeniedAce", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL AddAccessDeniedAce(ACL* pAcl, ACE_REVISION dwAceRevision, uint AccessMask, PSID pSid);

        [DllImport("ADVAPI32.dll", EntryPoint = "AddAccessDeniedAceEx", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL AddAccessDeniedAceEx(ACL* pAcl, ACE_REVISION dwAceRevision, ACE_FLAGS AceFlags, uint AccessMask, PSID pSid);

        /// <summary>
        /// A dwStartingAceIndex of zero inserts at the front, and MAXDWORD appends. nAceListLength
        /// is the byte length of pAceList.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "AddAce", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL AddAce(ACL* pAcl, ACE_REVISION dwAceRevision, uint dwStartingAceIndex, void* pAceList, uint nAceListLength);

        [DllImport("ADVAPI32.dll", EntryPoint = "AddAuditAccessAce", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL AddAuditAccessAce(ACL* pAcl, ACE_REVISION dwAceRevision, uint dwAccessMask, PSID pSid, BOOL bAuditSuccess, BOOL bAuditFailure);

        [DllImport("ADVAPI32.dll", EntryPoint = "AddAuditAccessAceEx", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL AddAuditAccessAceEx(ACL* pAcl, ACE_REVISION dwAceRevision, ACE_FLAGS AceFlags, uint dwAccessMask, PSID pSid, BOOL bAuditSuccess, BOOL bAuditFailure);

        [DllImport("ADVAPI32.dll", EntryPoint = "AddMandatoryAce", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL AddMandatoryAce(ACL* pAcl, ACE_REVISION dwAceRevision, ACE_FLAGS AceFlags, uint MandatoryPolicy, PSID pLabelSid);

        /// <summary>
        /// BufferLength is the byte size of PreviousState. With ResetToDefault true, NewState is
        /// ignored.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "AdjustTokenGroups", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL AdjustTokenGroups(HANDLE TokenHandle, BOOL ResetToDefault, TOKEN_GROUPS* NewState, uint BufferLength, TOKEN_GROUPS* PreviousState, uint* ReturnLength);

        /// <summary>
        /// pdwBufferLength is a byte count passed in and out. A buffer that is too small fails with
        /// ERROR_INSUFFICIENT_BUFFER and receives the size.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "MakeSelfRelativeSD", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL MakeSelfRelativeSD(PSECURITY_DESCRIPTOR pAbsoluteSecurityDescriptor, PSECURITY_DESCRIPTOR pSelfRelativeSecurityDescriptor, uint* pdwBufferLength);

        /// <summary>
        /// AccessMask is rewritten in place: generic bits are replaced by the rights listed in
        /// GenericMapping.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "MapGenericMask", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe void MapGenericMask(uint* AccessMask, GENERIC_MAPPING* GenericMapping);

        [DllImport("ADVAPI32.dll", EntryPoint = "ObjectCloseAuditAlarmW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL ObjectCloseAuditAlarm(PCWSTR SubsystemName, void* HandleId, BOOL GenerateOnClose);

        [DllImport("ADVAPI32.dll", EntryPoint = "ObjectDeleteAuditAlarmW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL ObjectDeleteAuditAlarm(PCWSTR SubsystemName, void* HandleId, BOOL GenerateOnClose);

        [DllImport("ADVAPI32.dll", EntryPoint = "ObjectOpenAuditAlarmW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL ObjectOpenAuditAlarm(PCWSTR SubsystemName, void* HandleId, PWSTR ObjectTypeName, PWSTR ObjectName, PSECURITY_DESCRIPTOR pSecurityDescriptor, HANDLE ClientToken, uint DesiredAccess, uint GrantedAccess, PRIVILEGE_SET* Privileges, BOOL ObjectCreation, BOOL AccessGranted, BOOL* GenerateOnClose);

        [DllImport("ADVAPI32.dll", EntryPoint = "ObjectPrivilegeAuditAlarmW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL ObjectPrivilegeAuditAlarm(PCWSTR SubsystemName, void* HandleId, HANDLE ClientToken, uint DesiredAccess, PRIVILEGE_SET* Privileges, BOOL AccessGranted);

        /// <summary>
        /// A true return only means the check ran. pfResult says whether every privilege in
        /// RequiredPrivileges is held.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "PrivilegeCheck", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL PrivilegeCheck(HANDLE ClientToken, PRIVILEGE_SET* RequiredPrivileges, BOOL* pfResult);

        [DllImport("ADVAPI32.dll", EntryPoint = "PrivilegedServiceAuditAlarmW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL PrivilegedServiceAuditAlarm(PCWSTR SubsystemName, PCWSTR ServiceName, HANDLE ClientToken, PRIVILEGE_SET* Privileges, BOOL AccessGranted);

        [DllImport("ADVAPI32.dll", EntryPoint = "QuerySecurityAccessMask", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe void QuerySecurityAccessMask(OBJECT_SECURITY_INFORMATION SecurityInformation, uint* DesiredAccess);

        [DllImport("ADVAPI32.dll", EntryPoint = "SetAclInformation", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetAclInformation(ACL* pAcl, void* pAclInformation, uint nAclInformationLength, ACL_INFORMATION_CLASS dwAclInformationClass);

        [DllImport("ADVAPI32.dll", EntryPoint = "SetFileSecurityW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetFileSecurity(PCWSTR lpFileName, OBJECT_SECURITY_INFORMATION SecurityInformation, PSECURITY_DESCRIPTOR pSecurityDescriptor);

        [DllImport("ADVAPI32.dll", EntryPoint = "SetKernelObjectSecurity", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetKernelObjectSecurity(HANDLE Handle, OBJECT_SECURITY_INFORMATION SecurityInformation, PSECURITY_DESCRIPTOR SecurityDescriptor);

        /// <summary>
        /// The descriptor may be reallocated and the pointer replaced, so the old value must not be
        /// used afterwards. It must come from CreatePrivateObjectSecurity.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "SetPrivateObjectSecurity", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetPrivateObjectSecurity(OBJECT_SECURITY_INFORMATION SecurityInformation, PSECURITY_DESCRIPTOR ModificationDescriptor, PSECURITY_DESCRIPTOR* ObjectsSecurityDescriptor, GENERIC_MAPPING* GenericMapping, HANDLE Token);

        [DllImport("ADVAPI32.dll", EntryPoint = "SetPrivateObjectSecurityEx", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetPrivateObjectSecurityEx(OBJECT_SECURITY_INFORMATION SecurityInformation, PSECURITY_DESCRIPTOR ModificationDescriptor, PSECURITY_DESCRIPTOR* ObjectsSecurityDescriptor, SECURITY_AUTO_INHERIT_FLAGS AutoInheritFlags, GENERIC_MAPPING* GenericMapping, HANDLE Token);

        [DllImport("ADVAPI32.dll", EntryPoint = "SetSecurityAccessMask", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe void SetSecurityAccessMask(OBJECT_SECURITY_INFORMATION SecurityInformation, uint* DesiredAccess);

        /// <summary>
        /// As with the owner, only the pointer to pGroup is stored, so the group SID must outlive
        /// the descriptor.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "SetSecurityDescriptorGroup", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetSecurityDescriptorGroup(PSECURITY_DESCRIPTOR pSecurityDescriptor, PSID pGroup, BOOL bGroupDefaulted);

        /// <summary>
        /// In an absolute descriptor only the pointer to pOwner is stored, not a copy of the SID.
        /// The SID must therefore outlive every use of the descriptor, including a later
        /// MakeSelfRelativeSD.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "SetSecurityDescriptorOwner", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetSecurityDescriptorOwner(PSECURITY_DESCRIPTOR pSecurityDescriptor, PSID pOwner, BOOL bOwnerDefaulted);

        [DllImport("ADVAPI32.dll", EntryPoint = "SetTokenInformation", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetTokenInformation(HANDLE TokenHandle, TOKEN_INFORMATION_CLASS TokenInformationClass, void* TokenInformation, uint TokenInformationLength);

        [DllImport("ADVAPI32.dll", EntryPoint = "AddConditionalAce", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL AddConditionalAce(ACL* pAcl, ACE_REVISION dwAceRevision, ACE_FLAGS AceFlags, byte AceType, uint AccessMask, PSID pSid, PWSTR ConditionStr, uint* ReturnLength);

        /// <summary>
        /// cchName and cchReferencedDomainName count characters and are passed in and out. A buffer
        /// that is too small fails with ERROR_INSUFFICIENT_BUFFER, and both receive the sizes
        /// needed.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "LookupAccountSidW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL LookupAccountSid(PCWSTR lpSystemName, PSID Sid, PWSTR Name, uint* cchName, PWSTR ReferencedDomainName, uint* cchReferencedDomainName, SID_NAME_USE* peUse);

        /// <summary>
        /// cbSid counts bytes, but cchReferencedDomainName counts characters. A buffer that is too
        /// small fails and reports the sizes needed.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "LookupAccountNameW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL LookupAccountName(PCWSTR lpSystemName, PCWSTR lpAccountName, PSID Sid, uint* cbSid, PWSTR ReferencedDomainName, uint* cchReferencedDomainName, SID_NAME_USE* peUse);

        [DllImport("ADVAPI32.dll", EntryPoint = "LookupPrivilegeValueW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL LookupPrivilegeValue(PCWSTR lpSystemName, PCWSTR lpName, LUID* lpLuid);

        [DllImport("ADVAPI32.dll", EntryPoint = "LookupPrivilegeNameW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL LookupPrivilegeName(PCWSTR lpSystemName, LUID* lpLuid, PWSTR lpName, uint* cchName);

        [DllImport("ADVAPI32.dll", EntryPoint = "LookupPrivilegeDisplayNameW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL LookupPrivilegeDisplayName(PCWSTR lpSystemName, PCWSTR lpName, PWSTR lpDisplayName, uint* cchDisplayName, uint* lpLanguageId);

        /// <summary>
        /// The token written to phToken belongs to the caller and is closed with CloseHandle.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "LogonUserW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL LogonUser(PCWSTR lpszUsername, PCWSTR lpszDomain, PCWSTR lpszPassword, LOGON32_LOGON dwLogonType, LOGON32_PROVIDER dwLogonProvider, HANDLE* phToken);

        /// <summary>
        /// The token is closed with CloseHandle. ppProfileBuffer is released with
        /// LsaFreeReturnBuffer, and pdwProfileLength gives its size in bytes.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "LogonUserExW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL LogonUserEx(PCWSTR lpszUsername, PCWSTR lpszDomain, PCWSTR lpszPassword, LOGON32_LOGON dwLogonType, LOGON32_PROVIDER dwLogonProvider, HANDLE* phToken, PSID* ppLogonSid, void** ppProfileBuffer, uint* pdwProfileLength, QUOTA_LIMITS* pQuotaLimits);

        /// <summary>
        /// Crypto handles are nuint because they are pointer-sized: 4 bytes in a 32-bit process and
        /// 8 in a 64-bit one. The context lives until CryptReleaseContext.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "CryptAcquireContextW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL CryptAcquireContext(nuint* phProv, PCWSTR szContainer, PCWSTR szProvider, uint dwProvType, uint dwFlags);

        /// <summary>
        /// The upper 16 bits of dwFlags carry the key length in bits, ORed with the other flags.
        /// For a 2048-bit key that is 2048 &lt;&lt; 16 = 0x08000000. Zero there takes the
        /// provider's default length.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "CryptGenKey", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL CryptGenKey(nuint hProv, ALG_ID Algid, CRYPT_KEY_FLAGS dwFlags, nuint* phKey);

        /// <summary>
        /// The key length goes in the upper 16 bits of dwFlags. A 128-bit key is 128 &lt;&lt; 16 =
        /// 0x00800000.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "CryptDeriveKey", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL CryptDeriveKey(nuint hProv, ALG_ID Algid, nuint hBaseData, uint dwFlags, nuint* phKey);

        [DllImport("ADVAPI32.dll", EntryPoint = "CryptSetKeyParam", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL CryptSetKeyParam(nuint hKey, CRYPT_KEY_PARAM_ID dwParam, byte* pbData, uint dwFlags);

        [DllImport("ADVAPI32.dll", EntryPoint = "CryptGetKeyParam", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL CryptGetKeyParam(nuint hKey, CRYPT_KEY_PARAM_ID dwParam, byte* pbData, uint* pdwDataLen, uint dwFlags);

        [DllImport("ADVAPI32.dll", EntryPoint = "CryptSetHashParam", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL CryptSetHashParam(nuint hHash, CRYPT_SET_HASH_PARAM dwParam, byte* pbData, uint dwFlags);

        [DllImport("ADVAPI32.dll", EntryPoint = "CryptGetHashParam", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL CryptGetHashParam(nuint hHash, uint dwParam, byte* pbData, uint* pdwDataLen, uint dwFlags);

        [DllImport("ADVAPI32.dll", EntryPoint = "CryptSetProvParam", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL CryptSetProvParam(nuint hProv, CRYPT_SET_PROV_PARAM_ID dwParam, byte* pbData, uint dwFlags);

        [DllImport("ADVAPI32.dll", EntryPoint = "CryptGetProvParam", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL CryptGetProvParam(nuint hProv, uint dwParam, byte* pbData, uint* pdwDataLen, uint dwFlags);

        /// <summary>
        /// Fills exactly dwLen bytes of pbBuffer.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "CryptGenRandom", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL CryptGenRandom(nuint hProv, uint dwLen, byte* pbBuffer);

        [DllImport("ADVAPI32.dll", EntryPoint = "CryptGetUserKey", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL CryptGetUserKey(nuint hProv, uint dwKeySpec, nuint* phUserKey);

        /// <summary>
        /// With pbData null, only the required size is written to pdwDataLen.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "CryptExportKey", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL CryptExportKey(nuint hKey, nuint hExpKey, uint dwBlobType, CRYPT_KEY_FLAGS dwFlags, byte* pbData, uint* pdwDataLen);

        [DllImport("ADVAPI32.dll", EntryPoint = "CryptImportKey", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL CryptImportKey(nuint hProv, byte* pbData, uint dwDataLen, nuint hPubKey, CRYPT_KEY_FLAGS dwFlags, nuint* phKey);

        /// <summary>
        /// pdwDataLen goes in as the plaintext length and comes back as the ciphertext length.
        /// dwBufLen is the capacity of pbData. With Final set, a block cipher pads, so the buffer
        /// must be larger than the input: 13 bytes under an 8-byte block come back as 16.
        /// Encryption happens in place.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "CryptEncrypt", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL CryptEncrypt(nuint hKey, nuint hHash, BOOL Final, uint dwFlags, byte* pbData, uint* pdwDataLen, uint dwBufLen);

        /// <summary>
        /// Decryption happens in place. With Final set, the padding is stripped and pdwDataLen
        /// shrinks, for example from 16 back to 13.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "CryptDecrypt", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL CryptDecrypt(nuint hKey, nuint hHash, BOOL Final, uint dwFlags, byte* pbData, uint* pdwDataLen);

        [DllImport("ADVAPI32.dll", EntryPoint = "CryptCreateHash", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL CryptCreateHash(nuint hProv, ALG_ID Algid, nuint hKey, uint dwFlags, nuint* phHash);

        [DllImport("ADVAPI32.dll", EntryPoint = "CryptHashData", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL CryptHashData(nuint hHash, byte* pbData, uint dwDataLen, uint dwFlags);

        /// <summary>
        /// With pbSignature null, only the required length is written. szDescription should be
        /// null.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "CryptSignHashW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL CryptSignHash(nuint hHash, uint dwKeySpec, PCWSTR szDescription, uint dwFlags, byte* pbSignature, uint* pdwSigLen);

        [DllImport("ADVAPI32.dll", EntryPoint = "CryptVerifySignatureW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL CryptVerifySignature(nuint hHash, byte* pbSignature, uint dwSigLen, nuint hPubKey, PCWSTR szDescription, uint dwFlags);

        [DllImport("ADVAPI32.dll", EntryPoint = "CryptSetProviderW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL CryptSetProvider(PCWSTR pszProvName, uint dwProvType);

        [DllImport("ADVAPI32.dll", EntryPoint = "CryptSetProviderExW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL CryptSetProviderEx(PCWSTR pszProvName, uint dwProvType, void* pdwReserved, uint dwFlags);

        /// <summary>
        /// pcbProvName counts bytes, not characters.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "CryptGetDefaultProviderW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL CryptGetDefaultProvider(uint dwProvType, void* pdwReserved, uint dwFlags, PWSTR pszProvName, uint* pcbProvName);

        /// <summary>
        /// Enumerate with dwIndex from zero until ERROR_NO_MORE_ITEMS.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "CryptEnumProviderTypesW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL CryptEnumProviderTypes(uint dwIndex, void* pdwReserved, uint dwFlags, uint* pdwProvType, PWSTR szTypeName, uint* pcbTypeName);

        /// <summary>
        /// Call with dwIndex from zero upward until ERROR_NO_MORE_ITEMS. pdwReserved must be null
        /// and dwFlags zero.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "CryptEnumProvidersW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL CryptEnumProviders(uint dwIndex, void* pdwReserved, uint dwFlags, uint* pdwProvType, PWSTR szProvName, uint* pcbProvName);

        /// <summary>
        /// This raises the reference count on hProv, so each call needs its own
        /// CryptReleaseContext. pdwReserved must be null and dwFlags zero.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "CryptContextAddRef", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL CryptContextAddRef(nuint hProv, void* pdwReserved, uint dwFlags);

        /// <summary>
        /// The result is an NTSTATUS, not a Win32 error; LsaNtStatusToWinError converts it.
        /// PrivateData is freed with LsaFreeMemory.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "LsaRetrievePrivateData", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe NTSTATUS LsaRetrievePrivateData(LSA_HANDLE PolicyHandle, LSA_UNICODE_STRING* KeyName, LSA_UNICODE_STRING** PrivateData);

        /// <summary>
        /// ForestTrustInfo is freed with LsaFreeMemory.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "LsaQueryForestTrustInformation2", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe NTSTATUS LsaQueryForestTrustInformation2(LSA_HANDLE PolicyHandle, LSA_UNICODE_STRING* TrustedDomainName, LSA_FOREST_TRUST_RECORD_TYPE HighestRecordType, LSA_FOREST_TRUST_INFORMATION2** ForestTrustInfo);

        /// <summary>
        /// With CheckOnly true, collisions are reported without storing anything. CollisionInfo is
        /// freed with LsaFreeMemory.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "LsaSetForestTrustInformation2", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe NTSTATUS LsaSetForestTrustInformation2(LSA_HANDLE PolicyHandle, LSA_UNICODE_STRING* TrustedDomainName, LSA_FOREST_TRUST_RECORD_TYPE HighestRecordType, LSA_FOREST_TRUST_INFORMATION2* ForestTrustInfo, BOOLEAN CheckOnly, LSA_FOREST_TRUST_COLLISION_INFORMATION** CollisionInfo);

        /// <summary>
        /// pAuditPolicy holds dwPolicyCount entries. The result is a one-byte BOOLEAN.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "AuditSetSystemPolicy", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOLEAN AuditSetSystemPolicy(AUDIT_POLICY_INFORMATION* pAuditPolicy, uint dwPolicyCount);

        [DllImport("ADVAPI32.dll", EntryPoint = "AuditSetPerUserPolicy", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOLEAN AuditSetPerUserPolicy(PSID pSid, AUDIT_POLICY_INFORMATION* pAuditPolicy, uint dwPolicyCount);

        /// <summary>
        /// BOOLEAN is one byte, unlike the four-byte BOOL. pSubCategoryGuids holds dwPolicyCount
        /// entries, and the returned policies are freed with AuditFree.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "AuditQuerySystemPolicy", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOLEAN AuditQuerySystemPolicy(Guid* pSubCategoryGuids, uint dwPolicyCount, AUDIT_POLICY_INFORMATION** ppAuditPolicy);

        [DllImport("ADVAPI32.dll", EntryPoint = "AuditQueryPerUserPolicy", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOLEAN AuditQueryPerUserPolicy(PSID pSid, Guid* pSubCategoryGuids, uint dwPolicyCount, AUDIT_POLICY_INFORMATION** ppAuditPolicy);

        [DllImport("ADVAPI32.dll", EntryPoint = "AuditEnumeratePerUserPolicy", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOLEAN AuditEnumeratePerUserPolicy(POLICY_AUDIT_SID_ARRAY** ppAuditSidArray);

        [DllImport("ADVAPI32.dll", EntryPoint = "AuditComputeEffectivePolicyBySid", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOLEAN AuditComputeEffectivePolicyBySid(PSID pSid, Guid* pSubCategoryGuids, uint dwPolicyCount, AUDIT_POLICY_INFORMATION** ppAuditPolicy);

        [DllImport("ADVAPI32.dll", EntryPoint = "AuditComputeEffectivePolicyByToken", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOLEAN AuditComputeEffectivePolicyByToken(HANDLE hTokenHandle, Guid* pSubCategoryGuids, uint dwPolicyCount, AUDIT_POLICY_INFORMATION** ppAuditPolicy);

        [DllImport("ADVAPI32.dll", EntryPoint = "AuditEnumerateCategories", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOLEAN AuditEnumerateCategories(Guid** ppAuditCategoriesArray, uint* pdwCountReturned);

        /// <summary>
        /// The category name is freed with AuditFree.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "AuditLookupCategoryNameW", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOLEAN AuditLookupCategoryName(Guid* pAuditCategoryGuid, PWSTR* ppszCategoryName);

        [DllImport("ADVAPI32.dll", EntryPoint = "AuditLookupSubCategoryNameW", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOLEAN AuditLookupSubCategoryName(Guid* pAuditSubCategoryGuid, PWSTR* ppszSubCategoryName);

        [DllImport("ADVAPI32.dll", EntryPoint = "AuditLookupCategoryIdFromCategoryGuid", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOLEAN AuditLookupCategoryIdFromCategoryGuid(Guid* pAuditCategoryGuid, POLICY_AUDIT_EVENT_TYPE* pAuditCategoryId);

        [DllImport("ADVAPI32.dll", EntryPoint = "AuditLookupCategoryGuidFromCategoryId", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOLEAN AuditLookupCategoryGuidFromCategoryId(POLICY_AUDIT_EVENT_TYPE AuditCategoryId, Guid* pAuditCategoryGuid);

        [DllImport("ADVAPI32.dll", EntryPoint = "AuditQuerySecurity", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOLEAN AuditQuerySecurity(OBJECT_SECURITY_INFORMATION SecurityInformation, PSECURITY_DESCRIPTOR* ppSecurityDescriptor);

        [DllImport("ADVAPI32.dll", EntryPoint = "AuditQueryGlobalSaclW", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOLEAN AuditQueryGlobalSacl(PCWSTR ObjectTypeName, ACL** ppAcl);

        [DllImport("ADVAPI32.dll", EntryPoint = "SaferGetPolicyInformation", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SaferGetPolicyInformation(uint dwScopeId, SAFER_POLICY_INFO_CLASS SaferPolicyInfoClass, uint InfoBufferSize, void* InfoBuffer, uint* InfoBufferRetSize, void* lpReserved);

        [DllImport("ADVAPI32.dll", EntryPoint = "SaferSetPolicyInformation", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SaferSetPolicyInformation(uint dwScopeId, SAFER_POLICY_INFO_CLASS SaferPolicyInfoClass, uint InfoBufferSize, void* InfoBuffer, void* lpReserved);

        /// <summary>
        /// The level written to pLevelHandle is closed with SaferCloseLevel.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "SaferCreateLevel", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SaferCreateLevel(uint dwScopeId, uint dwLevelId, uint OpenFlags, SAFER_LEVEL_HANDLE* pLevelHandle, void* lpReserved);

        [DllImport("ADVAPI32.dll", EntryPoint = "SaferIdentifyLevel", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SaferIdentifyLevel(uint dwNumProperties, SAFER_CODE_PROPERTIES_V2* pCodeProperties, SAFER_LEVEL_HANDLE* pLevelHandle, void* lpReserved);

        /// <summary>
        /// The token written to OutAccessToken belongs to the caller and is closed with
        /// CloseHandle.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "SaferComputeTokenFromLevel", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SaferComputeTokenFromLevel(SAFER_LEVEL_HANDLE LevelHandle, HANDLE InAccessToken, HANDLE* OutAccessToken, SAFER_COMPUTE_TOKEN_FROM_LEVEL_FLAGS dwFlags, void* lpReserved);

        [DllImport("ADVAPI32.dll", EntryPoint = "SaferGetLevelInformation", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SaferGetLevelInformation(SAFER_LEVEL_HANDLE LevelHandle, SAFER_OBJECT_INFO_CLASS dwInfoType, void* lpQueryBuffer, uint dwInBufferSize, uint* lpdwOutBufferSize);

        [DllImport("ADVAPI32.dll", EntryPoint = "SaferRecordEventLogEntry", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SaferRecordEventLogEntry(SAFER_LEVEL_HANDLE hLevel, PCWSTR szTargetPath, void* lpReserved);

        [DllImport("ADVAPI32.dll", EntryPoint = "SaferiIsExecutableFileType", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SaferiIsExecutableFileType(PCWSTR szFullPathname, BOOLEAN bFromShellExecute);

        /// <summary>
        /// The entries are freed with LocalFree. The count may be zero for an empty ACL.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "GetExplicitEntriesFromAclW", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe WIN32_ERROR GetExplicitEntriesFromAcl(ACL* pacl, uint* pcCountOfExplicitEntries, EXPLICIT_ACCESS_W** pListOfExplicitEntries);

        [DllImport("ADVAPI32.dll", EntryPoint = "GetEffectiveRightsFromAclW", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe WIN32_ERROR GetEffectiveRightsFromAcl(ACL* pacl, TRUSTEE_W* pTrustee, uint* pAccessRights);

        [DllImport("ADVAPI32.dll", EntryPoint = "GetAuditedPermissionsFromAclW", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe WIN32_ERROR GetAuditedPermissionsFromAcl(ACL* pacl, TRUSTEE_W* pTrustee, uint* pSuccessfulAuditedRights, uint* pFailedAuditRights);

        /// <summary>
        /// The owner, group and ACL pointers that come back point into the single block returned
        /// through ppSecurityDescriptor. Freeing that block with LocalFree invalidates all of them,
        /// so copy what is needed first. A nonzero WIN32_ERROR is the error itself.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "GetNamedSecurityInfoW", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe WIN32_ERROR GetNamedSecurityInfo(PCWSTR pObjectName, SE_OBJECT_TYPE ObjectType, OBJECT_SECURITY_INFORMATION SecurityInfo, PSID* ppsidOwner, PSID* ppsidGroup, ACL** ppDacl, ACL** ppSacl, PSECURITY_DESCRIPTOR* ppSecurityDescriptor);

        /// <summary>
        /// The same single-block rule as GetNamedSecurityInfo applies: the SID and ACL outputs live
        /// inside ppSecurityDescriptor and die with it.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "GetSecurityInfo", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe WIN32_ERROR GetSecurityInfo(HANDLE handle, SE_OBJECT_TYPE ObjectType, OBJECT_SECURITY_INFORMATION SecurityInfo, PSID* ppsidOwner, PSID* ppsidGroup, ACL** ppDacl, ACL** ppSacl, PSECURITY_DESCRIPTOR* ppSecurityDescriptor);

        /// <summary>
        /// Each list and trustee written here is freed with LocalFree.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "LookupSecurityDescriptorPartsW", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe WIN32_ERROR LookupSecurityDescriptorParts(TRUSTEE_W** ppOwner, TRUSTEE_W** ppGroup, uint* pcCountOfAccessEntries, EXPLICIT_ACCESS_W** ppListOfAccessEntries, uint* pcCountOfAuditEntries, EXPLICIT_ACCESS_W** ppListOfAuditEntries, PSECURITY_DESCRIPTOR pSD);

        /// <summary>
        /// pTrusteeName ends up inside the embedded trustee as a pointer, not a copy, and must
        /// outlive pExplicitAccess.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "BuildExplicitAccessWithNameW", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe void BuildExplicitAccessWithName(EXPLICIT_ACCESS_W* pExplicitAccess, PWSTR pTrusteeName, uint AccessPermissions, ACCESS_MODE AccessMode, ACE_FLAGS Inheritance);

        /// <summary>
        /// pName is stored in the trustee without being copied, so the string must stay pinned and
        /// alive while the trustee is used.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "BuildTrusteeWithNameW", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe void BuildTrusteeWithName(TRUSTEE_W* pTrustee, PWSTR pName);

        /// <summary>
        /// pSid is stored in the trustee without being copied, so the SID must outlive the
        /// TRUSTEE_W.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "BuildTrusteeWithSidW", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe void BuildTrusteeWithSid(TRUSTEE_W* pTrustee, PSID pSid);

        /// <summary>
        /// The result points into the trustee itself. It must not be freed, and it becomes invalid
        /// together with the trustee.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "GetTrusteeNameW", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe PWSTR GetTrusteeName(TRUSTEE_W* pTrustee);

        [DllImport("ADVAPI32.dll", EntryPoint = "GetTrusteeFormW", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe TRUSTEE_FORM GetTrusteeForm(TRUSTEE_W* pTrustee);

        /// <summary>
        /// StringSid is allocated by the system and freed with LocalFree.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "ConvertSidToStringSidW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL ConvertSidToStringSid(PSID Sid, PWSTR* StringSid);

        /// <summary>
        /// The SID written to Sid is freed with LocalFree, not FreeSid.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "ConvertStringSidToSidW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL ConvertStringSidToSid(PCWSTR StringSid, PSID* Sid);

        /// <summary>
        /// StringSDRevision must be SDDL_REVISION_1. The descriptor comes back self-relative and is
        /// freed with LocalFree. SecurityDescriptorSize may be null.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "ConvertStringSecurityDescriptorToSecurityDescriptorW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL ConvertStringSecurityDescriptorToSecurityDescriptor(PCWSTR StringSecurityDescriptor, uint StringSDRevision, PSECURITY_DESCRIPTOR* SecurityDescriptor, uint* SecurityDescriptorSize);

        /// <summary>
        /// The string written to StringSecurityDescriptor is freed with LocalFree.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "ConvertSecurityDescriptorToStringSecurityDescriptorW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL ConvertSecurityDescriptorToStringSecurityDescriptor(PSECURITY_DESCRIPTOR SecurityDescriptor, uint RequestedStringSDRevision, OBJECT_SECURITY_INFORMATION SecurityInformation, PWSTR* StringSecurityDescriptor, uint* StringSecurityDescriptorLen);

        [DllImport("ADVAPI32.dll", EntryPoint = "CredWriteW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL CredWrite(CREDENTIALW* Credential, uint Flags);

        /// <summary>
        /// The credential is freed with CredFree.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "CredReadW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL CredRead(PCWSTR TargetName, CRED_TYPE Type, uint Flags, CREDENTIALW** Credential);

        /// <summary>
        /// Credential receives an array of Count pointers in one allocation. It is freed with a
        /// single CredFree on the array, not once per element.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "CredEnumerateW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL CredEnumerate(PCWSTR Filter, CRED_ENUMERATE_FLAGS Flags, uint* Count, CREDENTIALW*** Credential);

        /// <summary>
        /// A buffer that is too small fails with ERROR_MORE_DATA, and pcbBytesNeeded gives the size
        /// needed.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "EnumDependentServicesW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL EnumDependentServices(SC_HANDLE hService, ENUM_SERVICE_STATE dwServiceState, ENUM_SERVICE_STATUSW* lpServices, uint cbBufSize, uint* pcbBytesNeeded, uint* lpServicesReturned);

        [DllImport("ADVAPI32.dll", EntryPoint = "EnumServicesStatusW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL EnumServicesStatus(SC_HANDLE hSCManager, ENUM_SERVICE_TYPE dwServiceType, ENUM_SERVICE_STATE dwServiceState, ENUM_SERVICE_STATUSW* lpServices, uint cbBufSize, uint* pcbBytesNeeded, uint* lpServicesReturned, uint* lpResumeHandle);

        /// <summary>
        /// A buffer that is too small fails with ERROR_MORE_DATA. It still holds as many entries as
        /// fit, and pcbBytesNeeded covers the rest. lpResumeHandle starts at zero and carries the
        /// position to the next call.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "EnumServicesStatusExW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL EnumServicesStatusEx(SC_HANDLE hSCManager, SC_ENUM_TYPE InfoLevel, ENUM_SERVICE_TYPE dwServiceType, ENUM_SERVICE_STATE dwServiceState, byte* lpServices, uint cbBufSize, uint* pcbBytesNeeded, uint* lpServicesReturned, uint* lpResumeHandle, PCWSTR pszGroupName);

        [DllImport("ADVAPI32.dll", EntryPoint = "GetServiceKeyNameW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL GetServiceKeyName(SC_HANDLE hSCManager, PCWSTR lpDisplayName, PWSTR lpServiceName, uint* lpcchBuffer);

        [DllImport("ADVAPI32.dll", EntryPoint = "GetServiceDisplayNameW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL GetServiceDisplayName(SC_HANDLE hSCManager, PCWSTR lpServiceName, PWSTR lpDisplayName, uint* lpcchBuffer);

        /// <summary>
        /// The lock is held until UnlockServiceDatabase. A null result means failure, with the
        /// reason in the last error.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "LockServiceDatabase", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe void* LockServiceDatabase(SC_HANDLE hSCManager);

        /// <summary>
        /// A null result means failure. The handle is closed with CloseServiceHandle.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "OpenSCManagerW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe SC_HANDLE OpenSCManager(PCWSTR lpMachineName, PCWSTR lpDatabaseName, uint dwDesiredAccess);

        /// <summary>
        /// A null result means failure. This handle must be closed with CloseServiceHandle
        /// separately from the manager handle it came from.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "OpenServiceW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe SC_HANDLE OpenService(SC_HANDLE hSCManager, PCWSTR lpServiceName, uint dwDesiredAccess);

        /// <summary>
        /// A buffer that is too small fails with ERROR_INSUFFICIENT_BUFFER, and pcbBytesNeeded
        /// gives the size. The string members point into the same buffer, so they die with it.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "QueryServiceConfigW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL QueryServiceConfig(SC_HANDLE hService, QUERY_SERVICE_CONFIGW* lpServiceConfig, uint cbBufSize, uint* pcbBytesNeeded);

        /// <summary>
        /// This is the ANSI variant: strings inside lpBuffer are single-byte, unlike
        /// QueryServiceConfig2W.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "QueryServiceConfig2A", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL QueryServiceConfig2A(SC_HANDLE hService, SERVICE_CONFIG dwInfoLevel, byte* lpBuffer, uint cbBufSize, uint* pcbBytesNeeded);

        [DllImport("ADVAPI32.dll", EntryPoint = "QueryServiceConfig2W", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL QueryServiceConfig2W(SC_HANDLE hService, SERVICE_CONFIG dwInfoLevel, byte* lpBuffer, uint cbBufSize, uint* pcbBytesNeeded);

        [DllImport("ADVAPI32.dll", EntryPoint = "QueryServiceLockStatusW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL QueryServiceLockStatus(SC_HANDLE hSCManager, QUERY_SERVICE_LOCK_STATUSW* lpLockStatus, uint cbBufSize, uint* pcbBytesNeeded);

        [DllImport("ADVAPI32.dll", EntryPoint = "QueryServiceObjectSecurity", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL QueryServiceObjectSecurity(SC_HANDLE hService, uint dwSecurityInformation, PSECURITY_DESCRIPTOR lpSecurityDescriptor, uint cbBufSize, uint* pcbBytesNeeded);

        [DllImport("ADVAPI32.dll", EntryPoint = "QueryServiceStatus", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL QueryServiceStatus(SC_HANDLE hService, SERVICE_STATUS* lpServiceStatus);

        /// <summary>
        /// For SC_STATUS_PROCESS_INFO, lpBuffer must hold at least a SERVICE_STATUS_PROCESS.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "QueryServiceStatusEx", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL QueryServiceStatusEx(SC_HANDLE hService, SC_STATUS_TYPE InfoLevel, byte* lpBuffer, uint cbBufSize, uint* pcbBytesNeeded);

        /// <summary>
        /// The service control manager keeps lpHandlerProc for the life of the service, so the
        /// delegate must stay referenced as long as the service runs. A zero handle means failure,
        /// with the reason in the last error.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "RegisterServiceCtrlHandlerW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe SERVICE_STATUS_HANDLE RegisterServiceCtrlHandler(PCWSTR lpServiceName, LPHANDLER_FUNCTION lpHandlerProc);

        /// <summary>
        /// The same lifetime rule applies to lpHandlerProc. lpContext is handed back on every
        /// control and must stay valid for as long as the handler can be called.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "RegisterServiceCtrlHandlerExW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe SERVICE_STATUS_HANDLE RegisterServiceCtrlHandlerEx(PCWSTR lpServiceName, LPHANDLER_FUNCTION_EX lpHandlerProc, void* lpContext);

        [DllImport("ADVAPI32.dll", EntryPoint = "SetServiceObjectSecurity", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetServiceObjectSecurity(SC_HANDLE hService, OBJECT_SECURITY_INFORMATION dwSecurityInformation, PSECURITY_DESCRIPTOR lpSecurityDescriptor);

        [DllImport("ADVAPI32.dll", EntryPoint = "SetServiceStatus", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetServiceStatus(SERVICE_STATUS_HANDLE hServiceStatus, SERVICE_STATUS* lpServiceStatus);

        /// <summary>
        /// lpServiceArgVectors holds dwNumServiceArgs strings. Zero with null starts the service
        /// without arguments.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "StartServiceW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL StartService(SC_HANDLE hService, uint dwNumServiceArgs, PCWSTR* lpServiceArgVectors);

        /// <summary>
        /// The service control manager keeps the address of pNotifyBuffer after this call returns
        /// and writes into it when the status changes. The struct must therefore stay alive at a
        /// fixed address until its callback has run or the service handle is closed. The error code
        /// comes back as the return value; the last error is not set here.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "NotifyServiceStatusChangeW", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe uint NotifyServiceStatusChange(SC_HANDLE hService, SERVICE_NOTIFY dwNotifyMask, in SERVICE_NOTIFY_2W pNotifyBuffer);

        [DllImport("ADVAPI32.dll", EntryPoint = "ControlServiceExW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL ControlServiceEx(SC_HANDLE hService, uint dwControl, uint dwInfoLevel, void* pControlParams);

        [DllImport("ADVAPI32.dll", EntryPoint = "QueryServiceDynamicInformation", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL QueryServiceDynamicInformation(SERVICE_STATUS_HANDLE hServiceStatus, uint dwInfoLevel, void** ppDynamicInfo);

        [DllImport("ADVAPI32.dll", EntryPoint = "WaitServiceState", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe uint WaitServiceState(SC_HANDLE hService, uint dwNotify, uint dwTimeout, HANDLE hCancelEvent);

        [DllImport("ADVAPI32.dll", EntryPoint = "ClearEventLogW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL ClearEventLog(HANDLE hEventLog, PCWSTR lpBackupFileName);

        [DllImport("ADVAPI32.dll", EntryPoint = "BackupEventLogW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL BackupEventLog(HANDLE hEventLog, PCWSTR lpBackupFileName);

        [DllImport("ADVAPI32.dll", EntryPoint = "CloseEventLog", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL CloseEventLog(HANDLE hEventLog);

        [DllImport("ADVAPI32.dll", EntryPoint = "DeregisterEventSource", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL DeregisterEventSource(HANDLE hEventLog);

        [DllImport("ADVAPI32.dll", EntryPoint = "NotifyChangeEventLog", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL NotifyChangeEventLog(HANDLE hEventLog, HANDLE hEvent);

        [DllImport("ADVAPI32.dll", EntryPoint = "GetNumberOfEventLogRecords", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL GetNumberOfEventLogRecords(HANDLE hEventLog, uint* NumberOfRecords);

        [DllImport("ADVAPI32.dll", EntryPoint = "GetOldestEventLogRecord", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL GetOldestEventLogRecord(HANDLE hEventLog, uint* OldestRecord);

        /// <summary>
        /// A null result means failure. The handle is closed with CloseEventLog.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "OpenEventLogW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe HANDLE OpenEventLog(PCWSTR lpUNCServerName, PCWSTR lpSourceName);

        /// <summary>
        /// This handle is closed with DeregisterEventSource, not CloseEventLog.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "RegisterEventSourceW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe HANDLE RegisterEventSource(PCWSTR lpUNCServerName, PCWSTR lpSourceName);

        /// <summary>
        /// The handle is closed with CloseEventLog.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "OpenBackupEventLogW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe HANDLE OpenBackupEventLog(PCWSTR lpUNCServerName, PCWSTR lpFileName);

        /// <summary>
        /// On ERROR_INSUFFICIENT_BUFFER, pnMinNumberOfBytesNeeded holds the size of the next
        /// record.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "ReadEventLogW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL ReadEventLog(HANDLE hEventLog, READ_EVENT_LOG_READ_FLAGS dwReadFlags, uint dwRecordOffset, void* lpBuffer, uint nNumberOfBytesToRead, uint* pnBytesRead, uint* pnMinNumberOfBytesNeeded);

        /// <summary>
        /// lpStrings holds wNumStrings entries, and lpRawData holds dwDataSize bytes.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "ReportEventW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL ReportEvent(HANDLE hEventLog, REPORT_EVENT_TYPE wType, ushort wCategory, uint dwEventID, PSID lpUserSid, ushort wNumStrings, uint dwDataSize, PCWSTR* lpStrings, void* lpRawData);

        [DllImport("ADVAPI32.dll", EntryPoint = "GetEventLogInformation", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL GetEventLogInformation(HANDLE hEventLog, uint dwInfoLevel, void* lpBuffer, uint cbBufSize, uint* pcbBytesNeeded);

        [DllImport("ADVAPI32.dll", EntryPoint = "InstallApplication", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe uint InstallApplication(INSTALLDATA* InstallInfo);

        [DllImport("ADVAPI32.dll", EntryPoint = "CommandLineFromMsiDescriptor", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe uint CommandLineFromMsiDescriptor(PWSTR Descriptor, PWSTR CommandLine, uint* CommandLineLength);

        /// <summary>
        /// The result is null when the SID was freed and pSid itself when it was not. It applies
        /// only to SIDs allocated by AllocateAndInitializeSid.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "FreeSid", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe void* FreeSid(PSID pSid);

        /// <summary>
        /// This is the release function for SC_HANDLE. Each handle from OpenSCManager or
        /// OpenService needs its own call.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "CloseServiceHandle", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL CloseServiceHandle(SC_HANDLE hSCObject);

        /// <summary>
        /// This is the release function for HSWDEVICE. It returns nothing, so a failed close cannot
        /// be observed.
        /// </summary>
        [DllImport("CFGMGR32.dll", EntryPoint = "SwDeviceClose", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe void SwDeviceClose(HSWDEVICE hSwDevice);

        /// <summary>
        /// This is the release function for HCMNOTIFICATION. It must not be called from that
        /// notification's own callback. CR_SUCCESS is zero.
        /// </summary>
        [DllImport("CFGMGR32.dll", EntryPoint = "CM_Unregister_Notification", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe CONFIGRET CM_Unregister_Notification(HCMNOTIFICATION NotifyContext);
    }
}
