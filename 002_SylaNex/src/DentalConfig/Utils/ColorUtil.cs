namespace DentalConfig.Utils
{
    public static class ColorUtil
    {
        public static System.Drawing.Color ToWinformsColor(System.Windows.Media.Color color)
        {
            return System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);
        }
    }
}
