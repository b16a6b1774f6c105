using System;
using System.Diagnostics;
using System.Reflection;
using System.IO;
using VelveTo;
using Microsoft.Win32;

public static class ResourceExtractor
{
	public static void ExtractResource(string resourceName) 
	{
		Assembly assemblyInfo = Assembly.GetExecutingAssembly();

		// Determine the file name from the resource name
		string fileName = resourceName.Split('.').Length > 1 ? resourceName.Substring(resourceName.LastIndexOf('.') + 1) : resourceName;

		// Stripping out possible extra bits of the resource name
		int secondLastDotIndex = resourceName.LastIndexOf('.');
		// Keeps the last two dot-separated parts, so "Ns.Sub.tool.exe" becomes "tool.exe"; the > 0
		// check keeps the backward search from starting at a negative index.
		var lastDotIndex = secondLastDotIndex > 0 ? resourceName.LastIndexOf('.', secondLastDotIndex - 1) : -1;
		if (lastDotIndex >= 0)
		{
			fileName = resourceName.Substring(lastDotIndex + 1);
		}

		// File path to extract the resource to
		string filePath = Path.Combine(Path.GetDirectoryName(assemblyInfo.Location), fileName);

		InstallerActions.LogWrite("Extracting resource '" + resourceName + "' to '" + filePath + "'", EventLogEntryType.Information);
		// An existing file is never overwritten, so a changed embedded copy will not replace it.
		if (!File.Exists(filePath))
		{
			var resourceNames = Assembly.GetExecutingAssembly().GetManifestResourceNames();

			using (Stream resourceStream = assemblyInfo.GetManifestResourceStream(resourceName))
			{
				if (resourceStream == null)
				{
					// The stream is null when no resource matches the exact name.
					throw new Exception("Resource '" + resourceName + "' not found in assembly.");
				}

				using (FileStream fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write))
				{
					resourceStream.CopyTo(fileStream);
					InstallerActions.LogWrite("Resource '" + resourceName + "' extracted successfully.", EventLogEntryType.Information);
				}
			}
		}
		else
		{
			InstallerActions.LogWrite("Resource '" + resourceName + "' already exists at '" + filePath + "', skipping extraction.", EventLogEntryType.Information);
		}
	}
}
