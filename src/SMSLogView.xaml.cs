/*
 * Edits the logging settings of one SMS package. The constructor that takes a package stores it,
 * points the XAML's loggingData ObjectDataProvider at it and sets the log-method radio buttons
 * from IsLogAllDevices. Choosing to log all devices turns EnableLogging on for every rule and
 * hides the per-device grid. Choosing individual devices shows the grid, where Select all and
 * Clear all set every rule's flag at once. Two help buttons show fixed text in a modal message
 * dialog.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using NGHelp;

namespace NGSMSView
{
    /// <summary>
    /// Interaction logic for SMSLogView.xaml
    /// </summary>
    public partial class SMSLogView : UserControl
    {
        /// <summary>
        /// Only the constructor that takes a package sets this; SetupLogging and SelectAllDevices
        /// (reached from the radio and Select all / Clear all handlers) dereference it.
        /// </summary>
        NGSolutionGlobals.SMSPackage sms_package_obj = null;
        System.Windows.Data.ObjectDataProvider loggingDataProvide;

        /// <summary>
        /// Default constructor, do not use this constructor!
        /// </summary>
        public SMSLogView()
        {
            this.InitializeComponent();
            // Runs on every construction path because the package constructor chains here first,
            // and it must follow InitializeComponent because it touches the radio buttons.
            UpdateGroupName();

        }

        /// <summary>
        /// The one you should use
        /// </summary>
        /// <param name="sms_package">SMS package object</param>
        public SMSLogView(NGSolutionGlobals.SMSPackage sms_package) :this()
        {
            // The package is stored before SetupLogging, which reads it; this() has already run
            // InitializeComponent, so the named controls and the loggingData resource exist.
            sms_package_obj = sms_package;
            SetupLogging();
        }


        /// <summary>
        /// Initializes all necessary datasource for device view
        /// </summary>
        public void SetupLogging()
        {
            // The provider is declared with IsInitialLoadEnabled="False" so nothing loads before a
            // package exists; here the package becomes its instance and Refresh loads it, since
            // InitialLoad does nothing while initial load is disabled.
            loggingDataProvide = (this.FindResource("loggingData") as System.Windows.Data.ObjectDataProvider);
            loggingDataProvide.ObjectInstance = sms_package_obj;
            loggingDataProvide.Refresh();
            
            
            // The radio choice and grid visibility mirror the package's log-all setting. Hidden
            // keeps the grid's layout space, unlike Collapsed, so the view does not resize when it
            // toggles.
            if (sms_package_obj.IsLogAllDevices())
            {
                grdPerDeviceList.Visibility = Visibility.Hidden;
                rdoLogAllDevices.IsChecked = true;
            }
            else
            {
                grdPerDeviceList.Visibility = Visibility.Visible;
                rdoLogIndividualDevice.IsChecked = true;
            }
 
        }

        /// <summary>
        /// WPF treats radio buttons that share a GroupName within one visual root as one group, so
        /// the instance's hash code is appended; two log views shown at once then keep separate
        /// choices instead of unchecking each other.
        /// </summary>
        private void UpdateGroupName()
        {
            var hashString = this.GetHashCode().ToString();
            rdoLogAllDevices.GroupName = "logingMethod" + hashString;
            rdoLogIndividualDevice.GroupName = "logingMethod" + hashString;

        }

        private void rdoButton_Checked(object sender, RoutedEventArgs e)
        {
            // Dispatch is by control name: only rdoLogAllDevices takes the first branch, and any
            // other RadioButton shows the grid. A sender that is not a RadioButton leaves
            // rdoButton null, and the throw from reading Name is caught below.
            RadioButton rdoButton = sender as RadioButton;
            // Any exception, such as one from SelectAllDevices when no package was given, is
            // caught and ignored, leaving the grid's visibility unchanged.
            try
            {
                if (rdoButton.Name == "rdoLogAllDevices")
                {
                   // Every rule gets EnableLogging set to true before the grid is hidden.
                   // Switching back to individual devices does not reset these flags, so they stay
                   // true until changed through the grid or Clear all.
                   SelectAllDevices(true);
                   grdPerDeviceList.Visibility = Visibility.Hidden;
                }
                else
                {
                    grdPerDeviceList.Visibility = Visibility.Visible;
                }

            }
            catch (Exception)
            {
                
            }
        }

        private void SelectAllDevices(bool selectAll)
        {
            // Writes the same value to each rule in Rules; an empty rule list leaves nothing to
            // do.
            foreach (NGSolutionGlobals.SMSRule rules in sms_package_obj.Rules)
            {
                    rules.EnableLogging = selectAll;
            }
 
        }

        /// <summary>
        /// Select all and Clear all only write the rules' flags; the radio choice and grid
        /// visibility stay as they are.
        /// </summary>
        private void btnSelectAll_Click(object sender, RoutedEventArgs e)
        {
           SelectAllDevices(true);
        }

        private void btnClearAll_Click(object sender, RoutedEventArgs e)
        {
            SelectAllDevices(false);
        }

        private void btnWhatisThisLocation_Click(object sender, RoutedEventArgs e)
        {
            // A two-element array, a short heading then the body text, passed as the parameters
            // for the SMS_HelpMessage dialog type.
            string[] ParamList = new string[] { "Target location", "The target location is the place (directory path) the log file is saved to on your target (production) PC. Note the target location excludes the name of the log file. For a Windows machine, by default, the target path would be as follows:" + Environment.NewLine + Environment.NewLine +
                                                              "    C:\\Program Files\\Pritatro Scanner\\SMS\\Download\\Logs" + Environment.NewLine + Environment.NewLine +
                                                              "For advanced users, this same path can also be entered as," + Environment.NewLine + Environment.NewLine +
                                                              "    %ProgramFiles%\\Pritatro Scanner\\SMS\\Download\\Logs" };

            NGDialogs.MessageDialog messageDialog = new NGDialogs.MessageDialog();
            messageDialog.SetMessageDialogType(NGSolutionGlobals.GlobalEnumerations.MessageDialogType.SMS_HelpMessage, ParamList);
            // The main window owns the dialog, which keeps it above that window; ShowDialog blocks
            // until the user closes it.
            messageDialog.Owner = NGApplicationManager.ApplicationManager.GetManager().MainWindowObject as Window;
            messageDialog.ShowDialog();

        } //btnWhatisThisLocation_Click

        private void btnWhatisThisMethod_Click(object sender, RoutedEventArgs e)
        {
            // Follows the target-location help's pattern, with the log-method text as the body.
            string[] ParamList = new string[] {"Log method", "Two log method options exist:" + Environment.NewLine + Environment.NewLine +
                                                              "1) Circular Log File (Default) - All events are alternately written between two log files. All information is written to one log file until it reaches its max size, then new information is written to a second log file. Once the second file reaches its max size, new information is again written to the first log file, over-writing its original content. The combined size of both log files equals the “Log File Size” set within the SMS Package. IMPORTANT - This log file option will result in only two log files in the windows folder, which never exceed the “Log File Size” set within the SMS Package." + Environment.NewLine + Environment.NewLine +
                                                              "2) Accumulating Log Files – All events for a given SMS Package are logged into one file that continued to grow until it reaches its max size, the “Log File Size” set within the SMS Package. Upon log file 1 hitting max size, another new log file is created. The process of generating new log files will continues over time. If a new SMS Package is placed within the SMS’ download folder, a new log file is started. IMPORTANT - This log file option will result in multiple log files accumulating within the windows folder." + Environment.NewLine + Environment.NewLine +
                                                              "Note all log files are time date stamped. A sample name would be “SMS_2012.05.09_13-29-58.log”. The naming convention is SMS_YYYY.MM.DD_HH-MM-SS with hours (HH) in 24 hour format." };
            
            NGDialogs.MessageDialog messageDialog = new NGDialogs.MessageDialog();
            messageDialog.SetMessageDialogType(NGSolutionGlobals.GlobalEnumerations.MessageDialogType.SMS_HelpMessage, ParamList);
            messageDialog.Owner = NGApplicationManager.ApplicationManager.GetManager().MainWindowObject as Window;
            messageDialog.ShowDialog();
        } //btnWhatisThisMethod_Click

    } //SMSLogView

}
