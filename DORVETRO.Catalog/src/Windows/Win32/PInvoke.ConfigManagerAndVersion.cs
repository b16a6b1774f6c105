/*
 * Declares device-configuration, software-device and OS-version entry points of CFGMGR32.dll and
 * KERNEL32.dll as raw pointer-based P/Invoke methods, then adds same-named overloads that take
 * managed arguments. The overloads pin their in, ref and out arguments, spans and strings with
 * fixed so the addresses stay stable, forward to the matching raw method, and return the native
 * status code unchanged. Overloads that accept a SafeHandle hold a reference on it for the length
 * of the call and release it in finally. The SwDeviceCreate and CM_Register_Notification overloads
 * wrap the raw handle they receive in a handle object before returning.
 */
using System;
using System.Runtime.InteropServices;

namespace Windows.Win32
{
    internal static partial class PInvoke
    {
        /// <summary>
        /// ExactSpelling stops the runtime from probing for A or W suffixed names, so the W suffix
        /// has to appear in EntryPoint itself; the search-path attribute limits loading to the
        /// System32 directory. PropertyBuffer is optional, and PropertyBufferSize carries the
        /// buffer capacity in bytes in and the size the property needs back out.
        /// </summary>
        [DllImportAttribute(@"CFGMGR32.dll", EntryPoint = @"CM_Get_Class_PropertyW", ExactSpelling = true)]
        [DefaultDllImportSearchPathsAttribute(DllImportSearchPath.System32)]
        internal static extern unsafe Windows.Win32.Devices.DeviceAndDriverInstallation.CONFIGRET CM_Get_Class_Property(global::System.Guid* ClassGUID, Windows.Win32.Devices.Properties.DEVPROPKEY* PropertyKey, Windows.Win32.Devices.Properties.DEVPROPTYPE* PropertyType, [Optional] byte* PropertyBuffer, uint* PropertyBufferSize, uint ulFlags);

        /// <summary>
        /// Same as the plain class-property read, with a trailing machine handle passed straight
        /// through to the native call.
        /// </summary>
        [DllImportAttribute(@"CFGMGR32.dll", EntryPoint = @"CM_Get_Class_Property_ExW", ExactSpelling = true)]
        [DefaultDllImportSearchPathsAttribute(DllImportSearchPath.System32)]
        internal static extern unsafe Windows.Win32.Devices.DeviceAndDriverInstallation.CONFIGRET CM_Get_Class_Property_Ex(global::System.Guid* ClassGUID, Windows.Win32.Devices.Properties.DEVPROPKEY* PropertyKey, Windows.Win32.Devices.Properties.DEVPROPTYPE* PropertyType, [Optional] byte* PropertyBuffer, uint* PropertyBufferSize, uint ulFlags, nint hMachine);

        /// <summary>
        /// PropertyKeyArray may be null; PropertyKeyCount carries the array capacity in and the
        /// number of keys back, which lets a caller ask for the count first and allocate
        /// afterwards.
        /// </summary>
        [DllImportAttribute(@"CFGMGR32.dll", EntryPoint = @"CM_Get_Class_Property_Keys", ExactSpelling = true)]
        [DefaultDllImportSearchPathsAttribute(DllImportSearchPath.System32)]
        internal static extern unsafe Windows.Win32.Devices.DeviceAndDriverInstallation.CONFIGRET CM_Get_Class_Property_Keys(global::System.Guid* ClassGUID, [Optional] Windows.Win32.Devices.Properties.DEVPROPKEY* PropertyKeyArray, uint* PropertyKeyCount, uint ulFlags);

        [DllImportAttribute(@"CFGMGR32.dll", EntryPoint = @"CM_Get_Class_Property_Keys_Ex", ExactSpelling = true)]
        [DefaultDllImportSearchPathsAttribute(DllImportSearchPath.System32)]
        internal static extern unsafe Windows.Win32.Devices.DeviceAndDriverInstallation.CONFIGRET CM_Get_Class_Property_Keys_Ex(global::System.Guid* ClassGUID, [Optional] Windows.Win32.Devices.Properties.DEVPROPKEY* PropertyKeyArray, uint* PropertyKeyCount, uint ulFlags, nint hMachine);

        /// <summary>
        /// The set variants take the type and the byte count by value because nothing is returned
        /// through them.
        /// </summary>
        [DllImportAttribute(@"CFGMGR32.dll", EntryPoint = @"CM_Set_Class_PropertyW", ExactSpelling = true)]
        [DefaultDllImportSearchPathsAttribute(DllImportSearchPath.System32)]
        internal static extern unsafe Windows.Win32.Devices.DeviceAndDriverInstallation.CONFIGRET CM_Set_Class_Property(global::System.Guid* ClassGUID, Windows.Win32.Devices.Properties.DEVPROPKEY* PropertyKey, Windows.Win32.Devices.Properties.DEVPROPTYPE PropertyType, [Optional] byte* PropertyBuffer, uint PropertyBufferSize, uint ulFlags);

