/*
 * Adapts managed-friendly arguments for LSA, audit-policy, SAFER, ACL/trustee, SID-string and
 * credential-store calls into raw pointer forms, then forwards each call to the same-named pointer
 * overload and returns its status unchanged. Most wrappers pin `in`, `out` and `ref` arguments and
 * strings with `fixed`, so their addresses stay valid for the whole native call. Spans become a
 * pointer to the first element plus a uint element count. Where a SafeHandle is accepted, the
 * wrapper adds a reference before reading its raw value and releases it in a finally block, so the
 * handle cannot be closed mid-call. None of the wrappers checks the returned status, and some raw
 * SID or token outputs are wrapped in safe handle objects before returning.
 */
namespace Windows.Win32;

internal static partial class PInvoke
{
    /// <summary>
    /// Returns the NTSTATUS exactly as the native call produced it. The pointer written into
    /// PrivateData is set by the native call, and this wrapper neither reads nor frees it.
    /// </summary>
    internal static unsafe global::Windows.Win32.Foundation.NTSTATUS LsaRetrievePrivateData(global::System.Runtime.InteropServices.SafeHandle PolicyHandle, in global::Windows.Win32.Security.Authentication.Identity.LSA_UNICODE_STRING KeyName, out global::Windows.Win32.Security.Authentication.Identity.LSA_UNICODE_STRING* PrivateData)
    {
        // Becomes true only once DangerousAddRef succeeds, so the finally block releases exactly
        // the reference that was taken. If the null check throws or AddRef fails, nothing is
        // released.
        bool PolicyHandle_gotRef = false;
        try
        {
            // Pinning the out parameter gives the native call a stable address to write the result
            // pointer into. KeyName is passed by address, so the native side reads the caller's
            // struct (or the compiler's temporary for it) in place.
            fixed (global::Windows.Win32.Security.Authentication.Identity.LSA_UNICODE_STRING** local_PrivateData = &PrivateData)
            fixed (global::Windows.Win32.Security.Authentication.Identity.LSA_UNICODE_STRING* local_KeyName = &KeyName)
            {
                global::Windows.Win32.Security.Authentication.Identity.LSA_HANDLE __PolicyHandle;
                if (PolicyHandle is object)
                {
                    // DangerousAddRef throws ObjectDisposedException if the handle is already
                    // closed. The raw value is read only after the reference is held, so a
                    // concurrent Dispose cannot free it before the call returns.
                    PolicyHandle.DangerousAddRef(ref PolicyHandle_gotRef);
                    __PolicyHandle = (global::Windows.Win32.Security.Authentication.Identity.LSA_HANDLE)PolicyHandle.DangerousGetHandle();
                }
                else
                {
                    // The null check sits inside the try, but PolicyHandle_gotRef is still false
                    // at this point, so the finally block skips DangerousRelease.
                    throw new global::System.ArgumentNullException(nameof(PolicyHandle));
                }

                // Overload resolution picks the pointer form here, because local_KeyName and
                // local_PrivateData are pointers and __PolicyHandle is an LSA_HANDLE.
                global::Windows.Win32.Foundation.NTSTATUS __result = LsaRetrievePrivateData(__PolicyHandle, local_KeyName, local_PrivateData);
                return __result;
            }
        }
        finally
        {
            // Runs on every exit path, including the return above and any exception from the
            // native call, so the reference count taken earlier stays balanced.
            if (PolicyHandle_gotRef)
                PolicyHandle.DangerousRelease();
        }
    }

    /// <summary>
    /// Uses the same add-ref, pin and forward steps as LsaRetrievePrivateData. HighestRecordType is
    /// an enum passed by value without pinning. The structure pointer written to ForestTrustInfo is
    /// neither read nor released here.
    /// </summary>
    internal static unsafe global::Windows.Win32.Foundation.NTSTATUS LsaQueryForestTrustInformation2(global::System.Runtime.InteropServices.SafeHandle PolicyHandle, in global::Windows.Win32.Security.Authentication.Identity.LSA_UNICODE_STRING TrustedDomainName, global::Windows.Win32.Security.Authentication.Identity.LSA_FOREST_TRUST_RECORD_TYPE HighestRecordType, out global::Windows.Win32.Security.Authentication.Identity.LSA_FOREST_TRUST_INFORMATION2* ForestTrustInfo)
    {
        bool PolicyHandle_gotRef = false;
        try
        {
            fixed (global::Windows.Win32.Security.Authentication.Identity.LSA_FOREST_TRUST_INFORMATION2** local_ForestTrustInfo = &ForestTrustInfo)
            fixed (global::Windows.Win32.Security.Authentication.Identity.LSA_UNICODE_STRING* local_TrustedDomainName = &TrustedDomainName)
            {
                global::Windows.Win32.Security.Authentication.Identity.LSA_HANDLE __PolicyHandle;
                if (PolicyHandle is object)
                {
                    PolicyHandle.DangerousAddRef(ref PolicyHandle_gotRef);
                    __PolicyHandle = (global::Windows.Win32.Security.Authentication.Identity.LSA_HANDLE)PolicyHandle.DangerousGetHandle();
                }
                else
                {
                    throw new global::System.ArgumentNullException(nameof(PolicyHandle));
                }

                // The arguments keep the native order: the handle, then the domain name, then the
                // record-type limit, then the output slot.
                global::Windows.Win32.Foundation.NTSTATUS __result = LsaQueryForestTrustInformation2(__PolicyHandle, local_TrustedDomainName, HighestRecordType, local_ForestTrustInfo);
                return __result;
            }
        }
        finally
        {
            if (PolicyHandle_gotRef)
                PolicyHandle.DangerousRelease();
        }
    }

