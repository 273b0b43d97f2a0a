/*
 * A view receives model changes through a method whose signature matches
 * PropertyChangedEventHandler.
 */
using System.ComponentModel;

namespace SylaNex.DentalObjects
{
    public interface AbstractView
    {
        void ModelPropertyChange(object o, PropertyChangedEventArgs evt);
    }
}
