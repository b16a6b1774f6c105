using System;
using System.Diagnostics;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Installer.Tests
{
	internal static class TestSupport
	{
		/// <summary>
		/// The repository's root: the first folder above the test assembly that holds stubs/.
		/// </summary>
		public static string RepoRoot
		{
			get
			{
				string dir = AppDomain.CurrentDomain.BaseDirectory;
				while (!Directory.Exists(Path.Combine(dir, "stubs")))
					dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
				return dir;
			}
		}

		public static string NewTempDir()
		{
			string dir = Path.Combine(Path.GetTempPath(), "installer-tests", Path.GetRandomFileName());
			Directory.CreateDirectory(dir);
			return dir;
		}

		/// <summary>
		/// Writes a shell script and makes it executable.
		/// </summary>
		public static void WriteScript(string path, string body)
		{
			File.WriteAllText(path, "#!/bin/sh\n" + body + "\n");
			Process.Start("chmod", $"+x \"{path}\"").WaitForExit();
		}
	}
}
