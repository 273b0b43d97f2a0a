using System.Windows;

namespace DentalConfig
{
    /// <summary>
    /// Shows a message to the user.
    /// </summary>
    public static class ExoMessageBox
    {
        public static void Show(string text)
        {
            MessageBox.Show(text);
        }
    }
}
