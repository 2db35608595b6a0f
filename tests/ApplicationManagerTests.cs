/*
 * Exercises ApplicationManager against its scanner catalogue: defaults of a new package, catalogue
 * and plug-in look-ups, saving and reopening packages, the IO codes of failed saves and opens,
 * checks on configuration files, the e-mail export and the package report. xUnit builds a new
 * instance for each test, so each test takes the manager from GetManager and gets its own
 * temporary folder, which Dispose deletes along with every file that Write put there. The e-mail
 * test writes outside that folder and removes its own output.
 */
using System;
using System.IO;
using System.Linq;
using NGApplicationManager;
using NGSolutionGlobals;
using Xunit;

public class ApplicationManagerTests : IDisposable
{
    private readonly ApplicationManager manager = ApplicationManager.GetManager();
    /// <summary>
    /// CreateTempSubdirectory makes a new, uniquely named folder under the system temp path whose
    /// name starts with smstests, so tests never share files.
    /// </summary>
    private readonly string folder = Directory.CreateTempSubdirectory("smstests").FullName;

    public void Dispose()
    {
        // The delete is recursive because the folder still holds the written inputs and the saved
        // packages.
        Directory.Delete(folder, true);
    }

    /// <summary>
    /// Writes content to name inside the test folder, replacing any file of that name, and returns
    /// the full path to hand to the manager.
    /// </summary>
    private string Write(string name, string content)
    {
        string file = Path.Combine(folder, name);
        File.WriteAllText(file, content);
        return file;
    }

    [Fact]
    public void NewPackageTakesSettingsAndHasOneGroup()
    {
        SMSPackage package = manager.GetSMSPackage();
        // A package from the manager starts with exactly one device group, unlike new
        // SMSPackage(), which starts with none in SMSPackageTests.
        Assert.Single(package.Rules);
        Assert.Equal(5, package.MaxRuleCount);
        Assert.Equal("", package.Filename);
        Assert.EndsWith(@"Pritatro Scanner\SMS\Download\Logs", package.LogLocation);
        // A settings path that matches no node is expected to give an empty string rather than
        // null.
        Assert.Equal("", manager.Resources.GetSettingNode("/appconfig/settings/nothing"));
    }

    [Fact]
    public void CatalogueLookUps()
    {
        var families = manager.GetOfflineSMSScannerList();
        Assert.Equal(new[] { "Handheld Imagers", "Presentation Scanners" }, families.Keys);
        ScannerPlugIn plugin = families["Handheld Imagers"].ScannerPlugInList[0];
        // Versions are keyed newest first, so R02 comes before R01; LatestPlugIn is R02, the one
        // flagged IsLatest, while R01 is not.
        Assert.Equal(new[] { "HAB00-001-R02", "HAB00-001-R01" }, plugin.ScannerPlugInVersionList.Keys);
        Assert.Equal("HAB00-001-R02", plugin.LatestPlugIn.Firmware);
        Assert.True(plugin.LatestPlugIn.IsLatest);
        Assert.False(plugin.ScannerPlugInVersionList["HAB00-001-R01"].IsLatest);
        Assert.Contains("HI2200-DL", plugin.Models);

        // GetPlugin resolves a model and firmware pair to the catalogue's own plug-in object:
        // HI2200-SR at R01 finds it, HI2200-DL at R01 gives null even though that model is in
        // plugin.Models, and the presentation-scanner model PS1100 gives null.
        Assert.Same(plugin, manager.GetPlugin("HI2200-SR", "HAB00-001-R01"));
        Assert.Null(manager.GetPlugin("HI2200-DL", "HAB00-001-R01"));
        Assert.Null(manager.GetPlugin("PS1100", "HAB00-001-R01"));
        Assert.Empty(manager.GetOnlineScannerList());

        // An unknown firmware still yields a version object rather than null, flagged unavailable
        // and keeping the plug-in name that was asked for.
        Assert.True(manager.FindPluginVersion("HI2200", "HAB00-001-R01").IsAvailable);
        ScannerPlugInVersion missing = manager.FindPluginVersion("HI2200", "HAB00-001-R09");
        Assert.False(missing.IsAvailable);
        Assert.Equal("HI2200", missing.PluginName);
    }

