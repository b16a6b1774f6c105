using global::System;
using Windows.Win32.Foundation;

namespace Windows.Win32.Security
{
    /// <summary>
    /// Converts implicitly to IntPtr but only explicitly from it, so a raw pointer never silently
    /// becomes a PSID.
    /// </summary>
    internal readonly struct PSID
    {
        internal readonly IntPtr Value;

        internal PSID(IntPtr value) => this.Value = value;

        public static implicit operator IntPtr(PSID value) => value.Value;

        public static explicit operator PSID(IntPtr value) => new PSID(value);
    }

    /// <summary>
    /// Without a constructor, Value stays zero unless native code or marshalling fills the struct.
    /// </summary>
    internal readonly struct PSECURITY_DESCRIPTOR
    {
        internal readonly IntPtr Value;
    }

    internal readonly struct SAFER_LEVEL_HANDLE
    {
        internal readonly IntPtr Value;
    }

    /// <summary>
    /// Only the header; AclSize covers it and the entries that follow in memory.
    /// </summary>
    internal struct ACL
    {
        internal byte AclRevision;
        internal byte Sbz1;
        internal ushort AclSize;
        internal ushort AceCount;
        internal ushort Sbz2;
    }

    internal struct GENERIC_MAPPING
    {
        internal uint GenericRead;
        internal uint GenericWrite;
        internal uint GenericExecute;
        internal uint GenericAll;
    }

    internal struct LUID_AND_ATTRIBUTES
    {
        internal LUID Luid;
        internal uint Attributes;
    }

    internal struct SID_AND_ATTRIBUTES
    {
        internal PSID Sid;
        internal uint Attributes;
    }

    internal struct TOKEN_GROUPS
    {
        internal uint GroupCount;
        /// <summary>
        /// Only the first entry is declared; GroupCount tells how many follow in the same
        /// allocation, so sizeof covers just one.
        /// </summary>
        internal VariableLengthInlineArray<SID_AND_ATTRIBUTES> Groups;
    }

    internal unsafe struct OBJECT_TYPE_LIST
    {
        internal ushort Level;
        internal ushort Sbz;
        internal Guid* ObjectType;
    }

    internal struct QUOTA_LIMITS
    {
        /// <summary>
        /// nuint fields change size with process bitness, so the layout differs between 32- and
        /// 64-bit processes.
        /// </summary>
        internal nuint PagedPoolLimit;
        internal nuint NonPagedPoolLimit;
        internal nuint MinimumWorkingSetSize;
        internal nuint MaximumWorkingSetSize;
        internal nuint PagefileLimit;
        internal long TimeLimit;
    }

    [Flags]
    internal enum ACE_FLAGS : uint
    {
    }

    internal enum ACE_REVISION : uint
    {
    }

    internal enum ACL_INFORMATION_CLASS
    {
    }

    internal enum AUDIT_EVENT_TYPE
    {
    }

    [Flags]
    internal enum OBJECT_SECURITY_INFORMATION : uint
    {
    }

    [Flags]
    internal enum SECURITY_AUTO_INHERIT_FLAGS : uint
    {
    }

    internal enum SID_NAME_USE
    {
    }

    [Flags]
    internal enum TOKEN_ACCESS_MASK : uint
    {
    }

    internal enum TOKEN_INFORMATION_CLASS
    {
    }

    internal enum LOGON32_LOGON : uint
    {
    }

    internal enum LOGON32_PROVIDER : uint
    {
    }
}
