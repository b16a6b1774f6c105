namespace Windows.Win32.Storage.OperationRecorder
{
    internal struct OPERATION_START_PARAMETERS
    {
        /// <summary>
        /// Start and end parameters share one layout; only the meaning of Flags differs.
        /// </summary>
        internal uint Version;
        internal uint OperationId;
        /// <summary>OPERATION_START_FLAGS.</summary>
        internal uint Flags;
    }

    internal struct OPERATION_END_PARAMETERS
    {
        internal uint Version;
        internal uint OperationId;
        /// <summary>OPERATION_END_PARAMETERS_FLAGS.</summary>
        internal uint Flags;
    }
}
