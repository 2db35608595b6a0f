using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using NGApplicationManager;

namespace NGHelp
{
    /// <summary>The screens whose help a tab can be on.</summary>
    public enum HelpScreenState
    {
        None,
        SMSSelectPluginScreen
    }

    /// <summary>
    /// The help of the program: the feature matrix and which screen each tab shows help for.
    /// </summary>
    public static class NGHelpProvider
    {
        private static readonly Dictionary<Guid, HelpScreenState> tab_states = new Dictionary<Guid, HelpScreenState>();

        /// <summary>The tab the user works in; the host sets it when tabs change.</summary>
        public static Guid CurrentTab { get; set; }

        public static void SetTabScreenState(Guid tab, HelpScreenState state)
        {
            tab_states[tab] = state;
        }

        /// <summary>Opens the feature matrix that the settings name.</summary>
        public static void ShowFeatureMatrix()
        {
            try
            {
                Process.Start(ApplicationManager.GetManager().Resources.GetSettingNode("/appconfig/settings/help/featurematrix"));
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }
    }
}
