/*
 * Feeds a tab control from an SMS package by pointing the tabDataProvider resource at the package.
 * It can also copy the package-wide run-on-download flag into the rule of the selected tab.
 */
using NGSolutionGlobals;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Controls.Primitives;

namespace NGSMSView
{
    /// <summary>
    /// Interaction logic for EventTiggeringTabControl.xaml
    /// </summary>
    public partial class EventTiggeringTabControl : UserControl
    {
        SMSPackage sms_package_obj;
        public EventTiggeringTabControl()
        {
            this.InitializeComponent();
        }
        public EventTiggeringTabControl(SMSPackage sms_package)
            : this()
        {
            sms_package_obj = sms_package;
            SetupUI();

        }

        public void RefreshFromPackage()
        {
            // Only the selected tab's rule is updated, and with nothing selected the call does
            // nothing; the selected item must be an SMSRule, or the cast yields null.
            if (this.tabctrlEventTriggerDevices.SelectedItem != null)
                (this.tabctrlEventTriggerDevices.SelectedItem as SMSRule).EventOnPackageDownload = sms_package_obj.GlobalData.EventOnPackageDownload;
        }
        private void SetupUI()
        {
            
            tabctrlEventTriggerDevices.Items.Clear();
            ObjectDataProvider src_data_provider = this.FindResource("tabDataProvider") as ObjectDataProvider;
            src_data_provider.ObjectInstance = sms_package_obj;
        }


    }
}
