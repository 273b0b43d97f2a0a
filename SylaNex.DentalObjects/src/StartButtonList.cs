using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.IO;
using System.Text;
using System.Xml;
using DentalConfig.Utils;

namespace SylaNex
{
    /// <summary>
    /// Root of the start menu XML; Items keeps the document order of all entry types.
    /// </summary>
    [XmlRoot("StartButtonList")]
    public class StartButtonList : IXmlConvertible
    {
        #region Constructor
        /// <summary>
        /// Creates the standard StartButtonList.
        /// </summary>
        public StartButtonList()
        {
            this.Items = new();
        }
        #endregion

        /// <summary>
        /// The element name picks the MenuEntry subtype; elements with other names are not added to
        /// Items.
        /// </summary>
        [XmlElement("StartButton", Type = typeof(LauncherButton))]
        [XmlElement("ActionButton", Type = typeof(ActionButton))]
        [XmlElement("PluginStartButton", Type = typeof(PluginStartButton))]
		[XmlElement("Separator", Type = typeof(MenuSeparator))]
		public List<MenuEntry> Items { get; set; }

        #region IXmlConvertible
        public bool IsConvertible
        {
            get { return true; }
        }

        [XmlIgnore]
        public IList<LauncherButton> LauncherButtons
        {
            // Note: ToList needed because otherwise call of LauncherButtons could result in exception
            // System.InvalidOperationException: Operation is not valid due to the current state of the object.
            // This happens when the lazy enumeration is not finished yet, as in StartButtonList.Items Setter of PresenterApplication
            get { return Items.Where(a => a is LauncherButton).Cast<LauncherButton>().ToList(); }
        }

        /// <summary>
        /// Returns the index of the first occurance of the ActionButton in the Items.
        /// Returns -1 if the ActionButton is not found.
        /// </summary>
        /// <param name="action">The ActionButton to search for.</param>
        /// <returns>Index of found ActionButton.</returns>
        public int GetActionButtonPosition(SylaNexAction action)
        {
            // Matches ActionButtons by ButtonAction only; the returned index counts every entry,
            // separators included.
            MenuEntry entry = Items.FirstOrDefault(a => a is ActionButton && (a as ActionButton).ButtonAction == action);

            if (entry == null)
            {
                return -1;
            }
            else
            {
                return Items.IndexOf(entry);
            }
        }

        /// <summary>
        /// Concatenates one serialized fragment per item, with no enclosing root element.
        /// </summary>
        public string GetObjectAsXML()
        {
            StringBuilder sb = new StringBuilder();

            XmlSerializer writer = new XmlSerializer(typeof(StartButton));
            XmlSerializer separatorWriter = new XmlSerializer(typeof(MenuSeparator), new XmlRootAttribute("Separator"));
            foreach (MenuEntry entry in Items)
            {
                StringWriter innerWriter = new StringWriter();
                XmlTextWriter subWriter = new NoBeginDocNonXsiTextWriter(innerWriter);

                if (entry is StartButton button)
                {
                    writer.Serialize(subWriter, button);
                }
                else if (entry is MenuSeparator)
                {
                    separatorWriter.Serialize(subWriter, entry);
                }

                sb.Append(innerWriter.ToString());
            }

            return sb.ToString();
        }

        public XmlConvertibleWriteType WriteType
        {
            get { return XmlConvertibleWriteType.MixedContent; }
        }

        /// <summary>
        /// Only MixedContent output through GetObjectAsXML is supported; this always throws.
        /// </summary>
        public void WriteObjectInNode(XmlElement xmlElement)
        {
            throw new System.NotSupportedException();
        }
        #endregion
    }
}
