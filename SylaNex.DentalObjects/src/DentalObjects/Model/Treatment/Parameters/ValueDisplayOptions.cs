using System.Windows.Media;


namespace SylaNex.DentalObjects.Model.Treatment.Parameters
{
    /// Represents the display information that a
    /// view model needs in order to inject the
    /// configuration data to the view.
    public class ValueDisplayOptions
    {
        /// <summary>
        /// Null unless set.
        /// </summary>
        public Brush Background { get; set; }
    }
}
