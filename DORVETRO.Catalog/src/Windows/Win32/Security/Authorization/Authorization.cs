using Windows.Win32.Foundation;

namespace Windows.Win32.Security.Authorization
{
    internal unsafe struct TRUSTEE_W
    {
        /// <summary>
        /// Points to another TRUSTEE_W, so trustees can form a chain.
        /// </summary>
        internal TRUSTEE_W* pMultipleTrustee;
        /// <summary>MULTIPLE_TRUSTEE_OPERATION.</summary>
        internal int MultipleTrusteeOperation;
        internal TRUSTEE_FORM TrusteeForm;
        /// <summary>TRUSTEE_TYPE.</summary>
        internal int TrusteeType;
        internal PWSTR ptstrName;
    }

    internal struct EXPLICIT_ACCESS_W
    {
        internal uint grfAccessPermissions;
        internal ACCESS_MODE grfAccessMode;
        internal ACE_FLAGS grfInheritance;
        /// <summary>
        /// Embedded by value, so this struct's size includes a whole TRUSTEE_W.
        /// </summary>
        internal TRUSTEE_W Trustee;
    }

    internal enum ACCESS_MODE
    {
    }

    internal enum SE_OBJECT_TYPE
    {
    }

    internal enum TRUSTEE_FORM
    {
    }
}
