/*
 * Writes XML like XmlTextWriter but drops the xsd, xsi and d3p1 namespace declarations, d3p1:type
 * attributes, and unprefixed type or d3p1 attributes. A dropped attribute sets _skip, which
 * suppresses its WriteString value. The matching WriteEndAttribute clears the flag, so the next
 * attribute is written normally.
 */
using System.Text;
using System.IO;
using System.Xml;

namespace SylaNex.Persister.Common.FilePersister.XML.Utils {
	public class NonXsiTextWriter : XmlTextWriter {
		public NonXsiTextWriter(TextWriter w) : base(w) { }
		public NonXsiTextWriter(Stream w, Encoding encoding) : base(w, encoding) { }
		public NonXsiTextWriter(string filename, Encoding encoding) : base(filename, encoding) { }

		public override void WriteStartAttribute(string prefix, string localName, string ns) {
			if (prefix == "xmlns") {
				if (localName == "xsd" || localName == "xsi" || localName == "d3p1") {
					this._skip = true;
					return;
				}
			}
			if (prefix == "d3p1" && localName == "type") {
				this._skip = true;
				return;
			}
			if (prefix == null) {
				if (localName == "type" || localName == "d3p1") {
					this._skip = true;
					return;
				}
			}
			base.WriteStartAttribute(prefix, localName, ns);
		}

		public override void WriteString(string text) {
			if (this._skip)
				return;
			base.WriteString(text);
		}

		public override void WriteEndAttribute() {
			if (this._skip) {
				this._skip = false;
				return;
			}
			base.WriteEndAttribute();
		}

		/// <summary>
		/// Only one attribute is open at a time, so a single flag is enough.
		/// </summary>
		private bool _skip;
	}
}
