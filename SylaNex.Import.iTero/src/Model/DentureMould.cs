/*
 * Defines the seven known tooth mould shapes as static instances numbered 1 to 7, each with a
 * display name and a translation key. A parsed mould entry matches the instance with the same Id,
 * because base equality compares only type and Id. A parsed entry that has no key of its own
 * borrows that instance's key on first read.
 */
namespace SylaNex.Import.iTero.Model
{
    public class DentureMould: iTeroRxDefine
    {
        /// <summary>
        /// Parameterless so the XML serializer can create parsed entries.
        /// </summary>
        public DentureMould() : base() { }

        public static readonly DentureMould Square = new DentureMould()
        {
            Id = 1,
            Name = "Square",
            TranslationKey = "ScanImport01.Notes.DentureMould.Square"
        };

        public static readonly DentureMould SquareTapering = new DentureMould()
        {
            Id = 2,
            Name = "Square Tapering",
            TranslationKey = "ScanImport01.Notes.DentureMould.SquareTapering"
        };

        public static readonly DentureMould SquareOvoid = new DentureMould()
        {
            Id = 3,
            Name = "Square Ovoid",
            TranslationKey = "ScanImport01.Notes.DentureMould.SquareOvoid"
        };

        public static readonly DentureMould Tapering = new DentureMould()
        {
            Id = 4,
            Name = "Tapering",
            TranslationKey = "ScanImport01.Notes.DentureMould.Tapering"
        };

        public static readonly DentureMould TaperingOvoid = new DentureMould()
        {
            Id = 5,
            Name = "Tapering Ovoid",
            TranslationKey = "ScanImport01.Notes.DentureMould.TaperingOvoid"
        };

        public static readonly DentureMould Ovoid = new DentureMould()
        {
            Id = 6,
            Name = "Ovoid",
            TranslationKey = "ScanImport01.Notes.DentureMould.Ovoid"
        };

        public static readonly DentureMould SquareTaperingOvoid = new DentureMould()
        {
            Id = 7,
            Name = "Square Tapering Ovoid",
            TranslationKey = "ScanImport01.Notes.DentureMould.SquareTaperingOvoid"
        };
    }
}
