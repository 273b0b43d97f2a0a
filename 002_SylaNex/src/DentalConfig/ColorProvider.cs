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
