using System;
using System.IO;
using System.Xml;

namespace NGApplicationManager
{
    /// <summary>
    /// The settings file shipped beside the library (Data/settings.xml).
    /// </summary>
    public class SettingsResources
    {
        private readonly XmlDocument settings = new XmlDocument();

        public SettingsResources(string file)
        {
            settings.Load(file);
        }

        /// <summary>
        /// The text of the node at the XPath, with environment variables expanded; "" when there is none.
        /// </summary>
        public string GetSettingNode(string xpath)
        {
            XmlNode node = settings.SelectSingleNode(xpath);
            return node == null ? "" : Environment.ExpandEnvironmentVariables(node.InnerText.Trim());
        }

        /// <summary>
        /// The setting at the XPath as a path, taken from the library's folder when relative.
        /// </summary>
        public string GetSettingPath(string xpath)
        {
            return Path.Combine(ApplicationManager.DataFolder, GetSettingNode(xpath));
        }
    }
}
