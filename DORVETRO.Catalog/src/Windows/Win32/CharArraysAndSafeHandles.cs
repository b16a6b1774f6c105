/*
 * Fixed-size inline UTF-16 buffers of 260, 263 and 256 chars, two SafeHandle wrappers that free an
 * icon or a property sheet page, and a helper that cuts a span at its first null. Each buffer
 * struct keeps its chars inline with sequential Unicode layout. A buffer is filled from a string
 * by copying the text and zero-filling the rest. It reads back either up to the first null
 * (ToString(), Equals) or for an explicit length. The handle wrappers treat both 0 and -1 as
 * invalid and release through PInvoke only a valid handle they own.
 */
using global::System;

namespace Windows.Win32
{
    /// <summary>
    /// Holds exactly 260 chars inline. A shorter string is stored null-terminated, while one of
    /// exactly 260 chars has no terminator.
    /// </summary>
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = global::System.Runtime.InteropServices.CharSet.Unicode)]
    internal struct __char_260
    {
        /// <summary>
        /// Every slice bound below uses this constant; the 263 and 256 structs differ only in its
        /// value.
        /// </summary>
        private const int SpanLength = 260;

        internal unsafe fixed char Value[SpanLength];

        internal readonly int Length => SpanLength;

        /// <summary>
        /// Copies the first length chars, embedded nulls included. A negative length or one above
        /// 260 makes Slice throw, and a target shorter than length makes CopyTo throw.
        /// </summary>
        internal readonly unsafe void CopyTo(global::System.Span<char> target, int length = SpanLength)
        {
            fixed (char* p = Value)
            {
                new global::System.ReadOnlySpan<char>(p, SpanLength).Slice(0, length).CopyTo(target);
            }
        }

        /// <summary>
        /// Returns a new array of the first length chars without stopping at a null, e.g.
        /// ToArray(5) on a buffer holding "ab" gives 'a', 'b' and three '\0'.
        /// </summary>
        internal readonly unsafe char[] ToArray(int length = SpanLength)
        {
            fixed (char* p = Value)
            {
                return new global::System.ReadOnlySpan<char>(p, SpanLength).Slice(0, length).ToArray();
            }
        }

        internal readonly unsafe bool Equals(global::System.ReadOnlySpan<char> value)
        {
            fixed (char* p = Value)
            {
                var span = new global::System.ReadOnlySpan<char>(p, SpanLength);

                // A value of exactly 260 chars is compared with the whole buffer; any shorter
                // value is compared with the text before the first null. So a buffer holding "abc"
                // then zeros equals "abc" but not "abc\0", whose 4 chars differ from the 3-char
                // prefix.
                return value.Length == SpanLength
                    ? span.SequenceEqual(value)
                    : span.SliceAtNull().SequenceEqual(value);
            }
        }

        internal readonly bool Equals(string value) => Equals(value.AsSpan());

        /// <summary>
        /// Returns exactly length chars, nulls included; ToString() stops at the terminator
        /// instead.
        /// </summary>
        internal readonly unsafe string ToString(int length)
        {
            fixed (char* p = Value)
            {
                return new global::System.ReadOnlySpan<char>(p, SpanLength).Slice(0, length).ToString();
            }
        }

        /// <summary>
        /// Reads up to the first null, or all 260 chars when there is none.
        /// </summary>
        public override readonly unsafe string ToString()
        {
            fixed (char* p = Value)
            {
                return new global::System.ReadOnlySpan<char>(p, SpanLength).SliceAtNull().ToString();
            }
        }

        /// <summary>
        /// Goes through the span conversion below, so the same length limit and zero-fill apply.
        /// </summary>
        public static implicit operator __char_260(string value) => value.AsSpan();

        public static unsafe implicit operator __char_260(global::System.ReadOnlySpan<char> value)
        {
            __char_260 result;

            // SkipInit leaves result unset, so every char must be written by the copy or by the
            // Clear below.
            global::System.Runtime.CompilerServices.Unsafe.SkipInit(out result);
            var span = new global::System.Span<char>(result.Value, SpanLength);

            // A value longer than 260 chars makes CopyTo throw ArgumentException.
            value.CopyTo(span);
            var start = value.Length;
            // Zero-fills the tail, which also supplies the terminator: "abc" leaves chars 3 to 259
            // (257 chars) cleared. Without this step the tail would keep whatever SkipInit left
            // there.
            span.Slice(start, SpanLength - start).Clear();

            return result;
        }
    }

    /// <summary>
    /// Same contract as the 260-char buffer, with a 263-char capacity. A 263-char value fills it
    /// with no terminator.
    /// </summary>
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = global::System.Runtime.InteropServices.CharSet.Unicode)]
    internal struct __char_263
    {
        private const int SpanLength = 263;

        internal unsafe fixed char Value[SpanLength];

        internal readonly int Length => SpanLength;

        internal readonly unsafe void CopyTo(global::System.Span<char> target, int length = SpanLength)
        {
            fixed (char* p = Value)
            {
                new global::System.ReadOnlySpan<char>(p, SpanLength).Slice(0, length).CopyTo(target);
            }
        }

        internal readonly unsafe char[] ToArray(int length = SpanLength)
        {
            fixed (char* p = Value)
            {
                return new global::System.ReadOnlySpan<char>(p, SpanLength).Slice(0, length).ToArray();
            }
        }

        internal readonly unsafe bool Equals(global::System.ReadOnlySpan<char> value)
        {
            fixed (char* p = Value)
            {
                var span = new global::System.ReadOnlySpan<char>(p, SpanLength);

                // Values of exactly 263 chars compare against the full buffer; shorter ones
                // compare against the text before the first null.
                return value.Length == SpanLength
                    ? span.SequenceEqual(value)
                    : span.SliceAtNull().SequenceEqual(value);
            }
        }

        internal readonly bool Equals(string value) => Equals(value.AsSpan());

        internal readonly unsafe string ToString(int length)
        {
            fixed (char* p = Value)
            {
                return new global::System.ReadOnlySpan<char>(p, SpanLength).Slice(0, length).ToString();
            }
        }

        public override readonly unsafe string ToString()
        {
            fixed (char* p = Value)
            {
                return new global::System.ReadOnlySpan<char>(p, SpanLength).SliceAtNull().ToString();
            }
        }

        public static implicit operator __char_263(string value) => value.AsSpan();

        public static unsafe implicit operator __char_263(global::System.ReadOnlySpan<char> value)
        {
            __char_263 result;

            global::System.Runtime.CompilerServices.Unsafe.SkipInit(out result);
            var span = new global::System.Span<char>(result.Value, SpanLength);

            value.CopyTo(span);
            var start = value.Length;
            // Clears chars from value.Length through 262 so no unset content remains.
            span.Slice(start, SpanLength - start).Clear();

            return result;
        }
    }

    /// <summary>
    /// Same contract again, with a 256-char capacity.
    /// </summary>
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = global::System.Runtime.InteropServices.CharSet.Unicode)]
    internal struct __char_256
    {
        private const int SpanLength = 256;

        internal unsafe fixed char Value[SpanLength];

        internal readonly int Length => SpanLength;

        internal readonly unsafe void CopyTo(global::System.Span<char> target, int length = SpanLength)
        {
            fixed (char* p = Value)
            {
                new global::System.ReadOnlySpan<char>(p, SpanLength).Slice(0, length).CopyTo(target);
            }
        }

        internal readonly unsafe char[] ToArray(int length = SpanLength)
        {
            fixed (char* p = Value)
            {
                return new global::System.ReadOnlySpan<char>(p, SpanLength).Slice(0, length).ToArray();
            }
        }

        internal readonly unsafe bool Equals(global::System.ReadOnlySpan<char> value)
        {
            fixed (char* p = Value)
            {
                var span = new global::System.ReadOnlySpan<char>(p, SpanLength);

                // Values of exactly 256 chars compare against all of the buffer; shorter ones
                // compare against the prefix before the first null.
                return value.Length == SpanLength
                    ? span.SequenceEqual(value)
                    : span.SliceAtNull().SequenceEqual(value);
            }
        }

        internal readonly bool Equals(string value) => Equals(value.AsSpan());

        internal readonly unsafe string ToString(int length)
        {
            fixed (char* p = Value)
            {
                return new global::System.ReadOnlySpan<char>(p, SpanLength).Slice(0, length).ToString();
            }
        }

        public override readonly unsafe string ToString()
        {
            fixed (char* p = Value)
            {
                return new global::System.ReadOnlySpan<char>(p, SpanLength).SliceAtNull().ToString();
            }
        }

        public static implicit operator __char_256(string value) => value.AsSpan();

        public static unsafe implicit operator __char_256(global::System.ReadOnlySpan<char> value)
        {
            __char_256 result;

            global::System.Runtime.CompilerServices.Unsafe.SkipInit(out result);
            var span = new global::System.Span<char>(result.Value, SpanLength);

            value.CopyTo(span);
            var start = value.Length;
            // For a 256-char value, start equals SpanLength and the cleared slice is empty.
            span.Slice(start, SpanLength - start).Clear();

            return result;
        }
    }

    /// <summary>
    /// Owns an icon handle and frees it with DestroyIcon when disposed or finalized, unless it was
    /// built with ownsHandle false.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.106+a37a0b4b70")]
    internal class DestroyIconSafeHandle : global::System.Runtime.InteropServices.SafeHandle
    {
        /// <summary>
        /// -1 is the value passed to the SafeHandle base as invalid; IsInvalid also rejects 0.
        /// </summary>
        private static readonly nint INVALID_HANDLE_VALUE = new global::System.IntPtr(-1L);

        internal DestroyIconSafeHandle() : base(INVALID_HANDLE_VALUE, true)
        {
        }

        /// <summary>
        /// The base stores the invalid value first, then SetHandle adopts preexistingHandle.
        /// </summary>
        internal DestroyIconSafeHandle(nint preexistingHandle, bool ownsHandle = true) : base(INVALID_HANDLE_VALUE, ownsHandle)
        {
            SetHandle(preexistingHandle);
        }

        /// <summary>
        /// SafeHandle does not call ReleaseHandle for an invalid handle, so 0 and -1 never reach
        /// DestroyIcon.
        /// </summary>
        public override bool IsInvalid => handle.ToInt64() == -1 || handle.ToInt64() == 0;
        /// <summary>
        /// The DestroyIcon result becomes the release result; false reports a failed release to
        /// SafeHandle.
        /// </summary>
        protected override bool ReleaseHandle() => PInvoke.DestroyIcon(new Windows.Win32.UI.WindowsAndMessaging.HICON(handle));
    }

    /// <summary>
    /// Same pattern as the icon wrapper, but releasing a property sheet page handle through
    /// DestroyPropertySheetPage.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.106+a37a0b4b70")]
    internal class DestroyPropertySheetPageSafeHandle : global::System.Runtime.InteropServices.SafeHandle
    {
        private static readonly nint INVALID_HANDLE_VALUE = new global::System.IntPtr(-1L);

        internal DestroyPropertySheetPageSafeHandle() : base(INVALID_HANDLE_VALUE, true)
        {
        }

        internal DestroyPropertySheetPageSafeHandle(nint preexistingHandle, bool ownsHandle = true) : base(INVALID_HANDLE_VALUE, ownsHandle)
        {
            SetHandle(preexistingHandle);
        }

        /// <summary>
        /// Both 0 and -1 count as invalid, so neither is passed to DestroyPropertySheetPage.
        /// </summary>
        public override bool IsInvalid => handle.ToInt64() == -1 || handle.ToInt64() == 0;
        protected override bool ReleaseHandle() => PInvoke.DestroyPropertySheetPage(new Windows.Win32.UI.Controls.HPROPSHEETPAGE(handle));
    }

    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.106+a37a0b4b70")]
    internal static unsafe class InlineArrayIndexerExtensions
    {
        /// <summary>
        /// Returns the chars before the first '\0', or the whole span when there is none, e.g.
        /// "ab\0cd" gives "ab". The buffer structs' ToString() and Equals use this as the end of a
        /// null-terminated string.
        /// </summary>
        internal static global::System.ReadOnlySpan<char> SliceAtNull(this global::System.ReadOnlySpan<char> value)
        {
            var index = value.IndexOf('\0');
            return index < 0 ? value : value.Slice(0, index);
        }
    }
}
