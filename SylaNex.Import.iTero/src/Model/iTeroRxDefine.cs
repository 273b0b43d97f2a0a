/*
 * Base for the prescription catalog entries: an Id and a Name read as XML attributes, plus a
 * translation key kept out of XML. Equality and hash code use only the runtime type and Id, so
 * Name plays no part. When no key was set, TranslationKey searches the concrete type's public
 * static fields for an equal instance and takes that instance's key.
 */
using System;
using System.Xml.Serialization;

namespace SylaNex.Import.iTero.Model
{
    [System.Diagnostics.DebuggerDisplay("{Id} - {Name}")]
    public class iTeroRxDefine
    {
        [XmlAttribute]
        public int Id { get; set; }
        
        [XmlAttribute]
        public string? Name { get; set; }


        private string? _translationKey;

        [XmlIgnore]
        public string? TranslationKey {
            get
            {
                if (_translationKey != null)
                    return _translationKey;
                else
                    return _translationKey = GetTranslationKeyFromCorrespondingStaticInstance();
            }
            protected set
            {
                _translationKey = value;
            }
        }

        public override bool Equals(object? obj)
        {
            // The exact type match means a legacy alias subtype never equals its base type with
            // the same Id.
            if (obj.GetType() == this.GetType())
            {
                if (obj is iTeroRxDefine other)
                {
                    return this.Id == other.Id;
                }
            }

            return false;
        }

        public override int GetHashCode()
        {
            return this.GetType().GetHashCode() + this.Id.GetHashCode();
        }

        public static bool operator ==(iTeroRxDefine a, iTeroRxDefine b)
        {
            return object.Equals(a, b);
        }

        public static bool operator !=(iTeroRxDefine a, iTeroRxDefine b)
        {
            return !(a == b);
        }

        private string? GetTranslationKeyFromCorrespondingStaticInstance()
        {
            foreach (var t in this.GetType().GetFields())
            {
                if (t.GetValue(null) is iTeroRxDefine element)
                {
                    if (element == this)
                    {
                        return element._translationKey;
                    }
                }
            }
            return null;
        }
    }

}
