/*
 * Declares the callback for a textual parameter value change, with sender and default.
 */
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;

namespace SylaNex.ToothWorkSelection.Views
{
    public delegate void ValueChangedEventHandler(object sender, ParamTextValue value, ParamTextValue defaultValue);
}
