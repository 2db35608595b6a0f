/*
 * Builds a panel of scanner-family tiles and passes the user's choice outward. The constructor
 * loads the markup, gives ScannerFamilySelected an empty subscriber, then enumerates a
 * ScannerFamilyBINDER and adds one SMSSelectFamilyItem per family to the wrap panel. Each tile's
 * own selection event is routed to Builder_ScannerFamilySelected, which re-raises this control's
 * ScannerFamilySelected for the host to handle.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using NGSolutionGlobals;
using NGApplicationManager;

namespace NGSMSView
{
        public partial class SMSSelectFamilyContent : UserControl
    {
        #region Data Members
        /// <summary>
        /// Event Delegate for bubbling up the Plugin Selected Event to the main window. 
        /// </summary>
        /// <param name="SelectedItem"></param>
        public delegate void ScannerFamilySelectedDelegate(ScannerFamily SelectedItem);
            /// <summary>
        /// Event that is raised when an individual scanner family is selected.
        /// </summary>
        public event ScannerFamilySelectedDelegate ScannerFamilySelected;
        #endregion Data Members
        #region Constructor
        /// <summary>
        /// C'tor for the Select Family Content. 
        /// </summary>
        public SMSSelectFamilyContent()
        {
            InitializeComponent();
            Loaded += new RoutedEventHandler(SelectFamilyContent_Loaded);
            // The empty subscriber keeps the event non-null, so Builder_ScannerFamilySelected can
            // raise it without a null check even when no host has subscribed.
            ScannerFamilySelected += delegate(ScannerFamily SelectedItem) { };
            CreateFamily();
        }
        #endregion Constructor

        private void CreateFamily()
        {
            ScannerFamilyBINDER builder = new ScannerFamilyBINDER();
            SMSSelectFamilyItem newFamilyItem = null;
            foreach (ScannerFamily family in builder)
            {

                newFamilyItem = new SMSSelectFamilyItem();
                newFamilyItem.CurrentObject = family;
                newFamilyItem.ScannerFamilySelected += new SMSSelectFamilyItem.ScannerFamilySelectedDelegate(Builder_ScannerFamilySelected);
                // A null FocusVisualStyle stops WPF from drawing the keyboard focus rectangle
                // around each tile.
                newFamilyItem.FocusVisualStyle = null;
                wrpScannerFamily.Children.Add(newFamilyItem);
                // Only the local reference is dropped; the tile stays alive as a child of the wrap
                // panel.
                newFamilyItem = null;
            }
        }
        #region Event Handlers
        private void SelectFamilyContent_Loaded(object sender, RoutedEventArgs e)
        {
           
        }
        #endregion Event Handlers

        #region More Event Handlers
        private void Builder_ScannerFamilySelected(ScannerFamily SelectedItem)
        {
            ScannerFamilySelected(SelectedItem);
        }
        #endregion More Event Handlers
    }
}
