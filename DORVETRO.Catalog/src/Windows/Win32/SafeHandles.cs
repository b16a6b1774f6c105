namespace Windows.Win32
{
    /// <summary>
    /// Owns a handle and releases the SID through FreeSid, which returns null on success.
    /// </summary>
    internal class FreeSidSafeHandle : global::System.Runtime.InteropServices.SafeHandle
    {
        private static readonly global::System.IntPtr INVALID_HANDLE_VALUE = new global::System.IntPtr(-1L);

        internal FreeSidSafeHandle(global::System.IntPtr preexistingHandle, bool ownsHandle = true) : base(INVALID_HANDLE_VALUE, ownsHandle)
        {
            this.SetHandle(preexistingHandle);
        }

        public override bool IsInvalid => this.handle.ToInt64() == -1L || this.handle.ToInt64() == 0L;

        protected override unsafe bool ReleaseHandle() => global::Windows.Win32.PInvoke.FreeSid((global::Windows.Win32.Security.PSID)this.handle) == null;
    }

    /// <summary>
    /// Owns a handle and releases the service or service control manager handle through CloseServiceHandle.
    /// </summary>
    internal class CloseServiceHandleSafeHandle : global::System.Runtime.InteropServices.SafeHandle
    {
        private static readonly global::System.IntPtr INVALID_HANDLE_VALUE = new global::System.IntPtr(-1L);

        internal CloseServiceHandleSafeHandle(global::System.IntPtr preexistingHandle, bool ownsHandle = true) : base(INVALID_HANDLE_VALUE, ownsHandle)
        {
            this.SetHandle(preexistingHandle);
        }

        public override bool IsInvalid => this.handle.ToInt64() == -1L || this.handle.ToInt64() == 0L;

        protected override bool ReleaseHandle() => global::Windows.Win32.PInvoke.CloseServiceHandle((global::Windows.Win32.System.Services.SC_HANDLE)this.handle);
    }

    /// <summary>
    /// Owns a handle and releases the event log handle through CloseEventLog.
    /// </summary>
    internal class CloseEventLogSafeHandle : global::System.Runtime.InteropServices.SafeHandle
    {
        private static readonly global::System.IntPtr INVALID_HANDLE_VALUE = new global::System.IntPtr(-1L);

        internal CloseEventLogSafeHandle(global::System.IntPtr preexistingHandle, bool ownsHandle = true) : base(INVALID_HANDLE_VALUE, ownsHandle)
        {
            this.SetHandle(preexistingHandle);
        }

        public override bool IsInvalid => this.handle.ToInt64() == -1L || this.handle.ToInt64() == 0L;

        protected override bool ReleaseHandle() => global::Windows.Win32.PInvoke.CloseEventLog((global::Windows.Win32.Foundation.HANDLE)this.handle);
    }

    /// <summary>
    /// Owns a handle and releases the event source handle through DeregisterEventSource.
    /// </summary>
    internal class DeregisterEventSourceSafeHandle : global::System.Runtime.InteropServices.SafeHandle
    {
        private static readonly global::System.IntPtr INVALID_HANDLE_VALUE = new global::System.IntPtr(-1L);

        internal DeregisterEventSourceSafeHandle(global::System.IntPtr preexistingHandle, bool ownsHandle = true) : base(INVALID_HANDLE_VALUE, ownsHandle)
        {
            this.SetHandle(preexistingHandle);
        }

        public override bool IsInvalid => this.handle.ToInt64() == -1L || this.handle.ToInt64() == 0L;

        protected override bool ReleaseHandle() => global::Windows.Win32.PInvoke.DeregisterEventSource((global::Windows.Win32.Foundation.HANDLE)this.handle);
    }

    /// <summary>
    /// Owns a handle and releases the query handle through PerfCloseQueryHandle, which returns zero on success.
    /// </summary>
    internal class PerfCloseQueryHandleSafeHandle : global::System.Runtime.InteropServices.SafeHandle
    {
        private static readonly global::System.IntPtr INVALID_HANDLE_VALUE = new global::System.IntPtr(-1L);

        internal PerfCloseQueryHandleSafeHandle(global::System.IntPtr preexistingHandle, bool ownsHandle = true) : base(INVALID_HANDLE_VALUE, ownsHandle)
        {
            this.SetHandle(preexistingHandle);
        }

        public override bool IsInvalid => this.handle.ToInt64() == -1L || this.handle.ToInt64() == 0L;

        protected override bool ReleaseHandle() => global::Windows.Win32.PInvoke.PerfCloseQueryHandle((global::Windows.Win32.Foundation.HANDLE)this.handle) == 0u;
    }

    /// <summary>
    /// Owns a handle and releases the notification registration through CM_Unregister_Notification, which returns CR_SUCCESS (0) on success.
    /// </summary>
    internal class CM_Unregister_NotificationSafeHandle : global::System.Runtime.InteropServices.SafeHandle
    {
        private static readonly global::System.IntPtr INVALID_HANDLE_VALUE = new global::System.IntPtr(-1L);

        internal CM_Unregister_NotificationSafeHandle(global::System.IntPtr preexistingHandle, bool ownsHandle = true) : base(INVALID_HANDLE_VALUE, ownsHandle)
        {
            this.SetHandle(preexistingHandle);
        }

        public override bool IsInvalid => this.handle.ToInt64() == -1L || this.handle.ToInt64() == 0L;

        protected override bool ReleaseHandle() => global::Windows.Win32.PInvoke.CM_Unregister_Notification((global::Windows.Win32.Devices.DeviceAndDriverInstallation.HCMNOTIFICATION)this.handle) == 0;
    }

    /// <summary>
    /// Owns a handle and releases the software device through SwDeviceClose, which reports no status.
    /// </summary>
    internal class SwDeviceCloseSafeHandle : global::System.Runtime.InteropServices.SafeHandle
    {
        private static readonly global::System.IntPtr INVALID_HANDLE_VALUE = new global::System.IntPtr(-1L);

        internal SwDeviceCloseSafeHandle(global::System.IntPtr preexistingHandle, bool ownsHandle = true) : base(INVALID_HANDLE_VALUE, ownsHandle)
        {
            this.SetHandle(preexistingHandle);
        }

        public override bool IsInvalid => this.handle.ToInt64() == -1L || this.handle.ToInt64() == 0L;

        protected override bool ReleaseHandle()
        {
            global::Windows.Win32.PInvoke.SwDeviceClose((global::Windows.Win32.Devices.Enumeration.Pnp.HSWDEVICE)this.handle);
            return true;
        }
    }
}
