namespace Windows.Win32.System.WindowsProgramming
{
    internal unsafe struct HW_PROFILE_INFOW
    {
        internal uint dwDockInfo;
        /// <summary>
        /// Inline char buffers keep the struct blittable for direct native calls.
        /// </summary>
        internal fixed char szHwProfileGuid[39];
        internal fixed char szHwProfileName[80];
    }
}
