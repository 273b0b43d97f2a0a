using System;

namespace DentalGUIHelper
{
    /// <summary>
    /// The notifications of the program, shown through the notification bells of the screens.
    /// </summary>
    public static class SolverenNotificationsWindow
    {
        /// <summary>
        /// Fits the bell's symbol to the bell's height.
        /// </summary>
        public static void UpdateNotificationBell(NotificationBell bell)
        {
            if (bell != null && bell.ActualHeight > 0)
            {
                bell.FontSize = Math.Max(1, bell.ActualHeight * 0.6);
            }
        }
    }
}
