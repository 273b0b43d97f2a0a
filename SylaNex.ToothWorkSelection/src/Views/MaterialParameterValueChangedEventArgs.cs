/*
 * Declares a sender-less callback for a textual material parameter's change, with its default.
 */
using SylaNex.Base.WorkParameters.Model.Materials;

namespace SylaNex.ToothWorkSelection.Views
{
    public delegate void TextualMaterialParameterValueChangedEventHandler(MaterialParameter textParam, TextualMaterialParameterValue newValue, TextualMaterialParameterValue defaultValue);
}
