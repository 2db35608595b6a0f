/*
 * Collection of scanner families for WPF binding, filled once at construction from the application
 * manager's offline SMS scanner list. Families appear in the order in which the returned
 * dictionary enumerates its values, and later changes to that list do not reach this collection.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using NGSolutionGlobals;
using NGApplicationManager;



namespace NGSMSView
{
    public class ScannerFamilyBINDER : ObservableCollection<ScannerFamily>
    {
        public ScannerFamilyBINDER() 
        {
            LoadScannerFamilies();
        }

        public ScannerFamilyBINDER(byte ListType)
        {
            LoadScannerFamilies();
        }

        private void LoadScannerFamilies()
        {
            Dictionary<string, ScannerFamily> scannerFamilyTypes = new Dictionary<string, ScannerFamily>();

            ApplicationManager applicationManager = ApplicationManager.GetManager();
            scannerFamilyTypes = applicationManager.GetOfflineSMSScannerList();

            foreach (ScannerFamily family in scannerFamilyTypes.Values)
            {

                this.Add(family);
            }
        }
    }
}
