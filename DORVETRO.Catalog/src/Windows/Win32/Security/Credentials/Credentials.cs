using global::System;
using global::System.Runtime.InteropServices.ComTypes;
using Windows.Win32.Foundation;

namespace Windows.Win32.Security.Credentials
{
    internal unsafe struct CREDENTIALW
    {
        /// <summary>CRED_FLAGS.</summary>
        internal uint Flags;
        internal CRED_TYPE Type;
        internal PWSTR TargetName;
        internal PWSTR Comment;
        internal FILETIME LastWritten;
        /// <summary>
        /// CredentialBlobSize is the byte count of the buffer CredentialBlob points to.
        /// </summary>
        internal uint CredentialBlobSize;
        internal byte* CredentialBlob;
        /// <summary>CRED_PERSIST.</summary>
        internal uint Persist;
        /// <summary>
        /// AttributeCount gives the number of entries behind Attributes.
        /// </summary>
        internal uint AttributeCount;
        /// <summary>CREDENTIAL_ATTRIBUTEW array.</summary>
        internal void* Attributes;
        internal PWSTR TargetAlias;
        internal PWSTR UserName;
    }

    [Flags]
    internal enum CRED_ENUMERATE_FLAGS : uint
    {
    }

    internal enum CRED_TYPE : uint
    {
    }
}
