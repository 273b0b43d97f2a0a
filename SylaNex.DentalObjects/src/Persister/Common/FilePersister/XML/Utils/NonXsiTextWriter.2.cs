/*
 * An XmlTextWriter that leaves out the xmlns:xsd, xmlns:xsi and xmlns:d3p1 declarations,
 * d3p1:type, and unprefixed type or d3p1 attributes.
 */
using System;
using System.Xml;
using System.IO;
using System.Text;

namespace SylaNex.Persister.Common.FilePersister.XML.Utils
{
    public class NonXsiTextWriter : XmlTextWriter
    {
        public NonXsiTextWriter(TextWriter w) : base(w) { }
        public NonXsiTextWriter(Stream w, Encoding encoding) : base(w, encoding) { }
        public NonXsiTextWriter(String filename, Encoding encoding) : base(filename, encoding) { } 

        /// <summary>
        /// Set when an attribute start is suppressed. WriteString then drops the attribute's value,
        /// and the matching WriteEndAttribute clears the flag, so this depends on the start, value,
        /// end call order.
        /// </summary>
        private bool _skip;

        public override void WriteStartAttribute(string prefix, string localName, string ns)
        {
            if (prefix == "xmlns" && (localName == "xsd" || localName == "xsi" || localName == "d3p1"))
            {
                _skip = true;
                return;
            }
            if (prefix == "d3p1" && localName == "type")
            {
                _skip = true;
                return;
            }
            // With a null prefix, an attribute named type is dropped on every element.
            if (prefix == null && (localName == "type" || localName == "d3p1"))
            {
                _skip = true;
                return;
            }
            base.WriteStartAttribute(prefix, localName, ns);
        }

        public override void WriteString(string text)
        {
            if (_skip) return;
            base.WriteString(text);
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
