/*
 * Wraps Win32 functions for encrypted files, access checks, ACL building and token groups in
 * overloads that take managed strings, in/ref/out parameters, spans and SafeHandles, and forwards
 * each call to the pointer-based overload of the same name. The wrappers pin their managed
 * arguments with fixed only for the length of the native call, and cast pinned char* values to
 * PCWSTR. A SafeHandle argument is AddRef'd before its raw value is read and released in a finally
 * block; a null SafeHandle throws ArgumentNullException. The result-list variants reject spans
 * whose lengths differ. Pointers returned by the query calls go back through the matching Free
 * wrappers.
 */
using System;
using System.Runtime.InteropServices;
using Windows.Win32.Foundation;
using Windows.Win32.Security;
using Windows.Win32.Storage.FileSystem;
using Windows.Win32.Storage.OperationRecorder;
using Windows.Win32.System.PasswordManagement;

namespace Windows.Win32
{
    internal static partial class PInvoke
    {
        /// <summary>
        /// Pins the four encrypted password blocks and passes their addresses. ServerName, UserName
        /// and LmPresent are already native-shaped and pass through unchanged. The uint status from
        /// the native call is returned as is.
        /// </summary>
        internal static unsafe uint MSChapSrvChangePassword2(PWSTR ServerName, PWSTR UserName, in SAMPR_ENCRYPTED_USER_PASSWORD NewPasswordEncryptedWithOldNt, in ENCRYPTED_LM_OWF_PASSWORD OldNtOwfPasswordEncryptedWithNewNt, BOOLEAN LmPresent, in SAMPR_ENCRYPTED_USER_PASSWORD NewPasswordEncryptedWithOldLm, in ENCRYPTED_LM_OWF_PASSWORD OldLmOwfPasswordEncryptedWithNewLmOrNt)
        {
            // An in parameter is a reference, so fixed yields the address the caller's reference
            // points to rather than a fresh copy. The pins are released when the block ends, so
            // the native call must not keep these pointers.
            fixed (ENCRYPTED_LM_OWF_PASSWORD* OldLmOwfPasswordEncryptedWithNewLmOrNtLocal = &OldLmOwfPasswordEncryptedWithNewLmOrNt)
            fixed (SAMPR_ENCRYPTED_USER_PASSWORD* NewPasswordEncryptedWithOldLmLocal = &NewPasswordEncryptedWithOldLm)
            fixed (ENCRYPTED_LM_OWF_PASSWORD* OldNtOwfPasswordEncryptedWithNewNtLocal = &OldNtOwfPasswordEncryptedWithNewNt)
            fixed (SAMPR_ENCRYPTED_USER_PASSWORD* NewPasswordEncryptedWithOldNtLocal = &NewPasswordEncryptedWithOldNt)
            {
                // The argument order is NT pair then LM pair, the reverse of the pinning order
                // above. Swapping two of these same-typed pointers would still compile and would
                // hand the wrong buffer to the native side.
                var __result = MSChapSrvChangePassword2(ServerName, UserName, NewPasswordEncryptedWithOldNtLocal, OldNtOwfPasswordEncryptedWithNewNtLocal, LmPresent, NewPasswordEncryptedWithOldLmLocal, OldLmOwfPasswordEncryptedWithNewLmOrNtLocal);
                return __result;
            }
        }

        /// <summary>
        /// Pins the out pointer variable itself, so the native call writes the list address
        /// straight into pUsers. The uint result is a Win32 error code, zero on success. A list
        /// obtained here is released through FreeEncryptionCertificateHashList.
        /// </summary>
        internal static unsafe uint QueryUsersOnEncryptedFile(string lpFileName, out ENCRYPTION_CERTIFICATE_HASH_LIST* pUsers)
        {
            // Under C# rules, fixed on a null string yields a null char*, so a null lpFileName
            // reaches the native call as a null PCWSTR instead of raising a managed exception. The
            // same holds for every string pinned in this class.
            fixed (ENCRYPTION_CERTIFICATE_HASH_LIST** pUsersLocal = &pUsers)
            fixed (char* lpFileNameLocal = lpFileName)
            {
                var __result = QueryUsersOnEncryptedFile((PCWSTR)lpFileNameLocal, pUsersLocal);
                return __result;
            }
        }

        /// <summary>
        /// Same shape as QueryUsersOnEncryptedFile. The native call writes the address of a
        /// recovery-agent hash list into pRecoveryAgents, and that list is freed the same way.
        /// </summary>
        internal static unsafe uint QueryRecoveryAgentsOnEncryptedFile(string lpFileName, out ENCRYPTION_CERTIFICATE_HASH_LIST* pRecoveryAgents)
        {
            fixed (ENCRYPTION_CERTIFICATE_HASH_LIST** pRecoveryAgentsLocal = &pRecoveryAgents)
            fixed (char* lpFileNameLocal = lpFileName)
            {
                var __result = QueryRecoveryAgentsOnEncryptedFile((PCWSTR)lpFileNameLocal, pRecoveryAgentsLocal);
                return __result;
            }
        }