    [Fact]
    public void SavedPackageReadsBackEqual()
    {
        // Sets package and rule fields to values other than their defaults, so the round trip
        // shows that each one is written and read back.
        SMSPackage package = manager.GetSMSPackage();
        package.Name = "Lab";
        package.Notes = "Two groups";
        package.Version = "3";
        package.ExecutionMode = package.ExecutionModes[1];
        package.LogFileSize = 2048;
        package.LogLocation = @"C:\Logs";
        package.LogMethod = package.LogMethods[1];
        package.EnableLogging = false;
        // The manager's package already holds one rule; AddNewRule adds the second and hands it
        // out.
        SMSRule first = package.Rules[0], second;
        package.AddNewRule(out second);
        first.Plugin = manager.FindPluginVersion("HI2200", "HAB00-001-R01");
        // This is the second protocol of R01, which reads back below as hidkb.
        first.ManagementProtocol = first.Plugin.Protocols[1];
        first.EnableConfigureScanner = true;
        // A real file is written because a rule that configures the scanner is complete only with
        // an existing configuration file (see SMSPackageTests); only the path is compared after
        // reopening.
        first.ConfigFileSource = Write("a.scncfg", "<scannerconfig plugin=\"HI2200\" />");
        first.EnableFirmwareDownload = true;
        first.EventOnDateTime = true;
        first.OnDateTimeDate = new DateTime(2027, 2, 3);
        first.OnDateTimeHours = 13;
        first.OnDateTimeMinutes = 45;
        first.RecurrentPattern = package.GlobalData.RecurrentIntervals[3];
        second.EnableLogging = false;
        second.EventOnScannerConnect = true;
        string file = Path.Combine(folder, "p.smspkg");

        // Passing false forbids overwriting, which still succeeds here because p.smspkg does not
        // exist yet.
        Assert.Equal(GlobalEnumerations.IOReturnCodes.SUCCESS, manager.SaveSMSPackage(package, file, false));
        SMSPackage read;
        Assert.Equal(GlobalEnumerations.IOReturnCodes.SUCCESS, manager.OpenSMSPackage(file, out read));

        Assert.Equal(file, read.Filename);
        // Index 1 of ExecutionModes and of LogMethods reads back as application and accumulating;
        // IsGlobalTriggersSelected was never set, so it stays false.
        Assert.Equal(new object[] { "Lab", "Two groups", "3", "application", 2048, @"C:\Logs", "accumulating", false, false },
            new object[] { read.Name, read.Notes, read.Version, read.ExecutionMode.Value, read.LogFileSize, read.LogLocation, read.LogMethod.Value, read.EnableLogging, read.IsGlobalTriggersSelected });
        // Reopening maps stored values back onto the instances in the package's own option lists,
        // so reference checks hold.
        Assert.Same(read.ExecutionModes[1], read.ExecutionMode);
        Assert.Equal(2, read.Rules.Count);
        SMSRule r = read.Rules[0];
        // The reopened rule points to the very catalogue object that FindPluginVersion returned,
        // not to a copy.
        Assert.Same(first.Plugin, r.Plugin);
        Assert.Equal("hidkb", r.ManagementProtocol.Value);
        Assert.Equal(first.ConfigFileSource, r.ConfigFileSource);
        // The test never set EventOnServiceStart, yet the reopened rule has it on.
        Assert.True(r.EnableConfigureScanner && r.EnableFirmwareDownload && r.EventOnDateTime && r.EventOnServiceStart);
        Assert.True(r.SameTriggers(first));
        Assert.Equal(GlobalEnumerations.SMSRuleStates.VALID, r.RuleState);
        Assert.Null(read.Rules[1].Plugin);
        Assert.True(read.Rules[1].SameTriggers(second));
        Assert.False(read.Rules[1].EnableLogging);
        // After opening, AllDeviceRule is expected to carry the first group's triggers.
        Assert.True(read.AllDeviceRule.SameTriggers(first));
    }

