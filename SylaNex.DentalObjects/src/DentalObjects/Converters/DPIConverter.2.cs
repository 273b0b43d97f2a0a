/*
 * Accepts any screen width, so ADPIConverter never skips scaling on width grounds.
 */
namespace SylaNex.DentalObjects.Converters;

/// <summary>
/// DPIConverter 
/// </summary>
public class DPIConverter : ADPIConverter
{
    public override bool IsApplicableForScreenWidth(double width)
    {
        return true;
    }
}
