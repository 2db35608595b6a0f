/*
 * Shows the management communication protocol of a device group's rule by binding the rule to the
 * XAML data provider named conectionData. RefreshBinding lets the owning panel make those bindings
 * read the rule again, and the help button explains the protocol in a message dialog.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using NGApplicationManager;
using NGSolutionGlobals;
using NGDialogs;

namespace NGSMSView
{
    public partial class RuleConnection : UserControl
    {
        private SMSRule sms_rule;
        public RuleConnection()
        {
            InitializeComponent();
        }
        public RuleConnection(SMSRule sms_rule_data)
            : this()
        {
            sms_rule = sms_rule_data;
            ObjectDataProvider odp = FindResource("conectionData") as ObjectDataProvider;
            odp.ObjectInstance = sms_rule;
        }
        /// <summary>
        /// Setting ObjectInstance to null and then back to the same rule gives the provider two
        /// real changes, so bound controls fetch fresh values from the rule. RulePanel calls this
        /// each time the connection page is opened.
        /// </summary>
        public void RefreshBinding()
        {
            ObjectDataProvider odp = FindResource("conectionData") as ObjectDataProvider;
            odp.ObjectInstance = null;
            odp.ObjectInstance = sms_rule;
        }
        private void btnWhatIsThis_Click(object sender, RoutedEventArgs e)
        {
            string[] messageParam = new string[2];
            messageParam[0] = "Management communication protocol";
            messageParam[1] = "This communication protocol is used to manage your scanner. The fastest supported management communication protocol (programming mode) is shown at the top of the list. " +
                "Note, this management protocol can be different than the communication protocol used by the device while scanning and transmitting data to the host application." + System.Environment.NewLine +
                                                        System.Environment.NewLine + "For example, the management communication protocol for a DS9808 could be SNAPI while the scanning communication protocol could be OPOS.";
            MessageDialog messageDialog = new MessageDialog();
            messageDialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.WHAT_IS_THIS, messageParam);
            messageDialog.Owner = ApplicationManager.GetManager().MainWindowObject as Window;
            messageDialog.ShowDialog();
        }
    }
}
