using System;
using System.Windows.Input;
using System.Windows.Threading;

namespace DentalConfig.Utils
{
    /// <summary>
    /// Shows the wait cursor until the UI thread is idle, i.e. ready for input again.
    /// </summary>
    public static class HourGlassHolder
    {
        public static void ShowUntilWPFIsReadyForInputAgain()
        {
            Mouse.OverrideCursor = Cursors.Wait;
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() => Mouse.OverrideCursor = null));
        }
    }
}
