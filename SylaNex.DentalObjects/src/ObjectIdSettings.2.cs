/*
 * Holds length bounds for object ids; nothing here relates them.
 */
using System.Xml.Serialization;

using System.Xml.Serialization;

namespace SylaNex
{
	public class ObjectIdSettings
	{
		public int MaxLength { get; set; }

		public int MinLength { get; set; }
	}
}
