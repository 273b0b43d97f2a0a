/*
 * Callback for a textual parameter change, passing the parameter and its new value.
 */
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;

namespace SylaNex.ToothWorkSelection.Views
{
    public delegate void TextualValueChangedEventHandler(TextualParameter textParam, ParamTextValue newValue);
}
