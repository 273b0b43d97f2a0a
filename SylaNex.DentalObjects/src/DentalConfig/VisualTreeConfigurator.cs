using System.Windows;
using System.Windows.Controls;

namespace DentalConfig
{
    /// <summary>
    /// Configures a loaded view: the fixed texts it holds (TextBlock texts, string contents and headers, string tool tips)
    /// are translation keys and are replaced by their translations. Bound texts are left alone.
    /// </summary>
    public static class VisualTreeConfigurator
    {
        public static void Walk(DependencyObject element)
        {
            switch (element)
            {
                case TextBlock textBlock when !string.IsNullOrEmpty(textBlock.Text) && textBlock.GetBindingExpression(TextBlock.TextProperty) == null:
                    textBlock.Text = ConfigBase.Translation[textBlock.Text];
                    break;
                case HeaderedContentControl headered when headered.Header is string header:
                    headered.Header = ConfigBase.Translation[header];
                    break;
                case ContentControl content when content.Content is string text:
                    content.Content = ConfigBase.Translation[text];
                    break;
            }
            if (element is FrameworkElement framework && framework.ToolTip is string toolTip)
            {
                framework.ToolTip = ConfigBase.Translation[toolTip];
            }
            foreach (var child in LogicalTreeHelper.GetChildren(element).OfType<DependencyObject>())
            {
                Walk(child);
            }
        }
    }
}