        /// <summary>
        /// The hash list is only read, so it is taken by in and its address is passed through. The
        /// uint result is the native error code.
        /// </summary>
        internal static unsafe uint RemoveUsersFromEncryptedFile(string lpFileName, in ENCRYPTION_CERTIFICATE_HASH_LIST pHashes)
        {
            fixed (ENCRYPTION_CERTIFICATE_HASH_LIST* pHashesLocal = &pHashes)
            fixed (char* lpFileNameLocal = lpFileName)
            {
                var __result = RemoveUsersFromEncryptedFile((PCWSTR)lpFileNameLocal, pHashesLocal);
                return __result;
            }
        }

        /// <summary>
        /// Passes the address of the caller's certificate list together with the pinned file name,
        /// and returns the native error code unchanged.
        /// </summary>
        internal static unsafe uint AddUsersToEncryptedFile(string lpFileName, in ENCRYPTION_CERTIFICATE_LIST pEncryptionCertificates)
        {
            fixed (ENCRYPTION_CERTIFICATE_LIST* pEncryptionCertificatesLocal = &pEncryptionCertificates)
            fixed (char* lpFileNameLocal = lpFileName)
            {
                var __result = AddUsersToEncryptedFile((PCWSTR)lpFileNameLocal, pEncryptionCertificatesLocal);
                return __result;
            }
        }

        /// <summary>
        /// Pass the dereferenced pointer from a query, as in FreeEncryptionCertificateHashList(in
        /// *p). Pinning a reference that already points into native memory gives back p unchanged,
        /// so the native allocation is the one freed. Passing a copied struct instead would hand
        /// the native call a stack address.
        /// </summary>
        internal static unsafe void FreeEncryptionCertificateHashList(in ENCRYPTION_CERTIFICATE_HASH_LIST pUsers)
        {
            fixed (ENCRYPTION_CERTIFICATE_HASH_LIST* pUsersLocal = &pUsers)
            {
                FreeEncryptionCertificateHashList(pUsersLocal);
            }
        }

        /// <summary>
        /// Only the path string needs pinning. Disable passes through, and the BOOL result is
        /// nonzero on success.
        /// </summary>
        internal static unsafe BOOL EncryptionDisable(string DirPath, BOOL Disable)
        {
            fixed (char* DirPathLocal = DirPath)
            {
                var __result = EncryptionDisable((PCWSTR)DirPathLocal, Disable);
                return __result;
            }
        }

        /// <summary>
        /// Pins both out locations so the native call writes the metadata byte count and buffer
        /// address directly into them. For example, pcbMetadata = 120 means ppbMetadata[0] through
        /// ppbMetadata[119] are readable. Release the buffer with FreeEncryptedFileMetadata(in
        /// *ppbMetadata).
        /// </summary>
        internal static unsafe uint GetEncryptedFileMetadata(string lpFileName, out uint pcbMetadata, out byte* ppbMetadata)
        {
            fixed (byte** ppbMetadataLocal = &ppbMetadata)
            fixed (uint* pcbMetadataLocal = &pcbMetadata)
            fixed (char* lpFileNameLocal = lpFileName)
            {
                var __result = GetEncryptedFileMetadata((PCWSTR)lpFileNameLocal, pcbMetadataLocal, ppbMetadataLocal);
                return __result;
            }
        }

        /// <summary>
        /// The same address pass-through as FreeEncryptionCertificateHashList: the in reference
        /// must be the first byte of the buffer from GetEncryptedFileMetadata, so that the pinned
        /// pointer equals the native allocation.
        /// </summary>
        internal static unsafe void FreeEncryptedFileMetadata(in byte pbMetadata)
        {
            fixed (byte* pbMetadataLocal = &pbMetadata)
            {
                FreeEncryptedFileMetadata(pbMetadataLocal);
            }
        }

        /// <summary>
        /// Pins the path and returns the native BOOL unchanged.
        /// </summary>
        internal static unsafe BOOL EncryptFile(string lpFileName)
        {
            fixed (char* lpFileNameLocal = lpFileName)
            {
                var __result = EncryptFile((PCWSTR)lpFileNameLocal);
                return __result;
            }
        }

        /// <summary>
        /// The native reserved argument is fixed at 0, and this overload offers no way to pass
        /// anything else.
        /// </summary>
        internal static unsafe BOOL DecryptFile(string lpFileName)
        {
            fixed (char* lpFileNameLocal = lpFileName)
            {
                var __result = DecryptFile((PCWSTR)lpFileNameLocal, 0);
                return __result;
            }
        }

        /// <summary>
        /// lpStatus is pinned so the native call writes the status code into the caller's variable.
        /// Read it only after the BOOL result reports success.
        /// </summary>
        internal static unsafe BOOL FileEncryptionStatus(string lpFileName, out uint lpStatus)
        {
            fixed (uint* lpStatusLocal = &lpStatus)
            fixed (char* lpFileNameLocal = lpFileName)
            {
                var __result = FileEncryptionStatus((PCWSTR)lpFileNameLocal, lpStatusLocal);
                return __result;
            }
        }

