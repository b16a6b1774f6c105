namespace Windows.Win32.System.SystemInformation
{
    internal unsafe struct OSVERSIONINFOW
    {
        internal uint dwOSVersionInfoSize;
        internal uint dwMajorVersion;
        internal uint dwMinorVersion;
        internal uint dwBuildNumber;
        internal uint dwPlatformId;
        internal fixed char szCSDVersion[128];
    }

    internal enum OS_PRODUCT_TYPE : uint
    {
    }
}
