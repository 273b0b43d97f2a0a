/*
 * Last action on a tooth work form: none, add or delete.
 */
namespace SylaNex.ToothWorkSelection.Views
{
    public enum WorkParamsLastAction
    {
        None, Add, Delete
    }
}
