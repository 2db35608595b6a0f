/*
 * Code-behind for a user control where the events that trigger loading an SMS package are chosen:
 * date and time, power-up, starting SMS, plus a recurrence setting. The SMSRule it works on is
 * taken from DataContext each time the control loads. Unchecking a trigger box can be refused when
 * it would leave no trigger checked. Two help buttons show fixed explanatory text in modal
 * dialogs.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using NGSolutionGlobals;
using NGDialogs;
using NGApplicationManager;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
namespace NGSMSView
{
    public partial class EventTriggeringLoad : UserControl
    {
        private SMSRule rule;
        private SMSRule sms_rule_obj;
        private bool for_all_devices;
        private DateTime dateTime;

        public EventTriggeringLoad()
        {
            this.InitializeComponent();
            // Starts the picker at the current date and time so it is never empty when first
            // shown.
            this.datePicker1.SelectedDate = DateTime.Now;
        }

        /// <summary>
        /// Chains to the parameterless constructor, so the XAML components exist before the fields
        /// are set.
        /// </summary>
        public EventTriggeringLoad(SMSRule sms_rule, bool ForAllDeices)
          : this()
        {
            this.sms_rule_obj = sms_rule;
            this.for_all_devices = ForAllDeices;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire more than once for the same control; the block runs only when no
            // rule is cached yet or DataContext now holds a rule with a different Id.
            if (this.rule == null || this.rule.Id != (this.DataContext as SMSRule).Id)
            {
                this.rule = this.DataContext as SMSRule;
                // Subscribing inside the guard means a repeated Loaded for the same rule does not
                // attach another handler.
                this.timePicker.TimeChanged += new TimePicker.TimeChange(this.timePicker_TimeChanged);
            }
        }

        private void timePicker_TimeChanged(TimeSpan ts)
        {
            this.datePicker1.SelectedDate.Value.Add(ts);
        }

        private void btnWhatIsThis_Click(object sender, RoutedEventArgs e)
        {
            string[] optionalContent = new string[2]
            {
                "Reoccurrence",
                "Use this field to setup a reoccurring event to load an SMS package. For example to reload the same SMS package every 2 weeks, set this field to \"Every 2 weeks\". In this example the SMS package will be loaded on the same day of the week and time as specified in the \"Date and time\" trigger event boxes. The SMS package will continue to be reloaded every two weeks."
            };
            // Owning the dialog by the main window ties it to that window; ShowDialog then blocks
            // until the user closes it.
            MessageDialog messageDialog = new MessageDialog() { Owner = (ApplicationManager.GetManager().MainWindowObject as Window) };
            // The two-element array is the dialog's title and body text, and the dialog type
            // decides which buttons appear.
            messageDialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.MSG_NO_ACTION_OK_AND_CHK_BTN, optionalContent);
            messageDialog.ShowDialog();
        }

        private void chkBoxes_Unchecked(object sender, RoutedEventArgs e)
        {
            if (this.rule == null)
                return;
            // IsChecked is a nullable bool, so "== true" counts an indeterminate box as unchecked;
            // with only power-up checked the sum is 1 and the method returns.
            int checkedCount = (this.chkDateAndTime.IsChecked == true ? 1 : 0) + (this.chkPowerUp.IsChecked == true ? 1 : 0) + (this.chkStartSMS.IsChecked == true ? 1 : 0);
            string tag = this.chkStartSMS.Tag.ToString();
            // Carries on only when all three tags match the start-SMS box's tag and no box is
            // checked.
            if (this.chkStartSMS.Tag.ToString() != tag || this.chkPowerUp.Tag.ToString() != tag || (this.chkDateAndTime.Tag.ToString() != tag || checkedCount >= 1))
                return;
            MessageDialog messageDialog = new MessageDialog()
            {
                Owner = (ApplicationManager.GetManager().MainWindowObject as Window)
            };
            messageDialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.MSG_MUST_ENABLE_ONE_TRIGGER_EVENT, null);
            messageDialog.ShowDialog();
            // Re-checking the box that raised Unchecked undoes the user's change once the warning
            // is dismissed; this raises Checked, not Unchecked, so the handler is not re-entered.
            if (sender is CheckBox)
                (sender as CheckBox).IsChecked = true;
        }

        private void datePicker1_KeyDown(object sender, KeyEventArgs e)
        {
            // Marks every KeyDown that reaches this handler as handled, so no later handler on the
            // route acts on it.
            e.Handled = true;
        }

        private void btnWhatIsThisRunImmediately_Click(object sender, RoutedEventArgs e)
        {
            // Title and body text for the run-immediately help dialog, shown the same way as the
            // recurrence help.
            string[] optionalContent = new string[2]
            {
                "Run immediately",
                "Select this trigger option to load the SMS Package immediately upon its download and detection by the scanner management service."
            };
            MessageDialog messageDialog = new MessageDialog() { Owner = (ApplicationManager.GetManager().MainWindowObject as Window) };
            messageDialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.MSG_NO_ACTION_OK_AND_CHK_BTN, optionalContent);
            messageDialog.ShowDialog();
        }
    }
}
