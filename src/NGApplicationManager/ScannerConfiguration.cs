using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using NGSolutionGlobals;

namespace NGApplicationManager
{
    /// <summary>
    /// Scanner configuration files (.scncfg): an XML root "scannerconfig" naming its plugin and
    /// firmware, with one "param" element a setting.
    /// </summary>
    public partial class ApplicationManager
    {
        /// <summary>
        /// GOOD when the file is of the type; NOT_FOUND when it is missing, UNKNOWN when it is another file.
        /// </summary>
        public GlobalEnumerations.IOReturnCodes IsValidFile(string file, GlobalEnumerations.FileTypes type)
        {
            if (!File.Exists(file))
                return GlobalEnumerations.IOReturnCodes.NOT_FOUND;
            try
            {
                string root = type == GlobalEnumerations.FileTypes.CONFIGURATION_FILE_TYPE ? "scannerconfig" : "smspackage";
                return XDocument.Load(file).Root.Name == root ? GlobalEnumerations.IOReturnCodes.GOOD : GlobalEnumerations.IOReturnCodes.UNKNOWN;
            }
            catch (Exception)
            {
                return GlobalEnumerations.IOReturnCodes.UNKNOWN;
            }
        }

        /// <summary>
        /// Reads a configuration file; its plugin comes from the catalogue, unavailable when the
        /// catalogue lacks it. A file that can't be read gives null, or throws with throwOnError.
        /// </summary>
        public Scanner GetScanner(string file, bool throwOnError)
        {
            try
            {
                XElement root = XDocument.Load(file).Root;
                Scanner scanner = new Scanner { Name = Path.GetFileNameWithoutExtension(file) };
                scanner.Plugin = FindPluginVersion((string)root.Attribute("plugin"), (string)root.Attribute("firmware") ?? "");
                foreach (XElement p in root.Elements("param"))
                    scanner.Settings.Add(new KeyValuePair<string, string>((string)p.Attribute("name"), (string)p.Attribute("value")));
                return scanner;
            }
            catch (Exception)
            {
                if (throwOnError)
                    throw;
                return null;
            }
        }

        /// <summary>
        /// A configuration fits a device group when it was made for the group's plugin.
        /// </summary>
        public GlobalEnumerations.ConfigurationCompatibilities PluginScannerCompatibility(ScannerPlugInVersion plugin, Scanner scanner)
        {
            return scanner != null && scanner.Plugin != null && scanner.Plugin.PluginName == plugin.PluginName
                ? GlobalEnumerations.ConfigurationCompatibilities.COMPATIBLE
                : GlobalEnumerations.ConfigurationCompatibilities.INCOMPATIBLE;
        }
    }
}
