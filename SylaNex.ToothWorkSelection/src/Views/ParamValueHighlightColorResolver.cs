using System.Collections.Generic;
using System.Windows.Media;

namespace SylaNex.ToothWorkSelection.Views
{
    /// <summary>
    /// Gives the brush a parameter control is highlighted with while it shows a value: the colour
    /// set for that value (such as the client's default, see ToothWorkParams.CLIENT_DEFAULT_COLOR),
    /// transparent for every other value.
    /// </summary>
    public class ParamValueHighlightColorResolver
    {
        private readonly Dictionary<double, Color> _highlightColors;

        public ParamValueHighlightColorResolver(IDictionary<double, Color> highlightColors)
        {
            _highlightColors = new Dictionary<double, Color>(highlightColors);
        }

        public SolidColorBrush ColorBrushForHighlight(double value)
        {
            return new SolidColorBrush(_highlightColors.TryGetValue(value, out var color) ? color : Colors.Transparent);
        }
    }
}
