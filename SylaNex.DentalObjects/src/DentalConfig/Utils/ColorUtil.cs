namespace DentalConfig.Utils
{
    public static class ColorUtil
    {
        public static System.Drawing.Color ToWinformsColor(System.Windows.Media.Color color)
        {
            return System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);
        }

        /// <summary>
        /// The colour, darkened on a light other colour or lightened on a dark one, step by step,
        /// until the brighter of the two is at least factor times as bright as the darker
        /// (luminance plus 0.05, as in contrast ratios); at most 20 steps.
        /// </summary>
        public static System.Windows.Media.Color CalculateContrastingColor(System.Windows.Media.Color color, System.Windows.Media.Color other, double factor)
        {
            static double Luminance(System.Windows.Media.Color c) => (0.2126 * c.R + 0.7152 * c.G + 0.0722 * c.B) / 255 + 0.05;
            static byte Step(byte value, bool darken) => (byte)(darken ? value * 0.85 : value + (255 - value) * 0.15);

            var otherLuminance = Luminance(other);
            var darken = otherLuminance > 0.55;
            var result = color;
            for (int i = 0; i < 20; i++)
            {
                var luminance = Luminance(result);
                if (System.Math.Max(luminance, otherLuminance) / System.Math.Min(luminance, otherLuminance) >= factor)
                {
                    break;
                }
                result = System.Windows.Media.Color.FromArgb(result.A, Step(result.R, darken), Step(result.G, darken), Step(result.B, darken));
            }
            return result;
        }
    }
}
