/*
 * Hosts the activation-trigger settings for one SMS package and switches between a trigger
 * container for all devices and a tab control for each device group. The package-taking
 * constructor creates both children over the same package and places them in one grid. The radio
 * handlers show one child at a time and write the choice into the package's
 * IsGlobalTriggersSelected flag. Choosing the application operation mode locks the view to the
 * all-devices container with only the start-of-SMS trigger, and choosing any other mode lifts that
 * lock. The children exist only after the package-taking constructor has run, and the handlers use
 * them.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using NGSolutionGlobals;
using NGDialogs;
using NGApplicationManager;

namespace NGSMSView
{
    public partial class SMSActivationTriggerView : UserControl
    {
        /// <summary>
        /// The package being edited; the child views, the data provider and every handler read or
        /// write this one object.
        /// </summary>
        NGSolutionGlobals.SMSPackage sms_pacjage_obj = null;
        /// <summary>
        /// Trigger container that is made visible when All devices is checked.
        /// </summary>
        EventTriggereingAllContainer etac = null;
        /// <summary>
        /// Tab control that is made visible when Each device is checked.
        /// </summary>
        EventTiggeringTabControl ettc = null;
        public SMSActivationTriggerView()
        {
            InitializeComponent();
            // Runs after InitializeComponent because the radio buttons must exist before their
            // group names can be set.
            UpdateGroupName();
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the XAML is loaded and the group names
        /// are set before Setup adds children and checks a radio.
        /// </summary>
        public SMSActivationTriggerView(NGSolutionGlobals.SMSPackage sms_package):this()
        {
            sms_pacjage_obj = sms_package;
            Setup();
        }

        private void Setup()
        {
            etac = new EventTriggereingAllContainer(sms_pacjage_obj);
            ettc = new EventTiggeringTabControl(sms_pacjage_obj);
            // Both children stay in the same grid for the life of the view; switching modes only
            // changes their Visibility, so neither is rebuilt.
            grdTriggeringLoadHolder.Children.Add(ettc);
            grdTriggeringLoadHolder.Children.Add(etac);
            // FindResource throws when no resource has this key; pointing the provider at the
            // package lets XAML bindings that go through it read and write this package.
            ObjectDataProvider activeTriggerDataProvider = FindResource("activeTriggerDataProvider") as ObjectDataProvider;
            activeTriggerDataProvider.ObjectInstance = sms_pacjage_obj;

            // The initial radio and the package flag both follow IsGlobalTriggers, so the view
            // opens agreeing with what the package already holds.
            if (sms_pacjage_obj.IsGlobalTriggers())
            {
                radioAllDevice.IsChecked = true;
                sms_pacjage_obj.IsGlobalTriggersSelected = true;
            }
            else
            {
                radioEachDevice.IsChecked = true;
                sms_pacjage_obj.IsGlobalTriggersSelected = false;
            }
        }

        void UpdateGroupName()
        {
            // The group name is built per instance from the hash code, so two of these views in
            // one window keep separate radio groups instead of unchecking each other.
            string hasid = this.GetHashCode().ToString();
            radioAllDevice.GroupName = "deviceSelect" + hasid;
            radioEachDevice.GroupName = "deviceSelect" + hasid;
        }
        private void radioAllDevice_Checked(object sender, RoutedEventArgs e)
        {
            // Hidden, unlike Collapsed, keeps the tab control's layout space while it is not
            // shown.
            ettc.Visibility = System.Windows.Visibility.Hidden;
            etac.Visibility = System.Windows.Visibility.Visible;
           sms_pacjage_obj.IsGlobalTriggersSelected = true;
           // Refreshes only after the flag is set, so the container reloads from the package in
           // its global state.
           etac.RefreshFromPackage();
        }

        private void radioEachDevice_Checked(object sender, RoutedEventArgs e)
        {
            ettc.Visibility = System.Windows.Visibility.Visible;
            etac.Visibility = System.Windows.Visibility.Hidden;
          
          
            sms_pacjage_obj.IsGlobalTriggersSelected = false;
            // Refreshes only after the flag is cleared, so the tabs reload from the package in
            // their per-group state.
            ettc.RefreshFromPackage();
        }

        private void cmbOperationMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cmb = sender as ComboBox;
            // SelectedItem is cast directly, so the combo box items must be ParameterValue
            // objects.
            ParameterValue paramValue = (ParameterValue)cmb.SelectedItem;

            // Example: picking the value "application" calls SetEnableState(true), which clears
            // the date-and-time, power-up and run-immediately boxes, forces start-of-SMS on,
            // selects All devices and disables Each device; any other value calls
            // SetEnableState(false) to lift those limits.
            if (paramValue.Value == "application")
            {
                SetEnableState(true);
                radioEachDevice.ToolTip = "To select “Each device group has its own settings”, change “SMS Operation Mode” to “Run as service”";
                // Reloads the all-devices container after SetEnableState has forced that mode.
                etac.RefreshFromPackage();
            }
            else
            {
                radioEachDevice.ToolTip = null;
                SetEnableState(false);
            }
        }

        /// <summary>
        /// Applies the application-mode limits when status is true and lifts them when it is false.
        /// </summary>
        private void SetEnableState(bool status)
        {
            if (status)
            {
                // Start-of-SMS stays checked and cannot be clicked off, yet still looks enabled,
                // since IsHitTestVisible only blocks the mouse. It is checked first, so clearing
                // the others never leaves no trigger checked.
                etac.eventTriggeringLoad.chkStartSMS.IsChecked = true;
                etac.eventTriggeringLoad.chkStartSMS.IsHitTestVisible = false;

                etac.eventTriggeringLoad.chkDateAndTime.IsChecked = false;
                etac.eventTriggeringLoad.chkDateAndTime.IsEnabled = false;
                etac.eventTriggeringLoad.chkDateAndTime.ToolTip = "To enable this trigger option, change “SMS Operation Mode” to “Run as service”";

                etac.eventTriggeringLoad.chkPowerUp.IsChecked = false;
                etac.eventTriggeringLoad.chkPowerUp.IsEnabled = false;
                etac.eventTriggeringLoad.chkPowerUp.ToolTip = "To enable this trigger option, change “SMS Operation Mode” to “Run as service”";

                etac.eventTriggeringLoad.chkRunImmediately.IsChecked = false;
                etac.eventTriggeringLoad.chkRunImmediately.IsEnabled = false;
                etac.eventTriggeringLoad.chkRunImmediately.ToolTip = "To enable this trigger option, change “SMS Operation Mode” to “Run as service";

                // All devices is checked before Each device is disabled, so the view cannot be
                // left on a per-group setup that the user can no longer select.
                radioAllDevice.IsChecked = true;
                radioEachDevice.IsEnabled = false;

            }
            else
            {
                // Lifting the limits only restores the ability to choose: the boxes cleared above
                // stay cleared and All devices stays selected until the user changes them.
                etac.IsEnabled = true;
                radioEachDevice.IsEnabled = true;
                etac.eventTriggeringLoad.chkDateAndTime.IsEnabled = true;

                etac.eventTriggeringLoad.chkPowerUp.IsEnabled = true;

                etac.eventTriggeringLoad.chkRunImmediately.IsEnabled = true;

                etac.eventTriggeringLoad.chkStartSMS.IsEnabled = true;
                // Hit testing comes back here, so start-of-SMS can be unchecked again.
                etac.eventTriggeringLoad.chkStartSMS.IsHitTestVisible = true;

                etac.eventTriggeringLoad.chkDateAndTime.ToolTip = null;

                etac.eventTriggeringLoad.chkPowerUp.ToolTip = null;

                etac.eventTriggeringLoad.chkRunImmediately.ToolTip = null;
            }
        }

        private void btnWhatIsThis_Click(object sender, RoutedEventArgs e)
        {
            // The first element is the dialog title and the second is the body text.
            string[] messageParam = {"SMS operation mode",
                  "This setting determines if the Scanner Management Service will operate as a service or an application." + 
                  Environment.NewLine+Environment.NewLine +
                  "Select “Run as service” to have the Scanner Management Service (SMS) run continuously as a Windows background service monitoring scanners and the Download folder on the target PC for any activity that triggers a package load. " +
                  "In this mode, the SMS agent automates the process of loading an SMS Package to your scanner. Once the SMS Package is on the target PC in the download folder, " +
                  "the SMS agent will review the SMS Package content and automatically program the scanner appropriately. Using your " +
                  "SMS Package, the SMS agent programs your scanner without any console / application initiating command. Asset information can " + 
                  "be accessed real time using Windows Management Instrumentation (WMI)." + 
                  Environment.NewLine+Environment.NewLine +
                  "Select “Run as application” to have the SMS only available and running when it has been manually launched. The SMS agent can be launched " +
                  "by a 3rd party application or console initiated command. Upon being invoked, the SMS agent checks the download folder on the target " +
                  "PC for the existence of a new SMS package and processes that package. Typically, a customer will first use their 3rd party network " +
                  "management tool to copy an SMS package into the target PC’s download folder and then invoke the SMS agent to process that package. Upon " +
                  "completion of task(s) outlined in the SMS Package, the SMS agent will terminate operation and release the USB scanner device. Asset " +
                  "information can be accessed non-real time from the log file (which must be enabled in the SMS Package) and compiled through parsing. " + 
                  "In application mode, the SMS agent can be used alongside but at a different time than a 3rd party application or driver such as a non-Pritatro " +
                  "OPOS scanner driver. To initially put the SMS into run as an application mode, download an SMS Package with its SMS operation mode (programmable " +
                  "on 123Scan2’s Activation trigger screen) set to run as an application. Then to launch the SMS agent use the following script, " +
                  "“Start SMS Agent.vbs”, which is located in “<%ProgramFiles%>\\Pritatro Scanner\\SMS”. Alternatively, from a command line type the following: net " +
                  "start “Pritatro SMS”." + Environment.NewLine+Environment.NewLine +
                  "NOTE if “Run as application” is selected, certain trigger events (Start of Scanner Management Service, Initial download of SMS package, and Date and time) are not available for selection." };
            MessageDialog messageDialog = new MessageDialog();
            messageDialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.NGRECTANGULARMESSAGEDIALOG, messageParam);
            // The main window owns the modal dialog, and ShowDialog blocks until the dialog
            // closes.
            messageDialog.Owner = ApplicationManager.GetManager().MainWindowObject as Window ;
            messageDialog.ShowDialog();
        }
    }
}
