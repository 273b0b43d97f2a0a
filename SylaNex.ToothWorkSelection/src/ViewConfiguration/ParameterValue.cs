using System.Collections.Generic;

namespace SylaNex.ToothWorkSelection
{
    /// <summary>
    /// A configured value; a mapped value stands for another value of the parameter.
    /// </summary>
    public class ParameterValue : ParameterValueBase
    {
        public string MappedValue { get; set; }

        public VisibleWhen VisibilityCondition { get; set; }

        public List<ActiveWhen> ActiveConditions { get; set; }
    }
}
