using Microsoft.Win32;

namespace NGDialogs
{
    /// <summary>
    /// The program's file dialogs over the framework's own.
    /// </summary>
    public static class NGCommonDialogs
    {
        /// <summary>The file chosen to save a package to; null when cancelled.</summary>
        public static string SaveSMSPackage(string location, string name, string extension, string filter)
        {
            SaveFileDialog dialog = new SaveFileDialog { InitialDirectory = location, FileName = name, DefaultExt = extension, Filter = filter, OverwritePrompt = true };
            return dialog.ShowDialog() == true ? dialog.FileName : null;
        }

        /// <summary>The configuration files chosen; empty when cancelled.</summary>
        public static string[] OpenConfiguration(string location, string filter, bool multiselect)
        {
            OpenFileDialog dialog = new OpenFileDialog { InitialDirectory = location, Filter = filter, Multiselect = multiselect };
            return dialog.ShowDialog() == true ? dialog.FileNames : new string[0];
        }
    }
}
