/*
 * Wraps the family selection content and relays its ScannerFamilySelected event outward through an
 * event of the same shape. It also offers a button that opens the application check-for-updates
 * dialog.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using NGHelp;


namespace NGSMSView
{
    /// <summary>
    /// Interaction logic for SMSSelectFamily.xaml
    /// </summary>
    public partial class SMSSelectFamily : UserControl
    {
        #region ScannerFamilySelectedEventRegion

        public delegate void ScannerFamilySelectedDelegate(NGSolutionGlobals.ScannerFamily SelectedItem);

        private ScannerFamilySelectedDelegate ScannerFamilySelectedEvent;

        public event ScannerFamilySelectedDelegate ScannerFamilySelected
        {
            add { ScannerFamilySelectedEvent += value; }
            remove { ScannerFamilySelectedEvent -= value; }
        }

        #endregion ScannerFamilySelectedEventRegion

        public SMSSelectFamily()
        {
            InitializeComponent();
            // Subscribing in the constructor puts the relay in place before any family can be
            // picked.
            GenerateEventHandlers();

            // Empty default handler, so raising the event never hits a null delegate
            this.ScannerFamilySelectedEvent += (NGSolutionGlobals.ScannerFamily SelectedItem) => { };
        }

        /// <summary>
        /// initial the registration of all event handlers
        /// </summary>
        private void GenerateEventHandlers()
        {
            ucSelectedFamilyContent.ScannerFamilySelected += new SMSSelectFamilyContent.ScannerFamilySelectedDelegate(ucSelectedFamilyContent_ScannerFamilySelected);
        }

        /// <summary>
        /// re-emit the family selected event to outside world.
        /// </summary>
        /// <param name="SelectedItem"></param>
        private void ucSelectedFamilyContent_ScannerFamilySelected(NGSolutionGlobals.ScannerFamily SelectedItem)
        {
            // The no-op handler is added privately, so no outside remove can take it off, and the
            // delegate stays non-null for this call.
            ScannerFamilySelectedEvent(SelectedItem);
        }

        private void btnC4U_Click(object sender, RoutedEventArgs e)
        {
            // Uses the same dialog as the plugin update check, but with UpdateType App and no
            // plugin version; ShowDialog blocks until it closes, and then the local is cleared.
            NGDialogs.ConfigPopupDialog _CheckForUpdatesWindow = new NGDialogs.ConfigPopupDialog();

            NGSolutionGlobals.CheckForUpdatesInfo CheckForUpdatesInfo = new NGSolutionGlobals.CheckForUpdatesInfo();
            CheckForUpdatesInfo.UpdateType = NGSolutionGlobals.GlobalEnumerations.CheckForUpdatesType.App;

            _CheckForUpdatesWindow.SetDialogDisplayType(NGSolutionGlobals.GlobalEnumerations.LoadDialogType.CheckForUpdatesWindow, CheckForUpdatesInfo);
            _CheckForUpdatesWindow.Owner = NGApplicationManager.ApplicationManager.GetManager().MainWindowObject as Window;
            _CheckForUpdatesWindow.ShowDialog();
            _CheckForUpdatesWindow = null;
        }
    }
}
