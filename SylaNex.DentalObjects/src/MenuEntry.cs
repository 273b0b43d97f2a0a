namespace SylaNex
{
    /// <summary>
    /// Denotes possible entry in the start menu
    /// </summary>
    public abstract class MenuEntry
    {
        // dummy base class, it is used as collection member type to serialize different objects
    }
}
