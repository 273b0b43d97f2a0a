using System.Windows;
using DentalConfig;

namespace DentalGUIHelper
{
    /// <summary>
    /// Notifies the user with a message box whose caption is the translation of the caption key.
    /// </summary>
    public static partial class SolverenNotification
    {
        public static void Show(string text, string captionKey, MessageBoxImage image)
        {
            MessageBox.Show(text, ConfigBase.Translation[captionKey], MessageBoxButton.OK, image);
        }
    }
}
