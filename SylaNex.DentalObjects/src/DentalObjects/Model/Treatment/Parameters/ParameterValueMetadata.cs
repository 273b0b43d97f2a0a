namespace SylaNex.DentalObjects.Model.Treatment.Parameters
{
    /// Represents a generic container that is
    /// used as a 'value property' by parameters
    /// and configuration items.
    public class ParameterValueMetadata
    {
        /// <summary>
        /// Both properties stay null here and can be reassigned later, so readers must check them
        /// for null.
        /// </summary>
        public ParameterValueMetadata()
        {
        }
        
        public ParameterValueMetadata(
            ValueRestrictionGroup restrictions,
            ValueDisplayOptions displayOptions)
        {
            this.Restrictions = restrictions;
            this.DisplayOptions = displayOptions;
        }

        public ValueRestrictionGroup Restrictions { get; set; }

        public ValueDisplayOptions DisplayOptions { get; set; }
    }
}
