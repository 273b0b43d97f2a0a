/*
 * Declares one lookup that returns dependent-parameter defaults as a string-to-string dictionary
 * for a given work type, material and practice.
 */
using SylaNex.Base.WorkParameters.Model;
using SylaNex.Base.WorkParameters.Model.Materials;
using SylaNex.DataAccess.Model;
using System.Collections.Generic;

namespace SylaNex.ToothWorkSelection.Controllers
{
    public interface IDependencyParameterDefaultValueProvider
    {
        IDictionary<string, string> GetDefaultValuesForDepParam(WorkType workType, Material material, Practice practice);
    }
}
