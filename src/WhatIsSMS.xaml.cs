using System;
using System.Windows;
using System.Windows.Controls;
using NGHelp;

namespace NGSMSView
{
    /// <summary>
    /// Interaction logic for WhatIsSMS.xaml
    /// </summary>
    public partial class WhatIsSMS : UserControl
    {
        public WhatIsSMS()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the feature matrix help.
        /// </summary>
        private void btnOverviewHelp_Click(Object sender, RoutedEventArgs e)
        {
            NGHelpProvider.ShowFeatureMatrix();
        } 
    }
}
