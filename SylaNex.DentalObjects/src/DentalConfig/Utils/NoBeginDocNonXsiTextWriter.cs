using System.IO;
using System.Xml;

namespace DentalConfig.Utils
{
    /// <summary>
    /// Writes an XML fragment: no XML declaration and no xmlns:xsi / xmlns:xsd declarations, so that pieces can be joined
    /// into one settings element.
    /// </summary>
    public class NoBeginDocNonXsiTextWriter : XmlTextWriter
    {
        private bool _skip;

        public NoBeginDocNonXsiTextWriter(TextWriter w) : base(w) { }

        public override void WriteStartDocument() { }

        public override void WriteStartDocument(bool standalone) { }

        public override void WriteStartAttribute(string prefix, string localName, string ns)
        {
            if (prefix == "xmlns" && (localName == "xsi" || localName == "xsd"))
            {
                _skip = true;
                return;
            }
            base.WriteStartAttribute(prefix, localName, ns);
        }

        public override void WriteString(string text)
        {
            if (!_skip)
            {
                base.WriteString(text);
            }
        }

        public override void WriteEndAttribute()
        {
            if (_skip)
            {
                _skip = false;
                return;
            }
            base.WriteEndAttribute();
        }
    }
}
