/*
 * Wizard button bar that turns each of its four button clicks into a matching parameterless event
 * for the host to handle. Each click handler invokes its event directly, so a host must subscribe
 * to all four events before the buttons are used.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace NGSMSView
{
    public partial class SMSButtonBar : UserControl
    {
        /// <summary>
        /// The delegates take no arguments, so a handler learns only which button was pressed.
        /// </summary>
        public delegate void BackButtonDelegate();
        public delegate void NextButtonDelegate();
        public delegate void DoneButtonDelegate();
        public delegate void CancelButtonDelegate();

        public event BackButtonDelegate BackButton;
        public event NextButtonDelegate NextButton;
        public event DoneButtonDelegate DoneButton;
        public event CancelButtonDelegate CancelButton;
        public SMSButtonBar()
        {
            InitializeComponent();
        }

        private void btnBackWizard_Click(object sender, RoutedEventArgs e)
        {
            BackButton();
        }

        private void btnNextWizard_Click(object sender, RoutedEventArgs e)
        {
            NextButton();
        }

        private void btnDoneWizard_Click(object sender, RoutedEventArgs e)
        {
            DoneButton();
        }

        private void btnCancelWizard_Click(object sender, RoutedEventArgs e)
        {
            CancelButton();
        }
    }
}
