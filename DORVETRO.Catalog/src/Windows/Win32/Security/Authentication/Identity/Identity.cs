using global::System;
using Windows.Win32.Foundation;

namespace Windows.Win32.Security.Authentication.Identity
{
    /// <summary>
    /// Converts from IntPtr only explicitly and has no conversion back, so raw code reads Value.
    /// </summary>
    internal readonly struct LSA_HANDLE
    {
        internal readonly IntPtr Value;

        internal LSA_HANDLE(IntPtr value) => this.Value = value;

        public static explicit operator LSA_HANDLE(IntPtr value) => new LSA_HANDLE(value);
    }

    /// <summary>
    /// As in the native type, Length and MaximumLength count bytes, not characters.
    /// </summary>
    internal struct LSA_UNICODE_STRING
    {
        internal ushort Length;
        internal ushort MaximumLength;
        internal PWSTR Buffer;
    }

    internal struct AUDIT_POLICY_INFORMATION
    {
        internal Guid AuditSubCategoryGuid;
        internal uint AuditingInformation;
        internal Guid AuditCategoryGuid;
    }

    internal unsafe struct POLICY_AUDIT_SID_ARRAY
    {
        /// <summary>
        /// UsersCount gives the number of PSID entries UserSidArray points to.
        /// </summary>
        internal uint UsersCount;
        internal PSID* UserSidArray;
    }

    /// <summary>
    /// Entries points to an array of LSA_FOREST_TRUST_RECORD2 pointers.
    /// </summary>
    internal unsafe struct LSA_FOREST_TRUST_INFORMATION2
    {
        internal uint RecordCount;
        /// <summary>
        /// Untyped pointers, so each entry needs a cast to the record type named above; RecordCount
        /// gives how many.
        /// </summary>
        internal void** Entries;
    }

    /// <summary>
    /// Entries points to an array of LSA_FOREST_TRUST_COLLISION_RECORD pointers.
    /// </summary>
    internal unsafe struct LSA_FOREST_TRUST_COLLISION_INFORMATION
    {
        internal uint RecordCount;
        internal void** Entries;
    }

    internal enum LSA_FOREST_TRUST_RECORD_TYPE
    {
    }

    internal enum POLICY_AUDIT_EVENT_TYPE
    {
    }
}
