using System.Windows;
using System.Windows.Controls;

namespace NGSMSView
{
    /// <summary>
    /// Interaction logic for SMSNoPluginError.xaml
    /// </summary>
    public partial class SMSNoPluginError : UserControl
    {
        /// <summary>
        /// Has no logic beyond loading its XAML.
        /// </summary>
        public SMSNoPluginError()
        {
            InitializeComponent();
        }
    }
}
