using System.Collections.Generic;

namespace DentalConfig
{
    public class Language
    {
        public string ShortName { get; set; }
        public string Name { get; set; }
    }

    public class Country
    {
        public string ShortName { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// The languages and countries the program offers for laboratories and practices.
    /// </summary>
    public class CultureProvider
    {
        public List<Language> LanguageList { get; } = new List<Language>
        {
            new Language { ShortName = "en", Name = "English" },
            new Language { ShortName = "de", Name = "Deutsch" }
        };

        public List<Country> CountryList { get; } = new List<Country>
        {
            new Country { ShortName = "us", Name = "United States" },
            new Country { ShortName = "de", Name = "Deutschland" }
        };
    }
}
