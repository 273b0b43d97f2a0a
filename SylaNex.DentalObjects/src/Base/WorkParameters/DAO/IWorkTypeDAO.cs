/*
 * Extends the string-keyed work type store with usage checks, colour lookup and maintenance of the
 * work definitions that pair a material with a work type. The in-use checks answer whether a
 * parameter, material or textual parameter value is still referenced, so callers can decide before
 * removing it.
 */
using SylaNex.Base.WorkParameters.Model;
using SylaNex.Base.WorkParameters.Model.Materials;
using SylaNex.Base.WorkParameters.Model.Treatment;
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;
using System.Collections.Generic;
using System.Windows.Media;

namespace SylaNex.Base.WorkParameters.DAO
{
    public interface IWorkTypeDAO : IGenericDAO<WorkType, string>
    {
        bool IsParameterInUse(AParameter wp);
        Dictionary<string, Color> AvaliableColors();

        /// <summary>
        /// The second argument names a work type to leave out of the material usage search.
        /// </summary>
        bool IsMaterialInUse(Material m, WorkType exlcude);
        void DeleteWorkDefintion(WorkDefinition wd, WorkType wt);
        WorkDefinition AddWorkDefintion(Material m, WorkType wt);
        void UpdateWorkDefinition(WorkDefinition wd);
        void UpdateWorkDefinitions(IList<WorkDefinition> wdList);

        /// <summary>
        /// Because the list is passed by ref, the implementation may replace the caller's list, so
        /// read the variable back after the call rather than a copy taken before it.
        /// </summary>
        bool IsTextualParameterValueInUseByWorkType(ParamTextValue value, ref IList<WorkType> wtList);
        bool IsTextualParameterValueInUseByWorkDefinition(ParamTextValue value, ref IList<WorkDefinition> wdList);
        int IndexOfNumericParameter(NumericParameter param);
        int IndexOfTextualParameter(TextualParameter param);
    }
}
