/*
 * A MenuEntry subclass that adds no members of its own.
 */
namespace SylaNex
{
    public class MenuSeparator : MenuEntry
    {
    }
}
