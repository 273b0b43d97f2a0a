/*
 * Three implant restoration retention kinds, ids 1 to 3, as static instances with names and
 * translation keys. A parsed entry equals the instance with its Id. Having no key of its own, it
 * takes that instance's key on the first read of TranslationKey.
 */
namespace SylaNex.Import.iTero.Model
{
    public class ImplantBasedRestorationType: iTeroRxDefine
    {
        public ImplantBasedRestorationType() : base() { }

        public static readonly ImplantBasedRestorationType ScrewRetained = new ImplantBasedRestorationType()
        {
            Id = 1,
            Name = "Screw Retained",
            TranslationKey = "ScanImport01.Notes.ImplantBasedRestorationType.ScrewRetained"
        };

        public static readonly ImplantBasedRestorationType CementRetained = new ImplantBasedRestorationType()
        {
            Id = 2,
            Name = "Cement Retained",
            TranslationKey = "ScanImport01.Notes.ImplantBasedRestorationType.CementRetained"
        };
        public static readonly ImplantBasedRestorationType ScrewCementRetained = new ImplantBasedRestorationType()
        {
            Id = 3,
            Name = "Screw-Cement Retained",
            TranslationKey = "ScanImport01.Notes.ImplantBasedRestorationType.ScrewCementRetained"
        };
    }
}
