/*
 * Holds a postal address as four strings, each defaulting to an empty string rather than null. The
 * parameterized constructor assigns the fields directly. Clone returns a separate Address with the
 * same values, and ToString formats it over three lines.
 */
using System;

namespace SylaNex.DataAccess.Model
{
    /// <summary>
    /// Cím, amit aztán lehet használni Practice és Laboratory osztályban.
    /// </summary>
    public class Address : ICloneable
    {
        private string country = "";
        public virtual string Country
        {
            get { return country; }
            set
            {
                country = value;
            }
        }

        private string city = "";
        public virtual string City
        {
            get { return city; }
            set
            {
                city = value;
            }
        }

        private string zip = "";
        public virtual string Zip
        {
            get { return zip; }
            set
            {
                zip = value;
            }
        }

        private string street = "";
        public virtual string Street
        {
            get { return street; }
            set
            {
                street = value;
            }
        }

        public Address() { }

        /// <summary>
        /// Cím létrehozása adatokból
        /// </summary>        
        /// <param name="country">Ország</param>
        /// <param name="city">Város</param>
        /// <param name="zip">Irányítószám</param>
        /// <param name="street">Út, utca</param>
        public Address(string country, string city, string zip, string street)
        {
            this.country = country;
            this.city = city;
            this.street = street;
            this.zip = zip;
        }

        /// <summary>
        /// The fields are passed in constructor order: country, city, zip, street.
        /// </summary>
        public object Clone()
        {
            return new Address(this.country, this.city, this.zip, this.street);
        }

        public override string ToString()
        {
            // The lines are the street, then zip and city separated by a space, then the country.
            // Example: new Address() gives "\n \n".
            return (this.street + "\n" + this.zip + " " + this.city + "\n" + this.country);
        }
    }
}
