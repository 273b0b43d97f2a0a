/*
 * Lists the four known gingival shades as static instances with fixed ids 1 to 4 and translation
 * keys. Because the base compares by type and Id, a shade parsed from the work parameters with Id
 * 2 equals LightReddishPink and picks up its key through the base's lookup.
 */
namespace SylaNex.Import.iTero.Model
{
    public class DentureGingivalShade : iTeroRxDefine
    {
        public DentureGingivalShade() : base() { }

        public static readonly DentureGingivalShade LightPink = new DentureGingivalShade()
        {
            Id = 1,
            Name = "Light Pink",
            TranslationKey = "ScanImport01.Notes.DentureGingivalShade.LightPink"
        };

        public static readonly DentureGingivalShade LightReddishPink = new DentureGingivalShade()
        {
            Id = 2,
            Name = "Light Reddish Pink",
            TranslationKey = "ScanImport01.Notes.DentureGingivalShade.LightReddishPink"
        };

        public static readonly DentureGingivalShade OriginalPink = new DentureGingivalShade()
        {
            Id = 3,
            Name = "Original Pink",
            TranslationKey = "ScanImport01.Notes.DentureGingivalShade.OriginalPink"
        };

        public static readonly DentureGingivalShade DarkPink = new DentureGingivalShade()
        {
            Id = 4,
            Name = "Dark Pink",
            TranslationKey = "ScanImport01.Notes.DentureGingivalShade.DarkPink"
        };
    }
}