        /// <summary>
        /// ulFlags passes through untouched. The pinned out pointer receives the native context,
        /// which the caller hands to the later raw-file calls for that file.
        /// </summary>
        internal static unsafe uint OpenEncryptedFileRaw(string lpFileName, uint ulFlags, out void* pvContext)
        {
            fixed (void** pvContextLocal = &pvContext)
            fixed (char* lpFileNameLocal = lpFileName)
            {
                var __result = OpenEncryptedFileRaw((PCWSTR)lpFileNameLocal, ulFlags, pvContextLocal);
                return __result;
            }
        }

        /// <summary>
        /// Passes the address of the caller's parameter block and returns the native BOOL.
        /// </summary>
        internal static unsafe BOOL OperationStart(in OPERATION_START_PARAMETERS OperationStartParams)
        {
            fixed (OPERATION_START_PARAMETERS* OperationStartParamsLocal = &OperationStartParams)
            {
                var __result = OperationStart(OperationStartParamsLocal);
                return __result;
            }
        }

        /// <summary>
        /// Mirrors OperationStart, with the end-parameter block.
        /// </summary>
        internal static unsafe BOOL OperationEnd(in OPERATION_END_PARAMETERS OperationEndParams)
        {
            fixed (OPERATION_END_PARAMETERS* OperationEndParamsLocal = &OperationEndParams)
            {
                var __result = OperationEnd(OperationEndParamsLocal);
                return __result;
            }
        }

        /// <summary>
        /// Checks ClientToken's access to the object described by pSecurityDescriptor. The BOOL
        /// result only says whether the call itself worked. Whether access was granted is in
        /// AccessStatus, and the granted mask is in GrantedAccess.
        /// </summary>
        internal static unsafe BOOL AccessCheck(PSECURITY_DESCRIPTOR pSecurityDescriptor, SafeHandle ClientToken, uint DesiredAccess, in GENERIC_MAPPING GenericMapping, PRIVILEGE_SET* PrivilegeSet, ref uint PrivilegeSetLength, out uint GrantedAccess, out BOOL AccessStatus)
        {
            // Records whether DangerousAddRef actually took a reference, so the finally block
            // releases only a reference this call holds.
            bool ClientTokenAddRef = false;
            try
            {
                fixed (BOOL* pAccessStatusLocal = &AccessStatus)
                fixed (uint* pGrantedAccessLocal = &GrantedAccess)
                fixed (uint* pPrivilegeSetLengthLocal = &PrivilegeSetLength)
                fixed (GENERIC_MAPPING* GenericMappingLocal = &GenericMapping)
                {
                    HANDLE __ClientToken;
                    // The null check runs inside try. When it throws, the flag is still false and
                    // the finally block releases nothing.
                    if (ClientToken != null)
                    {
                        (ClientToken).DangerousAddRef(ref ClientTokenAddRef);
                        // The raw handle is read only after AddRef, so the SafeHandle cannot be
                        // closed and its value reused while the native call is using it.
                        __ClientToken = new HANDLE(ClientToken.DangerousGetHandle());
                    }
                    else
                    {
                        throw new global::System.ArgumentNullException(paramName: "ClientToken");
                    }

                    // PrivilegeSet is a raw caller buffer passed as is. Its length is pinned so
                    // the native side can write back the size it needs when the buffer is too
                    // small.
                    var __result = AccessCheck(pSecurityDescriptor, __ClientToken, DesiredAccess, GenericMappingLocal, PrivilegeSet, pPrivilegeSetLengthLocal, pGrantedAccessLocal, pAccessStatusLocal);
                    return __result;
                }
            }
            finally
            {
                // Pairs with the AddRef above. This runs whether the native call returned or an
                // exception was thrown.
                if (ClientTokenAddRef)
                    ClientToken.DangerousRelease();
            }
        }

        /// <summary>
        /// Has no SafeHandle arguments, so there is no try/finally. Only SubsystemName is a managed
        /// string; ObjectTypeName, ObjectName and HandleId already have native types and pass
        /// through. pfGenerateOnClose is written by the native call along with the access results.
        /// </summary>
        internal static unsafe BOOL AccessCheckAndAuditAlarm(string SubsystemName, void* HandleId, PWSTR ObjectTypeName, PWSTR ObjectName, PSECURITY_DESCRIPTOR SecurityDescriptor, uint DesiredAccess, in GENERIC_MAPPING GenericMapping, BOOL ObjectCreation, out uint GrantedAccess, out BOOL AccessStatus, out BOOL pfGenerateOnClose)
        {
            fixed (BOOL* pfGenerateOnCloseLocal = &pfGenerateOnClose)
            fixed (BOOL* pAccessStatusLocal = &AccessStatus)
            fixed (uint* pGrantedAccessLocal = &GrantedAccess)
            fixed (GENERIC_MAPPING* GenericMappingLocal = &GenericMapping)
            fixed (char* SubsystemNameLocal = SubsystemName)
            {
                var __result = AccessCheckAndAuditAlarm((PCWSTR)SubsystemNameLocal, HandleId, ObjectTypeName, ObjectName, SecurityDescriptor, DesiredAccess, GenericMappingLocal, ObjectCreation, pGrantedAccessLocal, pAccessStatusLocal, pfGenerateOnCloseLocal);
                return __result;
            }
        }

