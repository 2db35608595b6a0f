using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace NGSolutionGlobals
{
    /// <summary>
    /// Carries a menu action up the element tree to the window that serves it.
    /// </summary>
    public class NGGlobalActionsRoutedEventArgs : RoutedEventArgs
    {
        public GlobalEnumerations.GlobalActions ConfigMenuAction { get; set; }
    }

    public static class NGGlobalActionsRoutedEvents
    {
        public static readonly RoutedEvent NGActionRoutedEvent = EventManager.RegisterRoutedEvent(
            "NGActionRoutedEvent", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(NGGlobalActionsRoutedEvents));
    }

    public static class UIUtility
    {
        /// <summary>
        /// True when the text, set in the given font, is wider than the room the block has.
        /// </summary>
        public static bool IsTextTrimmed(TextBlock textBlock, FontFamily fontFamily)
        {
            Typeface typeface = new Typeface(fontFamily, textBlock.FontStyle, textBlock.FontWeight, textBlock.FontStretch);
            FormattedText text = new FormattedText(textBlock.Text, CultureInfo.CurrentCulture, textBlock.FlowDirection,
                typeface, textBlock.FontSize, textBlock.Foreground, VisualTreeHelper.GetDpi(textBlock).PixelsPerDip);
            textBlock.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            return textBlock.ActualWidth > 0 && text.Width > textBlock.ActualWidth;
        }
    }
}
