namespace SylaNex.DentalObjects.Model.Treatment.Parameters
{
    /// Represents a bare group of restrictions that
    /// share some common structure/behaviour.
    public class ValueRestrictionGroup
    {
        /// <summary>
        /// A null restriction is accepted.
        /// </summary>
        public ValueRestrictionGroup(ModuleRestriction moduleRestriction)

        {
            this.ModuleRestriction = moduleRestriction;
        }

        public ModuleRestriction ModuleRestriction { get; private set; }
    }
}
