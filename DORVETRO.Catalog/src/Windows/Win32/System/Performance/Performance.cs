using global::System;
using global::System.Runtime.InteropServices;
using Windows.Win32.Foundation;

namespace Windows.Win32.System.Performance
{
    /// <summary>
    /// Winapi convention must match the native callback; a delegate handed to native code must stay
    /// referenced while it may be called.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Winapi)]
    internal unsafe delegate uint PERFLIBREQUEST(uint RequestCode, void* Buffer, uint BufferSize);

    internal unsafe struct PERF_PROVIDER_CONTEXT
    {
        internal uint ContextSize;
        internal uint Reserved;
        /// <summary>PERFLIBREQUEST function pointer.</summary>
        internal nint ControlCallback;
        /// <summary>PERF_MEM_ALLOC function pointer.</summary>
        internal nint MemAllocRoutine;
        /// <summary>PERF_MEM_FREE function pointer.</summary>
        internal nint MemFreeRoutine;
        internal void* pMemContext;
    }

    internal struct PERF_COUNTERSET_INFO
    {
        internal Guid CounterSetGuid;
        internal Guid ProviderGuid;
        /// <summary>
        /// NumCounters is a plain count; the struct holds no counter entries itself.
        /// </summary>
        internal uint NumCounters;
        internal uint InstanceType;
    }

    internal struct PERF_COUNTERSET_INSTANCE
    {
        internal Guid CounterSetGuid;
        internal uint dwSize;
        internal uint InstanceId;
        internal uint InstanceNameOffset;
        internal uint InstanceNameSize;
    }

    internal struct PERF_COUNTER_IDENTIFIER
    {
        internal Guid CounterSetGuid;
        internal uint Status;
        internal uint Size;
        internal uint CounterId;
        internal uint InstanceId;
        internal uint Index;
        internal uint Reserved;
    }

    internal struct PERF_DATA_HEADER
    {
        internal uint dwTotalSize;
        internal uint dwNumCounters;
        internal long PerfTimeStamp;
        internal long PerfTime100NSec;
        internal long PerfFreq;
        internal SYSTEMTIME SystemTime;
    }

    internal struct PERF_INSTANCE_HEADER
    {
        internal uint Size;
        internal uint InstanceId;
    }

    internal enum PerfRegInfoType
    {
    }
}
