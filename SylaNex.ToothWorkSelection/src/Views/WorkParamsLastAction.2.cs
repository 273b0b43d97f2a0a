/*
 * Last action taken in the work parameters form: none, add or delete.
 */
namespace SylaNex.ToothWorkSelection.Views
{
    public enum WorkParamsLastAction
    {
        None,
        Add,
        Delete
    }
}
