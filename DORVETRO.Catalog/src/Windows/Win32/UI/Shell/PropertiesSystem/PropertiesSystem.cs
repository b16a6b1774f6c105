using global::System;

namespace Windows.Win32.UI.Shell.PropertiesSystem
{
    /// <summary>
    /// No Equals override, so comparison uses default struct equality over both fields.
    /// </summary>
    internal struct PROPERTYKEY
    {
        internal Guid fmtid;
        internal uint pid;
    }
}
