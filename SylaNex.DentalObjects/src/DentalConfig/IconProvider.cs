using System;
using System.IO;
using System.Windows.Media.Imaging;

namespace DentalConfig
{
    /// <summary>
    /// The icons of the program by keyword: the images &lt;ConfigDir&gt;/icons/&lt;keyword&gt;.png.
    /// </summary>
    public class IconProvider
    {
        private string IconFile(string keyword)
        {
            return Path.Combine(ConfigBase.ApplicationSettings.ConfigDir, "icons", keyword + ".png");
        }

        public bool ContainsIconForIndex(string keyword)
        {
            return File.Exists(IconFile(keyword));
        }

        public BitmapSource this[string keyword]
        {
            get
            {
                return ContainsIconForIndex(keyword) ? new BitmapImage(new Uri(IconFile(keyword))) : null;
            }
        }
    }
}
