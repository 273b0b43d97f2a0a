namespace DentalConfig
{
    /// <summary>
    /// The values of an enum as lists.
    /// </summary>
    public static class ListUtils
    {
        public static List<T> GetEnumValues<T>() where T : struct, Enum
        {
            return Enum.GetValues<T>().ToList();
        }

        /// <summary> Adds every value of the enum to the list. </summary>
        public static void GetEnumValues<T>(List<T> list) where T : struct, Enum
        {
            list.AddRange(Enum.GetValues<T>());
        }

        public static List<KeyValuePair<T, string>> GetEnumValuesWithNames<T>() where T : struct, Enum
        {
            return Enum.GetNames<T>().Select(n => new KeyValuePair<T, string>(Enum.Parse<T>(n), n)).ToList();
        }
    }
}
