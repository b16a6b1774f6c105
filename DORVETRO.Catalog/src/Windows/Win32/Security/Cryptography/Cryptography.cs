using global::System;

namespace Windows.Win32.Security.Cryptography
{
    /// <summary>
    /// Values come only from casts of the uint base or default zero.
    /// </summary>
    internal enum ALG_ID : uint
    {
    }

    [Flags]
    internal enum CRYPT_KEY_FLAGS : uint
    {
    }

    internal enum CRYPT_KEY_PARAM_ID : uint
    {
    }

    internal enum CRYPT_SET_PROV_PARAM_ID : uint
    {
    }

    internal enum CRYPT_SET_HASH_PARAM : uint
    {
    }
}
