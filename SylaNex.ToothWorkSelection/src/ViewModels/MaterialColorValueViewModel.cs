/*
 * Plain data item for one material color choice, carrying a background brush for the swatch. It
 * raises no change notifications.
 */
namespace SylaNex.ToothWorkSelection.ViewModels
{
    class MaterialColorValueViewModel
    {
        public string Description { get; set; }
        public string ToolTip { get; set; }
        public bool HasToolTip => ToolTip != null;
        public string DisplayShortName { get; set; }
        public string Category { get; set; }
        public System.Windows.Media.Brush Background { get; set; }
        public bool IsVisible => true;
    }
}
