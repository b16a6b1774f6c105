using Windows.Win32.Foundation;

namespace Windows.Win32.System.Time
{
    internal unsafe struct DYNAMIC_TIME_ZONE_INFORMATION
    {
        internal int Bias;
        /// <summary>
        /// Inline fixed buffers keep the struct blittable; a name must fit its buffer with its
        /// null.
        /// </summary>
        internal fixed char StandardName[32];
        internal SYSTEMTIME StandardDate;
        internal int StandardBias;
        internal fixed char DaylightName[32];
        internal SYSTEMTIME DaylightDate;
        internal int DaylightBias;
        internal fixed char TimeZoneKeyName[128];
        internal BOOLEAN DynamicDaylightTimeDisabled;
    }
}
