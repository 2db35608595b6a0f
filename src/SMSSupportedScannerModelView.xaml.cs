/*
 * Shows a scanner plugin's full name, the models of its latest version and its picture, and offers
 * a button to change the plugin. The change is announced through PluginChanged only after the user
 * confirms it in a modal dialog, and the subscriber does the actual switch.
 */
using NGApplicationManager;
using NGSolutionGlobals;
using System.Windows;
using System.Windows.Controls;
using GlobalEnumerations = NGSolutionGlobals.GlobalEnumerations;
using NGDialogs;

namespace NGSMSView
{
    public partial class SMSSupportedScannerModelView : UserControl
    {
        #region Instance Variables (1) 

        private ScannerPlugIn scanner_plugin;

        #endregion Instance Variables 

        #region Constructors (2) 

        public SMSSupportedScannerModelView ()
        {
            InitializeComponent();
        }

        public SMSSupportedScannerModelView ( ScannerPlugIn scanner_plugin )
            : this()
        {
            this.scanner_plugin = scanner_plugin;
            spnScannerPluginName.Inlines.Clear();
            spnScannerPluginName.Inlines.Add( this.scanner_plugin.FullName );

            
            // Each model becomes its own bulleted TextBlock in the stack panel, in the order the
            // plugin lists them.
            foreach ( string model in this.scanner_plugin.LatestPlugIn.Models )
            {
                stkpnlModels.Children.Add( new TextBlock() {Text = "• " + model} );
            }
            // Any exception while setting the picture is swallowed, which leaves the image empty
            // while the name and models stay shown.
            try
            {
                imgScannerFamilyImage.Source = scanner_plugin.Picture;
            }
            catch ( System.Exception ) { }
        }

        #endregion Constructors 

        #region Events (1) 

        public delegate void ChangePlugin ();
        public event ChangePlugin PluginChanged;

        #endregion Events 

        #region Methods (1) 

        // Private Methods (1) 

        private void btnChangeModel_Click ( object sender, RoutedEventArgs e )
        {
            MessageDialog  ConfirmationDialog = new MessageDialog();
            ConfirmationDialog.SetMessageDialogType( GlobalEnumerations.MessageDialogType.NotifyPluginChange );
            // The dialog is owned by the main window, and ShowDialog blocks until the dialog
            // closes.
            ConfirmationDialog.Owner = ApplicationManager.GetManager().MainWindowObject as Window;
            ConfirmationDialog.ShowDialog();
            // Any result other than Confirmed leaves the plugin unchanged and raises nothing.
            if ( ConfirmationDialog.ActionType == GlobalEnumerations.MessageActionType.Confirmed )
            {
                if (PluginChanged != null)
                {
                    PluginChanged();
                }
            }
        }

        #endregion Methods 
    }
}
