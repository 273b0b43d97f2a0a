using System.Collections.Generic;

namespace SylaNex.ToothWorkSelection
{
    /// <summary>
    /// Parameters shown together under one group title.
    /// </summary>
    public class ParameterGroup : ParameterBase
    {
        public List<Parameter> Parameters { get; set; }
    }
}