        [DllImportAttribute(@"CFGMGR32.dll", EntryPoint = @"CM_Set_Class_Property_ExW", ExactSpelling = true)]
        [DefaultDllImportSearchPathsAttribute(DllImportSearchPath.System32)]
        internal static extern unsafe Windows.Win32.Devices.DeviceAndDriverInstallation.CONFIGRET CM_Set_Class_Property_Ex(global::System.Guid* ClassGUID, Windows.Win32.Devices.Properties.DEVPROPKEY* PropertyKey, Windows.Win32.Devices.Properties.DEVPROPTYPE PropertyType, [Optional] byte* PropertyBuffer, uint PropertyBufferSize, uint ulFlags, nint hMachine);

        /// <summary>
        /// ulProperty is a numeric selector rather than a DEVPROPKEY; pulRegDataType and Buffer are
        /// optional, and pulLength carries the buffer size in and the needed size out.
        /// </summary>
        [DllImportAttribute(@"CFGMGR32.dll", EntryPoint = @"CM_Get_Class_Registry_PropertyW", ExactSpelling = true)]
        [DefaultDllImportSearchPathsAttribute(DllImportSearchPath.System32)]
        internal static extern unsafe Windows.Win32.Devices.DeviceAndDriverInstallation.CONFIGRET CM_Get_Class_Registry_Property(global::System.Guid* ClassGuid, uint ulProperty, [Optional] uint* pulRegDataType, [Optional] void* Buffer, uint* pulLength, uint ulFlags, nint hMachine);

        /// <summary>
        /// Buffer and ulLength describe the bytes to write; the machine handle is passed through as
        /// given.
        /// </summary>
        [DllImportAttribute(@"CFGMGR32.dll", EntryPoint = @"CM_Set_Class_Registry_PropertyW", ExactSpelling = true)]
        [DefaultDllImportSearchPathsAttribute(DllImportSearchPath.System32)]
        internal static extern unsafe Windows.Win32.Devices.DeviceAndDriverInstallation.CONFIGRET CM_Set_Class_Registry_Property(global::System.Guid* ClassGuid, uint ulProperty, [Optional] void* Buffer, uint ulLength, uint ulFlags, nint hMachine);

        /// <summary>
        /// The native call writes a registration handle into pNotifyContext; pContext is optional
        /// and is passed through untouched.
        /// </summary>
        [DllImportAttribute(@"CFGMGR32.dll", EntryPoint = @"CM_Register_Notification", ExactSpelling = true)]
        [DefaultDllImportSearchPathsAttribute(DllImportSearchPath.System32)]
        internal static extern unsafe Windows.Win32.Devices.DeviceAndDriverInstallation.CONFIGRET CM_Register_Notification(Windows.Win32.Devices.DeviceAndDriverInstallation.CM_NOTIFY_FILTER* pFilter, [Optional] void* pContext, Windows.Win32.Devices.DeviceAndDriverInstallation.PCM_NOTIFY_CALLBACK pCallback, Windows.Win32.Devices.DeviceAndDriverInstallation.HCMNOTIFICATION* pNotifyContext);

        /// <summary>
        /// Returns an HRESULT rather than a CONFIGRET, as do the other Sw functions here;
        /// cPropertyCount gives the number of entries at pProperties, and the new device handle
        /// comes back through phSwDevice.
        /// </summary>
        [DllImportAttribute(@"CFGMGR32.dll", EntryPoint = @"SwDeviceCreate", ExactSpelling = true)]
        [DefaultDllImportSearchPathsAttribute(DllImportSearchPath.System32)]
        internal static extern unsafe Windows.Win32.Foundation.HRESULT SwDeviceCreate(Windows.Win32.Foundation.PCWSTR pszEnumeratorName, Windows.Win32.Foundation.PCWSTR pszParentDeviceInstance, Windows.Win32.Devices.Enumeration.Pnp.SW_DEVICE_CREATE_INFO* pCreateInfo, uint cPropertyCount, [Optional] Windows.Win32.Devices.Properties.DEVPROPERTY* pProperties, Windows.Win32.Devices.Enumeration.Pnp.SW_DEVICE_CREATE_CALLBACK pCallback, [Optional] void* pContext, Windows.Win32.Devices.Enumeration.Pnp.HSWDEVICE* phSwDevice);

        /// <summary>
        /// Takes the device handle and the lifetime by value, so unlike its neighbours it needs no
        /// unsafe modifier.
        /// </summary>
        [DllImportAttribute(@"CFGMGR32.dll", EntryPoint = @"SwDeviceSetLifetime", ExactSpelling = true)]
        [DefaultDllImportSearchPathsAttribute(DllImportSearchPath.System32)]
        internal static extern Windows.Win32.Foundation.HRESULT SwDeviceSetLifetime(Windows.Win32.Devices.Enumeration.Pnp.HSWDEVICE hSwDevice, Windows.Win32.Devices.Enumeration.Pnp.SW_DEVICE_LIFETIME Lifetime);

