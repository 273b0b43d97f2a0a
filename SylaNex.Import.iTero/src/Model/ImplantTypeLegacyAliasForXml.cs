/*
 * Lets the serializer read older ImplantType items; it compares unequal to a plain ImplantType.
 */
namespace SylaNex.Import.iTero.Model
{
    public class ImplantTypeLegacyAliasForXml : ImplantType
    {
        public ImplantTypeLegacyAliasForXml() : base() { }
    }
}
