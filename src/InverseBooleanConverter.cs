/*
 * One-way binding converter that turns a bool into its negation.
 */
using System;
using System.Globalization;
using System.Windows.Data;
namespace NGSMSView
{
  [ValueConversion(typeof (bool), typeof (bool))]
  public class InverseBooleanConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // Rejects bindings whose target is not bool.
      if (targetType != typeof (bool))
        throw new InvalidOperationException("The target must be a boolean");
      // The unboxing cast throws if value is null or not a bool.
      return !(bool) value;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // Converting back is not supported.
      throw new NotSupportedException();
    }
  }
}
