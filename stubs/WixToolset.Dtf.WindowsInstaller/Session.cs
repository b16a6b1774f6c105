// Stand-in for WixToolset.Dtf.WindowsInstaller (not served by NuGet here): only the members that
// wixca's CAExtensions calls. Windows Installer itself is a host and is not rebuilt: a Session hands
// each message on to a TextWriter (the console unless a caller gives another) and answers as a
// user pressing OK would.
using System.IO;

namespace WixToolset.Dtf.WindowsInstaller
{
	public enum InstallMessage
	{
		Error = 0x02000000,
	}

	public enum MessageResult
	{
		OK = 1,
	}

	/// <summary>
	/// Holds no installer handle here, so Dispose has nothing to release.
	/// </summary>
	public class Record : System.IDisposable
	{
		public string? FormatString { get; set; }

		public void Dispose()
		{
		}
	}

	public class Session
	{
		private readonly TextWriter output;

		public Session(TextWriter? output = null)
		{
			this.output = output ?? System.Console.Out;
		}

		public MessageResult Message(InstallMessage messageType, Record record)
		{
			output.WriteLine($"{messageType}: {record.FormatString}");
			return MessageResult.OK;
		}
	}
}
