using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using DentalConfig;
using ImageHelper = DentalConfig.Presentation.ImageHelper;
using Range = DentalConfig.Range;

namespace SylaNex.DentalObjects.Converters;

/// <summary>
/// Convert a keyword to a brush specified in the global file ColorParams.xml.
/// </summary>
public class KeywordToBrushConverter : IValueConverter
{
    private static Color DefaultColorConst = Color.FromRgb(251, 250, 255);
    /// <summary>
    /// Each instance starts with a near-white default that can be overridden through DefaultColor.
    /// </summary>
    private Color _defaultColor = DefaultColorConst;

    /// <summary>
    /// The default color if a given color cannot be resolve based on the keyword.
    /// </summary>
    public Color DefaultColor
    {
        get => _defaultColor;
        set => _defaultColor = value;
    }

    public string Pattern { get; set; }
        
    /// <summary>
    /// DefaultColor in case the given keyword cannot be resolved. Wll formatted with the pattern if set.
    /// </summary>
    public string DefaultKeyword { get; set; }

    /// <summary>
    /// Convert the given keyword to a SolidColorBrush infered from ColorParams.xml if possible or use Default-Color.
    /// </summary>
    /// <param name="value">Value to convert</param>
    /// <param name="targetType">what is my target output type?</param>
    /// <param name="parameter">Is there a special parameter?</param>
    /// <param name="culture">The current culture to use for the computation</param>
    /// <returns>A converted value</returns>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        var keyword = value as string;

        var resultColor = DefaultColor;

        var pattern = Pattern ?? "";

        var defaultKeyword = DefaultKeyword ?? "DefaultColor";

        // The pattern is applied only when it has a "{0}" placeholder; for a null keyword Format
        // inserts an empty string, so the keyword becomes the pattern text alone and still gets
        // looked up.
        if (pattern.Contains("{0}"))
        {
            defaultKeyword = string.Format(pattern, defaultKeyword);
            keyword = string.Format(pattern, keyword);
        }

        // Order matters: the default keyword's colour is resolved first and the specific keyword
        // then overrides it when it resolves.
        ConfigBase.ColorParams.TryGetColor(defaultKeyword, ref resultColor);

        if (!string.IsNullOrEmpty(keyword))
        {
            ConfigBase.ColorParams.TryGetColor(keyword, ref resultColor);
        }

        return new SolidColorBrush(resultColor);
    }

    /// <summary>
    /// ConvertBack
    /// </summary>
    /// <param name="value">Value to convert</param>
    /// <param name="targetType">what is my target output type?</param>
    /// <param name="parameter">Is there a special parameter?</param>
    /// <param name="culture">The current culture to use for the computation</param>
    /// <returns>A converted value</returns>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // One way only; returning null hands nothing back to the source.
        return null;
    }
}
