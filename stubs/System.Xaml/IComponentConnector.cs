// Stand-in for System.Windows.Markup.IComponentConnector of WPF's System.Xaml: the interface that the markup compiler
// has each XAML control implement, so that such a control's type loads where the Windows desktop runtime is missing.
namespace System.Windows.Markup;

public interface IComponentConnector
{
    void Connect(int connectionId, object target);

    void InitializeComponent();
}
