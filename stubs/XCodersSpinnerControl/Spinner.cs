// Stand-in for the XCodersSpinnerControl assembly, which no registry serves: a small numeric
// up/down control with a bindable int Value and an up and a down button.
using System.Windows;
using System.Windows.Controls;

namespace XCodersSpinnerControl
{
    public class Spinner : UserControl
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(int), typeof(Spinner),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((Spinner)d).text.Text = e.NewValue.ToString()));

        private readonly TextBox text = new TextBox { MinWidth = 50, Text = "0" };

        public int Value
        {
            get { return (int)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public Spinner()
        {
            Button up = new Button { Content = "+" };
            Button down = new Button { Content = "-" };
            up.Click += (s, e) => Value++;
            down.Click += (s, e) => Value--;
            text.LostFocus += (s, e) => { int v; if (int.TryParse(text.Text, out v)) Value = v; else text.Text = Value.ToString(); };
            StackPanel panel = new StackPanel { Orientation = Orientation.Horizontal };
            panel.Children.Add(text);
            panel.Children.Add(up);
            panel.Children.Add(down);
            Content = panel;
        }
    }
}
