/*
 * Summary view for the SMS configuration whose code only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace NGSMSView
{
    public partial class SMSConfigSummary : UserControl
    {
        public SMSConfigSummary()
        {
            InitializeComponent();
        }
    }
}
