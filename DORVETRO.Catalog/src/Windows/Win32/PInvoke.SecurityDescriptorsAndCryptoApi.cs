/*
 * Overloads for Win32 security and CryptoAPI functions that take ordinary .NET arguments. Each
 * method turns those arguments into the raw pointers and handles the native signature needs, calls
 * the pointer-taking overload of the same name, and returns that BOOL unchanged. Ref, out and in
 * parameters are pinned with fixed so the native code reads or writes the caller's own variable in
 * place. Strings are pinned to give a pointer to their null-terminated characters, and spans
 * supply both a pinned pointer and their length. SafeHandle arguments hold a reference for the
 * length of one call, and none of the methods checks the result or reads the last error, so
 * callers must.
 */
namespace Windows.Win32
{
    using global::System.Runtime.InteropServices;
    using global::Windows.Win32.Foundation;
    using global::Windows.Win32.Security;
    using global::Windows.Win32.Security.Cryptography;

    internal static partial class PInvoke
    {
        /// <summary>
        /// Pins lpdwBufferLength so the native call can read the caller's buffer size and overwrite
        /// it. If the self-relative buffer is too small, the call fails and reports the size it
        /// needs through this same variable, so a caller can call once to learn the size, allocate,
        /// and call again.
        /// </summary>
        internal static unsafe BOOL MakeSelfRelativeSD(PSECURITY_DESCRIPTOR pAbsoluteSecurityDescriptor, PSECURITY_DESCRIPTOR pSelfRelativeSecurityDescriptor, ref uint lpdwBufferLength)
        {
            fixed (uint* pdwBufferLength = &lpdwBufferLength)
            {
                // Returning from inside the fixed block keeps the variable pinned until the native
                // call has finished.
                BOOL __result = MakeSelfRelativeSD(pAbsoluteSecurityDescriptor, pSelfRelativeSecurityDescriptor, pdwBufferLength);
                return __result;
            }
        }

        /// <summary>
        /// Rewrites AccessMask in place, replacing its generic rights with the specific rights
        /// given in GenericMapping. For example, with GenericRead set to 0x0001, a mask holding
        /// only GENERIC_READ comes back as 0x0001. GenericMapping is passed by in, so it is
        /// read-only here and is pinned only to get its address.
        /// </summary>
        internal static unsafe void MapGenericMask(ref uint AccessMask, in GENERIC_MAPPING GenericMapping)
        {
            fixed (uint* pAccessMask = &AccessMask)
            fixed (GENERIC_MAPPING* pGenericMapping = &GenericMapping)
            {
                MapGenericMask(pAccessMask, pGenericMapping);
            }
        }

        /// <summary>
        /// Pins SubsystemName for the call. A null string pins to a null pointer, so null goes on
        /// to the native function as a null PCWSTR instead of throwing here.
        /// </summary>
        internal static unsafe BOOL ObjectCloseAuditAlarm(string SubsystemName, void* HandleId, BOOL GenerateOnClose)
        {
            fixed (char* SubsystemName2 = SubsystemName)
            {
                BOOL __result = ObjectCloseAuditAlarm((PCWSTR)SubsystemName2, HandleId, GenerateOnClose);
                return __result;
            }
        }

        /// <summary>
        /// Same shape as ObjectCloseAuditAlarm: only the subsystem string needs pinning, and
        /// HandleId and GenerateOnClose pass through untouched.
        /// </summary>
        internal static unsafe BOOL ObjectDeleteAuditAlarm(string SubsystemName, void* HandleId, BOOL GenerateOnClose)
        {
            fixed (char* SubsystemName2 = SubsystemName)
            {
                BOOL __result = ObjectDeleteAuditAlarm((PCWSTR)SubsystemName2, HandleId, GenerateOnClose);
                return __result;
            }
        }

        /// <summary>
        /// Takes the client token as a SafeHandle, and a null token throws ArgumentNullException
        /// before any native call. GenerateOnClose is pinned so the native function writes the flag
        /// straight into the caller's out variable, where it is kept for the matching close alarm.
        /// </summary>
        internal static unsafe BOOL ObjectOpenAuditAlarm(string SubsystemName, void* HandleId, PWSTR ObjectTypeName, PWSTR ObjectName, PSECURITY_DESCRIPTOR pSecurityDescriptor, SafeHandle ClientToken, uint DesiredAccess, uint GrantedAccess, PRIVILEGE_SET* Privileges, BOOL ObjectCreation, BOOL AccessGranted, out BOOL GenerateOnClose)
        {
            // Records whether DangerousAddRef actually took a reference. The finally block
            // releases only when this is true, so a throw before or during AddRef never leads to
            // an unmatched release.
            bool ClientTokenAddRef = false;
            try
            {
                fixed (BOOL* pGenerateOnClose = &GenerateOnClose)
                fixed (char* SubsystemName2 = SubsystemName)
                {
                    HANDLE __ClientToken;
                    if (ClientToken is not null)
                    {
                        // Raises the handle's reference count so that another thread disposing the
                        // SafeHandle cannot close the token while the native call is using its raw
                        // value. DangerousAddRef sets the flag only once the increment has
                        // succeeded.
                        ClientToken.DangerousAddRef(ref ClientTokenAddRef);
                        __ClientToken = (HANDLE)ClientToken.DangerousGetHandle();
                    }
                    else
                    {
                        // Throwing inside try is harmless here: the flag is still false, so
                        // finally skips the release.
                        throw new global::System.ArgumentNullException(paramName: nameof(ClientToken));
                    }

                    // The raw token value stays valid only while the reference taken above is
                    // held, which lasts until the finally block runs after this call returns.
                    BOOL __result = ObjectOpenAuditAlarm((PCWSTR)SubsystemName2, HandleId, ObjectTypeName, ObjectName, pSecurityDescriptor, __ClientToken, DesiredAccess, GrantedAccess, Privileges, ObjectCreation, AccessGranted, pGenerateOnClose);
                    return __result;
                }
            }
            finally
            {
                // Balances the AddRef whether the call returned or threw. If disposal was
                // requested meanwhile, this release is the point where the handle really closes.
                if (ClientTokenAddRef)
                {
                    ClientToken.DangerousRelease();
                }
            }
        }

