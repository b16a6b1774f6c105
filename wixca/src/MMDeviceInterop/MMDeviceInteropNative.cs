/*
 * Wraps a native export that returns every matching audio endpoint as one Unicode string, and
 * turns that string into a list of device records. The public GetAudioDevices passes the flag and
 * flow enums to the export as plain integers and reads the returned pointer as a string. It then
 * splits the string on '|' into entries and on ':' into fields, and builds an AudioDeviceInfo from
 * each entry that has exactly four fields.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace MMDeviceInterop
{
    public static class MMDeviceInteropNative
    {
        /// <summary>
        /// Device state flags
        /// </summary>
        [Flags]
        public enum AudioDeviceState : int
        {
            Active      = 0x00000001,
            Disabled    = 0x00000002,
            Unplugged   = 0x00000004,
            NotPresent  = 0x00000008
        }

        /// <summary>
        /// Data flow type
        /// </summary>
        public enum AudioDeviceDataFlow
        {
            Render  = 0,
            Capture = 1,
            All     = 2
        }

        [DllImport("MMDeviceNative.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr GetAudioDevices(uint stateMask, int dataFlow);

        public static List<AudioDeviceInfo> GetAudioDevices(AudioDeviceState stateMask, AudioDeviceDataFlow dataFlow)
        {
            var devices = new List<AudioDeviceInfo>();

            // The enums go across as their raw integer values, so combined flags such as Active |
            // Unplugged arrive as 0x5.
            IntPtr ptr = GetAudioDevices((uint)stateMask, (int)dataFlow);
            string result = Marshal.PtrToStringUni(ptr);

            // A null pointer also reads as a null string, so both null and empty results give an
            // empty list.
            if (string.IsNullOrEmpty(result))
                return devices;

            // Parse the string: "Id1:Name1:State1:DataFlow1|Id2:Name2:State2:DataFlow2|..."
            var parts = result.Split('|');
            foreach (var part in parts)
            {
                var fields = part.Split(':');
                // Entries with any other field count are skipped without notice, such as an empty
                // trailing entry or one whose name contains ':'.
                if (fields.Length == 4)
                {
                    string id = fields[0];
                    string name = fields[1];

                    // A non-numeric field makes int.Parse throw FormatException, which ends the
                    // whole call instead of skipping this entry.
                    int state = int.Parse(fields[2]);
                    int flow = int.Parse(fields[3]);

                    // The casts do not check the numbers, so a value with no named member is kept
                    // as it is.
                    devices.Add(new AudioDeviceInfo
                    {
                        Id = id,
                        Name = name,
                        State = (AudioDeviceState)state,
                        DataFlow = (AudioDeviceDataFlow)flow
                    });
                }
            }

            return devices;
        }

        public class AudioDeviceInfo
        {
            public string Id { get; set; }
            public string Name { get; set; }
            public AudioDeviceState State { get; set; }
            public AudioDeviceDataFlow DataFlow { get; set; }
        }
    }
}
