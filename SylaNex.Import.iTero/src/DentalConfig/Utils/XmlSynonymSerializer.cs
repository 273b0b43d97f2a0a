using System;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;

namespace DentalConfig.Utils
{
    /// <summary>
    /// Other names under which an XML attribute or element may appear for a property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class SynonymsAttribute : Attribute
    {
        public SynonymsAttribute(params string[] synonyms)
        {
            Synonyms = synonyms;
        }

        public string[] Synonyms { get; private set; }
    }

    /// <summary>
    /// XmlSerializer that also reads attributes and simple elements written under a name listed in
    /// a property's [Synonyms].
    /// </summary>
    public class XmlSynonymSerializer : XmlSerializer
    {
        public XmlSynonymSerializer(Type type) : base(type)
        {
            UnknownAttribute += (s, e) => SetBySynonym(e.ObjectBeingDeserialized, e.Attr.LocalName, e.Attr.Value);
            UnknownElement += (s, e) => SetBySynonym(e.ObjectBeingDeserialized, e.Element.LocalName, e.Element.InnerText);
        }

        private static void SetBySynonym(object target, string name, string value)
        {
            PropertyInfo property = target?.GetType().GetProperties()
                .FirstOrDefault(p => p.CanWrite && (p.GetCustomAttribute<SynonymsAttribute>()?.Synonyms.Contains(name) ?? false));
            if (property == null)
                return;
            Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
            property.SetValue(target, type == typeof(string) ? value : Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture));
        }
    }
}
