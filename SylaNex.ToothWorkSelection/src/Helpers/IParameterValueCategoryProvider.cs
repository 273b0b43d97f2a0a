/*
 * Declares a mapping from a dependent parameter text value to a category string.
 */
using SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent;

namespace SylaNex.ToothWorkSelection.Helpers
{
    public interface IParameterValueCategoryProvider
    {
        string GetCategory(DependentParamTextValue value);
    }
}
