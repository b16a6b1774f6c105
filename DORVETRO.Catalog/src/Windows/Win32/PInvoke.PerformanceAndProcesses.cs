/*
 * Wraps native Win32 functions so they can be called with managed parameters. The functions cover
 * managed-application listing, performance-counter providers and consumer queries, named-pipe
 * impersonation, process and thread tokens, process creation under other credentials, the user
 * name, the hardware profile, dynamic time zones and a password change. Each wrapper turns its
 * managed parameters into raw values: in/out/ref arguments, strings and spans are pinned with
 * fixed, SafeHandles are reference-counted, and nullable structs become nullable pointers. It then
 * calls the pointer-taking overload of the same name and returns that result unchanged. Output
 * handles come back wrapped in owning SafeHandle types, and the SafeHandle parameters of the other
 * Perf methods accept those wrappers. The methods share no state and can be called in any order
 * the native API allows.
 */
namespace Windows.Win32
{
    internal static partial class PInvoke
    {
        /// <summary>
        /// Pins the category GUID and both outputs, then passes their addresses to the
        /// pointer-based overload. Because the pinned addresses belong to the caller's own
        /// variables, the app count and the array pointer are written straight into pdwApps and
        /// prgManagedApps with no copy-back step. The array the native side returns is not freed
        /// anywhere in this method.
        /// </summary>
        internal static unsafe uint GetManagedApplications(in global::System.Guid pCategory, uint dwQueryFlags, uint dwInfoLevel, out uint pdwApps, out Windows.Win32.System.GroupPolicy.MANAGEDAPPLICATION* prgManagedApps)
        {
            // A pointer-typed out parameter pins as a pointer-to-pointer, so the native side can
            // store the array's address directly in prgManagedApps.
            fixed (Windows.Win32.System.GroupPolicy.MANAGEDAPPLICATION** prgManagedAppsLocal = &prgManagedApps)
            {
                fixed (uint* pdwAppsLocal = &pdwApps)
                {
                    fixed (global::System.Guid* pCategoryLocal = &pCategory)
                    {
                        uint ret = GetManagedApplications(pCategoryLocal, dwQueryFlags, dwInfoLevel, pdwAppsLocal, prgManagedAppsLocal);
                        return ret;
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same shape as GetManagedApplications, minus the GUID. bUserApps is forwarded
        /// by value, and the count and array pointer land in the caller's variables through their
        /// pinned addresses.
        /// </summary>
        internal static unsafe uint GetLocalManagedApplications(Windows.Win32.Foundation.BOOL bUserApps, out uint pdwApps, out Windows.Win32.System.GroupPolicy.LOCALMANAGEDAPPLICATION* prgLocalApps)
        {
            fixed (Windows.Win32.System.GroupPolicy.LOCALMANAGEDAPPLICATION** prgLocalAppsLocal = &prgLocalApps)
            {
                fixed (uint* pdwAppsLocal = &pdwApps)
                {
                    uint ret = GetLocalManagedApplications(bUserApps, pdwAppsLocal, prgLocalAppsLocal);
                    return ret;
                }
            }
        }

        /// <summary>
        /// Has no return value, so the caller gets no status from this wrapper. DisplayName and
        /// SupportUrl are filled through the pinned addresses of the caller's out variables, and
        /// ProductCode is forwarded as the PWSTR it already is.
        /// </summary>
        internal static unsafe void GetLocalManagedApplicationData(Windows.Win32.Foundation.PWSTR ProductCode, out Windows.Win32.Foundation.PWSTR DisplayName, out Windows.Win32.Foundation.PWSTR SupportUrl)
        {
            fixed (Windows.Win32.Foundation.PWSTR* SupportUrlLocal = &SupportUrl)
            {
                fixed (Windows.Win32.Foundation.PWSTR* DisplayNameLocal = &DisplayName)
                {
                    GetLocalManagedApplicationData(ProductCode, DisplayNameLocal, SupportUrlLocal);
                    return;
                }
            }
        }

        /// <summary>
        /// Hides the reserved native argument by always passing dwReserved as 0, so the caller
        /// supplies only the output list.
        /// </summary>
        internal static unsafe uint GetManagedApplicationCategories(out Windows.Win32.UI.Shell.APPCATEGORYINFOLIST pAppCategory)
        {
            fixed (Windows.Win32.UI.Shell.APPCATEGORYINFOLIST* pAppCategoryLocal = &pAppCategory)
            {
                uint ret = GetManagedApplicationCategories(dwReserved: 0, pAppCategoryLocal);
                return ret;
            }
        }

        /// <summary>
        /// Starts a provider for the given GUID and callback. The raw HANDLE the native side writes
        /// is turned into a PerfStopProviderSafeHandle created with ownsHandle set to true.
        /// </summary>
        internal static unsafe uint PerfStartProvider(in global::System.Guid ProviderGuid, Windows.Win32.System.Performance.PERFLIBREQUEST ControlCallback, out PerfStopProviderSafeHandle phProvider)
        {
            fixed (global::System.Guid* ProviderGuidLocal = &ProviderGuid)
            {
                // The handle is received in a plain local because a SafeHandle field cannot be
                // written through a pointer. The wrapper is built from this local afterwards.
                Windows.Win32.Foundation.HANDLE __phProvider_native;
                uint ret = PerfStartProvider(ProviderGuidLocal, ControlCallback, &__phProvider_native);
                // The wrapper is created whatever ret holds, so callers should test ret before
                // relying on phProvider.
                phProvider = new PerfStopProviderSafeHandle(__phProvider_native, true);
                return ret;
            }
        }

        /// <summary>
        /// Accepts any SafeHandle, not only the provider wrapper. The raw value is read only after
        /// DangerousAddRef succeeds, which keeps the handle from being released by another thread
        /// while the native call is using it.
        /// </summary>
        internal static uint PerfStopProvider(global::System.Runtime.InteropServices.SafeHandle ProviderHandle)
        {
            // Records whether the reference was actually taken. A null ProviderHandle throws
            // before this flag can change, and the finally block then releases nothing.
            bool providerHandleAddRefd = false;
            try
            {
                Windows.Win32.Foundation.HANDLE __ProviderHandle_local;
                if (ProviderHandle is null)
                    throw new global::System.ArgumentNullException(paramName: nameof(ProviderHandle));
                else
                    ProviderHandle.DangerousAddRef(ref providerHandleAddRefd);
                __ProviderHandle_local = (Windows.Win32.Foundation.HANDLE)ProviderHandle.DangerousGetHandle();
                uint ret = PerfStopProvider(__ProviderHandle_local);
                return ret;
            }
            finally
            {
                // Balances DangerousAddRef on every exit path, including an exception thrown out
                // of the native call.
                if (providerHandleAddRefd)
                    ProviderHandle.DangerousRelease();
            }
        }

        /// <summary>
        /// Variant of PerfStartProvider with an optional context. With no context, the native side
        /// receives a null context pointer; with one, it receives the address of a local copy.
        /// </summary>
        internal static unsafe uint PerfStartProviderEx(in global::System.Guid ProviderGuid, global::System.Nullable<Windows.Win32.System.Performance.PERF_PROVIDER_CONTEXT> ProviderContext, out PerfStopProviderSafeHandle Provider)
        {
            fixed (global::System.Guid* pProviderGuid = &ProviderGuid)
            {
                // A Nullable's inner value has no address that can be pinned, so it is copied into
                // a local first. When HasValue is false, the local holds the default struct and is
                // never passed.
                Windows.Win32.System.Performance.PERF_PROVIDER_CONTEXT ProviderContextLocal = ProviderContext.GetValueOrDefault();
                Windows.Win32.Foundation.HANDLE __Provider_native;
                // For example, a null ProviderContext yields a null pointer here. A filled context
                // yields &ProviderContextLocal, an address that is valid only for the duration of
                // this call.
                uint ret = PerfStartProviderEx(pProviderGuid, ProviderContext.HasValue ? &ProviderContextLocal : null, &__Provider_native);
                // As in PerfStartProvider, the owning wrapper is built even when ret reports
                // failure.
                Provider = new PerfStopProviderSafeHandle(__Provider_native, true);
                return ret;
            }
        }

        /// <summary>
        /// Pins the Template passed by ref and forwards TemplateSize unchanged. Nothing here checks
        /// that size against the size of PERF_COUNTERSET_INFO, so the caller sets it to cover the
        /// whole block that begins at Template.
        /// </summary>
        internal static unsafe uint PerfSetCounterSetInfo(global::System.Runtime.InteropServices.SafeHandle ProviderHandle, ref Windows.Win32.System.Performance.PERF_COUNTERSET_INFO Template, uint TemplateSize)
        {
            bool providerHandleAddRefd = false;
            try
            {
                // Template is pinned inside the try and before the null check. A null
                // ProviderHandle therefore throws while Template is already pinned, the flag is
                // still false, and the finally skips the release.
                fixed (Windows.Win32.System.Performance.PERF_COUNTERSET_INFO* TemplatePtr = &Template)
                {
                  Windows.Win32.Foundation.HANDLE __ProviderHandle_local;
                  if (ProviderHandle is null)
                      throw new global::System.ArgumentNullException(paramName: nameof(ProviderHandle));
                  else
                      ProviderHandle.DangerousAddRef(ref providerHandleAddRefd);
                  __ProviderHandle_local = (Windows.Win32.Foundation.HANDLE)ProviderHandle.DangerousGetHandle();
                  uint ret = PerfSetCounterSetInfo(__ProviderHandle_local, TemplatePtr, TemplateSize);
                  return ret;
                }
            }
            finally
            {
                if (providerHandleAddRefd)
                    ProviderHandle.DangerousRelease();
            }
        }

        /// <summary>
        /// Creates a counterset instance. Name is pinned as a char pointer and cast to PCWSTR,
        /// which works because a .NET string's characters are followed by a null char in memory. A
        /// null Name becomes a null pointer.
        /// </summary>
        internal static unsafe Windows.Win32.System.Performance.PERF_COUNTERSET_INSTANCE* PerfCreateInstance(global::System.Runtime.InteropServices.SafeHandle ProviderHandle, in global::System.Guid CounterSetGuid, string Name, uint Id)
        {
            bool providerHandleAddRefd = false;
            try
            {
                fixed (char* pName = Name)
                {
                    fixed (global::System.Guid* pCounterSetGuid = &CounterSetGuid)
                    {
                    Windows.Win32.Foundation.HANDLE __ProviderHandle_local;
                    if (ProviderHandle is null)
                        throw new global::System.ArgumentNullException(paramName: nameof(ProviderHandle));
                    else
                        ProviderHandle.DangerousAddRef(ref providerHandleAddRefd);
                    __ProviderHandle_local = (Windows.Win32.Foundation.HANDLE)ProviderHandle.DangerousGetHandle();
                    // The returned instance pointer is not tied to the SafeHandle. The extra
                    // handle reference is dropped in the finally as soon as this method returns.
                    Windows.Win32.System.Performance.PERF_COUNTERSET_INSTANCE* ret = PerfCreateInstance(__ProviderHandle_local, pCounterSetGuid, (Windows.Win32.Foundation.PCWSTR)pName, Id);
                    return ret;
                    }
                }
            }
            finally
            {
                if (providerHandleAddRefd)
                    ProviderHandle.DangerousRelease();
            }
        }

        /// <summary>
        /// Passing *instance, where instance is a pointer obtained from PerfCreateInstance, binds
        /// the in parameter to that same location. Pinning it then hands the identical address back
        /// to the native side.
        /// </summary>
        internal static unsafe uint PerfDeleteInstance(global::System.Runtime.InteropServices.SafeHandle Provider, in Windows.Win32.System.Performance.PERF_COUNTERSET_INSTANCE InstanceBlock)
        {
            bool providerAddRefd = false;
            try
            {
                fixed (Windows.Win32.System.Performance.PERF_COUNTERSET_INSTANCE* pInstanceBlock = &InstanceBlock)
                {
                  Windows.Win32.Foundation.HANDLE __Provider_local;
                  if (Provider is null)
                      throw new global::System.ArgumentNullException(paramName: nameof(Provider));
                  else
                      Provider.DangerousAddRef(ref providerAddRefd);
                  __Provider_local = (Windows.Win32.Foundation.HANDLE)Provider.DangerousGetHandle();
                  uint ret = PerfDeleteInstance(__Provider_local, pInstanceBlock);
                  return ret;
                }
            }
            finally
            {
                if (providerAddRefd)
                    Provider.DangerousRelease();
            }
        }

        /// <summary>
        /// Has the same parameters and marshalling as PerfCreateInstance but calls the query
        /// function. The instance pointer is returned exactly as the native side gives it.
        /// </summary>
        internal static unsafe Windows.Win32.System.Performance.PERF_COUNTERSET_INSTANCE* PerfQueryInstance(global::System.Runtime.InteropServices.SafeHandle ProviderHandle, in global::System.Guid CounterSetGuid, string Name, uint Id)
        {
            bool providerHandleAddRefd = false;
            try
            {
                fixed (char* pName = Name)
                {
                    fixed (global::System.Guid* pCounterSetGuid = &CounterSetGuid)
                    {
                    Windows.Win32.Foundation.HANDLE __ProviderHandle_local;
                    if (ProviderHandle is null)
                        throw new global::System.ArgumentNullException(paramName: nameof(ProviderHandle));
                    else
                        ProviderHandle.DangerousAddRef(ref providerHandleAddRefd);
                    __ProviderHandle_local = (Windows.Win32.Foundation.HANDLE)ProviderHandle.DangerousGetHandle();
                    Windows.Win32.System.Performance.PERF_COUNTERSET_INSTANCE* ret = PerfQueryInstance(__ProviderHandle_local, pCounterSetGuid, (Windows.Win32.Foundation.PCWSTR)pName, Id);
                    return ret;
                    }
                }
            }
            finally
            {
                if (providerHandleAddRefd)
                    ProviderHandle.DangerousRelease();
            }
        }

        /// <summary>
        /// Instance is pinned through its ref, but Address is forwarded as a raw void* and is not
        /// pinned here. If Address points into managed memory, the caller must keep that memory
        /// fixed itself.
        /// </summary>
        internal static unsafe uint PerfSetCounterRefValue(global::System.Runtime.InteropServices.SafeHandle Provider, ref Windows.Win32.System.Performance.PERF_COUNTERSET_INSTANCE Instance, uint CounterId, void* Address)
        {
            bool providerAddRefd = false;
            try
            {
                fixed (Windows.Win32.System.Performance.PERF_COUNTERSET_INSTANCE* pInstance = &Instance)
                {
                  Windows.Win32.Foundation.HANDLE __Provider_local;
                  if (Provider is null)
                      throw new global::System.ArgumentNullException(paramName: nameof(Provider));
                  else
                      Provider.DangerousAddRef(ref providerAddRefd);
                  __Provider_local = (Windows.Win32.Foundation.HANDLE)Provider.DangerousGetHandle();
                  uint ret = PerfSetCounterRefValue(__Provider_local, pInstance, CounterId, Address);
                  return ret;
                }
            }
            finally
            {
                if (providerAddRefd)
                    Provider.DangerousRelease();
            }
        }

        /// <summary>
        /// Sets a counter to a 32-bit value. It differs from PerfSetULongLongCounterValue only in
        /// the uint type of Value.
        /// </summary>
        internal static unsafe uint PerfSetULongCounterValue(global::System.Runtime.InteropServices.SafeHandle Provider, ref Windows.Win32.System.Performance.PERF_COUNTERSET_INSTANCE Instance, uint CounterId, uint Value)
        {
            bool providerAddRefd = false;
            try
            {
                fixed (Windows.Win32.System.Performance.PERF_COUNTERSET_INSTANCE* pInstance = &Instance)
                {
                  Windows.Win32.Foundation.HANDLE __Provider_local;
                  if (Provider is null)
                      throw new global::System.ArgumentNullException(paramName: nameof(Provider));
                  else
                      Provider.DangerousAddRef(ref providerAddRefd);
                  __Provider_local = (Windows.Win32.Foundation.HANDLE)Provider.DangerousGetHandle();
                  uint ret = PerfSetULongCounterValue(__Provider_local, pInstance, CounterId, Value);
                  return ret;
                }
            }
            finally
            {
                if (providerAddRefd)
                    Provider.DangerousRelease();
            }
        }

        /// <summary>
        /// Sets a counter to a 64-bit value. Otherwise it matches PerfSetULongCounterValue:
        /// Instance is pinned, the provider is add-ref'd, and the status is returned.
        /// </summary>
        internal static unsafe uint PerfSetULongLongCounterValue(global::System.Runtime.InteropServices.SafeHandle Provider, ref Windows.Win32.System.Performance.PERF_COUNTERSET_INSTANCE Instance, uint CounterId, ulong Value)
        {
            bool providerAddRefd = false;
            try
            {
                fixed (Windows.Win32.System.Performance.PERF_COUNTERSET_INSTANCE* pInstance = &Instance)
                {
                  Windows.Win32.Foundation.HANDLE __Provider_local;
                  if (Provider is null)
                      throw new global::System.ArgumentNullException(paramName: nameof(Provider));
                  else
                      Provider.DangerousAddRef(ref providerAddRefd);
                  __Provider_local = (Windows.Win32.Foundation.HANDLE)Provider.DangerousGetHandle();
                  uint ret = PerfSetULongLongCounterValue(__Provider_local, pInstance, CounterId, Value);
                  return ret;
                }
            }
            finally
            {
                if (providerAddRefd)
                    Provider.DangerousRelease();
            }
        }

        /// <summary>
        /// Adds Value to a 32-bit counter. The marshalling matches the Set variants, with only the
        /// native function differing.
        /// </summary>
        internal static unsafe uint PerfIncrementULongCounterValue(global::System.Runtime.InteropServices.SafeHandle Provider, ref Windows.Win32.System.Performance.PERF_COUNTERSET_INSTANCE Instance, uint CounterId, uint Value)
        {
            bool providerAddRefd = false;
            try
            {
                fixed (Windows.Win32.System.Performance.PERF_COUNTERSET_INSTANCE* pInstance = &Instance)
                {
                  Windows.Win32.Foundation.HANDLE __Provider_local;
                  if (Provider is null)
                      throw new global::System.ArgumentNullException(paramName: nameof(Provider));
                  else
                      Provider.DangerousAddRef(ref providerAddRefd);
                  __Provider_local = (Windows.Win32.Foundation.HANDLE)Provider.DangerousGetHandle();
                  uint ret = PerfIncrementULongCounterValue(__Provider_local, pInstance, CounterId, Value);
                  return ret;
                }
            }
            finally
            {
                if (providerAddRefd)
                    Provider.DangerousRelease();
            }
        }

        /// <summary>
        /// Adds a 64-bit Value to a counter. The pinning and reference handling are the same as in
        /// PerfIncrementULongCounterValue.
        /// </summary>
        internal static unsafe uint PerfIncrementULongLongCounterValue(global::System.Runtime.InteropServices.SafeHandle Provider, ref Windows.Win32.System.Performance.PERF_COUNTERSET_INSTANCE Instance, uint CounterId, ulong Value)
        {
            bool providerAddRefd = false;
            try
            {
                fixed (Windows.Win32.System.Performance.PERF_COUNTERSET_INSTANCE* pInstance = &Instance)
                {
                  Windows.Win32.Foundation.HANDLE __Provider_local;
                  if (Provider is null)
                      throw new global::System.ArgumentNullException(paramName: nameof(Provider));
                  else
                      Provider.DangerousAddRef(ref providerAddRefd);
                  __Provider_local = (Windows.Win32.Foundation.HANDLE)Provider.DangerousGetHandle();
                  uint ret = PerfIncrementULongLongCounterValue(__Provider_local, pInstance, CounterId, Value);
                  return ret;
                }
            }
            finally
            {
                if (providerAddRefd)
                    Provider.DangerousRelease();
            }
        }

        /// <summary>
        /// Subtracts a 32-bit Value from a counter, using the same marshalling as the increment
        /// wrapper.
        /// </summary>
        internal static unsafe uint PerfDecrementULongCounterValue(global::System.Runtime.InteropServices.SafeHandle Provider, ref Windows.Win32.System.Performance.PERF_COUNTERSET_INSTANCE Instance, uint CounterId, uint Value)
        {
            bool providerAddRefd = false;
            try
            {
                fixed (Windows.Win32.System.Performance.PERF_COUNTERSET_INSTANCE* pInstance = &Instance)
                {
                  Windows.Win32.Foundation.HANDLE __Provider_local;
                  if (Provider is null)
                      throw new global::System.ArgumentNullException(paramName: nameof(Provider));
                  else
                      Provider.DangerousAddRef(ref providerAddRefd);
                  __Provider_local = (Windows.Win32.Foundation.HANDLE)Provider.DangerousGetHandle();
                  uint ret = PerfDecrementULongCounterValue(__Provider_local, pInstance, CounterId, Value);
                  return ret;
                }
            }
            finally
            {
                if (providerAddRefd)
                    Provider.DangerousRelease();
            }
        }

        /// <summary>
        /// Subtracts a 64-bit Value from a counter, using the same marshalling as the other
        /// counter-value wrappers.
        /// </summary>
        internal static unsafe uint PerfDecrementULongLongCounterValue(global::System.Runtime.InteropServices.SafeHandle Provider, ref Windows.Win32.System.Performance.PERF_COUNTERSET_INSTANCE Instance, uint CounterId, ulong Value)
        {
            bool providerAddRefd = false;
            try
            {
                fixed (Windows.Win32.System.Performance.PERF_COUNTERSET_INSTANCE* pInstance = &Instance)
                {
                  Windows.Win32.Foundation.HANDLE __Provider_local;
                  if (Provider is null)
                      throw new global::System.ArgumentNullException(paramName: nameof(Provider));
                  else
                      Provider.DangerousAddRef(ref providerAddRefd);
                  __Provider_local = (Windows.Win32.Foundation.HANDLE)Provider.DangerousGetHandle();
                  uint ret = PerfDecrementULongLongCounterValue(__Provider_local, pInstance, CounterId, Value);
                  return ret;
                }
            }
            finally
            {
                if (providerAddRefd)
                    Provider.DangerousRelease();
            }
        }

        /// <summary>
        /// The capacity passed to the native side is the span's length in GUIDs, and the actual
        /// count lands in pcCounterSetIdsActual. For example, a 16-element span passes 16. An empty
        /// span pins to a null pointer and passes 0, and a null szMachine becomes a null PCWSTR.
        /// </summary>
        internal static unsafe uint PerfEnumerateCounterSet(string szMachine, global::System.Span<global::System.Guid> pCounterSetIds, out uint pcCounterSetIdsActual)
        {
            fixed (uint* pcCounterSetIdsActualLocal = &pcCounterSetIdsActual)
            {
                fixed (global::System.Guid* _pCounterSetIds = &pCounterSetIds.GetPinnableReference())
                {
                    fixed (char* pszMachine = szMachine)
                    {
                        uint ret = PerfEnumerateCounterSet((Windows.Win32.Foundation.PCWSTR)pszMachine, _pCounterSetIds, (uint)pCounterSetIds.Length, pcCounterSetIdsActualLocal);
                        return ret;
                    }
                }
            }
        }

        /// <summary>
        /// pInstances is a raw pointer forwarded as given, so the caller keeps that buffer fixed.
        /// cbInstances is its size in bytes, and the byte count the native side reports is written
        /// to pcbInstancesActual.
        /// </summary>
        internal static unsafe uint PerfEnumerateCounterSetInstances(string szMachine, in global::System.Guid pCounterSetId, Windows.Win32.System.Performance.PERF_INSTANCE_HEADER* pInstances, uint cbInstances, out uint pcbInstancesActual)
        {
            fixed (uint* pcbInstancesActualLocal = &pcbInstancesActual)
            {
                fixed (global::System.Guid* pCounterSetIdPtr = &pCounterSetId)
                {
                    fixed (char* pszMachine = szMachine)
                    {
                        uint ret = PerfEnumerateCounterSetInstances((Windows.Win32.Foundation.PCWSTR)pszMachine, pCounterSetIdPtr, pInstances, cbInstances, pcbInstancesActualLocal);
                        return ret;
                    }
                }
            }
        }

        /// <summary>
        /// The buffer size is the byte span's Length; a 256-byte span passes 256. An empty span
        /// pins to null with size 0, and the reported size lands in pcbRegInfoActual.
        /// </summary>
        internal static unsafe uint PerfQueryCounterSetRegistrationInfo(string szMachine, in global::System.Guid pCounterSetId, Windows.Win32.System.Performance.PerfRegInfoType requestCode, uint requestLangId, global::System.Span<byte> pbRegInfo, out uint pcbRegInfoActual)
        {
            fixed (uint* pcbRegInfoActualLocal = &pcbRegInfoActual)
            {
                fixed (byte* _pbRegInfo = &pbRegInfo.GetPinnableReference())
                {
                    fixed (global::System.Guid* pCounterSetIdPtr = &pCounterSetId)
                    {
                        fixed (char* pszMachine = szMachine)
                        {
                            uint ret = PerfQueryCounterSetRegistrationInfo((Windows.Win32.Foundation.PCWSTR)pszMachine, pCounterSetIdPtr, requestCode, requestLangId, _pbRegInfo, (uint)pbRegInfo.Length, pcbRegInfoActualLocal);
                            return ret;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens a query handle on szMachine, where a null string becomes a null pointer. The raw
        /// handle is wrapped in a PerfCloseQueryHandleSafeHandle created with ownsHandle set to
        /// true.
        /// </summary>
        internal static unsafe uint PerfOpenQueryHandle(string szMachine, out PerfCloseQueryHandleSafeHandle phQuery)
        {
            fixed (char* pszMachine = szMachine)
            {
              Windows.Win32.Foundation.HANDLE __phQuery_native;
              uint ret = PerfOpenQueryHandle((Windows.Win32.Foundation.PCWSTR)pszMachine, &__phQuery_native);
              // The wrapper is created regardless of ret, so callers should test ret before using
              // phQuery.
              phQuery = new PerfCloseQueryHandleSafeHandle(__phQuery_native, true);
              return ret;
            }
        }

        /// <summary>
        /// Passes the handle's raw value to the native close call. This method only adds and
        /// releases a reference around that call; it does not mark the SafeHandle itself closed or
        /// invalid.
        /// </summary>
        internal static uint PerfCloseQueryHandle(global::System.Runtime.InteropServices.SafeHandle hQuery)
        {
            bool hQueryAddRefd = false;
            try
            {
              Windows.Win32.Foundation.HANDLE __hQuery_local;
              if (hQuery is null)
                  throw new global::System.ArgumentNullException(paramName: nameof(hQuery));
              else
                  hQuery.DangerousAddRef(ref hQueryAddRefd);
              __hQuery_local = (Windows.Win32.Foundation.HANDLE)hQuery.DangerousGetHandle();
              uint ret = PerfCloseQueryHandle(__hQuery_local);
              return ret;
            }
            finally
            {
                if (hQueryAddRefd)
                    hQuery.DangerousRelease();
            }
        }

        /// <summary>
        /// pCounters is a raw buffer forwarded unpinned, with cbCounters as its byte size. The size
        /// the native side reports is written directly into pcbCountersActual through its pinned
        /// address.
        /// </summary>
        internal static unsafe uint PerfQueryCounterInfo(global::System.Runtime.InteropServices.SafeHandle hQuery, Windows.Win32.System.Performance.PERF_COUNTER_IDENTIFIER* pCounters, uint cbCounters, out uint pcbCountersActual)
        {
            bool hQueryAddRefd = false;
            try
            {
                fixed (uint* pcbCountersActualLocal = &pcbCountersActual)
                {
                  Windows.Win32.Foundation.HANDLE __hQuery_local;
                  if (hQuery is null)
                      throw new global::System.ArgumentNullException(paramName: nameof(hQuery));
                  else
                      hQuery.DangerousAddRef(ref hQueryAddRefd);
                  __hQuery_local = (Windows.Win32.Foundation.HANDLE)hQuery.DangerousGetHandle();
                  uint ret = PerfQueryCounterInfo(__hQuery_local, pCounters, cbCounters, pcbCountersActualLocal);
                  return ret;
                }
            }
            finally
            {
                if (hQueryAddRefd)
                    hQuery.DangerousRelease();
            }
        }

        /// <summary>
        /// Has the same shape as PerfQueryCounterInfo. The caller's counter-block buffer and its
        /// byte size are forwarded as given, and the actual size is written back through a pinned
        /// address.
        /// </summary>
        internal static unsafe uint PerfQueryCounterData(global::System.Runtime.InteropServices.SafeHandle hQuery, Windows.Win32.System.Performance.PERF_DATA_HEADER* pCounterBlock, uint cbCounterBlock, out uint pcbCounterBlockActual)
        {
            bool hQueryAddRefd = false;
            try
            {
                fixed (uint* pcbCounterBlockActualLocal = &pcbCounterBlockActual)
                {
                  Windows.Win32.Foundation.HANDLE __hQuery_local;
                  if (hQuery is null)
                      throw new global::System.ArgumentNullException(paramName: nameof(hQuery));
                  else
                      hQuery.DangerousAddRef(ref hQueryAddRefd);
                  __hQuery_local = (Windows.Win32.Foundation.HANDLE)hQuery.DangerousGetHandle();
                  uint ret = PerfQueryCounterData(__hQuery_local, pCounterBlock, cbCounterBlock, pcbCounterBlockActualLocal);
                  return ret;
                }
            }
            finally
            {
                if (hQueryAddRefd)
                    hQuery.DangerousRelease();
            }
        }

        /// <summary>
        /// pCounters refers to the first identifier of a block whose total size is cbCounters
        /// bytes. That size can exceed one PERF_COUNTER_IDENTIFIER and is forwarded unchanged.
        /// </summary>
        internal static unsafe uint PerfAddCounters(global::System.Runtime.InteropServices.SafeHandle hQuery, ref Windows.Win32.System.Performance.PERF_COUNTER_IDENTIFIER pCounters, uint cbCounters)
        {
            bool hQueryAddRefd = false;
            try
            {
                fixed (Windows.Win32.System.Performance.PERF_COUNTER_IDENTIFIER* pCounters_1 = &pCounters)
                {
                  Windows.Win32.Foundation.HANDLE __hQuery_local;
                  if (hQuery is null)
                      throw new global::System.ArgumentNullException(paramName: nameof(hQuery));
                  else
                      hQuery.DangerousAddRef(ref hQueryAddRefd);
                  __hQuery_local = (Windows.Win32.Foundation.HANDLE)hQuery.DangerousGetHandle();
                  uint ret = PerfAddCounters(__hQuery_local, pCounters_1, cbCounters);
                  return ret;
                }
            }
            finally
            {
                if (hQueryAddRefd)
                    hQuery.DangerousRelease();
            }
        }

        /// <summary>
        /// Mirrors PerfAddCounters: the same by-ref identifier block and byte count go to the
        /// delete call under the same handle reference.
        /// </summary>
        internal static unsafe uint PerfDeleteCounters(global::System.Runtime.InteropServices.SafeHandle hQuery, ref Windows.Win32.System.Performance.PERF_COUNTER_IDENTIFIER pCounters, uint cbCounters)
        {
            bool hQueryAddRefd = false;
            try
            {
                fixed (Windows.Win32.System.Performance.PERF_COUNTER_IDENTIFIER* pCounters_1 = &pCounters)
                {
                    Windows.Win32.Foundation.HANDLE __hQuery_local;
                    if (hQuery is null)
                        throw new global::System.ArgumentNullException(paramName: nameof(hQuery));
                    else
                        hQuery.DangerousAddRef(ref hQueryAddRefd);
                    __hQuery_local = (Windows.Win32.Foundation.HANDLE)hQuery.DangerousGetHandle();
                    uint ret = PerfDeleteCounters(__hQuery_local, pCounters_1, cbCounters);
                    return ret;
                }
            }
            finally
            {
                if (hQueryAddRefd)
                    hQuery.DangerousRelease();
            }
        }

        /// <summary>
        /// Holds a reference on the pipe handle for the length of the native call and returns its
        /// BOOL without interpreting it.
        /// </summary>
        internal static Windows.Win32.Foundation.BOOL ImpersonateNamedPipeClient(global::System.Runtime.InteropServices.SafeHandle hNamedPipe)
        {
            bool hNamedPipeAddRefd = false;
            try
            {
              Windows.Win32.Foundation.HANDLE __hNamedPipe_local;
              if (hNamedPipe is null)
                        throw new global::System.ArgumentNullException(paramName: nameof(hNamedPipe));
                    else
                hNamedPipe.DangerousAddRef(ref hNamedPipeAddRefd);
              __hNamedPipe_local = (Windows.Win32.Foundation.HANDLE)hNamedPipe.DangerousGetHandle();
              Windows.Win32.Foundation.BOOL ret = ImpersonateNamedPipeClient(__hNamedPipe_local);
              return ret;
            }
            finally
            {
                if (hNamedPipeAddRefd)
                    hNamedPipe.DangerousRelease();
            }
        }

        /// <summary>
        /// pHiberboot is pinned through its ref, so any value the native side writes shows up in
        /// the caller's variable. bClearFlag is passed by value.
        /// </summary>
        internal static unsafe uint CheckForHiberboot(ref Windows.Win32.Foundation.BOOLEAN pHiberboot, Windows.Win32.Foundation.BOOLEAN bClearFlag)
        {
            fixed (Windows.Win32.Foundation.BOOLEAN* pHiberboot1 = &pHiberboot)
            {
                uint ret = CheckForHiberboot(pHiberboot1, bClearFlag);
                return ret;
            }
        }

        /// <summary>
        /// Keeps ProcessHandle referenced while the native side opens its token with DesiredAccess,
        /// and hands the token back as an owning SafeFileHandle.
        /// </summary>
        internal static unsafe Windows.Win32.Foundation.BOOL OpenProcessToken(global::System.Runtime.InteropServices.SafeHandle ProcessHandle, Windows.Win32.Security.TOKEN_ACCESS_MASK DesiredAccess, out Microsoft.Win32.SafeHandles.SafeFileHandle TokenHandle)
        {
            bool processHandleAddRefd = false;
            try
            {
              Windows.Win32.Foundation.HANDLE __ProcessHandle_local;
              if (ProcessHandle is null)
                        throw new global::System.ArgumentNullException(paramName: nameof(ProcessHandle));
                    else
                ProcessHandle.DangerousAddRef(ref processHandleAddRefd);
              __ProcessHandle_local = (Windows.Win32.Foundation.HANDLE)ProcessHandle.DangerousGetHandle();
              Windows.Win32.Foundation.HANDLE __TokenHandle_native;
              Windows.Win32.Foundation.BOOL ret = OpenProcessToken(__ProcessHandle_local, DesiredAccess, &__TokenHandle_native);
              // The token is wrapped in a SafeFileHandle that owns it, so disposing that handle
              // closes the token. This happens even when the call reports failure, so check the
              // BOOL first.
              TokenHandle = new Microsoft.Win32.SafeHandles.SafeFileHandle(__TokenHandle_native, true);
              return ret;
            }
            finally
            {
                if (processHandleAddRefd)
                    ProcessHandle.DangerousRelease();
            }
        }

        /// <summary>
        /// Follows the same pattern as OpenProcessToken for a thread, with OpenAsSelf forwarded as
        /// is. TokenHandle is created even when the returned BOOL is false, so callers check the
        /// BOOL before using it.
        /// </summary>
        internal static unsafe Windows.Win32.Foundation.BOOL OpenThreadToken(global::System.Runtime.InteropServices.SafeHandle ThreadHandle, Windows.Win32.Security.TOKEN_ACCESS_MASK DesiredAccess, Windows.Win32.Foundation.BOOL OpenAsSelf, out Microsoft.Win32.SafeHandles.SafeFileHandle TokenHandle)
        {
            bool threadHandleAddRefd = false;
            try
            {
              Windows.Win32.Foundation.HANDLE __ThreadHandle_local;
              if (ThreadHandle is null)
                        throw new global::System.ArgumentNullException(paramName: nameof(ThreadHandle));
                    else
                ThreadHandle.DangerousAddRef(ref threadHandleAddRefd);
              __ThreadHandle_local = (Windows.Win32.Foundation.HANDLE)ThreadHandle.DangerousGetHandle();
              Windows.Win32.Foundation.HANDLE __TokenHandle_native;
              Windows.Win32.Foundation.BOOL ret = OpenThreadToken(__ThreadHandle_local, DesiredAccess, OpenAsSelf, &__TokenHandle_native);
              TokenHandle = new Microsoft.Win32.SafeHandles.SafeFileHandle(__TokenHandle_native, true);
              return ret;
            }
            finally
            {
                if (threadHandleAddRefd)
                    ThreadHandle.DangerousRelease();
            }
        }

        /// <summary>
        /// Pins every string argument; any null string becomes a null pointer. The command line is
        /// a mutable char span that must carry a null terminator, and on return the span is
        /// shortened to the length read back from it.
        /// </summary>
        internal static unsafe Windows.Win32.Foundation.BOOL CreateProcessWithLogon(string lpUsername, string lpDomain, string lpPassword, Windows.Win32.System.Threading.CREATE_PROCESS_LOGON_FLAGS dwLogonFlags, string lpApplicationName, ref global::System.Span<char> lpCommandLine, Windows.Win32.System.Threading.PROCESS_CREATION_FLAGS dwCreationFlags, void* lpEnvironment, string lpCurrentDirectory, in Windows.Win32.System.Threading.STARTUPINFOW lpStartupInfo, out Windows.Win32.System.Threading.PROCESS_INFORMATION lpProcessInformation)
        {
            // Unless the span equals the empty collection expression, it must contain a '\0'. For
            // example, a 7-char span holding "cmd.exe" throws, while an 8-char span holding
            // "cmd.exe\0" passes.
            if (lpCommandLine != (global::System.Span<char>)([]) && global::System.MemoryExtensions.LastIndexOf<char>(lpCommandLine, '\0') == -1)
                throw new global::System.ArgumentException(paramName: nameof(lpCommandLine), message: "Required null terminator missing.");
            // All the nested pins stay in force until the return below, so every pointer handed to
            // the native call remains valid for its whole duration.
            fixed (Windows.Win32.System.Threading.PROCESS_INFORMATION* pProcessInformation = &lpProcessInformation)
            {
                fixed (Windows.Win32.System.Threading.STARTUPINFOW* pStartupInfo = &lpStartupInfo)
                {
                    fixed (char* pCurrentDirectory = lpCurrentDirectory)
                    {
                        fixed (char* pCommandLine = &lpCommandLine.GetPinnableReference())
                        {
                            fixed (char* pApplicationName = lpApplicationName)
                            {
                                fixed (char* pPassword = lpPassword)
                                {
                                    fixed (char* pDomain = lpDomain)
                                    {
                                        fixed (char* pUsername = lpUsername)
                                        {
                                            // The PWSTR wraps the pinned command-line buffer, so
                                            // its Length after the call reflects any in-place
                                            // edits made by the native side.
                                            Windows.Win32.Foundation.PWSTR local_lpCommandLine = (Windows.Win32.Foundation.PWSTR)pCommandLine;
                                            Windows.Win32.Foundation.BOOL ret = CreateProcessWithLogon((Windows.Win32.Foundation.PCWSTR)pUsername, (Windows.Win32.Foundation.PCWSTR)pDomain, (Windows.Win32.Foundation.PCWSTR)pPassword, dwLogonFlags, (Windows.Win32.Foundation.PCWSTR)pApplicationName, local_lpCommandLine, dwCreationFlags, lpEnvironment, (Windows.Win32.Foundation.PCWSTR)pCurrentDirectory, pStartupInfo, pProcessInformation);
                                            // Slicing shortens the caller's span variable itself.
                                            // A caller that reuses the buffer for another call
                                            // needs to keep the original span, because this one
                                            // may now be shorter.
                                            lpCommandLine = lpCommandLine.Slice(0, local_lpCommandLine.Length);
                                            return ret;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Does the same as CreateProcessWithLogon, but takes a SafeHandle token in place of user,
        /// domain and password. The token is kept referenced for the duration of the native call.
        /// </summary>
        internal static unsafe Windows.Win32.Foundation.BOOL CreateProcessWithToken(global::System.Runtime.InteropServices.SafeHandle hToken, Windows.Win32.System.Threading.CREATE_PROCESS_LOGON_FLAGS dwLogonFlags, string lpApplicationName, ref global::System.Span<char> lpCommandLine, Windows.Win32.System.Threading.PROCESS_CREATION_FLAGS dwCreationFlags, void* lpEnvironment, string lpCurrentDirectory, in Windows.Win32.System.Threading.STARTUPINFOW lpStartupInfo, out Windows.Win32.System.Threading.PROCESS_INFORMATION lpProcessInformation)
        {
            bool hTokenAddRefd = false;
            // This check runs before the try, so a missing terminator throws before any handle
            // reference is taken. The finally sees the flag still false.
            if (lpCommandLine != (global::System.Span<char>)([]) && global::System.MemoryExtensions.LastIndexOf<char>(lpCommandLine, '\0') == -1)
                throw new global::System.ArgumentException(paramName: nameof(lpCommandLine), message: "Required null terminator missing.");
            try
            {
                fixed (Windows.Win32.System.Threading.PROCESS_INFORMATION* pProcessInformation = &lpProcessInformation)
                {
                    fixed (Windows.Win32.System.Threading.STARTUPINFOW* pStartupInfo = &lpStartupInfo)
                    {
                        fixed (char* pCurrentDirectory = lpCurrentDirectory)
                        {
                            fixed (char* pCommandLine = &lpCommandLine.GetPinnableReference())
                            {
                                fixed (char* pApplicationName = lpApplicationName)
                                {
                                    // The token is add-ref'd only after all the buffers are
                                    // pinned. A null hToken throws at that point and leaves
                                    // nothing to release.
                                    Windows.Win32.Foundation.HANDLE __hToken_local;
                                    if (hToken is null)
                                        throw new global::System.ArgumentNullException(paramName: nameof(hToken));
                                    else
                                        hToken.DangerousAddRef(ref hTokenAddRefd);
                                    __hToken_local = (Windows.Win32.Foundation.HANDLE)hToken.DangerousGetHandle();
                                    Windows.Win32.Foundation.PWSTR local_lpCommandLine = (Windows.Win32.Foundation.PWSTR)pCommandLine;
                                    Windows.Win32.Foundation.BOOL ret = CreateProcessWithToken(__hToken_local, dwLogonFlags, (Windows.Win32.Foundation.PCWSTR)pApplicationName, local_lpCommandLine, dwCreationFlags, lpEnvironment, (Windows.Win32.Foundation.PCWSTR)pCurrentDirectory, pStartupInfo, pProcessInformation);
                                    // As in CreateProcessWithLogon, the caller's span is cut to
                                    // the length read back through the PWSTR.
                                    lpCommandLine = lpCommandLine.Slice(0, local_lpCommandLine.Length);
                                    return ret;
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                if (hTokenAddRefd)
                    hToken.DangerousRelease();
            }
        }

        /// <summary>
        /// lpBuffer is forwarded as the PWSTR it already is. pcbBuffer is pinned through its ref,
        /// so the size the native side writes replaces the caller's value in place.
        /// </summary>
        internal static unsafe Windows.Win32.Foundation.BOOL GetUserName(Windows.Win32.Foundation.PWSTR lpBuffer, ref uint pcbBuffer)
        {
            fixed (uint* pcbBuffer1 = &pcbBuffer)
            {
                Windows.Win32.Foundation.BOOL ret = GetUserName(lpBuffer, pcbBuffer1);
                return ret;
            }
        }

        /// <summary>
        /// Keeps TokenHandle referenced during the native check and returns its BOOL unchanged.
        /// </summary>
        internal static unsafe Windows.Win32.Foundation.BOOL IsTokenUntrusted(global::System.Runtime.InteropServices.SafeHandle TokenHandle)
        {
            bool tokenHandleAddRefd = false;
            try
            {
              Windows.Win32.Foundation.HANDLE __TokenHandle_local;
              if (TokenHandle is null)
                        throw new global::System.ArgumentNullException(paramName: nameof(TokenHandle));
                    else
                TokenHandle.DangerousAddRef(ref tokenHandleAddRefd);
              __TokenHandle_local = (Windows.Win32.Foundation.HANDLE)TokenHandle.DangerousGetHandle();
              Windows.Win32.Foundation.BOOL ret = IsTokenUntrusted(__TokenHandle_local);
              return ret;
            }
            finally
            {
                if (tokenHandleAddRefd)
                    TokenHandle.DangerousRelease();
            }
        }

        /// <summary>
        /// Pins the caller's out struct so the native side fills it in place. The BOOL tells
        /// whether that fill succeeded.
        /// </summary>
        internal static unsafe Windows.Win32.Foundation.BOOL GetCurrentHwProfile(out Windows.Win32.System.WindowsProgramming.HW_PROFILE_INFOW lpHwProfileInfo)
        {
            fixed (Windows.Win32.System.WindowsProgramming.HW_PROFILE_INFOW* lpHwProfileInfo1 = &lpHwProfileInfo)
            {
                Windows.Win32.Foundation.BOOL ret = GetCurrentHwProfile(lpHwProfileInfo1);
                return ret;
            }
        }

        /// <summary>
        /// Forwards dwIndex by value and pins the out struct. The status code is returned
        /// unchanged, so the caller decides from it whether lpTimeZoneInformation was filled for
        /// that index.
        /// </summary>
        internal static unsafe uint EnumDynamicTimeZoneInformation(uint dwIndex, out Windows.Win32.System.Time.DYNAMIC_TIME_ZONE_INFORMATION lpTimeZoneInformation)
        {
            fixed (Windows.Win32.System.Time.DYNAMIC_TIME_ZONE_INFORMATION* lpTimeZoneInformation1 = &lpTimeZoneInformation)
            {
                uint ret = EnumDynamicTimeZoneInformation(dwIndex, lpTimeZoneInformation1);
                return ret;
            }
        }

        /// <summary>
        /// The input zone is pinned through its in reference. FirstYear and LastYear are pinned so
        /// the native side writes both years straight into the caller's variables.
        /// </summary>
        internal static unsafe uint GetDynamicTimeZoneInformationEffectiveYears(in Windows.Win32.System.Time.DYNAMIC_TIME_ZONE_INFORMATION lpTimeZoneInformation, out uint FirstYear, out uint LastYear)
        {
            fixed (uint* LastYear1 = &LastYear)
            {
                fixed (uint* FirstYear1 = &FirstYear)
                {
                    fixed (Windows.Win32.System.Time.DYNAMIC_TIME_ZONE_INFORMATION* pTimeZoneInformation = &lpTimeZoneInformation)
                    {
                        uint ret = GetDynamicTimeZoneInformationEffectiveYears(pTimeZoneInformation, FirstYear1, LastYear1);
                        return ret;
                    }
                }
            }
        }

        /// <summary>
        /// Pins the four in structs and passes their addresses. ServerName, UserName and
        /// LmOldPresent are forwarded unchanged.
        /// </summary>
        internal static unsafe uint MSChapSrvChangePassword(Windows.Win32.Foundation.PWSTR ServerName, Windows.Win32.Foundation.PWSTR UserName, Windows.Win32.Foundation.BOOLEAN LmOldPresent, in Windows.Win32.System.PasswordManagement.LM_OWF_PASSWORD LmOldOwfPassword, in Windows.Win32.System.PasswordManagement.LM_OWF_PASSWORD LmNewOwfPassword, in Windows.Win32.System.PasswordManagement.LM_OWF_PASSWORD NtOldOwfPassword, in Windows.Win32.System.PasswordManagement.LM_OWF_PASSWORD NtNewOwfPassword)
        {
            fixed (Windows.Win32.System.PasswordManagement.LM_OWF_PASSWORD* NtNewOwfPassword1 = &NtNewOwfPassword)
            {
                fixed (Windows.Win32.System.PasswordManagement.LM_OWF_PASSWORD* NtOldOwfPassword1 = &NtOldOwfPassword)
                {
                    fixed (Windows.Win32.System.PasswordManagement.LM_OWF_PASSWORD* LmNewOwfPassword1 = &LmNewOwfPassword)
                    {
                        fixed (Windows.Win32.System.PasswordManagement.LM_OWF_PASSWORD* LmOldOwfPassword1 = &LmOldOwfPassword)
                        {
                            // The nesting order of the pins has no effect on the arguments, which
                            // are passed in the order written here.
                            uint ret = MSChapSrvChangePassword(ServerName, UserName, LmOldPresent, LmOldOwfPassword1, LmNewOwfPassword1, NtOldOwfPassword1, NtNewOwfPassword1);
                            return ret;
                        }
                    }
                }
            }
        }
    }
}
