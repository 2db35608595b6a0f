using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Xml.Linq;
using NGSolutionGlobals;

namespace NGApplicationManager
{
    /// <summary>
    /// The .smspkg file: one XML element for the package and one for each device group.
    /// </summary>
    public partial class ApplicationManager
    {
        /// <summary>
        /// Writes the package to the file; an existing file is replaced only with overwrite. A
        /// failure comes back as its code.
        /// </summary>
        public GlobalEnumerations.IOReturnCodes SaveSMSPackage(SMSPackage package, string file, bool overwrite)
        {
            try
            {
                if (!overwrite && File.Exists(file))
                    return GlobalEnumerations.IOReturnCodes.ALREADY_EXISTS;
                XElement root = new XElement("smspackage",
                    new XAttribute("name", package.Name),
                    new XAttribute("version", package.Version),
                    new XAttribute("executionmode", package.ExecutionMode.Value),
                    new XAttribute("logging", package.EnableLogging),
                    new XAttribute("logsize", package.LogFileSize),
                    new XAttribute("loglocation", package.LogLocation),
                    new XAttribute("logmethod", package.LogMethod.Value),
                    new XAttribute("globaltriggers", package.IsGlobalTriggersSelected),
                    new XElement("notes", package.Notes));
                foreach (SMSRule rule in package.Rules)
                {
                    root.Add(new XElement("devicegroup",
                        new XAttribute("plugin", rule.PluginName),
                        new XAttribute("firmware", rule.Plugin == null ? "" : rule.Plugin.Firmware),
                        new XAttribute("protocol", rule.ManagementProtocol.Value),
                        new XAttribute("configure", rule.EnableConfigureScanner),
                        new XAttribute("configfile", rule.ConfigFileSource),
                        new XAttribute("firmwaredownload", rule.EnableFirmwareDownload),
                        new XAttribute("logging", rule.EnableLogging),
                        new XAttribute("onservicestart", rule.EventOnServiceStart),
                        new XAttribute("onscannerconnect", rule.EventOnScannerConnect),
                        new XAttribute("onpackagedownload", rule.EventOnPackageDownload),
                        new XAttribute("ondatetime", rule.EventOnDateTime),
                        new XAttribute("date", rule.OnDateTimeDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)),
                        new XAttribute("hours", rule.OnDateTimeHours),
                        new XAttribute("minutes", rule.OnDateTimeMinutes),
                        new XAttribute("recurrence", rule.RecurrentPattern.Value)));
                }
                new XDocument(root).Save(file);
                return GlobalEnumerations.IOReturnCodes.SUCCESS;
            }
            catch (Exception e)
            {
                return IOCode(e);
            }
        }

        /// <summary>
        /// Reads a saved package. A plugin the catalogue no longer holds comes back unavailable.
        /// </summary>
        public GlobalEnumerations.IOReturnCodes OpenSMSPackage(string file, out SMSPackage package)
        {
            package = null;
            try
            {
                XElement root = XDocument.Load(file).Root;
                if (root.Name != "smspackage")
                    return GlobalEnumerations.IOReturnCodes.UNKNOWN;
                SMSPackage read = NewPackage();
                read.Filename = file;
                read.Name = (string)root.Attribute("name");
                read.Version = (string)root.Attribute("version");
                read.Notes = (string)root.Element("notes");
                read.ExecutionMode = read.ExecutionModes.First(p => p.Value == (string)root.Attribute("executionmode"));
                read.EnableLogging = (bool)root.Attribute("logging");
                read.LogFileSize = (int)root.Attribute("logsize");
                read.LogLocation = (string)root.Attribute("loglocation");
                read.LogMethod = read.LogMethods.First(p => p.Value == (string)root.Attribute("logmethod"));
                foreach (XElement g in root.Elements("devicegroup"))
                {
                    SMSRule rule;
                    if (!read.AddNewRule(out rule))
                        break;
                    if ((string)g.Attribute("plugin") != "")
                    {
                        rule.Plugin = FindPluginVersion((string)g.Attribute("plugin"), (string)g.Attribute("firmware"));
                        rule.ManagementProtocol = rule.Plugin.Protocols.FirstOrDefault(p => p.Value == (string)g.Attribute("protocol"));
                    }
                    rule.EnableConfigureScanner = (bool)g.Attribute("configure");
                    rule.ConfigFileSource = (string)g.Attribute("configfile");
                    rule.EnableFirmwareDownload = (bool)g.Attribute("firmwaredownload");
                    rule.EnableLogging = (bool)g.Attribute("logging");
                    rule.EventOnServiceStart = (bool)g.Attribute("onservicestart");
                    rule.EventOnScannerConnect = (bool)g.Attribute("onscannerconnect");
                    rule.EventOnPackageDownload = (bool)g.Attribute("onpackagedownload");
                    rule.EventOnDateTime = (bool)g.Attribute("ondatetime");
                    rule.OnDateTimeDate = DateTime.ParseExact((string)g.Attribute("date"), "yyyy-MM-dd", CultureInfo.InvariantCulture);
                    rule.OnDateTimeHours = (int)g.Attribute("hours");
                    rule.OnDateTimeMinutes = (int)g.Attribute("minutes");
                    rule.RecurrentPattern = read.GlobalData.FindRecurrentInterval((string)g.Attribute("recurrence"));
                }
                if (read.Rules.Count > 0)
                    read.AllDeviceRule.CopyTriggers(read.Rules[0]);
                read.IsGlobalTriggersSelected = (bool)root.Attribute("globaltriggers");
                package = read;
                return GlobalEnumerations.IOReturnCodes.SUCCESS;
            }
            catch (Exception e)
            {
                return IOCode(e);
            }
        }

