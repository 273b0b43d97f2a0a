using System.ComponentModel;

namespace SylaNex.Base.WorkParameters.Utils
{
    /// <summary>
    /// Type description of TextualMaterialParameterValue: the reflected properties of the class.
    /// </summary>
    public class TextualMaterialParameterValueDescriptionProvider : TypeDescriptionProvider
    {
        public TextualMaterialParameterValueDescriptionProvider() : base(TypeDescriptor.GetProvider(typeof(object)))
        {
        }
    }
}
