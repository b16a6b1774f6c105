using global::System;
using global::System.CodeDom.Compiler;
using global::System.Runtime.CompilerServices;

namespace Windows.Win32.Security
{
    [GeneratedCode("Microsoft.Windows.CsWin32", "0.3.106+a37a0b4b70")]
    internal struct PRIVILEGE_SET
    {
        internal uint PrivilegeCount;
        internal uint Control;
        internal VariableLengthInlineArray<LUID_AND_ATTRIBUTES> Privilege;
        internal static unsafe int SizeOf(int count)
        {
            int sz = sizeof(PRIVILEGE_SET);
            if (count > 1)
            {
                sz += checked((count - 1) * sizeof(LUID_AND_ATTRIBUTES));
            }
            else if (count < 0)
            {
                throw new ArgumentOutOfRangeException();
            }

            return sz;
        }
    }
}
