namespace SylaNex.DentalObjects.Utils
{
    /// <summary>
    /// Implementations of this interface translate strings. Certain conditions, if any, are left up to the implementation.
    /// This much generalized class depends on arrays of resources, because they have to be structured somehow... so
    /// additionally some conditions are defined.
    /// </summary>
    public interface ITranslator
    {
        /// <summary>
        /// Translates a string, or returns null, if this is not possible.
        /// </summary>
        string TranslateOrNull(string s);
    }
}
