/*
 * An observable collection of SMS rules that raises change notifications for views bound to it.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using NGSolutionGlobals;

namespace NGSMSView
{
    public class EventTriggerUIOC :ObservableCollection<SMSRule>
    {
        public EventTriggerUIOC() { }
    }
}
