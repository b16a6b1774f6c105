using System;
using System.Diagnostics;
using System.IO;

namespace wixca
{
	public static class CustomActions
	{
		private static string? logPath;

		/// <summary>
		/// Appends the message to the running phase's log file and writes it to the DORVETRO event
		/// log. A failing event log does not make the caller fail.
		/// </summary>
		public static void LogWrite(string message, EventLogEntryType type)
		{
			if (!string.IsNullOrEmpty(logPath))
				File.AppendAllText(logPath, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {type}: {message}{Environment.NewLine}");
			try
			{
				EventLogger.WriteEntry("wixca", message, type);
			}
			catch (Exception ex)
			{
				Trace.WriteLine("Event log not written: " + ex.Message);
			}
		}
	}
}
