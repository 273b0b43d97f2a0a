/*
 * An abstract menu entry holding an image colour as XML attribute text, which is parsed on each
 * read into a WPF Color.
 */
using System.Windows.Media;
using System.Xml.Serialization;

namespace SylaNex
{
    public abstract class StartButton : MenuEntry
    {
        [XmlAttribute("ImageColor")]
        public string ImageColorHTML {get;set;}

        public Color? ImageColor {
            get {
                if (string.IsNullOrEmpty(ImageColorHTML))
                    return null;                        
                Color? retval = null;
                // Text ColorConverter can't parse, such as "notacolor", gives null instead of an
                // exception; "Red" or "#FF0000" parse.
                try
                {
                    retval = (Color)ColorConverter.ConvertFromString(ImageColorHTML);
                }catch { retval = null; }
                return retval;
            }
        }
    }
}