        /// <summary>
        /// The handle goes in by value and the current lifetime is written through the pointer.
        /// </summary>
        [DllImportAttribute(@"CFGMGR32.dll", EntryPoint = @"SwDeviceGetLifetime", ExactSpelling = true)]
        [DefaultDllImportSearchPathsAttribute(DllImportSearchPath.System32)]
        internal static extern unsafe Windows.Win32.Foundation.HRESULT SwDeviceGetLifetime(Windows.Win32.Devices.Enumeration.Pnp.HSWDEVICE hSwDevice, Windows.Win32.Devices.Enumeration.Pnp.SW_DEVICE_LIFETIME* pLifetime);

        /// <summary>
        /// cPropertyCount is the number of DEVPROPERTY entries that pProperties points at.
        /// </summary>
        [DllImportAttribute(@"CFGMGR32.dll", EntryPoint = @"SwDevicePropertySet", ExactSpelling = true)]
        [DefaultDllImportSearchPathsAttribute(DllImportSearchPath.System32)]
        internal static extern unsafe Windows.Win32.Foundation.HRESULT SwDevicePropertySet(Windows.Win32.Devices.Enumeration.Pnp.HSWDEVICE hSwDevice, uint cPropertyCount, Windows.Win32.Devices.Properties.DEVPROPERTY* pProperties);

        /// <summary>
        /// pProperties is optional; the identifier of the registered interface comes back through
        /// ppszDeviceInterfaceId.
        /// </summary>
        [DllImportAttribute(@"CFGMGR32.dll", EntryPoint = @"SwDeviceInterfaceRegister", ExactSpelling = true)]
        [DefaultDllImportSearchPathsAttribute(DllImportSearchPath.System32)]
        internal static extern unsafe Windows.Win32.Foundation.HRESULT SwDeviceInterfaceRegister(Windows.Win32.Devices.Enumeration.Pnp.HSWDEVICE hSwDevice, global::System.Guid* pInterfaceClassGuid, Windows.Win32.Foundation.PCWSTR pszReferenceString, uint cPropertyCount, [Optional] Windows.Win32.Devices.Properties.DEVPROPERTY* pProperties, Windows.Win32.Foundation.BOOL fEnabled, Windows.Win32.Foundation.PWSTR* ppszDeviceInterfaceId);

        /// <summary>
        /// Takes only by-value arguments and needs no unsafe modifier.
        /// </summary>
        [DllImportAttribute(@"CFGMGR32.dll", EntryPoint = @"SwDeviceInterfaceSetState", ExactSpelling = true)]
        [DefaultDllImportSearchPathsAttribute(DllImportSearchPath.System32)]
        internal static extern Windows.Win32.Foundation.HRESULT SwDeviceInterfaceSetState(Windows.Win32.Devices.Enumeration.Pnp.HSWDEVICE hSwDevice, Windows.Win32.Foundation.PCWSTR pszDeviceInterfaceId, Windows.Win32.Foundation.BOOL fEnabled);

        /// <summary>
        /// Targets one interface of the device, named by its identifier string, rather than the
        /// device itself.
        /// </summary>
        [DllImportAttribute(@"CFGMGR32.dll", EntryPoint = @"SwDeviceInterfacePropertySet", ExactSpelling = true)]
        [DefaultDllImportSearchPathsAttribute(DllImportSearchPath.System32)]
        internal static extern unsafe Windows.Win32.Foundation.HRESULT SwDeviceInterfacePropertySet(Windows.Win32.Devices.Enumeration.Pnp.HSWDEVICE hSwDevice, Windows.Win32.Foundation.PCWSTR pszDeviceInterfaceId, uint cPropertyCount, Windows.Win32.Devices.Properties.DEVPROPERTY* pProperties);

        /// <summary>
        /// GetProductInfo carries no SetLastError flag, so its failure is reported only through the
        /// returned BOOL.
        /// </summary>
        [DllImportAttribute(@"KERNEL32.dll", ExactSpelling = true, EntryPoint = @"GetProductInfo")]
        [DefaultDllImportSearchPathsAttribute(DllImportSearchPath.System32)]
        internal static extern unsafe Windows.Win32.Foundation.BOOL GetProductInfo(uint dwOSMajorVersion, uint dwOSMinorVersion, uint dwSpMajorVersion, uint dwSpMinorVersion, Windows.Win32.System.SystemInformation.OS_PRODUCT_TYPE* pdwReturnedProductType);