    /// <summary>
    /// CheckOnly is forwarded unchanged as a BOOLEAN. ForestTrustInfo and TrustedDomainName are
    /// inputs pinned for the call, while CollisionInfo receives a pointer from the native side. The
    /// three stacked fixed statements keep all three addresses pinned until the call returns.
    /// </summary>
    internal static unsafe global::Windows.Win32.Foundation.NTSTATUS LsaSetForestTrustInformation2(global::System.Runtime.InteropServices.SafeHandle PolicyHandle, in global::Windows.Win32.Security.Authentication.Identity.LSA_UNICODE_STRING TrustedDomainName, global::Windows.Win32.Security.Authentication.Identity.LSA_FOREST_TRUST_RECORD_TYPE HighestRecordType, in global::Windows.Win32.Security.Authentication.Identity.LSA_FOREST_TRUST_INFORMATION2 ForestTrustInfo, global::Windows.Win32.Foundation.BOOLEAN CheckOnly, out global::Windows.Win32.Security.Authentication.Identity.LSA_FOREST_TRUST_COLLISION_INFORMATION* CollisionInfo)
    {
        bool PolicyHandle_gotRef = false;
        try
        {
            fixed (global::Windows.Win32.Security.Authentication.Identity.LSA_FOREST_TRUST_COLLISION_INFORMATION** local_CollisionInfo = &CollisionInfo)
            fixed (global::Windows.Win32.Security.Authentication.Identity.LSA_FOREST_TRUST_INFORMATION2* local_ForestTrustInfo = &ForestTrustInfo)
            fixed (global::Windows.Win32.Security.Authentication.Identity.LSA_UNICODE_STRING* local_TrustedDomainName = &TrustedDomainName)
            {
                global::Windows.Win32.Security.Authentication.Identity.LSA_HANDLE __PolicyHandle;
                if (PolicyHandle is object)
                {
                    PolicyHandle.DangerousAddRef(ref PolicyHandle_gotRef);
                    __PolicyHandle = (global::Windows.Win32.Security.Authentication.Identity.LSA_HANDLE)PolicyHandle.DangerousGetHandle();
                }
                else
                {
                    throw new global::System.ArgumentNullException(nameof(PolicyHandle));
                }

                // The returned NTSTATUS is the only signal of success; CollisionInfo is not
                // inspected before returning.
                global::Windows.Win32.Foundation.NTSTATUS __result = LsaSetForestTrustInformation2(__PolicyHandle, local_TrustedDomainName, HighestRecordType, local_ForestTrustInfo, CheckOnly, local_CollisionInfo);
                return __result;
            }
        }
        finally
        {
            if (PolicyHandle_gotRef)
                PolicyHandle.DangerousRelease();
        }
    }

    /// <summary>
    /// The span's length is cast to uint and passed as the element count beside a pointer to its
    /// first element. For example, a span of 3 entries becomes (pointer to entry 0, 3u), and an
    /// empty span yields a null pointer with a count of 0.
    /// </summary>
    internal static unsafe global::Windows.Win32.Foundation.BOOLEAN AuditSetSystemPolicy(global::System.Span<global::Windows.Win32.Security.Authentication.Identity.AUDIT_POLICY_INFORMATION> pAuditPolicy)
    {
        // GetPinnableReference lets fixed pin the span's backing memory for the duration of the
        // block, whether that memory is an array, stack memory or native memory.
        fixed (global::Windows.Win32.Security.Authentication.Identity.AUDIT_POLICY_INFORMATION* local_pAuditPolicy = &pAuditPolicy.GetPinnableReference())
        {
            global::Windows.Win32.Foundation.BOOLEAN __result = AuditSetSystemPolicy(local_pAuditPolicy, (uint)pAuditPolicy.Length);
            return __result;
        }
    }

    /// <summary>
    /// Combines the span handling of AuditSetSystemPolicy with the SafeHandle add-ref pattern. The
    /// handle's raw value is cast to PSID, so it is treated as a SID pointer by the native call.
    /// </summary>
    internal static unsafe global::Windows.Win32.Foundation.BOOLEAN AuditSetPerUserPolicy(global::System.Runtime.InteropServices.SafeHandle pSid, global::System.Span<global::Windows.Win32.Security.Authentication.Identity.AUDIT_POLICY_INFORMATION> pAuditPolicy)
    {
        bool pSid_gotRef = false;
        try
        {
            fixed (global::Windows.Win32.Security.Authentication.Identity.AUDIT_POLICY_INFORMATION* local_pAuditPolicy = &pAuditPolicy.GetPinnableReference())
            {
                global::Windows.Win32.Security.PSID __pSid;
                if (pSid is object)
                {
                    pSid.DangerousAddRef(ref pSid_gotRef);
                    __pSid = (global::Windows.Win32.Security.PSID)pSid.DangerousGetHandle();
                }
                else
                {
                    throw new global::System.ArgumentNullException(nameof(pSid));
                }

                // The SID comes first, then the array pointer, then the count taken from
                // pAuditPolicy.Length.
                global::Windows.Win32.Foundation.BOOLEAN __result = AuditSetPerUserPolicy(__pSid, local_pAuditPolicy, (uint)pAuditPolicy.Length);
                return __result;
            }
        }
        finally
        {
            if (pSid_gotRef)
                pSid.DangerousRelease();
        }
    }

    /// <summary>
    /// The read-only span of subcategory GUIDs is pinned and sent with its count. The native call
    /// writes an array pointer into ppAuditPolicy, and this wrapper neither copies nor frees that
    /// array.
    /// </summary>
    internal static unsafe global::Windows.Win32.Foundation.BOOLEAN AuditQuerySystemPolicy(global::System.ReadOnlySpan<global::System.Guid> pSubCategoryGuids, out global::Windows.Win32.Security.Authentication.Identity.AUDIT_POLICY_INFORMATION* ppAuditPolicy)
    {
        fixed (global::Windows.Win32.Security.Authentication.Identity.AUDIT_POLICY_INFORMATION** local_ppAuditPolicy = &ppAuditPolicy)
        fixed (global::System.Guid* local_pSubCategoryGuids = &pSubCategoryGuids.GetPinnableReference())
        {
            // The count passed is the number of GUIDs in the span, not a byte size. For example, 2
            // GUIDs become 2u, not 32.
            global::Windows.Win32.Foundation.BOOLEAN __result = AuditQuerySystemPolicy(local_pSubCategoryGuids, (uint)pSubCategoryGuids.Length, local_ppAuditPolicy);
            return __result;
        }
    }

    /// <summary>
    /// Per-user variant of AuditQuerySystemPolicy: it handles the GUID span and output pointer the
    /// same way, and adds the pSid add-ref and release around the call.
    /// </summary>
    internal static unsafe global::Windows.Win32.Foundation.BOOLEAN AuditQueryPerUserPolicy(global::System.Runtime.InteropServices.SafeHandle pSid, global::System.ReadOnlySpan<global::System.Guid> pSubCategoryGuids, out global::Windows.Win32.Security.Authentication.Identity.AUDIT_POLICY_INFORMATION* ppAuditPolicy)
    {
        bool pSid_gotRef = false;
        try
        {
            fixed (global::Windows.Win32.Security.Authentication.Identity.AUDIT_POLICY_INFORMATION** local_ppAuditPolicy = &ppAuditPolicy)
            fixed (global::System.Guid* local_pSubCategoryGuids = &pSubCategoryGuids.GetPinnableReference())
            {
                global::Windows.Win32.Security.PSID __pSid;
                if (pSid is object)
                {
                    pSid.DangerousAddRef(ref pSid_gotRef);
                    __pSid = (global::Windows.Win32.Security.PSID)pSid.DangerousGetHandle();
                }
                else
                {
                    throw new global::System.ArgumentNullException(nameof(pSid));
                }

                global::Windows.Win32.Foundation.BOOLEAN __result = AuditQueryPerUserPolicy(__pSid, local_pSubCategoryGuids, (uint)pSubCategoryGuids.Length, local_ppAuditPolicy);
                return __result;
            }
        }
        finally
        {
            if (pSid_gotRef)
                pSid.DangerousRelease();
        }
    }

