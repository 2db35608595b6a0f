/*
 * Drives a three-step device picker inside the gdDeviceSelect grid, which holds one child at a
 * time: a family list, then the plugins of the chosen family, then the models the chosen plugin
 * supports. The constructor jumps straight to the model view when the rule already holds an
 * available plugin. Choosing a plugin writes its latest version into the rule and announces ADD
 * through the master view's SMS panel. Asking the model view to change plugin announces REMOVE,
 * clears the rule's plugin and the rule panel's parameter and firmware views, and returns to the
 * family list.
 */
using System.Windows;
using System.Windows.Controls;
using NGSolutionGlobals;

namespace NGSMSView
{
    /// <summary>
    /// Interaction logic for DeviceModelSelectView.xaml
    /// </summary>
    public partial class DeviceModelSelectView : UserControl
    {
        NGSolutionGlobals.ScannerFamily _selected_scanner_family; //set when a user selects a device family
        SMSSelectFamily sms_select_family_ui;
        SMSSelectPlugin sms_select_plugin_ui;
        NGSolutionGlobals.SMSRule rule_data; // The Rule to which this SMS applies
        NGSolutionGlobals.SMSPackage sms_package_obj;
        SMSMasterView sms_master_view_ui_obj;
        RulePanel rule_panel_ui;
        NGSolutionGlobals.ScannerPlugIn selected_scanner_plugin;
        SMSSupportedScannerModelView supported_scanner_model_view;
        /// <summary>
        /// Null until a plugin is chosen, or until one is found at construction for the rule's
        /// existing plugin.
        /// </summary>
        public NGSolutionGlobals.ScannerPlugIn SelectedScannerPlugin
        {
            get
            {                
                return selected_scanner_plugin;
            }
        }
        public DeviceModelSelectView(NGSolutionGlobals.SMSRule Rule, NGSolutionGlobals.SMSPackage sms_package,SMSMasterView sms_masterview,RulePanel rule_panel)
        {
            this.InitializeComponent();
            rule_panel_ui = rule_panel;
            rule_data = Rule;
            this.sms_master_view_ui_obj  = sms_masterview;
            sms_package_obj=sms_package;
            sms_select_family_ui = new SMSSelectFamily();
            sms_select_family_ui.ScannerFamilySelected += new SMSSelectFamily.ScannerFamilySelectedDelegate(sms_select_family_ui_ScannerFamilySelected);
            // A rule with no plugin, or with one marked unavailable, starts at the family list;
            // otherwise the plugin is looked up by the rule's first model and firmware, so Models
            // must hold at least one entry.
            if(object.ReferenceEquals(rule_data.Plugin,null)==true || rule_data.Plugin.IsAvailable==false)
            {
                this.gdDeviceSelect.Children.Add(this.sms_select_family_ui);
            }
            else
            {
                selected_scanner_plugin = NGApplicationManager.ApplicationManager.GetManager().GetPlugin(rule_data.Plugin.Models[0], rule_data.Plugin.Firmware);
                this.gdDeviceSelect.Children.Clear();
                rule_data.Plugin = rule_data.Plugin;
                supported_scanner_model_view = new SMSSupportedScannerModelView(selected_scanner_plugin);
                this.gdDeviceSelect.Children.Add(supported_scanner_model_view);
                supported_scanner_model_view.PluginChanged += new SMSSupportedScannerModelView.ChangePlugin(supported_scanner_model_view_PluginChanged);
            }
        }

        /// <summary>
        /// Raises SelectedPluginsChanged with REMOVE and the removed rule's plugin, but only when
        /// something has subscribed.
        /// </summary>
        void GetSMSPanel_RuleRemvoed(SMSRule RemovedRule)
        {
            if (SelectedPluginsChanged != null)
            {
                SelectedPluginsChanged(PluginActions.REMOVE, RemovedRule.Plugin);
            }

        }

        void sms_select_family_ui_ScannerFamilySelected(ScannerFamily SelectedItem)
        {
            this._selected_scanner_family = SelectedItem;
            this.gdDeviceSelect.Children.Clear();
                // A new plugin picker is built on every family choice; the family is set before
                // RefreshPlugInList, so the refresh runs with the current family.
                sms_select_plugin_ui = new SMSSelectPlugin(false, sms_master_view_ui_obj.GetSMSPanel);
                sms_select_plugin_ui.PluginlSelected += new SMSSelectPlugin.PluginSelectedDelegate(sms_select_plugin_ui_PluginlSelected);
                sms_select_plugin_ui.BackButtonPressed += new SMSSelectPlugin.BackButtonPressDelegate(sms_select_plugin_ui_BackButtonPressed);
                this.gdDeviceSelect.Children.Add(sms_select_plugin_ui);
                sms_select_plugin_ui.CurrentFamily = _selected_scanner_family;
                sms_select_plugin_ui.RefreshPlugInList(sms_package_obj);
        }

        void sms_select_plugin_ui_BackButtonPressed()
        {
            // Reuses the family picker built in the constructor, so its ScannerFamilySelected
            // handler stays attached.
            this.gdDeviceSelect.Children.Clear();
            this.gdDeviceSelect.Children.Add(this.sms_select_family_ui);
        }

        void sms_select_plugin_ui_PluginlSelected(ScannerPlugIn SelectedItem)
        {
            rule_data.ResetPlugin();
            selected_scanner_plugin =SelectedItem;
            this.gdDeviceSelect.Children.Clear();
            // The rule stores the selected plugin's latest version, and that same version is the
            // one announced as ADD below.
            rule_data.Plugin = SelectedItem.LatestPlugIn;
            supported_scanner_model_view = new SMSSupportedScannerModelView(SelectedItem);
            supported_scanner_model_view.PluginChanged+=new SMSSupportedScannerModelView.ChangePlugin(supported_scanner_model_view_PluginChanged);
            this.gdDeviceSelect.Children.Add(supported_scanner_model_view);
            sms_master_view_ui_obj.GetSMSPanel.FirePluginChangeEvent(rule_data.Plugin,SMSPanel.PluginActions.ADD);
        }
        void supported_scanner_model_view_PluginChanged()
        {
            // REMOVE is fired while rule_data.Plugin still holds the outgoing version, so
            // listeners receive that version before it is set to null.
            sms_master_view_ui_obj.GetSMSPanel.FirePluginChangeEvent(rule_data.Plugin, SMSPanel.PluginActions.REMOVE);
           rule_data.Plugin = null;
                    this.gdDeviceSelect.Children.Clear();
                    this.gdDeviceSelect.Children.Add(this.sms_select_family_ui);
                    this.rule_panel_ui.parameters_ui = null;
                    this.rule_panel_ui.firmaware_ui = null;
               
        }

        private void gdDeviceSelect_Click(object sender, RoutedEventArgs e)
        {
            FrameworkElement element = e.Source as FrameworkElement;
            if (element.Name == "btnSelecScannerPlugin")
            {
            
            }
        }

        public enum PluginActions
        {
            ADD,REMOVE
        };
        public delegate void SelectedPluginsChangeDelegate(PluginActions Actions,ScannerPlugInVersion PluginVersion);
        public event SelectedPluginsChangeDelegate SelectedPluginsChanged;
    }
}
