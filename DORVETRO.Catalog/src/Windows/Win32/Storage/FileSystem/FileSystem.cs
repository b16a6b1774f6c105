namespace Windows.Win32.Storage.FileSystem
{
    /// <summary>
    /// pUsers points to an array of ENCRYPTION_CERTIFICATE_HASH pointers.
    /// </summary>
    internal unsafe struct ENCRYPTION_CERTIFICATE_HASH_LIST
    {
        internal uint nCert_Hash;
        internal void** pUsers;
    }

    /// <summary>
    /// pUsers points to an array of ENCRYPTION_CERTIFICATE pointers.
    /// </summary>
    internal unsafe struct ENCRYPTION_CERTIFICATE_LIST
    {
        internal uint nUsers;
        internal void** pUsers;
    }
}