        /// <summary>
        /// Same SafeHandle pattern as ObjectOpenAuditAlarm, with no out value to pin. Privileges is
        /// already a raw pointer and is passed as given.
        /// </summary>
        internal static unsafe BOOL ObjectPrivilegeAuditAlarm(string SubsystemName, void* HandleId, SafeHandle ClientToken, uint DesiredAccess, PRIVILEGE_SET* Privileges, BOOL AccessGranted)
        {
            bool ClientTokenAddRef = false;
            try
            {
                fixed (char* SubsystemName2 = SubsystemName)
                {
                    HANDLE __ClientToken;
                    if (ClientToken is not null)
                    {
                        ClientToken.DangerousAddRef(ref ClientTokenAddRef);
                        __ClientToken = (HANDLE)ClientToken.DangerousGetHandle();
                    }
                    else
                    {
                        throw new global::System.ArgumentNullException(paramName: nameof(ClientToken));
                    }

                    BOOL __result = ObjectPrivilegeAuditAlarm((PCWSTR)SubsystemName2, HandleId, __ClientToken, DesiredAccess, Privileges, AccessGranted);
                    return __result;
                }
            }
            finally
            {
                if (ClientTokenAddRef)
                {
                    ClientToken.DangerousRelease();
                }
            }
        }

        /// <summary>
        /// The privilege answer comes back through pfResult, and the returned BOOL only says
        /// whether the check itself ran. pfResult is pinned so the native call writes the caller's
        /// out variable directly, and a null token throws before the call.
        /// </summary>
        internal static unsafe BOOL PrivilegeCheck(SafeHandle ClientToken, PRIVILEGE_SET* RequiredPrivileges, out BOOL pfResult)
        {
            bool ClientTokenAddRef = false;
            try
            {
                fixed (BOOL* pfResult2 = &pfResult)
                {
                    HANDLE __ClientToken;
                    if (ClientToken is not null)
                    {
                        ClientToken.DangerousAddRef(ref ClientTokenAddRef);
                        __ClientToken = (HANDLE)ClientToken.DangerousGetHandle();
                    }
                    else
                    {
                        throw new global::System.ArgumentNullException(paramName: nameof(ClientToken));
                    }

                    BOOL __result = PrivilegeCheck(__ClientToken, RequiredPrivileges, pfResult2);
                    return __result;
                }
            }
            finally
            {
                if (ClientTokenAddRef)
                {
                    ClientToken.DangerousRelease();
                }
            }
        }

        /// <summary>
        /// Pins both strings and holds a reference on the token for one call. Either string may be
        /// null and becomes a null pointer, but a null token throws.
        /// </summary>
        internal static unsafe BOOL PrivilegedServiceAuditAlarm(string SubsystemName, string ServiceName, SafeHandle ClientToken, PRIVILEGE_SET* Privileges, BOOL AccessGranted)
        {
            bool ClientTokenAddRef = false;
            try
            {
                fixed (char* ServiceName2 = ServiceName)
                fixed (char* SubsystemName2 = SubsystemName)
                {
                    HANDLE __ClientToken;
                    if (ClientToken is not null)
                    {
                        ClientToken.DangerousAddRef(ref ClientTokenAddRef);
                        __ClientToken = (HANDLE)ClientToken.DangerousGetHandle();
                    }
                    else
                    {
                        throw new global::System.ArgumentNullException(paramName: nameof(ClientToken));
                    }

                    BOOL __result = PrivilegedServiceAuditAlarm((PCWSTR)SubsystemName2, (PCWSTR)ServiceName2, __ClientToken, Privileges, AccessGranted);
                    return __result;
                }
            }
            finally
            {
                if (ClientTokenAddRef)
                {
                    ClientToken.DangerousRelease();
                }
            }
        }

        /// <summary>
        /// Fills DesiredAccess with the access rights needed to read the parts of a security
        /// descriptor named by SecurityInformation. The out variable is pinned so the native
        /// function writes it in place.
        /// </summary>
        internal static unsafe void QuerySecurityAccessMask(OBJECT_SECURITY_INFORMATION SecurityInformation, out uint DesiredAccess)
        {
            fixed (uint* pDesiredAccess = &DesiredAccess)
            {
                QuerySecurityAccessMask(SecurityInformation, pDesiredAccess);
            }
        }

        /// <summary>
        /// Passes the address of the caller's ACL, pinned, so the native function edits the ACL in
        /// the caller's own storage. pAclInformation and its length are forwarded as given; this
        /// method does not compare the length with the information class.
        /// </summary>
        internal static unsafe BOOL SetAclInformation(ref ACL pAcl, void* pAclInformation, uint nAclInformationLength, ACL_INFORMATION_CLASS dwAclInformationClass)
        {
            fixed (ACL* __pAcl = &pAcl)
            {
                BOOL __result = SetAclInformation(__pAcl, pAclInformation, nAclInformationLength, dwAclInformationClass);
                return __result;
            }
        }

