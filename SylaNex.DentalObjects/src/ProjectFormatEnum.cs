/*
 * Project formats: Dental or INI.
 */
namespace SylaNex {
    public enum ProjectFormatEnum {
        Dental,
        INI
    }
}
