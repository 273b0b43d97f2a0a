using System.Collections.Generic;

namespace SylaNex.WebView
{
    /// <summary>
    /// Files that WebViewControl.LoadFiles shows beside the main files, all with the group's
    /// opacity (null keeps the configured one).
    /// </summary>
    public class AdditionalFileGroup
    {
        public IEnumerable<string> Files { get; set; }
        public double? Opacity { get; set; }
    }
}
