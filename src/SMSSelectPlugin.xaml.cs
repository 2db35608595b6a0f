/*
 * Lists the scanner plug-ins a user can pick from and reports the outcome to its host through
 * events: a selection, an empty list or a back press. Both constructors load the markup, place an
 * SMSPluginSelectContent child in the grid and subscribe to its PluginSelected event, which is
 * re-raised as PluginlSelected. RefreshPlugInList clears the list and then fills it from one of
 * two sources, chosen by the USB flag. In USB mode it uses the application manager's online
 * scanner list; otherwise it uses CurrentFamily's plug-in list. NoPluginsError is raised when the
 * chosen source is empty.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Collections.Generic;
using NGSolutionGlobals;
using NGApplicationManager;
using NGHelp;
using NGDialogs;

namespace NGSMSView
{
    public partial class SMSSelectPlugin : UserControl
    {
        public delegate void PluginSelectedDelegate(ScannerPlugIn SelectedItem);
        public delegate void NoPluginsErrorDelegate();
        public delegate void BackButtonPressDelegate();
        /// <summary>
        /// This is read only in non-USB mode, and it must be set before RefreshPlugInList is called
        /// or nothing is listed.
        /// </summary>
        private NGSolutionGlobals.ScannerFamily _CurrentFamily;
        /// <summary>
        /// Holds the number of plug-ins found by the last refresh; ClearPlugInList resets it to
        /// zero.
        /// </summary>
        private int _PluginCount;
        /// <summary>
        /// Keyed collection returned by GetOnlineScannerList; only its values are turned into list
        /// items.
        /// </summary>
        private Dictionary<string, ScannerPlugIn> OnlinePlugins;
        private bool _IsUSB;
        /// <summary>
        /// Guards SelectPlugin_Loaded so its work runs once, since WPF can raise Loaded again each
        /// time the control re-enters the visual tree.
        /// </summary>
        private bool _IsLoaded;
        private SMSPluginSelectContent ucSelectPluginContent;
        /// <summary>
        /// Passed to every BuildPluginItem call; it stays null when the parameterless constructor
        /// is used.
        /// </summary>
        private SMSPanel sms_panel_ui_obj;

        #region Public Properties
        public NGSolutionGlobals.ScannerFamily CurrentFamily
        {
            get
            {
                return _CurrentFamily;
            }
            set
            {
                _CurrentFamily = value;
            }
        }

        public int PluginCount
        {
            get
            {
                return _PluginCount;
            }
            set
            {
                _PluginCount = value;
            }
        }

        public bool IsUSB
        {
            get
            {
                return _IsUSB;
            }
            set
            {
                _IsUSB = value;
            }
        }

        public bool IsLoaded
        {
            get
            {
                return _IsLoaded;
            }
            set
            {
                _IsLoaded = value;
            }
        }
        #endregion Public Properties
        #region Constructor
        /// <summary>
        /// Creates the content control before GenerateEventHandlers wires its events, as the
        /// other constructor does.
        /// </summary>
        public SMSSelectPlugin()
        {
            InitializeComponent();
            ucSelectPluginContent = new SMSPluginSelectContent();
            grdSMSPluginSelectContent.Children.Add(ucSelectPluginContent);
            GenerateEventHandlers();
            Loaded += new RoutedEventHandler(SelectPlugin_Loaded);
            // Only this constructor sets the help screen state; the USB/panel constructor does not
            // call CreateHelpBinder.
            CreateHelpBinder();
        }
        public SMSSelectPlugin(bool isUSB, SMSPanel sms_panel_ui)
        {
            _IsUSB = isUSB;
            InitializeComponent();
            sms_panel_ui_obj = sms_panel_ui;
            ucSelectPluginContent = new SMSPluginSelectContent();
            grdSMSPluginSelectContent.Children.Add(ucSelectPluginContent);
            GenerateEventHandlers();
            Loaded += new RoutedEventHandler(SelectPlugin_Loaded);
        }

        public void ShowHelpText()
        {
            // Fixes the first row of gdContent at 85 device-independent pixels; the Loaded handler
            // calls this once in USB mode.
            gdContent.RowDefinitions[0].Height = new GridLength(85);
        }

        /// <summary>
        /// Shows the "not my scanner" text in USB mode and collapses it otherwise.
        /// </summary>
        public void ToggleHelpGuides()
        {
            if (_IsUSB)
            {
                tbkNotMyScannerText.Visibility = Visibility.Visible;
            }
            else
            {
                tbkNotMyScannerText.Visibility = Visibility.Collapsed;
            }
        }

        private void CreateHelpBinder()
        {
            // Records the plug-in selection screen as the help state of whichever tab is current.
            NGHelpProvider.SetTabScreenState(NGHelpProvider.CurrentTab, NGHelp.HelpScreenState.SMSSelectPluginScreen);
        }
        #endregion Constructor
        
        #region Event Generator
        /// <summary>
        /// Links the events of the user control to the necessary interaction functionality.
        /// </summary>
        private void GenerateEventHandlers()
        {
            /* wire event handlers. */
            ucSelectPluginContent.PluginSelected += new SMSPluginSelectContent.PluginSelectedDelegate(ucSelectPluginContent_PluginSelected);
        }
        #endregion Event Generator

        #region Event Handling
        /// <summary>
        /// Unlike the family control, these events get no default subscriber, so every raise in
        /// this class checks for null first.
        /// </summary>
        public event PluginSelectedDelegate PluginlSelected;
        public event NoPluginsErrorDelegate NoPluginsError;
        public event BackButtonPressDelegate BackButtonPressed;

        #endregion Event Handling

        #region Loaded Event
        private void SelectPlugin_Loaded(object sender, RoutedEventArgs e)
        {
            if (!_IsLoaded)
            {
                _IsLoaded = true;
                if (_IsUSB)
                {
                    ShowHelpText();
                }
            }
        }
        #endregion Loaded Event

        #region Methods

        public void RefreshPlugInList(SMSPackage sms_package)
        {
            // Clearing first makes each refresh replace the items instead of appending to them.
            ClearPlugInList();
            if (_IsUSB)
            {
                RefreshUSBList(sms_package);
            }
            else
            {
                // If no family is set in non-USB mode, the list stays empty and NoPluginsError is
                // not raised.
                if (CurrentFamily != null)
                {
                    PluginCount = CurrentFamily.ScannerPlugInList.Count;
                    // For example, a family with 3 plug-ins sets PluginCount to 3 and builds 3
                    // items in list order; a family with 0 raises NoPluginsError and builds
                    // nothing.
                    if (PluginCount == 0)
                    {
                        if (NoPluginsError != null)
                        {
                            NoPluginsError();
                        }
                    }
                    else
                    {
                            for (int i = 0; i < CurrentFamily.ScannerPlugInList.Count; i++)
                            {
                                ucSelectPluginContent.BuildPluginItem(CurrentFamily.ScannerPlugInList[i], sms_package, sms_panel_ui_obj);
                            }
                    }
                }
            }
        }

        public void RefreshUSBList(SMSPackage sms_package)
        {
            OnlinePlugins = ApplicationManager.GetManager().GetOnlineScannerList();
            PluginCount = OnlinePlugins.Count;
            if (PluginCount == 0)
            {
                if (NoPluginsError != null)
                {
                    NoPluginsError();
                }
            }
            else
            {
                if (OnlinePlugins != null)
                {
                    foreach (ScannerPlugIn item in OnlinePlugins.Values)
                    {
                        // Dispatcher.Invoke runs each build synchronously on the control's UI
                        // thread, one call per plug-in, so the method returns only after every
                        // item has been added.
                        this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Action(() =>
                        {
                            ucSelectPluginContent.BuildPluginItem(item, sms_package, sms_panel_ui_obj);
                        }));
                    }
                }
            }
        }

        public void ClearPlugInList()
        {
            ucSelectPluginContent.ClearPluginList();
            // The count is reset alongside the visible items so the two stay consistent between
            // refreshes.
            PluginCount = 0;
        }
        #endregion Methods
        #region Other Event Handlers
        private void ucSelectPluginContent_PluginSelected(ScannerPlugIn SelectedItem)
        {
            if (PluginlSelected != null)
            {
                PluginlSelected(SelectedItem);
            }

        }
        #endregion Other Event Handlers

        private void btnC4U_Click(object sender, RoutedEventArgs e)
        {
            // Opens a modal check-for-updates dialog set to query the server. Making the main
            // window its owner keeps the dialog above that window.
            ConfigPopupDialog c4u = new ConfigPopupDialog();
            CheckForUpdatesInfo command = new NGSolutionGlobals.CheckForUpdatesInfo();
            command.UpdateType = GlobalEnumerations.CheckForUpdatesType.QUERY_SERVER;
            c4u.SetDialogDisplayType(GlobalEnumerations.LoadDialogType.CHECK_FOR_UPDATES, command);
            c4u.Owner = ApplicationManager.GetManager().MainWindowObject as Window;
            
            c4u.ShowDialog();
            c4u = null;
        }

        private void btnNewConfigBack_Click(object sender, RoutedEventArgs e)
        {
            if (BackButtonPressed != null)
            {
                BackButtonPressed();
            }
        }


    }
}