        /// <summary>
        /// Checks access per entry of an object-type list, with PrincipalSelfSid standing in for
        /// the self SID. Both SafeHandles get the AddRef and release pattern.
        /// </summary>
        internal static unsafe BOOL AccessCheckByType(PSECURITY_DESCRIPTOR pSecurityDescriptor, SafeHandle PrincipalSelfSid, SafeHandle ClientToken, uint DesiredAccess, Span<OBJECT_TYPE_LIST> ObjectTypeList, in GENERIC_MAPPING GenericMapping, PRIVILEGE_SET* PrivilegeSet, ref uint PrivilegeSetLength, out uint GrantedAccess, out BOOL AccessStatus)
        {
            bool PrincipalSelfSidAddRef = false;
            bool ClientTokenAddRef = false;
            try
            {
                fixed (BOOL* pAccessStatusLocal = &AccessStatus)
                fixed (uint* pGrantedAccessLocal = &GrantedAccess)
                fixed (uint* pPrivilegeSetLengthLocal = &PrivilegeSetLength)
                fixed (GENERIC_MAPPING* GenericMappingLocal = &GenericMapping)
                fixed (OBJECT_TYPE_LIST* pObjectTypeListLocal = &ObjectTypeList.GetPinnableReference())
                {
                    PSID __PrincipalSelfSid;
                    // PrincipalSelfSid is handled before ClientToken. If it is null, the call
                    // throws before the token is touched, and neither flag is set.
                    if (PrincipalSelfSid != null)
                    {
                        (PrincipalSelfSid).DangerousAddRef(ref PrincipalSelfSidAddRef);
                        __PrincipalSelfSid = new PSID(PrincipalSelfSid.DangerousGetHandle());
                    }
                    else
                    {
                        throw new global::System.ArgumentNullException(paramName: "PrincipalSelfSid");
                    }

                    HANDLE __ClientToken;
                    // If ClientToken is null after PrincipalSelfSid was AddRef'd, the throw still
                    // reaches the finally block, which releases PrincipalSelfSid.
                    if (ClientToken != null)
                    {
                        (ClientToken).DangerousAddRef(ref ClientTokenAddRef);
                        __ClientToken = new HANDLE(ClientToken.DangerousGetHandle());
                    }
                    else
                    {
                        throw new global::System.ArgumentNullException(paramName: "ClientToken");
                    }

                    // A span length is a non-negative int, so the unchecked cast keeps its value;
                    // for example, 3 entries become 3u.
                    var __result = AccessCheckByType(pSecurityDescriptor, __PrincipalSelfSid, __ClientToken, DesiredAccess, pObjectTypeListLocal, unchecked((uint)ObjectTypeList.Length), GenericMappingLocal, PrivilegeSet, pPrivilegeSetLengthLocal, pGrantedAccessLocal, pAccessStatusLocal);
                    return __result;
                }
            }
            finally
            {
                // Each release is guarded by its own flag, so a partly completed setup undoes
                // exactly what it acquired.
                if (PrincipalSelfSidAddRef)
                    PrincipalSelfSid.DangerousRelease();
                if (ClientTokenAddRef)
                    ClientToken.DangerousRelease();
            }
        }

        /// <summary>
        /// Like AccessCheckByType, but with one granted mask and one status per object-type entry.
        /// The caller supplies the output spans, and the native call fills them in place.
        /// </summary>
        internal static unsafe BOOL AccessCheckByTypeResultList(PSECURITY_DESCRIPTOR pSecurityDescriptor, SafeHandle PrincipalSelfSid, SafeHandle ClientToken, uint DesiredAccess, Span<OBJECT_TYPE_LIST> ObjectTypeList, in GENERIC_MAPPING GenericMapping, PRIVILEGE_SET* PrivilegeSet, ref uint PrivilegeSetLength, Span<uint> GrantedAccessList, Span<uint> AccessStatusList)
        {
            bool PrincipalSelfSidAddRef = false;
            bool ClientTokenAddRef = false;
            try
            {
                // The output spans are pinned like the inputs, so the native call writes results
                // straight into the caller's memory.
                fixed (uint* pAccessStatusListLocal = &AccessStatusList.GetPinnableReference())
                fixed (uint* pGrantedAccessListLocal = &GrantedAccessList.GetPinnableReference())
                fixed (uint* pPrivilegeSetLengthLocal = &PrivilegeSetLength)
                fixed (GENERIC_MAPPING* GenericMappingLocal = &GenericMapping)
                fixed (OBJECT_TYPE_LIST* pObjectTypeListLocal = &ObjectTypeList.GetPinnableReference())
                {
                    PSID __PrincipalSelfSid;
                    if (PrincipalSelfSid != null)
                    {
                        (PrincipalSelfSid).DangerousAddRef(ref PrincipalSelfSidAddRef);
                        __PrincipalSelfSid = new PSID(PrincipalSelfSid.DangerousGetHandle());
                    }
                    else
                    {
                        throw new global::System.ArgumentNullException(paramName: "PrincipalSelfSid");
                    }

                    HANDLE __ClientToken;
                    if (ClientToken != null)
                    {
                        (ClientToken).DangerousAddRef(ref ClientTokenAddRef);
                        __ClientToken = new HANDLE(ClientToken.DangerousGetHandle());
                    }
                    else
                    {
                        throw new global::System.ArgumentNullException(paramName: "ClientToken");
                    }

                    // Both output spans must match the input count. For example, 3 object types
                    // with 2 granted slots throws ArgumentException before the native call. This
                    // throw happens after both AddRefs, and the finally block releases them.
                    if (ObjectTypeList.Length != GrantedAccessList.Length) throw new ArgumentException();
                    if (ObjectTypeList.Length != AccessStatusList.Length) throw new ArgumentException();
                    // Once the length checks pass, AccessStatusList.Length equals
                    // ObjectTypeList.Length, so using it as the entry count is equivalent.
                    var __result = AccessCheckByTypeResultList(pSecurityDescriptor, __PrincipalSelfSid, __ClientToken, DesiredAccess, pObjectTypeListLocal, unchecked((uint)AccessStatusList.Length), GenericMappingLocal, PrivilegeSet, pPrivilegeSetLengthLocal, pGrantedAccessListLocal, pAccessStatusListLocal);
                    return __result;
                }
            }
            finally
            {
                if (PrincipalSelfSidAddRef)
                    PrincipalSelfSid.DangerousRelease();
                if (ClientTokenAddRef)
                    ClientToken.DangerousRelease();
            }
        }