        /// <summary>
        /// Pins the file name for the call. SecurityInformation chooses which parts of
        /// pSecurityDescriptor are applied to the file.
        /// </summary>
        internal static unsafe BOOL SetFileSecurity(string lpFileName, OBJECT_SECURITY_INFORMATION SecurityInformation, PSECURITY_DESCRIPTOR pSecurityDescriptor)
        {
            fixed (char* lpFileName2 = lpFileName)
            {
                BOOL __result = SetFileSecurity((PCWSTR)lpFileName2, SecurityInformation, pSecurityDescriptor);
                return __result;
            }
        }

        /// <summary>
        /// Needs no unsafe block because nothing is pinned; only the SafeHandle is turned into a
        /// raw HANDLE under an AddRef/Release pair. A null handle throws before the native call.
        /// </summary>
        internal static BOOL SetKernelObjectSecurity(SafeHandle Handle, OBJECT_SECURITY_INFORMATION SecurityInformation, PSECURITY_DESCRIPTOR SecurityDescriptor)
        {
            bool HandleAddRef = false;
            try
            {
                HANDLE __Handle;
                if (Handle is not null)
                {
                    Handle.DangerousAddRef(ref HandleAddRef);
                    __Handle = (HANDLE)Handle.DangerousGetHandle();
                }
                else
                {
                    throw new global::System.ArgumentNullException(paramName: nameof(Handle));
                }

                BOOL __result = SetKernelObjectSecurity(__Handle, SecurityInformation, SecurityDescriptor);
                return __result;
            }
            finally
            {
                if (HandleAddRef)
                {
                    Handle.DangerousRelease();
                }
            }
        }

        /// <summary>
        /// Pins the storage of ObjectsSecurityDescriptor so the native function can replace the
        /// descriptor pointer held in the caller's variable, which the caller sees through ref
        /// after the call. GenericMapping is pinned only for its address.
        /// </summary>
        internal static unsafe BOOL SetPrivateObjectSecurity(OBJECT_SECURITY_INFORMATION SecurityInformation, PSECURITY_DESCRIPTOR ModificationDescriptor, ref PSECURITY_DESCRIPTOR ObjectsSecurityDescriptor, in GENERIC_MAPPING GenericMapping, SafeHandle Token)
        {
            bool TokenAddRef = false;
            try
            {
                fixed (GENERIC_MAPPING* pGenericMapping = &GenericMapping)
                fixed (PSECURITY_DESCRIPTOR* pObjectsSecurityDescriptor = &ObjectsSecurityDescriptor)
                {
                    HANDLE __Token;
                    // Unlike the other methods here that take a token, a null Token does not
                    // throw.
                    if (Token is not null)
                    {
                        Token.DangerousAddRef(ref TokenAddRef);
                        __Token = (HANDLE)Token.DangerousGetHandle();
                    }
                    else
                    {
                        // A null Token becomes a zero HANDLE. TokenAddRef stays false, so the
                        // finally block has nothing to release.
                        __Token = (HANDLE)global::System.IntPtr.Zero;
                    }

                    BOOL __result = SetPrivateObjectSecurity(SecurityInformation, ModificationDescriptor, pObjectsSecurityDescriptor, pGenericMapping, __Token);
                    return __result;
                }
            }
            finally
            {
                if (TokenAddRef)
                {
                    Token.DangerousRelease();
                }
            }
        }

        /// <summary>
        /// Same as SetPrivateObjectSecurity, plus AutoInheritFlags, which is forwarded unchanged. A
        /// null token again maps to a zero handle instead of throwing.
        /// </summary>
        internal static unsafe BOOL SetPrivateObjectSecurityEx(OBJECT_SECURITY_INFORMATION SecurityInformation, PSECURITY_DESCRIPTOR ModificationDescriptor, ref PSECURITY_DESCRIPTOR ObjectsSecurityDescriptor, SECURITY_AUTO_INHERIT_FLAGS AutoInheritFlags, in GENERIC_MAPPING GenericMapping, SafeHandle Token)
        {
            bool TokenAddRef = false;
            try
            {
                fixed (GENERIC_MAPPING* pGenericMapping = &GenericMapping)
                fixed (PSECURITY_DESCRIPTOR* pObjectsSecurityDescriptor = &ObjectsSecurityDescriptor)
                {
                    HANDLE __Token;
                    if (Token is not null)
                    {
                        Token.DangerousAddRef(ref TokenAddRef);
                        __Token = (HANDLE)Token.DangerousGetHandle();
                    }
                    else
                    {
                        __Token = (HANDLE)global::System.IntPtr.Zero;
                    }

                    BOOL __result = SetPrivateObjectSecurityEx(SecurityInformation, ModificationDescriptor, pObjectsSecurityDescriptor, AutoInheritFlags, pGenericMapping, __Token);
                    return __result;
                }
            }
            finally
            {
                if (TokenAddRef)
                {
                    Token.DangerousRelease();
                }
            }
        }

        /// <summary>
        /// Counterpart of QuerySecurityAccessMask: DesiredAccess receives the rights needed to set,
        /// not read, the parts named by SecurityInformation.
        /// </summary>
        internal static unsafe void SetSecurityAccessMask(OBJECT_SECURITY_INFORMATION SecurityInformation, out uint DesiredAccess)
        {
            fixed (uint* pDesiredAccess = &DesiredAccess)
            {
                SetSecurityAccessMask(SecurityInformation, pDesiredAccess);
            }
        }

