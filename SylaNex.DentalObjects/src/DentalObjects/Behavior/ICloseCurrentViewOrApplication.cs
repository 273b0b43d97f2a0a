/*
 * Closes the current view and supplies the message box text for doing so.
 */
namespace SylaNex.DentalObjects.Behavior
{
    public interface ICloseCurrentViewOrApplication
    {
        void CloseCurrentView();
        string GetCloseCurrentViewMessageBoxDescription();
    }
}