        /// <summary>
        /// SetLastError makes the runtime save the thread's last Win32 error after the call, so
        /// Marshal.GetLastWin32Error can explain a FALSE result.
        /// </summary>
        [DllImportAttribute(@"KERNEL32.dll", ExactSpelling = true, EntryPoint = @"GetVersionExW", SetLastError = true)]
        [DefaultDllImportSearchPathsAttribute(DllImportSearchPath.System32)]
        internal static extern unsafe Windows.Win32.Foundation.BOOL GetVersionEx(Windows.Win32.System.SystemInformation.OSVERSIONINFOW* lpVersionInformation);

        /// <summary>
        /// Lets callers pass the GUID and key by readonly reference and receive the type as out,
        /// while the buffer stays a raw pointer so that null can be passed to ask only for the
        /// size.
        /// </summary>
        internal static unsafe Windows.Win32.Devices.DeviceAndDriverInstallation.CONFIGRET CM_Get_Class_Property(in global::System.Guid ClassGUID, in Windows.Win32.Devices.Properties.DEVPROPKEY PropertyKey, out Windows.Win32.Devices.Properties.DEVPROPTYPE PropertyType, byte* PropertyBuffer, ref uint PropertyBufferSize, uint ulFlags)
        {
            // in, ref and out arguments may refer to fields of heap objects, so each is pinned
            // before its address goes to native code; the pins end when the block exits, after the
            // call has returned.
            fixed (uint* pPropertyBufferSize = &PropertyBufferSize)
            fixed (Windows.Win32.Devices.Properties.DEVPROPTYPE* pPropertyType = &PropertyType)
            fixed (Windows.Win32.Devices.Properties.DEVPROPKEY* pPropertyKey = &PropertyKey)
            fixed (global::System.Guid* pClassGUID = &ClassGUID)
            {
                // Resolves to the pointer overload because every argument is now a pointer; the
                // result code is returned unchanged, so callers check it themselves and read
                // PropertyBufferSize afterwards.
                var __result = CM_Get_Class_Property(pClassGUID, pPropertyKey, pPropertyType, PropertyBuffer, pPropertyBufferSize, ulFlags);
                return __result;
            }

        }

        /// <summary>
        /// Same pinning as the plain overload, with hMachine forwarded untouched.
        /// </summary>
        internal static unsafe Windows.Win32.Devices.DeviceAndDriverInstallation.CONFIGRET CM_Get_Class_Property_Ex(in global::System.Guid ClassGUID, in Windows.Win32.Devices.Properties.DEVPROPKEY PropertyKey, out Windows.Win32.Devices.Properties.DEVPROPTYPE PropertyType, byte* PropertyBuffer, ref uint PropertyBufferSize, uint ulFlags, nint hMachine)
        {
            fixed (uint* pPropertyBufferSize = &PropertyBufferSize)
            fixed (Windows.Win32.Devices.Properties.DEVPROPTYPE* pPropertyType = &PropertyType)
            fixed (Windows.Win32.Devices.Properties.DEVPROPKEY* pPropertyKey = &PropertyKey)
            fixed (global::System.Guid* pClassGUID = &ClassGUID)
            {
                var __result = CM_Get_Class_Property_Ex(pClassGUID, pPropertyKey, pPropertyType, PropertyBuffer, pPropertyBufferSize, ulFlags, hMachine);
                return __result;
            }

        }

        /// <summary>
        /// Only the GUID and the count are pinned; the key array remains a raw pointer, so a caller
        /// can pass null to ask only for the count.
        /// </summary>
        internal static unsafe Windows.Win32.Devices.DeviceAndDriverInstallation.CONFIGRET CM_Get_Class_Property_Keys(in global::System.Guid ClassGUID, Windows.Win32.Devices.Properties.DEVPROPKEY* PropertyKeyArray, ref uint PropertyKeyCount, uint ulFlags)
        {
            fixed (uint* pPropertyKeyCount = &PropertyKeyCount)
            fixed (global::System.Guid* pClassGUID = &ClassGUID)
            {
                var __result = CM_Get_Class_Property_Keys(pClassGUID, PropertyKeyArray, pPropertyKeyCount, ulFlags);
                return __result;
            }

        }

        /// <summary>
        /// Machine-handle variant of the key listing, with the same pinning and hMachine forwarded
        /// as is.
        /// </summary>
        internal static unsafe Windows.Win32.Devices.DeviceAndDriverInstallation.CONFIGRET CM_Get_Class_Property_Keys_Ex(in global::System.Guid ClassGUID, Windows.Win32.Devices.Properties.DEVPROPKEY* PropertyKeyArray, ref uint PropertyKeyCount, uint ulFlags, nint hMachine)
        {
            fixed (uint* pPropertyKeyCount = &PropertyKeyCount)
            fixed (global::System.Guid* pClassGUID = &ClassGUID)
            {
                var __result = CM_Get_Class_Property_Keys_Ex(pClassGUID, PropertyKeyArray, pPropertyKeyCount, ulFlags, hMachine);
                return __result;
            }

        }

