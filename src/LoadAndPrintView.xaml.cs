/*
 * Button panel that forwards each click to the matching method on the SMSMasterView it was built
 * with.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace NGSMSView
{
    public partial class LoadAndPrintView : UserControl
    {
        /// <summary>
        /// Stays null when the parameterless constructor is used, so the click handlers need the
        /// instance given to the other constructor.
        /// </summary>
        private SMSMasterView sms_master_view_ui;

        public LoadAndPrintView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to the parameterless constructor so InitializeComponent runs before the view is
        /// stored.
        /// </summary>
        public LoadAndPrintView(SMSMasterView sms_master_view)
            : this()
        {
            sms_master_view_ui = sms_master_view;
        }

        private void btnSaveToPC_Click(object sender, RoutedEventArgs e)
        {
            sms_master_view_ui.SaveSMSFile_Click();
        }

        private void btnPrintSMSReport_Click(object sender, RoutedEventArgs e)
        {
            sms_master_view_ui.PrintSMS_Click();
        }

        private void btnEmailSMSPackage_Click(object sender, RoutedEventArgs e)
        {
            sms_master_view_ui.EmailSMS_Click();
        }

        private void btnLoadingInstructions_Click(object sender, RoutedEventArgs e)
        {
            sms_master_view_ui.SMSLoadingInstructions_Clicked();
        }
    }
}
