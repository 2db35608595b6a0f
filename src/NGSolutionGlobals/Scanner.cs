using System.Collections.Generic;

namespace NGSolutionGlobals
{
    /// <summary>
    /// A scanner configuration: the plugin it was made for and its settings in file order. The
    /// printed SMS report uses the same shape, one setting a line.
    /// </summary>
    public class Scanner
    {
        public Scanner()
        {
            Settings = new List<KeyValuePair<string, string>>();
        }

        public string Name { get; set; }
        public ScannerPlugInVersion Plugin { get; set; }
        public List<KeyValuePair<string, string>> Settings { get; private set; }
    }
}
