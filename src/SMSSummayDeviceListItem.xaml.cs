/*
 * Renders one rule as a row of the package summary and sends clicks on it back to the rule's
 * panel. The RulePanel constructor stores the panel and its RuleData and fills the row. Setup can
 * be called again to refresh the text after the rule changes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using NGSolutionGlobals;
using GlobalEnumerations = NGSolutionGlobals.GlobalEnumerations;

namespace NGSMSView
{
    public partial class SMSSummayDeviceListItem : UserControl
    {
        #region Instance Variables (2) 

        private RulePanel sms_rule_panel_ui;
        private SMSRule sms_rule_obj;

        #endregion Instance Variables 

        #region Constructors (2) 

        public SMSSummayDeviceListItem()
        {
            InitializeComponent();
        }

        public SMSSummayDeviceListItem( RulePanel sms_rule_panel )
            : this()
        {
            sms_rule_panel_ui = sms_rule_panel;
            sms_rule_obj = sms_rule_panel_ui.RuleData;
            Setup();
        }

        #endregion Constructors 

        #region Methods (3) 

        // Public Methods (1) 

        public void Setup()
        {
            spnConfigNameLabel.Inlines.Clear();
            spnConfigNameLabel.Inlines.Add(sms_rule_obj.DeviceName);
            txtblkPluginVersion.Text = sms_rule_obj.PluginFullname;
            txtblkCableConnection.Text = sms_rule_obj.ManagementProtocol.Caption;
            // When scanner configuration is enabled, shows only the file name of the configuration
            // source; otherwise shows the fixed "No Configuration" text.
            txtblkParameters.Text = sms_rule_obj.EnableConfigureScanner ? System.IO.Path.GetFileName(sms_rule_obj.ConfigFileSource) : "No Configuration";
            txtblkFirmware.Text = sms_rule_obj.EnableFirmwareDownload ? "Update Enabled" : "Update Disabled";
        }


        // Private Methods (2) 

        private void lviDevice_PreviewMouseDown ( object sender, MouseButtonEventArgs e )
        {
            btnDevice_Click( sender, e );
        }

        private void btnDevice_Click ( object sender, RoutedEventArgs e )
        {
            // The master view's wizard-start handler runs before the rule panel's own click
            // action.
            sms_rule_panel_ui.sms_master_view.smsSummaryLayOut_wizardStart();
            sms_rule_panel_ui.RuleClickAction();
        }

        #endregion Methods 
    }
}