    /// <summary>
    /// Only the out pointer is pinned, so the native call can store the SID array address there.
    /// The BOOLEAN result is returned without inspection.
    /// </summary>
    internal static unsafe global::Windows.Win32.Foundation.BOOLEAN AuditEnumeratePerUserPolicy(out global::Windows.Win32.Security.Authentication.Identity.POLICY_AUDIT_SID_ARRAY* ppAuditSidArray)
    {
        fixed (global::Windows.Win32.Security.Authentication.Identity.POLICY_AUDIT_SID_ARRAY** local_ppAuditSidArray = &ppAuditSidArray)
        {
            global::Windows.Win32.Foundation.BOOLEAN __result = AuditEnumeratePerUserPolicy(local_ppAuditSidArray);
            return __result;
        }
    }

    /// <summary>
    /// Same shape as AuditQueryPerUserPolicy; only the forwarded call differs. A null pSid throws
    /// ArgumentNullException before any native call is made.
    /// </summary>
    internal static unsafe global::Windows.Win32.Foundation.BOOLEAN AuditComputeEffectivePolicyBySid(global::System.Runtime.InteropServices.SafeHandle pSid, global::System.ReadOnlySpan<global::System.Guid> pSubCategoryGuids, out global::Windows.Win32.Security.Authentication.Identity.AUDIT_POLICY_INFORMATION* ppAuditPolicy)
    {
        bool pSid_gotRef = false;
        try
        {
            fixed (global::Windows.Win32.Security.Authentication.Identity.AUDIT_POLICY_INFORMATION** local_ppAuditPolicy = &ppAuditPolicy)
            fixed (global::System.Guid* local_pSubCategoryGuids = &pSubCategoryGuids.GetPinnableReference())
            {
                global::Windows.Win32.Security.PSID __pSid;
                if (pSid is object)
                {
                    pSid.DangerousAddRef(ref pSid_gotRef);
                    __pSid = (global::Windows.Win32.Security.PSID)pSid.DangerousGetHandle();
                }
                else
                {
                    throw new global::System.ArgumentNullException(nameof(pSid));
                }

                global::Windows.Win32.Foundation.BOOLEAN __result = AuditComputeEffectivePolicyBySid(__pSid, local_pSubCategoryGuids, (uint)pSubCategoryGuids.Length, local_ppAuditPolicy);
                return __result;
            }
        }
        finally
        {
            if (pSid_gotRef)
                pSid.DangerousRelease();
        }
    }

    /// <summary>
    /// Same flow as AuditComputeEffectivePolicyBySid, except that the SafeHandle's value is
    /// forwarded as a HANDLE instead of a PSID.
    /// </summary>
    internal static unsafe global::Windows.Win32.Foundation.BOOLEAN AuditComputeEffectivePolicyByToken(global::System.Runtime.InteropServices.SafeHandle hTokenHandle, global::System.ReadOnlySpan<global::System.Guid> pSubCategoryGuids, out global::Windows.Win32.Security.Authentication.Identity.AUDIT_POLICY_INFORMATION* ppAuditPolicy)
    {
        bool hTokenHandle_gotRef = false;
        try
        {
            fixed (global::Windows.Win32.Security.Authentication.Identity.AUDIT_POLICY_INFORMATION** local_ppAuditPolicy = &ppAuditPolicy)
            fixed (global::System.Guid* local_pSubCategoryGuids = &pSubCategoryGuids.GetPinnableReference())
            {
                // The token is passed as a plain HANDLE value. The added reference is what
                // keeps the underlying token open during the call.
                global::Windows.Win32.Foundation.HANDLE __hTokenHandle;
                if (hTokenHandle is object)
                {
                    hTokenHandle.DangerousAddRef(ref hTokenHandle_gotRef);
                    __hTokenHandle = (global::Windows.Win32.Foundation.HANDLE)hTokenHandle.DangerousGetHandle();
                }
                else
                {
                    throw new global::System.ArgumentNullException(nameof(hTokenHandle));
                }

                global::Windows.Win32.Foundation.BOOLEAN __result = AuditComputeEffectivePolicyByToken(__hTokenHandle, local_pSubCategoryGuids, (uint)pSubCategoryGuids.Length, local_ppAuditPolicy);
                return __result;
            }
        }
        finally
        {
            if (hTokenHandle_gotRef)
                hTokenHandle.DangerousRelease();
        }
    }

    /// <summary>
    /// Both outputs are pinned: the GUID array pointer and the element count. The count written to
    /// pdwCountReturned is what tells the caller how many GUIDs the returned pointer covers.
    /// </summary>
    internal static unsafe global::Windows.Win32.Foundation.BOOLEAN AuditEnumerateCategories(out global::System.Guid* ppAuditCategoriesArray, out uint pdwCountReturned)
    {
        fixed (uint* local_pdwCountReturned = &pdwCountReturned)
        fixed (global::System.Guid** local_ppAuditCategoriesArray = &ppAuditCategoriesArray)
        {
            global::Windows.Win32.Foundation.BOOLEAN __result = AuditEnumerateCategories(local_ppAuditCategoriesArray, local_pdwCountReturned);
            return __result;
        }
    }

    /// <summary>
    /// Pins the input GUID and the PWSTR output slot. The returned PWSTR points to native memory
    /// that this wrapper neither converts into a managed string nor releases.
    /// </summary>
    internal static unsafe global::Windows.Win32.Foundation.BOOLEAN AuditLookupCategoryName(in global::System.Guid pAuditCategoryGuid, out global::Windows.Win32.Foundation.PWSTR ppszCategoryName)
    {
        fixed (global::Windows.Win32.Foundation.PWSTR* local_ppszCategoryName = &ppszCategoryName)
        fixed (global::System.Guid* local_pAuditCategoryGuid = &pAuditCategoryGuid)
        {
            global::Windows.Win32.Foundation.BOOLEAN __result = AuditLookupCategoryName(local_pAuditCategoryGuid, local_ppszCategoryName);
            return __result;
        }
    }

