/*
 * Displays one scanner family as a title and an image. FamilyName is a dependency property that
 * defaults to "Family Name"; its change callback copies the name into the title text block and
 * also re-applies the current FamilyImage to the image control. FamilyImage is a plain property
 * that stores the bitmap and pushes it into the image control straight away. Because both paths
 * set the image, the two properties can be assigned in either order and the picture still appears.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using NGSolutionGlobals;
using NGApplicationManager;
using System.Windows.Media.Imaging;

namespace NGSMSView
{
    public partial class SMSSelecFamilyItemContent : UserControl
    {
        #region Constructor
        /// <summary>
        /// Default Constructor for the ScannerFamilyContent Class.
        /// </summary>
        public SMSSelecFamilyItemContent()
        {
            InitializeComponent();
        }
        #endregion Constructor
        #region Dependecy Property Definitions

        #region FamilyName

        /// <summary>
        /// FamilyNameProperty DP definition
        /// </summary>
        public static DependencyProperty FamilyNameProperty = DependencyProperty.Register("FamilyName", typeof(string), typeof(SMSSelecFamilyItemContent), new FrameworkPropertyMetadata("Family Name", OnFamilyNameChanged));

        /// <summary>
        /// Family name shown on the item
        /// </summary>
        public string FamilyName
        {
            get { return (string)GetValue(FamilyNameProperty); }
            set { SetValue(FamilyNameProperty, value); }
        }
        private static void OnFamilyNameChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            SMSSelecFamilyItemContent ctrl = (SMSSelecFamilyItemContent)obj;
            if (ctrl != null)
            {
                ctrl.tbkFamilyTitle.Text = ctrl.FamilyName;
                // Re-applying the image here refreshes the picture on every name change; if
                // FamilyImage has not been set yet, the image source becomes null.
                ctrl.imgScannerFamilyImage.Source = ctrl.FamilyImage;
            }
        }
        #endregion FamilyName
        
        #endregion Dependecy Property Definitions
        #region Public Methods
        private System.Windows.Media.Imaging.BitmapSource _FamilyImage;
        public BitmapSource FamilyImage {
            get { return _FamilyImage; }
            set {
                // The field is stored before the UI is updated, so the getter and
                // OnFamilyNameChanged see the new bitmap even if the assignment below throws.
                _FamilyImage = value;
                try
                {
                    imgScannerFamilyImage.Source = value;
                }
                catch (Exception)
                {
                };
            }
        }
        #endregion
    }
}
