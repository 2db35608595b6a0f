/*
 * Offers hour and minute combo boxes and reports each selection through TimeChanged as a TimeSpan
 * holding only the part that changed.
 */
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
            // One loop fills both lists with integers: hours get 0 to 23 and minutes get 0 to 59.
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
            // Reads the selected item: the combo text still holds the previous value here.
            int selectedValue = Convert.ToInt32(cmbMinutes.SelectedItem);

            if ( TimeChanged != null )
            {
                // Only minutes are set, so choosing 30 raises 00:30:00 whatever hour is selected.
                TimeSpan ts = new TimeSpan( 0, selectedValue, 0 );
                TimeChanged( ts );
            }          
        }

        private void cmbHours_SelectionChanged ( object sender, SelectionChangedEventArgs e )
        {
            // SelectedValue equals the integer item added in the constructor, and Convert.ToInt32
            // turns a null selection into 0.
            int selectedValue = Convert.ToInt32(((ComboBox)sender).SelectedValue);

            if ( TimeChanged != null )
            {
                // Picking 14 raises 14:00:00, with the minutes left at zero.
                TimeSpan ts = new TimeSpan( selectedValue, 0, 0 );
                TimeChanged( ts );
            }            
        }

        private void cmbAmPm_SelectionChanged ( object sender, SelectionChangedEventArgs e )
        {
        }
    }
}
