/*
 * Wraps a performance-provider handle so that PerfStopProvider closes it when the wrapper is
 * disposed or finalized.
 */
namespace Windows.Win32
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.106+a37a0b4b70")]
    internal class PerfStopProviderSafeHandle : global::System.Runtime.InteropServices.SafeHandle
    {
        private static readonly global::System.IntPtr INVALID_HANDLE_VALUE = new global::System.IntPtr(-1);
        internal PerfStopProviderSafeHandle() : base(INVALID_HANDLE_VALUE, true)
        {
        }
        /// <summary>
        /// When ownsHandle is false, the wrapper never calls ReleaseHandle for this handle.
        /// </summary>
        internal PerfStopProviderSafeHandle(global::System.IntPtr preexistingHandle, bool ownsHandle = true) : base(INVALID_HANDLE_VALUE, ownsHandle)
        {
            this.SetHandle(preexistingHandle);
        }
        /// <summary>
        /// Both -1 and 0 count as invalid, so neither value is passed to PerfStopProvider.
        /// </summary>
        public override bool IsInvalid => this.handle.ToInt64() == -1L || this.handle.ToInt64() == 0L;
        /// <summary>
        /// Release succeeds only when PerfStopProvider returns 0.
        /// </summary>
        protected override bool ReleaseHandle() => global::Windows.Win32.PInvoke.PerfStopProvider((global::Windows.Win32.Foundation.HANDLE)this.handle) == 0u;
    }
}
