using System.Collections.Generic;
using System.Windows.Controls;

namespace DentalGUIHelper
{
    /// <summary>
    /// The notification bell in the header of a screen. Every bell is listed in Instances, so the
    /// notifications can update all open bells, until its screen releases it.
    /// </summary>
    public class NotificationBell : ContentControl
    {
        internal static readonly List<NotificationBell> Instances = new List<NotificationBell>();

        public NotificationBell()
        {
            Content = "\U0001F514";
            Instances.Add(this);
        }

        public void ReleaseGlobalReferences()
        {
            Instances.Remove(this);
        }
    }
}
