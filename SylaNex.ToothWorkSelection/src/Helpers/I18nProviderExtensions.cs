using DentalConfig;

namespace SylaNex.ToothWorkSelection.Helpers
{
    static class I18nProviderExtensions
    {
        public static string Translate(this I18nProvider provider, string s)
        {            
            // Null comes back as null instead of reaching the provider.
            if (s == null)
                return null;
            string v = null;
            // The provider's result comes through the ref argument.
            if (!provider.TryTranslate(s, ref v))
                return s; // In case nothing was found, return the original string
            return v;
        }
    }
}
