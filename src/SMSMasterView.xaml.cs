/*
 * Hosts an editor for one SMS package that switches between a step-by-step configuration panel and
 * a summary layout. Construction wires the button bar and main menu to handlers and places a new
 * SMSPanel in the scroll viewer; the constructor that takes a package then shows the summary at
 * once. Panel navigation and the Back/Next buttons recompute which wizard buttons are enabled from
 * the panel's current position. Saving checks completeness, asks for a file, raises the
 * name-changed event, stores the chosen path on the package and saves through the application
 * manager, then refreshes recent files or shows an error dialog. The summary returns to editing
 * through wizardStart or a list item action.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.IO;

using NGSolutionGlobals;
using NGDialogs;
using NGApplicationManager;

namespace NGSMSView
{
    public partial class SMSMasterView : UserControl
    {
        /// <summary>
        /// The package being edited, shared by the panel, the summary, printing, email and save; it
        /// comes from the application manager in the default constructor or from the caller in the
        /// other.
        /// </summary>
        private SMSPackage sms_package;
        private SMSPanel sms_panel;

        public SMSPanel GetSMSPanel
        {
            get { return sms_panel; }
        }

        public Guid TabGUID
        {
            get { return _tabGUID; }
            set { _tabGUID = value; }
        }

        /// <summary>
        /// Passed to name-changed subscribers so they can tell which tab to update; it stays
        /// Guid.Empty until a caller sets TabGUID.
        /// </summary>
        private Guid _tabGUID = Guid.Empty;

        private string _PackageFileName = string.Empty;
        public SMSPackage Sms_Package
        {
            get { return sms_package; }
        }

        public string PackageFileName
        {
            get { return _PackageFileName; }
            set { _PackageFileName = value; }
        }

        /// <summary>
        /// Nothing in this class assigns this apart from the property setter.
        /// </summary>
        private bool _IsSaved = true;
        public bool IsSaved
        {
            get { return _IsSaved; }
            set { _IsSaved = value; }
        }

        /// <summary>
        /// Kept separately from sms_package.Filename; SaveSMSPackage writes the package's Filename
        /// and _PackageFileName, not this field.
        /// </summary>
        string sms_filename = "";
        public string SMSFileName
        {
            get { return sms_filename; }
            set{sms_filename = value;}
        }

        private Positions current_position;
        public delegate void RefreshRecentFileDelegate();
        public delegate void UpdateTabHeaderDelegate(Guid GUID, string name);
        /// <summary>
        /// Backing delegate for RefreshRecentFiles; SaveSMSPackage calls it with no null check
        /// after a successful save, so at least one subscriber must be attached before a save
        /// succeeds.
        /// </summary>
        RefreshRecentFileDelegate RefreshRecentFilesHandler;//Define RefreshRecentFilesHandler as new delegate
        public event RefreshRecentFileDelegate RefreshRecentFiles
        {
            add { RefreshRecentFilesHandler += value; }
            remove { RefreshRecentFilesHandler -= value; }
        }

        /// <summary>
        /// Backing delegate for SMSPackageNameChanged, called with TabGUID and the package name
        /// after a main link click and after a file is chosen on save; both call sites check it for
        /// null.
        /// </summary>
        UpdateTabHeaderDelegate SMSPackageNameChangedHandler;

        public event UpdateTabHeaderDelegate SMSPackageNameChanged
        {
            add { SMSPackageNameChangedHandler += value; }
            remove { SMSPackageNameChangedHandler -= value; }
        }
        /// <summary>
        /// Uses the application manager's package and stays on the configuration panel at its first
        /// step.
        /// </summary>
        public SMSMasterView()
        {
            InitializeComponent();

            sms_package = ApplicationManager.GetManager().GetSMSPackage();
            SetupSystemDelegates();
            CreateNewSMSPanel();
        }

        /// <summary>
        /// Handlers and the panel must exist before DoneButton_Click, which reads
        /// sms_panel.SelectedRulePanel and builds the summary item from sms_panel; this view
        /// therefore opens in summary mode.
        /// </summary>
        public SMSMasterView(SMSPackage Package)
        {
            InitializeComponent();

            sms_package = Package;
            SetupSystemDelegates();
            CreateNewSMSPanel();
            this.DoneButton_Click();
        }


        private enum Positions
        {
            NAMES_NOTES,
            DEVICES,
            LOGS,
            ACTIVATION_TRIGGER,
            LOAD_PRINT
        }


        /// <summary>
        /// Binds a new panel to this view, subscribes to its clicks and shows it, then sets the
        /// buttons for the first step, where Back is disabled and Next enabled.
        /// </summary>
        private void CreateNewSMSPanel()
        {
            this.sms_panel = new SMSPanel(this);
            this.sms_panel.RuleItemClick += new SMSPanel.RuleItemClickHandler(sms_panel_RuleItemClick);
            this.sms_panel.MainLinkClick += new SMSPanel.ClickMainLinkHandler(sms_panel_MainLinkClick);
            this.scrlvwrSMSPanel.Content = this.sms_panel;
            SetNavigationButtonEnableDisable(SMSPanel.Positions.NAMES_NOTES);
        }



        /// <summary>
        /// A main link click can move the panel to any step, so the buttons are recomputed from its
        /// position, and the tab header is told the current package name.
        /// </summary>
        void sms_panel_MainLinkClick(object sender, RuleCategoryArgs rparam)
        {
            SetNavigationButtonEnableDisable(this.sms_panel.CurrentPosition);
            if (SMSPackageNameChangedHandler != null)
            {
                SMSPackageNameChangedHandler(this.TabGUID, this.sms_package.Name);
            }
        }

        void sms_panel_RuleItemClick(object sender, RuleDataArgs rdata)
        {
            SetNavigationButtonEnableDisable(this.sms_panel.CurrentPosition);
        }

        /// <summary>
        /// The bars are created by InitializeComponent, so this must run after it; each constructor
        /// calls it once, so each handler is attached once.
        /// </summary>
        private void SetupSystemDelegates()
        {
            this.barControlButtons.DoneButton += new SMSButtonBar.DoneButtonDelegate(DoneButton_Click);
            this.barControlButtons.CancelButton += new SMSButtonBar.CancelButtonDelegate(CancelButton_Click);
            this.barControlButtons.NextButton += new SMSButtonBar.NextButtonDelegate(NextButton_Click);
            this.barControlButtons.BackButton += new SMSButtonBar.BackButtonDelegate(BackButton_Click);

            this.barMainMenu.SaveSMSFile += new MainMenu.SaveSMSFileDelegate(SaveSMSFile_Click);
            this.barMainMenu.AddRule += new MainMenu.AddRuleDelegate(AddRule_Click);
            this.barMainMenu.DropRule += new MainMenu.DropRuleDelegate(DropRule_Click);
            this.barMainMenu.PrintSMS += new MainMenu.PrintSMSDelegate(PrintSMS_Click);
            this.barMainMenu.EmailSMS += new MainMenu.EmailPackageDelegate(EmailSMS_Click);
        }

        /// <summary>
        /// Undoes what DoneButton_Click hides. Add Rule is always enabled, but Drop Rule only when
        /// the package has more than one rule: with one rule it stays disabled, so the menu cannot
        /// drop the last rule.
        /// </summary>
        public void smsSummaryLayOut_wizardStart()
        {
            this.barMainMenu.mnuAddRule.IsEnabled = true;
            if (this.sms_package.Rules.Count > 1)
            {
                this.barMainMenu.mnuDropRule.IsEnabled = true;
            }
            else
            {
                this.barMainMenu.mnuDropRule.IsEnabled = false;
            }

            this.barMainMenu.mnuAddRule.Visibility = Visibility.Visible;
            this.barMainMenu.mnuDropRule.Visibility = Visibility.Visible;
            this.gdSMSSummaryholder.Visibility = Visibility.Collapsed;
            this.grPackageConfigHosder.Visibility = Visibility.Visible;
            this.barControlButtons.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Opens the instructions dialog modally over the main window, with no scanner data.
        /// </summary>
        public void SMSLoadingInstructions_Clicked()
        {
            ConfigPopupDialog configdialog = new ConfigPopupDialog();

            configdialog.Owner = ApplicationManager.GetManager().MainWindowObject as Window;
            configdialog.SetReportDialogDisplayType(GlobalEnumerations.LoadDialogType.SMS_INSTRUCTIONS, null);

            configdialog.ShowDialog();
            configdialog = null;
        }

        /// <summary>
        /// The wait cursor covers only the building of the scanner object and is cleared before the
        /// modal print dialog opens.
        /// </summary>
        public void PrintSMS_Click()
        {
            Mouse.OverrideCursor = Cursors.Wait;

            Scanner scanner_dom = ApplicationManager.GetManager().GetSMSScannerDOM(this.sms_package);

            Mouse.OverrideCursor = null;

            ConfigPopupDialog configdialog = new ConfigPopupDialog();

            configdialog.Owner = ApplicationManager.GetManager().MainWindowObject as Window;
            configdialog.SetReportDialogDisplayType(GlobalEnumerations.LoadDialogType.SMS_PRINT, scanner_dom);

            configdialog.ShowDialog();
            configdialog = null;
        }

        /// <summary>
        /// The wait cursor stays while the failure dialog is open and is cleared only after it
        /// closes, on either outcome.
        /// </summary>
        public void EmailSMS_Click()
        {
            Mouse.OverrideCursor = Cursors.Wait;
            if (!ApplicationManager.GetManager().EmailSMSPackage(this.sms_package))
            {
                MessageDialog emailFailMessage = new MessageDialog();
                emailFailMessage.SetMessageDialogType(GlobalEnumerations.MessageDialogType.SMS_EMAIL_FAILURE);
                emailFailMessage.Owner = ApplicationManager.GetManager().MainWindowObject as Window;
                emailFailMessage.ShowDialog();
                emailFailMessage = null;
            }
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Removes the panel's own current rule, but only when the user answers YES; any other
        /// answer leaves the rules unchanged.
        /// </summary>
        private void DropRule_Click()
        {
            MessageDialog messagedialog = new MessageDialog();
            messagedialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.SMS_DROP_RULE);
            messagedialog.Owner = ApplicationManager.GetManager().MainWindowObject as Window;
            messagedialog.ShowDialog();
            if (messagedialog.ActionType == GlobalEnumerations.MessageActionType.YES)
                this.sms_panel.RemoveRule();
            messagedialog = null;
        }

        /// <summary>
        /// Same confirmation as the parameterless overload, but removes the rule panel the caller
        /// passes in.
        /// </summary>
        public void DropRule_Click(RulePanel rule_panel)
        {
            MessageDialog messagedialog = new MessageDialog();
            messagedialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.SMS_DROP_RULE);
            messagedialog.Owner = ApplicationManager.GetManager().MainWindowObject as Window;
            messagedialog.ShowDialog();
            if (messagedialog.ActionType == GlobalEnumerations.MessageActionType.YES)
                this.sms_panel.RemoveRule(rule_panel);
            messagedialog = null;

        }

        /// <summary>
        /// If a rule is selected and its validation popup returns false, nothing is added;
        /// otherwise the package decides whether a rule may be added and shows the prohibited
        /// dialog when AddNewRule returns false.
        /// </summary>
        public void AddRule_Click()
        {
            if (this.sms_panel.SelectedRulePanel != null)
            {
                if (!this.sms_panel.SelectedRulePanel.PopInvlidConfigFileMessage())
                {
                    return;
                }
            }


            SMSRule new_rule;
            if (this.sms_package.AddNewRule(out new_rule))
            {
                Mouse.OverrideCursor = Cursors.Wait;
                this.sms_panel.AddNewRule(new_rule);
                Mouse.OverrideCursor = null;
            }
            else
            {
                MessageDialog messagedialog = new MessageDialog();
                messagedialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.ADD_SMSRULE_PROHIBITED);
                messagedialog.Owner = ApplicationManager.GetManager().MainWindowObject as Window;
                messagedialog.ShowDialog();
            }
        }


        /// <summary>
        /// The result of SaveSMSPackage is ignored here.
        /// </summary>
        public void SaveSMSFile_Click()
        {
            SaveSMSPackage();
        }

        /// <summary>
        /// Returns true after a successful save or when the user declines to save an incomplete
        /// package, and false when the file dialog is cancelled or the save fails.
        /// </summary>
        public bool SaveSMSPackage()
        {
            if (!this.sms_package.IsComplete)
            {
                MessageDialog messagedialog = new MessageDialog();
                messagedialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.SMS_INCOMPLETE);
                messagedialog.Owner = ApplicationManager.GetManager().MainWindowObject as Window;
                messagedialog.ShowDialog();
                // Any answer other than YES ends the save here, before the file dialog, and still
                // returns true.
                if (messagedialog.ActionType != NGSolutionGlobals.GlobalEnumerations.MessageActionType.YES)
                {
                    messagedialog = null;
                    return true;
                }
                messagedialog = null;
            }

            string file_name = "";
            string file_path = "";
            // With no file yet, the name is built from the package name and the current date, so a
            // package named Lab gives "SMS Package_Lab_" followed by the yyyy.MM.dd date and
            // ".smspkg", in the folder from settings; otherwise the existing name and folder are
            // offered again.
            if (this.sms_package.Filename == "")
            {
                file_name = "SMS Package_" + this.sms_package.Name + "_" + DateTime.Now.ToString("yyyy.MM.dd") + ".smspkg";
                file_path = ApplicationManager.GetManager().Resources.GetSettingNode(@"/appconfig/settings/file/smspackage/location");
            }
            else
            {
                file_name = System.IO.Path.GetFileName(this.sms_package.Filename);
                file_path = System.IO.Path.GetDirectoryName(this.sms_package.Filename);
            }

            Mouse.OverrideCursor = Cursors.Wait;
            string selectedFileName = NGCommonDialogs.SaveSMSPackage(file_path, file_name, ".smspkg", ApplicationManager.GetManager().Resources.GetSettingNode(@"/appconfig/settings/file/smspackage/filter"));
            Mouse.OverrideCursor = null;
           
            // A null or empty result means the dialog was cancelled; nothing on the package has
            // changed at this point.
            if (string.IsNullOrEmpty(selectedFileName))
                return false;
            // Raised before the write, so subscribers are notified even if the save then fails.
            if (this.SMSPackageNameChangedHandler != null)
            {
                this.SMSPackageNameChangedHandler(this.TabGUID, this.sms_package.Name);
            }

            // The package keeps this path even if the write below fails.
            this.sms_package.Filename = selectedFileName;

            GlobalEnumerations.IOReturnCodes return_code = ApplicationManager.GetManager().SaveSMSPackage(this.sms_package, this.sms_package.Filename, true);
            if (return_code == NGSolutionGlobals.GlobalEnumerations.IOReturnCodes.SUCCESS)
            {
                RefreshRecentFilesHandler();
                // Holds the package's Name, not the file path.
                this._PackageFileName = sms_package.Name;
                return true;
            }
            else
            {
                MessageDialog messagedialog = new MessageDialog();
                // Each IO code maps to a message type in the SAVE_AS category; UNKNOWN and any
                // unlisted code both show FILE_UNKNOWN_ERROR.
                switch (return_code)
                {
                    case GlobalEnumerations.IOReturnCodes.WRITE_FAILED:
                        messagedialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.FILE_WRITE_ERROR,
                            GlobalEnumerations.IOCategory.SAVE_AS);
                        break;
                    case GlobalEnumerations.IOReturnCodes.NOT_FOUND:
                        messagedialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.FILE_PATH_NOT_FOUND,
                            GlobalEnumerations.IOCategory.SAVE_AS);
                        break;
                    case GlobalEnumerations.IOReturnCodes.ACCESS_DENIED:
                        messagedialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.FILE_ACCESS_DENIED,
                            GlobalEnumerations.IOCategory.SAVE_AS);
                        break;
                    case GlobalEnumerations.IOReturnCodes.UNKNOWN:
                        messagedialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.FILE_UNKNOWN_ERROR,
                            GlobalEnumerations.IOCategory.SAVE_AS);
                        break;
                    case GlobalEnumerations.IOReturnCodes.ALREADY_EXISTS:
                        messagedialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.FILE_EXISTS,
                            GlobalEnumerations.IOCategory.SAVE_AS);
                        break;
                    default:
                        messagedialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.FILE_UNKNOWN_ERROR,
                            GlobalEnumerations.IOCategory.SAVE_AS);
                        break;
                }
                messagedialog.Owner = ApplicationManager.GetManager().MainWindowObject as Window;
                messagedialog.ShowDialog();
                messagedialog = null;
                return false;
            }
        }



        /// <summary>
        /// BackNext(true) moves one step forward and returns the step it lands on, which drives the
        /// button states.
        /// </summary>
        private void NextButton_Click()
        {
            SMSPanel.Positions position = this.sms_panel.BackNext(true);
            SetNavigationButtonEnableDisable(position);
        }

        private void BackButton_Click()
        {
            SMSPanel.Positions position = this.sms_panel.BackNext(false);
            SetNavigationButtonEnableDisable(position);
        }

        /// <summary>
        /// NAMES_NOTES is treated as the first step, so Back is disabled there, and LOAD_PRINT as
        /// the last, so Next is disabled there; every other step enables both.
        /// </summary>
        private void SetNavigationButtonEnableDisable(SMSPanel.Positions position)
        {
            switch (position)
            {
                case NGSMSView.SMSPanel.Positions.NAMES_NOTES:
                    this.barControlButtons.btnBackWizard.IsEnabled = false;
                    this.barControlButtons.btnNextWizard.IsEnabled = true;
                    break;
                case NGSMSView.SMSPanel.Positions.LOAD_PRINT:
                    this.barControlButtons.btnNextWizard.IsEnabled = false;
                    this.barControlButtons.btnBackWizard.IsEnabled = true;
                    break;
                default:
                    this.barControlButtons.btnNextWizard.IsEnabled = true;
                    this.barControlButtons.btnBackWizard.IsEnabled = true;
                    break;
            }
        }

        

        /// <summary>
        /// Uses the same validation gate as AddRule_Click, then hides the rule menu items, the
        /// configuration panel and the button bar and shows the summary. The layout is created once
        /// and subscribes to wizardStart once; the summary item is created on first use and
        /// refreshed with Update() afterwards, so no handler is attached twice.
        /// </summary>
        private void DoneButton_Click()
        {
            if (this.sms_panel.SelectedRulePanel != null)
            {
                if (!this.sms_panel.SelectedRulePanel.PopInvlidConfigFileMessage())
                {
                    return;
                }
            }

            this.barMainMenu.mnuAddRule.IsEnabled = false;
            this.barMainMenu.mnuAddRule.Visibility = Visibility.Collapsed;
            this.barMainMenu.mnuDropRule.IsEnabled = false;
            this.barMainMenu.mnuDropRule.Visibility = Visibility.Collapsed;
            this.grPackageConfigHosder.Visibility = Visibility.Collapsed;
            this.barControlButtons.Visibility = Visibility.Collapsed;
            this.gdSMSSummaryholder.Visibility = Visibility.Visible;
            if (this.smsSummaryViewLayOut == null)
            {
                this.smsSummaryViewLayOut = new SMSSummaryViewLayout();
                this.smsSummaryViewLayOut.wizardStart += new SMSSummaryViewLayout.WizarStart(smsSummaryLayOut_wizardStart);
            }
            if (this.smsSummaryItem == null)
            {
                // Clears the stack panel so it holds only this one summary item.
                this.smsSummaryViewLayOut.smsConfigSummary.stkpnlSummaryItem.Children.Clear();
                this.smsSummaryItem = new SMSSummaryContentItem(this.sms_panel);
                this.smsSummaryItem.Padding = new Thickness(10, 10, 10, 10);
                this.smsSummaryViewLayOut.smsConfigSummary.stkpnlSummaryItem.Children.Add(this.smsSummaryItem);
                this.smsSummaryItem.SMSSummaryListViewAction += new SMSSummaryContentItem.SMSSummaryListViewActions(smsSummaryItem_SMSSummaryListViewAction);
            }
            else
            {
                this.smsSummaryItem.Update();
            }
            // The holder is cleared first because a WPF element can have only one parent, and
            // adding the same layout again would throw.
            this.gdSMSSummaryholder.Children.Clear();
            this.gdSMSSummaryholder.Children.Add(this.smsSummaryViewLayOut);           
        }

        /// <summary>
        /// Returns to editing mode and opens the panel at the step for the clicked summary item.
        /// </summary>
        void smsSummaryItem_SMSSummaryListViewAction(int ItemNumber)
        {
            this.smsSummaryLayOut_wizardStart();
            this.sms_panel.ShowUI(ItemNumber);
        }

        private void CancelButton_Click()
        {

        }
       
        /// <summary>
        /// Both are created lazily by DoneButton_Click and reused for the life of the view.
        /// </summary>
        private SMSSummaryContentItem smsSummaryItem;
        private SMSSummaryViewLayout smsSummaryViewLayOut;
        private void ucSMSMasterView_Loaded(object sender, RoutedEventArgs e)
        {

        }
    }
}