        /// <summary>
        /// Takes three managed strings and pins them all. There is no client token parameter, so
        /// PrincipalSelfSid is the only SafeHandle. AuditType and Flags pass through unchanged.
        /// </summary>
        internal static unsafe BOOL AccessCheckByTypeAndAuditAlarm(string SubsystemName, void* HandleId, string ObjectTypeName, string ObjectName, PSECURITY_DESCRIPTOR SecurityDescriptor, SafeHandle PrincipalSelfSid, uint DesiredAccess, AUDIT_EVENT_TYPE AuditType, uint Flags, Span<OBJECT_TYPE_LIST> ObjectTypeList, in GENERIC_MAPPING GenericMapping, BOOL ObjectCreation, out uint GrantedAccess, out BOOL AccessStatus, out BOOL pfGenerateOnClose)
        {
            bool PrincipalSelfSidAddRef = false;
            try
            {
                fixed (BOOL* pfGenerateOnCloseLocal = &pfGenerateOnClose)
                fixed (BOOL* pAccessStatusLocal = &AccessStatus)
                fixed (uint* pGrantedAccessLocal = &GrantedAccess)
                fixed (GENERIC_MAPPING* GenericMappingLocal = &GenericMapping)
                fixed (OBJECT_TYPE_LIST* pObjectTypeListLocal = &ObjectTypeList.GetPinnableReference())
                fixed (char* ObjectNameLocal = ObjectName)
                fixed (char* ObjectTypeNameLocal = ObjectTypeName)
                fixed (char* SubsystemNameLocal = SubsystemName)
                {
                    // The same AddRef pattern as the other wrappers. A null PrincipalSelfSid
                    // throws after the strings are pinned but before the native call.
                    PSID __PrincipalSelfSid;
                    if (PrincipalSelfSid != null)
                    {
                        (PrincipalSelfSid).DangerousAddRef(ref PrincipalSelfSidAddRef);
                        __PrincipalSelfSid = new PSID(PrincipalSelfSid.DangerousGetHandle());
                    }
                    else
                    {
                        throw new global::System.ArgumentNullException(paramName: "PrincipalSelfSid");
                    }

                    // Each pinned char* is cast to PCWSTR. The object-type count comes from the
                    // span length, and an empty span sends a null list with 0.
                    var __result = AccessCheckByTypeAndAuditAlarm((PCWSTR)SubsystemNameLocal, HandleId, (PCWSTR)ObjectTypeNameLocal, (PCWSTR)ObjectNameLocal, SecurityDescriptor, __PrincipalSelfSid, DesiredAccess, AuditType, Flags, pObjectTypeListLocal, unchecked((uint)ObjectTypeList.Length), GenericMappingLocal, ObjectCreation, pGrantedAccessLocal, pAccessStatusLocal, pfGenerateOnCloseLocal);
                    return __result;
                }
            }
            finally
            {
                if (PrincipalSelfSidAddRef)
                    PrincipalSelfSid.DangerousRelease();
            }
        }

