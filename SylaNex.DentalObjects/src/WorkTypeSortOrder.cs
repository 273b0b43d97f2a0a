/*
 * Work type sort choices: database order, name or custom.
 */
namespace SylaNex {
    public enum WorkTypeSortOrder {
        Database,
        Name,
        Custom
    }
}
