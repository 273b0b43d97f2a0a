/*
 * Combines several module restrictions into one. IsMetCore reads each child's IsMet and joins the
 * answers with AND (CompositionType.All) or OR (Any), then optionally flips the result. The base
 * class's IsMet keeps the first result of IsMetCore, and each child does the same, so the combined
 * answer is computed once per instance. Enumerating the composite yields the children in the order
 * they were given.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;


namespace SylaNex.DentalObjects.Model.Treatment.Parameters
{
    /// Represents a multi-module condition based
    /// on particular elementary module
    /// dependencies.
    public class CompositeModuleRestriction : ModuleRestriction, IEnumerable<ModuleRestriction>
    {
        private readonly IEnumerable<ModuleRestriction> _restrictions;
        private readonly CompositionType _compositionType;
        private readonly bool _invertDecision;

        public CompositeModuleRestriction(IEnumerable<ModuleRestriction> restrictions, CompositionType compositionType,
            bool invertDecision)
        {
            this._restrictions = restrictions;
            this._compositionType = compositionType;
            this._invertDecision = invertDecision;
        }

        public CompositionType Composition
        {
            get { return this._compositionType; }
        }

        public bool IsInverted
        {
            get { return this._invertDecision; }
        }

        protected override bool IsMetCore()
        {
            // XOR with the flag inverts only when the flag is true: met with inversion gives
            // false, unmet with inversion gives true.
            return IsRestrictionsMet() ^ this._invertDecision;
        }

        private bool IsRestrictionsMet()
        {
            // A null or empty list counts as met, so an empty composite is met unless it is
            // inverted.
            if (_restrictions == null || !_restrictions.Any())
            {
                return true;
            }

            if (_compositionType == CompositionType.All)
            {
                return _restrictions.All(x => x.IsMet);
            }

            return _restrictions.Any(x => x.IsMet);
        }

        public IEnumerator<ModuleRestriction> GetEnumerator()
        {
            return _restrictions.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _restrictions.GetEnumerator();
        }

        /// <summary>
        /// All = And, where all of the restrictions must be met.
        /// Any = Or, where any restriction must be met.
        /// </summary>
        public enum CompositionType
        {
            All,
            Any
        }
    }
}
