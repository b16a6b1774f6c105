/*
 * Copies an embedded manifest resource into the directory of the executing assembly, unless a file
 * with the derived name is already there. The destination name comes from the last two
 * dot-separated parts of the resource name. Each step is logged through CustomActions.LogWrite.
 */
using System;
using System.IO;
using System.Reflection;

public static class ResourceExtractor
{
    public static void ExtractResource(string resourceName)
    {
        Assembly assembly = Assembly.GetExecutingAssembly();

        // Determine the file name from the resource name
        string fileName = resourceName.Split('.').Length > 1
            ? resourceName.Substring(resourceName.LastIndexOf('.') + 1)
            : resourceName;

        // The first guess keeps only the last part and is replaced below whenever a second dot
        // exists. For "wixca.Native.MMDeviceNative.dll", lastDot precedes "dll", secondLastDot
        // precedes "MMDeviceNative", and the name becomes "MMDeviceNative.dll".
        int lastDot = resourceName.LastIndexOf('.');
        // The > 0 check keeps the backward search from starting at a negative index.
        int secondLastDot = lastDot > 0 ? resourceName.LastIndexOf('.', lastDot - 1) : -1;

        // With a single dot, as in "tool.exe", secondLastDot is -1, so the name stays "exe".
        if (secondLastDot >= 0)
            fileName = resourceName.Substring(secondLastDot + 1);

        string destinationPath = Path.Combine(
            Path.GetDirectoryName(assembly.Location),
            fileName);

        wixca.CustomActions.LogWrite(
            $"Extracting resource '{resourceName}' to '{destinationPath}'",
            System.Diagnostics.EventLogEntryType.Information);

        // An existing file is never overwritten, even when the embedded content differs from it.
        if (!File.Exists(destinationPath))
        {
            using (Stream resourceStream = assembly.GetManifestResourceStream(resourceName))
            {
                // GetManifestResourceStream returns null for an unknown name, so the exception is
                // thrown before any destination file is created.
                if (resourceStream == null)
                    throw new Exception($"Resource '{resourceName}' not found in assembly.");

                using (FileStream fileStream = new FileStream(destinationPath, FileMode.Create, FileAccess.Write))
                {
                    resourceStream.CopyTo(fileStream);

                    wixca.CustomActions.LogWrite(
                        $"Resource '{resourceName}' extracted successfully.",
                        System.Diagnostics.EventLogEntryType.Information);
                }
            }
        }
        else
        {
            wixca.CustomActions.LogWrite(
                $"Resource '{resourceName}' already exists at '{destinationPath}', skipping extraction.",
                System.Diagnostics.EventLogEntryType.Information);
        }
    }
}
