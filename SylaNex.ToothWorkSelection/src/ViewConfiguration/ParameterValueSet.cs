using System.Collections.Generic;

namespace SylaNex.ToothWorkSelection
{
    /// <summary>
    /// Values shown in one place, of which the one whose condition matches is shown.
    /// </summary>
    public class ParameterValueSet : ParameterValueBase
    {
        public List<ParameterValue> ParameterValues { get; set; }

        public VisibleWhen VisibilityCondition { get; set; }
    }
}
