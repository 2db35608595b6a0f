/*
 * Edits whether a device group's rule loads scanner parameters from a configuration file, and
 * which file it uses. The constructor that takes a rule binds that rule to the XAML data provider
 * named loadParameterData, so controls bound through it read and write the rule. Browsing asks the
 * application manager for a path and checks the file's type. It then builds a scanner from the
 * file and compares that scanner's plug-in with the rule's. Only a compatible file is written to
 * both the text box and the rule's ConfigFileSource; every other outcome ends in a message dialog
 * or in no change.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using NGApplicationManager;
using NGSolutionGlobals;
using NGDialogs;
using Microsoft.Win32;

namespace NGSMSView
{
    public partial class RuleConfigFile : UserControl
    {
        /// <summary>
        /// Assigned only in the constructor that takes a rule; the Browse handler reads its plug-in
        /// and writes the chosen path to it.
        /// </summary>
        private SMSRule sms_rule;
        private OpenFileDialog configOPenFileDialog;
        public RuleConfigFile()
        {
            InitializeComponent();
        }
        public RuleConfigFile(SMSRule sms_rule_obj)
            : this()
        {
            sms_rule = sms_rule_obj;
            // FindResource looks up the provider declared in the control's resources. Pointing its
            // ObjectInstance at the rule makes every binding that uses the provider show this
            // rule's values.
            ObjectDataProvider odp = FindResource("loadParameterData") as ObjectDataProvider;
            odp.ObjectInstance = sms_rule;
            configOPenFileDialog = new OpenFileDialog();
            configOPenFileDialog.Multiselect = false;
        }
        /// <summary>
        /// Reading casts the nullable IsChecked to bool. Setting also re-runs UpdateScreenState, so
        /// the file box and Browse button follow the new value.
        /// </summary>
        public bool IsLoadParameterFile
        {
            get { return (bool)chkLoadParam.IsChecked; }
            set
            {
                chkLoadParam.IsChecked = value;
                UpdateScreenState();
            }
        }
        /// <summary>
        /// Both the getter and the setter trim surrounding white space, so "  a.cfg " is stored and
        /// returned as "a.cfg".
        /// </summary>
        public string ConfigurationFile
        {
            get { return txtParamFile.Text.Trim(); }
            set { txtParamFile.Text = value.Trim(); }
        }
        private void UpdateScreenState()
        {
            // The file box and Browse button are enabled only while the check box is checked, as
            // a file is needed only then.
            txtParamFile.IsEnabled = (bool)chkLoadParam.IsChecked;
            btnBrowse.IsEnabled = txtParamFile.IsEnabled;
        }
        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            ApplicationManager am = ApplicationManager.GetManager();
            // The start folder and the file filter both come from the application settings, and
            // only the first entry of the returned array is used below.
            String[] file = NGCommonDialogs.OpenConfiguration(am.Resources.GetSettingNode("/appconfig/settings/file/configuration/location"),
                                                              am.Resources.GetSettingNode("/appconfig/settings/file/configuration/filter"),
                                                              false);
            // A null array, an empty array or a null first entry ends the handler, leaving the
            // rule and the text box unchanged.
            if (file == null || file.Length == 0 || file[0] == null) return;
            if (am.IsValidFile(file[0], GlobalEnumerations.FileTypes.CONFIGURATION_FILE_TYPE) == GlobalEnumerations.IOReturnCodes.GOOD)
            {
                Scanner config = am.GetScanner(file[0], false);
                // The file is refused when the rule has no plug-in yet, or when the manager rates
                // the file's scanner INCOMPATIBLE with the rule's plug-in. The dialog then names
                // the rule's plug-in and the file's, or "Plug-in not available", and the path is
                // not kept.
                if (sms_rule.Plugin == null || am.PluginScannerCompatibility(sms_rule.Plugin, config) == GlobalEnumerations.ConfigurationCompatibilities.INCOMPATIBLE)
                {
                    string[] pluginNames = new string[] { sms_rule.PluginName, config.Plugin.IsAvailable ? 
                        config.Plugin.PluginName : "Plug-in not available" };
                    MessageDialog messageDialog = new MessageDialog();
                    messageDialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.PARAMETERS_INVALID_FOR_SCANNER, pluginNames);
                    messageDialog.Owner = ApplicationManager.GetManager().MainWindowObject as Window;
                    messageDialog.ShowDialog();
                    return;
                }
                // Only an accepted file reaches this point; its path goes both into the box and
                // into the rule's ConfigFileSource.
                this.txtParamFile.Text = file[0];
                sms_rule.ConfigFileSource = file[0];
            }
            else
            {
                MessageDialog messageDialog = new MessageDialog();
                // A file that the manager does not rate GOOD is named in the warning by its file
                // name alone, without the folder.
                messageDialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.INVALID_CONFIG_FILE_WARNING, System.IO.Path.GetFileName(file[0]));
                messageDialog.Owner = ApplicationManager.GetManager().MainWindowObject as Window;
                messageDialog.ShowDialog();
            }
        }
        private void btnWhatisThis_Click(object sender, RoutedEventArgs e)
        {
            string[] messageParam = new string[2];
            messageParam[0] = "Load parameters to scanner";
            messageParam[1] = "A check in this box enables the Scanner Management Service to load parameters to your scanner from a 123Scan² configuration file.";
            MessageDialog messageDialog = new MessageDialog();
            messageDialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.WHAT_IS_THIS, messageParam);
            messageDialog.Owner = ApplicationManager.GetManager().MainWindowObject as Window;
            messageDialog.ShowDialog();
        }
        private void chkLoadParam_Click(object sender, RoutedEventArgs e)
        {
            // Only the tooltip changes here. It is cleared while the box is checked; while
            // unchecked, it tells the user that the box must be ticked before browsing.
            if (chkLoadParam.IsChecked == true)
            {
                chkLoadParam.ToolTip = null;
            }
            else
            {
                chkLoadParam.ToolTip = "If unable to browse for configuration file, confirm a check is present in the \"Load parameters to scanner\" checkbox.";
            }
        }
    }
}
