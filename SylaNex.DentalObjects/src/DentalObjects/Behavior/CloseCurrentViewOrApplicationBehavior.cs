/*
 * Intercepts the closing of the window that hosts the associated element and, if the application
 * setting asks for it, offers to close only the current view. OnAttached resolves the window,
 * either the element itself or its containing window, and hooks its Closing event; OnDetaching
 * unhooks it. The Closing handler acts only when the associated object implements
 * ICloseCurrentViewOrApplication and the close has not already been handled. It then shows a
 * two-option message box, and a result of 0 closes the view while cancelling the window close.
 * TryCloseCurrentView closes the view directly, with no setting check and no prompt.
 */
using DentalConfig;
using Microsoft.Xaml.Behaviors;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

namespace SylaNex.DentalObjects.Behavior
{
    /// <summary>
    /// Implemented by the associated object to close its own view and to supply the text shown in
    /// the close prompt.
    /// </summary>
    public interface ICloseCurrentViewOrApplication
    {
        void CloseCurrentView();

        string GetCloseCurrentViewMessageBoxDescription();
    }

    /// <summary>
    /// Implemented by the window to report that its own close confirmation has already run, so this
    /// behavior does not prompt again.
    /// </summary>
    public interface ICloseConfirmationAware
    {
        bool IsCloseAlreadyHandled { get; }
    }

    public class CloseCurrentViewOrApplicationBehavior : Behavior<DependencyObject>
    {
        /// <summary>
        /// Created lazily on first access through Instance and kept for the process lifetime.
        /// </summary>
        private static CloseCurrentViewOrApplicationBehavior _instance;

        public static CloseCurrentViewOrApplicationBehavior Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new CloseCurrentViewOrApplicationBehavior();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Cached in OnAttached so OnDetaching can unhook the same window even if the element has
        /// since left the tree.
        /// </summary>
        private Window ParentWindow { get; set; }

        protected override void OnAttached()
        {
            base.OnAttached();
            // Window.GetWindow returns null for an element not yet in a window, in which case no
            // Closing handler is attached at all.
            ParentWindow = this.AssociatedObject is Window ? this.AssociatedObject as Window : Window.GetWindow(this.AssociatedObject);
            if (ParentWindow != null)
            {
                // Removing before adding keeps the handler subscribed once even if OnAttached runs
                // twice for the same window.
                ParentWindow.Closing -= ParentWindow_Closing;
                ParentWindow.Closing += ParentWindow_Closing;
            }
        }

        private void ParentWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // With the setting off, the window closes without any prompt.
            if (!Config.ApplicationSettings.AskCloseCurrentViewOrApplication)
                return;
            var instance = this.AssociatedObject as ICloseCurrentViewOrApplication;
            if (instance == null)
                return;

            // If the window implements ICloseConfirmationAware, its flag decides. Otherwise a
            // close already cancelled by an earlier handler (e.Cancel true) is left alone and no
            // prompt is shown.
            var confirmationCompletedBefore = this.ParentWindow as ICloseConfirmationAware;
            if (confirmationCompletedBefore != null ? confirmationCompletedBefore.IsCloseAlreadyHandled : e.Cancel)
                return;
            // Two choices are built in order: the back option with its description and icon, then
            // the close option.
            var messageList = new List<MultiMessageBoxItemData>();
            messageList.Add(new MultiMessageBoxItemData(ConfigBase.Translation["CloseCurrentViewOrApplication.Back"],
                                                        ConfigBase.Translation["CloseCurrentViewOrApplication.Back.Description"],
                                                        (System.Windows.Media.ImageSource)ConfigBase.Icon["BackIcon"]));
            messageList.Add(new MultiMessageBoxItemData(ConfigBase.Translation["CloseCurrentViewOrApplication.Close"],
                                                        ConfigBase.Translation["CloseCurrentViewOrApplication.Close.Description"],
                                                        (System.Windows.Media.ImageSource)ConfigBase.Icon["Close.Icon"]));
            var feedback = MultiMessageBox.Show(instance.GetCloseCurrentViewMessageBoxDescription(), messageList);
            // Result 0 closes only the current view and sets e.Cancel so the window stays open.
            // Any other result leaves e untouched and the window closes.
            if (feedback == 0)
            {
                instance.CloseCurrentView();
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Unhooks before calling base so the handler cannot fire during or after detaching.
        /// </summary>
        protected override void OnDetaching()
        {
            if (ParentWindow != null)
            {
                ParentWindow.Closing -= ParentWindow_Closing;
            }
            base.OnDetaching();
        }

        /// <summary>
        /// Returns false when the associated object does not implement
        /// ICloseCurrentViewOrApplication; otherwise it closes the view and returns true.
        /// </summary>
        public bool TryCloseCurrentView()
        {
            var instance = this.AssociatedObject as ICloseCurrentViewOrApplication;
            if (instance == null)
            {
                return false;
            }

            instance.CloseCurrentView();

            return true;
        }
    }
}