        /// <summary>
        /// The value arrives as a ReadOnlySpan, so the pointer and the byte count come from one
        /// object and cannot disagree.
        /// </summary>
        internal static unsafe Windows.Win32.Devices.DeviceAndDriverInstallation.CONFIGRET CM_Set_Class_Property(in global::System.Guid ClassGUID, in Windows.Win32.Devices.Properties.DEVPROPKEY PropertyKey, Windows.Win32.Devices.Properties.DEVPROPTYPE PropertyType, global::System.ReadOnlySpan<byte> PropertyBuffer, uint ulFlags)
        {
            // For an empty span GetPinnableReference yields a null reference, so the native call
            // then receives a null buffer with a size of zero.
            fixed (byte* pPropertyBuffer = &PropertyBuffer.GetPinnableReference())
            fixed (Windows.Win32.Devices.Properties.DEVPROPKEY* pPropertyKey = &PropertyKey)
            fixed (global::System.Guid* pClassGUID = &ClassGUID)
            {
                // Length is a non-negative int, so the cast to uint cannot wrap; a 12-byte span
                // passes 12.
                var __result = CM_Set_Class_Property(pClassGUID, pPropertyKey, PropertyType, pPropertyBuffer, (uint)PropertyBuffer.Length, ulFlags);
                return __result;
            }

        }

        /// <summary>
        /// Machine-handle variant of the span-based set, built the same way.
        /// </summary>
        internal static unsafe Windows.Win32.Devices.DeviceAndDriverInstallation.CONFIGRET CM_Set_Class_Property_Ex(in global::System.Guid ClassGUID, in Windows.Win32.Devices.Properties.DEVPROPKEY PropertyKey, Windows.Win32.Devices.Properties.DEVPROPTYPE PropertyType, global::System.ReadOnlySpan<byte> PropertyBuffer, uint ulFlags, nint hMachine)
        {
            fixed (byte* pPropertyBuffer = &PropertyBuffer.GetPinnableReference())
            fixed (Windows.Win32.Devices.Properties.DEVPROPKEY* pPropertyKey = &PropertyKey)
            fixed (global::System.Guid* pClassGUID = &ClassGUID)
            {
                var __result = CM_Set_Class_Property_Ex(pClassGUID, pPropertyKey, PropertyType, pPropertyBuffer, (uint)PropertyBuffer.Length, ulFlags, hMachine);
                return __result;
            }

        }

        /// <summary>
        /// Only the length and the GUID are pinned; the data-type pointer and Buffer are passed
        /// through raw, so either may be null.
        /// </summary>
        internal static unsafe Windows.Win32.Devices.DeviceAndDriverInstallation.CONFIGRET CM_Get_Class_Registry_Property(in global::System.Guid ClassGuid, uint ulProperty, uint* pulRegDataType, void* Buffer, ref uint pulLength, uint ulFlags, nint hMachine)
        {
            // pulLength is in and out: the caller's capacity goes in and the size written or
            // needed comes back through the same variable.
            fixed (uint* pLength = &pulLength)
            fixed (global::System.Guid* pClassGuid = &ClassGuid)
            {
                var __result = CM_Get_Class_Registry_Property(pClassGuid, ulProperty, pulRegDataType, Buffer, pLength, ulFlags, hMachine);
                return __result;
            }

        }

        /// <summary>
        /// Only the GUID needs pinning; the data is already a raw pointer and its length goes by
        /// value.
        /// </summary>
        internal static unsafe Windows.Win32.Devices.DeviceAndDriverInstallation.CONFIGRET CM_Set_Class_Registry_Property(in global::System.Guid ClassGuid, uint ulProperty, void* Buffer, uint ulLength, uint ulFlags, nint hMachine)
        {
            fixed (global::System.Guid* pClassGuid = &ClassGuid)
            {
                var __result = CM_Set_Class_Registry_Property(pClassGuid, ulProperty, Buffer, ulLength, ulFlags, hMachine);
                return __result;
            }

        }

