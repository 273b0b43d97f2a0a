/*
 * Options when a file exists: ask, rename new or existing, overwrite, cancel.
 */
namespace SylaNex
{
    public enum BehaviorIfFileExists
    {
        Ask,
        RenameNew,
        RenameExisting,
        Overwrite,
        Cancel
    }
}