        /// <summary>
        /// Combines the audit-alarm strings with per-entry result spans. Only PrincipalSelfSid is
        /// reference-counted.
        /// </summary>
        internal static unsafe BOOL AccessCheckByTypeResultListAndAuditAlarm(string SubsystemName, void* HandleId, string ObjectTypeName, string ObjectName, PSECURITY_DESCRIPTOR SecurityDescriptor, SafeHandle PrincipalSelfSid, uint DesiredAccess, AUDIT_EVENT_TYPE AuditType, uint Flags, Span<OBJECT_TYPE_LIST> ObjectTypeList, in GENERIC_MAPPING GenericMapping, BOOL ObjectCreation, Span<uint> GrantedAccessList, Span<uint> AccessStatusList, out BOOL pfGenerateOnClose)
        {
            bool PrincipalSelfSidAddRef = false;
            try
            {
                fixed (BOOL* pfGenerateOnCloseLocal = &pfGenerateOnClose)
                fixed (uint* pAccessStatusListLocal = &AccessStatusList.GetPinnableReference())
                fixed (uint* pGrantedAccessListLocal = &GrantedAccessList.GetPinnableReference())
                fixed (GENERIC_MAPPING* GenericMappingLocal = &GenericMapping)
                fixed (OBJECT_TYPE_LIST* pObjectTypeListLocal = &ObjectTypeList.GetPinnableReference())
                fixed (char* ObjectNameLocal = ObjectName)
                fixed (char* ObjectTypeNameLocal = ObjectTypeName)
                fixed (char* SubsystemNameLocal = SubsystemName)
                {
                    PSID __PrincipalSelfSid;
                    if (PrincipalSelfSid != null)
                    {
                        (PrincipalSelfSid).DangerousAddRef(ref PrincipalSelfSidAddRef);
                        __PrincipalSelfSid = new PSID(PrincipalSelfSid.DangerousGetHandle());
                    }
                    else
                    {
                        throw new global::System.ArgumentNullException(paramName: "PrincipalSelfSid");
                    }

                    // Same length rule as AccessCheckByTypeResultList: all three spans must have
                    // equal length, or ArgumentException is thrown before any native work.
                    if (ObjectTypeList.Length != GrantedAccessList.Length) throw new ArgumentException();
                    if (ObjectTypeList.Length != AccessStatusList.Length) throw new ArgumentException();
                    var __result = AccessCheckByTypeResultListAndAuditAlarm((PCWSTR)SubsystemNameLocal, HandleId, (PCWSTR)ObjectTypeNameLocal, (PCWSTR)ObjectNameLocal, SecurityDescriptor, __PrincipalSelfSid, DesiredAccess, AuditType, Flags, pObjectTypeListLocal, unchecked((uint)AccessStatusList.Length), GenericMappingLocal, ObjectCreation, pGrantedAccessListLocal, pAccessStatusListLocal, pfGenerateOnCloseLocal);
                    return __result;
                }
            }
            finally
            {
                if (PrincipalSelfSidAddRef)
                    PrincipalSelfSid.DangerousRelease();
            }
        }

        /// <summary>
        /// Adds a ClientToken SafeHandle to the result-list audit check. ClientToken is AddRef'd
        /// first and PrincipalSelfSid second.
        /// </summary>
        internal static unsafe BOOL AccessCheckByTypeResultListAndAuditAlarmByHandle(string SubsystemName, void* HandleId, SafeHandle ClientToken, string ObjectTypeName, string ObjectName, PSECURITY_DESCRIPTOR SecurityDescriptor, SafeHandle PrincipalSelfSid, uint DesiredAccess, AUDIT_EVENT_TYPE AuditType, uint Flags, Span<OBJECT_TYPE_LIST> ObjectTypeList, in GENERIC_MAPPING GenericMapping, BOOL ObjectCreation, Span<uint> GrantedAccessList, Span<uint> AccessStatusList, out BOOL pfGenerateOnClose)
        {
            bool ClientTokenAddRef = false;
            bool PrincipalSelfSidAddRef = false;
            try
            {
                fixed (BOOL* pfGenerateOnCloseLocal = &pfGenerateOnClose)
                fixed (uint* pAccessStatusListLocal = &AccessStatusList.GetPinnableReference())
                fixed (uint* pGrantedAccessListLocal = &GrantedAccessList.GetPinnableReference())
                fixed (GENERIC_MAPPING* GenericMappingLocal = &GenericMapping)
                fixed (OBJECT_TYPE_LIST* pObjectTypeListLocal = &ObjectTypeList.GetPinnableReference())
                fixed (char* ObjectNameLocal = ObjectName)
                fixed (char* ObjectTypeNameLocal = ObjectTypeName)
                fixed (char* SubsystemNameLocal = SubsystemName)
                {
                    HANDLE __ClientToken;
                    // If PrincipalSelfSid turns out null below, ClientToken has already been
                    // AddRef'd. The finally block then releases it, because its flag is set.
                    if (ClientToken != null)
                    {
                        (ClientToken).DangerousAddRef(ref ClientTokenAddRef);
                        __ClientToken = new HANDLE(ClientToken.DangerousGetHandle());
                    }
                    else
                    {
                        throw new global::System.ArgumentNullException(paramName: "ClientToken");
                    }

                    PSID __PrincipalSelfSid;
                    if (PrincipalSelfSid != null)
                    {
                        (PrincipalSelfSid).DangerousAddRef(ref PrincipalSelfSidAddRef);
                        __PrincipalSelfSid = new PSID(PrincipalSelfSid.DangerousGetHandle());
                    }
                    else
                    {
                        throw new global::System.ArgumentNullException(paramName: "PrincipalSelfSid");
                    }

                    // These checks run after both AddRefs, so a length mismatch still releases
                    // both handles in the finally block.
                    if (ObjectTypeList.Length != GrantedAccessList.Length) throw new ArgumentException();
                    if (ObjectTypeList.Length != AccessStatusList.Length) throw new ArgumentException();
                    var __result = AccessCheckByTypeResultListAndAuditAlarmByHandle((PCWSTR)SubsystemNameLocal, HandleId, __ClientToken, (PCWSTR)ObjectTypeNameLocal, (PCWSTR)ObjectNameLocal, SecurityDescriptor, __PrincipalSelfSid, DesiredAccess, AuditType, Flags, pObjectTypeListLocal, unchecked((uint)AccessStatusList.Length), GenericMappingLocal, ObjectCreation, pGrantedAccessListLocal, pAccessStatusListLocal, pfGenerateOnCloseLocal);
                    return __result;
                }
            }
            finally
            {
                // The two references are independent, so they are released in acquisition order
                // without affecting each other.
                if (ClientTokenAddRef)
                    ClientToken.DangerousRelease();
                if (PrincipalSelfSidAddRef)
                    PrincipalSelfSid.DangerousRelease();
            }
        }

