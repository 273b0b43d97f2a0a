/*
 * XML-serialised country and language pair that ToString formats as a culture name, for example
 * language "de" with country "at" giving "de-AT".
 */
using System.Xml.Serialization;

namespace SylaNex
{
    public class Culture
    {
        [XmlElement("country")]
        public string Country { get; set; }

        [XmlElement("language")]
        public string Language { get; set; }

        public string CultureName => ToString();

        /// <summary>
        /// With no country the result is the language alone, or "" if that is missing too; a
        /// country without language gives "-US".
        /// </summary>
        public override string ToString()
        {
            if (Country == string.Empty || Country == null)
            {
                if (Language == string.Empty || Language == null)
                    return "";
                else
                    return Language;
            }
            else
            {
                return string.Format("{0}-{1}", Language, Country.ToUpperInvariant());
            }
        }

        /// <summary>
        /// Shared mutable static instance; changes made through it affect every user.
        /// </summary>
        public static Culture Default = new Culture
        {
            Country = "US",
            Language = "en",
        };
    }
}
