/*
 * Holds a DLL path, a function name, installer metadata and an upgrade flag, with no logic of its
 * own.
 */
namespace VelveTo
{
    public class DllParameters
    {
        public string DllPath { get; set; }
        public string FunctionName { get; set; }
        public PrilaRen.InstallerMetadataConfig InstallerMetadata { get; set; }
        public bool IsUpgrade { get; set; }
    }
}