    [Fact]
    public void PluginMissingFromCatalogueReadsBackUnavailable()
    {
        SMSPackage package = manager.GetSMSPackage();
        package.Rules[0].Plugin = manager.FindPluginVersion("OLD100", "X1");
        string file = Path.Combine(folder, "old.smspkg");
        // Passing true allows overwriting; this test does not check return codes.
        manager.SaveSMSPackage(package, file, true);
        SMSPackage read;
        manager.OpenSMSPackage(file, out read);
        Assert.Equal("OLD100", read.Rules[0].PluginName);
        Assert.False(read.Rules[0].Plugin.IsAvailable);
        // A rule whose plug-in is unavailable is expected not to be VALID.
        Assert.NotEqual(GlobalEnumerations.SMSRuleStates.VALID, read.Rules[0].RuleState);
    }

    [Fact]
    public void FailedSaveAndOpenReturnTheirCode()
    {
        SMSPackage package = manager.GetSMSPackage();
        string existing = Write("taken.smspkg", "x");
        // With overwrite false, an existing file gives ALREADY_EXISTS and, as the next line
        // checks, is left unchanged.
        Assert.Equal(GlobalEnumerations.IOReturnCodes.ALREADY_EXISTS, manager.SaveSMSPackage(package, existing, false));
        Assert.Equal("x", File.ReadAllText(existing));
        Assert.Equal(GlobalEnumerations.IOReturnCodes.SUCCESS, manager.SaveSMSPackage(package, existing, true));
        // A path whose parent folder does not exist maps to NOT_FOUND.
        Assert.Equal(GlobalEnumerations.IOReturnCodes.NOT_FOUND, manager.SaveSMSPackage(package, Path.Combine(folder, "no", "p.smspkg"), true));
        // Saving onto the test folder itself, which is a directory, maps to ACCESS_DENIED.
        Assert.Equal(GlobalEnumerations.IOReturnCodes.ACCESS_DENIED, manager.SaveSMSPackage(package, folder, true));

        SMSPackage read;
        Assert.Equal(GlobalEnumerations.IOReturnCodes.NOT_FOUND, manager.OpenSMSPackage(Path.Combine(folder, "none.smspkg"), out read));
        // Well-formed XML with a configuration root instead of a package root gives UNKNOWN and
        // leaves the out value null.
        Assert.Equal(GlobalEnumerations.IOReturnCodes.UNKNOWN, manager.OpenSMSPackage(Write("c.smspkg", "<scannerconfig/>"), out read));
        Assert.Null(read);
    }

