using System.Collections.Generic;
using SylaNex.Base.WorkParameters.Model.Materials;

namespace SylaNex.Import.iTero
{
    /// <summary>
    /// Holds information about the material resolving
    /// </summary>
    public class MaterialResolverResult
    {
        /// <summary>
        /// This is the actual - resolved - list
        /// </summary>
        public List<WorkDefinition> MaterialList { get; private set; }

        /// <summary>
        /// Information, if the material resolving was not "perfect", i.e. full list was returned instead of actual material
        /// </summary>
        public bool NoSuitableMaterialFoundProvidedFullListInstead { get; private set; }

        /// <summary>
        /// No pure material mapping defined, but material resolved via material class. Not error message, yet warning
        /// </summary>
        public bool MaterialInsteadOfMaterialClassDefined { get;private set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="matList"></param>
        /// <param name="noSuitableMatFoundProvidedFullListInstead"></param>
        /// <param name="matInsteadOfMaterialClass"></param>
        public MaterialResolverResult(List<WorkDefinition> matList, bool noSuitableMatFoundProvidedFullListInstead, bool matInsteadOfMaterialClass)
        {
            // Stored as given; on fallback it holds every used material of the work type.
            MaterialList = matList;
            NoSuitableMaterialFoundProvidedFullListInstead = noSuitableMatFoundProvidedFullListInstead;
            // Set when name mappings were used because no class mapping existed; both flags can be
            // true when those names matched nothing.
            MaterialInsteadOfMaterialClassDefined = matInsteadOfMaterialClass;
        }

    }
}
