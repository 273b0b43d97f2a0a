/*
 * Reads a treatment project XML file to decide whether recipient material configuration applies:
 * an explicit UseRecipientMaterialConfiguration attribute on the root decides, otherwise only a
 * project without Tooth elements counts as using it.
 */
using System;
using System.IO;
using System.Xml;
using SylaNex.Model;

namespace SylaNex.Persister.Loader
{
    public class DentalProjectLoadHelper
    {
        public static bool IsUseRecipientMaterialConfiguration(string projectFileName)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode nValue;
            using (FileStream fs = new FileStream(projectFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                doc.Load(fs);
            }

            // The absolute path matches only a root named Treatment, so any other root misses both
            // queries and yields true.
            nValue = doc.DocumentElement.SelectSingleNode(string.Format("/Treatment/@{0}", "UseRecipientMaterialConfiguration"));
            if (nValue != null)
            {
                // Only "true" in any letter case gives true; "1" or "yes" give false.
                return "true".Equals(nValue.Value, StringComparison.InvariantCultureIgnoreCase);
            }

            // See if root is empty
            nValue = doc.DocumentElement.SelectSingleNode("/Treatment/Teeth/Tooth[1]");
            if (nValue == null)
            {
                return true;
            }

            return false;
        }
    }

}
