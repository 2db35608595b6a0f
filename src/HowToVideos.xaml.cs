/*
 * Code-behind for a panel of how-to video buttons; each of the three buttons opens the same web
 * page through the shell.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Diagnostics;
namespace NGSMSView
{
    public partial class HowToVideos : UserControl
    {
        public HowToVideos()
        {
            InitializeComponent();
        }

        private void OneMinuteTour_Click(object sender, RoutedEventArgs e)
        {
            showWebPage("http://www.scannervendor.example/scannerhowtovideos");
        }

        private void showWebPage(string URL)
        {
            try
            {
                // Passing a URL to Process.Start hands it to the shell, which opens it with the
                // default handler for that scheme.
                Process.Start(URL);
            }
            catch (System.ComponentModel.Win32Exception noBrowser)
            {
                // Only a Win32Exception with exactly this ErrorCode is shown; any other
                // Win32Exception is caught and dropped without a message.
                if (noBrowser.ErrorCode == -2147467259)
                    MessageBox.Show(noBrowser.Message);
            }
            catch (Exception other)
            {
                // Any other failure is reported to the user instead of escaping the click handler.
                MessageBox.Show(other.Message);
            }
        }

        private void SMSPackageCreation_Click(object sender, RoutedEventArgs e)
        {
            showWebPage("http://www.scannervendor.example/scannerhowtovideos");
        }

        private void DeployingSMSPackage_Click(object sender, RoutedEventArgs e)
        {
            showWebPage("http://www.scannervendor.example/scannerhowtovideos");
        }
    }
}
