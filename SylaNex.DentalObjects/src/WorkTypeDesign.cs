/*
 * Visual style choice for work types: colorful or minimalistic.
 */
namespace SylaNex {
    public enum WorkTypeDesign {
        Colorful, Minimalistic
    }
}
