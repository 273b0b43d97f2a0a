/*
 * Implant kind entry looked up by id; it declares no static instances.
 */
namespace SylaNex.Import.iTero.Model
{
    public class ImplantType : iTeroRxDefine
    {
        public ImplantType() : base() { }
    }
}
