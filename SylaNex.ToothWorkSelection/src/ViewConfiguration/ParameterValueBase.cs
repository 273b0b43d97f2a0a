namespace SylaNex.ToothWorkSelection
{
    /// <summary>
    /// One entry of a configured parameter's value layout: a single value or a value set.
    /// </summary>
    public abstract class ParameterValueBase
    {
        public string ShortName { get; set; }

        public int Ordinal { get; set; }
    }
}