        /// <summary>
        /// Takes the group SID as a SafeHandle and reads its raw value as a PSID. The SafeHandle
        /// keeps its added reference only until the native call returns, and a null pGroup throws.
        /// </summary>
        internal static BOOL SetSecurityDescriptorGroup(PSECURITY_DESCRIPTOR pSecurityDescriptor, SafeHandle pGroup, BOOL bGroupDefaulted)
        {
            bool pGroupAddRef = false;
            try
            {
                PSID __pGroup;
                if (pGroup is not null)
                {
                    pGroup.DangerousAddRef(ref pGroupAddRef);
                    // DangerousGetHandle gives the address the SafeHandle wraps, and the cast to
                    // PSID assumes that address points at a SID.
                    __pGroup = (PSID)pGroup.DangerousGetHandle();
                }
                else
                {
                    throw new global::System.ArgumentNullException(paramName: nameof(pGroup));
                }

                BOOL __result = SetSecurityDescriptorGroup(pSecurityDescriptor, __pGroup, bGroupDefaulted);
                return __result;
            }
            finally
            {
                if (pGroupAddRef)
                {
                    pGroup.DangerousRelease();
                }
            }
        }

        /// <summary>
        /// Same as SetSecurityDescriptorGroup, but for the owner field; a null pOwner throws
        /// ArgumentNullException.
        /// </summary>
        internal static BOOL SetSecurityDescriptorOwner(PSECURITY_DESCRIPTOR pSecurityDescriptor, SafeHandle pOwner, BOOL bOwnerDefaulted)
        {
            bool pOwnerAddRef = false;
            try
            {
                PSID __pOwner;
                if (pOwner is not null)
                {
                    pOwner.DangerousAddRef(ref pOwnerAddRef);
                    __pOwner = (PSID)pOwner.DangerousGetHandle();
                }
                else
                {
                    throw new global::System.ArgumentNullException(paramName: nameof(pOwner));
                }

                BOOL __result = SetSecurityDescriptorOwner(pSecurityDescriptor, __pOwner, bOwnerDefaulted);
                return __result;
            }
            finally
            {
                if (pOwnerAddRef)
                {
                    pOwner.DangerousRelease();
                }
            }
        }

        /// <summary>
        /// Only the token handle is converted. TokenInformation and TokenInformationLength are
        /// forwarded untouched, so the caller owns that buffer and must keep it valid, and sized
        /// for TokenInformationClass, for the call.
        /// </summary>
        internal static unsafe BOOL SetTokenInformation(SafeHandle TokenHandle, TOKEN_INFORMATION_CLASS TokenInformationClass, void* TokenInformation, uint TokenInformationLength)
        {
            bool TokenHandleAddRef = false;
            try
            {
                HANDLE __TokenHandle;
                if (TokenHandle is not null)
                {
                    TokenHandle.DangerousAddRef(ref TokenHandleAddRef);
                    __TokenHandle = (HANDLE)TokenHandle.DangerousGetHandle();
                }
                else
                {
                    throw new global::System.ArgumentNullException(paramName: nameof(TokenHandle));
                }

                BOOL __result = SetTokenInformation(__TokenHandle, TokenInformationClass, TokenInformation, TokenInformationLength);
                return __result;
            }
            finally
            {
                if (TokenHandleAddRef)
                {
                    TokenHandle.DangerousRelease();
                }
            }
        }

        /// <summary>
        /// Pins the caller's ACL and ReturnLength, and keeps pSid referenced across the call.
        /// ConditionStr is already a PWSTR and is passed as given, and a null pSid throws.
        /// </summary>
        internal static unsafe BOOL AddConditionalAce(ref ACL pAcl, ACE_REVISION dwAceRevision, ACE_FLAGS AceFlags, byte AceType, uint AccessMask, SafeHandle pSid, PWSTR ConditionStr, out uint ReturnLength)
        {
            bool pSidAddRef = false;
            try
            {
                fixed (uint* pReturnLength = &ReturnLength)
                fixed (ACL* __pAcl = &pAcl)
                {
                    PSID __pSid;
                    if (pSid is not null)
                    {
                        pSid.DangerousAddRef(ref pSidAddRef);
                        __pSid = (PSID)pSid.DangerousGetHandle();
                    }
                    else
                    {
                        throw new global::System.ArgumentNullException(paramName: nameof(pSid));
                    }

                    BOOL __result = AddConditionalAce(__pAcl, dwAceRevision, AceFlags, AceType, AccessMask, __pSid, ConditionStr, pReturnLength);
                    return __result;
                }
            }
            finally
            {
                if (pSidAddRef)
                {
                    pSid.DangerousRelease();
                }
            }
        }

