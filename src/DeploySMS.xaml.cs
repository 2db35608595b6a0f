/*
 * A user control whose guide button opens a modal configuration popup, owned by the main window
 * and set to show the deploy-SMS guide.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using NGSolutionGlobals;
using NGHelp;


namespace NGSMSView
{
    /// <summary>
    /// Interaction logic for DeploySMS.xaml
    /// </summary>
    public partial class DeploySMS : UserControl
    {
        public DeploySMS()
        {
            InitializeComponent();
        }

        private void DeploySMSGuide_Click(Object sender, RoutedEventArgs e)
        {
            NGDialogs.ConfigPopupDialog popDialog = new NGDialogs.ConfigPopupDialog();
            popDialog.Owner = NGApplicationManager.ApplicationManager.GetManager().MainWindowObject as Window;
            // The second argument is passed as null, and ShowDialog blocks until the popup is
            // closed.
            popDialog.SetReportDialogDisplayType(GlobalEnumerations.LoadDialogType.DEPLOY_SMS_GUIDE, null);
            popDialog.ShowDialog();
            popDialog = null;
        } 
    }
}
