using System.Windows;
using DentalConfig;

namespace DentalGUIHelper
{
    /// <summary>
    /// The notifications whose text may be a keyword to translate first; without a caption they
    /// report an error.
    /// </summary>
    public static partial class SolverenNotification
    {
        public static void Show(string text, bool translateText)
        {
            Show(text, "Error", MessageBoxImage.Error, translateText);
        }

        public static void Show(string text, string captionKey, MessageBoxImage image, bool translateText)
        {
            Show(translateText ? ConfigBase.Translation[text] : text, captionKey, image);
        }
    }
}
