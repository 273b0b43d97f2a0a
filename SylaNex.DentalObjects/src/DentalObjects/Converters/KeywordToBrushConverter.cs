/*
 * Turns a keyword into a SolidColorBrush by looking colours up in ConfigBase.ColorParams. The
 * DefaultColor property is the start value. A lookup of the default keyword comes first, then a
 * lookup of the bound keyword. Because the keyword lookup runs last, a colour it finds is the one
 * that ends up in the brush.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using DentalConfig;
using System.Globalization;

namespace SylaNex.DentalObjects.Converters
{
    public class KeywordToBrushConverter : IValueConverter
    {
        private static Color DefaultColorConst = Color.FromRgb(251, 250, 255);
        private Color _defaultColor = DefaultColorConst;


        public Color DefaultColor
        {
            get { return _defaultColor; }
            set { _defaultColor = value; }
        }

        public string Pattern { get; set; }
        public string DefaultKeyword { get; set; }


        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string keyword = value as string;
            Color colorOut = DefaultColor;
            // An optional Pattern with a {0} placeholder wraps both keys. For example, Pattern
            // "Tooth{0}" and value "Crown" look up "ToothDefaultColor" first and then
            // "ToothCrown". A pattern without {0} is ignored, and the raw keys are used.
            string defaultKeyWord = DefaultKeyword ?? "DefaultColor";
            string pattern = Pattern ?? string.Empty;
            string usedPattern = defaultKeyWord;
            if (pattern.Contains("{0}"))
            {
                usedPattern = string.Format(pattern, defaultKeyWord);
                // A null keyword formats as empty text, so with a pattern the keyword becomes the
                // bare pattern text and is still looked up.
                keyword = string.Format(pattern, keyword);
            }
            ConfigBase.ColorParams.TryGetColor(usedPattern, ref colorOut);
            if (!string.IsNullOrEmpty(keyword))
                ConfigBase.ColorParams.TryGetColor(keyword, ref colorOut);
            return new System.Windows.Media.SolidColorBrush(colorOut);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
