/*
 * Material sort choices: database order, name or custom.
 */
namespace SylaNex {
    public enum MaterialSortOrder {
        Database,
        Name,
        Custom
    }
}
