/*
 * Offers an add-device-group button that hands the request to the master view's AddRule_Click.
 * Callers can disable the button, which shows the max-limit notice in its place.
 */
using System.Windows;
using System.Windows.Controls;

namespace NGSMSView
{
    /// <summary>
    /// Interaction logic for SMSAddNewDeviceGroupView.xaml
    /// </summary>
    public partial class SMSAddNewDeviceGroupView : UserControl
    {
        SMSMasterView sms_master_view_ui;
        SMSPanel sms_panel_ui;
        public SMSAddNewDeviceGroupView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only this constructor sets the master view; after the parameterless one, clicking the
        /// button throws NullReferenceException.
        /// </summary>
        public SMSAddNewDeviceGroupView(SMSPanel sms_panel, SMSMasterView sms_master_view)
            : this()
        {
            this.sms_panel_ui = sms_panel;
        
           sms_master_view_ui = sms_master_view;
        }

        public void EnableAddDevice(bool enable)
        {
           
            if (enable)
            {
                this.btnAddDeviceGroup.IsEnabled = true;
                // Hidden rather than Collapsed keeps the notice's layout space while the button is
                // enabled.
                this.txtblkMaxLimit.Visibility = Visibility.Hidden;
            }
            else
            {
                this.btnAddDeviceGroup.IsEnabled = false;
                this.txtblkMaxLimit.Visibility = Visibility.Visible;
            }
           
        }

        private void btnAddDeviceGroup_Click(object sender, RoutedEventArgs e)
        {
            sms_master_view_ui.AddRule_Click();
        }
    }
}