    /// <summary>
    /// Subcategory counterpart of AuditLookupCategoryName, with the same pinning and no conversion
    /// of the returned PWSTR.
    /// </summary>
    internal static unsafe global::Windows.Win32.Foundation.BOOLEAN AuditLookupSubCategoryName(in global::System.Guid pAuditSubCategoryGuid, out global::Windows.Win32.Foundation.PWSTR ppszSubCategoryName)
    {
        fixed (global::Windows.Win32.Foundation.PWSTR* local_ppszSubCategoryName = &ppszSubCategoryName)
        fixed (global::System.Guid* local_pAuditSubCategoryGuid = &pAuditSubCategoryGuid)
        {
            global::Windows.Win32.Foundation.BOOLEAN __result = AuditLookupSubCategoryName(local_pAuditSubCategoryGuid, local_ppszSubCategoryName);
            return __result;
        }
    }

    /// <summary>
    /// Maps a category GUID to its POLICY_AUDIT_EVENT_TYPE; both the input GUID and the enum output
    /// are passed by address.
    /// </summary>
    internal static unsafe global::Windows.Win32.Foundation.BOOLEAN AuditLookupCategoryIdFromCategoryGuid(in global::System.Guid pAuditCategoryGuid, out global::Windows.Win32.Security.Authentication.Identity.POLICY_AUDIT_EVENT_TYPE pAuditCategoryId)
    {
        fixed (global::Windows.Win32.Security.Authentication.Identity.POLICY_AUDIT_EVENT_TYPE* local_pAuditCategoryId = &pAuditCategoryId)
        fixed (global::System.Guid* local_pAuditCategoryGuid = &pAuditCategoryGuid)
        {
            global::Windows.Win32.Foundation.BOOLEAN __result = AuditLookupCategoryIdFromCategoryGuid(local_pAuditCategoryGuid, local_pAuditCategoryId);
            return __result;
        }
    }

    /// <summary>
    /// Works in the reverse direction of AuditLookupCategoryIdFromCategoryGuid: the enum goes in by
    /// value, so only the GUID output needs pinning.
    /// </summary>
    internal static unsafe global::Windows.Win32.Foundation.BOOLEAN AuditLookupCategoryGuidFromCategoryId(global::Windows.Win32.Security.Authentication.Identity.POLICY_AUDIT_EVENT_TYPE AuditCategoryId, out global::System.Guid pAuditCategoryGuid)
    {
        fixed (global::System.Guid* local_pAuditCategoryGuid = &pAuditCategoryGuid)
        {
            global::Windows.Win32.Foundation.BOOLEAN __result = AuditLookupCategoryGuidFromCategoryId(AuditCategoryId, local_pAuditCategoryGuid);
            return __result;
        }
    }

    /// <summary>
    /// SecurityInformation is passed by value. The PSECURITY_DESCRIPTOR written out is returned as
    /// a raw value, with no ownership wrapper.
    /// </summary>
    internal static unsafe global::Windows.Win32.Foundation.BOOLEAN AuditQuerySecurity(global::Windows.Win32.Security.OBJECT_SECURITY_INFORMATION SecurityInformation, out global::Windows.Win32.Security.PSECURITY_DESCRIPTOR ppSecurityDescriptor)
    {
        fixed (global::Windows.Win32.Security.PSECURITY_DESCRIPTOR* local_ppSecurityDescriptor = &ppSecurityDescriptor)
        {
            global::Windows.Win32.Foundation.BOOLEAN __result = AuditQuerySecurity(SecurityInformation, local_ppSecurityDescriptor);
            return __result;
        }
    }

    /// <summary>
    /// Pinning a string yields a pointer to its first character, and the string's characters are
    /// followed by a null terminator, so the native side receives a wide C string. A null
    /// ObjectTypeName pins to a null pointer.
    /// </summary>
    internal static unsafe global::Windows.Win32.Foundation.BOOLEAN AuditQueryGlobalSacl(string ObjectTypeName, out global::Windows.Win32.Security.ACL* Acl)
    {
        fixed (global::Windows.Win32.Security.ACL** local_Acl = &Acl)
        fixed (char* local_ObjectTypeName = ObjectTypeName)
        {
            global::Windows.Win32.Foundation.BOOLEAN __result = AuditQueryGlobalSacl(local_ObjectTypeName, local_Acl);
            return __result;
        }
    }

    /// <summary>
    /// The buffer is a raw void* with an explicit size that the caller allocates; only the
    /// returned-size output is pinned here.
    /// </summary>
    internal static unsafe global::Windows.Win32.Foundation.BOOL SaferGetPolicyInformation(uint dwScopeId, global::Windows.Win32.Security.AppLocker.SAFER_POLICY_INFO_CLASS SaferPolicyInfoClass, uint InfoBufferSize, void* InfoBuffer, out uint InfoBufferRetSize)
    {
        fixed (uint* local_InfoBufferRetSize = &InfoBufferRetSize)
        {
            // The trailing null fills the native function's reserved parameter, which this wrapper
            // does not expose.
            global::Windows.Win32.Foundation.BOOL __result = SaferGetPolicyInformation(dwScopeId, SaferPolicyInfoClass, InfoBufferSize, InfoBuffer, local_InfoBufferRetSize, null);
            return __result;
        }
    }

    /// <summary>
    /// No pinning is needed, since every argument is already a value or a raw pointer. The wrapper
    /// only supplies null for the trailing reserved argument.
    /// </summary>
    internal static unsafe global::Windows.Win32.Foundation.BOOL SaferSetPolicyInformation(uint dwScopeId, global::Windows.Win32.Security.AppLocker.SAFER_POLICY_INFO_CLASS SaferPolicyInfoClass, uint InfoBufferSize, void* InfoBuffer)
    {
        global::Windows.Win32.Foundation.BOOL __result = SaferSetPolicyInformation(dwScopeId, SaferPolicyInfoClass, InfoBufferSize, InfoBuffer, null);
        return __result;
    }

