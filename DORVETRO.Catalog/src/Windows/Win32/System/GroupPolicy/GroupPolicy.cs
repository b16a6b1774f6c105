using global::System;
using global::System.Runtime.InteropServices;
using Windows.Win32.Foundation;

namespace Windows.Win32.System.GroupPolicy
{
    internal struct INSTALLDATA
    {
        /// <summary>INSTALLSPECTYPE.</summary>
        internal int Type;
        internal INSTALLSPEC Spec;

        /// <summary>
        /// All members share offset 0, so writing one overwrites the others; read only the member
        /// matching Type. The union takes the size of its largest member.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        internal struct INSTALLSPEC
        {
            [FieldOffset(0)]
            internal _AppName_e__Struct AppName;
            [FieldOffset(0)]
            internal PWSTR FileExt;
            [FieldOffset(0)]
            internal PWSTR ProgId;
            [FieldOffset(0)]
            internal _COMClass_e__Struct COMClass;

            internal struct _AppName_e__Struct
            {
                internal PWSTR Name;
                internal Guid GPOId;
            }

            internal struct _COMClass_e__Struct
            {
                internal Guid Clsid;
                internal uint ClsCtx;
            }
        }
    }

    internal struct LOCALMANAGEDAPPLICATION
    {
        internal PWSTR pszDeploymentName;
        internal PWSTR pszPolicyName;
        internal PWSTR pszProductId;
        internal uint dwState;
    }

    internal struct MANAGEDAPPLICATION
    {
        internal PWSTR pszPackageName;
        internal PWSTR pszPublisher;
        internal uint dwVersionHi;
        internal uint dwVersionLo;
        internal uint dwRevision;
        internal Guid GpoId;
        internal PWSTR pszPolicyName;
        internal Guid ProductId;
        internal ushort Language;
        internal PWSTR pszOwner;
        internal PWSTR pszCompany;
        internal PWSTR pszComments;
        internal PWSTR pszContact;
        internal PWSTR pszSupportUrl;
        internal uint dwPathType;
        internal BOOL bInstalled;
    }
}
