namespace SylaNex.ToothWorkSelection
{
    /// <summary>
    /// One entry of the work-type parameter view configuration: a single parameter or a group of
    /// parameters, placed by its ordinal.
    /// </summary>
    public abstract class ParameterBase
    {
        public string ShortName { get; set; }

        public int Ordinal { get; set; }
    }
}
