/*
 * Handler signature passing the sender, a material parameter's new value and its default value.
 */
namespace SylaNex.ToothWorkSelection.Views
{
    using Base.WorkParameters.Model.Materials;

    public delegate void MaterialParamValueChangedEventHandler(object sender,
            TextualMaterialParameterValue value, TextualMaterialParameterValue defaultValue);
}
