using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace NGSolutionGlobals
{
    /// <summary>
    /// An SMS package: its name and notes, its device groups, logging and how the service on the
    /// target PC runs and when it loads the package.
    /// </summary>
    public class SMSPackage : INotifyPropertyChanged
    {
        private string name = "";
        private string notes = "";
        private string version = "";
        private bool enable_logging = true;
        private int log_file_size = 1024;
        private string log_location = "";
        private ParameterValue log_method;
        private ParameterValue execution_mode;
        private bool is_global_triggers_selected;
        private int next_rule_id = 1;

        public SMSPackage()
        {
            Filename = "";
            MaxRuleCount = 5;
            GlobalData = new GlobalData();
            Rules = new ObservableCollection<SMSRule>();
            LogMethods = new List<ParameterValue>
            {
                new ParameterValue("circular", "Circular log file"),
                new ParameterValue("accumulating", "Accumulating log files")
            };
            ExecutionModes = new List<ParameterValue>
            {
                new ParameterValue("service", "Run as service"),
                new ParameterValue("application", "Run as application")
            };
            log_method = LogMethods[0];
            execution_mode = ExecutionModes[0];
            AllDeviceRule = new SMSRule(0, GlobalData);
            AllDeviceRule.PropertyChanged += (s, e) =>
            {
                GlobalData.EventOnPackageDownload = AllDeviceRule.EventOnPackageDownload;
                CopyGlobalTriggers();
            };
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Name
        {
            get { return name; }
            set { Set(ref name, value ?? ""); }
        }

        public string Notes
        {
            get { return notes; }
            set { Set(ref notes, value ?? ""); }
        }

        public string Version
        {
            get { return version; }
            set { Set(ref version, value ?? ""); }
        }

        /// <summary>The file the package was last saved to or read from; "" while it has none.</summary>
        public string Filename { get; set; }

        public int MaxRuleCount { get; set; }
        public GlobalData GlobalData { get; private set; }
        public ObservableCollection<SMSRule> Rules { get; private set; }

        /// <summary>
        /// The trigger settings shown while all device groups share one set; while that is
        /// chosen, each change is copied to every group.
        /// </summary>
        public SMSRule AllDeviceRule { get; private set; }

        public bool IsGlobalTriggersSelected
        {
            get { return is_global_triggers_selected; }
            set
            {
                is_global_triggers_selected = value;
                CopyGlobalTriggers();
            }
        }

        public bool EnableLogging
        {
            get { return enable_logging; }
            set { Set(ref enable_logging, value); }
        }

        /// <summary>Size of the log, in kilobytes.</summary>
        public int LogFileSize
        {
            get { return log_file_size; }
            set { Set(ref log_file_size, value); }
        }

        /// <summary>Folder of the log on the target PC.</summary>
        public string LogLocation
        {
            get { return log_location; }
            set { Set(ref log_location, value ?? ""); }
        }

        public List<ParameterValue> LogMethods { get; private set; }

        public ParameterValue LogMethod
        {
            get { return log_method; }
            set { if (value != null) Set(ref log_method, value); }
        }

        public List<ParameterValue> ExecutionModes { get; private set; }

        /// <summary>"service" or "application". A combo box's null while its list is swapped keeps the choice.</summary>
        public ParameterValue ExecutionMode
        {
            get { return execution_mode; }
            set { if (value != null) Set(ref execution_mode, value); }
        }

        /// <summary>True when every device group is VALID.</summary>
        public bool IsComplete
        {
            get { return Rules.All(r => r.RuleState == GlobalEnumerations.SMSRuleStates.VALID); }
        }

        /// <summary>
        /// Adds a device group, unless the package already holds MaxRuleCount of them.
        /// </summary>
        public bool AddNewRule(out SMSRule rule)
        {
            rule = null;
            if (Rules.Count >= MaxRuleCount)
                return false;
            rule = new SMSRule(next_rule_id++, GlobalData);
            if (is_global_triggers_selected)
                rule.CopyTriggers(AllDeviceRule);
            Rules.Add(rule);
            NumberRules();
            return true;
        }

        public void RemoveRule(int id)
        {
            SMSRule rule = Rules.FirstOrDefault(r => r.Id == id);
            if (rule != null)
                Rules.Remove(rule);
            NumberRules();
        }

        /// <summary>True when all device groups have the same trigger settings.</summary>
        public bool IsGlobalTriggers()
        {
            return Rules.All(r => r.SameTriggers(Rules[0]));
        }

        /// <summary>True when every device group logs.</summary>
        public bool IsLogAllDevices()
        {
            return Rules.All(r => r.EnableLogging);
        }

        private void NumberRules()
        {
            for (int i = 0; i < Rules.Count; i++)
                Rules[i].DeviceName = "Device Group " + (i + 1);
        }

        private void CopyGlobalTriggers()
        {
            if (is_global_triggers_selected)
                foreach (SMSRule rule in Rules)
                    rule.CopyTriggers(AllDeviceRule);
        }

        private void Set<T>(ref T field, T value, [CallerMemberName] string property = null)
        {
            if (Equals(field, value))
                return;
            field = value;
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(property));
        }
    }
}
