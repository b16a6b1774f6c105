namespace Windows.Win32.UI.Shell
{
    /// <summary>
    /// pCategoryInfo points to an array of APPCATEGORYINFO.
    /// </summary>
    internal unsafe struct APPCATEGORYINFOLIST
    {
        internal uint cAppCategory;
        internal void* pCategoryInfo;
    }
}
