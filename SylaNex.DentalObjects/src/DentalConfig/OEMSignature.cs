namespace DentalConfig
{
    /// <summary>
    /// The signature demanded of the configuration files of an OEM build: the RSA public key (XML form) that signs
    /// them and the names of the files that must be signed. Neither is configured in this build.
    /// </summary>
    public static class OEMSignature
    {
        public static string PublicKey { get; set; }

        public static string[] FileNames { get; set; }
    }
}
