/*
 * Holds twenty HPROPSHEETPAGE handles as consecutive fields so the struct works as a fixed inline
 * array. The implicit conversion fills it from a span and zeroes the unused tail, while CopyTo and
 * ToArray read a prefix of the fields through a span over the first one.
 */
using global::System;
using global::System.Runtime.CompilerServices;

namespace Windows.Win32.UI.Controls
{
    internal unsafe struct __HPROPSHEETPAGE_20
    {
        private const int SpanLength = 20;
        internal HPROPSHEETPAGE _0;
        internal HPROPSHEETPAGE _1;
        internal HPROPSHEETPAGE _2;
        internal HPROPSHEETPAGE _3;
        internal HPROPSHEETPAGE _4;
        internal HPROPSHEETPAGE _5;
        internal HPROPSHEETPAGE _6;
        internal HPROPSHEETPAGE _7;
        internal HPROPSHEETPAGE _8;
        internal HPROPSHEETPAGE _9;
        internal HPROPSHEETPAGE _10;
        internal HPROPSHEETPAGE _11;
        internal HPROPSHEETPAGE _12;
        internal HPROPSHEETPAGE _13;
        internal HPROPSHEETPAGE _14;
        internal HPROPSHEETPAGE _15;
        internal HPROPSHEETPAGE _16;
        internal HPROPSHEETPAGE _17;
        internal HPROPSHEETPAGE _18;
        internal HPROPSHEETPAGE _19;
        
        /// <summary>
        /// A span longer than 20 makes CopyTo throw; a 3-item span fills _0 to _2 and the remaining
        /// 17 are cleared.
        /// </summary>
        public static implicit operator __HPROPSHEETPAGE_20(ReadOnlySpan<HPROPSHEETPAGE> value)
        {
            __HPROPSHEETPAGE_20 @this;
            // Fields start uninitialized, so clearing the tail is what keeps it zeroed.
            Unsafe.SkipInit(out @this);
            
            Span<HPROPSHEETPAGE> destination = new Span<HPROPSHEETPAGE>(&@this._0, SpanLength);
            value.CopyTo(destination);
            int written = value.Length;
            destination.Slice(written, SpanLength - written).Clear();
            return @this;
        }

        internal readonly int Length => SpanLength;

        internal readonly void CopyTo(Span<HPROPSHEETPAGE> target, int length = SpanLength)
        {
            fixed (HPROPSHEETPAGE* first = &_0)
            {
                // A length above 20 or below 0 throws from Slice, and a target shorter than length
                // throws from CopyTo.
                new ReadOnlySpan<HPROPSHEETPAGE>(first, SpanLength).Slice(0, length).CopyTo(target);
            }
        }

        internal readonly HPROPSHEETPAGE[] ToArray(int length = SpanLength)
        {
            fixed (HPROPSHEETPAGE* first = &_0)
            {
                return new ReadOnlySpan<HPROPSHEETPAGE>(first, SpanLength).Slice(0, length).ToArray();
            }
        }
    }
}
