namespace DentalConfig
{
    /// <summary>
    /// Product name and version that a build enforces over the settings; null where the build enforces none (so in this
    /// build).
    /// </summary>
    public static class ProductNameRestrictions
    {
        public static string EnforcedProductName { get; set; }

        public static string EnforcedProductNameDatabase { get; set; }

        public static string EnforcedProductVersion { get; set; }

        public static string EnforcedProductVersionDatabase { get; set; }
    }
}
