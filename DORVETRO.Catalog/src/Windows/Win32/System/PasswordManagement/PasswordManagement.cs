namespace Windows.Win32.System.PasswordManagement
{
    /// <summary>
    /// Two 8-byte CYPHER_BLOCKs.
    /// </summary>
    internal unsafe struct LM_OWF_PASSWORD
    {
        internal fixed byte data[16];
    }

    /// <summary>
    /// Two 8-byte CYPHER_BLOCKs.
    /// </summary>
    internal unsafe struct ENCRYPTED_LM_OWF_PASSWORD
    {
        internal fixed byte data[16];
    }

    internal unsafe struct SAMPR_ENCRYPTED_USER_PASSWORD
    {
        internal fixed byte Buffer[516];
    }
}
