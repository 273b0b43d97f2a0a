/*
 * Callback for a material parameter change, passing both the new value and its default.
 */
using SylaNex.Base.WorkParameters.Model.Materials;

namespace SylaNex.ToothWorkSelection.Views
{
    public delegate void MaterialParamValueChangedEventHandler(object sender, TextualMaterialParameterValue value, TextualMaterialParameterValue defaultValue);
}