        /// <summary>
        /// cchName and cchReferencedDomainName are counts in characters that go both ways. The
        /// caller sets each to its buffer size, and if a buffer is too small the native call fails
        /// and writes the size it needs. For example, passing both counts as 0 returns FALSE with
        /// the required lengths, after which the caller can allocate and retry. A null lpSystemName
        /// pins to a null pointer, which asks the local system.
        /// </summary>
        internal static unsafe BOOL LookupAccountSid(string lpSystemName, SafeHandle Sid, PWSTR Name, ref uint cchName, PWSTR ReferencedDomainName, ref uint cchReferencedDomainName, out SID_NAME_USE peUse)
        {
            bool SidAddRef = false;
            try
            {
                // All four fixed statements share one block, so both counters, the out variable
                // and the system-name string stay pinned until the native call returns.
                fixed (SID_NAME_USE* pPeUse = &peUse)
                fixed (uint* pCchReferencedDomainName = &cchReferencedDomainName)
                fixed (uint* pCchName = &cchName)
                fixed (char* lpSystemName2 = lpSystemName)
                {
                    PSID __Sid;
                    if (Sid is not null)
                    {
                        Sid.DangerousAddRef(ref SidAddRef);
                        __Sid = (PSID)Sid.DangerousGetHandle();
                    }
                    else
                    {
                        throw new global::System.ArgumentNullException(paramName: nameof(Sid));
                    }

                    BOOL __result = LookupAccountSid((PCWSTR)lpSystemName2, __Sid, Name, pCchName, ReferencedDomainName, pCchReferencedDomainName, pPeUse);
                    return __result;
                }
            }
            finally
            {
                if (SidAddRef)
                {
                    Sid.DangerousRelease();
                }
            }
        }

        /// <summary>
        /// Sid here is a raw PSID buffer, not a SafeHandle, so nothing is reference-counted. cbSid
        /// is its size in bytes while cchReferencedDomainName counts characters, and both are
        /// pinned so the native call can report the sizes it needs.
        /// </summary>
        internal static unsafe BOOL LookupAccountName(string lpSystemName, string lpAccountName, PSID Sid, ref uint cbSid, PWSTR ReferencedDomainName, ref uint cchReferencedDomainName, out SID_NAME_USE peUse)
        {
            fixed (SID_NAME_USE* pPeUse = &peUse)
            fixed (uint* pCchReferencedDomainName = &cchReferencedDomainName)
            fixed (uint* pCbSid = &cbSid)
            fixed (char* lpAccountName2 = lpAccountName)
            fixed (char* lpSystemName2 = lpSystemName)
            {
                BOOL __result = LookupAccountName((PCWSTR)lpSystemName2, (PCWSTR)lpAccountName2, Sid, pCbSid, ReferencedDomainName, pCchReferencedDomainName, pPeUse);
                return __result;
            }
        }

        /// <summary>
        /// Turns a privilege name into the LUID, which is written straight into the caller's out
        /// variable. Both strings are pinned, and a null lpSystemName pins to a null pointer.
        /// </summary>
        internal static unsafe BOOL LookupPrivilegeValue(string lpSystemName, string lpName, out LUID lpLuid)
        {
            fixed (LUID* pLpLuid = &lpLuid)
            fixed (char* lpName2 = lpName)
            fixed (char* lpSystemName2 = lpSystemName)
            {
                BOOL __result = LookupPrivilegeValue((PCWSTR)lpSystemName2, (PCWSTR)lpName2, pLpLuid);
                return __result;
            }
        }

        /// <summary>
        /// The reverse of LookupPrivilegeValue. lpLuid is passed by in and pinned for its address,
        /// and cchName carries the lpName buffer size in and the written or needed length out.
        /// </summary>
        internal static unsafe BOOL LookupPrivilegeName(string lpSystemName, in LUID lpLuid, PWSTR lpName, ref uint cchName)
        {
            fixed (uint* pCchName = &cchName)
            fixed (LUID* pLpLuid = &lpLuid)
            fixed (char* lpSystemName2 = lpSystemName)
            {
                BOOL __result = LookupPrivilegeName((PCWSTR)lpSystemName2, pLpLuid, lpName, pCchName);
                return __result;
            }
        }

        /// <summary>
        /// Pins two strings and two counters. lpLanguageId receives the language of the returned
        /// display name, and cchDisplayName is sized in and out in the same way as cchName above.
        /// </summary>
        internal static unsafe BOOL LookupPrivilegeDisplayName(string lpSystemName, string lpName, PWSTR lpDisplayName, ref uint cchDisplayName, out uint lpLanguageId)
        {
            fixed (uint* pLpLanguageId = &lpLanguageId)
            fixed (uint* pCchDisplayName = &cchDisplayName)
            fixed (char* lpName2 = lpName)
            fixed (char* lpSystemName2 = lpSystemName)
            {
                BOOL __result = LookupPrivilegeDisplayName((PCWSTR)lpSystemName2, (PCWSTR)lpName2, lpDisplayName, pCchDisplayName, pLpLanguageId);
                return __result;
            }
        }

        /// <summary>
        /// Pins the user name, domain and password strings for one native call; a null domain
        /// becomes a null pointer.
        /// </summary>
        internal static unsafe BOOL LogonUser(string lpszUsername, string lpszDomain, string lpszPassword, LOGON32_LOGON dwLogonType, LOGON32_PROVIDER dwLogonProvider, out Microsoft.Win32.SafeHandles.SafeFileHandle phToken)
        {
            fixed (char* lpszPassword2 = lpszPassword)
            fixed (char* lpszDomain2 = lpszDomain)
            fixed (char* lpszUsername2 = lpszUsername)
            {
                HANDLE __phToken_native;
                // The native token lands in a local HANDLE first, because native code cannot write
                // an out SafeFileHandle directly; it is wrapped on the next line.
                BOOL __result = LogonUser((PCWSTR)lpszUsername2, (PCWSTR)lpszDomain2, (PCWSTR)lpszPassword2, dwLogonType, dwLogonProvider, &__phToken_native);
                // The token is wrapped whatever the result, with ownsHandle true. Callers should
                // check the returned BOOL and the handle's IsInvalid before use, and should
                // dispose the wrapper in every case.
                phToken = new Microsoft.Win32.SafeHandles.SafeFileHandle(__phToken_native, true);
                return __result;
            }
        }

