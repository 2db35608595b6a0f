/*
 * Keeps every rule of an SMS package in step with the trigger settings edited in one shared view,
 * eventTriggeringLoad, whose DataContext is the package's all-device rule. Setup hooks the view's
 * checkboxes, date picker, recurrence list and hour and minute lists. Unless this control is
 * collapsed, each handler loops over the package's rules and writes the new value into each one.
 * RefreshFromPackage goes the other way, loading the all-device rule's values back into the
 * controls. The constructor that takes a package must be used, because the handlers read
 * sms_package_obj.
 */
using NGSolutionGlobals;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Windows.Controls;
using System.Windows.Controls.Primitives;



namespace NGSMSView
{
    /// <summary>
    /// Interaction logic for EventTriggereingAllContainer.xaml
    /// </summary>
    public partial class EventTriggereingAllContainer : UserControl
    {
        SMSPackage sms_package_obj;
        
        /// <summary>
        /// Cached from the package at construction and used as the source of recurrence entries
        /// when the view is refreshed.
        /// </summary>
        SMSRule sms_all_rule;
        public EventTriggereingAllContainer()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// Binds the load view to the package's all-device rule and wires the handlers that copy
        /// each edit to every rule.
        /// </summary>
        public EventTriggereingAllContainer(SMSPackage sms_package)
            : this()
        {
            sms_package_obj = sms_package;
            sms_all_rule = sms_package.AllDeviceRule;
            this.eventTriggeringLoad.DataContext = sms_package.AllDeviceRule;
            Setup();
        }

        void Setup()
        {
            // Checkboxes use Click, which fires on user toggles but not when RefreshFromPackage
            // assigns IsChecked; the date and list controls use selection-change events, which
            // fire in both cases.
            this.eventTriggeringLoad.chkDateAndTime.Click += new RoutedEventHandler(chkDateAndTime_Checked);
            this.eventTriggeringLoad.chkRunImmediately.Click += new RoutedEventHandler(chkRunImmediately_Checked);
            this.eventTriggeringLoad.chkStartSMS.Click += new RoutedEventHandler(chkStartSMS_Checked);
            this.eventTriggeringLoad.chkPowerUp.Click += new RoutedEventHandler(chkPowerUp_Checked);
            this.eventTriggeringLoad.datePicker1.SelectedDateChanged += new EventHandler<SelectionChangedEventArgs>(datePicker1_SelectedDateChanged);
            this.eventTriggeringLoad.cmbReOccurence.SelectionChanged += new SelectionChangedEventHandler(cmbReOccurence_SelectionChanged);
            this.eventTriggeringLoad.timePicker.cmbHours.SelectionChanged += new SelectionChangedEventHandler(cmbHours_SelectionChanged);
            this.eventTriggeringLoad.timePicker.cmbMinutes.SelectionChanged += new SelectionChangedEventHandler(cmbMinutes_SelectionChanged);
        }

        void cmbHours_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedItem is unboxed straight to int, so the hour list must hold boxed ints;
            // while this control is collapsed the rules are left unchanged.
            if (e.Source is ComboBox && (e.Source as ComboBox).SelectedItem != null)
            {
                if (this.Visibility != System.Windows.Visibility.Collapsed)
                {
                    foreach (SMSRule r in this.sms_package_obj.Rules)
                    {
                        r.OnDateTimeHours = (int)((e.Source as ComboBox).SelectedItem);
                    }
                }
            }
        }

