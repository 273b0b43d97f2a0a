/*
 * Shade system entry; it declares no static instances, so its TranslationKey lookup yields null.
 */
namespace SylaNex.Import.iTero.Model
{
    public class DentureShadeSystem : iTeroRxDefine
    {
        public DentureShadeSystem() : base() { }
    }
}
