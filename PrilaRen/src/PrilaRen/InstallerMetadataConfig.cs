namespace PrilaRen
{
    /// <summary>
    /// The installer metadata embedded as InstallerMetadata.json.
    /// </summary>
    public class InstallerMetadataConfig
    {
        public string InstallerTitle { get; set; }
        public string Version { get; set; }
        public string UpgradeCodeBundle { get; set; }
        public string ProgressTextInstall { get; set; }
        public string ProgressTextUninstall { get; set; }
        public InstallerOption[] Options { get; set; }
    }

    /// <summary>
    /// An option shown on the options page: Type is "Checkbox" or "FolderBrowse"; its Actions run
    /// when it is selected, before the core actions when ActionPhase is "preActions", else after.
    /// </summary>
    public class InstallerOption
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public bool DefaultChecked { get; set; }
        public string DefaultValue { get; set; }
        public string ActionPhase { get; set; }
        public PayloadActionItem[] Actions { get; set; }
    }
}
