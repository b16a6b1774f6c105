using global::System;

namespace Windows.Win32.Foundation
{
    /// <summary>
    /// Four bytes, like the Win32 BOOL, so it can stand in native signatures and structs as it is.
    /// </summary>
    internal readonly struct BOOL
    {
        private readonly int value;

        /// <summary>
        /// Any nonzero value is true, not only 1.
        /// </summary>
        public static implicit operator bool(BOOL value) => value.value != 0;
    }

    /// <summary>
    /// One byte, unlike BOOL, so the two are not interchangeable in signatures.
    /// </summary>
    internal readonly struct BOOLEAN
    {
        private readonly byte value;
    }

    internal readonly struct HANDLE
    {
        internal readonly IntPtr Value;

        internal HANDLE(IntPtr value) => this.Value = value;

        public static implicit operator IntPtr(HANDLE value) => value.Value;

        public static explicit operator HANDLE(IntPtr value) => new HANDLE(value);
    }

    internal readonly struct HWND
    {
        internal readonly IntPtr Value;
    }

    internal readonly struct HINSTANCE
    {
        internal readonly IntPtr Value;
    }

    internal readonly struct HMODULE
    {
        internal readonly IntPtr Value;
    }

    /// <summary>
    /// Pointer to a constant, null-terminated UTF-16 string.
    /// </summary>
    internal unsafe readonly struct PCWSTR
    {
        internal readonly char* Value;

        internal PCWSTR(char* value) => this.Value = value;

        public static implicit operator PCWSTR(char* value) => new PCWSTR(value);
    }

    /// <summary>
    /// Pointer to a writable, null-terminated UTF-16 string.
    /// </summary>
    internal unsafe readonly struct PWSTR
    {
        internal readonly char* Value;

        internal PWSTR(char* value) => this.Value = value;

        public static implicit operator PWSTR(char* value) => new PWSTR(value);

        /// <summary>
        /// The number of characters before the null terminator; 0 for a null pointer.
        /// </summary>
        internal int Length
        {
            get
            {
                char* p = this.Value;
                if (p is null)
                {
                    return 0;
                }

                // The string must be null-terminated, or this loop reads past its buffer.
                while (*p != '\0')
                {
                    p++;
                }

                // checked makes a length above int.MaxValue throw OverflowException instead of
                // wrapping; for "abc" p stops 3 chars in, giving 3.
                return checked((int)(p - this.Value));
            }
        }
    }

    /// <summary>
    /// Pointer to a constant, null-terminated ANSI string.
    /// </summary>
    internal unsafe readonly struct PCSTR
    {
        internal readonly byte* Value;
    }

    internal readonly struct NTSTATUS
    {
        internal readonly int Value;
    }

    internal readonly struct HRESULT
    {
        internal readonly int Value;
    }

    internal enum WIN32_ERROR : uint
    {
    }

    internal struct RECT
    {
        internal int left;
        internal int top;
        internal int right;
        internal int bottom;
    }

    /// <summary>
    /// The full 64-bit value is HighPart × 2^32 + LowPart, and only HighPart is signed.
    /// </summary>
    internal struct LUID
    {
        internal uint LowPart;
        internal int HighPart;
    }

    /// <summary>
    /// wMonth runs from 1 to 12, and wDayOfWeek from 0 to 6 with 0 for Sunday.
    /// </summary>
    internal struct SYSTEMTIME
    {
        internal ushort wYear;
        internal ushort wMonth;
        internal ushort wDayOfWeek;
        internal ushort wDay;
        internal ushort wHour;
        internal ushort wMinute;
        internal ushort wSecond;
        internal ushort wMilliseconds;
    }
}
