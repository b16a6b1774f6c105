using global::System;
using Windows.Win32.Foundation;
using Windows.Win32.Security.Cryptography;

namespace Windows.Win32.Security.AppLocker
{
    /// <summary>
    /// Field order and types set the native layout, so fields must not be reordered or retyped.
    /// </summary>
    internal unsafe struct SAFER_CODE_PROPERTIES_V2
    {
        internal uint cbSize;
        internal uint dwCheckFlags;
        internal PCWSTR ImagePath;
        internal HANDLE hImageFileHandle;
        internal uint UrlZoneId;
        /// <summary>
        /// The hash buffer is inline and fixed at 64 bytes; dwImageHashSize tells how many are
        /// used.
        /// </summary>
        internal fixed byte ImageHash[64];
        internal uint dwImageHashSize;
        internal long ImageSize;
        internal ALG_ID HashAlgorithm;
        internal byte* pByteBlock;
        internal HWND hWndParent;
        internal uint dwWVTUIChoice;
        internal PCWSTR PackageMoniker;
        internal PCWSTR PackagePublisher;
        internal PCWSTR PackageName;
        internal ulong PackageVersion;
        internal BOOL PackageIsFramework;
    }

    /// <summary>
    /// With no named members, values come only from casts of a uint or the default zero.
    /// </summary>
    [Flags]
    internal enum SAFER_COMPUTE_TOKEN_FROM_LEVEL_FLAGS : uint
    {
    }

    internal enum SAFER_OBJECT_INFO_CLASS
    {
    }

    internal enum SAFER_POLICY_INFO_CLASS
    {
    }
}
