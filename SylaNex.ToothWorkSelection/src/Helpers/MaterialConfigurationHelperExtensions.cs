/*
 * Finds a parameter view configuration by name in top-level parameters and in those nested in
 * parameter groups, matching WrappedParameterShortName when it is set and ShortName otherwise.
 */
using System.Linq;

namespace SylaNex.ToothWorkSelection.Helpers
{
    static class MaterialConfigurationHelperExtensions
    {
        public static Parameter GetParameterViewConfiguration(this IMaterialConfigurationHelper configurationHelper, string name)
        {            
            var allParameters = configurationHelper.WorkTypeViewConfigurationItems.OfType<ParameterGroup>().SelectMany(x => x.Parameters);
            // Union lists the top-level parameters first, so a top-level match wins over a grouped
            // one, and null is returned when nothing matches.
            return configurationHelper.WorkTypeViewConfigurationItems.OfType<Parameter>().Union(allParameters).FirstOrDefault(x => (x.WrappedParameterShortName ?? x.ShortName) == name);
        }
    }
}
