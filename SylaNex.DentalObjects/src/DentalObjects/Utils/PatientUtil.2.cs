/*
 * Splits a full patient name into two parts, after collapsing runs of spaces, using either the
 * last comma or the last space as the divider.
 */
using System;

namespace SylaNex.DentalObjects.Utils
{
    public class PatientUtil
    {
        /// <summary>
        /// With a comma, "X Y, Z" puts "X Y" in [1] and "Z" in [0]; without one, "X Y Z" puts "X Y"
        /// in [0] and "Z" in [1]; a single word goes to [1]. A null name throws in Regex.Replace.
        /// </summary>
        public static string[] ParsePatientNames(string longName)
        {
            string[] names = new string[2] { string.Empty, string.Empty };
            string name = longName;
            // Only spaces are collapsed, so tabs stay as they are.
            name = System.Text.RegularExpressions.Regex.Replace(name, @"[ ]+", " ");
            int pos = -1;

            if (name.Contains(","))
            {
                name = System.Text.RegularExpressions.Regex.Replace(name, @",[ ]*", ",");
                pos = name.LastIndexOf(",");
                names[1] = name.Substring(0, pos);
                names[0] = name.Substring(pos + 1);
            }
            else
            {
                pos = name.LastIndexOf(" ");
                if (pos > -1)
                {
                    names[0] = name.Substring(0, pos);
                    names[1] = name.Substring(pos + 1);
                }
                else
                {
                    names[1] = name;
                }
            }
            return names;
        }
    }
}
