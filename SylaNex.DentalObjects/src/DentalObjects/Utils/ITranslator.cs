/*
 * Maps one string to another through a single method whose name says it may return null.
 */
namespace SylaNex.DentalObjects.Utils
{
    public interface ITranslator
    {
        string TranslateOrNull(string s);
    }
}
