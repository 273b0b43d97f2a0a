/*
 * RX type choice: case type or procedure.
 */
namespace SylaNex {
    public enum ScanImport01RXType {
        CaseType,
        Procedure
    }
}