        void cmbMinutes_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.Source is ComboBox && (e.Source as ComboBox).SelectedItem != null)
            {
                if (this.Visibility != System.Windows.Visibility.Collapsed)
                {
                    foreach (SMSRule r in this.sms_package_obj.Rules)
                    {
                        r.OnDateTimeMinutes = (int)((e.Source as ComboBox).SelectedItem);
                    }
                }
            }
        }

        void cmbReOccurence_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.Source is ComboBox && (e.Source as ComboBox).SelectedItem != null)
            {
                if (this.Visibility != System.Windows.Visibility.Collapsed)
                {
                    foreach (SMSRule r in this.sms_package_obj.Rules)
                    {
                        // Each rule gets the matching entry from its own RecurrentIntervals rather
                        // than the list's object, or null when its list has no entry with that
                        // Value.
                        r.RecurrentPattern = GetReferenceRecurrentParameter(r, (ParameterValue)(e.Source as ComboBox).SelectedItem);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first interval in the rule's GlobalData.RecurrentIntervals whose Value
        /// equals the source's Value, or null when none does; a null source throws as soon as the
        /// list has an entry.
        /// </summary>
        private ParameterValue GetReferenceRecurrentParameter(SMSRule rule, ParameterValue sourceParameter)
        {
            return (from s in rule.GlobalData.RecurrentIntervals
                    where s.Value == sourceParameter.Value
                    select s).FirstOrDefault();
        }

        public void RefreshFromPackage()
        {
            // Nothing is loaded while the package has no rules, and the values are read from the
            // all-device rule, not from the individual rules.
            if (this.sms_package_obj.Rules.Count > 0)
            {
                SMSRule r = this.sms_package_obj.AllDeviceRule;
                eventTriggeringLoad.chkDateAndTime.IsChecked = r.EventOnDateTime;
                eventTriggeringLoad.chkPowerUp.IsChecked = r.EventOnScannerConnect;
                eventTriggeringLoad.chkRunImmediately.IsChecked = r.EventOnPackageDownload;
                eventTriggeringLoad.chkStartSMS.IsChecked = r.EventOnServiceStart;
                // The recurrence list is only set when the date-time trigger is on; otherwise it
                // keeps its previous selection.
                if (r.EventOnDateTime)
                {
                    eventTriggeringLoad.cmbReOccurence.SelectedItem = this.GetReferenceRecurrentParameter(this.sms_all_rule, r.RecurrentPattern);
                }
                // These assignments raise the date and selection handlers above, so when this
                // control is not collapsed the loaded values are also written into every rule.
                eventTriggeringLoad.datePicker1.SelectedDate = r.OnDateTimeDate;
                eventTriggeringLoad.timePicker.cmbHours.SelectedValue = r.OnDateTimeHours;
                eventTriggeringLoad.timePicker.cmbMinutes.SelectedValue = r.OnDateTimeMinutes;
            }
        }

        void datePicker1_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.Source is Microsoft.Windows.Controls.DatePicker)
            {
                if (this.Visibility != System.Windows.Visibility.Collapsed)
                {
                    foreach (SMSRule r in this.sms_package_obj.Rules)
                    {
                        // A cleared date is skipped, so each rule keeps its previous date.
                        if((e.Source as Microsoft.Windows.Controls.DatePicker).SelectedDate!=null)
                            r.OnDateTimeDate = (e.Source as Microsoft.Windows.Controls.DatePicker).SelectedDate.Value;
                    }
                }
            }
        }
        

        void chkPowerUp_Checked(object sender, RoutedEventArgs e)
        {
            if (e.Source is CheckBox)
            {
                if (this.Visibility != System.Windows.Visibility.Collapsed)
                {
                    foreach (SMSRule r in this.sms_package_obj.Rules)
                    {
                        // IsChecked.Value assumes a two-state checkbox; an indeterminate null
                        // state would throw InvalidOperationException.
                        r.EventOnScannerConnect = (e.Source as CheckBox).IsChecked.Value;
                    }
                }
            }
        }

        void chkStartSMS_Checked(object sender, RoutedEventArgs e)
        {
            if (e.Source is CheckBox)
            {
                if (this.Visibility != System.Windows.Visibility.Collapsed)
                {
                    foreach (SMSRule r in this.sms_package_obj.Rules)
                    {
                        // Writes the service-start trigger into every rule; as above, a null
                        // IsChecked would throw.
                        r.EventOnServiceStart = (e.Source as CheckBox).IsChecked.Value;
                    }
                }
            }
        }

        void chkRunImmediately_Checked(object sender, RoutedEventArgs e)
        {
            if (e.Source is CheckBox)
            {
                if (this.Visibility != System.Windows.Visibility.Collapsed)
                {
                    foreach (SMSRule r in this.sms_package_obj.Rules)
                    {
                        // Writes the run-on-download flag into every rule; this is the same flag
                        // that the tab control's RefreshFromPackage copies from the package's
                        // global data.
                        r.EventOnPackageDownload = (e.Source as CheckBox).IsChecked.Value;
                    }
                }
            }
        }

        void chkDateAndTime_Checked(object sender, RoutedEventArgs e)
        {
            if (e.Source is CheckBox)
            {
                if( this.Visibility != System.Windows.Visibility.Collapsed)
                {
                    foreach (SMSRule r in this.sms_package_obj.Rules)
                    {
                        // Turning the date-time trigger on here does not reload the recurrence
                        // list, because RefreshFromPackage only sets that list when this flag is
                        // already true.
                        r.EventOnDateTime = (e.Source as CheckBox).IsChecked.Value;
                    }
                }
            }
        }

    }
}
