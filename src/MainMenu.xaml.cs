/*
 * Code-behind for the application's main menu, which dispatches clicks in two ways.
 * Package-editing commands (save, add rule, drop rule, print, email) raise plain C# events that a
 * host subscribes to. The remaining items raise one shared routed event whose arguments carry a
 * GlobalEnumerations.GlobalActions value, so any handler for that routed event on the element's
 * route can act on the menu choice. The how-to videos item opens a web page directly.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Diagnostics;
using NGSolutionGlobals;
namespace NGSMSView
{
    public partial class MainMenu : UserControl
    {
        /// <summary>
        /// Parameterless delegate types, one per package command event below.
        /// </summary>
        public delegate void SaveSMSFileDelegate();

        public delegate void AddRuleDelegate();

        public delegate void DropRuleDelegate();

        public delegate void PrintSMSDelegate();

        public delegate void EmailPackageDelegate();
        
        public MainMenu()
        {
            InitializeComponent();
        }

        public event MainMenu.SaveSMSFileDelegate SaveSMSFile;

        public event MainMenu.AddRuleDelegate AddRule;

        public event MainMenu.DropRuleDelegate DropRule;

        public event MainMenu.PrintSMSDelegate PrintSMS;

        public event MainMenu.EmailPackageDelegate EmailSMS;
        
        private void mnuSave_Click(object sender, RoutedEventArgs e)
        {
            // Invoked without a null check, so a SaveSMSFile subscriber must be attached before
            // this item is clicked; the same holds for AddRule, DropRule and PrintSMS below.
            SaveSMSFile();
        }

        private void mnuAddRule_Click(object sender, RoutedEventArgs e)
        {
            AddRule();
        }

        private void mnuDropRule_Click(object sender, RoutedEventArgs e)
        {
            DropRule();
        }

        private void mnuPrint_Click(object sender, RoutedEventArgs e)
        {
            PrintSMS();
        }

        private void mniSmsPkgEmail_Click(object sender, RoutedEventArgs e)
        {
            // Email is the only direct event guarded against having no subscriber; with none
            // attached the click does nothing.
            if (EmailSMS == null)
                return;
            EmailSMS();
        }

        private void mniNewConfiguration_Click(object sender, RoutedEventArgs e)
        {
            // Each file and action item maps to one GlobalActions value and goes through
            // RaiseNGActionRoutedEvent.
            this.RaiseNGActionRoutedEvent(GlobalEnumerations.GlobalActions.MENU_FILE_NEW);
        }

        private void mnOpenConfiguration_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseNGActionRoutedEvent(GlobalEnumerations.GlobalActions.MENU_FILE_OPEN);
        }

        private void mnUpdate123Scan_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseNGActionRoutedEvent(GlobalEnumerations.GlobalActions.MENU_FILE_UPDATE123SCAN);
        }

        private void mnLoadConfiguration_Click(object sender, RoutedEventArgs e)
        {
            // The load-configuration item is reported as MENU_FILE_SYNC_GUN.
            this.RaiseNGActionRoutedEvent(GlobalEnumerations.GlobalActions.MENU_FILE_SYNC_GUN);
        }

        private void mnPrintBarcodes_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseNGActionRoutedEvent(GlobalEnumerations.GlobalActions.MENU_FILE_PRINT_BARCODES);
        }

        private void mnViewLocalUSBScanners_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseNGActionRoutedEvent(GlobalEnumerations.GlobalActions.MENU_FILE_VIEW_USB_SCANNERS);
        }

        private void mnViewLocalRS232Scanners_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseNGActionRoutedEvent(GlobalEnumerations.GlobalActions.MENU_FILE_VIEW_RS232_SCANNERS);
        }

        private void mnModifyDataRulesLibrary_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseNGActionRoutedEvent(GlobalEnumerations.GlobalActions.MENU_MODIFY_DATA_RULES_LIB);
        }

        private void mnUpdateFirmware_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseNGActionRoutedEvent(GlobalEnumerations.GlobalActions.MENU_FILE_UPDATE_FIRMWARE);
        }

        private void mnHelpForThisScreen_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseNGActionRoutedEvent(GlobalEnumerations.GlobalActions.MENU_FILE_HELP);
        }

        private void mnQuitApplication_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseNGActionRoutedEvent(GlobalEnumerations.GlobalActions.MENU_FILE_QUIT);
        }

        private void mnuNewSMSPackage_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseNGActionRoutedEvent(GlobalEnumerations.GlobalActions.MNU_ACTION_NEW_SMS);
        }

        private void mnuOpenSMSPackage_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseNGActionRoutedEvent(GlobalEnumerations.GlobalActions.MNU_ACTION_OPEN_SMS);
        }

        private void RaiseNGActionRoutedEvent(GlobalEnumerations.GlobalActions GlobalAction)
        {
            // The same args type serves every menu action; handlers tell the actions apart by
            // ConfigMenuAction.
            NGGlobalActionsRoutedEventArgs actionRoutedEventArgs = new NGGlobalActionsRoutedEventArgs();
            actionRoutedEventArgs.ConfigMenuAction = GlobalAction;
            // RaiseEvent uses the RoutedEvent set on the args to decide which event is raised, so
            // it must be set before the call.
            actionRoutedEventArgs.RoutedEvent = NGGlobalActionsRoutedEvents.NGActionRoutedEvent;
            // Raised from this control, so handlers on the element route for NGActionRoutedEvent
            // receive it.
            this.RaiseEvent(actionRoutedEventArgs);
        }

        private void mniHowToVideos_Click(object sender, RoutedEventArgs e)
        {
            showWebPage("http://www.scannervendor.example/scannerhowtovideos");
        }

        private void showWebPage(string URL)
        {
            try
            {
                // The shell opens the URL with its default handler for the scheme.
                Process.Start(URL);
            }
            catch (System.ComponentModel.Win32Exception noBrowser)
            {
                // Only a Win32Exception with this exact ErrorCode is shown; other Win32Exceptions
                // are dropped without a message.
                if (noBrowser.ErrorCode == -2147467259)
                    MessageBox.Show(noBrowser.Message);
            }
            catch (Exception other)
            {
                MessageBox.Show(other.Message);
            }
        }

        private void mnOpenStatsFile_Click(object sender, RoutedEventArgs e)
        {
            // Opening a stats file and opening statistics raise separate actions.
            this.RaiseNGActionRoutedEvent(GlobalEnumerations.GlobalActions.MNU_ACTION_OPEN_STATS_FILE);
        }

        private void mnuOpenStatistics_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseNGActionRoutedEvent(GlobalEnumerations.GlobalActions.MNU_ACTION_OPEN_STATISTICS);
        }
    }
}
