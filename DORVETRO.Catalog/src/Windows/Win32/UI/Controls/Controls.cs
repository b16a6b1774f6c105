using global::System;
using global::System.Runtime.InteropServices;
using Windows.Win32.Foundation;
using Windows.Win32.UI.WindowsAndMessaging;

namespace Windows.Win32.UI.Controls
{
    internal readonly struct HIMAGELIST
    {
        internal readonly IntPtr Value;
    }

    /// <summary>
    /// Built through its constructor; there are no conversions to or from IntPtr.
    /// </summary>
    internal readonly struct HPROPSHEETPAGE
    {
        internal readonly IntPtr Value;

        internal HPROPSHEETPAGE(IntPtr value) => this.Value = value;
    }

    /// <summary>
    /// Each nested union puts a handle and a string pointer in one slot, so writing one overwrites
    /// the other.
    /// </summary>
    internal unsafe struct PROPSHEETHEADERW_V2
    {
        internal uint dwSize;
        internal uint dwFlags;
        internal HWND hwndParent;
        internal HINSTANCE hInstance;
        internal _Icon_e__Union Icon;
        internal PCWSTR pszCaption;
        /// <summary>
        /// nPages gives the number of entries behind Pages.
        /// </summary>
        internal uint nPages;
        internal _StartPage_e__Union StartPage;
        internal _Pages_e__Union Pages;
        /// <summary>PFNPROPSHEETCALLBACK function pointer.</summary>
        internal nint pfnCallback;
        internal _Watermark_e__Union Watermark;
        /// <summary>HPALETTE.</summary>
        internal nint hplWatermark;
        internal _Header_e__Union Header;

        [StructLayout(LayoutKind.Explicit)]
        internal struct _Icon_e__Union
        {
            [FieldOffset(0)]
            internal HICON hIcon;
            [FieldOffset(0)]
            internal PCWSTR pszIcon;
        }

        [StructLayout(LayoutKind.Explicit)]
        internal struct _StartPage_e__Union
        {
            [FieldOffset(0)]
            internal uint nStartPage;
            [FieldOffset(0)]
            internal PCWSTR pStartPage;
        }

        [StructLayout(LayoutKind.Explicit)]
        internal struct _Pages_e__Union
        {
            /// <summary>PROPSHEETPAGEW array.</summary>
            [FieldOffset(0)]
            internal void* ppsp;
            [FieldOffset(0)]
            internal HPROPSHEETPAGE* phpage;
        }

        [StructLayout(LayoutKind.Explicit)]
        internal struct _Watermark_e__Union
        {
            /// <summary>HBITMAP.</summary>
            [FieldOffset(0)]
            internal nint hbmWatermark;
            [FieldOffset(0)]
            internal PCWSTR pszbmWatermark;
        }

        [StructLayout(LayoutKind.Explicit)]
        internal struct _Header_e__Union
        {
            /// <summary>HBITMAP.</summary>
            [FieldOffset(0)]
            internal nint hbmHeader;
            [FieldOffset(0)]
            internal PCWSTR pszbmHeader;
        }
    }
}
