using global::System;
using global::System.Runtime.InteropServices;
using Windows.Win32.Foundation;

namespace Windows.Win32.Devices.Enumeration.Pnp
{
    internal readonly struct HSWDEVICE
    {
        internal readonly IntPtr Value;

        internal HSWDEVICE(IntPtr value) => this.Value = value;

        public static implicit operator IntPtr(HSWDEVICE value) => value.Value;

        public static explicit operator HSWDEVICE(IntPtr value) => new HSWDEVICE(value);
    }

    [UnmanagedFunctionPointer(CallingConvention.Winapi)]
    internal unsafe delegate void SW_DEVICE_CREATE_CALLBACK(HSWDEVICE hSwDevice, HRESULT CreateResult, void* pContext, PCWSTR pszDeviceInstanceId);

    /// <summary>
    /// cbSize must be set to the struct size. pszzHardwareIds and pszzCompatibleIds each hold
    /// null-terminated strings, with one more null closing the list.
    /// </summary>
    internal unsafe struct SW_DEVICE_CREATE_INFO
    {
        internal uint cbSize;
        internal PCWSTR pszInstanceId;
        internal PCWSTR pszzHardwareIds;
        internal PCWSTR pszzCompatibleIds;
        internal Guid* pContainerId;
        internal uint CapabilityFlags;
        internal PCWSTR pszDeviceDescription;
        internal PCWSTR pszDeviceLocation;
        /// <summary>SECURITY_DESCRIPTOR.</summary>
        internal void* pSecurityDescriptor;
    }

    internal enum SW_DEVICE_LIFETIME
    {
    }
}
