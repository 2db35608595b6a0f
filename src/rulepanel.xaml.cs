/*
 * Drives one device group's entry in the rule list: a header button, a collapsible list of steps,
 * an arrow marking the current step, and the editor page for that step. ShowUI is the path to
 * every page. It refuses to leave a parameters page whose checked file does not exist, then moves
 * the arrow, raises CategoryClick, clears the master view's shared editor holder and adds the page
 * for the step. The parameters and firmware pages are created on first use. BackNext maps the
 * current position to the neighbouring step, and rule events update the warning icon only after
 * the group has once been left.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using NGApplicationManager;
using NGSolutionGlobals;
using NGDialogs;

namespace NGSMSView
{
    public partial class RulePanel : UserControl
    {
        private int panel_index;
        private int rule_number;
        private SMSRule rule_data;
        private DeviceModelSelectView scanner_model_ui;
        private RuleConnection cable_connection_ui;
        /// <summary>
        /// Created on the first visit to the parameters step and reused afterwards;
        /// PopInvlidConfigFileMessage reads its check box.
        /// </summary>
        public RuleConfigFile parameters_ui;
        public SMSLoadFirmware firmaware_ui;
        private SMSNoPluginError sms_no_plugin_error_ui;
        public SMSMasterView sms_master_view;
        public delegate void ClickCategoryHandler(object sender, RuleCategoryArgs rparam);
        /// <summary>
        /// Raised with the chosen step number and this panel whenever the header or a step is
        /// opened.
        /// </summary>
        public event ClickCategoryHandler CategoryClick;
        /// <summary>
        /// SMS_PANEL is the starting value. NEXT_DEVICE is never assigned in this class, but
        /// BackNext handles it when going back.
        /// </summary>
        public enum Positions { SCANNER_MODEL, CABLE_CONNECTION, PARAMETERS, FIRMWARE, NEXT_DEVICE, SMS_PANEL }
        private Positions current_position;

        public Positions CurrentPosition
        {
            get { return current_position; }
            set { current_position = value; }
        }
        public SMSSummayDeviceListItem summary_list_item;
        /// <summary>
        /// IsOnceVisited turns true when the group is expanded or its state has been checked.
        /// IsOnceLeaved turns true when a visited group is collapsed, and from then on rule events
        /// refresh the warning icon.
        /// </summary>
        private bool IsOnceVisited;
        private bool IsOnceLeaved;

        public RulePanel()
        {
            InitializeComponent();
            // Clears every mark so that no step is shown as current before one is chosen.
            ResetPointerVisibility();
        }
        public RulePanel(SMSMasterView sms_master_view, SMSRule sms_rule_data, SMSPanel sms_panel)
            : this()
        {
            this.sms_master_view = sms_master_view;
            this.rule_data = sms_rule_data;
            // The model and connection pages are built here; the parameters and firmware pages
            // wait until ShowUI first needs them.
            scanner_model_ui = new DeviceModelSelectView(rule_data, this.sms_master_view.Sms_Package,sms_master_view,this);
            cable_connection_ui = new RuleConnection(rule_data);
            this.current_position = Positions.SMS_PANEL;
            this.summary_list_item = new SMSSummayDeviceListItem(this);
            sms_no_plugin_error_ui = new SMSNoPluginError();

            // These subscriptions let the header tooltip follow the plug-in name and the warning
            // icon follow the rule state.
            sms_rule_data.PluginNameChanged += new System.EventHandler(sms_rule_data_PluginNameChanged);
            sms_rule_data.RuleStateChanged += new System.EventHandler(sms_rule_data_RuleStateChanged);
            // The panel's link and item clicks decide whether the close button can be used; a
            // group can only be closed while the package holds more than one rule.
            sms_panel.MainLinkClick += new SMSPanel.ClickMainLinkHandler(GetSMSPanel_MainLinkClick);
            sms_panel.RuleItemClick += new SMSPanel.RuleItemClickHandler(GetSMSPanel_RuleItemClick);
            this.IsOnceVisited = false;
            this.IsOnceLeaved = false;
            btnRule.ToolTip = rule_data.PluginName;
        }

        void GetSMSPanel_RuleItemClick(object sender, RuleDataArgs rdata)
        {
            // Each rule item click re-checks the rule count: with 2 rules the close button is
            // enabled, with 1 it is disabled.
            if (sms_master_view.GetSMSPanel.Sms_Package.Rules.Count > 1)
            {
                btnCloseDeviceGroup.IsEnabled = true;
            }
            else
            {
                btnCloseDeviceGroup.IsEnabled = false;
            }
        }

        void GetSMSPanel_MainLinkClick(object sender, RuleCategoryArgs rparam)
        {
            // Link 1 enables the close button when there are at least two rules and leaves it as
            // it was otherwise; any other link disables it.
            if (rparam.LinkID() == 1)
            {
                if (sms_master_view.GetSMSPanel.Sms_Package.Rules.Count > 1)
                {
                    btnCloseDeviceGroup.IsEnabled = true;
                }
            }
            else
            {
                btnCloseDeviceGroup.IsEnabled = false;
            }
        }


        public RulePanel(SMSMasterView sms_master_view, SMSRule sms_rule_data, SMSPanel sms_panel, bool is_saved)
            : this(sms_master_view, sms_rule_data, sms_panel)
        {
            // This overload starts the group as already visited and left, so the warning icon is
            // set at once and follows every later rule event.
            this.IsOnceVisited = true;
            this.IsOnceLeaved = true;
            UpdatePluginState();
        }

        void sms_rule_data_RuleStateChanged(object sender, EventArgs e)
        {
            // Until the group has been left once, state changes do not touch the warning icon.
            if (IsOnceLeaved)
            {
                UpdatePluginState();
            }
        }
        private void UpdatePluginState()
        {
            // Any state other than VALID shows the warning icon. Every check also marks the group
            // as visited.
            if (rule_data.RuleState == GlobalEnumerations.SMSRuleStates.VALID)
            {
                imgInvalidDeviceWarning.Visibility = Visibility.Collapsed;
            }
            else
            {
                imgInvalidDeviceWarning.Visibility = Visibility.Visible;
            }
            IsOnceVisited = true;
        }
        void sms_rule_data_PluginNameChanged(object sender, EventArgs e)
        {
            btnRule.ToolTip = rule_data.PluginName;
            // The tooltip always follows the new name; the warning is refreshed only after the
            // group has been left.
            if (IsOnceLeaved)
            {
                UpdatePluginState();
            }
        }
        public SMSRule RuleData
        {
            get { return rule_data; }
            set { rule_data = value; }
        }
        /// <summary>
        /// Both this setter and the RuleIndex setter rebuild the header, although the header text
        /// uses only rule_number.
        /// </summary>
        public int RuleNumber
        {
            get { return rule_number; }
            set { rule_number = value; UpdateRuleHeader(); }
        }
        public int RuleIndex
        {
            get { return panel_index; }
            set { panel_index = value; UpdateRuleHeader(); }
        }
        public int PointerArrow
        {
            get
            {
                // Reads the marked step back from arrow visibility. The first visible arrow, in
                // the order title, name, model, connection, parameters, firmware, gives 0 to 5; -1
                // means no arrow is visible.
                for (int i = 0; i < 6; i++)
                    switch (i)
                    {
                        case 0:
                            if (arTitle.Visibility == Visibility.Visible)
                                return i;
                            break;
                        case 1:
                            if (arRName.Visibility == Visibility.Visible)
                                return i;
                            break;
                        case 2:
                            if (arRScannerModel.Visibility == Visibility.Visible)
                                return i;
                            break;
                        case 3:
                            if (arCableConnection.Visibility == Visibility.Visible)
                                return i;
                            break;
                        case 4:
                            if (arParameters.Visibility == Visibility.Visible)
                                return i;
                            break;
                        case 5:
                            if (arFirmware.Visibility == Visibility.Visible)
                                return i;
                            break;
                    }
                return -1;
            }
            set
            {
                // Setting clears every mark, then marks one step: its arrow shows, its label turns
                // bold and its button is disabled so it cannot be chosen again. Step 0 instead
                // shows the close button, and a value outside 0 to 5 leaves nothing marked.
                ResetPointerVisibility();
                switch (value)
                {
                    case 0:
                        arTitle.Visibility = Visibility.Visible;
                        btnCloseDeviceGroup.Visibility = Visibility.Visible;
                        break;
                    case 1:
                        arRName.Visibility = Visibility.Visible;
                        btnRuleName.IsEnabled = false;
                        lblRuleName.FontWeight = System.Windows.FontWeights.Bold;
                        break;
                    case 2:
                        arRScannerModel.Visibility = Visibility.Visible;
                        btnScannerModel.IsEnabled = false;
                        lblScannerModel.FontWeight = System.Windows.FontWeights.Bold;
                        break;
                    case 3:
                        arCableConnection.Visibility = Visibility.Visible;
                        btnCableConnection.IsEnabled = false;
                        lblCableConnection.FontWeight = System.Windows.FontWeights.Bold;
                        break;
                    case 4:
                        arParameters.Visibility = Visibility.Visible;
                        btnParameters.IsEnabled = false;
                        lblParameters.FontWeight = System.Windows.FontWeights.Bold;
                        break;
                    case 5:
                        arFirmware.Visibility = Visibility.Visible;
                        btnFirmware.IsEnabled = false;
                        lblFirmware.FontWeight = System.Windows.FontWeights.Bold;
                        break;
                }
            }
        }
        public void SetViewMode(bool is_expanded)
        {
            // Expanding only marks the group as visited. Collapsing a visited group refreshes the
            // warning and marks it as left. Collapsing a group never visited refreshes the warning
            // only while there is more than one rule.
            if (is_expanded)
            {
                this.IsOnceVisited = true;
            }
            else if (this.IsOnceVisited)
            {
                UpdatePluginState();
                this.IsOnceLeaved = true;
            }
            else if (sms_master_view.Sms_Package.Rules.Count > 1)
            {
                UpdatePluginState();
            }
            pnlSubContent.Visibility = is_expanded ? Visibility.Visible : Visibility.Collapsed;
        }
        private void UpdateRuleHeader()
        {
            // The title and the warning tooltip both use rule_number; for example, 3 gives "
            // Device Group 3".
            lblRuleTitle.Text = "  Device Group " + rule_number.ToString();
            imgInvalidDeviceWarning.ToolTip = "Device Group " + rule_number +
                " details are incomplete. Please enter required information: Firmware details and/or configuration file details.";
        }
        private void btnRule_Click(object sender, RoutedEventArgs e)
        {
            // Walks up a fixed chain of parents (StackPanel, StackPanel, Grid, SMSPanel) to reach
            // the owning panel, so a change to that layout breaks this handler.
            StackPanel sp1 = this.Parent as StackPanel;
            StackPanel sp2 = sp1.Parent as StackPanel;
            Grid g = sp2.Parent as Grid;
            SMSPanel smspanel = g.Parent as SMSPanel;
            // The group opens only when some group is selected and that group's parameters page
            // passes the file check.
            if (smspanel.SelectedRulePanel != null && smspanel.SelectedRulePanel.PopInvlidConfigFileMessage())
                RuleClickAction(); 
        }
        public void RuleClickAction()
        {
            // Expands the group and marks the header with CategoryClick 0. ShowUI(2) then raises
            // CategoryClick again with 2 and moves the arrow to the model step.
            SetViewMode(true);
            PointerArrow = 0;
            if (CategoryClick != null)
                CategoryClick(new object(), new RuleCategoryArgs(0, this));
            ShowUI(2);          
        }
        public bool PopInvlidConfigFileMessage()
        {
            // Returns false, after telling the user, only when this group is on its parameters
            // page, the box is ticked and the rule's file path does not exist. Every other case
            // passes, and callers take false as "stay where you are".
            if (parameters_ui != null && current_position == Positions.PARAMETERS)
            {
                if ((bool)parameters_ui.chkLoadParam.IsChecked && !File.Exists(rule_data.ConfigFileSource))
                {
                    MessageDialog messageDialog = new MessageDialog();
                    messageDialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.INVALID_CONFIG_FILE, null);
                    messageDialog.Owner = ApplicationManager.GetManager().MainWindowObject as Window;
                    messageDialog.ShowDialog();
                    return false;
                }
            }
            return true;
        }
        private void btnRuleName_Click(object sender, RoutedEventArgs e)
        {
            // The step number comes from the clicked button's Tag, so this handler serves any step
            // button whose Tag holds a number.
            int cat = Convert.ToInt32((sender as Button).Tag);
            ShowUI(cat);
        }
        public void ShowUI(int k)
        {
            if (PopInvlidConfigFileMessage() == false)
            {
                return;
            }
            PointerArrow = k;
            if (CategoryClick != null)
                CategoryClick(new object(), new RuleCategoryArgs(k, this));
            // The holder is shared by all groups, so clearing it removes whatever page any group
            // showed before.
            sms_master_view.ucSMSMasterView.gdParameterEditHolder.Children.Clear();
            // Setting PointerArrow hid the close button for steps other than 0. It comes back only
            // for an expanded group while more than one rule exists.
            if (pnlSubContent.Visibility == System.Windows.Visibility.Visible && sms_master_view.Sms_Package.Rules.Count > 1)
            {
                btnCloseDeviceGroup.Visibility = Visibility.Visible;
            }
            // PointerArrow reads back the step just set, so for 0 to 5 this switch sees k. Steps 0
            // and 1 add no page and leave the holder empty.
            switch (PointerArrow)
            {
                case 2:
                    sms_master_view.ucSMSMasterView.gdParameterEditHolder.Children.Add(scanner_model_ui);
                    current_position = Positions.SCANNER_MODEL;
                    break;
                case 3:
                    // Rebinding first makes the connection page show the rule's current values.
                    // Without a plug-in the error page is shown instead, but the position still
                    // moves.
                    cable_connection_ui.RefreshBinding();
                    if (rule_data.Plugin == null)
                    {
                        sms_master_view.ucSMSMasterView.gdParameterEditHolder.Children.Add(sms_no_plugin_error_ui);
                    }
                    else
                    {
                        sms_master_view.ucSMSMasterView.gdParameterEditHolder.Children.Add(cable_connection_ui);
                    }
                    current_position = Positions.CABLE_CONNECTION;
                    break;
                case 4:
                    if (rule_data.Plugin == null)
                    {
                        sms_master_view.ucSMSMasterView.gdParameterEditHolder.Children.Add(sms_no_plugin_error_ui);
                    }
                    else
                    {
                        // Built once and kept, so the check box and path stay in place when the
                        // user leaves the step and comes back.
                        if (parameters_ui == null) parameters_ui = new RuleConfigFile(rule_data);
                        sms_master_view.ucSMSMasterView.gdParameterEditHolder.Children.Add(parameters_ui);
                    }
                    current_position = Positions.PARAMETERS;
                    break;
                case 5:
                    // The position is set before the plug-in check, so the firmware step counts as
                    // reached even when only the error page is shown. A plug-in the catalogue no
                    // longer holds has no version list, and goes the same way.
                    current_position = Positions.FIRMWARE;
                    if (rule_data.Plugin == null || scanner_model_ui.SelectedScannerPlugin == null)
                    {
                        sms_master_view.ucSMSMasterView.gdParameterEditHolder.Children.Add(sms_no_plugin_error_ui);
                        return;
                    }
                    // The firmware page is built once, with the plug-in selected at that moment,
                    // and is reused on later visits.
                    if (firmaware_ui == null) firmaware_ui = new SMSLoadFirmware(rule_data, scanner_model_ui.SelectedScannerPlugin);
                    sms_master_view.ucSMSMasterView.gdParameterEditHolder.Children.Add(firmaware_ui);
                    break;
            }
        }
        /// <summary>
        /// Returns every step to unmarked: arrows hidden, labels at normal weight, step and header
        /// buttons enabled, and the close button hidden.
        /// </summary>
        private void ResetPointerVisibility()
        {
            arCableConnection.Visibility = Visibility.Hidden;
            arFirmware.Visibility = Visibility.Hidden;
            arRName.Visibility = Visibility.Hidden;
            arRScannerModel.Visibility = Visibility.Hidden;
            arTitle.Visibility = Visibility.Hidden;
            arParameters.Visibility = Visibility.Hidden;

            lblCableConnection.FontWeight = System.Windows.FontWeights.Normal;
            lblFirmware.FontWeight = System.Windows.FontWeights.Normal;
            lblRuleName.FontWeight = System.Windows.FontWeights.Normal;
            lblScannerModel.FontWeight = System.Windows.FontWeights.Normal;
            lblParameters.FontWeight = System.Windows.FontWeights.Normal;

            btnCableConnection.IsEnabled = true;
            btnFirmware.IsEnabled = true;
            btnRuleName.IsEnabled = true;
            btnScannerModel.IsEnabled = true;
            btnParameters.IsEnabled = true;
            btnRule.IsEnabled = true;
            btnCloseDeviceGroup.Visibility = Visibility.Hidden;
        }
        /// <summary>
        /// true means next and false means back, and both directions expand the group first. Pages
        /// are reached through ShowUI, so a failed file check leaves current_position as it was,
        /// and that is the value returned.
        /// </summary>
        public Positions BackNext(bool backNext)
        {
            SetViewMode(true);
            if (backNext == true)
            {
                switch (current_position)
                {
                    case Positions.SCANNER_MODEL:
                        ShowUI(3);
                        break;
                    case Positions.CABLE_CONNECTION:
                        ShowUI(4);
                        break;
                    case Positions.PARAMETERS:
                        ShowUI(5);
                        break;
                    case Positions.FIRMWARE:
                        // Next from the firmware step shows firmware again, the last page.
                        ShowUI(5);
                        break;
                    case Positions.SMS_PANEL:
                        ShowUI(2);
                        break;
                    default:
                        ShowUI(2);
                        break;
                }
            }
            else
            {
                switch (current_position)
                {
                    case Positions.CABLE_CONNECTION:
                        ShowUI(2);
                        break;
                    case Positions.PARAMETERS:
                        ShowUI(3);
                        break;
                    case Positions.FIRMWARE:
                        ShowUI(4);
                        break;
                    case Positions.SMS_PANEL:
                        ShowUI(2);
                        break;
                    // Back from the model step does nothing, as it is the first page.
                    case Positions.SCANNER_MODEL:
                        break;
                    case Positions.NEXT_DEVICE:
                        // Entered from the next group or from Add Device Group: the last page.
                        ShowUI(5);
                        break;
                    default:
                        ShowUI(2);
                        break;
                }
            }
            return current_position;
        }
        private void btnCloseDeviceGroup_Click(object sender, RoutedEventArgs e)
        {
            // Removing and adding groups are both handed to the master view, which owns the list
            // of rules.
            sms_master_view.DropRule_Click(this);
        }
        private void btnAddDeviceGroup_Click(object sender, RoutedEventArgs e)
        {
            sms_master_view.AddRule_Click();
        }
    }
    /// <summary>
    /// Carries the chosen step number, read with LinkID, and the panel that raised the event, read
    /// with RuleObject.
    /// </summary>
    public class RuleCategoryArgs : EventArgs
    {
        private int _rule_link;
        private object rule_obj;
        public RuleCategoryArgs(int rule_link, object rule_obj1)
        {
            _rule_link = rule_link;
            this.rule_obj = rule_obj1;
        }
        public int LinkID()
        {
            return _rule_link;
        }
        public object RuleObject()
        {
            return rule_obj;
        }
    }
}
