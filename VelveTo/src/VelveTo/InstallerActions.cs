using System;
using System.Diagnostics;

namespace VelveTo
{
	public static class InstallerActions
	{
		/// <summary>
		/// Writes the message to the trace log and to the DORVETRO event log. A failing event log
		/// does not make the caller fail.
		/// </summary>
		public static void LogWrite(string message, EventLogEntryType type)
		{
			Trace.WriteLine(type + ": " + message);
			try
			{
				EventLogger.WriteEntry("VelveTo", message, type);
			}
			catch (Exception ex)
			{
				Trace.WriteLine("Event log not written: " + ex.Message);
			}
		}
	}
}
