using System.Collections.Generic;
using SylaNex.DentalObjects.Model.Treatment.Parameters;

namespace SylaNex.ToothWorkSelection
{
    /// <summary>
    /// How one work-type parameter is shown: display mode, the value that deselects, the on/off
    /// values of an enum shown as a switch, its visibility condition and its value layout; with a
    /// wrapped parameter name it shows another parameter under this entry's name.
    /// </summary>
    public class Parameter : ParameterBase
    {
        public string DeselectValue { get; set; }

        public ParameterDisplayMode DisplayAs { get; set; }

        public bool NoWrapper { get; set; }

        public double TrueValue { get; set; }

        public double FalseValue { get; set; }

        public VisibleWhen VisibilityCondition { get; set; }

        public List<ParameterValueBase> Values { get; set; }

        public string WrappedParameterShortName { get; set; }

        public List<List<string>> WrappedParameterValueSets { get; set; }
    }
}
