/*
 * Combo box entry with an image, its desired size, text and a settable separator flag.
 */
using System.Drawing;

namespace SylaNex.DentalObjects.Utils
{
    public interface IImagedComboBoxItem
    {
        Image Image { get; }
        string Text { get; }
        Size DesiredImageSize { get; }
        bool DrawSeparatorForItem { get; set; }
    }
}
