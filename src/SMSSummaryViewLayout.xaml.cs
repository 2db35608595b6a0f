/*
 * Hosts the summary view's start-wizard button and forwards each click as the parameterless
 * wizardStart event.
 */
using System.Windows;
using System.Windows.Controls;

namespace NGSMSView
{
    public partial class SMSSummaryViewLayout : UserControl
    {
        public delegate void WizarStart();
        public event WizarStart wizardStart;

        #region Constructors (1) 

        public SMSSummaryViewLayout ()
        {
            InitializeComponent();
        }

        #endregion Constructors 

        #region Methods (1) 

        // Private Methods (1) 

        private void btnStartWizard_Click ( object sender, RoutedEventArgs e )
        {
            // With no subscriber, the click does nothing.
            if ( wizardStart != null )
                wizardStart();
        }

        #endregion Methods 
    }
}
