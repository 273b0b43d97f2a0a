using System.ComponentModel;

namespace SylaNex.DentalObjects
{
    /// <summary>
    /// Base of the models that controllers register: tells listeners which property changed.
    /// </summary>
    public abstract class AbstractModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
