/*
 * Two-state option saying whether external replacement is allowed, Yes or No.
 */
namespace SylaNex.ToothWorkSelection.Views
{
    public enum AllowExternalReplacement
    {
        Yes,
        No
    }
}
