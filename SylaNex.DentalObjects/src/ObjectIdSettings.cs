/*
 * Length bounds for an object id; nothing here checks that MinLength does not exceed MaxLength.
 */
using System.Xml.Serialization;
using DentalConfig.Utils;
using DentalConfig.Utils.AssemblyUtils;

namespace SylaNex
{
    public class ObjectIdSettings
    {
        public int MaxLength { get; set; }
        public int MinLength { get; set; }
    }


}
