using global::System;
using Windows.Win32.Foundation;

namespace Windows.Win32.System.Threading
{
    internal struct PROCESS_INFORMATION
    {
        internal HANDLE hProcess;
        internal HANDLE hThread;
        internal uint dwProcessId;
        internal uint dwThreadId;
    }

    internal unsafe struct STARTUPINFOW
    {
        /// <summary>
        /// As with the native call, cb must hold this struct's size before it is passed.
        /// </summary>
        internal uint cb;
        internal PWSTR lpReserved;
        internal PWSTR lpDesktop;
        internal PWSTR lpTitle;
        internal uint dwX;
        internal uint dwY;
        internal uint dwXSize;
        internal uint dwYSize;
        internal uint dwXCountChars;
        internal uint dwYCountChars;
        internal uint dwFillAttribute;
        /// <summary>STARTUPINFOW_FLAGS.</summary>
        internal uint dwFlags;
        internal ushort wShowWindow;
        /// <summary>
        /// cbReserved2 gives the byte length of the block lpReserved2 points to.
        /// </summary>
        internal ushort cbReserved2;
        internal byte* lpReserved2;
        internal HANDLE hStdInput;
        internal HANDLE hStdOutput;
        internal HANDLE hStdError;
    }

    internal enum CREATE_PROCESS_LOGON_FLAGS : uint
    {
    }

    [Flags]
    internal enum PROCESS_CREATION_FLAGS : uint
    {
    }
}
