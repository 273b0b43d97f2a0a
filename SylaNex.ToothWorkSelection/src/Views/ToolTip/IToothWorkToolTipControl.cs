/*
 * Contract for a tooltip showing work type, material and parameter name/value pairs.
 */
using System.Collections.Generic;

namespace SylaNex.ToothWorkSelection.Views.ToolTip
{
    public interface IToothWorkToolTipControl
    {
        string WorkTypeName { get; set; }
        string MaterialName { get; set; }
        IDictionary<string, string> ParameterNameValueList { get; set; }
    }
}
