using System;
using System.Diagnostics;
using VelveTo;

namespace VelveToLog
{
    /// <summary>
    /// Writes the message given on the command line with the given type (Information, Warning,
    /// Error, ...) through VelveTo's LogWrite, with the trace sent to the console.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 2 || !Enum.TryParse(args[1], true, out EventLogEntryType type))
            {
                Console.Error.WriteLine("usage: VelveToLog <message> <Information|Warning|Error|SuccessAudit|FailureAudit>");
                return 1;
            }
            Trace.Listeners.Add(new ConsoleTraceListener());
            InstallerActions.LogWrite(args[0], type);
            return 0;
        }
    }
}
