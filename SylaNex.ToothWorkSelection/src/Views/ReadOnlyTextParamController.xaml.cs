/*
 * Code-behind for a read-only text parameter control; it only loads its XAML content.
 */
using System.Windows.Controls;

namespace SylaNex.ToothWorkSelection.Views {
    public partial class ReadOnlyTextParamController : UserControl {
        public ReadOnlyTextParamController() {
            InitializeComponent();
        }
    }
}