        /// <summary>
        /// Hands the registration back as a handle object rather than a raw HCMNOTIFICATION.
        /// </summary>
        internal static unsafe Windows.Win32.Devices.DeviceAndDriverInstallation.CONFIGRET CM_Register_Notification(in Windows.Win32.Devices.DeviceAndDriverInstallation.CM_NOTIFY_FILTER pFilter, void* pContext, Windows.Win32.Devices.DeviceAndDriverInstallation.PCM_NOTIFY_CALLBACK pCallback, out CM_Unregister_NotificationSafeHandle pNotifyContext)
        {
            fixed (Windows.Win32.Devices.DeviceAndDriverInstallation.CM_NOTIFY_FILTER* pFilterLocal = &pFilter)
            {
                // Receives the raw handle in a stack local, whose address is stable without
                // pinning.
                Windows.Win32.Devices.DeviceAndDriverInstallation.HCMNOTIFICATION pNotifyContextLocal;
                var __result = CM_Register_Notification(pFilterLocal, pContext, pCallback, &pNotifyContextLocal);
                // The wrap happens whatever the result code, so pNotifyContext is always assigned,
                // even when registration failed; check the returned CONFIGRET before relying on
                // the handle.
                pNotifyContext = new CM_Unregister_NotificationSafeHandle(pNotifyContextLocal, true);
                return __result;
            }

        }

        /// <summary>
        /// Strings are pinned directly, so a null string reaches native code as a null pointer; an
        /// empty property span likewise becomes a null pointer with a count of zero.
        /// </summary>
        internal static unsafe Windows.Win32.Foundation.HRESULT SwDeviceCreate(string pszEnumeratorName, string pszParentDeviceInstance, in Windows.Win32.Devices.Enumeration.Pnp.SW_DEVICE_CREATE_INFO pCreateInfo, global::System.ReadOnlySpan<Windows.Win32.Devices.Properties.DEVPROPERTY> pProperties, Windows.Win32.Devices.Enumeration.Pnp.SW_DEVICE_CREATE_CALLBACK pCallback, void* pContext, out SwDeviceCloseSafeHandle phSwDevice)
        {
            // The property array, the create-info struct and both strings stay pinned only until
            // this block exits, so pointers into them are valid only for the duration of the
            // native call.
            fixed (Windows.Win32.Devices.Properties.DEVPROPERTY* pPropertiesLocal = &pProperties.GetPinnableReference())
            fixed (Windows.Win32.Devices.Enumeration.Pnp.SW_DEVICE_CREATE_INFO* pCreateInfoLocal = &pCreateInfo)
            fixed (char* pszParentDeviceInstanceLocal = pszParentDeviceInstance)
            fixed (char* pszEnumeratorNameLocal = pszEnumeratorName)
            {
                // The raw handle lands in a stack local that needs no pinning.
                Windows.Win32.Devices.Enumeration.Pnp.HSWDEVICE phSwDeviceLocal;
                var __result = SwDeviceCreate(pszEnumeratorNameLocal, pszParentDeviceInstanceLocal, pCreateInfoLocal, (uint)pProperties.Length, pPropertiesLocal, pCallback, pContext, &phSwDeviceLocal);
                // As with notification registration, the handle object is created on failure too,
                // so the HRESULT decides whether it is usable.
                phSwDevice = new SwDeviceCloseSafeHandle(phSwDeviceLocal, true);
                return __result;
            }

        }

        /// <summary>
        /// The device arrives as a SafeHandle; a reference is held on it so another thread cannot
        /// release it in the middle of the native call.
        /// </summary>
        internal static Windows.Win32.Foundation.HRESULT SwDeviceSetLifetime(global::System.Runtime.InteropServices.SafeHandle hSwDevice, Windows.Win32.Devices.Enumeration.Pnp.SW_DEVICE_LIFETIME Lifetime)
        {
            // Records whether DangerousAddRef succeeded, so finally releases only a reference that
            // was actually taken.
            bool hSwDeviceAddRef = false;

            try
            {
                Windows.Win32.Devices.Enumeration.Pnp.HSWDEVICE hSwDeviceLocal;
                // A null handle throws before any reference is taken, so the flag stays false and
                // finally does nothing.
                if (hSwDevice is not null)
                {
                    // If the handle is already closed this throws ObjectDisposedException, again
                    // leaving the flag false.
                    hSwDevice.DangerousAddRef(ref hSwDeviceAddRef);
                    // The raw value is read only after the reference is held, so it stays valid
                    // until the matching release.
                    hSwDeviceLocal = (Windows.Win32.Devices.Enumeration.Pnp.HSWDEVICE)hSwDevice.DangerousGetHandle();
                }
                else
                    throw new global::System.ArgumentNullException(nameof(hSwDevice));
                // The result is passed back unchanged; finally still runs after the return value
                // has been computed.
                var __result = SwDeviceSetLifetime(hSwDeviceLocal, Lifetime);
                return __result;
            }
            finally
            {
                // Balances the AddRef on both the normal and the exceptional path; an unbalanced
                // count would keep the handle from ever being released.
                if (hSwDeviceAddRef)
                    hSwDevice.DangerousRelease();
            }
        }

