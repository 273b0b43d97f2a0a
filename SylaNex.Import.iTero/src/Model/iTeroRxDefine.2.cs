/*
 * Represents a prescription value read from XML attributes and compared by exact runtime type and
 * Id. On first read, its translation key is found by scanning the public fields of the runtime
 * type for an equal static instance, and that instance's key is cached.
 */
using System;
using SylaNex.DentalObjects;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Reflection;

namespace SylaNex.Import.iTero.Model
{
    [DebuggerDisplay("{Id} - {Name}")]
    public class iTeroRxDefine
    {
        private string _translationKey;

        [XmlAttribute]
        public int Id { get; set; }

        [XmlAttribute]
        public string Name { get; set; }

        [XmlIgnore]
        public string TranslationKey
        {
            get
            {
                // A null lookup result leaves the field null, so the scan repeats on later reads.
                if (_translationKey == null)
                {
                    _translationKey = GetTranslationKeyFromCorrespondingStaticInstance();
                }
                return _translationKey;
            }
            protected set
            {
                _translationKey = value;
            }
        }

        public override bool Equals(object obj)
        {
            bool returnValue = false;

            // Exact type comparison means a subclass instance with the same Id is unequal.
            if (obj != null && obj.GetType() == this.GetType())
            {
                iTeroRxDefine rxDefine = obj as iTeroRxDefine;

                if (rxDefine != null)
                {
                    returnValue = this.Id == rxDefine.Id;
                }
            }

            return returnValue;
        }

        public override int GetHashCode()
        {
            // Combines type and Id, so instances that are equal under Equals hash alike.
            return this.GetType().GetHashCode() + this.Id.GetHashCode();
        }

        public static bool operator ==(iTeroRxDefine a, iTeroRxDefine b)
        {
            // If both are null, or both are same instance, return true.
            return Object.Equals(a, b);
        }

        public static bool operator !=(iTeroRxDefine a, iTeroRxDefine b)
        {
            return !(a == b);
        }

        string GetTranslationKeyFromCorrespondingStaticInstance()
        {
            foreach (var f in GetType().GetFields())
            {
                var value = f.GetValue(null);

                var rxDefine = value as iTeroRxDefine;

                // A match by type and Id supplies that static instance's stored key.
                if (rxDefine != null && rxDefine == this)
                {
                    return rxDefine._translationKey;
                }
            }

            return null;
        }
    }
}
