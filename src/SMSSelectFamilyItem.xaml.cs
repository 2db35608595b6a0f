/*
 * Shows one scanner family as a clickable tile: setting CurrentObject copies its name and picture
 * into the inner content control, and a click raises ScannerFamilySelected with that family.
 */
using System.Windows;
using System.Windows.Controls;

using NGSolutionGlobals;
using NGApplicationManager;


namespace NGSMSView
{
    public partial class SMSSelectFamilyItem : UserControl
    {
       
        public delegate void ScannerFamilySelectedDelegate(ScannerFamily SelectedItem);
       
        private ScannerFamilySelectedDelegate ScannerFamilySelectedDelegateVar;
        public event ScannerFamilySelectedDelegate ScannerFamilySelected
        {
            add { ScannerFamilySelectedDelegateVar += value; }
            remove { ScannerFamilySelectedDelegateVar -= value; }
        }
        private ScannerFamily _CurrentObject;
        public ScannerFamily CurrentObject
        {
            get { return _CurrentObject; }
            // The setter refreshes the display at once, so it needs a non-null family, because
            // SetDisplayItems reads its Name and Picture.
            set { _CurrentObject = value; SetDisplayItems(); }
        }

        public SMSSelectFamilyItem()
        {
            this.InitializeComponent();
            // An empty handler keeps the delegate non-null, so the click handler can invoke it
            // without a null check even when nobody has subscribed.
            ScannerFamilySelectedDelegateVar += delegate { return;};
        }

        private void SetDisplayItems()
        {
            this.ucSelectFamilyItemContent.FamilyName = CurrentObject.Name;
            this.ucSelectFamilyItemContent.FamilyImage = CurrentObject.Picture;
            this.ucSelectFamilyItemContent.FocusVisualStyle = null;
        }

        private void btnSelectFamilyItem_Click(object sender, RoutedEventArgs e)
        {           
                ScannerFamilySelectedDelegateVar(CurrentObject);            
        }

       
    }
}