        /// <summary>
        /// Combines the handle-reference pattern with pinning of the out lifetime, which the native
        /// call writes.
        /// </summary>
        internal static unsafe Windows.Win32.Foundation.HRESULT SwDeviceGetLifetime(global::System.Runtime.InteropServices.SafeHandle hSwDevice, out Windows.Win32.Devices.Enumeration.Pnp.SW_DEVICE_LIFETIME pLifetime)
        {
            bool hSwDeviceAddRef = false;

            try
            {
                // The pin is taken inside try, so a null-handle exception still reaches finally,
                // where the false flag skips the release.
                fixed (Windows.Win32.Devices.Enumeration.Pnp.SW_DEVICE_LIFETIME* pLifetimeLocal = &pLifetime)
                {
                    Windows.Win32.Devices.Enumeration.Pnp.HSWDEVICE hSwDeviceLocal;
                    if (hSwDevice is not null)
                    {
                        hSwDevice.DangerousAddRef(ref hSwDeviceAddRef);
                        hSwDeviceLocal = (Windows.Win32.Devices.Enumeration.Pnp.HSWDEVICE)hSwDevice.DangerousGetHandle();
                    }
                    else
                        throw new global::System.ArgumentNullException(nameof(hSwDevice));
                    var __result = SwDeviceGetLifetime(hSwDeviceLocal, pLifetimeLocal);
                    return __result;
                }
            }
            finally
            {
                if (hSwDeviceAddRef)
                    hSwDevice.DangerousRelease();
            }
        }

        /// <summary>
        /// The property count comes from the span length; an empty span yields a null pointer and a
        /// count of zero.
        /// </summary>
        internal static unsafe Windows.Win32.Foundation.HRESULT SwDevicePropertySet(global::System.Runtime.InteropServices.SafeHandle hSwDevice, global::System.ReadOnlySpan<Windows.Win32.Devices.Properties.DEVPROPERTY> pProperties)
        {
            bool hSwDeviceAddRef = false;

            try
            {
                fixed (Windows.Win32.Devices.Properties.DEVPROPERTY* pPropertiesLocal = &pProperties.GetPinnableReference())
                {
                    Windows.Win32.Devices.Enumeration.Pnp.HSWDEVICE hSwDeviceLocal;
                    if (hSwDevice is not null)
                    {
                        hSwDevice.DangerousAddRef(ref hSwDeviceAddRef);
                        hSwDeviceLocal = (Windows.Win32.Devices.Enumeration.Pnp.HSWDEVICE)hSwDevice.DangerousGetHandle();
                    }
                    else
                        throw new global::System.ArgumentNullException(nameof(hSwDevice));
                    // The span length is cast to uint for the count, so a span of three entries
                    // passes 3 with a pointer to the first.
                    var __result = SwDevicePropertySet(hSwDeviceLocal, (uint)pProperties.Length, pPropertiesLocal);
                    return __result;
                }
            }
            finally
            {
                if (hSwDeviceAddRef)
                    hSwDevice.DangerousRelease();
            }
        }

        /// <summary>
        /// The interface identifier comes back as a raw PWSTR written straight into the out
        /// argument; this method neither copies nor frees it.
        /// </summary>
        internal static unsafe Windows.Win32.Foundation.HRESULT SwDeviceInterfaceRegister(global::System.Runtime.InteropServices.SafeHandle hSwDevice, in global::System.Guid pInterfaceClassGuid, string pszReferenceString, global::System.ReadOnlySpan<Windows.Win32.Devices.Properties.DEVPROPERTY> pProperties, Windows.Win32.Foundation.BOOL fEnabled, out Windows.Win32.Foundation.PWSTR ppszDeviceInterfaceId)
        {
            bool hSwDeviceAddRef = false;

            try
            {
                // Four pins: the out slot for the identifier, the property array, the reference
                // string (a null string stays null) and the GUID.
                fixed (Windows.Win32.Foundation.PWSTR* ppszDeviceInterfaceIdLocal = &ppszDeviceInterfaceId)
                fixed (Windows.Win32.Devices.Properties.DEVPROPERTY* pPropertiesLocal = &pProperties.GetPinnableReference())
                fixed (char* pszReferenceStringLocal = pszReferenceString)
                fixed (global::System.Guid* pInterfaceClassGuidLocal = &pInterfaceClassGuid)
                {
                    Windows.Win32.Devices.Enumeration.Pnp.HSWDEVICE hSwDeviceLocal;
                    if (hSwDevice is not null)
                    {
                        hSwDevice.DangerousAddRef(ref hSwDeviceAddRef);
                        hSwDeviceLocal = (Windows.Win32.Devices.Enumeration.Pnp.HSWDEVICE)hSwDevice.DangerousGetHandle();
                    }
                    else
                        throw new global::System.ArgumentNullException(nameof(hSwDevice));
                    var __result = SwDeviceInterfaceRegister(hSwDeviceLocal, pInterfaceClassGuidLocal, pszReferenceStringLocal, (uint)pProperties.Length, pPropertiesLocal, fEnabled, ppszDeviceInterfaceIdLocal);
                    return __result;
                }
            }
            finally
            {
                if (hSwDeviceAddRef)
                    hSwDevice.DangerousRelease();
            }
        }

