/*
 * Decides whether a work-type parameter is hidden for a work definition. Connector parameters are
 * hidden when the material has no bridge connectors, and numeric parameters are hidden when their
 * minimum, maximum and value are all equal.
 */
using System.Linq;

using SylaNex.Base.WorkParameters.Model.Materials;
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;

namespace SylaNex.ToothWorkSelection.Helpers
{
    internal static class WorkTypeParameterExtensions
    {
        public static bool IsHidden(this WorkTypeParameterBase param, WorkDefinition wd)
        {
            var hiddenForBridgeConnectors = wd.Material.NoBridgeConnectors && IsConnectorParameter(param.ShortName);

            return hiddenForBridgeConnectors ||
                   (param is NumericWorkTypeParameter numericParam && IsConfiguredAsHidden(numericParam));
        }

        public static bool IsConnectorParameter(string parameterShortName)
        {
            // Exact, case-sensitive match against nine fixed names; null matches none of them.
            return new[]
            {
                "ConnectorUseWidthAndHeightInsteadOfArea",
                "ConnectorShapeType",
                "ConnectorArea",
                "ConnectorHeight",
                "ConnectorWidth",
                "ConnectorBelowContact",
                "ConnectorPullDownToVirtualGingiva",
                "ConnectorLingualOfContactAnterior",
                "ProstheticBridgeBottomGeneration",
            }.Any(name => name == parameterShortName);
        }

        private static bool IsConfiguredAsHidden(NumericWorkTypeParameter param)
        {
            // When the range collapses onto the current value, nothing is left to choose. For
            // example, Min 0.5, Max 0.5 and Value 0.5 hides the parameter, while Value 0.6
            // doesn't.
            return param.MinValue == param.MaxValue && param.MaxValue == param.Value;
        }
    }
}
