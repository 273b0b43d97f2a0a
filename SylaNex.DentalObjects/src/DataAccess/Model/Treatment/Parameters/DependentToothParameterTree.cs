using System.Collections.Generic;

namespace SylaNex.DataAccess.Model.Treatment.Parameters
{
    /// <summary>
    /// A node of the tree built from a flat DependentParameterList
    /// (AToothWorkParameterTreeExtensions.GetDependentParametersAsTree).
    /// </summary>
    public class DependentToothParameterTree
    {
        public DependentToothParameterTree(TextualDependentToothWorkParameter parameter)
        {
            Parameter = parameter;
        }

        public TextualDependentToothWorkParameter Parameter { get; }

        public IList<DependentToothParameterTree> Children { get; } = new List<DependentToothParameterTree>();
    }
}
