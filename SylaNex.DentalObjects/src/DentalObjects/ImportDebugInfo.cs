/*
 * Declares an empty class that holds no data or behaviour.
 */
namespace SylaNex.DentalObjects
{
    public class ImportDebugInfo
    {
    }
}
