using SylaNex.Base.WorkParameters.DAO;

namespace SylaNex.DataAccess.Model.Treatment.MaterialParameters
{
    /// <summary>
    /// Identifies a MaterialParameter for a Valued Material Parameter
    /// </summary>
    public class MaterialParameterId
    {
        /// <summary>
        /// Material short name and property short name together locate a MaterialParameter.
        /// </summary>
        public string MaterialString { get; set; }

        public string MaterialPropertyString { get; set; }
    }
}
