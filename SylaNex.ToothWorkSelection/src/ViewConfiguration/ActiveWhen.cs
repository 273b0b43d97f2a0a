namespace SylaNex.ToothWorkSelection
{
    /// <summary>
    /// Condition met while the named parameter has the given value.
    /// </summary>
    public class ActiveWhen
    {
        public string ParameterShortName { get; set; }

        public string ValueString { get; set; }
    }
}
