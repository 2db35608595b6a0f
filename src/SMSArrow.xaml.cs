/*
 * Arrow graphic control whose code only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace NGSMSView
{
    public partial class SMSArrow : UserControl
    {
        public SMSArrow()
        {
            InitializeComponent();
        }
    }
}