    /// <summary>
    /// The new level handle is written out as a raw SAFER_LEVEL_HANDLE rather than wrapped in a
    /// SafeHandle, so closing it is left to the caller. The trailing reserved argument is null.
    /// </summary>
    internal static unsafe global::Windows.Win32.Foundation.BOOL SaferCreateLevel(uint dwScopeId, uint dwLevelId, uint OpenFlags, out global::Windows.Win32.Security.SAFER_LEVEL_HANDLE pLevelHandle)
    {
        fixed (global::Windows.Win32.Security.SAFER_LEVEL_HANDLE* local_pLevelHandle = &pLevelHandle)
        {
            global::Windows.Win32.Foundation.BOOL __result = SaferCreateLevel(dwScopeId, dwLevelId, OpenFlags, local_pLevelHandle, null);
            return __result;
        }
    }

    /// <summary>
    /// Unlike the other span wrappers, the count comes first in the forwarded call:
    /// (uint)pCodeProperties.Length, then the pointer to the first element. lpReserved is passed
    /// through as given rather than replaced with null.
    /// </summary>
    internal static unsafe global::Windows.Win32.Foundation.BOOL SaferIdentifyLevel(global::System.Span<global::Windows.Win32.Security.AppLocker.SAFER_CODE_PROPERTIES_V2> pCodeProperties, out global::Windows.Win32.Security.SAFER_LEVEL_HANDLE pLevelHandle, void* lpReserved)
    {
        fixed (global::Windows.Win32.Security.SAFER_LEVEL_HANDLE* local_pLevelHandle = &pLevelHandle)
        fixed (global::Windows.Win32.Security.AppLocker.SAFER_CODE_PROPERTIES_V2* local_pCodeProperties = &pCodeProperties.GetPinnableReference())
        {
            // For example, a span of one SAFER_CODE_PROPERTIES_V2 becomes (1u, pointer to that
            // element, level-handle slot, lpReserved).
            global::Windows.Win32.Foundation.BOOL __result = SaferIdentifyLevel((uint)pCodeProperties.Length, local_pCodeProperties, local_pLevelHandle, lpReserved);
            return __result;
        }
    }

    /// <summary>
    /// InAccessToken is optional: null becomes a zero HANDLE, while a non-null handle is add-ref'd
    /// for the call. The resulting token is returned inside a SafeFileHandle created with
    /// ownsHandle set to true, so disposing that SafeFileHandle closes the token.
    /// </summary>
    internal static unsafe global::Windows.Win32.Foundation.BOOL SaferComputeTokenFromLevel(global::Windows.Win32.Security.SAFER_LEVEL_HANDLE LevelHandle, global::System.Runtime.InteropServices.SafeHandle InAccessToken, out global::Microsoft.Win32.SafeHandles.SafeFileHandle OutAccessToken, global::Windows.Win32.Security.AppLocker.SAFER_COMPUTE_TOKEN_FROM_LEVEL_FLAGS dwFlags, void* lpReserved)
    {
        bool InAccessToken_gotRef = false;
        try
        {
            global::Windows.Win32.Foundation.HANDLE __InAccessToken;
            // Unlike the other SafeHandle parameters in this file, null is accepted rather than
            // rejected. InAccessToken_gotRef then stays false, so the finally block has nothing to
            // release.
            if (InAccessToken is null)
            {
                __InAccessToken = default(global::Windows.Win32.Foundation.HANDLE);
            }
            else
            {
                InAccessToken.DangerousAddRef(ref InAccessToken_gotRef);
                __InAccessToken = (global::Windows.Win32.Foundation.HANDLE)InAccessToken.DangerousGetHandle();
            }

            // The native call writes the new token into this local. Taking its address needs no
            // pinning, because stack locals do not move.
            global::Windows.Win32.Foundation.HANDLE __OutAccessToken;
            global::Windows.Win32.Foundation.BOOL __result = SaferComputeTokenFromLevel(LevelHandle, __InAccessToken, &__OutAccessToken, dwFlags, lpReserved);
            // The SafeFileHandle is built whatever __result says, so callers should check the
            // returned BOOL before using OutAccessToken.
            OutAccessToken = new global::Microsoft.Win32.SafeHandles.SafeFileHandle(__OutAccessToken, true);
            return __result;
        }
        finally
        {
            // Runs whether the native call succeeded, failed or the SafeFileHandle construction
            // threw, and releases only a reference that was actually taken.
            if (InAccessToken_gotRef)
                InAccessToken.DangerousRelease();
        }
    }

    /// <summary>
    /// lpQueryBuffer and dwInBufferSize describe a caller-owned buffer. lpdwOutBufferSize is pinned
    /// so the native call can report a size through it.
    /// </summary>
    internal static unsafe global::Windows.Win32.Foundation.BOOL SaferGetLevelInformation(global::Windows.Win32.Security.SAFER_LEVEL_HANDLE LevelHandle, global::Windows.Win32.Security.AppLocker.SAFER_OBJECT_INFO_CLASS dwInfoType, void* lpQueryBuffer, uint dwInBufferSize, out uint lpdwOutBufferSize)
    {
        fixed (uint* local_lpdwOutBufferSize = &lpdwOutBufferSize)
        {
            global::Windows.Win32.Foundation.BOOL __result = SaferGetLevelInformation(LevelHandle, dwInfoType, lpQueryBuffer, dwInBufferSize, local_lpdwOutBufferSize);
            return __result;
        }
    }

    /// <summary>
    /// The target path is pinned as a null-terminated wide string, and the trailing null fills the
    /// reserved argument.
    /// </summary>
    internal static unsafe global::Windows.Win32.Foundation.BOOL SaferRecordEventLogEntry(global::Windows.Win32.Security.SAFER_LEVEL_HANDLE hLevel, string szTargetPath)
    {
        fixed (char* local_szTargetPath = szTargetPath)
        {
            global::Windows.Win32.Foundation.BOOL __result = SaferRecordEventLogEntry(hLevel, local_szTargetPath, null);
            return __result;
        }
    }

    /// <summary>
    /// The path string is pinned and forwarded together with the BOOLEAN flag, which is passed
    /// unchanged.
    /// </summary>
    internal static unsafe global::Windows.Win32.Foundation.BOOL SaferiIsExecutableFileType(string szFullPathname, global::Windows.Win32.Foundation.BOOLEAN bFromShellExecute)
    {
        fixed (char* local_szFullPathname = szFullPathname)
        {
            global::Windows.Win32.Foundation.BOOL __result = SaferiIsExecutableFileType(local_szFullPathname, bFromShellExecute);
            return __result;
        }
    }

