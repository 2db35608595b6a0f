/*
 * Drives the left-hand navigation of an SMS package editor: a column of category buttons with
 * selection arrows, plus one RulePanel per package rule stacked in pnlRuleContainer. Category
 * clicks and Back/Next presses go through ShowUI and BackNext, which swap the matching editor view
 * into the master view's parameter holder, move the arrow, and track the user's place in
 * current_position and selected_rulePanel. Next runs Names and Notes, each rule panel's own pages
 * in list order, Add Device Group, Logs, Activation Trigger, then Load/Print; Back runs the
 * reverse. Adding or removing a rule also updates the add-device enable state and the drop-rule
 * menu, and renumbers the panels so each RuleIndex stays unique. Events pass category clicks, rule
 * clicks and plugin changes to the owner.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using NGSolutionGlobals;
using System.Windows.Threading;
using System.Windows.Controls.Primitives;

namespace NGSMSView
{
    /// <summary>
    /// sms panel: selection arrow table, device list, activation,launch,logs,print, Add/Remove rules
    /// </summary>
    public partial class SMSPanel : UserControl
    {
        /// <summary>
        /// Raised at the end of ShowUI with the category number and a null rule object.
        /// </summary>
        public delegate void ClickMainLinkHandler(object sender, RuleCategoryArgs rparam);
        /// <summary>
        /// Raised when a rule panel is clicked or a rule is added; RuleDataArgs carries the panel's
        /// RuleIndex and a link id.
        /// </summary>
        public delegate void RuleItemClickHandler(object sender, RuleDataArgs rdata);
        /// <summary>
        /// RemoveRule passes REMOVE with the dropped rule's plugin; FirePluginChangeEvent passes
        /// whatever its caller gives.
        /// </summary>
        public delegate void SelectedPluginsChangedDelegate(PluginActions Action, ScannerPlugInVersion ChangedPlugin);

        // Events
#pragma warning disable 169 // IGNORE COPILER WARNING
        public event ClickMainLinkHandler MainLinkClick;
#pragma warning restore 169 // INCLUDE COMPILER WARNING

#pragma warning disable 169 // IGNORE COPILER WARNING
        public event RuleItemClickHandler RuleItemClick;
#pragma warning restore 169 // INCLUDE COMPILER WARNING

        /// <summary>
        /// Package being edited; the sub-views built in the constructor and the add/remove limit
        /// checks all read from it.
        /// </summary>
        NGSolutionGlobals.SMSPackage sms_package;

        /// <summary>
        /// Editor views are built once in the constructor and only swapped in and out of the
        /// parameter holder by ShowUI, so each keeps its state between visits.
        /// </summary>
        SMSRuleData names_notes_ui;
        System.Windows.UIElement device_ui;
        SMSLogView log_file;
        System.Windows.UIElement activation_trigger_ui;
        System.Windows.UIElement load_print_ui;
        SMSAddNewDeviceGroupView add_device_group_ui;
        SMSMasterView sms_master_view;

        /// <summary>
        /// Panel the device navigation works on. BackNext and ShowUI move it to the first or last
        /// panel, removal moves it to a neighbour, and ShowUI does nothing while it is null.
        /// </summary>
        RulePanel selected_rulePanel;
        public RulePanel SelectedRulePanel
        {
            get { return selected_rulePanel; }
        }

        /// <summary>
        /// BackNext switches on this to pick the next or previous page; it starts as NAMES_NOTES,
        /// the enum's zero value.
        /// </summary>
        Positions current_position;
        public Positions CurrentPosition
        {
            get { return current_position; }
        }

        public SMSMasterView SMSMasterView
        {
            get { return sms_master_view; }
            set { sms_master_view = value; }
        }

        public NGSolutionGlobals.SMSPackage Sms_Package
        {
            get { return sms_package; }
            set { sms_package = value; }
        }

        bool ask_to_add_new_device_group = true;

        public SMSPanel()
        {
            InitializeComponent();

            // Highlights Names and Notes. That case of the setter doesn't touch sms_master_view,
            // which is still unset when this constructor runs ahead of the other one's body.
            PointerArrow = (int)Positions.NAMES_NOTES;
            
        }

        public SMSPanel(SMSMasterView sms_master_view)
            : this()
        {

            this.sms_master_view = sms_master_view;
            // The package comes from the master view, so every sub-view below shares the master
            // view's package.
            this.sms_package = this.sms_master_view.Sms_Package;

            //Create a bunch of UI elements
            this.names_notes_ui = new SMSRuleData(sms_package); 
            // LoadAndPrintView is given the master view itself rather than the package.
            this.load_print_ui = new LoadAndPrintView(sms_master_view);
            this.activation_trigger_ui = new SMSActivationTriggerView(sms_package);
            this.log_file = new SMSLogView(sms_package);
            this.add_device_group_ui = new SMSAddNewDeviceGroupView(this, sms_master_view);
            // Adding is allowed only below the limit; with MaxRuleCount 4 and 4 rules the button
            // starts disabled.
            this.add_device_group_ui.EnableAddDevice(sms_package.Rules.Count < sms_package.MaxRuleCount);
            
            //Add the Names and Notes UI
            this.sms_master_view.ucSMSMasterView.gdParameterEditHolder.Children.Add(this.names_notes_ui);
            // The drop-rule menu starts off; only RuleItem_Click turns it on, and only when more
            // than one panel exists.
            sms_master_view.barMainMenu.mnuDropRule.IsEnabled = false;

            if (sms_package.Rules.Count > 0)
            {
                RulePanel rule_panel;
                foreach (NGSolutionGlobals.SMSRule r in sms_package.Rules)
                {
                    // Existing rules get panels built with the extra true flag that AddNewRule
                    // does not pass.
                    rule_panel = new RulePanel(this.sms_master_view, r, this, true);
                    rule_panel.RuleData = r;
                    // Every panel's CategoryClick goes to RuleItem_Click, which is how clicking
                    // any rule selects it here.
                    rule_panel.CategoryClick += new RulePanel.ClickCategoryHandler(RuleItem_Click);
                    // Collapses the panels added so far before this one joins; the new panel
                    // itself is left as built.
                    ShrinkRules();
                    this.pnlRuleContainer.Children.Add(rule_panel);
                    // Renumbering on each pass keeps RuleIndex and RuleNumber matching list
                    // positions as the list grows.
                    UpdateCategoryNumbers();
                    
                }
                // The first panel is selected to match the Names and Notes page on show, as ShowUI
                // does for that category.
                selected_rulePanel = pnlRuleContainer.Children[0] as RulePanel;
            }
        }

        /// <summary>
        /// Counts the rule panels shown, not sms_package.Rules.
        /// </summary>
        public int RuleCount
        {
            get { return pnlRuleContainer.Children.Count; }
        }

        /// <summary>
        /// The highlighted category as a Positions value, or -1 when no arrow is visible.
        /// </summary>
        public int PointerArrow
        {
            get
            {
                // Scans NAMES_NOTES through ADD_DEVICE_GROUP; the setter leaves at most one arrow
                // visible, so the first match is the only one.
                for (int i = 0; i < (int)(Positions.ADD_DEVICE_GROUP + 1); i++)
                {
                    if ((i == (int)Positions.NAMES_NOTES && arNameNotes.Visibility == Visibility.Visible) ||
                        (i == (int)Positions.DEVICES && arDevices.Visibility == Visibility.Visible) ||
                        (i == (int)Positions.LOGS && arLog.Visibility == Visibility.Visible) ||
                        (i == (int)Positions.ACTIVATION_TRIGGER && arLaunch.Visibility == Visibility.Visible) ||
                        (i == (int)Positions.LOAD_PRINT && arPrint.Visibility == Visibility.Visible) ||
                        (i == (int)Positions.ADD_DEVICE_GROUP && arAddDeviceGroup.Visibility == Visibility.Visible))
                    {
                        return i;
                    }
                }

                return -1;
            }
            set
            {
                // Clearing first means a value outside the switch, such as -1, leaves no category
                // highlighted; callers pass -1 when selection moves into a rule panel.
                ResetPointerVisibility();
                switch (value)
                {

                    case (int)Positions.NAMES_NOTES:
                        arNameNotes.Visibility = Visibility.Visible;
                        // The current category's button is disabled while its arrow shows and is
                        // re-enabled by ResetPointerVisibility.
                        btnNameNotes.IsEnabled = false;
                        lblNameNotes.FontWeight = FontWeights.Bold;

                        break;


                    case (int)Positions.DEVICES:  //Devices
                        arDevices.Visibility = Visibility.Visible;
                        btnDevices.IsEnabled = false;
                        lblDevices.FontWeight = FontWeights.Bold;

                        break;

                    case (int)Positions.LOGS:  //Logs
                        arLog.Visibility = Visibility.Visible;
                        btnLog.IsEnabled = false;
                        lblLog.FontWeight = FontWeights.Bold;
                        break;


                    case (int)Positions.ACTIVATION_TRIGGER:
                        arLaunch.Visibility = Visibility.Visible;
                        btnLaunch.IsEnabled = false;
                        lblLaunch.FontWeight = FontWeights.Bold;
                        // Activation Trigger is the one category whose highlight also turns off
                        // the drop-rule menu.
                        sms_master_view.barMainMenu.mnuDropRule.IsEnabled = false;

                        break;


                    case (int)Positions.LOAD_PRINT:  // Print
                        arPrint.Visibility = Visibility.Visible;
                        btnPrint.IsEnabled = false;
                        lblPrint.FontWeight = FontWeights.Bold;

                        break;

                    case (int)Positions.ADD_DEVICE_GROUP: 
                        arAddDeviceGroup.Visibility = Visibility.Visible;
                        btnAddDeviceGroup.IsEnabled = false;
                        lblAddDeviceGroup.FontWeight = FontWeights.Bold;

                        break;
                }
            }
        }

        /// <summary>
        /// Adds a panel for rule_data to the end of the list, makes it the selection and opens it,
        /// then tells RuleItemClick listeners about it.
        /// </summary>
        public RulePanel AddNewRule(NGSolutionGlobals.SMSRule rule_data)
        {
            
            RulePanel rule_panel;
            rule_panel = new RulePanel(sms_master_view, rule_data, this);
            rule_panel.RuleData = rule_data;
            rule_panel.CategoryClick += new RulePanel.ClickCategoryHandler(RuleItem_Click);
            // Collapses and unhighlights the panels already listed; the new panel is added
            // afterwards, so this call leaves it alone.
            ShrinkRules();
            this.pnlRuleContainer.Children.Add(rule_panel);

            // Compares the package's own rule count with its limit, e.g. 3 rules and MaxRuleCount
            // 5 keeps adding enabled.
            if (sms_package.Rules.Count < sms_package.MaxRuleCount)
            {
                add_device_group_ui.EnableAddDevice(true);
            }
            else
            {
                add_device_group_ui.EnableAddDevice(false);
            }

            //If they are adding a rule they are in interactive
            selected_rulePanel = rule_panel;
            // The new panel becomes the selection and the position moves to the device pages, so
            // the BackNext call below acts on it.
            current_position = SMSPanel.Positions.DEVICES;            

            // A sole panel is opened directly. With more panels, its arrow goes to the first
            // entry, this control's arrow is cleared, and BackNext(true) under DEVICES hands the
            // page step to the new panel.
            if (pnlRuleContainer.Children.Count == 1)
                rule_panel.SetViewMode(true);
            else
            {   
                rule_panel.PointerArrow = 0;
                PointerArrow = -1;
                BackNext(true);
            }

            // Renumbered first, so listeners get the new panel's own RuleIndex.
            UpdateCategoryNumbers();
            // RuleIndex is list position plus two, so a third panel reports 4; the link id sent is
            // 0.
            if (RuleItemClick != null)
                RuleItemClick(null, new RuleDataArgs(rule_panel.RuleIndex, 0));

            ask_to_add_new_device_group = true;
            return rule_panel;
        }

        /// <summary>
        /// These values double as button Tag values in InvokeBtnNamesandNotes and bound the
        /// PointerArrow getter's loop, so reordering them changes both. Enum order is not
        /// navigation order: BackNext places ADD_DEVICE_GROUP between the device pages and LOGS.
        /// </summary>
        public enum Positions
        {
            NAMES_NOTES,
            DEVICES,
            LOGS,
            ACTIVATION_TRIGGER,
            LOAD_PRINT,
            ADD_DEVICE_GROUP
        }

       

        //I tried to add/remove the event handler in the Rule panels, but it seems they don't stay subscribed.  For some reason the event remover doesn't work so...
        public enum PluginActions
        {
            /// <summary>
            /// First argument of SelectedPluginsChanged.
            /// </summary>
            ADD,
            REMOVE,
        }

        //It's odd.  I have to make this global so the RulePanels can access it.  It should just be accessable from the parent.  
#pragma warning disable 169 // IGNORE COPILER WARNING
        public event SelectedPluginsChangedDelegate SelectedPluginsChanged;
#pragma warning restore 169 // INCLUDE COMPILER WARNING

        /// <summary>
        /// Drops the selected rule from the list and the package, then selects its neighbour and
        /// shows it.
        /// </summary>
        public void RemoveRule()
        {
            // Index is read before removal, because afterwards the following panel slides into
            // that slot.
            int index_to_remove = pnlRuleContainer.Children.IndexOf(this.selected_rulePanel);
            pnlRuleContainer.Children.Remove(this.selected_rulePanel);

            // Unsubscribing stops the removed panel from reaching RuleItem_Click.
            this.selected_rulePanel.CategoryClick -= RuleItem_Click;

            // Raised before sms_package.RemoveRule runs, with the removed panel's plugin.
            if (SelectedPluginsChanged != null)//The version has been changed
                this.SelectedPluginsChanged(PluginActions.REMOVE, this.selected_rulePanel.RuleData.Plugin);

            sms_package.RemoveRule(this.selected_rulePanel.RuleData.Id);//Remove the rule

            // Freeing a slot re-enables adding, e.g. 4 rules left with MaxRuleCount 5.
            if (sms_package.MaxRuleCount > sms_package.Rules.Count)
                add_device_group_ui.EnableAddDevice(true);
            else
                add_device_group_ui.EnableAddDevice(false);

            // With one panel or none left, dropping is switched off, matching RuleItem_Click.
            if (pnlRuleContainer.Children.Count <= 1)
            {
                sms_master_view.barMainMenu.mnuDropRule.IsEnabled = false;
            }

            // Picks the neighbour: with 3 panels, removing index 2 leaves count 2, equal to the
            // index, so index 1 is chosen; removing index 0 leaves the old second panel at index
            // 0, which is chosen.
            if (index_to_remove == pnlRuleContainer.Children.Count)
            {
                selected_rulePanel = pnlRuleContainer.Children[index_to_remove - 1] as RulePanel;

            }
            else
            {
                selected_rulePanel = pnlRuleContainer.Children[index_to_remove] as RulePanel;
            }

            current_position = SMSPanel.Positions.DEVICES;
            // The new selection's arrow goes to its first entry and this control's arrow is
            // cleared before the panel shows itself via RuleClickAction.
            this.selected_rulePanel.PointerArrow = 0;
            PointerArrow = -1;
            selected_rulePanel.RuleClickAction();
           
            
            // Renumbering closes the gap left behind, keeping RuleIndex unique for the comparison
            // in RuleItem_Click.
            UpdateCategoryNumbers();
        }

        /// <summary>
        /// Same steps as RemoveRule() for a given panel; the selection moves to that panel's
        /// neighbour whether or not it was the selected one.
        /// </summary>
        public void RemoveRule(RulePanel rule_panel)
        {
            int index_to_remove = pnlRuleContainer.Children.IndexOf(rule_panel);
            pnlRuleContainer.Children.Remove(rule_panel);
            rule_panel.CategoryClick -= RuleItem_Click;

            if (SelectedPluginsChanged != null)//The version has been changed
                this.SelectedPluginsChanged(PluginActions.REMOVE, rule_panel.RuleData.Plugin);

            sms_package.RemoveRule(rule_panel.RuleData.Id);//Remove the rule

            if (sms_package.MaxRuleCount > sms_package.Rules.Count)
                add_device_group_ui.EnableAddDevice(true);
            else
                add_device_group_ui.EnableAddDevice(false);

            if (pnlRuleContainer.Children.Count <= 1)
            {
                sms_master_view.barMainMenu.mnuDropRule.IsEnabled = false;
            }

            if (index_to_remove == pnlRuleContainer.Children.Count)
            {
                selected_rulePanel = pnlRuleContainer.Children[index_to_remove - 1] as RulePanel;

            }
            else
            {
                selected_rulePanel = pnlRuleContainer.Children[index_to_remove] as RulePanel;
            }

            current_position = SMSPanel.Positions.DEVICES;
            selected_rulePanel.PointerArrow = 0;
            PointerArrow = -1;
            selected_rulePanel.RuleClickAction();


            UpdateCategoryNumbers();
        }

        /// <summary>
        /// An event can only be raised from inside its declaring class, so rule panels call this to
        /// raise SelectedPluginsChanged.
        /// </summary>
        public void FirePluginChangeEvent(ScannerPlugInVersion spv, PluginActions action)
        {
            if (SelectedPluginsChanged != null)
                SelectedPluginsChanged(action, spv);
        }

        public RulePanel GetRulePanel(int objindex)
        {

            // An index past the last panel returns null.
            if (objindex > pnlRuleContainer.Children.Count - 1)
                return null; ;
            // Any exception from the lookup, such as one for a negative index, is caught and also
            // yields null; a child that isn't a RulePanel comes back null through the cast.
            try
            {
                return pnlRuleContainer.Children[objindex] as RulePanel; ;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Collapses every panel, clears its arrow and sets it to SMS_PANEL, the state BackNext
        /// treats as a group's starting point.
        /// </summary>
        public void ShrinkRules()
        {
            for (int i = 0; i < pnlRuleContainer.Children.Count; i++)
            {
                (pnlRuleContainer.Children[i] as RulePanel).SetViewMode(false);
                (pnlRuleContainer.Children[i] as RulePanel).PointerArrow = -1;
                (pnlRuleContainer.Children[i] as RulePanel).CurrentPosition = RulePanel.Positions.SMS_PANEL;
            }
        }

        /// <summary>
        /// Reset all selection arrow pointers
        /// </summary>
        private void ResetPointerVisibility()
        {
            // Called by the PointerArrow setter before it highlights one category, so no two
            // arrows or bold labels show at once and every button is clickable again.
            arNameNotes.Visibility = Visibility.Hidden;
            
            arLog.Visibility = Visibility.Hidden;
            arLaunch.Visibility = Visibility.Hidden;
            arDevices.Visibility = Visibility.Hidden;
            arPrint.Visibility = Visibility.Hidden;
            arAddDeviceGroup.Visibility = Visibility.Hidden ;
            
            lblPrint.FontWeight = FontWeights.Normal;
            lblLaunch.FontWeight = FontWeights.Normal;
            lblLog.FontWeight = FontWeights.Normal;
            lblNameNotes.FontWeight = FontWeights.Normal;
            lblDevices.FontWeight = FontWeights.Normal;
            lblAddDeviceGroup.FontWeight = FontWeights.Normal;


            btnNameNotes.IsEnabled = true;
            btnLog.IsEnabled = true;
            btnLaunch.IsEnabled = true;
            btnPrint.IsEnabled = true;
            btnDevices.IsEnabled = true;
            btnAddDeviceGroup.IsEnabled = true;
        }
        /// <summary>
        /// Gives each panel RuleIndex = position + 2 and RuleNumber = position + 1; the third panel
        /// (i = 2) gets 4 and 3. Must follow every add or remove, since RuleItem_Click tells panels
        /// apart by RuleIndex.
        /// </summary>
        private void UpdateCategoryNumbers()
        {
            int i=0;

            for (i = 0; i < pnlRuleContainer.Children.Count; i++)
            {
                (pnlRuleContainer.Children[i] as RulePanel).RuleIndex = i + 2;//Start at two for device counting
                (pnlRuleContainer.Children[i] as RulePanel).RuleNumber = i + 1;
                
            }
        }

        /// <summary>
        /// The user may have multiple rules.  In order to get back to the top rule the user may select the first name and notes.
        /// </summary>
        /// <param name="sender"></param>
        private void InvokeBtnNamesandNotes(object sender)
        {
            // The button's Tag is converted to an int and treated as a Positions value.
            int k = Convert.ToInt32((sender as Button).Tag);

            ShowUI(k);
        }

        /// <summary>
        /// Shows category k: collapses the rule panels, moves the arrow, puts that category's view
        /// into the parameter holder and records the position, then raises MainLinkClick.
        /// </summary>
        public void ShowUI(int k)
        {
            // Nothing happens until a rule panel exists, since several cases below depend on one.
            if (selected_rulePanel== null)
                return;
            // The selected panel can refuse to leave (returning false), and then the current view
            // stays on show.
            if (!selected_rulePanel.PopInvlidConfigFileMessage())
                return;
            sms_master_view.barMainMenu.mnuDropRule.IsEnabled = false;

            // Every category switch collapses the rule panels; the DEVICES case reopens the
            // selected one through BackNext.
            ShrinkRules();

            //This resets which category is edited and changes the back/next buttons at the bottom.
            if (k != (int)Positions.DEVICES)
                PointerArrow = k;

            // The holder shows one view at a time, so it is emptied before the new one is added.
            sms_master_view.ucSMSMasterView.gdParameterEditHolder.Children.Clear();//Clear out the "current" ui should be 0 or 1
            switch (k)
            {
                case (int)Positions.NAMES_NOTES:  //Names and notes
                    sms_master_view.ucSMSMasterView.gdParameterEditHolder.Children.Add(this.names_notes_ui);
                    sms_master_view.barMainMenu.mnuDropRule.IsEnabled = false;
                    this.current_position = SMSPanel.Positions.NAMES_NOTES;
                    // Selecting the first panel means Next from here enters the first group's
                    // pages.
                    selected_rulePanel = pnlRuleContainer.Children[0] as RulePanel;
                    break;


                case (int)Positions.LOGS:  // Logs
                    sms_master_view.ucSMSMasterView.gdParameterEditHolder.Children.Add(this.log_file);
                    sms_master_view.barMainMenu.mnuDropRule.IsEnabled = false;
                    current_position = SMSPanel.Positions.LOGS;
                    // Selecting the last panel means stepping back from here enters the last
                    // group.
                    selected_rulePanel = pnlRuleContainer.Children[pnlRuleContainer.Children.Count - 1] as RulePanel;

                    break;

                case (int)Positions.ACTIVATION_TRIGGER:

                    sms_master_view.ucSMSMasterView.gdParameterEditHolder.Children.Add(this.activation_trigger_ui);
                    sms_master_view.barMainMenu.mnuDropRule.IsEnabled = false;
                    current_position = SMSPanel.Positions.ACTIVATION_TRIGGER;
                    break;

                case (int)Positions.LOAD_PRINT: //Print
                    sms_master_view.ucSMSMasterView.gdParameterEditHolder.Children.Add(this.load_print_ui);
                    sms_master_view.barMainMenu.mnuDropRule.IsEnabled = false;
                    current_position = SMSPanel.Positions.LOAD_PRINT;

                    break;
                // No view is added here; with current_position already DEVICES, BackNext(true) has
                // the selected panel show its own page.
                case (int)Positions.DEVICES:
                    current_position = SMSPanel.Positions.DEVICES;
                    BackNext(true);//Will display the selected device's first page
                    break;
                case (int)Positions.ADD_DEVICE_GROUP:
                    sms_master_view.gdParameterEditHolder.Children.Add(this.add_device_group_ui);
                    sms_master_view.barMainMenu.mnuDropRule.IsEnabled = false;
                    current_position = SMSPanel.Positions.ADD_DEVICE_GROUP;

                    break;
            }
            // Raised for every category that gets this far, including DEVICES, with a null rule
            // object.
            if (MainLinkClick != null)
                MainLinkClick(new object(), new RuleCategoryArgs(k, null));
        }

        /// <summary>
        /// Moves one page forward (true) or back (false) from current_position and returns the
        /// position it ends on. Inside the device pages it hands each step to the selected rule
        /// panel and only moves to a neighbour panel at a group's edges.
        /// </summary>
        public Positions BackNext(bool backNext)
        {
            if (backNext)//Going forward
            {
                
                switch (current_position)
                {
                    // From Names and Notes, Next enters the devices and makes the first panel the
                    // selection.
                    case Positions.NAMES_NOTES:
                        ShowUI((int)Positions.DEVICES);//Change the color of the category
                        if (pnlRuleContainer.Children.Count > 0)
                            selected_rulePanel = pnlRuleContainer.Children[0] as RulePanel;//Visualize the first device
                        break;

                    case Positions.DEVICES:
                        if (pnlRuleContainer.Children.Count > 0)
                        {
                            // At a group's firmware page, Next leaves the group: to the next
                            // panel's first page, or to Add Device Group after the last one.
                            if (selected_rulePanel.CurrentPosition == RulePanel.Positions.FIRMWARE)
                            {
                                int panel_position = pnlRuleContainer.Children.IndexOf(selected_rulePanel);

                                // With 3 panels, a panel at index 1 has index 2 to move to; index
                                // 2 is last and goes to Add Device Group.
                                if (panel_position < (pnlRuleContainer.Children.Count - 1))//There is another device to edit
                                {
                                    selected_rulePanel = pnlRuleContainer.Children[panel_position + 1] as RulePanel;
                                    selected_rulePanel.CurrentPosition = RulePanel.Positions.SMS_PANEL;//Used to display the firmware select panel
                                    selected_rulePanel.BackNext(backNext);//Will display the next category or first device or first name and notes
                                    break;

                                }
                                else
                                {
                                    ShowUI((int)SMSPanel.Positions.ADD_DEVICE_GROUP);
                                    break;
                                }
                            }

                            //The below were added to fix the eternal bug
                            else
                                if (this.current_position != Positions.DEVICES)
                                {
                                    selected_rulePanel = pnlRuleContainer.Children[0] as RulePanel;
                                }



                            // Otherwise the step stays inside the selected panel.
                            selected_rulePanel.BackNext(backNext);//Will display the next category or first device or first name and notes
                        }
                        else
                            ShowUI((int)Positions.ADD_DEVICE_GROUP);//Change the color of the category
                        break;

                    // The non-device categories chain Logs, Activation Trigger, Load/Print; Add
                    // Device Group leads into Logs.
                    case Positions.LOGS:
                        ShowUI((int)Positions.ACTIVATION_TRIGGER);
                        break;

                    case Positions.ACTIVATION_TRIGGER:
                        ShowUI((int)Positions.LOAD_PRINT);
                        break;

                    case Positions.ADD_DEVICE_GROUP:
                        ShowUI((int)(Positions.LOGS));
                        break;

                    // LOAD_PRINT has no forward case, so Next there changes nothing.
                    default:
                        break;

                }
            }
            else
            {
                switch (current_position)
                {
                    case Positions.DEVICES:
                        if (pnlRuleContainer.Children.Count > 0)
                        {
                            // Being at SMS_PANEL or on the model page means this group is on its
                            // first page. Back then goes to the previous group's firmware page, or
                            // to Names and Notes from the first one.
                            if (selected_rulePanel.CurrentPosition == RulePanel.Positions.SMS_PANEL || selected_rulePanel.CurrentPosition == RulePanel.Positions.SCANNER_MODEL)
                            {
                                int panel_position = pnlRuleContainer.Children.IndexOf(selected_rulePanel);

                                if (panel_position > 0)//There is another device to edit
                                {
                                    selected_rulePanel = pnlRuleContainer.Children[panel_position - 1] as RulePanel;
                                    selected_rulePanel.CurrentPosition = RulePanel.Positions.NEXT_DEVICE;//Used to display the firmware select panel
                                    selected_rulePanel.BackNext(backNext);//Will display the next category or first device or first name and notes
                                }
                                else//Was at the first device 
                                {
                                    ShowUI((int)Positions.NAMES_NOTES);
                                }
                            }
                            else
                            {
                                // Stepping back inside a group; outside the device pages the last
                                // panel is taken first.
                                if (this.current_position != Positions.DEVICES)
                                    selected_rulePanel = pnlRuleContainer.Children[pnlRuleContainer.Children.Count - 1] as RulePanel;

                                selected_rulePanel.BackNext(backNext);//Will display the next category or first device or first name and notes
                            }
                        }
                        else
                            ShowUI((int)Positions.NAMES_NOTES);
                        break;


                    // Back from Logs shows Add Device Group and selects the last panel, so the
                    // next Back enters that group.
                    case Positions.LOGS:
                        ShowUI((int)Positions.ADD_DEVICE_GROUP);
                        if (pnlRuleContainer.Children.Count > 0)
                            selected_rulePanel = pnlRuleContainer.Children[pnlRuleContainer.Children.Count - 1] as RulePanel;
                        break;


                    case Positions.ACTIVATION_TRIGGER:
                        ShowUI((int)Positions.LOGS);
                        break;

                    case Positions.LOAD_PRINT:
                        ShowUI((int)Positions.ACTIVATION_TRIGGER);
                        break;

                    case Positions.ADD_DEVICE_GROUP:
                        // Back enters the device pages at the last group's firmware page.
                        if (pnlRuleContainer.Children.Count > 0)
                        {
                            selected_rulePanel = pnlRuleContainer.Children[pnlRuleContainer.Children.Count - 1] as RulePanel;
                            selected_rulePanel.CurrentPosition = RulePanel.Positions.NEXT_DEVICE;
                            selected_rulePanel.BackNext(backNext);
                        }
                        if (pnlRuleContainer.Children.Count > 0)
                            selected_rulePanel = pnlRuleContainer.Children[pnlRuleContainer.Children.Count - 1] as RulePanel;
                        break;

                    // NAMES_NOTES has no back case, so Back there changes nothing.
                    default:
                        break;
                }
            }

            // Callers get the position after the step.
            return current_position;

        }

        /// <summary>
        /// Handles CategoryClick from every rule panel: collapses the others, makes the clicked one
        /// the selection, and forwards the click as RuleItemClick.
        /// </summary>
        private void RuleItem_Click(object sender, RuleCategoryArgs ruledata)
        {
            // Dropping a rule is allowed only while another would remain.
            if (pnlRuleContainer.Children.Count > 1)
            {
                sms_master_view.barMainMenu.mnuDropRule.IsEnabled = true;
            }
            else
            {
                sms_master_view.barMainMenu.mnuDropRule.IsEnabled = false;
            }

            // The category arrows are cleared because selection now sits inside a rule panel.
            PointerArrow = -1;
            for (int i = 0; i < pnlRuleContainer.Children.Count; i++)
            {

                // Panels are matched by RuleIndex, which UpdateCategoryNumbers keeps unique; the
                // clicked panel keeps its open view and arrow.
                if ((pnlRuleContainer.Children[i] as RulePanel).RuleIndex !=
                    (ruledata.RuleObject() as RulePanel).RuleIndex)//Left the current selected one untouched.
                {
                    (pnlRuleContainer.Children[i] as RulePanel).PointerArrow = -1;
                    (pnlRuleContainer.Children[i] as RulePanel).SetViewMode(false);
                }
            }

            // Selection and position move to the clicked panel so the next BackNext works from it.
            selected_rulePanel = ruledata.RuleObject() as RulePanel;
            current_position = SMSPanel.Positions.DEVICES;
            if (RuleItemClick != null)
            {
                // Passes on the clicked panel's RuleIndex and the link id from the click.
                RuleItemClick(sender, new RuleDataArgs((ruledata.RuleObject() as RulePanel).RuleIndex, ruledata.LinkID()));
            }
        }
        /// <summary>
        /// Click on names and notes
        /// </summary>
        private void btnNameNotes_Click(object sender, RoutedEventArgs e)
        {
            // Routed through the Tag lookup so the button's Tag decides which category opens.
            InvokeBtnNamesandNotes(sender);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void btnaddDeviceGrou_Click(object sender, RoutedEventArgs e)
        {
            // Adding a group is handed to the master view's AddRule_Click.
            sms_master_view.AddRule_Click();
        }

    }
}
