using System;
using System.Collections.Generic;


namespace SylaNex.DentalObjects.UI.ToolTip
{
    /// <summary>
    /// you need this interface, if you want to use your own gui for the tooltip
    /// </summary>
    public interface IToothWorkToolTipControl
    {
        /// <summary>
        /// Lets a custom tooltip control show a tooth work's type, material and parameter values.
        /// </summary>
        String WorkTypeName { set; get; }
        String MaterialName { set; get; }
        IDictionary<String, String> ParameterNameValueList { set; get; }
    }
}