        /// <summary>
        /// Extends LogonUser with a logon SID and optional profile and quota outputs.
        /// ppProfileBuffer, pdwProfileLength and pQuotaLimits are raw pointers that the caller
        /// supplies and owns, and they are passed as given.
        /// </summary>
        internal static unsafe BOOL LogonUserEx(string lpszUsername, string lpszDomain, string lpszPassword, LOGON32_LOGON dwLogonType, LOGON32_PROVIDER dwLogonProvider, out Microsoft.Win32.SafeHandles.SafeFileHandle phToken, out FreeSidSafeHandle ppLogonSid, void** ppProfileBuffer, uint* pdwProfileLength, QUOTA_LIMITS* pQuotaLimits)
        {
            fixed (char* lpszPassword2 = lpszPassword)
            fixed (char* lpszDomain2 = lpszDomain)
            fixed (char* lpszUsername2 = lpszUsername)
            {
                HANDLE __phToken_native;
                PSID __ppLogonSid_native;
                BOOL __result = LogonUserEx((PCWSTR)lpszUsername2, (PCWSTR)lpszDomain2, (PCWSTR)lpszPassword2, dwLogonType, dwLogonProvider, &__phToken_native, &__ppLogonSid_native, ppProfileBuffer, pdwProfileLength, pQuotaLimits);
                phToken = new Microsoft.Win32.SafeHandles.SafeFileHandle(__phToken_native, true);
                // The logon SID is wrapped the same way as the token, with ownsHandle true,
                // whatever __result is, so the caller should check the result before using either
                // wrapper and dispose both.
                ppLogonSid = new FreeSidSafeHandle(__ppLogonSid_native, true);
                return __result;
            }
        }

        /// <summary>
        /// The provider handle is an nuint written through the pinned out variable. szContainer and
        /// szProvider may be null and then pass as null pointers.
        /// </summary>
        internal static unsafe BOOL CryptAcquireContext(out nuint phProv, string szContainer, string szProvider, uint dwProvType, uint dwFlags)
        {
            fixed (char* szProvider2 = szProvider)
            fixed (char* szContainer2 = szContainer)
            fixed (nuint* pPhProv = &phProv)
            {
                BOOL __result = CryptAcquireContext(pPhProv, (PCWSTR)szContainer2, (PCWSTR)szProvider2, dwProvType, dwFlags);
                return __result;
            }
        }

        /// <summary>
        /// phKey is pinned so the native call writes the new key handle into the caller's variable.
        /// </summary>
        internal static unsafe BOOL CryptGenKey(nuint hProv, ALG_ID Algid, CRYPT_KEY_FLAGS dwFlags, out nuint phKey)
        {
            fixed (nuint* pPhKey = &phKey)
            {
                BOOL __result = CryptGenKey(hProv, Algid, dwFlags, pPhKey);
                return __result;
            }
        }

        /// <summary>
        /// hBaseData is a hash handle passed by value; as in CryptGenKey, the key handle comes back
        /// through the pinned out variable.
        /// </summary>
        internal static unsafe BOOL CryptDeriveKey(nuint hProv, ALG_ID Algid, nuint hBaseData, uint dwFlags, out nuint phKey)
        {
            fixed (nuint* pPhKey = &phKey)
            {
                BOOL __result = CryptDeriveKey(hProv, Algid, hBaseData, dwFlags, pPhKey);
                return __result;
            }
        }

        /// <summary>
        /// Only the address of pbData is passed, with no length, so the referenced byte must be the
        /// first of a block as long as dwParam needs.
        /// </summary>
        internal static unsafe BOOL CryptSetKeyParam(nuint hKey, CRYPT_KEY_PARAM_ID dwParam, in byte pbData, uint dwFlags)
        {
            fixed (byte* pPbData = &pbData)
            {
                BOOL __result = CryptSetKeyParam(hKey, dwParam, pPbData, dwFlags);
                return __result;
            }
        }

        /// <summary>
        /// pbData is a raw buffer. pdwDataLen carries its size in and the number of bytes written,
        /// or needed, out; with pbData null the call only reports the required size.
        /// </summary>
        internal static unsafe BOOL CryptGetKeyParam(nuint hKey, CRYPT_KEY_PARAM_ID dwParam, byte* pbData, ref uint pdwDataLen, uint dwFlags)
        {
            fixed (uint* pPdwDataLen = &pdwDataLen)
            {
                BOOL __result = CryptGetKeyParam(hKey, dwParam, pbData, pPdwDataLen, dwFlags);
                return __result;
            }
        }

        /// <summary>
        /// Same address-only rule as CryptSetKeyParam, applied to a hash object.
        /// </summary>
        internal static unsafe BOOL CryptSetHashParam(nuint hHash, CRYPT_SET_HASH_PARAM dwParam, in byte pbData, uint dwFlags)
        {
            fixed (byte* pPbData = &pbData)
            {
                BOOL __result = CryptSetHashParam(hHash, dwParam, pPbData, dwFlags);
                return __result;
            }
        }

