namespace SylaNex.DataAccess.Model.Treatment.MaterialParameters
{
    /// <summary>
    /// Unique, complete ID of a parameter value
    /// </summary>
    public class MaterialParameterId
    {
        /// <summary>
        /// ShortName of the material
        /// </summary>
        public string MaterialString { get; set; }

        /// <summary>
        /// ShortName of the MaterialProperty
        /// </summary>
        public string MaterialPropertyString { get; set; }
    }
}
