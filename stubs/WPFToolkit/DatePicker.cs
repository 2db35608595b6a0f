// Stand-in for the WPF Toolkit assembly, which no registry serves: its DatePicker hands on to
// the framework's own System.Windows.Controls.DatePicker.
namespace Microsoft.Windows.Controls
{
    public class DatePicker : System.Windows.Controls.DatePicker
    {
    }
}
