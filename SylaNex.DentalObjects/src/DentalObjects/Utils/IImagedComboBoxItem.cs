using System.Drawing;

namespace SylaNex.DentalObjects.Utils
{
    /// <summary>
    /// Interface for items that shall be displayed with an image in the DentalObjectsRessource.ImagedComboBox.
    /// </summary>
    public interface IImagedComboBoxItem
    {
        /// <summary>
        /// DesiredImageSize is kept apart from Image, so the drawn size need not equal the image's
        /// own size.
        /// </summary>
        Image Image { get; }

        string Text { get; }

        Size DesiredImageSize { get; }
        
        /// <summary>
        ///  For most use cases its easier to use constructor arguments for ImagedComboBoxItem
        ///  and the setter for the separator is just for a rare case where the item as 
        ///  it gets used is not the same as before ImagedComboBox is constructed.
        /// </summary>
        bool DrawSeparatorForItem { get; set; }
    }
}
