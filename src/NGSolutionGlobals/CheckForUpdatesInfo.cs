namespace NGSolutionGlobals
{
    /// <summary>
    /// What an update check asks for: the application, one plugin version, or all that the server lists.
    /// </summary>
    public class CheckForUpdatesInfo
    {
        public GlobalEnumerations.CheckForUpdatesType UpdateType { get; set; }
        public ScannerPlugInVersion PluginVersion { get; set; }
    }
}