    /// <summary>
    /// The ACL is taken by `in` and pinned, so the native call reads it in place. The caller's ACL
    /// must be the start of the full ACL buffer, not a copied header, because the entries that
    /// follow the header are reached through this same pointer. Both the entry count and the entry
    /// list are outputs.
    /// </summary>
    internal static unsafe global::Windows.Win32.Foundation.WIN32_ERROR GetExplicitEntriesFromAcl(in global::Windows.Win32.Security.ACL pacl, out uint pcCountOfExplicitEntries, out global::Windows.Win32.Security.Authorization.EXPLICIT_ACCESS_W* pListOfExplicitEntries)
    {
        fixed (global::Windows.Win32.Security.Authorization.EXPLICIT_ACCESS_W** local_pListOfExplicitEntries = &pListOfExplicitEntries)
        fixed (uint* local_pcCountOfExplicitEntries = &pcCountOfExplicitEntries)
        fixed (global::Windows.Win32.Security.ACL* local_pacl = &pacl)
        {
            global::Windows.Win32.Foundation.WIN32_ERROR __result = GetExplicitEntriesFromAcl(local_pacl, local_pcCountOfExplicitEntries, local_pListOfExplicitEntries);
            return __result;
        }
    }

    /// <summary>
    /// Follows the same ACL-in-place rule as GetExplicitEntriesFromAcl. The trustee is pinned too,
    /// and the access mask comes back through pAccessRights.
    /// </summary>
    internal static unsafe global::Windows.Win32.Foundation.WIN32_ERROR GetEffectiveRightsFromAcl(in global::Windows.Win32.Security.ACL pacl, in global::Windows.Win32.Security.Authorization.TRUSTEE_W pTrustee, out uint pAccessRights)
    {
        fixed (uint* local_pAccessRights = &pAccessRights)
        fixed (global::Windows.Win32.Security.Authorization.TRUSTEE_W* local_pTrustee = &pTrustee)
        fixed (global::Windows.Win32.Security.ACL* local_pacl = &pacl)
        {
            global::Windows.Win32.Foundation.WIN32_ERROR __result = GetEffectiveRightsFromAcl(local_pacl, local_pTrustee, local_pAccessRights);
            return __result;
        }
    }

    /// <summary>
    /// Pins four addresses: the ACL, the trustee, and two uint outputs. The successful audited
    /// rights come first and the failed ones second, matching the forwarded argument order.
    /// </summary>
    internal static unsafe global::Windows.Win32.Foundation.WIN32_ERROR GetAuditedPermissionsFromAcl(in global::Windows.Win32.Security.ACL pacl, in global::Windows.Win32.Security.Authorization.TRUSTEE_W pTrustee, out uint pSuccessfulAuditedRights, out uint pFailedAuditRights)
    {
        fixed (uint* local_pFailedAuditRights = &pFailedAuditRights)
        fixed (uint* local_pSuccessfulAuditedRights = &pSuccessfulAuditedRights)
        fixed (global::Windows.Win32.Security.Authorization.TRUSTEE_W* local_pTrustee = &pTrustee)
        fixed (global::Windows.Win32.Security.ACL* local_pacl = &pacl)
        {
            global::Windows.Win32.Foundation.WIN32_ERROR __result = GetAuditedPermissionsFromAcl(local_pacl, local_pTrustee, local_pSuccessfulAuditedRights, local_pFailedAuditRights);
            return __result;
        }
    }

    /// <summary>
    /// Owner and group SIDs are received into locals and wrapped as FreeSidSafeHandle instances.
    /// The DACL and SACL slots are raw pointers passed straight through without pinning.
    /// </summary>
    internal static unsafe global::Windows.Win32.Foundation.WIN32_ERROR GetNamedSecurityInfo(string pObjectName, global::Windows.Win32.Security.Authorization.SE_OBJECT_TYPE ObjectType, global::Windows.Win32.Security.OBJECT_SECURITY_INFORMATION SecurityInfo, out FreeSidSafeHandle ppsidOwner, out FreeSidSafeHandle ppsidGroup, global::Windows.Win32.Security.ACL** ppDacl, global::Windows.Win32.Security.ACL** ppSacl, out global::Windows.Win32.Security.PSECURITY_DESCRIPTOR ppSecurityDescriptor)
    {
        fixed (global::Windows.Win32.Security.PSECURITY_DESCRIPTOR* local_ppSecurityDescriptor = &ppSecurityDescriptor)
        fixed (char* local_pObjectName = pObjectName)
        {
            // These locals receive the SID pointers from the native call; their addresses are
            // stable because they live on the stack.
            global::Windows.Win32.Security.PSID __ppsidOwner;
            global::Windows.Win32.Security.PSID __ppsidGroup;
            global::Windows.Win32.Foundation.WIN32_ERROR __result = GetNamedSecurityInfo(local_pObjectName, ObjectType, SecurityInfo, &__ppsidOwner, &__ppsidGroup, ppDacl, ppSacl, local_ppSecurityDescriptor);
            // Both wrappers are created even when __result reports an error, and whether or not
            // SecurityInfo asked for owner or group, so callers should check the WIN32_ERROR
            // before relying on them.
            ppsidOwner = new FreeSidSafeHandle(__ppsidOwner, true);
            ppsidGroup = new FreeSidSafeHandle(__ppsidGroup, true);
            return __result;
        }
    }

    /// <summary>
    /// Handle-based variant of GetNamedSecurityInfo. Here the security-descriptor output is a raw
    /// pointer supplied by the caller rather than a pinned out parameter, so no fixed block is
    /// needed.
    /// </summary>
    internal static unsafe global::Windows.Win32.Foundation.WIN32_ERROR GetSecurityInfo(global::System.Runtime.InteropServices.SafeHandle handle, global::Windows.Win32.Security.Authorization.SE_OBJECT_TYPE ObjectType, global::Windows.Win32.Security.OBJECT_SECURITY_INFORMATION SecurityInfo, out FreeSidSafeHandle ppsidOwner, out FreeSidSafeHandle ppsidGroup, global::Windows.Win32.Security.ACL** ppDacl, global::Windows.Win32.Security.ACL** ppSacl, global::Windows.Win32.Security.PSECURITY_DESCRIPTOR* ppSecurityDescriptor)
    {
        bool handle_gotRef = false;
        try
        {
            global::Windows.Win32.Foundation.HANDLE __handle;
            // Rejects null before any reference is taken, with the same outcome as the `is object`
            // checks elsewhere in this file; handle_gotRef is still false for the finally block.
            if (handle is null)
            {
                throw new global::System.ArgumentNullException(nameof(handle));
            }
            else
            {
                handle.DangerousAddRef(ref handle_gotRef);
                __handle = (global::Windows.Win32.Foundation.HANDLE)handle.DangerousGetHandle();
            }

            // As in GetNamedSecurityInfo, these locals receive the owner and group SIDs, which are
            // then wrapped after the call.
            global::Windows.Win32.Security.PSID __ppsidOwner;
            global::Windows.Win32.Security.PSID __ppsidGroup;
            global::Windows.Win32.Foundation.WIN32_ERROR __result = GetSecurityInfo(__handle, ObjectType, SecurityInfo, &__ppsidOwner, &__ppsidGroup, ppDacl, ppSacl, ppSecurityDescriptor);
            ppsidOwner = new FreeSidSafeHandle(__ppsidOwner, true);
            ppsidGroup = new FreeSidSafeHandle(__ppsidGroup, true);
            return __result;
        }
        finally
        {
            if (handle_gotRef)
                handle.DangerousRelease();
        }
    }

