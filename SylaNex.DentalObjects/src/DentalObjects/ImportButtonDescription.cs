/*
 * Plain data holder for one import button: its icon, label, tooltip and the command it runs.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace SylaNex.DentalObjects
{
    public class ImportButtonDescription
    {
        public Image Icon { get; set; }
        public string Text { get; set; }
        public string ToolTip { get; set; }
        public ICommand Command { get; set; }
    }
}
