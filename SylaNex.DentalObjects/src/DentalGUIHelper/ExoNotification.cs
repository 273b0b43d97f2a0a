using System.Windows;

namespace DentalGUIHelper
{
    /// <summary>
    /// Shows a notification to the user.
    /// </summary>
    public static class ExoNotification
    {
        public static void Show(string message, string title, MessageBoxImage image)
        {
            System.Windows.MessageBox.Show(message, title, MessageBoxButton.OK, image);
        }
    }
}