        /// <summary>
        /// Toggles one interface's enabled flag; only the identifier string needs pinning, and the
        /// handle is guarded as in the other device methods.
        /// </summary>
        internal static unsafe Windows.Win32.Foundation.HRESULT SwDeviceInterfaceSetState(global::System.Runtime.InteropServices.SafeHandle hSwDevice, string pszDeviceInterfaceId, Windows.Win32.Foundation.BOOL fEnabled)
        {
            bool hSwDeviceAddRef = false;

            try
            {
                fixed (char* pszDeviceInterfaceIdLocal = pszDeviceInterfaceId)
                {
                    Windows.Win32.Devices.Enumeration.Pnp.HSWDEVICE hSwDeviceLocal;
                    if (hSwDevice is not null)
                    {
                        hSwDevice.DangerousAddRef(ref hSwDeviceAddRef);
                        hSwDeviceLocal = (Windows.Win32.Devices.Enumeration.Pnp.HSWDEVICE)hSwDevice.DangerousGetHandle();
                    }
                    else
                        throw new global::System.ArgumentNullException(nameof(hSwDevice));
                    var __result = SwDeviceInterfaceSetState(hSwDeviceLocal, pszDeviceInterfaceIdLocal, fEnabled);
                    return __result;
                }
            }
            finally
            {
                if (hSwDeviceAddRef)
                    hSwDevice.DangerousRelease();
            }
        }

        /// <summary>
        /// Like the device-level property set, but addressed to one interface by its identifier
        /// string.
        /// </summary>
        internal static unsafe Windows.Win32.Foundation.HRESULT SwDeviceInterfacePropertySet(global::System.Runtime.InteropServices.SafeHandle hSwDevice, string pszDeviceInterfaceId, global::System.ReadOnlySpan<Windows.Win32.Devices.Properties.DEVPROPERTY> pProperties)
        {
            bool hSwDeviceAddRef = false;

            try
            {
                // Both pins end when the block exits, after the native call and before finally
                // releases the handle reference.
                fixed (Windows.Win32.Devices.Properties.DEVPROPERTY* pPropertiesLocal = &pProperties.GetPinnableReference())
                fixed (char* pszDeviceInterfaceIdLocal = pszDeviceInterfaceId)
                {
                    Windows.Win32.Devices.Enumeration.Pnp.HSWDEVICE hSwDeviceLocal;
                    if (hSwDevice is not null)
                    {
                        hSwDevice.DangerousAddRef(ref hSwDeviceAddRef);
                        hSwDeviceLocal = (Windows.Win32.Devices.Enumeration.Pnp.HSWDEVICE)hSwDevice.DangerousGetHandle();
                    }
                    else
                        throw new global::System.ArgumentNullException(nameof(hSwDevice));
                    var __result = SwDeviceInterfacePropertySet(hSwDeviceLocal, pszDeviceInterfaceIdLocal, (uint)pProperties.Length, pPropertiesLocal);
                    return __result;
                }
            }
            finally
            {
                if (hSwDeviceAddRef)
                    hSwDevice.DangerousRelease();
            }
        }

        /// <summary>
        /// The four version numbers go in by value; only the product-type out slot is pinned for
        /// the native call to write.
        /// </summary>
        internal static unsafe Windows.Win32.Foundation.BOOL GetProductInfo(uint dwOSMajorVersion, uint dwOSMinorVersion, uint dwSpMajorVersion, uint dwSpMinorVersion, out Windows.Win32.System.SystemInformation.OS_PRODUCT_TYPE pdwReturnedProductType)
        {
            fixed (Windows.Win32.System.SystemInformation.OS_PRODUCT_TYPE* pdwReturnedProductTypeLocal = &pdwReturnedProductType)
            {
                var __result = GetProductInfo(dwOSMajorVersion, dwOSMinorVersion, dwSpMajorVersion, dwSpMinorVersion, pdwReturnedProductTypeLocal);
                return __result;
            }
        }

        /// <summary>
        /// Passed by ref because the native call both reads the struct and fills it; Win32 expects
        /// dwOSVersionInfoSize to hold the struct size before the call.
        /// </summary>
        internal static unsafe Windows.Win32.Foundation.BOOL GetVersionEx(ref Windows.Win32.System.SystemInformation.OSVERSIONINFOW lpVersionInformation)
        {
            fixed (Windows.Win32.System.SystemInformation.OSVERSIONINFOW* pLpVersionInformation = &lpVersionInformation)
            {
                // A FALSE result leaves its cause in the saved last error, since the raw
                // declaration sets SetLastError.
                var __result = GetVersionEx(pLpVersionInformation);
                return __result;
            }

        }
    }
}
