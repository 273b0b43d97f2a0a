using System.Collections.Generic;

namespace DentalConfig
{
    /// <summary> One translated text of a keyword. </summary>
    public class Translation
    {
        public string Keyword { get; set; }

        public string Text { get; set; }
    }

    /// <summary>
    /// Tooth numbering shown to the user: FDI (two digits, quadrant first) or ADA (universal, 1 to 32).
    /// </summary>
    public enum DentalNotation
    {
        FDI,
        ADA
    }

    /// <summary>
    /// Translations of keywords into the texts shown to the user. A keyword without a translation gives the caller's
    /// fallback text: TryTranslate leaves it unchanged, the indexer returns the keyword itself.
    /// </summary>
    public class I18nProvider
    {
        private readonly Dictionary<string, string> _translations = new Dictionary<string, string>();

        public string this[string keyword]
        {
            get
            {
                string text = keyword;
                TryTranslate(keyword, ref text);
                return text;
            }
        }

        public bool TryTranslate(string keyword, ref string text)
        {
            if (keyword != null && _translations.TryGetValue(keyword, out var translated))
            {
                text = translated;
                return true;
            }
            return false;
        }

        /// <summary> The translation of the keyword (or the keyword itself) with {0}, {1}, ... filled in. </summary>
        public string StringFormat(string keyword, params object[] args)
        {
            return string.Format(this[keyword], args);
        }

        /// <summary> Adds the translations; a later text of the same keyword replaces the earlier one. </summary>
        public void AddTranslationsManually(List<Translation> translations)
        {
            foreach (var translation in translations)
            {
                _translations[translation.Keyword] = translation.Text;
            }
        }

        /// <summary> The tooth number in the notation of the settings, or null for a number that is no tooth. </summary>
        public static string GetToothNumberForDisplay(int fdi)
        {
            if (ConfigBase.ApplicationSettings?.DentalNotation == DentalNotation.ADA)
            {
                int ada = GetToothNumberADA(fdi);
                return ada > 0 ? ada.ToString() : null;
            }
            return fdi.ToString();
        }

        /// <summary> The FDI number of an ADA (universal) tooth number 1..32, else 0. </summary>
        public static int GetToothNumberFDI(int ada)
        {
            if (ada >= 1 && ada <= 8) return 19 - ada;
            if (ada >= 9 && ada <= 16) return 12 + ada;
            if (ada >= 17 && ada <= 24) return 55 - ada;
            if (ada >= 25 && ada <= 32) return 16 + ada;
            return 0;
        }

        private static int GetToothNumberADA(int fdi)
        {
            int quadrant = fdi / 10, tooth = fdi % 10;
            if (tooth < 1 || tooth > 8) return 0;
            switch (quadrant)
            {
                case 1: return 9 - tooth;
                case 2: return 8 + tooth;
                case 3: return 25 - tooth;
                case 4: return 24 + tooth;
                default: return 0;
            }
        }
    }
}