        /// <summary>
        /// pAcl must be the first byte of an ACL buffer whose size field leaves room for the new
        /// ACE, because the native call writes after the header through the pinned address. The SID
        /// is reference-counted for the length of the call.
        /// </summary>
        internal static unsafe BOOL AddAccessAllowedAce(ref ACL pAcl, ACE_REVISION dwAceRevision, uint AccessMask, SafeHandle pSid)
        {
            bool pSidAddRef = false;
            try
            {
                fixed (ACL* pAclLocal = &pAcl)
                {
                    // A null pSid throws before the ACL is modified. The flag stays false, so
                    // nothing is released.
                    PSID __pSid;
                    if (pSid != null)
                    {
                        (pSid).DangerousAddRef(ref pSidAddRef);
                        __pSid = new PSID(pSid.DangerousGetHandle());
                    }
                    else
                    {
                        throw new global::System.ArgumentNullException(paramName: "pSid");
                    }

                    var __result = AddAccessAllowedAce(pAclLocal, dwAceRevision, AccessMask, __pSid);
                    return __result;
                }
            }
            finally
            {
                if (pSidAddRef)
                    pSid.DangerousRelease();
            }
        }

        /// <summary>
        /// The same as AddAccessAllowedAce, plus AceFlags, which pass through untouched.
        /// </summary>
        internal static unsafe BOOL AddAccessAllowedAceEx(ref ACL pAcl, ACE_REVISION dwAceRevision, ACE_FLAGS AceFlags, uint AccessMask, SafeHandle pSid)
        {
            bool pSidAddRef = false;
            try
            {
                fixed (ACL* pAclLocal = &pAcl)
                {
                    PSID __pSid;
                    if (pSid != null)
                    {
                        (pSid).DangerousAddRef(ref pSidAddRef);
                        __pSid = new PSID(pSid.DangerousGetHandle());
                    }
                    else
                    {
                        throw new global::System.ArgumentNullException(paramName: "pSid");
                    }

                    var __result = AddAccessAllowedAceEx(pAclLocal, dwAceRevision, AceFlags, AccessMask, __pSid);
                    return __result;
                }
            }
            finally
            {
                if (pSidAddRef)
                    pSid.DangerousRelease();
            }
        }

        /// <summary>
        /// The same pattern as AddAccessAllowedAce, but the native call appends an access-denied
        /// ACE.
        /// </summary>
        internal static unsafe BOOL AddAccessDeniedAce(ref ACL pAcl, ACE_REVISION dwAceRevision, uint AccessMask, SafeHandle pSid)
        {
            bool pSidAddRef = false;
            try
            {
                fixed (ACL* pAclLocal = &pAcl)
                {
                    PSID __pSid;
                    if (pSid != null)
                    {
                        (pSid).DangerousAddRef(ref pSidAddRef);
                        __pSid = new PSID(pSid.DangerousGetHandle());
                    }
                    else
                    {
                        throw new global::System.ArgumentNullException(paramName: "pSid");
                    }

                    var __result = AddAccessDeniedAce(pAclLocal, dwAceRevision, AccessMask, __pSid);
                    return __result;
                }
            }
            finally
            {
                if (pSidAddRef)
                    pSid.DangerousRelease();
            }
        }

        /// <summary>
        /// The access-denied counterpart of AddAccessAllowedAceEx, with AceFlags passed through.
        /// </summary>
        internal static unsafe BOOL AddAccessDeniedAceEx(ref ACL pAcl, ACE_REVISION dwAceRevision, ACE_FLAGS AceFlags, uint AccessMask, SafeHandle pSid)
        {
            bool pSidAddRef = false;
            try
            {
                fixed (ACL* pAclLocal = &pAcl)
                {
                    PSID __pSid;
                    if (pSid != null)
                    {
                        (pSid).DangerousAddRef(ref pSidAddRef);
                        __pSid = new PSID(pSid.DangerousGetHandle());
                    }
                    else
                    {
                        throw new global::System.ArgumentNullException(paramName: "pSid");
                    }

                    var __result = AddAccessDeniedAceEx(pAclLocal, dwAceRevision, AceFlags, AccessMask, __pSid);
                    return __result;
                }
            }
            finally
            {
                if (pSidAddRef)
                    pSid.DangerousRelease();
            }
        }

