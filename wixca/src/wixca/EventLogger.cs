/*
 * Writes an event log entry into a fixed custom log, first making sure the source exists and is
 * registered to that log. WriteEntry normalizes the source name, creates the source or moves it
 * from another log, and writes only when the source is confirmed. CreateEventLog registers the
 * source and polls for it for up to five seconds. If the source never appears, it falls back to a
 * warning in the Application log.
 */
using System;
using System.Diagnostics;
using System.Runtime.Versioning;
using Microsoft.Win32;


namespace wixca
{
	public class EventLogger
    {
        public static void WriteEntry(string source, string message, EventLogEntryType type)
        {
            string logName = "DORVETRO";
            int maxKilobyte = 20480;
            int minDays = 3;

            if (source == "") source = logName;

            // Every source is prefixed with the log name, so "Setup" becomes "DORVETROSetup".
            if (!source.StartsWith(logName))
			{
                source = logName + source;
			}

            Boolean created = true;

            if (!EventLog.SourceExists(source))
            {
                created = CreateEventLog(source, logName);
            }
			else
			{
                // A source can belong to only one log, so a source registered under another log is
                // deleted and created again under this one.
                string eventLogName = EventLog.LogNameFromSourceName(source, ".");
                if (eventLogName != logName)
				{
                    EventLog.DeleteEventSource(source);
                    created = CreateEventLog(source, logName);
                }
			}

            // When the source could not be confirmed, the message is dropped and only the fallback
            // warning remains.
            if (created == true)
            {
                using (EventLog el = new EventLog(logName))
                {
                    el.Source = source;
                    el.MaximumKilobytes = maxKilobyte;
                    // Once the log reaches 20480 KB, only entries older than three days are
                    // overwritten.
                    el.ModifyOverflowPolicy(OverflowAction.OverwriteOlder, minDays);
                    el.WriteEntry(message, type, 1);
                }
            }
        }

        private static Boolean CreateEventLog(string source, string logName)
		{
            Boolean created = true;
            // Create the source only if it does not exist
            EventLog.CreateEventSource(source, logName);

            // wait 5 seconds for creation.
            int counter = 5;
            // Up to five checks run one second apart; a success breaks with counter still at 1 or
            // more, while five failures leave it at 0.
            while (counter > 0)
            {
                if (EventLog.SourceExists(source)) break;

                System.Threading.Thread.Sleep(1000);
                counter--;
            }

            // If not created log in the application event log.
            if (counter == 0)
            {
                created = false;
                // Cannot create log, send to application
                using (EventLog el = new EventLog("Application"))
                {
                    // The fallback writes under the source "Application" instead of the requested
                    // one.
                    el.Source = "Application";
                    el.WriteEntry("Unable to create DORVETRO event log", EventLogEntryType.Warning, 1);
                }
            }

            return created;
        }
    }
}
