/*
 * WPF user control that loads its XAML layout, then passes itself to VisualTreeConfigurator.Walk.
 */
using System.Windows.Controls;
using DentalConfig;

namespace SylaNex.DentalObjects.UI;

/// <summary>
/// Interaction logic for WorkParamsDBInfoView.xaml
/// </summary>
public partial class WorkParamsDBInfoView : UserControl
{
    public WorkParamsDBInfoView()
    {
        InitializeComponent();
        // Runs after InitializeComponent, so the XAML-built child elements already exist when Walk
        // receives the control.
        VisualTreeConfigurator.Walk(this);
    }
}
