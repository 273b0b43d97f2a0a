using DentalGUIHelper;
using System.Windows;
using System.Windows.Controls;

namespace SylaNex.DentalObjects.Utils;

public static class UI
{
    #region WindowCreationHandling

    /// <summary>
    /// Checks wether the windows required exists/active or if it is required to create it. 
    /// If it exists, it is also brought to the top.
    /// </summary>
    public static Window? CreateOrActivateToolWindow(UserControl u, string title)
    {
        // Returns null both when no main window exists and when a matching window was already
        // brought to the front. Null alone does not signal failure.
        Window mainWin = System.Windows.Application.Current.MainWindow;
        // at this point the window already exists or I have to create a new object to represent it
        Window? existingWindow = UIHelper.BringToolWindowToForegroundIfExistsAndReturn<DentalToolWindowBase>(u.GetType(), mainWin);
        if (mainWin != null && existingWindow is null)
        {
            // The window is returned but not shown. The title is a translation key.
            DentalToolWindowBase newWindow = new DentalToolWindowBase(mainWin, u, DentalConfig.ConfigBase.Translation[title]);

            // Apply the access policies from config
            DentalConfig.VisualTreeConfigurator.Walk(u);
            // Attach to events to close the window, if requested
            if (u is DentalConfig.IDentalToolWindowConfirmOrRequestClosing cW)
            {
                // Each new window adds another handler to the same control.
                cW.RequestClosing += (UIElement ctl) => { newWindow.Close(); };
            }
            return newWindow;
        }
        return null;
    }

    /// <summary>
    /// Checks wether the windows required exists/active or if it is required to create it. 
    /// If it exists, it is also brought to the top.
    /// </summary>
    public static Window? CreateOrActivateFullScreenWindow(UserControl u, string title)
    {
        Window mainWin = System.Windows.Application.Current.MainWindow;
        // at this point the window already exists or I have to create a new object to represent it
        Window? existingWindow = UIHelper.BringToolWindowToForegroundIfExistsAndReturn<Window>(u.GetType(), mainWin);
        if (mainWin != null && existingWindow is null)
        {
            Window w = new Window();
            MaximizeBehavior.Attach(w);
            w.Owner = mainWin;
            w.Title = DentalConfig.ConfigBase.Translation[title];
            w.Content = u;
            w.ShowInTaskbar = false;
            // It starts Normal and centered on the owner, then maximizes once its handle exists,
            // so it fills the owner's screen.
            w.WindowState = WindowState.Normal;
            w.ResizeMode = ResizeMode.NoResize;
            w.WindowStyle = WindowStyle.None;
            w.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            w.SourceInitialized += (object? e, System.EventArgs o) =>
            {
                w.WindowState = WindowState.Maximized;
            };
            w.Loaded += (object? e, RoutedEventArgs o) =>
            {
                // Walked on Loaded, once the control's visual tree is built.
                DentalConfig.VisualTreeConfigurator.Walk(u);
            };
            // Close the window containing the user control when the control requests it
            if (u is DentalConfig.IDentalToolWindowConfirmOrRequestClosing cW)
            {
                cW.RequestClosing += (UIElement ctl) => { w.Close(); };
            }
            return w;
        }
        return null;
    }
    #endregion WindowCreationHandling
}
