namespace DentalConfig
{
    public static class ColorProviderExtensions
    {
        /// <summary> Sets the colour configured for the keyword and returns true; leaves it unchanged when none is. </summary>
        public static bool TryGetColor(this ColorProvider colors, string keyword, ref System.Windows.Media.Color color)
        {
            if (keyword == null || !colors.ColorAvailable(keyword))
            {
                return false;
            }
            var c = colors.GetColor(keyword);
            color = System.Windows.Media.Color.FromArgb(c.A, c.R, c.G, c.B);
            return true;
        }
    }
}