        /// <summary>
        /// Same two-way length rule as CryptGetKeyParam; here dwParam is a plain uint, not an enum.
        /// </summary>
        internal static unsafe BOOL CryptGetHashParam(nuint hHash, uint dwParam, byte* pbData, ref uint pdwDataLen, uint dwFlags)
        {
            fixed (uint* pPdwDataLen = &pdwDataLen)
            {
                BOOL __result = CryptGetHashParam(hHash, dwParam, pbData, pPdwDataLen, dwFlags);
                return __result;
            }
        }

        /// <summary>
        /// Same address-only rule as CryptSetKeyParam, applied to the provider.
        /// </summary>
        internal static unsafe BOOL CryptSetProvParam(nuint hProv, CRYPT_SET_PROV_PARAM_ID dwParam, in byte pbData, uint dwFlags)
        {
            fixed (byte* pPbData = &pbData)
            {
                BOOL __result = CryptSetProvParam(hProv, dwParam, pPbData, dwFlags);
                return __result;
            }
        }

        /// <summary>
        /// Same two-way length rule as CryptGetKeyParam, for provider parameters.
        /// </summary>
        internal static unsafe BOOL CryptGetProvParam(nuint hProv, uint dwParam, byte* pbData, ref uint pdwDataLen, uint dwFlags)
        {
            fixed (uint* pPdwDataLen = &pdwDataLen)
            {
                BOOL __result = CryptGetProvParam(hProv, dwParam, pbData, pPdwDataLen, dwFlags);
                return __result;
            }
        }

        /// <summary>
        /// Fills the whole span with random bytes. The length sent is the span's own length, so the
        /// count cannot disagree with the buffer.
        /// </summary>
        internal static unsafe BOOL CryptGenRandom(nuint hProv, global::System.Span<byte> pbBuffer)
        {
            // For an empty span GetPinnableReference gives a null reference, so the pointer is
            // null and the length passed is 0.
            fixed (byte* pbBuffer2 = &pbBuffer.GetPinnableReference())
            {
                // The int-to-uint cast cannot overflow, because a span's length is never negative.
                BOOL __result = CryptGenRandom(hProv, (uint)pbBuffer.Length, pbBuffer2);
                return __result;
            }
        }

        /// <summary>
        /// Gets a handle to the user key named by dwKeySpec, written through the pinned out
        /// variable.
        /// </summary>
        internal static unsafe BOOL CryptGetUserKey(nuint hProv, uint dwKeySpec, out nuint phUserKey)
        {
            fixed (nuint* pPhUserKey = &phUserKey)
            {
                BOOL __result = CryptGetUserKey(hProv, dwKeySpec, pPhUserKey);
                return __result;
            }
        }

        /// <summary>
        /// pbData may be null to ask for the blob size. pdwDataLen then returns the number of bytes
        /// to allocate before calling again with a buffer.
        /// </summary>
        internal static unsafe BOOL CryptExportKey(nuint hKey, nuint hExpKey, uint dwBlobType, CRYPT_KEY_FLAGS dwFlags, byte* pbData, ref uint pdwDataLen)
        {
            fixed (uint* pPdwDataLen = &pdwDataLen)
            {
                BOOL __result = CryptExportKey(hKey, hExpKey, dwBlobType, dwFlags, pbData, pPdwDataLen);
                return __result;
            }
        }

        /// <summary>
        /// The blob's pointer and length both come from the span, so the length passed matches the
        /// data exactly.
        /// </summary>
        internal static unsafe BOOL CryptImportKey(nuint hProv, global::System.ReadOnlySpan<byte> pbData, nuint hPubKey, CRYPT_KEY_FLAGS dwFlags, out nuint phKey)
        {
            fixed (byte* pbData2 = &pbData.GetPinnableReference())
            fixed (nuint* pPhKey = &phKey)
            {
                BOOL __result = CryptImportKey(hProv, pbData2, (uint)pbData.Length, hPubKey, dwFlags, pPhKey);
                return __result;
            }
        }

        /// <summary>
        /// pdwDataLen and the span's length play different roles. pdwDataLen is the number of
        /// plaintext bytes in the span on entry and the ciphertext length on return, while the
        /// span's length is passed as the buffer capacity. For example, 10 bytes of data in a
        /// 16-byte span, with a padded cipher that has 8-byte blocks, gives pdwDataLen 10 in and 16
        /// out. A 10-byte span would fail because the output does not fit.
        /// </summary>
        internal static unsafe BOOL CryptEncrypt(nuint hKey, nuint hHash, BOOL Final, uint dwFlags, global::System.Span<byte> pbData, ref uint pdwDataLen)
        {
            fixed (uint* pPdwDataLen = &pdwDataLen)
            fixed (byte* pbData2 = &pbData.GetPinnableReference())
            {
                // The capacity goes last, after the length pointer, in the order the native
                // parameters take.
                BOOL __result = CryptEncrypt(hKey, hHash, Final, dwFlags, pbData2, pPdwDataLen, (uint)pbData.Length);
                return __result;
            }
        }

        /// <summary>
        /// Decrypts in place in the raw buffer. pdwDataLen gives the ciphertext length on entry and
        /// the plaintext length on return, which can be shorter once padding is removed.
        /// </summary>
        internal static unsafe BOOL CryptDecrypt(nuint hKey, nuint hHash, BOOL Final, uint dwFlags, byte* pbData, ref uint pdwDataLen)
        {
            fixed (uint* pPdwDataLen = &pdwDataLen)
            {
                BOOL __result = CryptDecrypt(hKey, hHash, Final, dwFlags, pbData, pPdwDataLen);
                return __result;
            }
        }

