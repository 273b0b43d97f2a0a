namespace DentalConfig
{
    /// <summary>
    /// Gives the colour configured for a keyword.
    /// </summary>
    public interface IColorProvider
    {
        /// <summary> The colour of the keyword, or null when none is configured. </summary>
        ColorDefinition GetColorDefinition(string keyword);
    }

    /// <summary>
    /// A configured colour: "#RRGGBB" and, where given, its opacity (0 to 1).
    /// </summary>
    public class ColorDefinition
    {
        public string Color { get; set; }

        public double? Opacity { get; set; }
    }
}
