using System;

using System.Diagnostics;
using System.Threading;
using Microsoft.Win32;

namespace VelveTo
{
	public class EventLogger
	{
		public static void WriteEntry(string source, string message, EventLogEntryType type)
		{
			string log = "DORVETRO";
			const int maxSizeKB = 20480;        // 20 MB
			const int maxDaysRetention = 3;

			// Log creation
			//
			// A custom log name is used, otherwise our entries would end up in Application Event Log.
			//
			// Before writing, we do this check:
			// - if the Event Source does not exist, the Event Source and the Event Log are created
			// - if the Event Source exists but points to another log, the Event Source is deleted and created again for our log
			//
			// According to MSDN: http://msdn.microsoft.com/en-us/library/system.diagnostics.eventlog.createeventsource.aspx
			// the log may need to be closed and reopened before it can read messages written to it.
			if (source == "")
				source = log;

			// Every source starts with the log name, and an empty source becomes the log name
			// itself.
			if (!source.StartsWith(log))
				source = log + source;

			bool logOK = true;
			if (!EventLog.SourceExists(source))
			{
				logOK = CreateEventLog(source, log);
			}
			else if (EventLog.LogNameFromSourceName(source, ".") != log)
			{
				// when Event Source exists, but points to another log, we need to delete the Event Source first
				EventLog.DeleteEventSource(source);
				// The source must be deleted first because a source can be registered to only one
				// log.
				logOK = CreateEventLog(source, log);
			}

			// specify some properties of our log
			// this code is executed only if the log to use has been determined above
			if (logOK)
			{
				// These settings are reapplied on every write, not only when the log is created.
				using (EventLog eventLog = new EventLog(log))
				{
					eventLog.Source = source;

					// Max event log size
					eventLog.MaximumKilobytes = maxSizeKB;

					// Overwrite events as needed (oldest events are overwritten first)
					eventLog.ModifyOverflowPolicy(OverflowAction.OverwriteAsNeeded, maxDaysRetention);

					// Log the event.
					eventLog.WriteEntry(message, type, 1);
				}
			}
		}

		private static bool CreateEventLog(string source, string logName)
		{
			bool logOK = true;

			// when Event Source does not exist, it must be created in addition to the Event Log to use
			EventLog.CreateEventSource(source, logName);

			// A new registration may not be visible at once, so this waits up to five seconds,
			// checking once per second.
			int trials = 5;
			while (trials > 0)
			{
				if (!EventLog.SourceExists(source))
				{
					Thread.Sleep(1000);
					trials--;
					continue;
				}
				break;
			}

			// Zero means the source never appeared, so the caller skips writing the message and
			// only this warning is left.
			if (trials == 0)
			{
				logOK = false;

				// re-direct logging to Application Event Log if the code can't create its own Event Log
				using (EventLog log = new EventLog("Application"))
				{
					log.Source = "Application";
					log.WriteEntry("Unable to create DORVETRO event log", EventLogEntryType.Warning, 1);
				}
			}
			return logOK;
		}
	}
}
