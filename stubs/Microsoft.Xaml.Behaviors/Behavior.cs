// Stand-in for Microsoft.Xaml.Behaviors.Behavior<T>: attaches a behaviour to a WPF object and calls
// OnAttached/OnDetaching, with only the members that the behaviours of SylaNex.DentalObjects use.
using System.Windows;

namespace Microsoft.Xaml.Behaviors;

public abstract class Behavior<T> : DependencyObject where T : DependencyObject
{
    public T AssociatedObject { get; private set; }

    public void Attach(T associatedObject)
    {
        AssociatedObject = associatedObject;
        OnAttached();
    }

    public void Detach()
    {
        OnDetaching();
        AssociatedObject = null;
    }

    protected virtual void OnAttached() { }

    protected virtual void OnDetaching() { }
}
