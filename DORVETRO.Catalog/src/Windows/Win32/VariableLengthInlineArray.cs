namespace Windows.Win32
{
    /// <summary>
    /// The first element of a variable-length array that ends a native struct (ANYSIZE_ARRAY);
    /// the rest follow it in the same allocation.
    /// </summary>
    internal struct VariableLengthInlineArray<T>
        where T : unmanaged
    {
        internal T e0;
    }
}
