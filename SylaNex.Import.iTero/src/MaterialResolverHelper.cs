using System;
using System.Collections.Generic;
using System.Linq;
using SylaNex.Base.WorkParameters.Model;
using SylaNex.Base.WorkParameters.Model.Materials;
using SylaNex.DataAccess.Model;
using SylaNex.DentalObjects.Utils;
using SylaNex.Import.iTero.Model.Mappings;
using SylaNex.Import.iTero.Model.Utils;

namespace SylaNex.Import.iTero
{
    public class MaterialResolverHelper
    {
        /// <summary>
        /// Resolve a set of possible materials based on the input iTero material.
        /// </summary>
        /// <param name="iTeroMaterial"></param>
        /// <param name="wt"></param>
        /// <param name="wpInfo"></param>
        /// <returns></returns>
        public static MaterialResolverResult FromiTeroMaterial(MappingDB mappingDB, Model.Material iTeroMaterial, WorkType wt, WorkParamsInfo wpInfo)
        {
            bool noSuitableMatFoundFullListInstead = false;
            bool materialInsteadOfMaterialClassDefined = false;


            int iTeroMaterialId = iTeroMaterial.Id;

            List<String> mappedMatShortNameList = mappingDB.GetMaterialShortNameListForiTeroMaterial(iTeroMaterialId);
            List<String> mappedMatClassList = mappingDB.GetMaterialClassListForiTeroMaterial(iTeroMaterialId);

            // A null list counts as an empty one.
            bool mappedMaterialExists = mappedMatShortNameList != null && mappedMatShortNameList.Count >= 1;   // Do we have material/materials coming from mappings?
            bool mappedMatClassExists = mappedMatClassList != null && mappedMatClassList.Count >= 1;            // Do we have material classes coming from mappings?

            var matChoiceList = new List<WorkDefinition>();                                     // The choice list

            var sylaNexMaterialList = wt.UsedMaterials.ToList<WorkDefinition>();


            // CASES

            if (mappedMatClassExists)       // do we have material classes mapped?

            {
                // If so, we always list the so gained materials
                matChoiceList = ToothWorkHelper.FindWorkDefinitionFromMaterialClass(wt, mappedMatClassList, null, wpInfo);
            }


            else
            {       // otherwise we go for materials themselves


                // Name mappings are tried only when no class mapping exists; a class mapping that
                // yields nothing goes straight to the full list.
                if (mappedMaterialExists)    // are there materials defined in the mappings?
                {

                    // Exact ShortName match; mapped names this work type does not use are dropped.
                    matChoiceList = sylaNexMaterialList.Where(m => mappedMatShortNameList.Contains(m.Material.ShortName)).ToList();  // we determine the intersection of this set

                    // Set even if the intersection is empty, so it can come back together with the
                    // full-list flag.
                    materialInsteadOfMaterialClassDefined = true;
                }

            }


            if (matChoiceList == null || matChoiceList.Count == 0)     // are there any materials determined?
            {
                matChoiceList = sylaNexMaterialList;       // then just provide material list
                noSuitableMatFoundFullListInstead = true;
            }

            return new MaterialResolverResult(matChoiceList, noSuitableMatFoundFullListInstead, materialInsteadOfMaterialClassDefined);
        }

        /// <summary>
        /// Normalizes a construction container group by group. If a material is defined but not available use available material is choices.
        /// </summary>
        /// <param name="container"></param>
        /// <param name="groupMaterials"></param>
        /// <returns></returns>
        internal static ConstructionContainer ResolveConstructionMaterialRound(ConstructionContainer container, IDictionary<ConstructionGroup, string> groupMaterials, bool dialogShown, Func<string, WorkType> getWorkType, Func<int, SylaNex.Import.iTero.Model.Tooth> getOriginalTooth, IDictionary<int, (ToothConstruction construction, String matName)> toothMaterials)
        {
            var newContainer = new ConstructionContainer();

            foreach ((var cg, var mat) in groupMaterials)
            {

                var oldMatDef = container.GetMaterialForConstructionGroup(cg);

                // When no dialog was shown this is always true; otherwise only a group with
                // exactly one available material qualifies, and null counts as not one.
                var indiRes = (dialogShown) ? cg.AvailableMaterials?.Count == 1 : true;         // determined if there is only 1 unique material for the construction group, i.e. need further change
                foreach (var atomicItem in cg.AtomicItemList.OfType<ToothConstruction>())
                {

                    // The tooth's own single material wins only then; otherwise the group's
                    // material is used.
                    var matName = (indiRes && atomicItem.AvailableMaterials?.Count == 1) ? atomicItem.AvailableMaterials[0].Material.ShortName : mat;

                    // Written for every tooth, even with an empty name; a later group with the
                    // same AdaId overwrites it.
                    toothMaterials[atomicItem.AdaId] = (atomicItem, matName);

                    // Re-queued only when a name exists, the group had a material, and the tooth's
                    // work type has no definition for that name.
                    if (!String.IsNullOrEmpty(matName))
                        if (oldMatDef != null)
                            if (getWorkType(atomicItem.WorkType).GetWorkDefinition(matName) == null)
                            {
                                // there is a material defined but not available, so reset by adding new construction to be solved by dialog
                                newContainer.AddConstruction(oldMatDef, getOriginalTooth(atomicItem.AdaId), atomicItem.WorkType, atomicItem.AvailableMaterials, atomicItem.NoSuitableMaterialFoundProvidedFullListInsteed);


                            }
                }
            }
            // Holds only re-queued constructions; empty when every material was available.
            return newContainer;
        }
    }
}