    /// <summary>
    /// Only the two EXPLICIT_ACCESS_W list outputs are pinned. Owner, group and both counts are raw
    /// pointers from the caller, and pSD is forwarded by value. The counts written through
    /// pcCountOfAccessEntries and pcCountOfAuditEntries say how many entries each list holds.
    /// </summary>
    internal static unsafe global::Windows.Win32.Foundation.WIN32_ERROR LookupSecurityDescriptorParts(global::Windows.Win32.Security.Authorization.TRUSTEE_W** ppOwner, global::Windows.Win32.Security.Authorization.TRUSTEE_W** ppGroup, uint* pcCountOfAccessEntries, out global::Windows.Win32.Security.Authorization.EXPLICIT_ACCESS_W* ppListOfAccessEntries, uint* pcCountOfAuditEntries, out global::Windows.Win32.Security.Authorization.EXPLICIT_ACCESS_W* ppListOfAuditEntries, global::Windows.Win32.Security.PSECURITY_DESCRIPTOR pSD)
    {
        fixed (global::Windows.Win32.Security.Authorization.EXPLICIT_ACCESS_W** local_ppListOfAuditEntries = &ppListOfAuditEntries)
        fixed (global::Windows.Win32.Security.Authorization.EXPLICIT_ACCESS_W** local_ppListOfAccessEntries = &ppListOfAccessEntries)
        {
            global::Windows.Win32.Foundation.WIN32_ERROR __result = LookupSecurityDescriptorParts(ppOwner, ppGroup, pcCountOfAccessEntries, local_ppListOfAccessEntries, pcCountOfAuditEntries, local_ppListOfAuditEntries, pSD);
            return __result;
        }
    }

    /// <summary>
    /// Fills the caller's EXPLICIT_ACCESS_W in place through its pinned address. The built struct
    /// refers to pTrusteeName, so that name's memory has to stay valid for as long as the struct is
    /// used.
    /// </summary>
    internal static unsafe void BuildExplicitAccessWithName(ref global::Windows.Win32.Security.Authorization.EXPLICIT_ACCESS_W pExplicitAccess, global::Windows.Win32.Foundation.PWSTR pTrusteeName, uint AccessPermissions, global::Windows.Win32.Security.Authorization.ACCESS_MODE AccessMode, global::Windows.Win32.Security.ACE_FLAGS Inheritance)
    {
        fixed (global::Windows.Win32.Security.Authorization.EXPLICIT_ACCESS_W* local_pExplicitAccess = &pExplicitAccess)
        {
            BuildExplicitAccessWithName(local_pExplicitAccess, pTrusteeName, AccessPermissions, AccessMode, Inheritance);
        }
    }

    /// <summary>
    /// Writes into the caller's TRUSTEE_W in place. The name pointer is stored in the trustee, so
    /// the name's memory must outlive any use of pTrustee.
    /// </summary>
    internal static unsafe void BuildTrusteeWithName(ref global::Windows.Win32.Security.Authorization.TRUSTEE_W pTrustee, global::Windows.Win32.Foundation.PWSTR pName)
    {
        fixed (global::Windows.Win32.Security.Authorization.TRUSTEE_W* local_pTrustee = &pTrustee)
        {
            BuildTrusteeWithName(local_pTrustee, pName);
        }
    }

    /// <summary>
    /// The SID SafeHandle is add-ref'd for the call and released in finally, but the trustee keeps
    /// the raw SID pointer afterward. The SafeHandle must therefore stay open for as long as the
    /// trustee is used.
    /// </summary>
    internal static unsafe void BuildTrusteeWithSid(ref global::Windows.Win32.Security.Authorization.TRUSTEE_W pTrustee, global::System.Runtime.InteropServices.SafeHandle pSid)
    {
        bool pSid_gotRef = false;
        try
        {
            fixed (global::Windows.Win32.Security.Authorization.TRUSTEE_W* local_pTrustee = &pTrustee)
            {
                global::Windows.Win32.Security.PSID __pSid;
                if (pSid is object)
                {
                    pSid.DangerousAddRef(ref pSid_gotRef);
                    __pSid = (global::Windows.Win32.Security.PSID)pSid.DangerousGetHandle();
                }
                else
                {
                    throw new global::System.ArgumentNullException(nameof(pSid));
                }

                // There is no return value; the only effect of the native call is filling the
                // trustee.
                BuildTrusteeWithSid(local_pTrustee, __pSid);
            }
        }
        finally
        {
            if (pSid_gotRef)
                pSid.DangerousRelease();
        }
    }

    /// <summary>
    /// Reads back from the pinned trustee. The returned PWSTR is not copied into a managed string
    /// here.
    /// </summary>
    internal static unsafe global::Windows.Win32.Foundation.PWSTR GetTrusteeName(in global::Windows.Win32.Security.Authorization.TRUSTEE_W pTrustee)
    {
        fixed (global::Windows.Win32.Security.Authorization.TRUSTEE_W* local_pTrustee = &pTrustee)
        {
            global::Windows.Win32.Foundation.PWSTR __result = GetTrusteeName(local_pTrustee);
            return __result;
        }
    }

    /// <summary>
    /// Returns the trustee form that the native call reports for the pinned struct.
    /// </summary>
    internal static unsafe global::Windows.Win32.Security.Authorization.TRUSTEE_FORM GetTrusteeForm(in global::Windows.Win32.Security.Authorization.TRUSTEE_W pTrustee)
    {
        fixed (global::Windows.Win32.Security.Authorization.TRUSTEE_W* local_pTrustee = &pTrustee)
        {
            global::Windows.Win32.Security.Authorization.TRUSTEE_FORM __result = GetTrusteeForm(local_pTrustee);
            return __result;
        }
    }

