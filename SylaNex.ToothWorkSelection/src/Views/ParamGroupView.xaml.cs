/*
 * Code-behind for a parameter group view; only loads its XAML content and exposes layout
 * constants.
 */
using System.Windows;
using System.Windows.Controls;

namespace SylaNex.ToothWorkSelection.Views {
    /// <summary>
    /// Interaktionslogik für ParamGroupView.xaml
    /// </summary>
    public partial class ParamGroupView : UserControl {

        /// <summary>
        /// Used by ParameterTemplateSelector.WrapTemplate to lay out a single item the same way as
        /// a group.
        /// </summary>
        public static readonly Thickness ItemContainerMargin = new Thickness(4);
        public static readonly int ColumnsCount = 3;

        public ParamGroupView() {
            InitializeComponent();
        }
    }
}
