/*
 * Shows one scanner plugin as a selectable tile with its full name, picture and a tooltip listing
 * its supported models. The is_already_selected flag starts from the constructor argument. After
 * that, the panel's SelectedPluginsChanged event, subscribed to in the constructor, keeps it in
 * step. A click on a plugin not yet in use raises PluginSelected with the current plugin; a click
 * on one already in use shows a message dialog instead and raises nothing. Both name checks
 * compare against scanner_plugin.LatestPlugIn, which is fixed at construction.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using NGHelp;

namespace NGSMSView
{
    /// <summary>
    /// Interaction logic for SMSPluginItem.xaml
    /// </summary>
    public partial class SMSPluginItem : UserControl
    {
        private bool is_already_selected = false;
        private SMSPanel sms_panel_ui = null;
        NGSolutionGlobals.ScannerPlugIn scanner_plugin = null;

        #region PluginSelectedEventRegion

        public delegate void PluginSelectedDelegate(NGSolutionGlobals.ScannerPlugIn SelectedItem);

        /// <summary>
        /// Backing delegate for PluginSelected; it stays null until a handler is added.
        /// </summary>
        private PluginSelectedDelegate PluginSelectedEvent;

        public event PluginSelectedDelegate PluginSelected
        {
            add { PluginSelectedEvent += value; }
            remove { PluginSelectedEvent -= value; }
        }

        #endregion PluginSelectedEventRegion

        private NGSolutionGlobals.ScannerPlugIn _CurrentPlugin;
        private string modelList = "";

        public SMSPluginItem()
        {
            InitializeComponent();
        }

        /// <summary>
        /// sms_panel_ui_obj must not be null, since its event is subscribed below and its package
        /// is read on click.
        /// </summary>
        public SMSPluginItem(NGSolutionGlobals.ScannerPlugIn Plugin, bool IsAlreadySelected, SMSPanel sms_panel_ui_obj)
        {
            InitializeComponent();
            is_already_selected = IsAlreadySelected;
            sms_panel_ui = sms_panel_ui_obj;
            scanner_plugin = Plugin;

            if (!ReferenceEquals(Plugin, null) && Plugin.IsAvailable == true)
            {
                // The tooltip text is built only for an available plugin; otherwise it stays
                // empty. Two models "A" and "B" give "Supported Models: " followed by "    A" and
                // "    B", each on its own line.
                modelList = "Supported Models: ";
                foreach (string model in Plugin.Models)
                {
                    modelList = modelList + System.Environment.NewLine + "    " +model;
                }
            }
            _CurrentPlugin = Plugin;
            if (_CurrentPlugin != null)
            {
                // Runs only for a non-null plugin; besides filling the header, tooltip and picture
                // it collapses the disabled-state text.
                BuildPluginItem();
            }
            sms_panel_ui_obj.SelectedPluginsChanged += new SMSPanel.SelectedPluginsChangedDelegate(sms_panel_ui_obj_SelectedPluginsChanged);
        }

        /// <summary>
        /// Keeps the item's flag current: a group that takes this plugin makes it already
        /// selected, and one that drops it frees it. A group without a plugin changes nothing.
        /// </summary>
        void sms_panel_ui_obj_SelectedPluginsChanged(SMSPanel.PluginActions Action, NGSolutionGlobals.ScannerPlugInVersion changed_plugin)
        {
            if (!ReferenceEquals(changed_plugin, null) && changed_plugin.PluginName.Equals(scanner_plugin.LatestPlugIn.PluginName))
                is_already_selected = Action == SMSPanel.PluginActions.ADD;
        }

        private void BuildPluginItem()
        {
            tbkHeader.Text = _CurrentPlugin.FullName;
            btnSelecScannerPlugin.ToolTip = modelList;
            
            imgPicture.Source = _CurrentPlugin.Picture;
            tbkDisabledText.Visibility = Visibility.Collapsed;
        }

        void tempVersion_PluginSelected(NGSolutionGlobals.ScannerPlugInVersion SelectedItem)
        {
            // Reports the tile's plugin, not the version passed in; the delegate is invoked
            // directly, so a handler must be attached.
            PluginSelectedEvent(CurrentPlugin);
        }

        public NGSolutionGlobals.ScannerPlugIn CurrentPlugin
        {
            get { return _CurrentPlugin; }
            // Setting the property rebuilds modelList and refreshes the header, picture and
            // tooltip shown.
            set
            {
                _CurrentPlugin = value;
                if (!ReferenceEquals(value, null) && value.IsAvailable == true)
                {
                    modelList = "Supported Models: ";
                    foreach (string  model in value.Models)
                    {
                        modelList = modelList + System.Environment.NewLine + "    " + model;
                    }
                }
                if (!ReferenceEquals(value, null))
                    BuildPluginItem();
            }
        }

        bool _IsFirmwareListExanded = false;

        private void btnSelecScannerPlugin_Click(object sender, RoutedEventArgs e)
        {
            // Only rules whose plugin name matches show the dialog, so it appears once for each
            // matching rule and not at all when no rule still uses the plugin.
            if (is_already_selected)
            {
                foreach (NGSolutionGlobals.SMSRule rule in sms_panel_ui.Sms_Package.Rules)
                {
                    if (!ReferenceEquals(rule.Plugin, null) && rule.Plugin.PluginName.Equals(scanner_plugin.LatestPlugIn.PluginName))
                    {
                        NGDialogs.MessageDialog messageDialog = new NGDialogs.MessageDialog();
                        messageDialog.SetMessageDialogType(NGSolutionGlobals.GlobalEnumerations.MessageDialogType.SMS_SelectPlugin, null);
                        messageDialog.Owner = NGApplicationManager.ApplicationManager.GetManager().MainWindowObject as Window;
                        messageDialog.ShowDialog();
                    }
                }
            }
            else
            {
                // The null check means a tile with no subscriber simply ignores the click.
                if (PluginSelectedEvent != null)
                {
                    PluginSelectedEvent(CurrentPlugin);
                }
                
            }
        } //btnSelecScannerPlugin_Click
    } //SMSPluginItem
}
