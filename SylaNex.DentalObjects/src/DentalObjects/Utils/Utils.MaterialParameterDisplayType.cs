using System.Text.RegularExpressions;

namespace SylaNex.DentalObjects.Utils;

public static partial class Utils
{
    /// <summary>
    /// The display type configured for a material parameter, or null when the parameter has no
    /// view configured: the first custom rule (by its Order) that applies to the material decides,
    /// a too-long-value rule ("Dropdown") only when one of the values is longer than its
    /// threshold; otherwise the view's DefaultView.
    /// </summary>
    public static string GetMaterialParameterDisplayType(string parameterName, string materialName, IEnumerable<string> parameterValues,
        ParameterViewConfigurationXML.MaterialParameterViewConfigurationLocalType configuration)
    {
        var view = configuration?.MaterialParameterView.FirstOrDefault(v => v.MatPropId == parameterName);
        if (view == null)
        {
            return null;
        }

        var rules = new List<(MaterialRule Rule, string View)>();
        if (view.CustomRules != null)
        {
            rules.AddRange(view.CustomRules.ForceDropdownOnTooLongValueRule
                .Where(r => parameterValues != null && parameterValues.Any(v => v != null && v.Length > r.Threshold))
                .Select(r => ((MaterialRule)r, "Dropdown")));
            rules.AddRange(view.CustomRules.ForceViewRule.Select(r => ((MaterialRule)r, r.View)));
        }

        var rule = rules.Where(r => AppliesToMaterial(r.Rule, materialName))
            .OrderBy(r => int.TryParse(r.Rule.MaterialCompatibilitySettings?.Order, out var order) ? order : int.MaxValue)
            .FirstOrDefault();
        return rule.View ?? view.DefaultView;
    }

    private static bool AppliesToMaterial(MaterialRule rule, string materialName)
    {
        var settings = rule.MaterialCompatibilitySettings;
        if (settings == null)
        {
            return true;
        }

        bool Matches(MaterialList list) => list.MaterialKeywordRegex.Any(regex => Regex.IsMatch(materialName ?? "", regex));
        return (settings.CompatibleMaterials == null || Matches(settings.CompatibleMaterials))
            && (settings.IncompatibleMaterials == null || !Matches(settings.IncompatibleMaterials));
    }
}