        /// <summary>
        /// hKey is passed by value and matters only for keyed hash algorithms. The new hash handle
        /// is written through the pinned out variable.
        /// </summary>
        internal static unsafe BOOL CryptCreateHash(nuint hProv, ALG_ID Algid, nuint hKey, uint dwFlags, out nuint phHash)
        {
            fixed (nuint* pPhHash = &phHash)
            {
                BOOL __result = CryptCreateHash(hProv, Algid, hKey, dwFlags, pPhHash);
                return __result;
            }
        }

        /// <summary>
        /// Hashes exactly the bytes of the span; an empty span passes a null pointer with length 0.
        /// </summary>
        internal static unsafe BOOL CryptHashData(nuint hHash, global::System.ReadOnlySpan<byte> pbData, uint dwFlags)
        {
            fixed (byte* pbData2 = &pbData.GetPinnableReference())
            {
                BOOL __result = CryptHashData(hHash, pbData2, (uint)pbData.Length, dwFlags);
                return __result;
            }
        }

        /// <summary>
        /// pbSignature may be null to learn the signature size through pdwSigLen. szDescription is
        /// pinned and may be null.
        /// </summary>
        internal static unsafe BOOL CryptSignHash(nuint hHash, uint dwKeySpec, string szDescription, uint dwFlags, byte* pbSignature, ref uint pdwSigLen)
        {
            fixed (uint* pPdwSigLen = &pdwSigLen)
            fixed (char* szDescription2 = szDescription)
            {
                BOOL __result = CryptSignHash(hHash, dwKeySpec, (PCWSTR)szDescription2, dwFlags, pbSignature, pPdwSigLen);
                return __result;
            }
        }

        /// <summary>
        /// The signature pointer and length both come from the span, and szDescription pins to a
        /// null pointer when it is null.
        /// </summary>
        internal static unsafe BOOL CryptVerifySignature(nuint hHash, global::System.ReadOnlySpan<byte> pbSignature, nuint hPubKey, string szDescription, uint dwFlags)
        {
            fixed (char* szDescription2 = szDescription)
            fixed (byte* pbSignature2 = &pbSignature.GetPinnableReference())
            {
                BOOL __result = CryptVerifySignature(hHash, pbSignature2, (uint)pbSignature.Length, hPubKey, (PCWSTR)szDescription2, dwFlags);
                return __result;
            }
        }

        /// <summary>
        /// Pins the provider name for a single call and forwards the provider type unchanged.
        /// </summary>
        internal static unsafe BOOL CryptSetProvider(string pszProvName, uint dwProvType)
        {
            fixed (char* pszProvName2 = pszProvName)
            {
                BOOL __result = CryptSetProvider((PCWSTR)pszProvName2, dwProvType);
                return __result;
            }
        }

        /// <summary>
        /// The native function's reserved pointer argument is always passed as null here, so
        /// callers supply only the name, type and flags.
        /// </summary>
        internal static unsafe BOOL CryptSetProviderEx(string pszProvName, uint dwProvType, uint dwFlags)
        {
            fixed (char* pszProvName2 = pszProvName)
            {
                BOOL __result = CryptSetProviderEx((PCWSTR)pszProvName2, dwProvType, null, dwFlags);
                return __result;
            }
        }

        /// <summary>
        /// pcbProvName is a byte count in and out, not a character count, so a buffer of n UTF-16
        /// characters needs 2n bytes. The reserved argument is passed as null.
        /// </summary>
        internal static unsafe BOOL CryptGetDefaultProvider(uint dwProvType, uint dwFlags, PWSTR pszProvName, ref uint pcbProvName)
        {
            fixed (uint* pPcbProvName = &pcbProvName)
            {
                BOOL __result = CryptGetDefaultProvider(dwProvType, null, dwFlags, pszProvName, pPcbProvName);
                return __result;
            }
        }

        /// <summary>
        /// Works by index: callers start dwIndex at 0 and raise it until the call fails with no
        /// more items. The reserved argument is passed as null.
        /// </summary>
        internal static unsafe BOOL CryptEnumProviderTypes(uint dwIndex, uint dwFlags, out uint pdwProvType, PWSTR szTypeName, ref uint pcbTypeName)
        {
            fixed (uint* pPcbTypeName = &pcbTypeName)
            fixed (uint* pPdwProvType = &pdwProvType)
            {
                BOOL __result = CryptEnumProviderTypes(dwIndex, null, dwFlags, pPdwProvType, szTypeName, pPcbTypeName);
                return __result;
            }
        }

        /// <summary>
        /// Same index-driven enumeration as CryptEnumProviderTypes, but it yields provider names;
        /// pcbProvName again counts bytes.
        /// </summary>
        internal static unsafe BOOL CryptEnumProviders(uint dwIndex, uint dwFlags, out uint pdwProvType, PWSTR szProvName, ref uint pcbProvName)
        {
            fixed (uint* pPcbProvName = &pcbProvName)
            fixed (uint* pPdwProvType = &pdwProvType)
            {
                BOOL __result = CryptEnumProviders(dwIndex, null, dwFlags, pPdwProvType, szProvName, pPcbProvName);
                return __result;
            }
        }

        /// <summary>
        /// Needs no pinning, because the handle and flags are values and the reserved pointer is
        /// null. Each successful call adds a reference to the context that a matching
        /// CryptReleaseContext must balance.
        /// </summary>
        internal static unsafe BOOL CryptContextAddRef(nuint hProv, uint dwFlags)
        {
            BOOL __result = CryptContextAddRef(hProv, null, dwFlags);
            return __result;
        }
    }
}
