/*
 * Holds one device group's settings as bindable properties and keeps a derived VALID or INCOMPLETE
 * state. Setters go through Set, which raises PropertyChanged only on a real change. The plugin,
 * parameters file and firmware setters then rerun UpdateRuleState, which raises RuleStateChanged
 * only when the state flips. Triggers can be compared and copied between rules, and a copied
 * recurrence is always taken from this rule's own GlobalData list.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;

namespace NGSolutionGlobals
{
    /// <summary>
    /// One device group of a package: the scanner plugin, how it is managed, what is loaded to it,
    /// whether it logs and what triggers the load.
    /// </summary>
    public class SMSRule : INotifyPropertyChanged
    {
        /// <summary>
        /// One shared instance stands for "no plugin" or "no protocol"; because ParameterValue
        /// compares by reference, repeated resets to it count as no change in Set.
        /// </summary>
        public static readonly ParameterValue NoProtocol = new ParameterValue("", "Not selected");

        private ScannerPlugInVersion plugin;
        private ParameterValue management_protocol = NoProtocol;
        private bool enable_configure_scanner;
        private string config_file_source = "";
        private bool enable_firmware_download;
        private bool enable_logging = true;
        private bool event_on_service_start = true;
        private bool event_on_scanner_connect;
        private bool event_on_package_download;
        private bool event_on_date_time;
        /// <summary>
        /// DateTime.Today is midnight of the current day, so with hours and minutes at 0 the
        /// default trigger time is midnight today.
        /// </summary>
        private DateTime on_date_time_date = DateTime.Today;
        private int on_date_time_hours;
        private int on_date_time_minutes;
        private ParameterValue recurrent_pattern;
        private string device_name = "";
        /// <summary>
        /// Starts INCOMPLETE, which is also what UpdateRuleState gives while no plugin is set, so
        /// the constructor need not run the check.
        /// </summary>
        private GlobalEnumerations.SMSRuleStates rule_state = GlobalEnumerations.SMSRuleStates.INCOMPLETE;

        public SMSRule(int id, GlobalData global_data)
        {
            Id = id;
            GlobalData = global_data;
            // Takes the first shared interval so RecurrentPattern is never null; SameTriggers and
            // CopyTriggers read its Value.
            recurrent_pattern = global_data.RecurrentIntervals[0];
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raised on every Plugin assignment, even of the same plugin, unlike RuleStateChanged,
        /// which fires only on a flip.
        /// </summary>
        public event EventHandler PluginNameChanged;
        public event EventHandler RuleStateChanged;

        public int Id { get; private set; }
        public GlobalData GlobalData { get; private set; }

        public string DeviceName
        {
            get { return device_name; }
            set { Set(ref device_name, value); }
        }

        /// <summary>
        /// The chosen plugin version. A new plugin brings its fastest protocol unless the current
        /// one is among its protocols.
        /// </summary>
        public ScannerPlugInVersion Plugin
        {
            get { return plugin; }
            // This setter skips Set and notifies on every assignment; it also notifies PluginName
            // and PluginFullname, which are derived from the plugin.
            set
            {
                plugin = value;
                // Keeps a protocol with the current Value if the new plugin lists one, else takes
                // its first protocol, else NoProtocol. E.g. current Value "b" with new protocols
                // [a, b] picks the new list's b entry; with [] it picks NoProtocol.
                ManagementProtocol = plugin == null ? NoProtocol
                    : plugin.Protocols.Find(p => p.Value == management_protocol.Value) ?? plugin.Protocols.FirstOrDefault() ?? NoProtocol;
                OnPropertyChanged();
                OnPropertyChanged("PluginName");
                OnPropertyChanged("PluginFullname");
                if (PluginNameChanged != null)
                    PluginNameChanged(this, EventArgs.Empty);
                // Runs last so the check sees the new plugin.
                UpdateRuleState();
            }
        }

        public string PluginName
        {
            get { return plugin == null ? "" : plugin.PluginName; }
        }

        public string PluginFullname
        {
            get { return plugin == null ? "No scanner model selected" : plugin.FullName + " (" + plugin.FirmwareDisplayName + ")"; }
        }

        /// <summary>
        /// Drops the plugin and what was chosen for it: parameters file and firmware.
        /// </summary>
        public void ResetPlugin()
        {
            EnableConfigureScanner = false;
            ConfigFileSource = "";
            EnableFirmwareDownload = false;
            // Whatever the intermediate states, this final step leaves the rule INCOMPLETE, since
            // a rule with no plugin is never VALID.
            Plugin = null;
        }

        /// <summary>
        /// A combo box writes null while its list is swapped; that keeps the choice.
        /// </summary>
        public ParameterValue ManagementProtocol
        {
            get { return management_protocol; }
            // Plugin always passes a non-null value here, so only outside writes can be dropped.
            set { if (value != null) Set(ref management_protocol, value); }
        }

        public bool EnableConfigureScanner
        {
            get { return enable_configure_scanner; }
            // Set runs first so UpdateRuleState reads the new value; the check also runs when
            // nothing changed, but then raises nothing.
            set { Set(ref enable_configure_scanner, value); UpdateRuleState(); }
        }

        public string ConfigFileSource
        {
            get { return config_file_source; }
            // Null is stored as "", for which File.Exists returns false, so configuring on with no
            // source keeps the rule INCOMPLETE.
            set { Set(ref config_file_source, value ?? ""); UpdateRuleState(); }
        }

        public bool EnableFirmwareDownload
        {
            get { return enable_firmware_download; }
            set { Set(ref enable_firmware_download, value); UpdateRuleState(); }
        }

        public bool EnableLogging
        {
            get { return enable_logging; }
            set { Set(ref enable_logging, value); }
        }

        public bool EventOnServiceStart
        {
            get { return event_on_service_start; }
            set { Set(ref event_on_service_start, value); }
        }

        public bool EventOnScannerConnect
        {
            get { return event_on_scanner_connect; }
            set { Set(ref event_on_scanner_connect, value); }
        }

        public bool EventOnPackageDownload
        {
            get { return event_on_package_download; }
            // On a package's AllDeviceRule, any property change also copies this value into the
            // shared GlobalData.
            set { Set(ref event_on_package_download, value); }
        }

        public bool EventOnDateTime
        {
            get { return event_on_date_time; }
            set { Set(ref event_on_date_time, value); }
        }

        public DateTime OnDateTimeDate
        {
            get { return on_date_time_date; }
            set { Set(ref on_date_time_date, value); }
        }

        /// <summary>
        /// No range is enforced; the value is stored as given.
        /// </summary>
        public int OnDateTimeHours
        {
            get { return on_date_time_hours; }
            set { Set(ref on_date_time_hours, value); }
        }

        public int OnDateTimeMinutes
        {
            get { return on_date_time_minutes; }
            set { Set(ref on_date_time_minutes, value); }
        }

        public ParameterValue RecurrentPattern
        {
            get { return recurrent_pattern; }
            set { if (value != null) Set(ref recurrent_pattern, value); }
        }

        /// <summary>
        /// VALID once a plugin is chosen and, where they are switched on, the parameters file
        /// exists and the plugin version has firmware to load.
        /// </summary>
        public GlobalEnumerations.SMSRuleStates RuleState
        {
            // Read-only; it changes only through UpdateRuleState.
            get { return rule_state; }
        }

        /// <summary>
        /// True when both rules have the same trigger settings.
        /// </summary>
        public bool SameTriggers(SMSRule other)
        {
            // Recurrence is compared by Value, not instance, so rules holding entries from
            // different GlobalData lists can still match; other must not be null.
            return EventOnServiceStart == other.EventOnServiceStart && EventOnScannerConnect == other.EventOnScannerConnect
                && EventOnPackageDownload == other.EventOnPackageDownload && EventOnDateTime == other.EventOnDateTime
                && OnDateTimeDate == other.OnDateTimeDate && OnDateTimeHours == other.OnDateTimeHours
                && OnDateTimeMinutes == other.OnDateTimeMinutes && RecurrentPattern.Value == other.RecurrentPattern.Value;
        }

        public void CopyTriggers(SMSRule source)
        {
            // Each setter runs, so only fields that really change raise PropertyChanged; plugin,
            // parameters and logging are left alone.
            EventOnServiceStart = source.EventOnServiceStart;
            EventOnScannerConnect = source.EventOnScannerConnect;
            EventOnPackageDownload = source.EventOnPackageDownload;
            EventOnDateTime = source.EventOnDateTime;
            OnDateTimeDate = source.OnDateTimeDate;
            OnDateTimeHours = source.OnDateTimeHours;
            OnDateTimeMinutes = source.OnDateTimeMinutes;
            // Looks up the Value in this rule's own list, falling back to its first entry, so the
            // rule never holds the source's instance; an unknown Value becomes the first interval.
            RecurrentPattern = GlobalData.FindRecurrentInterval(source.RecurrentPattern.Value);
        }

        private void UpdateRuleState()
        {
            // E.g. an available plugin with configuring on and source "" fails File.Exists, so the
            // rule is INCOMPLETE. The file and IsAvailable are read only when this runs, so later
            // changes to them go unseen until a setter reruns it.
            bool valid = plugin != null && plugin.IsAvailable
                && (!enable_configure_scanner || File.Exists(config_file_source))
                && (!enable_firmware_download || plugin.FilePaths.ContainsKey(GlobalEnumerations.ScannerPluginFileTypes.FIRMWARE));
            GlobalEnumerations.SMSRuleStates state = valid ? GlobalEnumerations.SMSRuleStates.VALID : GlobalEnumerations.SMSRuleStates.INCOMPLETE;
            if (state == rule_state)
                return;
            rule_state = state;
            // PropertyChanged for RuleState is raised before RuleStateChanged.
            OnPropertyChanged("RuleState");
            if (RuleStateChanged != null)
                RuleStateChanged(this, EventArgs.Empty);
        }

        private void Set<T>(ref T field, T value, [CallerMemberName] string name = null)
        {
            // ParameterValue does not override Equals, so for it this is a reference check.
            if (Equals(field, value))
                return;
            field = value;
            OnPropertyChanged(name);
        }

        private void OnPropertyChanged([CallerMemberName] string name = null)
        {
            // The name is the caller's property unless one is passed, as Plugin does for its
            // derived names.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
    }
}
