/*
 * Identifies one of a parameter's bound, step or value fields.
 */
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
