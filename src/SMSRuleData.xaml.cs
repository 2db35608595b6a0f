using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.IO;
using NGSolutionGlobals;
using NGApplicationManager;
using NGHelp;
using NGDialogs;
using System.Windows.Data;

namespace NGSMSView
{
    /// <summary>
    /// Class containing the functionality for the SMS Rule Info Screen and the parsing of SMS Package attributes.
    /// </summary>
    public partial class SMSRuleData : UserControl
    {
        #region Data Members

        private SMSPackage sms_Package;
        string validName = "";
        #endregion Data Members
        /// <summary>
        /// Constructor for the SMS Rule Data Object. 
        /// </summary>
        public SMSRuleData()
        {
            InitializeComponent();
            // Opened here rather than in the markup: its Expanded handler closes the other three
            // expanders, which do not exist yet while InitializeComponent runs.
            expSMSOverview.IsExpanded = true;
        }

        /// <summary>
        /// Constructor for the SMS Rule Data object (Overloaded). Transfers the SMS Package Object to the Layout.
        /// </summary>
        /// <param name="sms_package"></param>
        public SMSRuleData(SMSPackage sms_package)
            : this()
        {
            sms_Package = sms_package;
        }

        /// <summary>
        /// (TextBox) - Event Handler for the text changed event change that triggers updating to the Remaining field length. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            spnRemainingSpace.Inlines.Clear();
            // MaxLength is 256 in the markup, so an empty description shows 256 and a full one
            // shows 0.
            spnRemainingSpace.Inlines.Add((txtRuleDesc.MaxLength - txtRuleDesc.Text.Length).ToString());
        }
        #region User Control Events
        /// <summary>
        /// (User Control) - Event handler for the loaded event. Used for funneling the SMS Package Object to the user control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The grid's DataContext is bound to this provider, so the package reaches the
            // bindings only after Loaded. With the parameterless constructor the instance is null.
            ObjectDataProvider dataProvider = FindResource("nameNoteData") as ObjectDataProvider;
            dataProvider.ObjectInstance = sms_Package;
        }
        #endregion User Control Events

        #region Expander Events
        private void expHowToVideos_Expanded(object sender, RoutedEventArgs e)
        {
            // The four help sections act like an accordion: opening one closes the other three, so
            // at most one stays open after a user click.
            expSMSOverview.IsExpanded = false;
            expWhatIsSMS.IsExpanded = false;
            expDeploySMS.IsExpanded = false;
        }

        private void expWhatIsSMS_Expanded(object sender, RoutedEventArgs e)
        {
            expSMSOverview.IsExpanded = false;
            expHowToVideos.IsExpanded = false;
            expDeploySMS.IsExpanded = false;
        }

        private void expSMSOverview_Expanded(object sender, RoutedEventArgs e)
        {
            expHowToVideos.IsExpanded = false;
            expWhatIsSMS.IsExpanded = false;
            expDeploySMS.IsExpanded = false;
        }

        private void expDeploySMS_Expanded(object sender, RoutedEventArgs e)
        {
            expHowToVideos.IsExpanded = false;
            expWhatIsSMS.IsExpanded = false;
            expSMSOverview.IsExpanded = false;
        }
        #endregion Expander Events
        /// <summary>
        /// Validation event for the package name. Reverts to the last valid name when an invalid character is entered.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtSmsPackageName_Changed(object sender, TextChangedEventArgs e)
        {
            // Any character from Path.GetInvalidFileNameChars, or any code outside 32 to 127, puts
            // back the last accepted name and shows the error line. Setting Text here raises
            // TextChanged again with a name that passes, so the handler runs twice and the error
            // stays visible.
            if (txtSmsPackageName.Text.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) != -1 || !FileNameValidationEx(txtSmsPackageName.Text))
            {
                txtSmsPackageName.Text = validName;
                tbkNameValidationError.Visibility = Visibility.Visible;
                return;
            }
            // Only a name that passes both checks is kept as the fallback, and an empty box
            // passes.
            validName = txtSmsPackageName.Text;
            tbkNameValidationError.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// Validate that every character of the input string lies within the character codes 32 to 127.
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        private bool FileNameValidationEx(string input)
        {
            foreach (char c in input)
            {
                // 127 is allowed as well, so the range is 32 to 127 inclusive. Every control
                // character and every non-ASCII character is rejected.
                if (c < 32 || c > 127)
                    return false;

            }

            return true;
        }

        /// <summary>
        /// Event Handler for the button that shows an explanation of the SMS package name.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnWhatisThis_Click(object sender, RoutedEventArgs e)
        {
            string[] titleMessage = { "SMS Package Name", "The SMS Package name is the file name assigned to the SMS package, which is visible in the Windows operating system." };

            MessageDialog messageDialog = new MessageDialog();
            messageDialog.SetMessageDialogType(GlobalEnumerations.MessageDialogType.SmallMessageDialog, titleMessage);
            messageDialog.Owner = ApplicationManager.GetManager().MainWindowObject as Window;
            messageDialog.ShowDialog();
        }
        /// <summary>
        /// Event handler that keeps a scanner version numeric by rejecting any input that is not made of digits.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtVersion_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Marking the event handled stops any composition with a non-digit, such as a letter,
            // a dot or a minus sign, from reaching the box. Pasted text does not pass through this
            // event.
            e.Handled = !AreAllValidNumericChars(e.Text);
            base.OnPreviewTextInput(e);
        }

        private bool AreAllValidNumericChars(string str)
        {
            // An empty string has no characters to test, so it counts as valid.
            bool ret = true;

            int iLen = str.Length;
            for (int i = 0; i < iLen; i++)
            {
                char c = str[i];
                ret &= Char.IsDigit(c);
            }

            return ret;
        }
    }
}
