/*
 * Handler signature for textual parameter edits, carrying the parameter and its new value.
 */
namespace SylaNex.ToothWorkSelection.Views
{
    using Base.WorkParameters.Model.Treatment.Parameters;

    public delegate void TextualValueChangedEventHandler(TextualParameter textParam, ParamTextValue newValue);
}