        private static GlobalEnumerations.IOReturnCodes IOCode(Exception e)
        {
            if (e is UnauthorizedAccessException)
                return GlobalEnumerations.IOReturnCodes.ACCESS_DENIED;
            if (e is FileNotFoundException || e is DirectoryNotFoundException)
                return GlobalEnumerations.IOReturnCodes.NOT_FOUND;
            if (e is IOException)
                return GlobalEnumerations.IOReturnCodes.WRITE_FAILED;
            return GlobalEnumerations.IOReturnCodes.UNKNOWN;
        }

        /// <summary>
        /// What the printed SMS report lists, one line a value.
        /// </summary>
        public Scanner GetSMSScannerDOM(SMSPackage package)
        {
            Scanner report = new Scanner { Name = package.Name };
            Action<string, string> line = (k, v) => report.Settings.Add(new KeyValuePair<string, string>(k, v));
            line("SMS package name", package.Name);
            line("Notes", package.Notes);
            line("Version", package.Version);
            foreach (SMSRule rule in package.Rules)
            {
                line(rule.DeviceName, rule.PluginFullname);
                line("Management protocol", rule.ManagementProtocol.Caption);
                line("Parameters", rule.EnableConfigureScanner ? rule.ConfigFileSource : "No configuration");
                line("Firmware", rule.EnableFirmwareDownload ? "Update enabled" : "Update disabled");
                line("Logging", rule.EnableLogging ? "Enabled" : "Disabled");
                line("Trigger events", (rule.EventOnServiceStart ? "Start of SMS; " : "") + (rule.EventOnScannerConnect ? "Scanner power up; " : "")
                    + (rule.EventOnPackageDownload ? "Run immediately; " : "")
                    + (rule.EventOnDateTime ? rule.OnDateTimeDate.ToString("yyyy-MM-dd") + " " + rule.OnDateTimeHours.ToString("00") + ":"
                        + rule.OnDateTimeMinutes.ToString("00") + ", " + rule.RecurrentPattern.Caption : ""));
            }
            line("Logging", package.EnableLogging ? "Enabled, " + package.LogFileSize + " KB, " + package.LogMethod.Caption + ", " + package.LogLocation : "Disabled");
            line("SMS operation mode", package.ExecutionMode.Caption);
            return report;
        }

        /// <summary>
        /// Hands a new message with the package attached to the default mail program: the
        /// message is written as an unsent .eml file and opened. False when that fails.
        /// </summary>
        public bool EmailSMSPackage(SMSPackage package)
        {
            try
            {
                string folder = Path.Combine(Path.GetTempPath(), "SMSPackageMail", Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(folder);
                string file = Path.Combine(folder, "SMS Package_" + package.Name + ".smspkg");
                if (SaveSMSPackage(package, file, true) != GlobalEnumerations.IOReturnCodes.SUCCESS)
                    return false;
                using (MailMessage message = new MailMessage())
                using (SmtpClient client = new SmtpClient())
                {
                    message.From = new MailAddress(Resources.GetSettingNode("/appconfig/settings/email/from"));
                    message.To.Add(new MailAddress(Resources.GetSettingNode("/appconfig/settings/email/to")));
                    message.Subject = "SMS Package " + package.Name;
                    message.Body = package.Notes;
                    message.Headers.Add("X-Unsent", "1");
                    message.Attachments.Add(new Attachment(file));
                    client.DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory;
                    client.PickupDirectoryLocation = folder;
                    client.Send(message);
                }
                string mail = Directory.GetFiles(folder, "*.eml").Single();
                Process.Start(new ProcessStartInfo(mail) { UseShellExecute = true });
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