    /// <summary>
    /// The add-ref'd SID is converted to a string, and the resulting PWSTR is written to StringSid.
    /// This wrapper neither converts that result to a managed string nor frees it.
    /// </summary>
    internal static unsafe global::Windows.Win32.Foundation.BOOL ConvertSidToStringSid(global::System.Runtime.InteropServices.SafeHandle Sid, out global::Windows.Win32.Foundation.PWSTR StringSid)
    {
        bool Sid_gotRef = false;
        try
        {
            fixed (global::Windows.Win32.Foundation.PWSTR* local_StringSid = &StringSid)
            {
                global::Windows.Win32.Security.PSID __Sid;
                if (Sid is object)
                {
                    Sid.DangerousAddRef(ref Sid_gotRef);
                    __Sid = (global::Windows.Win32.Security.PSID)Sid.DangerousGetHandle();
                }
                else
                {
                    throw new global::System.ArgumentNullException(nameof(Sid));
                }

                global::Windows.Win32.Foundation.BOOL __result = ConvertSidToStringSid(__Sid, local_StringSid);
                return __result;
            }
        }
        finally
        {
            if (Sid_gotRef)
                Sid.DangerousRelease();
        }
    }

    /// <summary>
    /// Works in the opposite direction of ConvertSidToStringSid: the string is pinned, the native
    /// call writes a PSID into a local, and that value is wrapped in a FreeSidSafeHandle with true
    /// as its second argument.
    /// </summary>
    internal static unsafe global::Windows.Win32.Foundation.BOOL ConvertStringSidToSid(string StringSid, out FreeSidSafeHandle Sid)
    {
        fixed (char* local_StringSid = StringSid)
        {
            global::Windows.Win32.Security.PSID __Sid;
            global::Windows.Win32.Foundation.BOOL __result = ConvertStringSidToSid(local_StringSid, &__Sid);
            // The wrapping happens even when __result is false, so the BOOL must be checked before
            // Sid is used.
            Sid = new FreeSidSafeHandle(__Sid, true);
            return __result;
        }
    }

    /// <summary>
    /// Only the descriptor output and the input string are pinned. SecurityDescriptorSize is a raw
    /// pointer the caller supplies, and the descriptor is returned raw.
    /// </summary>
    internal static unsafe global::Windows.Win32.Foundation.BOOL ConvertStringSecurityDescriptorToSecurityDescriptor(string StringSecurityDescriptor, uint StringSDRevision, out global::Windows.Win32.Security.PSECURITY_DESCRIPTOR SecurityDescriptor, uint* SecurityDescriptorSize)
    {
        fixed (global::Windows.Win32.Security.PSECURITY_DESCRIPTOR* local_SecurityDescriptor = &SecurityDescriptor)
        fixed (char* local_StringSecurityDescriptor = StringSecurityDescriptor)
        {
            global::Windows.Win32.Foundation.BOOL __result = ConvertStringSecurityDescriptorToSecurityDescriptor(local_StringSecurityDescriptor, StringSDRevision, local_SecurityDescriptor, SecurityDescriptorSize);
            return __result;
        }
    }

    /// <summary>
    /// Works in the opposite direction of ConvertStringSecurityDescriptorToSecurityDescriptor: the
    /// descriptor goes in by value, the PWSTR output is pinned, and the length pointer is passed
    /// through.
    /// </summary>
    internal static unsafe global::Windows.Win32.Foundation.BOOL ConvertSecurityDescriptorToStringSecurityDescriptor(global::Windows.Win32.Security.PSECURITY_DESCRIPTOR SecurityDescriptor, uint RequestedStringSDRevision, global::Windows.Win32.Security.OBJECT_SECURITY_INFORMATION SecurityInformation, out global::Windows.Win32.Foundation.PWSTR StringSecurityDescriptor, uint* StringSecurityDescriptorLen)
    {
        fixed (global::Windows.Win32.Foundation.PWSTR* local_StringSecurityDescriptor = &StringSecurityDescriptor)
        {
            global::Windows.Win32.Foundation.BOOL __result = ConvertSecurityDescriptorToStringSecurityDescriptor(SecurityDescriptor, RequestedStringSDRevision, SecurityInformation, local_StringSecurityDescriptor, StringSecurityDescriptorLen);
            return __result;
        }
    }

    /// <summary>
    /// Only the top-level CREDENTIALW is pinned, so any pointers inside it must already refer to
    /// memory that stays valid for the call.
    /// </summary>
    internal static unsafe global::Windows.Win32.Foundation.BOOL CredWrite(in global::Windows.Win32.Security.Credentials.CREDENTIALW Credential, uint Flags)
    {
        fixed (global::Windows.Win32.Security.Credentials.CREDENTIALW* local_Credential = &Credential)
        {
            global::Windows.Win32.Foundation.BOOL __result = CredWrite(local_Credential, Flags);
            return __result;
        }
    }

    /// <summary>
    /// The native flags argument is fixed at zero. The CREDENTIALW pointer written out refers to
    /// memory that this wrapper does not release.
    /// </summary>
    internal static unsafe global::Windows.Win32.Foundation.BOOL CredRead(string TargetName, global::Windows.Win32.Security.Credentials.CRED_TYPE Type, out global::Windows.Win32.Security.Credentials.CREDENTIALW* Credential)
    {
        fixed (global::Windows.Win32.Security.Credentials.CREDENTIALW** local_Credential = &Credential)
        fixed (char* local_TargetName = TargetName)
        {
            // default(uint) is 0, which is the only flags value this wrapper passes.
            global::Windows.Win32.Foundation.BOOL __result = CredRead(local_TargetName, Type, default(uint), local_Credential);
            return __result;
        }
    }

    /// <summary>
    /// The output is a pointer to an array of Count CREDENTIALW pointers, which is why pinning
    /// needs a triple pointer. A null Filter pins to a null pointer.
    /// </summary>
    internal static unsafe global::Windows.Win32.Foundation.BOOL CredEnumerate(string Filter, out uint Count, out global::Windows.Win32.Security.Credentials.CREDENTIALW** Credential)
    {
        fixed (global::Windows.Win32.Security.Credentials.CREDENTIALW*** local_Credential = &Credential)
        fixed (uint* local_Count = &Count)
        fixed (char* local_Filter = Filter)
        {
            // The enumeration flags are fixed at their default value, which is zero for an enum.
            global::Windows.Win32.Foundation.BOOL __result = CredEnumerate(local_Filter, default(global::Windows.Win32.Security.Credentials.CRED_ENUMERATE_FLAGS), local_Count, local_Credential);
            return __result;
        }
    }
}
