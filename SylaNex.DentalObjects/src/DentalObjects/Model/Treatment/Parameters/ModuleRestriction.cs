using System;


namespace SylaNex.DentalObjects.Model.Treatment.Parameters
{
    /// Represents a restriction that can be defined
    /// in the parameter configuration in order to
    /// selectively enable certain parameters if
    /// one or more modules are active.
    public abstract class ModuleRestriction
    {
        /// <summary>
        /// Holds no value until IsMet is first read.
        /// </summary>
        private bool? _isMet;

        protected ModuleRestriction()
        {
        }

        protected abstract bool IsMetCore();

        /// <summary>
        /// IsMetCore runs only once per instance; later module changes are not reflected in the
        /// result.
        /// </summary>
        public bool IsMet
        {
            get
            {
                if (!_isMet.HasValue)
                {
                    _isMet = IsMetCore();
                }
                return _isMet.Value;
            }
        }
    }

    /// Represents the simple condition that a
    /// parameter will be viewed if a module is
    /// active.
    public class SingleModuleRestriction : ModuleRestriction
    {
        private readonly string _moduleName;

        public SingleModuleRestriction(string moduleName)
        {
            // Null and empty names are both rejected.
            if (string.IsNullOrEmpty(moduleName))
            {
                throw new ArgumentException("ModuleName can't be empty", "moduleName");
            }

            this._moduleName = moduleName;
        }

        public string ModuleName
        {
            get { return _moduleName; }
        }

        protected override bool IsMetCore()
        {
            var checker = Config.ModuleExistenceChecker;
            // With no checker configured, the restriction counts as unmet, and that false is
            // cached.
            if (checker == null)
            {
                return false;
            }

            return checker(_moduleName);
        }
    }
}
