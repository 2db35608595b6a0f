/*
 * Holds the list of plugin tiles for a package. BuildPluginItem is called once per plugin: it
 * works out whether any rule already uses that plugin, creates an SMSPluginItem and appends it to
 * the stack panel. ClearPluginList empties the panel before a rebuild. Each tile's PluginSelected
 * is relayed unchanged through this control's own PluginSelected event.
 */
using System;
using System.Windows;
using System.Windows.Controls;
namespace NGSMSView
{
    /// <summary>
    /// Interaction logic for SMSPluginSelectContent.xaml
    /// </summary>
    public partial class SMSPluginSelectContent : UserControl
    {
        NGSolutionGlobals.SMSPackage sms_package_obj = null;
        #region PluginSelectedEventRegion

        public delegate void PluginSelectedDelegate(NGSolutionGlobals.ScannerPlugIn SelectedItem);

        private PluginSelectedDelegate PluginSelectedEvent;

        public event PluginSelectedDelegate PluginSelected
        {
            add { PluginSelectedEvent += value; }
            remove { PluginSelectedEvent -= value; }
        }

        #endregion PluginSelectedEventRegion

        public SMSPluginSelectContent()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(SelectPluginContent_Loaded);
        }

        private void SelectPluginContent_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Clears list of plugins from stack panel
        /// </summary>
        public void ClearPluginList()
        {
            stkScannerPlugins.Children.Clear();
            
        }

        public void BuildPluginItem(NGSolutionGlobals.ScannerPlugIn NewPlugin, NGSolutionGlobals.SMSPackage sms_package, SMSPanel sms_panel_ui_obj)
        {
            // Each call overwrites the stored package with the one passed in.
            sms_package_obj = sms_package;
            // Matching is by PluginName against the plugin's LatestPlugIn; rules without a plugin
            // are skipped, and one match is enough to mark the tile as already selected.
            bool is_already_selected = false;
            // check if we are already using this plugin
            foreach (NGSolutionGlobals.SMSRule rule in sms_package.Rules)
            {
                if (!ReferenceEquals(rule.Plugin, null) && rule.Plugin.PluginName.Equals(NewPlugin.LatestPlugIn.PluginName))
                {
                    is_already_selected = true;
                }
            }

            var TempItem = new SMSPluginItem(NewPlugin, is_already_selected, sms_panel_ui_obj);
            TempItem.PluginSelected += new SMSPluginItem.PluginSelectedDelegate(TempItem_PluginSelected);
            stkScannerPlugins.Children.Add(TempItem);
        }

        void TempItem_PluginSelected(NGSolutionGlobals.ScannerPlugIn SelectedItem)
        {
            // Invoked directly, so a handler must be attached before any tile is clicked.
            PluginSelectedEvent(SelectedItem);
        }
    } //SMSPluginSelectContent
}
