/*
 * Shows one plugin version as a button whose look follows the version's state. An unavailable
 * version gets a red border, a disabled button and a visible check-for-updates button. The latest
 * version that is not connected gets an up-arrow marker. Clicking an available version raises
 * PluginSelected, first asking for confirmation when it is the latest but not connected. The
 * check-for-updates button opens a modal plugin update dialog and, once it closes, raises the
 * global action routed event with CheckForUpdates.
 */
using System.Windows;
using System.Windows.Controls;

using NGHelp;

namespace NGSMSView
{
    /// <summary>
    /// Interaction logic for SMSPluginVersionItem.xaml
    /// </summary>
    public partial class SMSPluginVersionItem : UserControl
    {
        NGSolutionGlobals.ScannerPlugInVersion _PluginVersionObject;

        #region PluginSelectedEventRegion

        public delegate void PluginSelectedDelegate(NGSolutionGlobals.ScannerPlugInVersion SelectedItem);

        private PluginSelectedDelegate PluginSelectedEvent;

        public event PluginSelectedDelegate PluginSelected
        {
            add { PluginSelectedEvent += value; }
            remove { PluginSelectedEvent -= value; }
        }

        #endregion PluginSelectedEventRegion

        public SMSPluginVersionItem()
        {
            InitializeComponent();
        }

        public SMSPluginVersionItem(NGSolutionGlobals.ScannerPlugInVersion pluginVersion)
        {
            // The version is stored before UpdateControl, which reads it once InitializeComponent
            // has created the named controls; the parameterless constructor skips UpdateControl.
            _PluginVersionObject = pluginVersion;
            InitializeComponent();
            UpdateControl();
        }

        private void UpdateControl()
        {
            txtPluginVersion.Text = _PluginVersionObject.FirmwareDisplayName;

            // The tooltip repeats the name only when the text block trims it, measured with the
            // main window's font family.
            if (NGSolutionGlobals.UIUtility.IsTextTrimmed(txtPluginVersion, (NGApplicationManager.ApplicationManager.GetManager().MainWindowObject as Window).FontFamily))
                btnPluginVersion.ToolTip = _PluginVersionObject.FirmwareDisplayName;

            // Disabling the button keeps its click handler from running for an unavailable
            // version.
            if (_PluginVersionObject.IsAvailable == false)
            {
                btnPluginVersion.BorderBrush = System.Windows.Media.Brushes.Red;
                btnPluginVersion.IsEnabled = false;
                btnCheckForPluginVersionUpdates.Visibility = Visibility.Visible;
            }

            if(_PluginVersionObject.IsLatest && _PluginVersionObject.IsConnected==false)
            {
                pthUpArrow.Visibility = Visibility.Visible;
            }

        }

        /// <summary>
        /// The setter only stores the value; the text, tooltip and state set by UpdateControl are
        /// not refreshed.
        /// </summary>
        public NGSolutionGlobals.ScannerPlugInVersion PluginVersionObject
        {
            get { return _PluginVersionObject; }
            set { _PluginVersionObject = value; }
        }

        private void btnCheckForPluginVersionUpdates_Click(object sender, RoutedEventArgs e)
        {
            CheckForUpdates();

            // ShowDialog inside CheckForUpdates blocks, so the routed event is raised only after
            // the update dialog has closed.
            RaiseNGActionRoutedEvent(NGSolutionGlobals.GlobalEnumerations.GlobalActions.CheckForUpdates);
        }

        private void CheckForUpdates()
        {
            NGDialogs.ConfigPopupDialog _CheckForUpdatesWindow = new NGDialogs.ConfigPopupDialog();

            NGSolutionGlobals.CheckForUpdatesInfo CheckForUpdatesInfo = new NGSolutionGlobals.CheckForUpdatesInfo();
            CheckForUpdatesInfo.UpdateType = NGSolutionGlobals.GlobalEnumerations.CheckForUpdatesType.Plugin;
            CheckForUpdatesInfo.PluginVersion = _PluginVersionObject;

            _CheckForUpdatesWindow.SetDialogDisplayType(NGSolutionGlobals.GlobalEnumerations.LoadDialogType.CheckForUpdatesWindow, CheckForUpdatesInfo);
            _CheckForUpdatesWindow.Owner = NGApplicationManager.ApplicationManager.GetManager().MainWindowObject as Window;
            _CheckForUpdatesWindow.ShowDialog();
            _CheckForUpdatesWindow = null;
        }

        private void btnPluginVersion_Click(object sender, RoutedEventArgs e)
        {
            if (_PluginVersionObject.IsAvailable == true)
            {
                // Only a latest, unconnected version needs confirmation. The dialog receives its
                // CompatiblePluginState, and Cancel returns without raising the event.
                if (_PluginVersionObject.IsLatest == true && _PluginVersionObject.IsConnected == false)
                {
                    NGDialogs.MessageDialog markAsDefault = new NGDialogs.MessageDialog();
                    markAsDefault.SetMessageDialogType(NGSolutionGlobals.GlobalEnumerations.MessageDialogType.SMS_PluginConnectionError, _PluginVersionObject.CompatiblePluginState);
                    markAsDefault.Owner = NGApplicationManager.ApplicationManager.GetManager().MainWindowObject as Window;
                    markAsDefault.ShowDialog();
                    if (markAsDefault.ActionType == NGSolutionGlobals.GlobalEnumerations.MessageActionType.Cancel)
                        return;

                    markAsDefault = null;
                }

                // Invoked without a null check, so a subscriber must be attached before an
                // available version is clicked.
                PluginSelectedEvent(_PluginVersionObject);
            }
        }

        /// <summary>
        /// This is a global function that raises an event throughout the ManagerUI application.
        /// </summary>
        /// <param name="GlobalAction">The specific action to be performed through the event.</param>
        private void RaiseNGActionRoutedEvent(NGSolutionGlobals.GlobalEnumerations.GlobalActions GlobalAction)
        {
            NGSolutionGlobals.NGGlobalActionsRoutedEventArgs NGArgs = new NGSolutionGlobals.NGGlobalActionsRoutedEventArgs();
            NGArgs.ConfigMenuAction = GlobalAction;
            // The event is raised from this control with the action carried in ConfigMenuAction;
            // how far it travels depends on the routing strategy registered for
            // NGActionRoutedEvent.
            NGArgs.RoutedEvent = NGSolutionGlobals.NGGlobalActionsRoutedEvents.NGActionRoutedEvent;
            this.RaiseEvent(NGArgs);
        }

        private void ucPluginVersionItem_Loaded(object sender, RoutedEventArgs e)
        {

        }
    } //SMSPluginVersionItem

}
