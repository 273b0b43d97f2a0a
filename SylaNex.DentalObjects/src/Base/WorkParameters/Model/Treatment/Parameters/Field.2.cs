/*
 * Four field selectors: maximum, minimum, step size and value.
 */
using SylaNex.Base.WorkParameters.Model.Materials;

namespace SylaNex.Base.WorkParameters.Model.Treatment.Parameters
{
    public enum Field
    {
        MaxValue,
        MinValue,
        StepSize,
        Value
    }
}
