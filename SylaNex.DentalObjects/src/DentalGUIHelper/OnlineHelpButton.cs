using System.Windows.Controls;

namespace DentalGUIHelper
{
    /// <summary>
    /// The help button in the header of a screen.
    /// </summary>
    public class OnlineHelpButton : System.Windows.Controls.Button
    {
        public OnlineHelpButton()
        {
            Content = "?";
        }
    }
}
