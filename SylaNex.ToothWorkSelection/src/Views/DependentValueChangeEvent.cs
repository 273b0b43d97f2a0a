/*
 * Declares the callback for a dependent textual parameter change, with base, new and default
 * values.
 */
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;
using SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent;

namespace SylaNex.ToothWorkSelection.Views
{
    public delegate void DependentValueChangeEventHandler(object sender, DependentTextualParameter depParam, ParamTextValue baseValue, string newDepValue, string defaultDepValue);
}
