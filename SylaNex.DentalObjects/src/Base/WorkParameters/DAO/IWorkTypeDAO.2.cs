/*
 * String-keyed WorkType data access that adds usage checks for parameters, materials and textual
 * parameter values. It also adds work definition add, update and delete, a name-to-color map, and
 * index lookups for numeric and textual parameters.
 */
using System.Collections.Generic;
using SylaNex.Base.WorkParameters.Model;
using SylaNex.Base.WorkParameters.Model.Materials;
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;

namespace SylaNex.Base.WorkParameters.DAO
{
    public interface IWorkTypeDAO : IGenericDAO<WorkType, string>
    {
        bool IsParameterInUse(AParameter wp);
        Dictionary<string, System.Windows.Media.Color> AvaliableColors();
        bool IsMaterialInUse(Material m, WorkType exlcude);
        void DeleteWorkDefintion(WorkDefinition wd, WorkType wt);
        WorkDefinition AddWorkDefintion(Material m, WorkType wt);
        void UpdateWorkDefinition(WorkDefinition wd);
        void UpdateWorkDefinitions(IList<WorkDefinition> wdList);
        /// <summary>
        /// The ref list lets the call hand back the matching work types alongside the bool; the
        /// next method does the same for work definitions.
        /// </summary>
        bool IsTextualParameterValueInUseByWorkType(ParamTextValue value, ref IList<WorkType> wtList);
        bool IsTextualParameterValueInUseByWorkDefinition(ParamTextValue value, ref IList<WorkDefinition> wdList);
        int IndexOfNumericParameter(NumericParameter param);
        int IndexOfTextualParameter(TextualParameter param);
    }
}
