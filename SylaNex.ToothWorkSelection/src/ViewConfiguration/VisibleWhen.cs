using System.Collections.Generic;

namespace SylaNex.ToothWorkSelection
{
    /// <summary>
    /// Condition met while the named parameter has one of the listed values; with CheckValueGroup
    /// the value group of the change must be one of the owner's values as well.
    /// </summary>
    public class VisibleWhen
    {
        public string ParameterShortName { get; set; }

        public bool CheckValueGroup { get; set; }

        public List<string> Values { get; set; }
    }
}
