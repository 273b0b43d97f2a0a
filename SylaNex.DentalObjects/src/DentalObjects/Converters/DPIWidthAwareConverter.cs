using System.Windows.Data;

namespace SylaNex.DentalObjects.Converters;

/// <summary>
/// Receives the object received in the xaml binding section and transforms with value to fit the current DIP since
/// most monitoring resolutions are scale for 96 dip size in windows default settings.
/// </summary>
[ValueConversion(typeof(double), typeof(double))]
public class DPIWidthAwareConverter : ADPIConverter
{
    public override bool IsApplicableForScreenWidth(double width)
    {
        // Scaling applies only on screens narrower than 2500 device pixels.
        return width < 2500;
    }
}