    [Fact]
    public void ConfigurationFilesAndCompatibility()
    {
        string matching = Write("m.scncfg", "<scannerconfig plugin=\"HI2200\" firmware=\"HAB00-001-R01\"><param name=\"beeper\" value=\"low\" /></scannerconfig>");
        string foreign = Write("f.scncfg", "<scannerconfig plugin=\"PS1100\" firmware=\"PSA00-010-R10\" />");
        string other = Write("o.scncfg", "not xml");
        string package = Write("p.xml", "<smspackage />");
        var config = GlobalEnumerations.FileTypes.CONFIGURATION_FILE_TYPE;
        Assert.Equal(GlobalEnumerations.IOReturnCodes.GOOD, manager.IsValidFile(matching, config));
        // Neither text that is not XML nor XML with a package root counts as a configuration file;
        // both give UNKNOWN, while a missing path gives NOT_FOUND.
        Assert.Equal(GlobalEnumerations.IOReturnCodes.UNKNOWN, manager.IsValidFile(other, config));
        Assert.Equal(GlobalEnumerations.IOReturnCodes.UNKNOWN, manager.IsValidFile(package, config));
        Assert.Equal(GlobalEnumerations.IOReturnCodes.NOT_FOUND, manager.IsValidFile(Path.Combine(folder, "x"), config));

        ScannerPlugInVersion group_plugin = manager.FindPluginVersion("HI2200", "HAB00-001-R02");
        Scanner scanner = manager.GetScanner(matching, false);
        Assert.Equal("low", scanner.Settings.Single(s => s.Key == "beeper").Value);
        // The file names firmware R01 and the plug-in version is R02 of the same plug-in, and this
        // still counts as compatible; a file written for PS1100 does not.
        Assert.Equal(GlobalEnumerations.ConfigurationCompatibilities.COMPATIBLE, manager.PluginScannerCompatibility(group_plugin, scanner));
        Assert.Equal(GlobalEnumerations.ConfigurationCompatibilities.INCOMPATIBLE, manager.PluginScannerCompatibility(group_plugin, manager.GetScanner(foreign, false)));
        // The second argument sets how failure is reported: with false an unreadable file gives
        // null, with true the same file throws.
        Assert.Null(manager.GetScanner(other, false));
        Assert.ThrowsAny<Exception>(() => manager.GetScanner(other, true));
    }

    [Fact]
    public void EmailWritesUnsentMessageWithPackageAttached()
    {
        // Messages go to a fixed folder under the temp path rather than the per-test folder, so
        // the subfolders present before the call are recorded to find the one this call adds.
        string mail_folder = Path.Combine(Path.GetTempPath(), "SMSPackageMail");
        Directory.CreateDirectory(mail_folder);
        string[] before = Directory.GetDirectories(mail_folder);
        SMSPackage package = manager.GetSMSPackage();
        package.Name = "Lab";
        package.Notes = "Three groups";
        SMSRule rule;
        package.AddNewRule(out rule);
        package.AddNewRule(out rule);

        // The last step opens the message in the mail program, which this machine may lack.
        manager.EmailSMSPackage(package);

        // Single requires the call to add exactly one subfolder, holding exactly one .eml file.
        string sent = Directory.GetDirectories(mail_folder).Except(before).Single();
        string mail = File.ReadAllText(Directory.GetFiles(sent, "*.eml").Single());
        Assert.Contains("To: sms-recipient@localhost", mail);
        Assert.Contains("Subject: SMS Package Lab", mail);
        // The X-Unsent header marks the saved .eml as a message that has not yet been sent.
        Assert.Contains("X-Unsent: 1", mail);
        // The attachment name joins SMS Package and the package name with an underscore.
        Assert.Contains("SMS Package_Lab.smspkg", mail);
        // Removes only this test's output, because Dispose cleans only the per-test folder.
        Directory.Delete(sent, true);
    }

    [Fact]
    public void ReportListsEveryGroup()
    {
        SMSPackage package = manager.GetSMSPackage();
        package.Name = "Lab";
        SMSRule second;
        package.AddNewRule(out second);
        second.Plugin = manager.FindPluginVersion("PS1100", "PSA00-010-R10");
        // Builds a Scanner named after the package, whose ordered Settings describe it, with
        // entries such as Device Group 2 for each group.
        Scanner report = manager.GetSMSScannerDOM(package);
        Assert.Equal("Lab", report.Name);
        Assert.Contains(report.Settings, s => s.Key == "Device Group 2" && s.Value.StartsWith("PS1100 Presentation Scanner"));
        // Protocol entries use display text such as SNAPI rather than the lower-case Value
        // compared in SMSPackageTests.
        Assert.Contains(report.Settings, s => s.Key == "Management protocol" && s.Value == "SNAPI");
        // For this package, the last entry is expected to read Run as service.
        Assert.Equal("Run as service", report.Settings.Last().Value);
    }
}
