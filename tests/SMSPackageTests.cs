/*
 * Checks the rules that SMSPackage and SMSRule keep themselves: the cap on device groups and their
 * numbering, removal by id, how a rule's state follows its plug-in, configuration file and
 * firmware option, how a new plug-in sets the management protocol, and how the all-device rule
 * spreads triggers to the groups. Plug-in versions come from the manager's catalogue through
 * Version. Packages built with new SMSPackage() start with no groups, unlike those from
 * GetSMSPackage.
 */
using System;
using System.IO;
using NGApplicationManager;
using NGSolutionGlobals;
using Xunit;

public class SMSPackageTests
{
    /// <summary>
    /// Passing true picks plug-in HI2200, whose R02 version lets firmware download stay valid
    /// below, and false picks HI3300; the firmware string then selects the version.
    /// </summary>
    private static ScannerPlugInVersion Version(string firmware, bool with_firmware_file)
    {
        return ApplicationManager.GetManager().FindPluginVersion(with_firmware_file ? "HI2200" : "HI3300", firmware);
    }

    [Fact]
    public void AddNewRuleStopsAtMaxRuleCountAndNumbersGroups()
    {
        SMSPackage package = ApplicationManager.GetManager().GetSMSPackage();
        SMSRule rule;
        // The manager's package starts with one group, so four more calls succeed before the count
        // reaches MaxRuleCount, 5.
        while (package.Rules.Count < package.MaxRuleCount)
            Assert.True(package.AddNewRule(out rule));
        // A sixth group is refused: AddNewRule returns false, sets rule to null and leaves the
        // count unchanged.
        Assert.False(package.AddNewRule(out rule));
        Assert.Null(rule);
        Assert.Equal(5, package.Rules.Count);
        // Groups are named by their 1-based position.
        Assert.Equal("Device Group 5", package.Rules[4].DeviceName);
    }

    [Fact]
    public void RemoveRuleRemovesOnlyThatIdAndRenumbers()
    {
        SMSPackage package = new SMSPackage();
        SMSRule first, second, third;
        package.AddNewRule(out first);
        package.AddNewRule(out second);
        package.AddNewRule(out third);
        package.RemoveRule(second.Id);
        Assert.Equal(new[] { first, third }, package.Rules);
        // Third moves from position 3 to position 2 and is renamed to match.
        Assert.Equal("Device Group 2", third.DeviceName);
        package.RemoveRule(999);
        Assert.Equal(2, package.Rules.Count);
    }

    [Fact]
    public void RuleStateFollowsPluginConfigurationAndFirmware()
    {
        SMSPackage package = new SMSPackage();
        SMSRule rule;
        package.AddNewRule(out rule);
        int state_changes = 0, name_changes = 0;
        rule.RuleStateChanged += (s, e) => state_changes++;
        rule.PluginNameChanged += (s, e) => name_changes++;
        Assert.False(package.IsComplete);

        // Setting a plug-in makes the rule VALID, completes the package and raises
        // PluginNameChanged once.
        rule.Plugin = Version("HRC00-002-R05", false);
        Assert.Equal(GlobalEnumerations.SMSRuleStates.VALID, rule.RuleState);
        Assert.True(package.IsComplete);
        Assert.Equal(1, name_changes);

        // Firmware download with HI3300's version makes the rule invalid; HI2200's R02 makes it
        // valid again.
        rule.EnableFirmwareDownload = true;
        Assert.NotEqual(GlobalEnumerations.SMSRuleStates.VALID, rule.RuleState);
        rule.Plugin = Version("HAB00-001-R02", true);
        Assert.Equal(GlobalEnumerations.SMSRuleStates.VALID, rule.RuleState);

        // Configuring the scanner leaves the package incomplete until ConfigFileSource names an
        // existing file.
        rule.EnableConfigureScanner = true;
        Assert.False(package.IsComplete);
        string file = Path.GetTempFileName();
        rule.ConfigFileSource = file;
        Assert.True(package.IsComplete);
        File.Delete(file);
        // There are five state changes: valid with the first plug-in, invalid with firmware
        // download, valid with R02, invalid with configure-scanner on, and valid once the file is
        // set.
        Assert.Equal(5, state_changes);

        // ResetPlugin clears the plug-in, both options and the protocol, and raises one more state
        // change.
        rule.ResetPlugin();
        Assert.Null(rule.Plugin);
        Assert.False(rule.EnableConfigureScanner || rule.EnableFirmwareDownload);
        Assert.Equal(SMSRule.NoProtocol, rule.ManagementProtocol);
        Assert.Equal(6, state_changes);
    }

    [Fact]
    public void PluginBringsItsFastestProtocolUnlessTheChosenOneFits()
    {
        SMSRule rule = new SMSRule(1, new GlobalData());
        // A plug-in set on a rule that has no protocol brings snapi for R01.
        rule.Plugin = Version("HAB00-001-R01", true);
        Assert.Equal("snapi", rule.ManagementProtocol.Value);
        rule.ManagementProtocol = rule.Plugin.Protocols[1];
        // The chosen hidkb is kept when the rule moves to R02 and then to HRC00.
        rule.Plugin = Version("HAB00-001-R02", true);
        Assert.Equal("hidkb", rule.ManagementProtocol.Value);
        rule.Plugin = Version("HRC00-002-R05", false);
        Assert.Equal("hidkb", rule.ManagementProtocol.Value);
        rule.ManagementProtocol = rule.Plugin.Protocols[0];
        // After HRC00's first protocol is chosen, moving back to R02 gives snapi.
        rule.Plugin = Version("HAB00-001-R02", true);
        Assert.Equal("snapi", rule.ManagementProtocol.Value);
        // Setting null leaves snapi in place.
        rule.ManagementProtocol = null;
        Assert.Equal("snapi", rule.ManagementProtocol.Value);
    }

    [Fact]
    public void GlobalTriggersAndLoggingOfAllDevices()
    {
        SMSPackage package = new SMSPackage();
        SMSRule first, second;
        package.AddNewRule(out first);
        package.AddNewRule(out second);
        // Groups added with default triggers match each other, and logging is on in each of them.
        Assert.True(package.IsGlobalTriggers());
        Assert.True(package.IsLogAllDevices());

        second.OnDateTimeMinutes = 30;
        Assert.False(package.IsGlobalTriggers());
        second.EnableLogging = false;
        Assert.False(package.IsLogAllDevices());

        package.AllDeviceRule.EventOnDateTime = true;
        Assert.False(first.EventOnDateTime);
        package.IsGlobalTriggersSelected = true;
        Assert.True(package.IsGlobalTriggers());
        package.AllDeviceRule.RecurrentPattern = package.GlobalData.RecurrentIntervals[2];
        Assert.All(package.Rules, r => Assert.Equal("weekly", r.RecurrentPattern.Value));
        Assert.All(package.Rules, r => Assert.True(r.EventOnDateTime));
        SMSRule third;
        package.AddNewRule(out third);
        Assert.True(package.IsGlobalTriggers());

        package.AllDeviceRule.EventOnPackageDownload = true;
        Assert.True(package.GlobalData.EventOnPackageDownload);
    }
}
