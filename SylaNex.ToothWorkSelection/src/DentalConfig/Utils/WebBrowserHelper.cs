using System.Diagnostics;

namespace DentalConfig.Utils
{
    /// <summary>
    /// Opens a link in the system's web browser.
    /// </summary>
    public static class WebBrowserHelper
    {
        public static void OpenURL(string url)
        {
            Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
        }
    }
}
