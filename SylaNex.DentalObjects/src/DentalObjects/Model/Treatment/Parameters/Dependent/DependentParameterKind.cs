/*
 * Two kinds: Textual (0) and Numeric (1). An unassigned value is Textual.
 */
using System;

namespace SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent
{
    [Serializable]
    public enum DependentParameterKind
    {
        Textual=0,
        Numeric=1
    }
}