        /// <summary>
        /// Has no SafeHandle, so there is no try/finally. The ACE list pointer and its byte length
        /// go through as given, and dwStartingAceIndex picks where in the ACL they are inserted.
        /// </summary>
        internal static unsafe BOOL AddAce(ref ACL pAcl, ACE_REVISION dwAceRevision, uint dwStartingAceIndex, void* pAceList, uint nAceListLength)
        {
            fixed (ACL* pAclLocal = &pAcl)
            {
                var __result = AddAce(pAclLocal, dwAceRevision, dwStartingAceIndex, pAceList, nAceListLength);
                return __result;
            }
        }

        /// <summary>
        /// Appends an audit ACE for pSid. bAuditSuccess and bAuditFailure pass through as native
        /// BOOLs.
        /// </summary>
        internal static unsafe BOOL AddAuditAccessAce(ref ACL pAcl, ACE_REVISION dwAceRevision, uint dwAccessMask, SafeHandle pSid, BOOL bAuditSuccess, BOOL bAuditFailure)
        {
            bool pSidAddRef = false;
            try
            {
                fixed (ACL* pAclLocal = &pAcl)
                {
                    PSID __pSid;
                    if (pSid != null)
                    {
                        (pSid).DangerousAddRef(ref pSidAddRef);
                        __pSid = new PSID(pSid.DangerousGetHandle());
                    }
                    else
                    {
                        throw new global::System.ArgumentNullException(paramName: "pSid");
                    }

                    var __result = AddAuditAccessAce(pAclLocal, dwAceRevision, dwAccessMask, __pSid, bAuditSuccess, bAuditFailure);
                    return __result;
                }
            }
            finally
            {
                if (pSidAddRef)
                    pSid.DangerousRelease();
            }
        }

        /// <summary>
        /// The Ex form of AddAuditAccessAce, which adds AceFlags. The SID is handled the same way.
        /// </summary>
        internal static unsafe BOOL AddAuditAccessAceEx(ref ACL pAcl, ACE_REVISION dwAceRevision, ACE_FLAGS AceFlags, uint dwAccessMask, SafeHandle pSid, BOOL bAuditSuccess, BOOL bAuditFailure)
        {
            bool pSidAddRef = false;
            try
            {
                fixed (ACL* pAclLocal = &pAcl)
                {
                    PSID __pSid;
                    if (pSid != null)
                    {
                        (pSid).DangerousAddRef(ref pSidAddRef);
                        __pSid = new PSID(pSid.DangerousGetHandle());
                    }
                    else
                    {
                        throw new global::System.ArgumentNullException(paramName: "pSid");
                    }

                    var __result = AddAuditAccessAceEx(pAclLocal, dwAceRevision, AceFlags, dwAccessMask, __pSid, bAuditSuccess, bAuditFailure);
                    return __result;
                }
            }
            finally
            {
                if (pSidAddRef)
                    pSid.DangerousRelease();
            }
        }

        /// <summary>
        /// The label SID goes through the same SafeHandle pattern, under its own name pLabelSid.
        /// MandatoryPolicy passes through untouched.
        /// </summary>
        internal static unsafe BOOL AddMandatoryAce(ref ACL pAcl, ACE_REVISION dwAceRevision, ACE_FLAGS AceFlags, uint MandatoryPolicy, SafeHandle pLabelSid)
        {
            bool pLabelSidAddRef = false;
            try
            {
                fixed (ACL* pAclLocal = &pAcl)
                {
                    PSID __pLabelSid;
                    if (pLabelSid != null)
                    {
                        (pLabelSid).DangerousAddRef(ref pLabelSidAddRef);
                        __pLabelSid = new PSID(pLabelSid.DangerousGetHandle());
                    }
                    else
                    {
                        throw new global::System.ArgumentNullException(paramName: "pLabelSid");
                    }

                    var __result = AddMandatoryAce(pAclLocal, dwAceRevision, AceFlags, MandatoryPolicy, __pLabelSid);
                    return __result;
                }
            }
            finally
            {
                if (pLabelSidAddRef)
                    pLabelSid.DangerousRelease();
            }
        }

        /// <summary>
        /// Has no fixed block, because every buffer is already a raw pointer passed as is. Only
        /// TokenHandle needs AddRef and release. BufferLength describes PreviousState, and
        /// ReturnLength receives the size the native call reports.
        /// </summary>
        internal static unsafe BOOL AdjustTokenGroups(SafeHandle TokenHandle, BOOL ResetToDefault, TOKEN_GROUPS* NewState, uint BufferLength, TOKEN_GROUPS* PreviousState, uint* ReturnLength)
        {
            bool TokenHandleAddRef = false;
            try
            {
                HANDLE __TokenHandle;
                if (TokenHandle != null)
                {
                    (TokenHandle).DangerousAddRef(ref TokenHandleAddRef);
                    __TokenHandle = new HANDLE(TokenHandle.DangerousGetHandle());
                }
                else
                {
                    throw new global::System.ArgumentNullException(paramName: "TokenHandle");
                }

                var __result = AdjustTokenGroups(__TokenHandle, ResetToDefault, NewState, BufferLength, PreviousState, ReturnLength);
                return __result;
            }
            finally
            {
                // Releases the token reference taken above, whether the native call returned or
                // the null check threw, in which case the flag is false and nothing is released.
                if (TokenHandleAddRef)
                    TokenHandle.DangerousRelease();
            }
        }
    }
}
