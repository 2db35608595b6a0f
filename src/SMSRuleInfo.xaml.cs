/*
 * A user control whose constructor only loads its markup; the class holds no state, events or
 * logic of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using NGSolutionGlobals;
using NGApplicationManager;
using NGHelp;
using NGDialogs;

namespace NGSMSView
{
    public partial class SMSRuleInfo : UserControl
    {
        #region Constructors
        public SMSRuleInfo()
        {
            InitializeComponent();
        }
        #endregion Constructors
    }
}
