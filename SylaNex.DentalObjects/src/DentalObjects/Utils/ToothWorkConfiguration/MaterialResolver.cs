/*
 * Maps a WorkParamsInfo and a sequence of (string, string, string, WorkType) tuples to
 * WorkDefinitions keyed by string. Both inflation methods accept one as an optional argument that
 * defaults to null.
 */
using System.Collections.Generic;

using SylaNex.DataAccess.Model;
using SylaNex.Base.WorkParameters.Model;
using SylaNex.Base.WorkParameters.Model.Materials;

namespace SylaNex.DentalObjects.Utils.ToothWorkConfiguration
{
    public delegate IDictionary<string, WorkDefinition> MaterialResolver(
        WorkParamsInfo materialConfiguration,
        IEnumerable<(string, string, string, WorkType)> reconstructions);
}
