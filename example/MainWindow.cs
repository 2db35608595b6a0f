using System;
using System.Windows;
using System.Windows.Controls;
using NGApplicationManager;
using NGDialogs;
using NGHelp;
using NGSMSView;
using NGSolutionGlobals;

namespace SMSExample
{
    /// <summary>
    /// The shortest host of the SMS module: the program's main window with one tab a package,
    /// serving the menu actions that belong to this module.
    /// </summary>
    public class MainWindow : Window
    {
        private readonly TabControl tabs = new TabControl();

        [STAThread]
        public static void Main()
        {
            new Application().Run(new MainWindow());
        }

        public MainWindow()
        {
            Title = "SMS Package";
            Width = 1100;
            Height = 760;
            Content = tabs;
            ApplicationManager.GetManager().MainWindowObject = this;
            AddHandler(NGGlobalActionsRoutedEvents.NGActionRoutedEvent, new RoutedEventHandler(OnAction));
            tabs.SelectionChanged += (s, e) =>
            {
                if (e.Source == tabs && tabs.SelectedItem != null)
                    NGHelpProvider.CurrentTab = ((SMSMasterView)((TabItem)tabs.SelectedItem).Content).TabGUID;
            };
            AddTab(new SMSMasterView());
        }

        private void AddTab(SMSMasterView view)
        {
            TabItem tab = new TabItem { Header = view.Sms_Package.Name == "" ? "New SMS package" : view.Sms_Package.Name, Content = view };
            view.TabGUID = Guid.NewGuid();
            view.SMSPackageNameChanged += (guid, name) => tab.Header = name == "" ? "New SMS package" : name;
            view.RefreshRecentFiles += () => Title = "SMS Package - " + view.Sms_Package.Filename;
            tabs.Items.Add(tab);
            tabs.SelectedItem = tab;
        }

        /// <summary>
        /// New, open and quit are served here; the other actions belong to modules of the larger
        /// program and are left alone.
        /// </summary>
        private void OnAction(object sender, RoutedEventArgs e)
        {
            switch (((NGGlobalActionsRoutedEventArgs)e).ConfigMenuAction)
            {
                case GlobalEnumerations.GlobalActions.MNU_ACTION_NEW_SMS:
                    AddTab(new SMSMasterView());
                    break;
                case GlobalEnumerations.GlobalActions.MNU_ACTION_OPEN_SMS:
                    OpenPackage();
                    break;
                case GlobalEnumerations.GlobalActions.MENU_FILE_QUIT:
                    Close();
                    break;
            }
        }

        private void OpenPackage()
        {
            ApplicationManager manager = ApplicationManager.GetManager();
            string[] files = NGCommonDialogs.OpenConfiguration(manager.Resources.GetSettingNode("/appconfig/settings/file/smspackage/location"),
                manager.Resources.GetSettingNode("/appconfig/settings/file/smspackage/filter"), false);
            if (files.Length == 0)
                return;
            SMSPackage package;
            GlobalEnumerations.IOReturnCodes code = manager.OpenSMSPackage(files[0], out package);
            if (code == GlobalEnumerations.IOReturnCodes.SUCCESS)
            {
                AddTab(new SMSMasterView(package));
                return;
            }
            MessageDialog message = new MessageDialog { Owner = this };
            message.SetMessageDialogType(code == GlobalEnumerations.IOReturnCodes.NOT_FOUND ? GlobalEnumerations.MessageDialogType.FILE_PATH_NOT_FOUND
                : code == GlobalEnumerations.IOReturnCodes.ACCESS_DENIED ? GlobalEnumerations.MessageDialogType.FILE_ACCESS_DENIED
                : GlobalEnumerations.MessageDialogType.FILE_UNKNOWN_ERROR, GlobalEnumerations.IOCategory.OPEN);
            message.ShowDialog();
        }
    }
}
