/*
 * Copies an embedded manifest resource out of the running assembly into a file beside that
 * assembly, logging through InstallerActions.LogWrite; an existing file of the derived name is
 * left untouched.
 */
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
		Assembly assembly = Assembly.GetExecutingAssembly();

		// Determine the file name from the resource name
		string fileName = resourceName.Split('.').Length > 1 ? resourceName.Substring(resourceName.LastIndexOf('.') + 1) : resourceName;

		// Stripping out possible extra bits of the resource name
		int lastDotIndex = resourceName.LastIndexOf('.');
		// Keeps the last two dot-separated segments: for "VelveTo.Resources.tool.exe" the dots
		// before "exe" and "tool" give "tool.exe".
		int secondLastDotIndex = lastDotIndex > 0 ? resourceName.LastIndexOf('.', lastDotIndex - 1) : -1;
		if (secondLastDotIndex >= 0)
		{
			fileName = resourceName.Substring(secondLastDotIndex + 1);
		}

		// File path to extract the resource to
		string filePath = Path.Combine(Path.GetDirectoryName(assembly.Location), fileName);

		InstallerActions.LogWrite("Extracting resource '" + resourceName + "' to '" + filePath + "'", EventLogEntryType.Information);
		// Only the path is checked, so an existing file with that name is never overwritten.
		if (!File.Exists(filePath))
		{
			using (Stream resourceStream = assembly.GetManifestResourceStream(resourceName))
			{
				// An unknown name gives a null stream, and the exception is raised before any file
				// is created.
				if (resourceStream == null)
				{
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
