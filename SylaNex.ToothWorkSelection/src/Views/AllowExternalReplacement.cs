/*
 * Two-valued flag stating whether external replacement is allowed.
 */
namespace SylaNex.ToothWorkSelection.Views
{
    public enum AllowExternalReplacement
    {
        Yes,
        No
    }
}
