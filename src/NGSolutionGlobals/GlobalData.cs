using System.Collections.Generic;

namespace NGSolutionGlobals
{
    /// <summary>
    /// Values one package shares with all of its device groups.
    /// </summary>
    public class GlobalData
    {
        public GlobalData()
        {
            RecurrentIntervals = new List<ParameterValue>
            {
                new ParameterValue("none", "Do not repeat"),
                new ParameterValue("daily", "Every day"),
                new ParameterValue("weekly", "Every week"),
                new ParameterValue("2weeks", "Every 2 weeks"),
                new ParameterValue("monthly", "Every month")
            };
        }

        public List<ParameterValue> RecurrentIntervals { get; private set; }

        /// <summary>
        /// The package-wide download trigger, the all-device-groups Run immediately: a device
        /// group takes it when its own trigger settings are shown.
        /// </summary>
        public bool EventOnPackageDownload { get; set; }

        public ParameterValue FindRecurrentInterval(string value)
        {
            return RecurrentIntervals.Find(p => p.Value == value) ?? RecurrentIntervals[0];
        }
    }
}
