using System.Collections.Generic;

namespace NGSolutionGlobals
{
    /// <summary>
    /// A family of scanner plugins, as the model page shows it.
    /// </summary>
    public partial class ScannerFamily
    {
        public ScannerFamily()
        {
            ScannerPlugInList = new List<ScannerPlugIn>();
        }

        public string Name { get; set; }
        /// <summary>Image file of the family; none gives a blank picture.</summary>
        public string PicturePath { get; set; }
        public List<ScannerPlugIn> ScannerPlugInList { get; private set; }
    }

    /// <summary>
    /// One plugin with its versions, keyed by firmware.
    /// </summary>
    public partial class ScannerPlugIn
    {
        public ScannerPlugIn()
        {
            ScannerPlugInVersionList = new Dictionary<string, ScannerPlugInVersion>();
            IsAvailable = true;
        }

        public string FullName { get; set; }
        public string PicturePath { get; set; }
        public bool IsAvailable { get; set; }
        public Dictionary<string, ScannerPlugInVersion> ScannerPlugInVersionList { get; private set; }
        public ScannerPlugInVersion LatestPlugIn { get; set; }

        public List<string> Models
        {
            get { return LatestPlugIn == null ? new List<string>() : LatestPlugIn.Models; }
        }
    }

    /// <summary>
    /// One version of a plugin: its firmware, the models it serves, its files and its management
    /// protocols, fastest first.
    /// </summary>
    public class ScannerPlugInVersion
    {
        public ScannerPlugInVersion()
        {
            Models = new List<string>();
            Protocols = new List<ParameterValue>();
            FilePaths = new Dictionary<GlobalEnumerations.ScannerPluginFileTypes, string>();
            IsAvailable = true;
        }

        public string PluginName { get; set; }
        public string FullName { get; set; }
        public string Firmware { get; set; }
        public string FirmwareDisplayName { get; set; }
        public List<string> Models { get; private set; }
        public List<ParameterValue> Protocols { get; private set; }
        public Dictionary<GlobalEnumerations.ScannerPluginFileTypes, string> FilePaths { get; private set; }
        public bool IsAvailable { get; set; }
        public bool IsLatest { get; set; }
        public bool IsConnected { get; set; }
        /// <summary>What is known of the attached scanner for this version, shown in the connection warning.</summary>
        public string CompatiblePluginState { get; set; }
    }
}
