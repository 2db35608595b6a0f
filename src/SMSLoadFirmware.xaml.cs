/*
 * Lets the user pick which firmware version an SMS rule will load onto a scanner. The rule is
 * attached to a XAML data provider. ShowPluginVersionList then turns each plugin version that
 * carries a firmware file into a radio button, marks the latest one, and preselects either the
 * rule's saved choice or the latest. Checking a radio writes its version back to the rule's
 * Plugin. ShowPluginVersionList reads both the rule and the plugin, so a constructor must set the
 * rule, and the third constructor or SetScannerPlugin must set the plugin, before it is called.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using NGSolutionGlobals;
using NGDialogs;
using NGApplicationManager;

namespace NGSMSView
{
    public partial class SMSLoadFirmware : UserControl
    {
      /// <summary>
      /// Rule being edited; its Plugin receives the chosen version.
      /// </summary>
      private NGSolutionGlobals.SMSRule sms_rule_obj;
      private NGSolutionGlobals.ScannerPlugIn current_plugin_obj;

        /// <summary>
        /// Setting this does not rebuild the list, so ShowPluginVersionList must be called
        /// afterwards.
        /// </summary>
        public NGSolutionGlobals.ScannerPlugIn SetScannerPlugin
        {
        get { return current_plugin_obj; }
        set { current_plugin_obj = value; }
        }

        public SMSLoadFirmware()
        {
            InitializeComponent();
        }

        public SMSLoadFirmware(NGSolutionGlobals.SMSRule sms_rule):this()
        {
            sms_rule_obj = sms_rule;
            // FindResource throws when no resource has this key; the provider then exposes the
            // rule to the XAML bindings.
            ObjectDataProvider loadFirmwareDataProvider = FindResource("loadFirmwareDataProvide") as ObjectDataProvider;
            loadFirmwareDataProvider.ObjectInstance= sms_rule_obj;
           
        }

        public SMSLoadFirmware(NGSolutionGlobals.SMSRule sms_rule, NGSolutionGlobals.ScannerPlugIn scanner_plugin)
            :this(sms_rule)
        {
            current_plugin_obj = scanner_plugin;
            // Builds the list at once, since the rule and the plugin are both known here.
            ShowPluginVersionList();
        }


       public void ShowPluginVersionList(){
          // A group name per instance keeps the radio buttons of two of these controls out of one
          // shared group.
          string hasid = this.GetHashCode().ToString();

          // Appends to stkpnlPluginList without clearing it, so each call adds another set of
          // buttons.
          foreach (KeyValuePair<string, ScannerPlugInVersion> kvPair in current_plugin_obj.ScannerPlugInVersionList)
                {
                    // Only versions that include a FIRMWARE file are listed; a null value is
                    // skipped.
                    if (kvPair.Value!= null && kvPair.Value.FilePaths.ContainsKey(GlobalEnumerations.ScannerPluginFileTypes.FIRMWARE))
                    {   //Dont dont display region plug-in for selection only firmare plugins  
                        RadioButton rd = new RadioButton();
                        rd.Margin = new Thickness(0, 5, 0, 5);
                        rd.Style = FindResource("NGRadioGeneric") as Style;
                        rd.VerticalAlignment = VerticalAlignment.Center;
                        rd.Content = kvPair.Value.FullName + " (" + kvPair.Value.FirmwareDisplayName + ")";
                        // The Tag carries the version object itself, which radioButton_Checked
                        // copies into the rule.
                        rd.Tag = kvPair.Value;
                        rd.VerticalAlignment = VerticalAlignment.Center;
                        rd.GroupName = "firmwareGroup" + hasid;
                       
                        // The latest version gets a caption beside it and is checked by default,
                        // unless the rule holds a saved choice from this list.
                        if (kvPair.Value == current_plugin_obj.LatestPlugIn){

                            WrapPanel wPanel = new WrapPanel();
                            wPanel.Children.Add(rd);

                            TextBlock ttb = new TextBlock();
                            ttb.VerticalAlignment = VerticalAlignment.Center;
                            ttb.SetResourceReference(TextBlock.ForegroundProperty, "#FF008EE5");
                            ttb.Text = "  Most Recent Firmware";
                            Color kColor = new Color();
                            kColor.A = 255;
                            kColor.R = 0;
                            kColor.G = 142;
                            kColor.B = 229;
                            ttb.Foreground = new SolidColorBrush(kColor);
                          
                            ttb.ToolTip = "This is the most recent firmware available for your scanner.";
                            wPanel.Children.Add(ttb);
                            stkpnlPluginList.Children.Add(wPanel);
                            // Example: with firmware download off, or with a saved Plugin that is
                            // not in this list, the latest is checked here. With download on and
                            // an older listed version saved, the latest stays unchecked and the
                            // check below selects the older one.
                            rd.IsChecked = !sms_rule_obj.EnableFirmwareDownload || !current_plugin_obj.ScannerPlugInVersionList.ContainsValue(sms_rule_obj.Plugin);
                        }
                        else
                        {
                            stkpnlPluginList.Children.Add(rd);
                        }

                        // A previously saved choice overrides the default, wherever it stands in
                        // the list.
                        if (sms_rule_obj.EnableFirmwareDownload && sms_rule_obj.Plugin == kvPair.Value)
                        {
                            rd.IsChecked = true;
                        }

                       // The handler is attached after IsChecked is set, so the initial selection
                       // leaves the rule's Plugin unchanged; only a later check writes it.
                       rd.Checked  +=new RoutedEventHandler(radioButton_Checked  );
                    }
                }
                // If the panel is still empty after the loop, no version had a firmware file, so a
                // message takes the list's place and the download checkbox is disabled.
                if (stkpnlPluginList.Children.Count == 0)
                {
                    TextBlock tb = new TextBlock();
                    tb.Text = "No updates found for scanner. Firmware download is unavailable for the selected scanner model/plug-in";
                    tb.FontWeight = FontWeights.Bold;
                    stkpnlPluginList.Children.Add(tb);
                    chkLoadFirmware.IsEnabled = false;
                }
                else
                {
                    chkLoadFirmware.IsEnabled = true;
                }
                // Calls the click handler directly, so the checkbox tooltip matches its state as
                // soon as the list is built.
                chkLoadFirmware_Click(this, new RoutedEventArgs());            
       }

        private void radioButton_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton rd = sender as RadioButton;
            // Runs only when a radio becomes checked, so Plugin always ends up as the version of
            // the radio most recently checked after load.
            sms_rule_obj.Plugin = rd.Tag as ScannerPlugInVersion;
        }

        private void btnWhatisThis_Click(object sender, RoutedEventArgs e)
        {
            string[] messageParam = {"Update scanner firmware",
                  "A check in the \"Update scanner firmware\" checkbox enables the Scanner Management Service to load firmware to your scanner."};
            MessageDialog messageDialog = new MessageDialog();
            messageDialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.NGRECTANGULARMESSAGEDIALOG, messageParam);
            messageDialog.Owner = ApplicationManager.GetManager().MainWindowObject as Window;
            messageDialog.ShowDialog();
        }

        private void chkLoadFirmware_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool; comparing it with true treats an indeterminate state
            // as unchecked, which shows the hint.
            if (chkLoadFirmware.IsChecked == true)
            {
                chkLoadFirmware.ToolTip = null;
            }
            else
            {
                chkLoadFirmware.ToolTip = "If unable to select firmware, confirm a check is present in the \"Update scanner firmware\" checkbox.";
            }
        }
    }
}
