namespace SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent
{
    /// <summary>
    /// Flags a dependent parameter to be dependent of a textual or numerical parameter. 
    /// </summary>
    public enum DependentParameterKind
    {
        /// <summary>
        /// Tells whether the parent parameter is textual or numeric.
        /// </summary>
        Textual, Numeric
    };
}
