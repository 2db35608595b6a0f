/*
 * Shows a read-only summary of an SMS package in a list view and lets the user jump back to the
 * page that edits each part. The SMSPanel constructor stores the panel and its package and calls
 * Update. Update copies the package's name, notes, version, logging and execution mode into the
 * text elements, builds the activation trigger line, and rebuilds the list so the panel's rule
 * rows sit between the fixed rows. Clicking a fixed row or its button raises
 * SMSSummaryListViewAction with the matching SMSPanel position, and the subscriber does the
 * navigation.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using NGApplicationManager;
using NGSolutionGlobals;
using NGDialogs;
using GlobalEnumerations = NGSolutionGlobals.GlobalEnumerations;

namespace NGSMSView
{
    public partial class SMSSummaryContentItem : UserControl
    {
        /// <summary>
        /// Raised with the SMSPanel position of the row's page: name and notes, logging or
        /// activation trigger.
        /// </summary>
        public event SMSSummaryListViewActions SMSSummaryListViewAction;
        public delegate void SMSSummaryListViewActions ( int ItemNumber );
        private SMSPackage sms_package_obj;
        private SMSPanel sms_panel_uc_obj;  //just reference

        public SMSSummaryContentItem ()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stores only the package and leaves the panel unset, but Update reads the panel's rule
        /// container, so the panel is needed before Update is called.
        /// </summary>
        public SMSSummaryContentItem ( SMSPackage sms_package )
            : this()
        {
            sms_package_obj = sms_package;
        }

        public SMSSummaryContentItem ( SMSPanel sms_panel_uc )
            : this()
        {
            sms_panel_uc_obj = sms_panel_uc;
            sms_package_obj = sms_panel_uc.Sms_Package;
            Update();
        }

        private Func<SMSRule, bool> ExecModeTest;

        private bool OnTime ( SMSRule rule )
        {
            return rule.EventOnDateTime;
        }

        private bool OnStart ( SMSRule rule )
        {
            return rule.EventOnServiceStart;
        }

        private bool OnConnect ( SMSRule rule )
        {
            return rule.EventOnScannerConnect;
        }

        private bool OnPackage ( SMSRule rule )
        {
            return rule.EventOnPackageDownload;
        }

        public void Update ()
        {
            spnConfigName.Inlines.Clear();
            spnConfigName.Inlines.Add( sms_package_obj.Name ) ;
            spnNotes.Inlines.Clear();
            spnNotes.Inlines.Add( sms_package_obj.Notes );
            spnVersion.Inlines.Clear();
            spnVersion.Inlines.Add( sms_package_obj.Version );
            tbkLoggingStatus.Text = sms_package_obj.EnableLogging ? "Enabled" : "Disabled";

            runExecutionMode.Text = sms_package_obj.ExecutionMode.Caption;

            spnAtivationTrigger.Inlines.Clear();
            // Trigger text is built only in service mode; in any other mode the span stays empty
            // after the Clear above.
            if (sms_package_obj.ExecutionMode.Value == "service")
            {
                // With global triggers every flag is read from the first rule. Each run gets its
                // text when its flag is set and an empty string otherwise, so a package with only
                // the start and connect flags shows "Trigger events: Start of Scanner Management
                // Service (SMS), Power up of scanner with cable attached,".
                if (sms_package_obj.IsGlobalTriggers())
                {
                    spnTriggerEvent.Text = "Trigger events:";
                    runOnConnect.Text = sms_package_obj.Rules.First().EventOnScannerConnect ? " Power up of scanner with cable attached," : "" ;
                    runOnStart.Text = sms_package_obj.Rules.First().EventOnServiceStart ? " Start of Scanner Management Service (SMS)," : "" ;
                    runOnPackage.Text = sms_package_obj.Rules.First().EventOnPackageDownload ? " Download of SMS package," : "" ;
                    runOnTime.Text = sms_package_obj.Rules.First().EventOnDateTime ? " On triggering time event" : "" ;
                    // Runs are appended in start, connect, package, time order, which is not the
                    // order in which they are assigned above.
                    spnAtivationTrigger.Inlines.Add(spnTriggerEvent);                                       
                    spnAtivationTrigger.Inlines.Add(runOnStart);
                    spnAtivationTrigger.Inlines.Add(runOnConnect);
                    spnAtivationTrigger.Inlines.Add(runOnPackage);
                    spnAtivationTrigger.Inlines.Add(runOnTime);                  
                }
                else
                {
                    // runOnConnect is reused here to carry the whole per-group message.
                    runOnConnect.Text = "Trigger events:  Custom setting per each device group";
                    spnAtivationTrigger.Inlines.Add(runOnConnect);
                }
            }

            #region RULES FORMAT CHANGE
            // Keeps the first two and the last two rows and drops everything between them, which
            // removes rule rows added by an earlier call. For example, with three rule rows the
            // list has seven items; indexes 0, 1, 5 and 6 are kept and the list shrinks to four.
            if (lvSummaryList.Items.Count > 2)
            {
                var name_notes_item = lvSummaryList.Items[0];
                var device_groups_item = lvSummaryList.Items[1];
                var logging_item = lvSummaryList.Items[lvSummaryList.Items.Count - 2];
                var trigger_item = lvSummaryList.Items[lvSummaryList.Items.Count - 1];

                lvSummaryList.Items.Clear();

                lvSummaryList.Items.Add(name_notes_item);
                lvSummaryList.Items.Add(device_groups_item);
                lvSummaryList.Items.Add(logging_item);
                lvSummaryList.Items.Add(trigger_item);
            }

            
            for (int i = 0; i < sms_panel_uc_obj.pnlRuleContainer.Children.Count; i++)
            {
                // Each child of the rule container is treated as a RulePanel. Its summary row is
                // refreshed with Setup and inserted after the second fixed row, so the rule rows
                // keep the container's order.
                SMSSummayDeviceListItem rule_summary_list_item = (sms_panel_uc_obj.pnlRuleContainer.Children[i] as RulePanel).summary_list_item;
                rule_summary_list_item.Setup();
                lvSummaryList.Items.Insert(i + 2, rule_summary_list_item);
            }
            #endregion
        }


        private void lviSmsNameNotes_PreviewMouseDown ( object sender, MouseButtonEventArgs e )
        {
            // A press anywhere on the row acts like a click on its button.
            btnChangeFileNameNotes_Click( sender, e );
        }

        private void btnChangeFileNameNotes_Click ( object sender, RoutedEventArgs e )
        {
            if ( SMSSummaryListViewAction != null )
                SMSSummaryListViewAction( (int)SMSPanel.Positions.NAMES_NOTES );
        }

        private void lviLogging_PreviewMouseDown ( object sender, MouseButtonEventArgs e )
        {
            btnLogging_Click( sender, e );
        }

        private void btnLogging_Click ( object sender, RoutedEventArgs e )
        {
            if ( SMSSummaryListViewAction != null )
                SMSSummaryListViewAction( (int)SMSPanel.Positions.LOGS );
        }

        private void lviActivationTrigger_PreviewMouseDown ( object sender, MouseButtonEventArgs e )
        {
            btnActivationTrigger_Click( sender, e );
        }

        private void btnActivationTrigger_Click ( object sender, RoutedEventArgs e )
        {
            if ( SMSSummaryListViewAction != null )
                SMSSummaryListViewAction( (int)SMSPanel.Positions.ACTIVATION_TRIGGER );
        }
    }
}
