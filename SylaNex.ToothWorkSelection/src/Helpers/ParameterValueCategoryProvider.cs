/*
 * Supplies category names for dependent text parameter values. The material-based provider answers
 * only for ColorAbutment values, returning the category of the base material's Color parameter
 * that holds the value. The delegating provider asks an inner provider first and calls its
 * fallback function only when that returns null.
 */
using System.Collections.Generic;
using System.Linq;

using SylaNex.Base.WorkParameters.Model.Materials;
using SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent;

namespace SylaNex.ToothWorkSelection.Helpers
{
    internal class ParameterValueCategoryProvider
        : IParameterValueCategoryProvider
    {
        private readonly IList<Material> _materials;

        public ParameterValueCategoryProvider(IList<Material> materials)
        {
            _materials = materials;
        }

        public string? GetCategory(DependentParamTextValue value)
        {
            if (value.Parameter.ShortName != "ColorAbutment")
            {
                return null;
            }

            var materialName = value.BaseValueReference;
            // Single requires exactly one material with that short name; none or several throws
            // InvalidOperationException.
            var material = _materials.Single(m => m.ShortName == materialName);

            var colors = material.MaterialParameters.SingleOrDefault(p => p.ShortName == "Color");
            if (colors == null)
            {
                return null;
            }

            var category = colors.CategoryList.FirstOrDefault(c => c.Values.Any(v => v.ShortName == value.ShortName));
            // An empty string means the Color parameter exists but no category holds this value.
            // Unlike null, it is returned by the delegating provider without calling the fallback.
            return category == null ? string.Empty : category.ShortName;
        }
    }

    internal class DelegatedFallbackParameterValueCategoryProvider
        : IParameterValueCategoryProvider
    {
        private readonly IParameterValueCategoryProvider _inner;
        private readonly System.Func<DependentParamTextValue, string> _fallback;

        public DelegatedFallbackParameterValueCategoryProvider(IParameterValueCategoryProvider inner, System.Func<DependentParamTextValue, string> fallback)
        {
            if (inner == null)
            {
                throw new System.ArgumentNullException(nameof(inner));
            }

            if (fallback == null)
            {
                throw new System.ArgumentNullException(nameof(fallback));
            }

            _inner = inner;
            _fallback = fallback;
        }

        public string? GetCategory(DependentParamTextValue value)
        {
            return this._inner.GetCategory(value) ?? this._fallback(value);
        }
    }
}
