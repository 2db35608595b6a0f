/*
 * Code-behind for the overview screen: one button shows the help feature matrix, the other opens a
 * web page through the shell.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Diagnostics;
using NGHelp;
namespace NGSMSView
{
    public partial class Overview : UserControl
    {
        public Overview()
        {
            InitializeComponent();
        }

        private void btnOverviewHelp_Click(object sender, RoutedEventArgs e)
        {
            // Help is delegated to NGHelpProvider rather than handled here.
            NGHelpProvider.ShowFeatureMatrix();
        }

        private void btnVisitWeb_Click(object sender, RoutedEventArgs e)
        {
            showWebPage("http://www.scannervendor.example/sms");
        }

        private void showWebPage(string URL)
        {
            try
            {
                // The shell opens the URL with the default handler for its scheme.
                Process.Start(URL);
            }
            catch (System.ComponentModel.Win32Exception noBrowser)
            {
                // Only this exact ErrorCode produces a message; other Win32Exceptions are dropped
                // without one.
                if (noBrowser.ErrorCode == -2147467259)
                    MessageBox.Show(noBrowser.Message);
            }
            catch (Exception other)
            {
                // Any other failure is shown to the user instead of escaping the click handler.
                MessageBox.Show(other.Message);
            }
        }
    }
}
