using System;
using System.Windows;
using System.Windows.Controls;
using NGSolutionGlobals;

namespace NGSMSView
{
    public partial class TimePicker : UserControl
    {
        public delegate void TimeChange(TimeSpan ts);
        public event TimeChange TimeChanged;

        #region DataMember Declaration
        SMSRule sms_rule_obj;
        DateTime dt;
        #endregion
        
        public TimePicker()
        {
            InitializeComponent();
            for (int i = 0; i < 60; i++)
            {
                if (i < 24)
                    cmbHours.Items.Add(i);
                cmbMinutes.Items.Add(i);
            }
        }

        public void RegisterFirEvents()
        {
        }
                
        private void cmbMinutes_SelectionChanged ( object sender, SelectionChangedEventArgs e )
        {
            // Reads the combo text, which must parse as an integer or Convert throws.
            int selectedValue = Convert.ToInt32(cmbMinutes.Text);

            if ( TimeChanged != null )
            {
                TimeSpan ts = new TimeSpan( 0, selectedValue, 0 );
                TimeChanged( ts );
            }          
        }

        /// <summary>
        /// The chosen hour is passed as minutes too, so an hour of 2 is sent as a 2-minute span.
        /// </summary>
        private void cmbHours_SelectionChanged ( object sender, SelectionChangedEventArgs e )
        {
            int selectedValue = Convert.ToInt32(((ComboBox)sender).SelectedValue);

            if ( TimeChanged != null )
            {
                TimeSpan ts = new TimeSpan( 0, selectedValue, 0 );
                TimeChanged( ts );
            }            
        }

        private void cmbAmPm_SelectionChanged ( object sender, SelectionChangedEventArgs e )
        {
        }
    }
}
