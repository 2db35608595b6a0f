using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using NGSolutionGlobals;

namespace NGApplicationManager
{
    /// <summary>
    /// The program's services for the SMS views: settings, the scanner catalogue, package and
    /// configuration files, the printed report and e-mail.
    /// </summary>
    public partial class ApplicationManager
    {
        private static ApplicationManager manager;
        private readonly Dictionary<string, ScannerFamily> families = new Dictionary<string, ScannerFamily>();

        /// <summary>The folder of the settings and the catalogue, beside the library.</summary>
        public static string DataFolder
        {
            get { return Path.Combine(Path.GetDirectoryName(typeof(ApplicationManager).Assembly.Location), "Data"); }
        }

        private ApplicationManager()
        {
            Resources = new SettingsResources(Path.Combine(DataFolder, "settings.xml"));
            LoadCatalogue(Resources.GetSettingPath("/appconfig/settings/file/catalogue"));
        }

        public static ApplicationManager GetManager()
        {
            if (manager == null)
                manager = new ApplicationManager();
            return manager;
        }

        /// <summary>The program's main window, owner of every dialog; the host sets it.</summary>
        public object MainWindowObject { get; set; }

        public SettingsResources Resources { get; private set; }

        /// <summary>
        /// A new package with the settings' defaults and one device group.
        /// </summary>
        public SMSPackage GetSMSPackage()
        {
            SMSPackage package = NewPackage();
            SMSRule rule;
            package.AddNewRule(out rule);
            return package;
        }

        private SMSPackage NewPackage()
        {
            SMSPackage package = new SMSPackage();
            package.MaxRuleCount = int.Parse(Resources.GetSettingNode("/appconfig/settings/sms/maxrules"));
            package.LogFileSize = int.Parse(Resources.GetSettingNode("/appconfig/settings/sms/logsize"));
            package.LogLocation = Resources.GetSettingNode("/appconfig/settings/sms/loglocation");
            return package;
        }

        /// <summary>The catalogue's scanner families by name.</summary>
        public Dictionary<string, ScannerFamily> GetOfflineSMSScannerList()
        {
            return families;
        }

        /// <summary>
        /// Plugins of the scanners attached to this PC over USB, by name. Attached scanners are a
        /// device this code cannot reach, so this reports none.
        /// </summary>
        public Dictionary<string, ScannerPlugIn> GetOnlineScannerList()
        {
            return new Dictionary<string, ScannerPlugIn>();
        }

        /// <summary>
        /// The catalogue plugin with a version of this firmware serving this model; null when none does.
        /// </summary>
        public ScannerPlugIn GetPlugin(string model, string firmware)
        {
            return AllPlugins().FirstOrDefault(p => p.ScannerPlugInVersionList.ContainsKey(firmware)
                && p.ScannerPlugInVersionList[firmware].Models.Contains(model));
        }

        /// <summary>
        /// The catalogue's version of a plugin; one marked unavailable when the catalogue lacks it.
        /// </summary>
        public ScannerPlugInVersion FindPluginVersion(string plugin_name, string firmware)
        {
            ScannerPlugIn plugin = AllPlugins().FirstOrDefault(p => p.LatestPlugIn.PluginName == plugin_name);
            ScannerPlugInVersion version;
            if (plugin != null && plugin.ScannerPlugInVersionList.TryGetValue(firmware, out version))
                return version;
            return new ScannerPlugInVersion { PluginName = plugin_name, FullName = plugin_name, Firmware = firmware,
                FirmwareDisplayName = firmware, IsAvailable = false };
        }

        private IEnumerable<ScannerPlugIn> AllPlugins()
        {
            return families.Values.SelectMany(f => f.ScannerPlugInList);
        }

        private void LoadCatalogue(string file)
        {
            foreach (XElement f in XDocument.Load(file).Root.Elements("family"))
            {
                ScannerFamily family = new ScannerFamily { Name = (string)f.Attribute("name"), PicturePath = (string)f.Attribute("picture") };
                foreach (XElement p in f.Elements("plugin"))
                {
                    ScannerPlugIn plugin = new ScannerPlugIn { FullName = (string)p.Attribute("fullname"), PicturePath = (string)p.Attribute("picture") };
                    // The catalogue lists versions oldest first; the firmware page expects the
                    // latest first.
                    foreach (XElement v in p.Elements("version").Reverse())
                    {
                        ScannerPlugInVersion version = new ScannerPlugInVersion
                        {
                            PluginName = (string)p.Attribute("name"),
                            FullName = plugin.FullName,
                            Firmware = (string)v.Attribute("firmware"),
                            FirmwareDisplayName = (string)v.Attribute("display")
                        };
                        version.Models.AddRange(v.Elements("model").Select(m => m.Value));
                        version.Protocols.AddRange(v.Elements("protocol").Select(x => new ParameterValue((string)x.Attribute("value"), (string)x.Attribute("caption"))));
                        version.FilePaths[GlobalEnumerations.ScannerPluginFileTypes.PLUGIN] = (string)v.Attribute("plugin");
                        if (v.Attribute("firmwarefile") != null)
                            version.FilePaths[GlobalEnumerations.ScannerPluginFileTypes.FIRMWARE] = (string)v.Attribute("firmwarefile");
                        plugin.ScannerPlugInVersionList[version.Firmware] = version;
                        if (plugin.LatestPlugIn == null)
                            plugin.LatestPlugIn = version;
                    }
                    plugin.LatestPlugIn.IsLatest = true;
                    family.ScannerPlugInList.Add(plugin);
                }
                families[family.Name] = family;
            }
        }
    }
}
