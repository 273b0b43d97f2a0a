/*
 * Kinds of numeric tooth work parameter with explicit values: 0 undefined, 1 ranged, 2
 * enumerative.
 */
using System.Xml.Serialization;
using System.Xml.Schema;
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;

namespace SylaNex.DataAccess.Model.Treatment.Parameters
{
    public enum NumericToothWorkParameterType
    {
        Undefined = 0,
        Ranged = 1,
        Enumerative = 2
    }
}
