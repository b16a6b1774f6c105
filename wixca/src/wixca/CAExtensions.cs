/*
 * Extension methods on the installer Session that let a custom action pause for a debugger.
 * SendMessage shows text as an error message, and DebugBreak uses it to show the process name and
 * id before breaking. RegDebugBreak does the same only when a registry value under the local
 * machine hive asks for it.
 */
using System.Diagnostics;
using Newtonsoft.Json;
using WixToolset.Dtf.WindowsInstaller;
using Microsoft.Win32;

namespace wixca
{
    public static class CAExtensions
    {
        public static void SendMessage(this Session session, string message)
        {
            using Record record = new Record()
            {
                FormatString = message
            };
            // With a full UI an error message is shown as a modal box, so the custom action waits
            // until the user presses Ok.
            session.Message(InstallMessage.Error, record);
        }

        public static void DebugBreak(this Session session, string action)
        {
            Process proc = Process.GetCurrentProcess();
            session.SendMessage($"{action} Attach the debugger to the following process to debug. Then press Ok to continue.\n\n{proc.ProcessName} pid: {proc.Id}");

            Debugger.Break();
        }

        public static void RegDebugBreak(this Session session, string action)
        {
            // Open the key read-write
            using RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\DORVETRO\DORVETROSpatialAudio", true);
            if (key != null)
            {
                int? value = (int?)key.GetValue("InstallerBreak");
                // A missing value gives null, and null > 0 is false, so only a positive stored
                // number triggers the break.
                if (value > 0)
                    DebugBreak(session, action);
            }
        }
    }
}
