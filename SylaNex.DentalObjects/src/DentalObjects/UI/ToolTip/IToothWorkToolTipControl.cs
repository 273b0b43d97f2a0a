/*
 * Holds a work type name, a material name and a map of parameter names to values for a tooth-work
 * tooltip.
 */
using System.Collections.Generic;

namespace SylaNex.DentalObjects.UI.ToolTip
{
    public interface IToothWorkToolTipControl
    {
        string WorkTypeName { get; set; }
        string MaterialName { get; set; }

        IDictionary<string, string> ParameterNameValueList { get; set; }
    }
}
