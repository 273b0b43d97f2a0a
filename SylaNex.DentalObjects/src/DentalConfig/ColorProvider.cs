using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace DentalConfig
{
    /// <summary>
    /// The colours configured for keywords in &lt;ConfigDir&gt;/ColorParams.xml, read on first use:
    /// &lt;ColorParams&gt;&lt;Color Keyword="Crown" Value="#D4AF37" /&gt;...&lt;/ColorParams&gt; (HTML colour forms).
    /// </summary>
    public class ColorProvider : IColorProvider
    {
        private Dictionary<string, System.Drawing.Color> _colors;

        private Dictionary<string, System.Drawing.Color> Colors
        {
            get
            {
                if (_colors == null)
                {
                    var colors = new Dictionary<string, System.Drawing.Color>(StringComparer.InvariantCultureIgnoreCase);
                    string file = Path.Combine(ConfigBase.ApplicationSettings.ConfigDir, "ColorParams.xml");
                    if (File.Exists(file))
                    {
                        foreach (XElement color in XDocument.Load(file).Root.Elements("Color"))
                        {
                            colors[(string)color.Attribute("Keyword")] = System.Drawing.ColorTranslator.FromHtml((string)color.Attribute("Value"));
                        }
                    }
                    _colors = colors;
                }
                return _colors;
            }
        }

        public bool ColorAvailable(string keyword)
        {
            return Colors.ContainsKey(keyword);
        }

        public System.Drawing.Color GetColor(string keyword)
        {
            return Colors[keyword];
        }

        /// <summary>
        /// The brush of the application resource named by the keyword, else the keyword's configured
        /// colour; null when there is neither.
        /// </summary>
        public System.Windows.Media.Brush GetBrushFromXamlOrConfig(string keyword)
        {
            if (System.Windows.Application.Current?.TryFindResource(keyword) is System.Windows.Media.Brush brush)
            {
                return brush;
            }
            var color = default(System.Windows.Media.Color);
            return TryGetColorFromXamlOrConfig(keyword, ref color) ? new System.Windows.Media.SolidColorBrush(color) : null;
        }

        /// <summary>
        /// Sets color to the application resource (a colour or a solid brush) named by the keyword,
        /// else to the keyword's configured colour; false, leaving color as it is, when there is neither.
        /// </summary>
        public bool TryGetColorFromXamlOrConfig(string keyword, ref System.Windows.Media.Color color)
        {
            var resource = System.Windows.Application.Current?.TryFindResource(keyword);
            if (resource is System.Windows.Media.Color resourceColor)
            {
                color = resourceColor;
                return true;
            }
            if (resource is System.Windows.Media.SolidColorBrush resourceBrush)
            {
                color = resourceBrush.Color;
                return true;
            }
            if (!ColorAvailable(keyword))
            {
                return false;
            }
            var configured = GetColor(keyword);
            color = System.Windows.Media.Color.FromArgb(configured.A, configured.R, configured.G, configured.B);
            return true;
        }

        /// <summary> The keyword's colour as "#RRGGBB", with its alpha as opacity when not opaque; null when none is configured. </summary>
        public ColorDefinition GetColorDefinition(string keyword)
        {
            if (!ColorAvailable(keyword))
            {
                return null;
            }
            var color = GetColor(keyword);
            return new ColorDefinition { Color = $"#{color.R:X2}{color.G:X2}{color.B:X2}", Opacity = color.A < 255 ? color.A / 255.0 : null };
        }
    }
}
